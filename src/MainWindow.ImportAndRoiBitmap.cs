/*
 * Handles several main-window menu actions and builds the combined ROI line map. The INI import
 * reads key/value lines from a chosen file into the window's sensor, clock, timer, mux, rotation
 * and ROI fields. It then fills the text boxes from the sensor table row for the chosen model,
 * rebuilds and redraws the ROI controls, and runs Calculate. Other handlers toggle a debug window,
 * show a version box and open a help file. multiple_window_bitmap walks the enabled ROIs in
 * ascending order, validates their coordinates, and ORs each ROI's column mask into one BigInteger
 * per sensor line, also counting distinct lines.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Win32;
using System.Numerics;
using System.Reflection;

namespace PYTHONFrameRateCalculator
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Imports settings from an INI file chosen in an open dialog and pushes them into the
        /// window. Each line is handled by the first key it contains in the if/else chain. A
        /// fixed-length Remove cuts off the key plus one separator character, and the rest is
        /// parsed; a failure in Int32, Double or UInt16 Parse propagates out of the handler. After
        /// the file is read, sensor-table values for the model fill the text boxes, the ROI
        /// controls are rebuilt and Calculate runs.
        /// </summary>
        private void OnImportINI(Object sender, RoutedEventArgs e)
        {
            String filename;
            int pos;
            // Counts every line read, recognized or not, starting at 1, so unknown-line messages
            // name the line as a text editor would.
            int lineno = 1;
            bool done = false;
            String line;
            // Stays null unless the file has an XSM_DELAY line; only then does it replace the
            // sensor-table delay written after the mux switch.
            int? xsm_delay = null;
            // Collects one message per unrecognized line; it stays empty when every line is known,
            // which is what the final check tests.
            String unrecognized = "";

            string programpath = Assembly.GetEntryAssembly().Location;
            // The dialog starts in an INI folder beside the build tree: a location such as
            // X\bin\Debug\app.exe is cut at the last "bin" and becomes X\INI.
            if (programpath.Contains("bin"))
            {
                pos = programpath.LastIndexOf("bin");
                programpath = programpath.Remove(pos);
                programpath += "INI";
            }
            else
            {
                // Without "bin" in the path, the executable's own folder plus \INI is used.
                pos = programpath.LastIndexOf('\\');
                programpath = programpath.Remove(pos);
                programpath += "\\INI";
            }


            // Configure open file dialog box
            var dialog = new Microsoft.Win32.OpenFileDialog();
            dialog.Filter = "PFC INI File (*.ini)|*.ini";
            dialog.Title = "Read In PFC INI file";
            dialog.InitialDirectory = programpath;

            // Show open file dialog box
            Nullable<bool> result = dialog.ShowDialog();
            // Process open file dialog box results
            if (result == true)
            {
                filename = dialog.FileName;

            }
            else
            {
                // Cancelling the dialog returns before any field or control has been touched.
                return;
            }


            // m_skip_handler stays true for the whole bulk update of fields and controls and is
            // cleared only just before Calculate.
            m_skip_handler = true;
            StreamReader reader = new StreamReader(filename);

            while (!done)
            {
                // ReadLine returns null at end of file, which is the only way this loop ends
                // normally.
                line = reader.ReadLine();
                if (line == null)                                     // End of file
                {
                    done = true;
                    break;
                }
                else if (line.Contains("SENSOR"))
                {
                    // Strips the six-letter key and one separator, so "SENSOR PYTHON_1300" becomes
                    // "PYTHON_1300". A name that no case matches leaves m_sensor_model as it was.
                    line = line.Remove(0, 7);
                    switch (line)
                    {
                        case "PYTHON_300":
                            m_sensor_model = PythonSensorType.SENSOR_PYTHON_0300;
                            break;
                        case "PYTHON_500":
                            m_sensor_model = PythonSensorType.SENSOR_PYTHON_0500;
                            break;
                        case "PYTHON_1300":
                            m_sensor_model = PythonSensorType.SENSOR_PYTHON_1300;
                            break;
                        case "PYTHON_2000":
                            m_sensor_model = PythonSensorType.SENSOR_PYTHON_2000;
                            break;
                        case "PYTHON_5000":
                            m_sensor_model = PythonSensorType.SENSOR_PYTHON_5000;
                            break;
                        case "PYTHON_10K":
                            m_sensor_model = PythonSensorType.SENSOR_PYTHON_10K;
                            break;
                        case "PYTHON_12K":
                            m_sensor_model = PythonSensorType.SENSOR_PYTHON_12K;
                            break;
                        case "PYTHON_16K":
                            m_sensor_model = PythonSensorType.SENSOR_PYTHON_16K;
                            break;
                        case "PYTHON_25K":
                            m_sensor_model = PythonSensorType.SENSOR_PYTHON_25K;
                            break;
                        case "PYTHON_480":
                            m_sensor_model = PythonSensorType.SENSOR_PYTHON_480;
                            break;
                    }
                }
                else if (line.Contains("MASTER_CLK"))
                {
                    // Each branch removes its key length plus one separator; MASTER_CLK has ten
                    // letters, so eleven characters go.
                    line = line.Remove(0, 11);
                    // Double.Parse follows the current culture's number format; "MASTER_CLK 72.0"
                    // yields 72.0 MHz, and malformed text throws.
                    m_master_clk_freq_mhz = Double.Parse(line);
                }
                else if (line.Contains("USE_EVAL_CLK"))
                {
                    line = line.Remove(0, 13);

                    // Only the exact text "0" turns the evaluation-kit clock off; any other value,
                    // including an empty one, turns it on.
                    if (line == "0")
                    {
                        m_use_eval_kit_clk = false;
                    }
                    else
                    {
                        m_use_eval_kit_clk = true;
                    }

                    // Unlike most settings, which reach their controls after the loop, this
                    // checkbox is updated as soon as its line is read.
                    m_cb_use_eval_kit_clk.IsChecked = m_use_eval_kit_clk;
                }
                else if (line.Contains("MULT_TIMER"))
                {
                    line = line.Remove(0, 11);
                    m_mult_timer_setting = Int32.Parse(line);
                }
                else if (line.Contains("MUX_MODE"))
                {
                    // Read before SetUpMuxGUI below, which checks the matching button.
                    line = line.Remove(0, 9);
                    m_mux_mode = Int32.Parse(line);
                }
                else if (line.Contains("ROIS_ENABLED_BITFIELD"))
                {
                    // This test must stay above the plain "ROI" branch, because this key also
                    // contains "ROI" and the first matching test wins.
                    int index;
                    // The value is taken after the first 'x', so "ROIS_ENABLED_BITFIELD
                    // 0x0000000F" leaves "0000000F". With no 'x', IndexOf gives -1, index is 0 and
                    // nothing is removed.
                    index = line.IndexOf('x') + 1;
                    line = line.Remove(0, index);
                    // HexNumber parsing takes no 0x prefix. On failure TryParse stores 0, so a bad
                    // value disables every ROI instead of throwing. "0000000F" gives 15, enabling
                    // ROIs 0 to 3.
                    uint.TryParse(line, System.Globalization.NumberStyles.HexNumber, null, out m_rois_enabled);
                }
                else if (line.Contains("BLACK_LINES"))
                {
                    line = line.Remove(0, 12);
                    m_black_lines = Int32.Parse(line);
                }
                else if (line.Contains("XSM_DELAY"))
                {
                    line = line.Remove(0, 10);
                    // Kept in the local until the sensor defaults are written, so the value from
                    // the file wins.
                    xsm_delay = Int32.Parse(line);
                }
                else if (line.Contains("ROT_MODE"))
                {
                    line = line.Remove(0, 9);
                    // Any value other than exactly NROT selects ZROT.
                    if (line == "NROT")
                    {
                        m_rot_mode = RotMode.NROT;
                    }
                    else
                    {
                        m_rot_mode = RotMode.ZROT;
                    }
                }
                else if (line.Contains("FR_LENGTH"))
                {
                    line = line.Remove(0, 10);
                    m_fr_length_setting = Int32.Parse(line);
                }
                else if (line.Contains("ROI"))
                {
                    line = line.Remove(0, 4);
                    String[] words = line.Split(' ');
                    int ri = Int32.Parse(words[0]);
                    UInt16 xs = UInt16.Parse(words[1]);
                    UInt16 xe = UInt16.Parse(words[2]);
                    UInt16 ys = UInt16.Parse(words[3]);
                    UInt16 ye = UInt16.Parse(words[4]);
                    m_roi_config_info[ri].xstart = xs;
                    m_roi_config_info[ri].xend = xe;
                    m_roi_config_info[ri].ystart = ys;
                    m_roi_config_info[ri].yend = ye;
                    // Any ROI given in the file is marked custom-sized, whatever its coordinates.
                    m_roi_config_info[ri].size_type = ImageSizeType.SIZE_CUSTOM;
                }
                else
                {
                    // Unknown lines are reported with their line number after the import, and
                    // skipped while reading continues.
                    System.Console.Beep(500, 200);
                    // Each entry is appended directly after the previous one; the collected text
                    // is shown only at the very end.
                    unrecognized += String.Format("Unrecognized symbol ({0})on line {1}", line, lineno);
                }
                lineno++;
            }
            // Every line has been applied to fields by now; the controls are updated in one pass
            // below.
            reader.Close();

            SetUpMuxGUI();
            // From here on m_sensor_model indexes m_sensor_info and, at the list box,
            // SelectedIndex. The enum's numeric order must therefore match the table rows and the
            // list entries. Without a SENSOR line, the previous model is used.
            m_tb_sensor_pixels.Text = m_sensor_info[(int)m_sensor_model].width.ToString();
            m_tb_sensor_lines.Text = m_sensor_info[(int)m_sensor_model].height.ToString();
            m_tb_kernel_size.Text = m_sensor_info[(int)m_sensor_model].kernel_size.ToString();
            m_tb_kernels.Text = m_sensor_info[(int)m_sensor_model].kernels.ToString();
            m_tb_fot_int_clks.Text = m_sensor_info[(int)m_sensor_model].fot_int_clks.ToString();

            // A ZROT-native sensor is locked to ZROT; a sensor that offers both modes keeps the
            // mode read from the file.
            if (m_sensor_info[(int)m_sensor_model].native_rot_mode == (int)RotMode.ZROT)
                m_rot_mode = RotMode.ZROT;

            // The number of ROIs comes from the sensor table, not the file; the file's bitfield is
            // applied on top of it.
            m_num_sensor_rois = m_sensor_info[(int)m_sensor_model].num_rois;
            m_tb_num_rois.Text = m_num_sensor_rois.ToString();
            m_tb_dummy_lines.Text = m_sensor_info[(int)m_sensor_model].dummy_lines.ToString();
            m_tb_num_rois.Text = m_num_sensor_rois.ToString();
            m_lb_sensor_model.SelectedIndex = (int)m_sensor_model;
            // Scale factors from sensor coordinates to canvas units, e.g. a 640-wide canvas over a
            // 1280-pixel sensor gives 0.5 per pixel. They are set before the ROI drawing calls
            // below.
            m_horz_draw_step = m_canvas_rois.Width / m_sensor_info[(int)m_sensor_model].width;
            m_vert_draw_step = m_canvas_rois.Height / m_sensor_info[(int)m_sensor_model].height;

            // Order matters: the checkboxes for this sensor's ROI count are set up first, then the
            // bitfield checks them, and the ROI configuration and drawing follow from that state.
            EnableROICheckBoxes(m_sensor_info[(int)m_sensor_model].num_rois);
            SetCheckForEnabledROIs(m_rois_enabled);
            SetupROIConfiguration(false);
            DrawRoisEnabled();

            // Demo defaults from the sensor table; m_tb_black_lines is overwritten further down
            // with the value from the file.
            m_tb_dummy_start.Text = m_sensor_info[(int)m_sensor_model].dummy_start_demo.ToString();
            m_tb_black_lines.Text = m_sensor_info[(int)m_sensor_model].black_lines_demo.ToString();
            m_tb_fot_clks.Text = m_sensor_info[(int)m_sensor_model].fot_clks_demo.ToString();
            m_tb_ref_lines.Text = m_sensor_info[(int)m_sensor_model].reference_lines_demo.ToString(); ;

            // For a ZROT-native sensor both radio buttons are locked, so the user cannot switch to
            // NROT.
            if (m_sensor_info[(int)m_sensor_model].native_rot_mode == (int)RotMode.ZROT)
            {
                m_rb_nrot.IsChecked = false;
                m_rb_nrot.IsEnabled = false;

                m_rb_zrot.IsChecked = true;
                m_rb_zrot.IsEnabled = false;
            }
            else
            {
                // A sensor allowing both modes re-enables both buttons, which an earlier ZROT-only
                // sensor may have disabled, and shows the mode from the file.
                m_rb_nrot.IsEnabled = true;
                m_rb_zrot.IsEnabled = true;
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

            // ROT clocks, FOT duration and XSM delay depend on both rotation and mux mode; a mux
            // value outside 0-3 matches no case and leaves these three boxes unchanged.
            if (m_rot_mode == RotMode.NROT)                         // NROT Mode
            {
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
            }
            else if (m_rot_mode == RotMode.ZROT)                         // ZROT Mode
            {
                // ZROT uses its own X lag; its mux cases match NROT except mux 0 for the 1300
                // family.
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
            }

            // The XSM delay read from the file replaces the sensor table's value written above.
            if (xsm_delay != null)
            {
                m_tb_xsm_delay.Text = xsm_delay.ToString();
            }

            // Shown to three decimals.
            m_tb_master_clk_freq.Text = m_master_clk_freq_mhz.ToString("F3");
            // Period in ns = 1e9 / (MHz x 1e6), i.e. 1000 / MHz, so 72 MHz gives 13.889 ns. A zero
            // frequency gives infinity from double division rather than an exception.
            m_master_clk_period_ns = (1.0 / (m_master_clk_freq_mhz * 1.0e+6)) * 1.0e+9;
            m_tb_master_timing_period.Text = m_master_clk_period_ns.ToString("F3");
            m_tb_black_lines.Text = m_black_lines.ToString();

            m_tb_mult_timer_setting.Text = m_mult_timer_setting.ToString();
            // Runs only after both the clock period and m_mult_timer_setting hold imported values.
            ShowTimerPeriods();
            m_tb_fr_length.Text = m_fr_length_setting.ToString();
            // Ends the bulk update begun before reading, so Calculate runs with the flag cleared.
            m_skip_handler = false;

            m_tb_program_info.Text = "Parameters successfully read in from INI file";

            Calculate();

            // Shown last, as drawing the ROIs and the calculation clear the info box.
            if (unrecognized != "")
                m_tb_program_info.Text = unrecognized;
        }

        /// <summary>
        /// Toggles the debug window between shown and hidden, with m_debug_window_show holding the
        /// current state. A window the user closed is replaced by a new one, and the flag is reset
        /// to false so the toggle below shows it. Calculate runs again once the new window exists.
        /// </summary>
        private void OnDebugDisplay(Object sender, RoutedEventArgs e)
        {
            if(m_debug_window.m_was_closed == true)                     // if user closed it we need a new window
            {
                m_debug_window_show = false;
                m_debug_window = new DebugDisplay(this);
                Calculate();
            }
            m_debug_window_show = !m_debug_window_show;

            if (m_debug_window_show)
            {
                m_debug_window.Show();
            }
            else
            {
                m_debug_window.Hide();
            }
        }

        /// <summary>
        /// Shows the version from m_version_number in a message box.
        /// </summary>
        private void OnAbout(Object sender, RoutedEventArgs e)
        {
            String msg;

            msg = "PYTHON Frame Rate Calculator\r\nVersion " + m_version_number.ToString() 
                + ", 03/20/2019 Northwind Imaging";
            MessageBox.Show(msg);
        }

        /// <summary>
        /// Opens the help file through Process.Start. When the executable's path contains Debug or
        /// Release, a fixed absolute location is used. Otherwise the bare file name is resolved
        /// against the current working directory.
        /// </summary>
        private void OnHelp(Object sender, RoutedEventArgs e)
        {
            ProcessStartInfo psi = new ProcessStartInfo();
            String path = Assembly.GetEntryAssembly().Location;
            if (path.Contains("Debug") || path.Contains("Release"))
            {
                psi.FileName = "C:\\Developer\\SupportPrograms\\PYTHONFrameRateCalculator\\PYTHONFrameRateCalculator\\HELP\\PFC3Help.chm";
            }
            else
            {
                psi.FileName = "PFC3Help.chm";
            }

            Process.Start(psi);
        }

        /// <summary>
        /// Counts set bits of m_rois_enabled by testing all 32 positions with a shifted mask, e.g.
        /// 0x0000000F gives 4 and 0x80000001 gives 2. multiple_window_bitmap sizes its per-ROI
        /// arrays with this count.
        /// </summary>
        private int NumRoisEnabled()
        {
            uint bitmap = 1;
            int bit_pos;
            int num_rois = 0;

            for (bit_pos = 0; bit_pos < 32; bit_pos++)
            {
                uint mask = bitmap << bit_pos;
                if ((mask & m_rois_enabled) != 0) num_rois++;
            }

            return num_rois;
        }

        /// <summary>
        /// Builds the line-by-line map of sensor columns read out by the enabled ROIs. In the
        /// result's window array, the BigInteger for each sensor line has bit x set when column x
        /// of that line lies inside any enabled ROI. num_lines counts lines covered by at least one
        /// ROI. On a validation error the info box turns red with a message, and the method returns
        /// early with num_lines 0.
        /// </summary>
        MainWindow.AggregateWindowType multiple_window_bitmap()
        {
            int i;
            int bitstart_l, bitstart_h, bitend_l, bitend_h;
            int maxxend = 0, maxxstart = 0;
            string errstring;
            int j;
            int num_rois;
            UInt64 final_window_l = 0;
            UInt64 final_window_h = 0;
            BrushConverter bc = new BrushConverter();

            // Row count of the map: one entry per sensor line, all starting at zero.
            int vert_size = m_sensor_info[(int)m_sensor_model].height;
            num_rois = NumRoisEnabled();

            BigInteger xroi;
            BigInteger bigword = 0, biglines = 0;
            BigInteger[] wordarr = new BigInteger[vert_size];
            MainWindow.AggregateWindowType window;

            // window is a struct local, so both fields are assigned here to let every early error
            // exit below return it.
            window.num_lines = 0;
            window.window = wordarr;

            int k;

            // The arrays are sized by the bitfield count but filled from the checked boxes, so the
            // two must agree; a checked box beyond that count would index past the arrays.
            int[] startvert_roi = new int[num_rois];
            int[] endvert_roi = new int[num_rois];
            int[] startpixel_roi = new int[num_rois];
            int[] endpixel_roi = new int[num_rois];
            int[] window_number = new int[num_rois];

            // Boxes are visited in ROI order 0 to 31, so entry k is the k-th enabled ROI in
            // ascending order, and window_number keeps its real ROI number for messages.
            k = 0;
            if (m_cb_roi_enb_0.IsChecked == true)
            {
                endpixel_roi[k] = m_roi_config_info[0].xend;
                startpixel_roi[k] = m_roi_config_info[0].xstart;
                startvert_roi[k] = m_roi_config_info[0].ystart;
                endvert_roi[k] = m_roi_config_info[0].yend;
                window_number[k] = 0;
                k++;
            }
            if (m_cb_roi_enb_1.IsChecked == true)
            {
                endpixel_roi[k] = m_roi_config_info[1].xend;
                startpixel_roi[k] = m_roi_config_info[1].xstart;
                startvert_roi[k] = m_roi_config_info[1].ystart;
                endvert_roi[k] = m_roi_config_info[1].yend;
                window_number[k] = 1;
                k++;
            }
            if (m_cb_roi_enb_2.IsChecked == true)
            {
                endpixel_roi[k] = m_roi_config_info[2].xend;
                startpixel_roi[k] = m_roi_config_info[2].xstart;
                startvert_roi[k] = m_roi_config_info[2].ystart;
                endvert_roi[k] = m_roi_config_info[2].yend;
                window_number[k] = 2;
                k++;
            }
            if (m_cb_roi_enb_3.IsChecked == true)
            {
                endpixel_roi[k] = m_roi_config_info[3].xend;
                startpixel_roi[k] = m_roi_config_info[3].xstart;
                startvert_roi[k] = m_roi_config_info[3].ystart;
                endvert_roi[k] = m_roi_config_info[3].yend;
                window_number[k] = 3;
                k++;
            }
            if (m_cb_roi_enb_4.IsChecked == true)
            {
                endpixel_roi[k] = m_roi_config_info[4].xend;
                startpixel_roi[k] = m_roi_config_info[4].xstart;
                startvert_roi[k] = m_roi_config_info[4].ystart;
                endvert_roi[k] = m_roi_config_info[4].yend;
                window_number[k] = 4;
                k++;
            }
            if (m_cb_roi_enb_5.IsChecked == true)
            {
                endpixel_roi[k] = m_roi_config_info[5].xend;
                startpixel_roi[k] = m_roi_config_info[5].xstart;
                startvert_roi[k] = m_roi_config_info[5].ystart;
                endvert_roi[k] = m_roi_config_info[5].yend;
                window_number[k] = 5;
                k++;
            }
            if (m_cb_roi_enb_6.IsChecked == true)
            {
                endpixel_roi[k] = m_roi_config_info[6].xend;
                startpixel_roi[k] = m_roi_config_info[6].xstart;
                startvert_roi[k] = m_roi_config_info[6].ystart;
                endvert_roi[k] = m_roi_config_info[6].yend;
                window_number[k] = 6;
                k++;
            }
            if (m_cb_roi_enb_7.IsChecked == true)
            {
                endpixel_roi[k] = m_roi_config_info[7].xend;
                startpixel_roi[k] = m_roi_config_info[7].xstart;
                startvert_roi[k] = m_roi_config_info[7].ystart;
                endvert_roi[k] = m_roi_config_info[7].yend;
                window_number[k] = 7;
                k++;
            }
            if (m_cb_roi_enb_8.IsChecked == true)
            {
                endpixel_roi[k] = m_roi_config_info[8].xend;
                startpixel_roi[k] = m_roi_config_info[8].xstart;
                startvert_roi[k] = m_roi_config_info[8].ystart;
                endvert_roi[k] = m_roi_config_info[8].yend;
                window_number[k] = 8;
                k++;
            }
            if (m_cb_roi_enb_9.IsChecked == true)
            {
                endpixel_roi[k] = m_roi_config_info[9].xend;
                startpixel_roi[k] = m_roi_config_info[9].xstart;
                startvert_roi[k] = m_roi_config_info[9].ystart;
                endvert_roi[k] = m_roi_config_info[9].yend;
                window_number[k] = 9;
                k++;
            }
            if (m_cb_roi_enb_10.IsChecked == true)
            {
                endpixel_roi[k] = m_roi_config_info[10].xend;
                startpixel_roi[k] = m_roi_config_info[10].xstart;
                startvert_roi[k] = m_roi_config_info[10].ystart;
                endvert_roi[k] = m_roi_config_info[10].yend;
                window_number[k] = 10;
                k++;
            }
            if (m_cb_roi_enb_11.IsChecked == true)
            {
                endpixel_roi[k] = m_roi_config_info[11].xend;
                startpixel_roi[k] = m_roi_config_info[11].xstart;
                startvert_roi[k] = m_roi_config_info[11].ystart;
                endvert_roi[k] = m_roi_config_info[11].yend;
                window_number[k] = 11;
                k++;
            }
            if (m_cb_roi_enb_12.IsChecked == true)
            {
                endpixel_roi[k] = m_roi_config_info[12].xend;
                startpixel_roi[k] = m_roi_config_info[12].xstart;
                startvert_roi[k] = m_roi_config_info[12].ystart;
                endvert_roi[k] = m_roi_config_info[12].yend;
                window_number[k] = 12;
                k++;
            }
            if (m_cb_roi_enb_13.IsChecked == true)
            {
                endpixel_roi[k] = m_roi_config_info[13].xend;
                startpixel_roi[k] = m_roi_config_info[13].xstart;
                startvert_roi[k] = m_roi_config_info[13].ystart;
                endvert_roi[k] = m_roi_config_info[13].yend;
                window_number[k] = 13;
                k++;
            }
            if (m_cb_roi_enb_14.IsChecked == true)
            {
                endpixel_roi[k] = m_roi_config_info[14].xend;
                startpixel_roi[k] = m_roi_config_info[14].xstart;
                startvert_roi[k] = m_roi_config_info[14].ystart;
                endvert_roi[k] = m_roi_config_info[14].yend;
                window_number[k] = 14;
                k++;
            }
            if (m_cb_roi_enb_15.IsChecked == true)
            {
                endpixel_roi[k] = m_roi_config_info[15].xend;
                startpixel_roi[k] = m_roi_config_info[15].xstart;
                startvert_roi[k] = m_roi_config_info[15].ystart;
                endvert_roi[k] = m_roi_config_info[15].yend;
                window_number[k] = 15;
                k++;
            }
            if (m_cb_roi_enb_16.IsChecked == true)
            {
                endpixel_roi[k] = m_roi_config_info[16].xend;
                startpixel_roi[k] = m_roi_config_info[16].xstart;
                startvert_roi[k] = m_roi_config_info[16].ystart;
                endvert_roi[k] = m_roi_config_info[16].yend;
                window_number[k] = 16;
                k++;
            }
            if (m_cb_roi_enb_17.IsChecked == true)
            {
                endpixel_roi[k] = m_roi_config_info[17].xend;
                startpixel_roi[k] = m_roi_config_info[17].xstart;
                startvert_roi[k] = m_roi_config_info[17].ystart;
                endvert_roi[k] = m_roi_config_info[17].yend;
                window_number[k] = 17;
                k++;
            }
            if (m_cb_roi_enb_18.IsChecked == true)
            {
                endpixel_roi[k] = m_roi_config_info[18].xend;
                startpixel_roi[k] = m_roi_config_info[18].xstart;
                startvert_roi[k] = m_roi_config_info[18].ystart;
                endvert_roi[k] = m_roi_config_info[18].yend;
                window_number[k] = 18;
                k++;
            }
            if (m_cb_roi_enb_19.IsChecked == true)
            {
                endpixel_roi[k] = m_roi_config_info[19].xend;
                startpixel_roi[k] = m_roi_config_info[19].xstart;
                startvert_roi[k] = m_roi_config_info[19].ystart;
                endvert_roi[k] = m_roi_config_info[19].yend;
                window_number[k] = 19;
                k++;
            }
            if (m_cb_roi_enb_20.IsChecked == true)
            {
                endpixel_roi[k] = m_roi_config_info[20].xend;
                startpixel_roi[k] = m_roi_config_info[20].xstart;
                startvert_roi[k] = m_roi_config_info[20].ystart;
                endvert_roi[k] = m_roi_config_info[20].yend;
                window_number[k] = 20;
                k++;
            }
            if (m_cb_roi_enb_21.IsChecked == true)
            {
                endpixel_roi[k] = m_roi_config_info[21].xend;
                startpixel_roi[k] = m_roi_config_info[21].xstart;
                startvert_roi[k] = m_roi_config_info[21].ystart;
                endvert_roi[k] = m_roi_config_info[21].yend;
                window_number[k] = 21;
                k++;
            }
            if (m_cb_roi_enb_22.IsChecked == true)
            {
                endpixel_roi[k] = m_roi_config_info[22].xend;
                startpixel_roi[k] = m_roi_config_info[22].xstart;
                startvert_roi[k] = m_roi_config_info[22].ystart;
                endvert_roi[k] = m_roi_config_info[22].yend;
                window_number[k] = 22;
                k++;
            }
            if (m_cb_roi_enb_23.IsChecked == true)
            {
                endpixel_roi[k] = m_roi_config_info[23].xend;
                startpixel_roi[k] = m_roi_config_info[23].xstart;
                startvert_roi[k] = m_roi_config_info[23].ystart;
                endvert_roi[k] = m_roi_config_info[23].yend;
                window_number[k] = 23;
                k++;
            }
            if (m_cb_roi_enb_24.IsChecked == true)
            {
                endpixel_roi[k] = m_roi_config_info[24].xend;
                startpixel_roi[k] = m_roi_config_info[24].xstart;
                startvert_roi[k] = m_roi_config_info[24].ystart;
                endvert_roi[k] = m_roi_config_info[24].yend;
                window_number[k] = 24;
                k++;
            }
            if (m_cb_roi_enb_25.IsChecked == true)
            {
                endpixel_roi[k] = m_roi_config_info[25].xend;
                startpixel_roi[k] = m_roi_config_info[25].xstart;
                startvert_roi[k] = m_roi_config_info[25].ystart;
                endvert_roi[k] = m_roi_config_info[25].yend;
                window_number[k] = 25;
                k++;
            }
            if (m_cb_roi_enb_26.IsChecked == true)
            {
                endpixel_roi[k] = m_roi_config_info[26].xend;
                startpixel_roi[k] = m_roi_config_info[26].xstart;
                startvert_roi[k] = m_roi_config_info[26].ystart;
                endvert_roi[k] = m_roi_config_info[26].yend;
                window_number[k] = 26;
                k++;
            }
            if (m_cb_roi_enb_27.IsChecked == true)
            {
                endpixel_roi[k] = m_roi_config_info[27].xend;
                startpixel_roi[k] = m_roi_config_info[27].xstart;
                startvert_roi[k] = m_roi_config_info[27].ystart;
                endvert_roi[k] = m_roi_config_info[27].yend;
                window_number[k] = 27;
                k++;
            }
            if (m_cb_roi_enb_28.IsChecked == true)
            {
                endpixel_roi[k] = m_roi_config_info[28].xend;
                startpixel_roi[k] = m_roi_config_info[28].xstart;
                startvert_roi[k] = m_roi_config_info[28].ystart;
                endvert_roi[k] = m_roi_config_info[28].yend;
                window_number[k] = 28;
                k++;
            }
            if (m_cb_roi_enb_29.IsChecked == true)
            {
                endpixel_roi[k] = m_roi_config_info[29].xend;
                startpixel_roi[k] = m_roi_config_info[29].xstart;
                startvert_roi[k] = m_roi_config_info[29].ystart;
                endvert_roi[k] = m_roi_config_info[29].yend;
                window_number[k] = 29;
                k++;
            }
            if (m_cb_roi_enb_30.IsChecked == true)
            {
                endpixel_roi[k] = m_roi_config_info[30].xend;
                startpixel_roi[k] = m_roi_config_info[30].xstart;
                startvert_roi[k] = m_roi_config_info[30].ystart;
                endvert_roi[k] = m_roi_config_info[30].yend;
                window_number[k] = 30;
                k++;
            }
            if (m_cb_roi_enb_31.IsChecked == true)
            {
                endpixel_roi[k] = m_roi_config_info[31].xend;
                startpixel_roi[k] = m_roi_config_info[31].xstart;
                startvert_roi[k] = m_roi_config_info[31].ystart;
                endvert_roi[k] = m_roi_config_info[31].yend;
                window_number[k] = 31;
                k++;
            }

            for (i = 0; i < num_rois; i++)
            {
                // The _l variables hold the ROI's y range (lines) and the _h variables its x range
                // (columns).
                bitstart_l = startvert_roi[i];
                bitend_l = endvert_roi[i];
                bitstart_h = startpixel_roi[i];
                bitend_h = endpixel_roi[i];

                // Check Xend vs Xend of previously programmed ROI, since that is what will be set in sensor
                if (bitend_h >= maxxend)
                {
                    maxxend = bitend_h;
                }
                else
                {
                    // Reached when this ROI's xend is below the largest xend of an earlier enabled
                    // ROI; e.g. ROI 0 ending at 100 followed by ROI 2 ending at 80 names ROI 2.
                    // Equal values pass.
                    errstring = "ERROR: Violation of x_end_roi(i) <= x_end_roi(j) where j > i\n\n";
                    errstring += "ROI " + window_number[i].ToString() + " has invalid xend value.";
                    m_tb_program_info.Text = errstring;
                    m_tb_program_info.Background = Brushes.Red;
                    // num_lines is still 0 here, while rows of ROIs already processed remain ORed
                    // into window.window, which refers to wordarr.
                    return window;
                }
                // Check Xstart vs Xstart of previously programmed ROI, since that is what will be set in sensor
                if (bitstart_h >= maxxstart)
                {
                    maxxstart = bitstart_h;
                }
                else
                {
                    // Same rule for xstart: it may stay equal but never drop below an earlier
                    // enabled ROI's xstart.
                    errstring = "ERROR: Violation of x_start_roi(i) <= x_start_roi(j) where j > i\n\n";
                    errstring += "ROI " + window_number[i].ToString() + " has invalid xstart value.";
                    m_tb_program_info.Text = errstring;
                    m_tb_program_info.Background = Brushes.Red;
                    return window;
                }

                // The y checks require both ends to be non-negative, ystart <= yend, and yend
                // below the sensor height. Together they keep every row index inside wordarr.
                if (bitstart_l < 0)
                {
                    errstring = "ROI " + window_number[i].ToString() + " has negative y_start value.";
                    m_tb_program_info.Text = errstring;
                    m_tb_program_info.Background = Brushes.Red;
                    return window;
                }

                if (bitend_l < 0)
                {
                    errstring = "ROI " + window_number[i].ToString() + " has negative y_end value.";
                    m_tb_program_info.Text = errstring;
                    m_tb_program_info.Background = Brushes.Red;
                    return window;
                }
                if (bitend_l < bitstart_l)
                {
                    errstring = "ROI " + window_number[i].ToString() + " has y_start bigger than y_end.";
                    m_tb_program_info.Text = errstring;
                    m_tb_program_info.Background = Brushes.Red;
                    return window;
                }
                if (bitend_l >= vert_size)
                {
                    errstring = "ROI " + window_number[i].ToString() + " has y_end past the last sensor line.";
                    m_tb_program_info.Text = errstring;
                    m_tb_program_info.Background = Brushes.Red;
                    return window;
                }
                // Each ROI that passes clears the info box and restores its normal background from
                // m_info_normal_color, removing an earlier red error.
                m_tb_program_info.Text = "";
                m_tb_program_info.Background = (Brush)bc.ConvertFrom(m_info_normal_color);

                bigword = 0;
                // Sets bits xstart..xend inclusive, e.g. xstart 2 and xend 4 give bits 2, 3 and 4,
                // value 28. If xend is below xstart no bit is set.
                for (j = bitstart_h; j <= bitend_h; j++)
                {
                    bigword |= BigInteger.Pow(2, j);
                }
                xroi = bigword;
                if (i <= 15)
                {
                    final_window_l |= (UInt16)Math.Pow(2.0, i);
                }
                if (i >= 16)
                {
                    final_window_h |= (UInt16)Math.Pow(2.0, i - 16);
                }
                // ystart..yend are inclusive and are used as indexes into the array of
                // sensor-height length, which the y_end check above keeps them within. biglines
                // ORs the rows, so lines shared by several ROIs count once.
                for (j = bitstart_l; j <= bitend_l; j++)
                {
                    biglines |= BigInteger.Pow(2, j);
                    // Overlapping ROIs on the same line merge: columns 0-9 from one ROI and 5-19
                    // from another leave bits 0-19 set on that row.
                    wordarr[j] |= xroi;
                }
            }

            // Calculate number of lines by counting the '1' bits of the used line bitmap
            String num_lines = BigIntegerToBinary(biglines);
            window.num_lines = num_lines.Split('1').Length - 1;
            window.window = wordarr;

            return window;
        }
    }
}
