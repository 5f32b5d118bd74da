/*
 * Maps whichever ROI radio button is checked in the main window to a region index and then
 * rebuilds the configuration view for that region. The handler reads the check states from
 * m_rb_roi0 upward in ascending order and stores the resulting index, always a value from 0 to 31,
 * in the shared field m_roi_being_configured. It then calls SetupROIConfiguration with true. The
 * field m_skip_handler gates the whole path: while it is set, the handler neither changes the
 * index nor calls the setup method. Because the index is written before the setup call, anything
 * SetupROIConfiguration reads from m_roi_being_configured sees the new selection.
 */
namespace PYTHONFrameRateCalculator
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : System.Windows.Window
    {
        #region Handlers for Other Events
        /// <summary>Called when the user clicks one of the ROI radio buttons to select the ROI
        /// to configure.</summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void OnROIConfig(object sender, System.Windows.RoutedEventArgs e)
        {
            // Set the ROI number being configured to the first one that is selected.
            if (m_skip_handler) return;
            // IsChecked is a nullable bool in WPF, so comparing with true treats both false and
            // the indeterminate null state as not checked, and a plain if (IsChecked) would not
            // compile. Buttons are tested from index 0 upward and the chain stops at the first
            // match, so a lower index takes precedence: if buttons 3 and 7 both read checked, the
            // result is 3. The outcome depends only on the current check states, not on which
            // button raised the event, because sender and e are never consulted.
            if (m_rb_roi0.IsChecked == true)
            {
                // Index 0 is stored here and every later test is skipped, because each remaining
                // check lives inside the else branch of this one.
                m_roi_being_configured = 0;
            }
            else
            {
                // Reached only when button 0 is not checked. Each level of nesting below adds one
                // more button that is known to be unchecked, so reaching the test for button n
                // means buttons 0 through n-1 all read false or null.
                if (m_rb_roi1.IsChecked == true)
                {
                    // The value assigned matches the digit in the button's field name, here 1, so
                    // the index is a zero-based position that lines up with the button order.
                    m_roi_being_configured = 1;
                }
                else
                {
                    // Button 2 is tested only after both 0 and 1 failed. With button 2 checked
                    // alone, the chain performs three IsChecked reads before it stops.
                    if (m_rb_roi2.IsChecked == true)
                    {
                        m_roi_being_configured = 2;
                    }
                    else
                    {
                        // The same pattern holds for button 3: the digit in the field name and the
                        // assigned value must stay equal, otherwise the stored index would point
                        // at a region other than the one whose button is checked.
                        if (m_rb_roi3.IsChecked == true)
                        {
                            m_roi_being_configured = 3;
                        }
                        else
                        {
                            // With button 4 checked and no lower one, five reads are made, for
                            // indexes 0 to 4, before index 4 is stored.
                            if (m_rb_roi4.IsChecked == true)
                            {
                                m_roi_being_configured = 4;
                            }
                            else
                            {
                                // Rearranging these branches changes precedence, not just order:
                                // moving this test above button 0 would let button 5 win whenever
                                // both read checked.
                                if (m_rb_roi5.IsChecked == true)
                                {
                                    m_roi_being_configured = 5;
                                }
                                else
                                {
                                    if (m_rb_roi6.IsChecked == true)
                                    {
                                        m_roi_being_configured = 6;
                                    }
                                    else
                                    {
                                        // Every assigned constant lies in the range 0 to 31, so
                                        // the stored index stays inside that range without any
                                        // separate clamping step.
                                        if (m_rb_roi7.IsChecked == true)
                                        {
                                            m_roi_being_configured = 7;
                                        }
                                        else
                                        {
                                            if (m_rb_roi8.IsChecked == true)
                                            {
                                                m_roi_being_configured = 8;
                                            }
                                            else
                                            {
                                                if (m_rb_roi9.IsChecked == true)
                                                {
                                                    m_roi_being_configured = 9;
                                                }
                                                else
                                                {
                                                    // From button 10 on, the value has two digits. The
                                                    // field names m_rb_roi10 and up follow the same
                                                    // numbering, so the literal still equals the suffix.
                                                    if (m_rb_roi10.IsChecked == true)
                                                    {
                                                        m_roi_being_configured = 10;
                                                    }
                                                    else
                                                    {
                                                        if (m_rb_roi11.IsChecked == true)
                                                        {
                                                            m_roi_being_configured = 11;
                                                        }
                                                        else
                                                        {
                                                            if (m_rb_roi12.IsChecked == true)
                                                            {
                                                                m_roi_being_configured = 12;
                                                            }
                                                            else
                                                            {
                                                                // Reaching this test for button 13 implies that
                                                                // buttons 0 through 12 all read false or null.
                                                                if (m_rb_roi13.IsChecked == true)
                                                                {
                                                                    m_roi_being_configured = 13;
                                                                }
                                                                else
                                                                {
                                                                    if (m_rb_roi14.IsChecked == true)
                                                                    {
                                                                        m_roi_being_configured = 14;
                                                                    }
                                                                    else
                                                                    {
                                                                        if (m_rb_roi15.IsChecked == true)
                                                                        {
                                                                            m_roi_being_configured = 15;
                                                                        }
                                                                        else
                                                                        {
                                                                            // Button 16 sits at the midpoint of the 0 to 31
                                                                            // range. Matching it alone costs seventeen reads, so
                                                                            // the work for each call is bounded by the length of
                                                                            // the chain.
                                                                            if (m_rb_roi16.IsChecked == true)
                                                                            {
                                                                                m_roi_being_configured = 16;
                                                                            }
                                                                            else
                                                                            {
                                                                                if (m_rb_roi17.IsChecked == true)
                                                                                {
                                                                                    m_roi_being_configured = 17;
                                                                                }
                                                                                else
                                                                                {
                                                                                    if (m_rb_roi18.IsChecked == true)
                                                                                    {
                                                                                        m_roi_being_configured = 18;
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        if (m_rb_roi19.IsChecked == true)
                                                                                        {
                                                                                            m_roi_being_configured = 19;
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            // Button 20 checked alone leads here after
                                                                                            // twenty-one reads. A null state on any earlier
                                                                                            // button is treated the same as false, so it does
                                                                                            // not stop the chain.
                                                                                            if (m_rb_roi20.IsChecked == true)
                                                                                            {
                                                                                                m_roi_being_configured = 20;
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                // Reaching button 21's test means twenty-one earlier
                                                                                                // buttons already failed. The chain never revisits
                                                                                                // them, and it never overwrites an index once one
                                                                                                // has been stored.
                                                                                                if (m_rb_roi21.IsChecked == true)
                                                                                                {
                                                                                                    m_roi_being_configured = 21;
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    if (m_rb_roi22.IsChecked == true)
                                                                                                    {
                                                                                                        m_roi_being_configured = 22;
                                                                                                    }
                                                                                                    else
                                                                                                    {
                                                                                                        if (m_rb_roi23.IsChecked == true)
                                                                                                        {
                                                                                                            m_roi_being_configured = 23;
                                                                                                        }
                                                                                                        else
                                                                                                        {
                                                                                                            if (m_rb_roi24.IsChecked == true)
                                                                                                            {
                                                                                                                m_roi_being_configured = 24;
                                                                                                            }
                                                                                                            else
                                                                                                            {
                                                                                                                // Each assignment sits alone in its if block with
                                                                                                                // nothing after it inside the chain. Once a match is
                                                                                                                // found, control leaves the whole nested structure
                                                                                                                // and goes straight to the setup call.
                                                                                                                if (m_rb_roi25.IsChecked == true)
                                                                                                                {
                                                                                                                    m_roi_being_configured = 25;
                                                                                                                }
                                                                                                                else
                                                                                                                {
                                                                                                                    if (m_rb_roi26.IsChecked == true)
                                                                                                                    {
                                                                                                                        m_roi_being_configured = 26;
                                                                                                                    }
                                                                                                                    else
                                                                                                                    {
                                                                                                                        if (m_rb_roi27.IsChecked == true)
                                                                                                                        {
                                                                                                                            m_roi_being_configured = 27;
                                                                                                                        }
                                                                                                                        else
                                                                                                                        {
                                                                                                                            // Each branch writes only m_roi_being_configured and
                                                                                                                            // reads only one button. Another button changing
                                                                                                                            // state between two reads can therefore shift the
                                                                                                                            // result only to the first button that reads checked
                                                                                                                            // at the moment it is tested.
                                                                                                                            if (m_rb_roi28.IsChecked == true)
                                                                                                                            {
                                                                                                                                m_roi_being_configured = 28;
                                                                                                                            }
                                                                                                                            else
                                                                                                                            {
                                                                                                                                if (m_rb_roi29.IsChecked == true)
                                                                                                                                {
                                                                                                                                    m_roi_being_configured = 29;
                                                                                                                                }
                                                                                                                                else
                                                                                                                                {
                                                                                                                                    // Button 30 is the last one actually tested.
                                                                                                                                    // Reaching it and finding it checked takes
                                                                                                                                    // thirty-one reads.
                                                                                                                                    if (m_rb_roi30.IsChecked == true)
                                                                                                                                    {
                                                                                                                                        m_roi_being_configured = 30;
                                                                                                                                    }
                                                                                                                                    else
                                                                                                                                    {
                                                                                                                                        // No button is tested for index 31. This branch runs
                                                                                                                                        // whenever buttons 0 through 30 all read false or
                                                                                                                                        // null, so 31 is the value left by elimination. To
                                                                                                                                        // add a region beyond 31, a new test must go before
                                                                                                                                        // this else, because this branch assigns without
                                                                                                                                        // checking anything.
                                                                                                                                        m_roi_being_configured = 31;
                                                                                                                                    }
                                                                                                                                }
                                                                                                                            }
                                                                                                                        }
                                                                                                                    }
                                                                                                                }
                                                                                                            }
                                                                                                        }
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Runs only after the index has been stored, so the setup sees the newly chosen
            // region, and this handler passes true on every call. The early return on
            // m_skip_handler at the top skips this call along with the index update.
            SetupROIConfiguration(true);
        }
        #endregion Handlers for Other Events
    }
}
