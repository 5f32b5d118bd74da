/*
 * A small test window that stores the main window it was given and sets a public flag once its
 * close handler has run.
 */
using System;
using System.Windows;

namespace PYTHONFrameRateCalculator;
/***********************************************************************************************//**
 * Interaction logic for DebugDisplay.xaml
 *
 * Small test window
 **************************************************************************************************/
public partial class DebugDisplay : Window
{
  MainWindow m_main_window;
  /// <summary>
  /// False from construction until the close handler runs; nothing shown sets it back to false.
  /// </summary>
  public bool m_was_closed;

  public DebugDisplay(MainWindow main_window)
  {
    m_main_window = main_window;
    m_was_closed = false;
    InitializeComponent();
  }

  /* Wait for close event
   */
  void Close(object sender, System.EventArgs e)
  {
    m_was_closed = true;
  }
}
