/*
 * Shows which mux modes the selected sensor model allows and turns the timing fields into a frame
 * rate. SetUpMuxGUI labels the four mux radio buttons with bank counts for the sensor family,
 * enables or disables them and checks the one that matches m_mux_mode. OnMuxMode reads the checked
 * button back into m_mux_mode, checks the P1300 ZROT rule, loads x lag, ROT clocks, FOT duration
 * and xsm delay from m_sensor_info for the current rotation and mux mode, and then calls
 * Calculate. Calculate parses those boxes, derives per-line and per-frame clock counts from the
 * enabled ROIs, picks a run mode, scales the frame clock count by the mux factor and divides the
 * master clock frequency by it. OnMuxMode raises m_skip_handler while it fills the boxes and
 * returns at once whenever that flag is set, so calls made during the fill do nothing.
 */
using System;
using System.Linq;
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
        /// Pushes m_sensor_model and m_mux_mode onto the mux controls. The bank count on each label
        /// halves from button 0 to button 3 within a family. A model not named in the switch leaves
        /// every control untouched. An m_mux_mode outside 0 to 3 hits a default case and leaves the
        /// check marks as they were.
        /// </summary>
        private void SetUpMuxGUI()
        {
            switch (m_sensor_model)
            {

                case MainWindow.PythonSensorType.SENSOR_PYTHON_0300:
                case MainWindow.PythonSensorType.SENSOR_PYTHON_0500:
                case MainWindow.PythonSensorType.SENSOR_PYTHON_1300:

                    // Button 2 is disabled and unchecked here, so on this family only buttons 0, 1
                    // and 3 can feed m_mux_mode through OnMuxMode.
                    m_tbl_mux0.Text = "4 Bank";
                    m_tbl_mux1.Text = "2 Bank";
                    m_rb_mux1.IsEnabled = true;
                    m_tbl_mux2.Text = "NA";
                    m_rb_mux2.IsEnabled = false;
                    m_rb_mux2.IsChecked = false;
                    m_tbl_mux3.Text = "1 Bank";
                    m_rb_mux3.IsEnabled = true;

                    // m_rb_mux2 was already cleared above, so each case only needs to set the
                    // other three buttons.
                    switch (m_mux_mode)
                    {
                        case 0:
                            m_rb_mux0.IsChecked = true;
                            m_rb_mux1.IsChecked = false;
                            m_rb_mux3.IsChecked = false;
                            break;
                        case 1:
                            m_rb_mux0.IsChecked = false;
                            m_rb_mux1.IsChecked = true;
                            m_rb_mux3.IsChecked = false;
                            break;
                        case 2:
                            m_rb_mux0.IsChecked = false;
                            m_rb_mux1.IsChecked = false;
                            // Mode 2 is not offered on this family, so after the warning
                            // m_mux_mode follows button 3, which is checked instead.
                            Console.Beep(500, 500);
                            MessageBox.Show("Mux Mode 2 not available with P1300 family");
                            m_mux_mode = 3;
                            m_rb_mux3.IsChecked = true;
                            break;
                        case 3:
                            m_rb_mux0.IsChecked = false;
                            m_rb_mux1.IsChecked = false;
                            m_rb_mux3.IsChecked = true;
                            break;
                        default:
                            break;
                    }
                    break;
                case MainWindow.PythonSensorType.SENSOR_PYTHON_2000:
                case MainWindow.PythonSensorType.SENSOR_PYTHON_5000:

                    // On these two models all four buttons are enabled, with 8, 4, 2 and 1 banks.
                    m_tbl_mux0.Text = "8 Bank";
                    m_tbl_mux1.Text = "4 Bank";
                    m_rb_mux1.IsEnabled = true;
                    m_tbl_mux2.Text = "2 Bank";
                    m_rb_mux2.IsEnabled = true;
                    m_tbl_mux3.Text = "1 Bank";
                    m_rb_mux3.IsEnabled = true;

                    switch (m_mux_mode)
                    {
                        case 0:
                            m_rb_mux0.IsChecked = true;
                            m_rb_mux1.IsChecked = false;
                            m_rb_mux2.IsChecked = false;
                            m_rb_mux3.IsChecked = false;
                            break;
                        case 1:
                            m_rb_mux0.IsChecked = false;
                            m_rb_mux1.IsChecked = true;
                            m_rb_mux2.IsChecked = false;
                            m_rb_mux3.IsChecked = false;
                            break;
                        case 2:
                            m_rb_mux0.IsChecked = false;
                            m_rb_mux1.IsChecked = false;
                            m_rb_mux2.IsChecked = true;
                            m_rb_mux3.IsChecked = false;
                            break;
                        case 3:
                            m_rb_mux0.IsChecked = false;
                            m_rb_mux1.IsChecked = false;
                            m_rb_mux2.IsChecked = false;
                            m_rb_mux3.IsChecked = true;
                            break;
                        default:
                            break;
                    }
                    break;
                case MainWindow.PythonSensorType.SENSOR_PYTHON_10K:
                case MainWindow.PythonSensorType.SENSOR_PYTHON_12K:
                case MainWindow.PythonSensorType.SENSOR_PYTHON_16K:
                case MainWindow.PythonSensorType.SENSOR_PYTHON_25K:

                    // These four models use 32, 16, 8 and 4 banks, and all four buttons are
                    // enabled.
                    m_tbl_mux0.Text = "32 Bank";
                    m_tbl_mux1.Text = "16 Bank";
                    m_rb_mux1.IsEnabled = true;
                    m_tbl_mux2.Text = "8 Bank";
                    m_rb_mux2.IsEnabled = true;
                    m_tbl_mux3.Text = "4 Bank";
                    m_rb_mux3.IsEnabled = true;

                    switch (m_mux_mode)
                    {
                        case 0:
                            m_rb_mux0.IsChecked = true;
                            m_rb_mux1.IsChecked = false;
                            m_rb_mux2.IsChecked = false;
                            m_rb_mux3.IsChecked = false;
                            break;
                        case 1:
                            m_rb_mux0.IsChecked = false;
                            m_rb_mux1.IsChecked = true;
                            m_rb_mux2.IsChecked = false;
                            m_rb_mux3.IsChecked = false;
                            break;
                        case 2:
                            m_rb_mux0.IsChecked = false;
                            m_rb_mux1.IsChecked = false;
                            m_rb_mux2.IsChecked = true;
                            m_rb_mux3.IsChecked = false;
                            break;
                        case 3:
                            m_rb_mux0.IsChecked = false;
                            m_rb_mux1.IsChecked = false;
                            m_rb_mux2.IsChecked = false;
                            m_rb_mux3.IsChecked = true;
                            break;
                        default:
                            break;
                    }
                    break;
                // The 480 has only one bank, so mux0 is forced and m_mux_mode follows it.
                case MainWindow.PythonSensorType.SENSOR_PYTHON_480:
                    m_tbl_mux0.Text = "1 Bank";
                    m_rb_mux0.IsChecked = true;
                    m_mux_mode = 0;
                    m_tbl_mux1.Text = "NA";
                    m_rb_mux1.IsChecked = false;
                    m_rb_mux1.IsEnabled = false;
                    m_tbl_mux2.Text = "NA";
                    m_rb_mux2.IsChecked = false;
                    m_rb_mux2.IsEnabled = false;
                    m_tbl_mux3.Text = "NA";
                    m_rb_mux3.IsChecked = false;
                    m_rb_mux3.IsEnabled = false;
                    break;
            }            
        }

    /// <summary>
    /// Handler shared by the four mux radio buttons. After the guard it updates m_mux_mode and
    /// reloads the mux-dependent timing boxes from m_sensor_info. On a rejected P1300 ZROT
    /// combination it returns early and skips both the reload and Calculate.
    /// </summary>
    void OnMuxMode(object sender, RoutedEventArgs e)
    {

        // For some unknown reason, upon initialization, the callback function is being called even when
        // the radio button is not checked.  Because the initialization of the Python240_RoiConfig function
        // calls various setters that call the callback function, I'm simply going to ignore the callback
        // function since it doesn't have anything to do until after initialization is complete

        if (m_skip_handler) return;
       
        // The four tests are independent, so if more than one button reads checked, the highest
        // index wins. If none is checked, m_mux_mode keeps its previous value.
        if ((bool)m_rb_mux0.IsChecked)
        {
            
            m_mux_mode = 0 ;

        }
        if ((bool)m_rb_mux1.IsChecked)
        {
            m_mux_mode = 1 ;
        }
        
        if ((bool)m_rb_mux2.IsChecked)
        {
            m_mux_mode = 2 ;
        }
        
        if ((bool)m_rb_mux3.IsChecked)
        {
            m_mux_mode = 3 ;
        }

        // Turns m_info_normal_color back into a brush, so the info box can be restored to its
        // normal background after an error.
        BrushConverter converter = new System.Windows.Media.BrushConverter();

        if (DetermineSensorFamily(m_sensor_model) == SensorFamilyType.P1300_FAMILY)
        {
            if ((bool)m_rb_zrot.IsChecked)
            {
                // m_mux_mode has already been updated at this point. The early return leaves the
                // timing boxes holding the values of the previous mode and does not recalculate.
                if (m_mux_mode != 0)
                {
                    m_tb_program_info.Background = System.Windows.Media.Brushes.Red;
                    m_tb_program_info.Text = "P1300 family does not support ZROT in mux modes other than 0";
                    return;
                }
                else
                {
                    m_tb_program_info.Background = (Brush)converter.ConvertFrom(m_info_normal_color);
                    m_tb_program_info.Text = "";
                }
            }
        }
        // The P1300 restriction covers only ZROT. Choosing NROT clears any error left in the info
        // box.
        if (DetermineSensorFamily(m_sensor_model) == SensorFamilyType.P1300_FAMILY)
        {
            if ((bool)m_rb_nrot.IsChecked)
            {
                m_tb_program_info.Background = (Brush)converter.ConvertFrom(m_info_normal_color);
                m_tb_program_info.Text = "";
            }
        }

        // If m_rot_mode is neither NROT nor ZROT, the switch loads nothing. The flag is still
        // lowered and Calculate still runs.
        m_skip_handler = true;
        switch (m_rot_mode)
        { 
            case RotMode.NROT:
     
                // Only x lag depends on the rotation mode alone. The inner switch picks the
                // mux-specific ROT clocks, FOT duration and xsm delay, where mux 0 reads the _demo
                // and _char fields. An m_mux_mode outside 0 to 3 leaves those three boxes
                // unchanged.
                m_tb_xlag.Text = m_sensor_info[ (int) m_sensor_model].xlag_nrot.ToString () ;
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
                
                // Mirrors the NROT case but uses xlag_zrot. Only the mux 0 ROT clock source
                // differs.
                m_tb_xlag.Text = m_sensor_info[ (int) m_sensor_model].xlag_zrot.ToString () ;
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

        m_skip_handler = false;
        // Runs last so that it parses the values just written into the boxes.
        Calculate () ;
    }

    /// <summary>
    /// Reads every timing field from the text boxes, derives the line and frame clock counts, picks
    /// the run mode and shows the frame rate.
    /// </summary>
    void Calculate()
    {
        int fot_frame_clocks;
        int fot_int_clocks;
        int fot_duration;
        int fot_total_clocks;
        int xsm_delay;

        int xstart_overhead;
        int xend_overhead;

        int ff_kernels;
        int roi_kernels;

        int dummy_lines;
        int dummy_start;
        int dummy_start_avoid_zero;

        int rot_clks;
        int rot_clks_even;

        int line_readout_ff;
        // These zero initialisers satisfy C# definite assignment, because the real values are set
        // only inside the ROI-count branches. With at least one ROI enabled, each is overwritten
        // before the shared formulas read it.
        int line_readout = 0;
        int line_readout_single;
        int line_readout_multiple = 0;
        int line_readout_remainder = 0;
        int total_lines = 0;
        int ref_lines = 0;

        int max_roi_index = 0;

        int readout_lost_bits;

        int x_lag;

        int readout_clocks = 0;
        int readout_w_int;
        int readout_w_int_ds;
        int readout_clks;
        int exposure_limited;

        int x_term;
        int x2_term;
        int x4_term;
        int x2_frame_readout;
        int x4_frame_readout;
        int invalid;
        int invalid2;

        double MASTER_CLOCK_FREQUENCY;
        string fr_mode;
        double temp;
        double x;
        double x2;
        double x4;
        bool x2_neg_boolean = false;
        bool x4_neg_boolean = false;
        int readout_lost_left;
        double frameTime;
        double invalid3;

        // fr_mode is set to one of these formula descriptions. The exposure-0 step compares it
        // against them by value, so the strings must stay distinct from one another.
        string seq0 = "readout_clocks + mult_timer0 * exposure0 - int(x) * line_readout";
        string seq1 = "regular (NOT_pipelined): fr_length0 * mult_timer0 + FOT_plus_FOT_INT_total_clocks";
        string pipeline0 = "Pipelined: readout_clocks + mult_timer0 * exposure0 + dummystart * line_readout - int(x) * line_readout";
        string pipeline1 = "Pipelined with uneven mult_timer0: readout_clocks + mult_timer0 * exposure0 + dummystart * line_readout - (int(x)-1) * line_readout";
        string pipeline2 = "Pipelined2: readout_clocks + mult_timer0 * exposure0 + dummystart * line_readout_FF - number_of_rows * line_readout - (int(x2)-number_of_rows) * line_readout_FF' #when x > windowx";
        string invalid1 = "Invalid: exposure_limited =FOT_plus_FOT_INT_total_clocks + mult_timer0 * exposure0 + (dummystart + 1) * line_readout_FF + 1";
        string invalid0 = "Invalid: readout limited = readout_clocks + (dummy_lines - 1) * line_readout_FF + 2";
        string invalid2_aka = "Invalid_x_lag: exposure_limited = FOT_plus_FOT_INT_total_clocks + mult_timer0 * exposure0 + (dummystart) * line_readout_FF + (ROT_even + 4)";
        string exception0 = "EXCEPTION exposure0 = 0: fr_length0 * mult_timer0 + FOT_plus_FOT_INT_total_clocks + mult_timer0!!";

        // A timing box left empty or holding no integer is marked red, and the calculation waits
        // until it holds a number again, as its own handler does.
        foreach (TextBox box in new TextBox[] { m_tb_xlag, m_tb_fot_clks, m_tb_fot_duration, m_tb_fot_int_clks,
            m_tb_xsm_delay, m_tb_rot_clks, m_tb_dummy_lines, m_tb_dummy_start, m_tb_ref_lines })
        {
            if (Int32.TryParse(box.Text, out _) == false)
            {
                box.Background = Brushes.Red;
                m_tb_program_info.Background = Brushes.Red;
                m_tb_program_info.Text = "cannot parse text to integer";
                return;
            }
        }

        // The same box is parsed again in the single-ROI branch. Both reads give the same value,
        // because nothing writes the box in between.
        x_lag = Int32.Parse(m_tb_xlag.Text);

        fot_frame_clocks = Int32.Parse(m_tb_fot_clks.Text);
        fot_duration = Int32.Parse(m_tb_fot_duration.Text);
        fot_int_clocks = Int32.Parse(m_tb_fot_int_clks.Text);
        xsm_delay = Int32.Parse(m_tb_xsm_delay.Text);
        rot_clks = Int32.Parse(m_tb_rot_clks.Text);

        // The full-frame kernel span comes from the sensor table, not from any ROI, and it sets
        // the length of black, reference and dummy lines.
        xstart_overhead = m_sensor_info[(int)m_sensor_model].overhead_xstart;
        xend_overhead = m_sensor_info[(int)m_sensor_model].overhead_xend;

        dummy_lines = Int32.Parse(m_tb_dummy_lines.Text);
        dummy_start = Int32.Parse(m_tb_dummy_start.Text);

        // A copy of dummy_start raised to at least 1: 0 gives 1, and 3 stays 3. It is read only by
        // the x-lag test in the sequential branch.
        dummy_start_avoid_zero = dummy_start;
        if (dummy_start_avoid_zero == 0)
            dummy_start_avoid_zero = 1;

        // Converts MHz to Hz for the final division. For example, 72 MHz gives 72e6.
        MASTER_CLOCK_FREQUENCY = m_master_clk_freq_mhz * 1e6 ;

        // Each FOT count plus 1 is scaled by 2^fot_duration, then 4 and 1 are added. For example,
        // frame clocks 9, int clocks 4 and duration 2 give 10*4 + 4 + 5*4 + 1 = 65.
        fot_total_clocks = (int)((fot_frame_clocks + 1) * Math.Pow(2.0, fot_duration) + 4 + (fot_int_clocks + 1) * Math.Pow(2.0, fot_duration) + 1);
        m_debug_window.m_tb_FOT_plus_FOT_int_clks.Text = fot_total_clocks.ToString();

        // An odd delay is rounded up to even, e.g. 7 becomes 8 and 8 stays 8.
        xsm_delay = (int)((xsm_delay / 2.0) + 0.5) * 2;
        m_debug_window.m_tb_xsm_delay_clks.Text = xsm_delay.ToString();

        // An odd rot_clks rounds up to even (9 gives 10). An even rot_clks is bumped by 2 (8 gives
        // 10), so the result is never equal to an even input.
        rot_clks_even = (int)((rot_clks / 2.0) + 0.5) * 2;
        if (rot_clks == rot_clks_even)
            rot_clks_even += 2;
        m_debug_window.m_tb_rot_even_clks.Text = rot_clks_even.ToString();

        // max_roi_index first holds the ROI count, so that readout_lost_bits is count + 4. For
        // example, 8 ROIs give a 12-clock floor per line. The variable is reused later as an ROI
        // index.
        max_roi_index = m_sensor_info[(int)m_sensor_model].num_rois;
        
        readout_lost_bits = max_roi_index + 4;
        readout_lost_left = 0;
        // Full-frame width in kernels. For example, xstart 0 and xend 79 give 80.
        ff_kernels = xend_overhead - xstart_overhead + 1;

        m_debug_window.m_tb_ff_kernels.Text = ff_kernels.ToString();

        // NROT line length is rot_even + 2*kernels + 6. For example, 10 + 160 + 6 = 176. ZROT uses
        // 2*kernels + 4 + xsm_delay with a floor of rot_even + 2. For example, with xsm 8 this
        // gives 160 + 4 + 8 = 172, which is above the floor of 12.
        if (m_rot_mode == RotMode.NROT)
        {
            line_readout_ff = rot_clks_even + ff_kernels * 2 + 6;
        }
        else // zrot
        {
            line_readout_ff = ff_kernels * 2 + 4 + xsm_delay;
            if (line_readout_ff < rot_clks_even + 2)
                line_readout_ff = rot_clks_even + 2;
        }
        m_debug_window.m_tb_line_readout_ff.Text = line_readout_ff.ToString();

        // determine the line readout time of the programmed WINDOW_SIZE
        int num_rois_enabled = NumRoisEnabled();

        // With no ROI enabled, the three result boxes are cleared. The debug fields written above
        // keep their values.
        if (0 == num_rois_enabled)
        {
            m_tb_run_mode.Text = "";
            m_tb_readout_clks.Text = "";
            m_tb_frame_rate.Text = "";
            return;
        }
        else if (1 == num_rois_enabled)
        {
            uint roi_bit = 0x1;

            // Finds the lowest set bit among bits 0 to 31 of m_rois_enabled and leaves
            // max_roi_index on that ROI.
            for (max_roi_index = 0; max_roi_index < 32; max_roi_index++)
            {
                roi_bit = 0x1u << max_roi_index;
                if ((m_rois_enabled & roi_bit) != 0)
                {
                    break;
                }
                
            }

            // The ROI width in kernels (xend - xstart + 1) drives the per-line clock count in the
            // same formula as line_readout_ff.
            roi_kernels = m_roi_config_info[max_roi_index].xend - m_roi_config_info[max_roi_index].xstart + 1;

            if (m_rot_mode == RotMode.NROT)
            {
                line_readout = rot_clks_even + roi_kernels * 2 + 6;
            }
            else
            {
                line_readout = roi_kernels * 2 + 4 + xsm_delay;
                if (line_readout < rot_clks_even + 2)
                    line_readout = rot_clks_even + 2;
            }

            // A line shorter than the floor is padded up to it, and the shortfall is subtracted
            // once from readout_clocks. For example, with a floor of 12 and a line of 10, the line
            // becomes 12 and readout_lost_left becomes 2.
            if (line_readout < readout_lost_bits)
            {
                readout_lost_left = readout_lost_bits - line_readout;
                line_readout = readout_lost_bits;
            }
            m_debug_window.m_tb_line_readout.Text = line_readout.ToString();

            // The ROI height is inclusive of both ends: ystart 0 and yend 99 give 100 rows.
            total_lines = m_roi_config_info[max_roi_index].yend - m_roi_config_info[max_roi_index].ystart + 1;
            ref_lines = Int32.Parse(m_tb_ref_lines.Text);

            x_lag = Int32.Parse(m_tb_xlag.Text);
            // Black and reference lines are charged at full-frame length, ROI rows at ROI length,
            // plus FOT and one (rot_even + 2) per x lag. For example, 8 black lines, 0 reference
            // lines, ff 176, 100 rows of 100, FOT 65 and no lag give 1408 + 10000 + 65 = 11473.
            readout_clocks = (m_black_lines + ref_lines) * line_readout_ff +
                            total_lines * line_readout +
                            fot_total_clocks +
                            x_lag * (rot_clks_even + 2) - readout_lost_left;
            m_debug_window.m_tb_readout_clks.Text = readout_clocks.ToString();
            m_tb_readout_clks.Text = readout_clocks.ToString();

            // The image is the one enabled ROI, which need not be the ROI being configured.
            m_tb_image_width.Text = (roi_kernels * m_sensor_info[(int)m_sensor_model].kernel_size).ToString();
            m_tb_image_height.Text = total_lines.ToString();
        }

        if (num_rois_enabled >1)
        {
            // Several ROIs are merged into one bitmap per sensor row. If no row is covered, the
            // method stops and the result boxes keep their old text.
            AggregateWindowType window_ret = multiple_window_bitmap();
            if (window_ret.num_lines == 0)
                return;

            total_lines = window_ret.num_lines;
            ref_lines = Int32.Parse(m_tb_ref_lines.Text);

            line_readout_multiple = 0;
            line_readout_single = m_sensor_info[(int)m_sensor_model].height;
            string pixelPortion;
            // Walks every sensor row. The number of '1' characters in the row's binary text is its
            // kernel count, e.g. "1011" splits into four pieces, giving 3. Empty rows add nothing.
            // Covered rows use the single-ROI line formula and floors and are summed.
            for (int i = 0; i < line_readout_single; i++)
            {
                line_readout_remainder = 0;
                pixelPortion = BigIntegerToBinary(window_ret.window[i]);
                Int32 countPixel = pixelPortion.Split('1').Length - 1;

                if (countPixel != 0 && m_rot_mode == RotMode.NROT)
                {
                    line_readout_remainder = rot_clks_even + countPixel * 2 + 6;


                    if (line_readout_remainder < readout_lost_bits)
                    {
                        // readout_lost_left is overwritten by each padded row, so the value
                        // subtracted from readout_clocks comes from the last padded row.
                        readout_lost_left = readout_lost_bits - line_readout_remainder;
                        line_readout_remainder = readout_lost_bits;
                    }

                    line_readout_multiple += line_readout_remainder;
                }

                if (countPixel != 0 && m_rot_mode == RotMode.ZROT)
                {
                    line_readout_remainder = countPixel * 2 + 4 + xsm_delay;

                    if (line_readout_remainder < rot_clks_even + 2)
                        line_readout_remainder = rot_clks_even + 2;

                    if (line_readout_remainder < readout_lost_bits)
                    {
                        readout_lost_left = readout_lost_bits - line_readout_remainder;
                        line_readout_remainder = readout_lost_bits;
                    }

                    line_readout_multiple += line_readout_remainder;
                }
            }

            // Integer average line length over the ROI rows; it only feeds the x/x2/x4 ratios and
            // terms below, while readout_clocks uses the exact sum.
            line_readout = line_readout_multiple / total_lines;
            // Same shape as the single-ROI readout_clocks, but the ROI rows contribute their exact
            // summed lengths instead of rows times one length.
            readout_clocks = line_readout_multiple + (m_black_lines + ref_lines) * line_readout_ff +
                            fot_total_clocks +
                            x_lag * (rot_clks_even + 2) - readout_lost_left;

            m_debug_window.m_tb_line_readout.Text = line_readout.ToString();
            m_debug_window.m_tb_readout_clks.Text = readout_clocks.ToString();
            m_tb_readout_clks.Text = readout_clocks.ToString();

            // Detects whether the covered rows share one width. first_one stays 0 until the first
            // non-empty row, which skips leading empty rows. For example, widths 0, 40, 40, 0, 20
            // set first_one to 40, and the row of 20 marks the width as Varies.
            uint first_one = 0;
            bool varies_width = false;
            
            for (int i = 0; i < line_readout_single; i++)
            {
                int line_width = 0;
                for (int j = 0; j < m_sensor_info[(int)m_sensor_model].kernels; j++)
                {
                    // Tests kernel j by masking the row's bitmap with 2^j over the sensor's kernel
                    // count.
                    System.Numerics.BigInteger big_int = System.Numerics.BigInteger.Pow(2, j);
                    if ((big_int & window_ret.window[i]) != 0)
                        line_width++;
                }

                if (first_one == 0)
                {
                    first_one = (uint)line_width;

                }
                if (line_width != first_one && line_width != 0)
                {
                    varies_width = true;
                    break;
                }
            }
            if (varies_width)
                m_tb_image_width.Text = "Varies";
                else
                    m_tb_image_width.Text = (first_one * m_sensor_info[(int)m_sensor_model].kernel_size).ToString();


                // The height is the number of covered rows that the merged bitmap reports.
                m_tb_image_height.Text = total_lines.ToString();

        }

        // frameTime is the programmed frame length in clocks. For example, fr_length 1000,
        // mult_timer 10 and FOT 65 give 10065. temp starts from this value, and the run-mode tests
        // below overwrite it.
        temp = m_fr_length_setting * m_mult_timer_setting + fot_total_clocks;
        m_debug_window.m_tb_calc.Text = temp.ToString();

        frameTime = temp;
        // Readout-limited bound: the readout plus (dummy_lines - 1) full-frame lines plus 2.
        readout_clks = readout_clocks + (dummy_lines - 1) * line_readout_ff + 2;
        m_debug_window.m_tb_readout_with_dummys.Text = readout_clks.ToString();

        // Exposure-limited bound. With x lag set, the (dummy_start + 1) lines plus 1 are replaced
        // by dummy_start lines plus rot_even + 4.
        exposure_limited = fot_total_clocks + m_mult_timer_setting * m_exposure_setting + (dummy_start + 1) * line_readout_ff + 1;
        if (x_lag == 1)
        {
            exposure_limited = fot_total_clocks + m_mult_timer_setting * m_exposure_setting + dummy_start * line_readout_ff + (rot_clks_even + 4);
        }
        m_debug_window.m_tb_exposure_limited.Text = exposure_limited.ToString();

        // Readout followed by the exposure time in clocks. The _ds value adds the dummy_start
        // lines at full-frame length.
        readout_w_int = readout_clocks + m_mult_timer_setting * m_exposure_setting;
        m_debug_window.m_tb_readout_w_int.Text = readout_w_int.ToString();

        readout_w_int_ds = readout_w_int + dummy_start * line_readout_ff;
        m_debug_window.m_tb_readout_w_int_ds.Text = readout_w_int_ds.ToString();

        // x is how many ROI lines the readout plus exposure overruns the programmed frame. For
        // example, (12000 - 1 - 10065) / 100 = 19.34. x is negative when the frame is longer.
        x = (readout_w_int - 1.0 - frameTime) / line_readout;
        m_debug_window.m_tb_x.Text = x.ToString();

        // x2 and x4 count lines, including black and reference ones, where the exposure overrun
        // lands, in full-frame line units; the 0.001 keeps an exact tie below the integer. x4 adds
        // one ROT_even+2 period for the x lag case.
        x2 = m_black_lines + ref_lines + total_lines + (m_mult_timer_setting * (m_exposure_setting - m_fr_length_setting - 0.001)) / line_readout_ff;
        x4 = m_black_lines + ref_lines + total_lines + (m_mult_timer_setting * (m_exposure_setting - m_fr_length_setting - 0.001) + (rot_clks_even + 2)) / line_readout_ff;

        x2_neg_boolean = false;
        // Values strictly between -1 and 1 are forced to 1. Values at or below -1 are made
        // positive and flagged, so a later cast to int never sees a negative count and the flag
        // still blocks the x2/x4 branches.
        if ((-1 < x2) && (x2 < 1)) x2 = 1.0;
        if (x2 <= -1)
        {
            x2 = Math.Abs(x2);
            x2_neg_boolean = true;
        }

        x4_neg_boolean = false;
        if ((-1 < x4) && (x4 < 1)) x4 = 1.0;
        if (x4 <= -1)
        {
            x4 = Math.Abs(x4);
            x4_neg_boolean = true;
        }
        m_debug_window.m_tb_x2.Text = x2.ToString();
        m_debug_window.m_tb_x2_neg.Text = x2_neg_boolean.ToString();
        m_debug_window.m_tb_x4.Text = x4.ToString();
        m_debug_window.m_tb_x4_neg.Text = x4_neg_boolean.ToString();   

        // These three terms take the same base and subtract whole overrun lines, using x, x2 and
        // x4 in turn.
        x_term = readout_w_int + dummy_start * line_readout_ff - (int)x * line_readout;
        m_debug_window.m_tb_calc2.Text = x_term.ToString();
        x2_term = readout_w_int + dummy_start * line_readout_ff - (int)x2 * line_readout;
        m_debug_window.m_tb_calc3.Text = x2_term.ToString();
        x4_term = readout_w_int + dummy_start * line_readout_ff - (int)x4 * line_readout;
        m_debug_window.m_tb_calc4.Text = x4_term.ToString();

        // The x2/x4 lines past the ROI are full-frame lines, so the ROI-length lines subtracted
        // above are corrected by the length difference for those lines.
        x2_frame_readout = x2_term - ((int)x2 - total_lines) * (line_readout_ff - line_readout);
        m_debug_window.m_tb_calc6.Text = x2_frame_readout.ToString();
        x4_frame_readout = x4_term - ((int)x4 - total_lines) * (line_readout_ff - line_readout);
        m_debug_window.m_tb_calc7.Text = x4_frame_readout.ToString();


        // The larger of the two bounds is the shortest frame the invalid cases settle on.
        invalid = Math.Max(readout_clks, exposure_limited);
        m_debug_window.m_tb_invalid.Text = invalid.ToString();

        // determine the run mode
        fr_mode = "NOT DEFINED";

        // invalid2 starts as the x-line pipelined length. When it is not above invalid, the
        // pipelined result would fall to or below the bound.
        invalid2 = x_term;

        // The frame-readout term is used only when the overrun falls inside the black and
        // reference lines after the ROI: x2 for no lag, x4 for lag.
        if ((x_lag == 0) && (total_lines < x2) && (x2 <= total_lines + (m_black_lines + ref_lines) + 1))
            invalid2 = x2_frame_readout;

        if ((x_lag == 1) && (total_lines < x4) && (x4 <= total_lines + (m_black_lines + ref_lines) + 1))
            invalid2 = x4_frame_readout;

        // When mult_timer equals both the ROI and the full-frame line length, one mult_timer
        // period is taken off the candidate.
        if ((m_mult_timer_setting == line_readout) && (m_mult_timer_setting == line_readout_ff))
            invalid2 -= m_mult_timer_setting;

        m_debug_window.m_tb_calc_invalid.Text = invalid2.ToString();

        // This equals readout_w_int - int(x)*line_readout - frameTime, which is the fractional
        // part of the overrun in clocks plus 1. For example, 12000 - 1900 - 10065 = 35. The 25K
        // model adds 2 clocks.
        invalid3 = x_term - dummy_start * line_readout_ff - frameTime;
        if (m_sensor_model == MainWindow.PythonSensorType.SENSOR_PYTHON_25K)
        {
            invalid3 += 2;
        }
        m_debug_window.m_tb_calc_diff.Text = invalid3.ToString();

        // This condition is the exact negation of the invalid block's condition below, so exactly
        // one of the two blocks runs. Inside, each later matching test overwrites temp and
        // fr_mode, so the last one wins.
        if ((frameTime >= invalid) || (invalid < invalid2) || (readout_w_int_ds < x_term))
        {
            temp = x_term;
            fr_mode = pipeline0;
            m_tb_run_mode.Text = "Pipelined";

            // An odd mult_timer with a leftover of at least one line takes off one more ROI line.
            if ((invalid3 >= line_readout) && ((m_mult_timer_setting % 2) != 0))
            {
                temp = x_term - line_readout;
                fr_mode = pipeline1;
                m_tb_run_mode.Text = "Pipelined";

            }

            // With no lag, an overrun that reaches past the ROI rows switches to the
            // full-frame-corrected x2 length.
            if ((x2 > (total_lines)) && (!x2_neg_boolean) && (x_lag == 0))
            {
                temp = x2_frame_readout;
                fr_mode = pipeline2;
                m_tb_run_mode.Text = "Pipelined";
            }

            // With x lag and dummy start lines, one full-frame line is swapped for one ROI line.
            // If the result is at or below the bound, temp clamps to invalid, and the label names
            // whichever bound that is.
            if ((x_lag == 1) && (dummy_start > 0))
            {
                temp = x_term - line_readout_ff + line_readout;
                fr_mode = "x_lag: readout_clocks + mult_timer0 * exposure0 + dummystart * line_readout_FF - (int(x) + 1) * line_readout - line_readout_FF";
                if ((x_term - line_readout_ff + line_readout) <= invalid)
                {
                    temp = invalid;
                    if (invalid == readout_clks)
                    {
                        fr_mode = invalid0;
                        m_tb_run_mode.Text = "Invalid - readout limited";
                    }
                    else
                    {
                        fr_mode = invalid2_aka;
                        m_tb_run_mode.Text = "Exposure limited";
                    }
                }
            }
            if ((x4 > (total_lines)) && (!x4_neg_boolean) && (x_lag == 1))
            {
                temp = x4_frame_readout;
                fr_mode = "pipeline3: readout_clocks + mult_timer0 * exposure0 + dummystart * line_readout_FF - number_of_rows * line_readout - (int(x4)-number_of_rows) * line_readout_FF";
                // When x4 is less than 0.1 past the ROI rows, one more line is counted at ROI
                // length instead of full-frame length.
                if ((x4 - total_lines) < 0.1)
                {
                    temp = x4_frame_readout - line_readout_ff + line_readout;
                    fr_mode = "pipeline4: readout_clocks + mult_timer0 * exposure0 + dummystart * line_readout_FF - (number_of_rows + 1) * line_readout - (int(x4) - number_of_rows - 1) * line_readout_FF";
                }
                m_tb_run_mode.Text = "Pipelined";
            }

            m_debug_window.m_tb_calc.Text = temp.ToString();
        }


        // The frame falls to the larger bound. The label depends on whether that bound is the
        // readout one.
        if ((frameTime < invalid) && (invalid2 <= invalid) && (x_term <= readout_w_int_ds))
        {
            temp = invalid;
            m_debug_window.m_tb_calc.Text = temp.ToString();
            if (invalid == readout_clks)
            {
                fr_mode = invalid0;
                m_tb_run_mode.Text = "Invalid - readout limited";
            }
            else
            {
                fr_mode = invalid1;
                m_tb_run_mode.Text = "Exposure limited";
                if (x_lag == 1)
                {
                    fr_mode = invalid2_aka;
                }
            }
        }
        // An overrun under one line means sequential mode. This block runs after the two above and
        // can override their result. It starts from the x-line length without the dummy start
        // lines.
        if (x < 1)
        {
            m_tb_run_mode.Text = "Sequential";
            temp = x_term - dummy_start * line_readout_ff;
            fr_mode = seq0;
            if ((m_mult_timer_setting == line_readout) && (m_mult_timer_setting == line_readout_ff))
            {
                temp = x_term;
                fr_mode = pipeline0;
                m_tb_run_mode.Text = "Pipelined";
                // In the equal-line-length case, an exposure shorter than the dummy lines with no
                // lag falls to the bound.
                if ((m_exposure_setting < dummy_lines) && (x_lag == 0))
                {
                    temp = invalid;
                    if (invalid == readout_clks)
                    {
                        fr_mode = invalid0;
                        m_tb_run_mode.Text = "Invalid - readout limited";
                    }
                    else
                    {
                        fr_mode = invalid1;
                        m_tb_run_mode.Text = "Exposure limited";
                    }
                }
            }
            // A leftover above one line, with the bound within one full-frame line of x_term,
            // gives the bound. With no lag, one ROI line less is used instead if that still
            // exceeds the bound.
            if ((invalid3 > line_readout) && (invalid >= x_term - line_readout_ff)) // invalid
            {
                temp = invalid;
                if (invalid == readout_clks)
                {
                    fr_mode = invalid0;
                    m_tb_run_mode.Text = "Invalid - readout limited";
                }
                else
                {
                    fr_mode = invalid1;
                    m_tb_run_mode.Text = "Invalid - exposure limited";
                    if (x_lag == 1)
                    {
                        fr_mode = invalid2_aka;
                        m_tb_run_mode.Text = "Invalid - exposure limited";
                    }
                }
                if ((x_term - line_readout > invalid) && (x_lag == 0))
                {
                    temp = x_term - line_readout;
                    fr_mode = "readout_clocks + mult_timer0 * exposure0 + dummystart * line_readout_FF - (int(x) + 1) * line_readout";
                }
            }
            // With x lag and dummy start lines, one full-frame line is taken off when the length
            // minus the dummy start lines still exceeds the bound.
            if ((x_lag == 1) && (invalid3 >= line_readout) && (((x_term - dummy_start_avoid_zero * line_readout_ff) > invalid) && (dummy_start > 0)))
            {
                temp = x_term - line_readout_ff;
                fr_mode = "readout_clocks + mult_timer0 * exposure0 + dummystart * line_readout_FF - int(x) * line_readout - line_readout_FF";
            }

            m_debug_window.m_tb_calc.Text = temp.ToString();
        }
        // A negative overrun, with the programmed frame at least as long as readout plus exposure,
        // uses the programmed frame length as is.
        if ((x < 0) && (x_term >= readout_w_int) && (frameTime >= readout_w_int))
        {
            m_tb_run_mode.Text = "Sequential";

            temp = frameTime;
            fr_mode = seq1;
            m_debug_window.m_tb_calc.Text = temp.ToString();
        }

        // determine the frame rate
        if (m_exposure_setting == 0) // exceptional case
        {
            // With exposure 0 and one of these modes, one mult_timer period is added and fr_mode
            // becomes the exception text. The label follows the mode, and seq0 is shown as
            // Invalid.
            if ((fr_mode == seq1) || (fr_mode == pipeline0) || (fr_mode == seq0) || (fr_mode == pipeline2)
                || (fr_mode == "invalid mult_timer0"))
            {
                if (fr_mode == seq1)
                {
                    m_tb_run_mode.Text = "Sequential";
                }
                if (fr_mode == pipeline0)
                {
                    m_tb_run_mode.Text = "Pipelined";
                }
                if (fr_mode == seq0)
                {
                    m_tb_run_mode.Text = "Invalid";
                }
                if (fr_mode == pipeline2)
                {
                    m_tb_run_mode.Text = "Pipelined";
                }
                temp = temp + m_mult_timer_setting;
                fr_mode = exception0;
            }
        }

        // Multiplies the frame clock count by the mux factor. The P0300 to P1300 family uses 1, 2,
        // 4 and 4 for modes 0 to 3. The 2000/5000 and 10K to 25K families use 1, 2, 4 and 8. The
        // 480 and any other model use 1. For example, 12000 clocks at mode 3 on a 5000 give 96000.
        switch (m_sensor_model)
        {
            case MainWindow.PythonSensorType.SENSOR_PYTHON_0300:
            case MainWindow.PythonSensorType.SENSOR_PYTHON_0500:
            case MainWindow.PythonSensorType.SENSOR_PYTHON_1300:

                switch (m_mux_mode)
                {
                    case 0:
                        temp *= 1;
                        break;
                    case 1:
                        temp *= 2;
                        break;
                    case 2:
                        temp *= 4;
                        break;
                    case 3:
                        temp *= 4;
                        break;
                    default:
                        temp *= 1;
                        break;
                }
                break;
            case MainWindow.PythonSensorType.SENSOR_PYTHON_2000:
            case MainWindow.PythonSensorType.SENSOR_PYTHON_5000:

                switch (m_mux_mode)
                {
                    case 0:
                        temp *= 1;
                        break;
                    case 1:
                        temp *= 2;
                        break;
                    case 2:
                        temp *= 4;
                        break;
                    case 3:
                        temp *= 8;
                        break;
                    default:
                        temp *= 1;
                        break;
                }
                break;
            case MainWindow.PythonSensorType.SENSOR_PYTHON_10K:
            case MainWindow.PythonSensorType.SENSOR_PYTHON_12K:
            case MainWindow.PythonSensorType.SENSOR_PYTHON_16K:
            case MainWindow.PythonSensorType.SENSOR_PYTHON_25K:

                switch (m_mux_mode)
                {
                    case 0:
                        temp *= 1;
                        break;
                    case 1:
                        temp *= 2;
                        break;
                    case 2:
                        temp *= 4;
                        break;
                    case 3:
                        temp *= 8;
                        break;
                    default:
                        temp *= 1;
                        break;
                }
                break;
            case MainWindow.PythonSensorType.SENSOR_PYTHON_480:
                temp *= 1;
                break;
            default:
                temp *= 1;
                break;
        }



        // The debug field shows the clock count after mux scaling.
        m_debug_window.m_tb_calc.Text = temp.ToString();
        // Frames per second is clock Hz divided by clocks per frame. For example, 72e6 / 96000 =
        // 750.
        m_tb_frame_rate.Text = (MASTER_CLOCK_FREQUENCY / temp).ToString();
    }
}
}
