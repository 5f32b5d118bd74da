/*
 * Handles the events for choosing a PYTHON sensor, the clock source, NROT or ZROT readout and the
 * timing text boxes, and keeps the window's timing fields in step with them. A sensor or
 * readout-mode change reloads per-mux-mode values from m_sensor_info into the boxes. Each text box
 * is checked for an integer in range; a bad value turns the box red with a message in
 * m_tb_program_info, and a good one runs Calculate. m_skip_handler is the shared guard: a handler
 * that writes many controls sets it so the handlers those writes trigger return early, then clears
 * it and calls Calculate once.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace PYTHONFrameRateCalculator
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Call back invoked when the selected PYTHON sensor changes.
        /// </summary>
        private void OnSensorChanged(object sender, SelectionChangedEventArgs e)
        {
            // Set while another handler fills the controls programmatically, so a selection made
            // that way does not rerun the whole reload.
            if (m_skip_handler)
            {
                return;
            }

            // The list index is cast straight to PythonSensorType below, so the list order must
            // match that enum and the m_sensor_info rows.
            int sel = m_lb_sensor_model.SelectedIndex;

            // Plays a 500 Hz tone for 500 ms before the dialog appears, and the call waits for the
            // tone to finish.
            System.Console.Beep(500, 500);

            //
            // check if the new sensor is in the same family of sensors, or a
            // different family. If it is a different family, then ROI's must be redefined
            // and the image type advised to be forced to custom.
            //
            bool same_family = SensorInFamily(m_sensor_model, (PythonSensorType)sel);

            // This comparison runs before m_sensor_model is overwritten, so it still compares the
            // old sensor against the newly selected index.
            string msgstr;
            if (!same_family)
            {
                // Both branches only warn with a dialog; neither lets the user cancel, and the new
                // sensor is applied regardless.
                msgstr = "*** ATTENTION ***\r\n\r\n";
                msgstr += "You are selecting a sensor from a different PYTHON family.\r\n";
                msgstr += "Different kernel sizes will effect ROI definitions.";
                msgstr += "Image type will be set to CUSTOM";
                MessageBox.Show(msgstr, "Changing PYTHON sensor families");
                // The common sizes list follows the ImageSizeType order, so this selects CUSTOM.
                // Reordering that list breaks this forced selection.
                m_lb_common_sizes.SelectedIndex = (int)ImageSizeType.SIZE_CUSTOM;
            }
            else
            {
                msgstr = "New sensor will have different array size and this\r\n";
                msgstr += "may affect ROI definitions.";
                MessageBox.Show(msgstr, "Changing Sensor Within family");
            }

            // From here m_sensor_model and sel name the same row of m_sensor_info.
            m_sensor_model = (PythonSensorType)sel;
            m_skip_handler = true;

            // The mux controls are set up first because the switches below read m_mux_mode to pick
            // the per-mux values.
            SetUpMuxGUI();
            
            m_tb_sensor_pixels.Text = m_sensor_info[(int)m_sensor_model].width.ToString();
            m_tb_sensor_lines.Text = m_sensor_info[(int)m_sensor_model].height.ToString();
            m_tb_kernel_size.Text = m_sensor_info[(int)m_sensor_model].kernel_size.ToString();
            m_tb_kernels.Text = m_sensor_info[(int)m_sensor_model].kernels.ToString();
            m_tb_fot_int_clks.Text = m_sensor_info[(int)m_sensor_model].fot_int_clks.ToString();
            // The sensor's native readout mode decides whether the user may choose. A ZROT-native
            // sensor gets NROT disabled and ZROT forced. Otherwise both buttons are enabled, and
            // the saved RotMode setting picks the checked one.
            m_rot_mode = (RotMode)m_sensor_info[(int)m_sensor_model].native_rot_mode;
            m_num_sensor_rois = m_sensor_info[(int)m_sensor_model].num_rois;
            m_tb_num_rois.Text = m_num_sensor_rois.ToString();
            m_tb_dummy_lines.Text = m_sensor_info[(int)m_sensor_model].dummy_lines.ToString();
            m_tb_dummy_start.Text = m_sensor_info[(int)m_sensor_model].dummy_start_demo.ToString();
            m_black_lines = m_sensor_info[(int)m_sensor_model].black_lines_demo;
            m_tb_black_lines.Text = m_black_lines.ToString();
            m_tb_fot_clks.Text = m_sensor_info[(int)m_sensor_model].fot_clks_demo.ToString();
            m_tb_ref_lines.Text = m_sensor_info[(int)m_sensor_model].reference_lines_demo.ToString();
            if (m_rot_mode == RotMode.ZROT)
            {
                m_rb_nrot.IsChecked = false;
                m_rb_nrot.IsEnabled = false;
                m_rb_zrot.IsChecked = true;
                m_rb_zrot.IsEnabled = true;
            }
            else
            {
                m_rb_nrot.IsEnabled = true;
                m_rb_zrot.IsEnabled = true;
                m_rot_mode = (RotMode)Properties.Settings.Default.RotMode;
                if (m_rot_mode == RotMode.NROT)
                {
                    m_rb_nrot.IsChecked = true;
                    m_rb_zrot.IsChecked = false;
                }
                else
                {
                    m_rb_nrot.IsChecked = false;
                    m_rb_zrot.IsChecked = true;
                }
            }

            // Each readout mode has its own xlag, and within it mux modes 0 to 3 pick ROT clocks,
            // FOT duration and XSM delay. Any other m_mux_mode value leaves those three boxes
            // showing their previous text.
            switch (m_rot_mode)
            {
                case RotMode.NROT:
                    m_tb_xlag.Text = m_sensor_info[(int)m_sensor_model].xlag_nrot.ToString();
                    switch (m_mux_mode)
                    {
                        case 0:
                            m_tb_rot_clks.Text = m_sensor_info[(int)m_sensor_model].rot_clks_mux0_demo.ToString();
                            m_tb_fot_duration.Text = m_sensor_info[(int)m_sensor_model].fot_duration_mux0.ToString();
                            m_tb_xsm_delay.Text = m_sensor_info[(int)m_sensor_model].xsm_delay_mux0_char.ToString();
                            break;
                        case 1:
                            m_tb_rot_clks.Text = m_sensor_info[(int)m_sensor_model].rot_clks_mux1.ToString();
                            m_tb_fot_duration.Text = m_sensor_info[(int)m_sensor_model].fot_duration_mux1.ToString();
                            m_tb_xsm_delay.Text = m_sensor_info[(int)m_sensor_model].xsm_delay_mux1_char.ToString();
                            break;
                        case 2:
                            m_tb_rot_clks.Text = m_sensor_info[(int)m_sensor_model].rot_clks_mux2.ToString();
                            m_tb_fot_duration.Text = m_sensor_info[(int)m_sensor_model].fot_duration_mux2.ToString();
                            m_tb_xsm_delay.Text = m_sensor_info[(int)m_sensor_model].xsm_delay_mux2_char.ToString();
                            break;
                        case 3:
                            m_tb_rot_clks.Text = m_sensor_info[(int)m_sensor_model].rot_clks_mux3.ToString();
                            m_tb_fot_duration.Text = m_sensor_info[(int)m_sensor_model].fot_duration_mux3.ToString();
                            m_tb_xsm_delay.Text = m_sensor_info[(int)m_sensor_model].xsm_delay_mux3_char.ToString();
                            break;
                    }
                    break;

                case RotMode.ZROT:
                    m_tb_xlag.Text = m_sensor_info[(int)m_sensor_model].xlag_zrot.ToString();
                    switch (m_mux_mode)
                    {
                        case 0:
                            // The 1300 family in ZROT has its own mux 0 ROT clocks, as OnRotMode loads them.
                            m_tb_rot_clks.Text = (DetermineSensorFamily(m_sensor_model) == SensorFamilyType.P1300_FAMILY ?
                                m_sensor_info[(int)m_sensor_model].rot_clks_mux0_zrot : m_sensor_info[(int)m_sensor_model].rot_clks_mux0_demo).ToString();
                            m_tb_fot_duration.Text = m_sensor_info[(int)m_sensor_model].fot_duration_mux0.ToString();
                            m_tb_xsm_delay.Text = m_sensor_info[(int)m_sensor_model].xsm_delay_mux0_char.ToString();
                            break;
                        case 1:
                            m_tb_rot_clks.Text = m_sensor_info[(int)m_sensor_model].rot_clks_mux1.ToString();
                            m_tb_fot_duration.Text = m_sensor_info[(int)m_sensor_model].fot_duration_mux1.ToString();
                            m_tb_xsm_delay.Text = m_sensor_info[(int)m_sensor_model].xsm_delay_mux1_char.ToString();
                            break;
                        case 2:
                            m_tb_rot_clks.Text = m_sensor_info[(int)m_sensor_model].rot_clks_mux2.ToString();
                            m_tb_fot_duration.Text = m_sensor_info[(int)m_sensor_model].fot_duration_mux2.ToString();
                            m_tb_xsm_delay.Text = m_sensor_info[(int)m_sensor_model].xsm_delay_mux2_char.ToString();
                            break;
                        case 3:
                            m_tb_rot_clks.Text = m_sensor_info[(int)m_sensor_model].rot_clks_mux3.ToString();
                            m_tb_fot_duration.Text = m_sensor_info[(int)m_sensor_model].fot_duration_mux3.ToString();
                            m_tb_xsm_delay.Text = m_sensor_info[(int)m_sensor_model].xsm_delay_mux3_char.ToString();
                            break;
                    }
                    break;
            }

            //
            // determine use of eval kit clock
            //
            m_use_eval_kit_clk = Properties.Settings.Default.UseEvalKitClk;
            m_cb_use_eval_kit_clk.IsChecked = m_use_eval_kit_clk;
            if (m_use_eval_kit_clk)
            {
                // The eval kit clock flag comes from saved settings, not from the checkbox's
                // current state, and selects the clk_mhz_ss2 column instead of clk_mhz.
                m_master_clk_freq_mhz = m_sensor_info[(int)m_sensor_model].clk_mhz_ss2;
            }
            else
            {
                m_master_clk_freq_mhz = m_sensor_info[(int)m_sensor_model].clk_mhz;
            }
            m_tb_master_clk_freq.Text = m_master_clk_freq_mhz.ToString("F3");
            // Converts MHz to a period in ns, which reduces to 1000 / f. For example, 50 MHz gives
            // 1 / 50e6 s = 2e-8 s, shown as 20.000 ns.
            m_master_clk_period_ns = (1.0 / (m_master_clk_freq_mhz * 1e6)) * 1e9;
            m_tb_master_timing_period.Text = m_master_clk_period_ns.ToString("F3");
            // Called after the period is set because both displayed periods scale with
            // m_master_clk_period_ns.
            ShowTimerPeriods();

            // Canvas units per sensor pixel and per sensor line, used to scale ROI drawing. A
            // 400-wide canvas over a 2000-pixel sensor gives 0.2 per pixel.
            m_horz_draw_step = m_canvas_rois.Width / m_sensor_info[sel].width;
            m_vert_draw_step = m_canvas_rois.Height / m_sensor_info[sel].height;

            //
            // default ROI parameters
            // full frame, enabled.
            //
            m_rois_enabled = 1;
            // Resets ROI state to the defaults above, with ROI 0 selected for configuration, and
            // enables only as many ROI checkboxes as the sensor's num_rois.
            m_roi_being_configured = 0;
            EnableROICheckBoxes(m_sensor_info[(int)m_sensor_model].num_rois);
            SetCheckForEnabledROIs(m_rois_enabled);
            SetupROIConfiguration(false);
            DrawRoisEnabled();

            // setup ROI sliders for the first active ROI
            SetupROIConfiguration(false);

            // Cleared before Calculate so the single recalculation sees every field loaded above.
            m_skip_handler = false;

            Calculate();
        }

        /// <summary>
        /// Call back invoked when the check box selecting the eval kit clock
        /// changes.
        /// </summary>
        private void OnCheckEvalKitClk(object sender, RoutedEventArgs e)
        {
            if (m_skip_handler)
            {
                return;
            }

            // IsChecked is a nullable bool, so an indeterminate checkbox counts as unchecked.
            if (m_cb_use_eval_kit_clk.IsChecked == true)
            {
                m_use_eval_kit_clk = true;
            }
            else
            {
                m_use_eval_kit_clk = false;
            }

            // Guards the display writes below in the same way as OnSensorChanged, then
            // recalculates once at the end.
            m_skip_handler = true;

            if (m_use_eval_kit_clk)
            {
                // Unlike OnSensorChanged, the checkbox state is used here and not the saved
                // setting. The period follows from the new frequency, e.g. 40 MHz gives 25.000 ns.
                m_master_clk_freq_mhz = m_sensor_info[(int)m_sensor_model].clk_mhz_ss2;
            }
            else
            {
                m_master_clk_freq_mhz = m_sensor_info[(int)m_sensor_model].clk_mhz;
            }
            m_tb_master_clk_freq.Text = m_master_clk_freq_mhz.ToString("F3");
            m_master_clk_period_ns = (1.0 / (m_master_clk_freq_mhz * 1e6)) * 1e9;
            m_tb_master_timing_period.Text = m_master_clk_period_ns.ToString("F3");
            ShowTimerPeriods();

            m_skip_handler = false;

            Calculate();
        }

       /// <summary>
       /// Call back invoked when the text changes in the textbox showing the
       /// number of black lines.
       /// </summary>
        private void OnBlackLinesChanged(object sender, TextChangedEventArgs e)
        {
            if (m_skip_handler)
            {
                return;
            }

            int val;

            // make certain someone didnt blow away the string
            BrushConverter bc = new BrushConverter();
            // The checks run in order: empty text, then non-integer, then range. The first failure
            // returns without touching m_black_lines or calling Calculate, so the previous valid
            // count stays in use.
            if (m_tb_black_lines.Text == "")
            {
                m_tb_black_lines.Background = Brushes.Red;
                m_tb_program_info.Background = Brushes.Red;
                m_tb_program_info.Text = "empty string";
                return;
            }
            else
            {
                m_tb_black_lines.Background = Brushes.Cyan;
                m_tb_program_info.Background = (Brush)bc.ConvertFrom(m_info_normal_color);
                m_tb_program_info.Text = "";
            }

            // check if text represents a legal number
            try
            {
                // int.Parse accepts surrounding whitespace and a sign, and a value beyond the int
                // range raises an exception that the catch reports as unparsable.
                val = int.Parse(m_tb_black_lines.Text);
            }
            catch
            {
                m_tb_black_lines.Background = Brushes.Red;
                m_tb_program_info.Background = Brushes.Red;
                m_tb_program_info.Text = "cannot parse text to integer";
                return;
            }

            // make certain it is within range
            if (val < 0 || val > 255)
            {
                m_tb_black_lines.Background = Brushes.Red;
                m_tb_program_info.Background = Brushes.Red;
                m_tb_program_info.Text = "Value must be 0 -> 255";
                return;
            }
            else
            {
                m_tb_black_lines.Background = Brushes.Cyan;
                m_tb_program_info.Background = (Brush)bc.ConvertFrom(m_info_normal_color);
                m_tb_program_info.Text = "";
                // Only a value from 0 to 255 is stored, and only then is Calculate run.
                m_black_lines = val;
            }

            Calculate();
        }

        /// <summary>
        /// Validates the XSM delay box and recalculates. Unlike the black lines handler it stores
        /// no field, so the value is used through the box's text. An accepted delay must be an
        /// integer from 0 to 255 and even; 7 is rejected, 8 is accepted.
        /// </summary>
        private void OnXsmChange(object sender, TextChangedEventArgs e)
        {
            if (m_skip_handler)
            {
                return;
            }

            int val;

            // make certain someone didnt blow away the string
            BrushConverter bc = new BrushConverter();
            if (m_tb_xsm_delay.Text == "")
            {
                m_tb_xsm_delay.Background = Brushes.Red;
                m_tb_program_info.Background = Brushes.Red;
                m_tb_program_info.Text = "empty string";
                return;
            }
            else
            {
                m_tb_xsm_delay.Background = Brushes.Cyan;
                m_tb_program_info.Background = (Brush)bc.ConvertFrom(m_info_normal_color);
                m_tb_program_info.Text = "";
            }

            // check if text represents a legal number
            try
            {
                val = int.Parse(m_tb_xsm_delay.Text);
            }
            catch
            {
                m_tb_xsm_delay.Background = Brushes.Red;
                m_tb_program_info.Background = Brushes.Red;
                m_tb_program_info.Text = "cannot parse text to integer";
                return;
            }

            // make certain it is within range
            if (val < 0 || val > 255)
            {
                m_tb_xsm_delay.Background = Brushes.Red;
                m_tb_program_info.Background = Brushes.Red;
                m_tb_program_info.Text = "Value must be 0 -> 255";
                return;
            }
            else
            {
                m_tb_xsm_delay.Background = Brushes.Cyan;
                m_tb_program_info.Background = (Brush)bc.ConvertFrom(m_info_normal_color);
                m_tb_program_info.Text = "";
            }

            // xsm delay in clocks must be an even number
            if ((val % 2) != 0)
            {
                m_tb_xsm_delay.Background = Brushes.Red;
                m_tb_program_info.Background = Brushes.Red;
                m_tb_program_info.Text = "Value must be even";
                return;
            }
            else
            {
                m_tb_xsm_delay.Background = Brushes.Cyan;
                m_tb_program_info.Background = (Brush)bc.ConvertFrom(m_info_normal_color);
                m_tb_program_info.Text = "";
            }

            // write back the parsed value
            m_tb_xsm_delay.Text = val.ToString();

            Calculate();
        }

        /// <summary>
        /// Shared check of the timing boxes that Calculate parses straight from their text. An
        /// empty, non-integer, negative or too large value turns the box red and skips the
        /// calculation; a valid one clears the red and recalculates.
        /// </summary>
        private void CheckTimingBox(TextBox box, int max)
        {
            // The guard comes first, so a programmatic fill of any of these boxes is not validated
            // at all.
            if (m_skip_handler)
            {
                return;
            }

            int val;

            // make certain someone didnt blow away the string
            BrushConverter bc = new BrushConverter();
            if (box.Text == "")
            {
                box.Background = Brushes.Red;
                m_tb_program_info.Background = Brushes.Red;
                m_tb_program_info.Text = "empty string";
                return;
            }

            // check if text represents a legal number
            try
            {
                // Text beyond the int range makes int.Parse throw, so with max equal to
                // Int32.MaxValue the range check only ever rejects negatives.
                val = int.Parse(box.Text);
            }
            catch
            {
                box.Background = Brushes.Red;
                m_tb_program_info.Background = Brushes.Red;
                m_tb_program_info.Text = "cannot parse text to integer";
                return;
            }

            // make certain it is within range
            if (val < 0 || val > max)
            {
                box.Background = Brushes.Red;
                m_tb_program_info.Background = Brushes.Red;
                m_tb_program_info.Text = "Value must be 0 -> " + max.ToString();
                return;
            }

            // Nothing is stored here. On success the red is cleared and Calculate reads the value
            // from the box itself.
            box.Background = Brushes.Cyan;
            m_tb_program_info.Background = (Brush)bc.ConvertFrom(m_info_normal_color);
            m_tb_program_info.Text = "";

            Calculate();
        }

        // The maxima are those the tooltips give. FOT frame clocks and ROT clocks have none, as
        // the sensor table's own values pass the tooltips' 255 and 50; dummy lines and dummy start
        // name none.
        private void OnDummyLines(object sender, TextChangedEventArgs e)
        {
            // Int32.MaxValue leaves only the non-negative check in force.
            CheckTimingBox(m_tb_dummy_lines, Int32.MaxValue);
        }

        private void OnDummyStart(object sender, TextChangedEventArgs e)
        {
            CheckTimingBox(m_tb_dummy_start, Int32.MaxValue);
        }

        private void OnFotClks(object sender, TextChangedEventArgs e)
        {
            CheckTimingBox(m_tb_fot_clks, Int32.MaxValue);
        }

        private void OnFotIntClks(object sender, TextChangedEventArgs e)
        {
            // Accepts 0 to 25 FOT internal clocks.
            CheckTimingBox(m_tb_fot_int_clks, 25);
        }

        private void OnFotDuration(object sender, TextChangedEventArgs e)
        {
            // Accepts 0 to 13.
            CheckTimingBox(m_tb_fot_duration, 13);
        }

        private void OnRotClks(object sender, TextChangedEventArgs e)
        {
            CheckTimingBox(m_tb_rot_clks, Int32.MaxValue);
        }

        private void OnRefLines(object sender, TextChangedEventArgs e)
        {
            // Accepts 0 to 32 reference lines.
            CheckTimingBox(m_tb_ref_lines, 32);
        }

        private void OnXlag(object sender, TextChangedEventArgs e)
        {
            // A maximum of 1 limits xlag to 0 or 1.
            CheckTimingBox(m_tb_xlag, 1);
        }

        /// <summary>
        /// Call back invoked when the states of the radio buttons which
        /// describe NROT vs. ZROT are changed.
        /// </summary>
        private void OnRotMode(object sender, RoutedEventArgs e)
        {
            BrushConverter bc = new BrushConverter();

            //
            // determine if chip is a P1300 and chip mode is ZROT; only
            // mux0 is supported.
            //
            if (DetermineSensorFamily(m_sensor_model) == SensorFamilyType.P1300_FAMILY)
            {
                // A P1300-family sensor in ZROT is only allowed with mux mode 0. Any other mux
                // mode shows the error and returns before m_rot_mode is updated. The radio button
                // then shows ZROT while the timing keeps the previous mode, and nothing is
                // recalculated.
                if (m_rb_zrot.IsChecked == true)
                {
                    if (m_mux_mode != 0)
                    {
                        m_tb_program_info.Background = Brushes.Red;
                        m_tb_program_info.Text = "P1300 family does not support ZROT in mux modes other than 0";
                        return;
                    }
                    else
                    {
                        m_tb_program_info.Background = (Brush)bc.ConvertFrom(m_info_normal_color);
                        m_tb_program_info.Text = "";
                    }
                }
            }

            //
            // determine if P1300 supports NROT on the current configuration
            //
            if (DetermineSensorFamily(m_sensor_model) == SensorFamilyType.P1300_FAMILY)
            {
                // For the P1300 family, choosing NROT clears any message left by the ZROT check
                // above.
                if (m_rb_nrot.IsChecked == true)
                {
                    m_tb_program_info.Background = (Brush)bc.ConvertFrom(m_info_normal_color);
                    m_tb_program_info.Text = "";
                }
            }

            //
            // first update rot_mode due to radio button changes
            //
            if (m_rb_nrot.IsChecked == true)
            {
                m_rot_mode = RotMode.NROT;
            }
            if (m_rb_zrot.IsChecked == true)
            {
                m_rot_mode = RotMode.ZROT;
            }

            if (m_skip_handler)
            {
                return;
            }
            // Set so the box writes below do not each trigger validation and Calculate.
            m_skip_handler = true;

            //
            // fix GUI based on mux mode
            //
            switch (m_rot_mode)
            {
                case RotMode.NROT:
                    m_tb_xlag.Text = m_sensor_info[(int)m_sensor_model].xlag_nrot.ToString();
                    switch (m_mux_mode)
                    {
                        case 0:
                            m_tb_rot_clks.Text = m_sensor_info[(int)m_sensor_model].rot_clks_mux0_demo.ToString();
                            m_tb_fot_duration.Text = m_sensor_info[(int)m_sensor_model].fot_duration_mux0.ToString();
                            m_tb_xsm_delay.Text = m_sensor_info[(int)m_sensor_model].xsm_delay_mux0_char.ToString();
                            break;
                        case 1:
                            m_tb_rot_clks.Text = m_sensor_info[(int)m_sensor_model].rot_clks_mux1.ToString();
                            m_tb_fot_duration.Text = m_sensor_info[(int)m_sensor_model].fot_duration_mux1.ToString();
                            m_tb_xsm_delay.Text = m_sensor_info[(int)m_sensor_model].xsm_delay_mux1_char.ToString();
                            break;
                        case 2:
                            m_tb_rot_clks.Text = m_sensor_info[(int)m_sensor_model].rot_clks_mux2.ToString();
                            m_tb_fot_duration.Text = m_sensor_info[(int)m_sensor_model].fot_duration_mux2.ToString();
                            m_tb_xsm_delay.Text = m_sensor_info[(int)m_sensor_model].xsm_delay_mux2_char.ToString();
                            break;
                        case 3:
                            m_tb_rot_clks.Text = m_sensor_info[(int)m_sensor_model].rot_clks_mux3.ToString();
                            m_tb_fot_duration.Text = m_sensor_info[(int)m_sensor_model].fot_duration_mux3.ToString();
                            m_tb_xsm_delay.Text = m_sensor_info[(int)m_sensor_model].xsm_delay_mux3_char.ToString();
                            break;
                    }
                    break;

                case RotMode.ZROT:
                    m_tb_xlag.Text = m_sensor_info[(int)m_sensor_model].xlag_zrot.ToString();
                    switch (m_mux_mode)
                    {
                        case 0:
                            //
                            // special case for P1300 sensor family.
                            //
                            if (DetermineSensorFamily(m_sensor_model) == SensorFamilyType.P1300_FAMILY)
                            {
                                m_tb_rot_clks.Text = m_sensor_info[(int)m_sensor_model].rot_clks_mux0_zrot.ToString();
                            }
                            else
                            {
                                m_tb_rot_clks.Text = m_sensor_info[(int)m_sensor_model].rot_clks_mux0_demo.ToString();
                            }
                            
                            m_tb_fot_duration.Text = m_sensor_info[(int)m_sensor_model].fot_duration_mux0.ToString();
                            m_tb_xsm_delay.Text = m_sensor_info[(int)m_sensor_model].xsm_delay_mux0_char.ToString();
                            break;
                        case 1:
                            m_tb_rot_clks.Text = m_sensor_info[(int)m_sensor_model].rot_clks_mux1.ToString();
                            m_tb_fot_duration.Text = m_sensor_info[(int)m_sensor_model].fot_duration_mux1.ToString();
                            m_tb_xsm_delay.Text = m_sensor_info[(int)m_sensor_model].xsm_delay_mux1_char.ToString();
                            break;
                        case 2:
                            m_tb_rot_clks.Text = m_sensor_info[(int)m_sensor_model].rot_clks_mux2.ToString();
                            m_tb_fot_duration.Text = m_sensor_info[(int)m_sensor_model].fot_duration_mux2.ToString();
                            m_tb_xsm_delay.Text = m_sensor_info[(int)m_sensor_model].xsm_delay_mux2_char.ToString();
                            break;
                        case 3:
                            m_tb_rot_clks.Text = m_sensor_info[(int)m_sensor_model].rot_clks_mux3.ToString();
                            m_tb_fot_duration.Text = m_sensor_info[(int)m_sensor_model].fot_duration_mux3.ToString();
                            m_tb_xsm_delay.Text = m_sensor_info[(int)m_sensor_model].xsm_delay_mux3_char.ToString();
                            break;
                    }
                    break;
            }
            // Cleared before Calculate so the recalculation sees the values just loaded.
            m_skip_handler = false;

            Calculate();
        }

        private void OnMultTimer(object sender, TextChangedEventArgs e)
        {
            # region // validation
            
            int val;

            // make certain someone didnt blow away the string
            BrushConverter bc = new BrushConverter();
            // All validation runs before the skip check. A programmatic change therefore still
            // colours the box and the message line, but the value is only stored and used when the
            // guard is clear.
            if (m_tb_mult_timer_setting.Text == "")
            {
                m_tb_mult_timer_setting.Background = Brushes.Red;
                m_tb_program_info.Background = Brushes.Red;
                m_tb_program_info.Text = "Empty text";
                return;
            }
            else
            {
                m_tb_mult_timer_setting.Background = Brushes.Cyan;
                m_tb_program_info.Background = (Brush)bc.ConvertFrom(m_info_normal_color);
                m_tb_program_info.Text = "";
            }

            //
            // check if text represents a legal number
            //
            try
            {
                val = int.Parse(m_tb_mult_timer_setting.Text);
            }
            catch
            {
                m_tb_mult_timer_setting.Background = Brushes.Red;
                m_tb_program_info.Background = Brushes.Red;
                m_tb_program_info.Text = "cannot parse text to integer";
                return;
            }

            //
            // make certain the mult timer is not zero
            //
            if (val == 0)
            {
                m_tb_mult_timer_setting.Background = Brushes.Red;
                m_tb_program_info.Background = Brushes.Red;
                m_tb_program_info.Text = "Value cannot be 0";
                return;
            }
            else
            {
                m_tb_mult_timer_setting.Background = Brushes.Cyan;
                m_tb_program_info.Background = (Brush)bc.ConvertFrom(m_info_normal_color);
                m_tb_program_info.Text = "";
            }

            //
            // make certain it is within range
            //
            if (val < 0 || val > 65535)
            {
                m_tb_mult_timer_setting.Background = Brushes.Red;
                m_tb_program_info.Background = Brushes.Red;
                m_tb_program_info.Text = "Value must be 0 -> 65535";
                return;
            }
            else
            {
                m_tb_mult_timer_setting.Background = Brushes.Cyan;
                m_tb_program_info.Background = (Brush)bc.ConvertFrom(m_info_normal_color);
                m_tb_program_info.Text = "";
            }

            if (m_skip_handler)
            {
                return;
            }

            # endregion
            
            //
            // compute and output multi timer period
            //
            m_mult_timer_setting = val;
            ShowTimerPeriods();

            Calculate();
        }

        /// <summary>
        /// Shows the mult timer period and the exposure time, which follow from the master clock
        /// period, the mult timer and the exposure setting, wherever one of those changes.
        /// </summary>
        private void ShowTimerPeriods()
        {
            // The mult timer period is the master period times the setting, and the exposure time
            // is that period times the exposure setting, converted from ns to us. For example, 20
            // ns times 1000 is 20000 ns, shown as "20.00uS"; times 500 is 10000 us, shown as
            // "10.000mS". The comparisons are strict, so exactly 1e6 ns shows as "1000.00uS".
            m_mult_timer_period_ns = m_master_clk_period_ns * m_mult_timer_setting;
            string str;
            double temp;
            if (m_mult_timer_period_ns > 1e6) // use mS
            {
                temp = m_mult_timer_period_ns / 1e6;
                str = temp.ToString("F2") + "mS";
            }
            else if (m_mult_timer_period_ns > 1e3) // use uS
            {
                temp = m_mult_timer_period_ns / 1e3;
                str = temp.ToString("F2") + "uS";
            }
            else
            {
                str = (m_mult_timer_period_ns).ToString("F2") + "nS";
            }
            m_tb_mult_timer_period.Text = str;

            // The exposure time is kept in m_exposure_time_us as well as shown, so it reflects the
            // latest clock, mult timer and exposure setting whenever this runs.
            m_exposure_time_us = (m_mult_timer_period_ns * m_exposure_setting) / 1e3;
            if (m_exposure_time_us > 1e6) // use S
            {
                temp = m_exposure_time_us / 1e6;
                str = temp.ToString("F3") + "S";
            }
            else if (m_exposure_time_us > 1e3) // use mS
            {
                temp = m_exposure_time_us / 1e3;
                str = temp.ToString("F3") + "mS";
            }
            else
            {
                str = m_exposure_time_us.ToString("F3") + "uS";
            }
            m_tb_exposure_time.Text = str;
        }

        /// <summary>
        /// Call back invoked when the textbox representing exposure setting changes.
        /// </summary>
        private void OnExposureSetting(object sender, TextChangedEventArgs e)
        {
            # region // validation

            int val;

            //
            // make certain someone didnt blow away the string
            //
            BrushConverter bc = new BrushConverter();
            // As in OnMultTimer, validation comes before the skip check. An accepted value is 1 to
            // 65535, with zero and negatives rejected by the two separate tests.
            if (m_tb_exposure_setting.Text == "")
            {
                m_tb_exposure_setting.Background = Brushes.Red;
                m_tb_program_info.Background = Brushes.Red;
                m_tb_program_info.Text = "Empty text";
                return;
            }
            else
            {
                m_tb_exposure_setting.Background = Brushes.Cyan;
                m_tb_program_info.Background = (Brush)bc.ConvertFrom(m_info_normal_color);
                m_tb_program_info.Text = "";
            }

            //
            // check if text represents a legal number
            //
            try
            {
                val = int.Parse(m_tb_exposure_setting.Text);
            }
            catch
            {
                m_tb_exposure_setting.Background = Brushes.Red;
                m_tb_program_info.Background = Brushes.Red;
                m_tb_program_info.Text = "cannot parse text to integer";
                return;
            }

            //
            // make certain the exposure setting is not zero
            //
            if (val == 0)
            {
                m_tb_exposure_setting.Background = Brushes.Red;
                m_tb_program_info.Background = Brushes.Red;
                m_tb_program_info.Text = "Value cannot be 0";
                return;
            }
            else
            {
                m_tb_exposure_setting.Background = Brushes.Cyan;
                m_tb_program_info.Background = (Brush)bc.ConvertFrom(m_info_normal_color);
                m_tb_program_info.Text = "";
            }

            //
            // make certain it is within range
            //
            if (val < 0 || val > 65535)
            {
                m_tb_exposure_setting.Background = Brushes.Red;
                m_tb_program_info.Background = Brushes.Red;
                m_tb_program_info.Text = "Value must be 1 -> 65535";
                return;
            }
            else
            {
                m_tb_exposure_setting.Background = Brushes.Cyan;
                m_tb_program_info.Background = (Brush)bc.ConvertFrom(m_info_normal_color);
                m_tb_program_info.Text = "";
            }

            if (m_skip_handler)
            {
                return;
            }

            # endregion
            
            //
            // compute and output exposure time
            //
            m_exposure_setting = val;
            // The slider write is guarded so OnExposureSlider does not write the text back and run
            // Calculate a second time.
            m_skip_handler = true;
            m_sldr_exposure.Value = m_exposure_setting;
            m_skip_handler = false;
            // The exposure time depends on the new setting, so the displayed periods are refreshed
            // before Calculate.
            ShowTimerPeriods();

            Calculate();
        }

        /// <summary>
        /// Call back invoked when the slider which represents exposure setting changes.
        /// </summary>
        private void OnExposureSlider(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (m_skip_handler)
            {
                return;
            }

            // The slider's double is truncated to an int, so 12.7 becomes 12.
            m_exposure_setting = (int)m_sldr_exposure.Value;
            // This handler does not call ShowTimerPeriods itself. With the guard clear, a changed
            // text makes OnExposureSetting validate it, store it and refresh the exposure time
            // display.
            m_tb_exposure_setting.Text = m_exposure_setting.ToString();

            Calculate();
        }

        /// <summary>
        /// Invoked when the textbox showing Fr_length changes.
        /// </summary>
        private void OnFrLength(object sender, TextChangedEventArgs e)
        {
            #region // Validation
            // Unlike the mult timer and exposure handlers, the guard here is checked before
            // validation, so a programmatic fill leaves the box's colour and the message line
            // untouched.
            if (m_skip_handler)
            {
                return;
            }
            int val;

            //
            // make certain someone didnt blow away the string
            //
            BrushConverter bc = new BrushConverter();
            // The same empty, integer, non-zero and range checks accept 1 to 65535. The first
            // failure returns and keeps the previous m_fr_length_setting.
            if (m_tb_fr_length.Text == "")
            {
                m_tb_fr_length.Background = Brushes.Red;
                m_tb_program_info.Background = Brushes.Red;
                m_tb_program_info.Text = "Empty text";
                return;
            }
            else
            {
                m_tb_fr_length.Background = Brushes.Cyan;
                m_tb_program_info.Background = (Brush)bc.ConvertFrom(m_info_normal_color);
                m_tb_program_info.Text = "";
            }

            //
            // check if text represents a legal number
            //
            try
            {
                val = int.Parse(m_tb_fr_length.Text);
            }
            catch
            {
                m_tb_fr_length.Background = Brushes.Red;
                m_tb_program_info.Background = Brushes.Red;
                m_tb_program_info.Text = "cannot parse text to integer";
                return;
            }

            //
            // make certain the frame length is not zero
            //
            if (val == 0)
            {
                m_tb_fr_length.Background = Brushes.Red;
                m_tb_program_info.Background = Brushes.Red;
                m_tb_program_info.Text = "Value cannot be 0";
                return;
            }
            else
            {
                m_tb_fr_length.Background = Brushes.Cyan;
                m_tb_program_info.Background = (Brush)bc.ConvertFrom(m_info_normal_color);
                m_tb_program_info.Text = "";
            }

            //
            // make certain it is within range
            //
            if (val < 0 || val > 65535)
            {
                m_tb_fr_length.Background = Brushes.Red;
                m_tb_program_info.Background = Brushes.Red;
                m_tb_program_info.Text = "Value must be 1 -> 65535";
                return;
            }
            else
            {
                m_tb_fr_length.Background = Brushes.Cyan;
                m_tb_program_info.Background = (Brush)bc.ConvertFrom(m_info_normal_color);
                m_tb_program_info.Text = "";
            }

            
            #endregion
            //
            // update value
            //
            m_fr_length_setting = val;
            Calculate();
        }
    }
}
