/*
 * Sets up the frame-rate calculator window's starting state when it is constructed. It fills two
 * fixed lookup tables, one of image sizes and one of per-sensor timing constants. It then restores
 * the mux mode, 32 ROI rectangles, sensor model, rotation mode, clock choice and timer values from
 * the saved application settings, and copies the selected sensor's entry into the window's boxes.
 * The saved sensor model, cast to int, indexes the sensor table, and the rotation and mux modes
 * then decide which of each entry's per-mode counts are shown. All of this runs with
 * m_skip_handler set to true, which is cleared only just before the closing Calculate call.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;


namespace PYTHONFrameRateCalculator
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Shown in the program info text at the end of the constructor, appended after the fixed
        /// title with ToString, so 3 displays as Version: 3.
        /// </summary>
        public int m_version_number = 3;

        /// <summary>
        /// Per-sensor timing constants, one entry per sensor model, filled in slots 0 to 9 below.
        /// Every lookup in this constructor indexes it with (int)m_sensor_model. Elements are
        /// written field by field without being constructed, which works because the element type
        /// is a struct, so any field an entry never assigns keeps its zero default.
        /// </summary>
        private SensorInfoType[] m_sensor_info = new SensorInfoType[10];
        /// <summary>
        /// Pixel and line counts for each image size type, filled in slots 0 to 13 in the order
        /// written below, with the custom size last at zero by zero.
        /// </summary>
        private ImageSizeInfoType[] m_image_size_info = new ImageSizeInfoType[14];
        /// <summary>
        /// Thirty-two ROI slots, one for each Roi0 to Roi31 group of saved settings, each also
        /// given a fixed drawing colour below.
        /// </summary>
        private ROIInfoType[] m_roi_config_info = new ROIInfoType[32];
        /// <summary>
        /// A colour kept as ARGB hex text, the same form the ROI colours use below.
        /// </summary>
        private string m_info_normal_color = "#FFA5D4D2";

        /// <summary>
        /// The steps run in a fixed order. The tables come first because every later step reads the
        /// selected sensor's entry. Saved settings are then read into fields and controls, and
        /// Calculate runs last, once every input box holds a value.
        /// </summary>
        public MainWindow()
        {
            // debug window stuff
            m_debug_window_show = false;
            // Created before InitializeComponent with this window passed in, while the flag just
            // set records that it starts hidden.
            m_debug_window = new DebugDisplay(this);
            // Stays true from here until just before Calculate at the end, so every text, check
            // box, radio button, list and slider change made during start-up happens while it is
            // set, and handlers that test it can tell those changes apart from user edits.
            m_skip_handler = true;

            // Creates the controls named in the XAML. The m_tb_, m_rb_, m_cb_, m_lb_, m_sldr_ and
            // m_canvas_ fields used below are only assigned by this call, so no control access can
            // move above it.
            InitializeComponent();

            #region Sensor/Image Sizes

            #region INIT SENSOR SIZE TABLE - determined after sensor settings have been set up

            // initialize image size table based on enums

            m_image_size_info[0].size_type = ImageSizeType.SIZE_VGA;
            // In this table pixels is the horizontal count and lines the vertical count, so VGA is
            // 640 pixels by 480 lines.
            m_image_size_info[0].pixels = 640;
            m_image_size_info[0].lines = 480;

            m_image_size_info[1].size_type = ImageSizeType.SIZE_SVGA;
            m_image_size_info[1].pixels = 800;
            m_image_size_info[1].lines = 600;

            m_image_size_info[2].size_type = ImageSizeType.SIZE_SVGA_P480;
            // This size matches the 808 by 608 of sensor entry 9 below, not the plain 800 by 600
            // SVGA entry above it.
            m_image_size_info[2].pixels = 808;
            m_image_size_info[2].lines = 608;

            m_image_size_info[3].size_type = ImageSizeType.SIZE_720P;
            m_image_size_info[3].pixels = 1280;
            m_image_size_info[3].lines = 720;

            m_image_size_info[4].size_type = ImageSizeType.SIZE_SXGA;
            m_image_size_info[4].pixels = 1280;
            m_image_size_info[4].lines = 1024;

            m_image_size_info[5].size_type = ImageSizeType.SIZE_1080P;
            m_image_size_info[5].pixels = 1920;
            m_image_size_info[5].lines = 1080;

            m_image_size_info[6].size_type = ImageSizeType.SIZE_QSXGA;
            m_image_size_info[6].pixels = 2592;
            // 2592 by 2048 is the full width and height of sensor entry 4.
            m_image_size_info[6].lines = 2048;  // [2012-12-05] changed from 1920/1080 to 2592/2048

            m_image_size_info[7].size_type = ImageSizeType.SIZE_UHD;
            m_image_size_info[7].pixels = 3840;
            m_image_size_info[7].lines = 2160;

            m_image_size_info[8].size_type = ImageSizeType.SIZE_4K;
            m_image_size_info[8].pixels = 4096;
            m_image_size_info[8].lines = 2304;

            m_image_size_info[9].size_type = ImageSizeType.SIZE_10K;
            m_image_size_info[9].pixels = 3840;
            // SIZE_10K is the full 3840 by 2896 of sensor entry 5, while SIZE_UHD above is a 3840
            // by 2160 window on the same width.
            m_image_size_info[9].lines = 2896;

            m_image_size_info[10].size_type = ImageSizeType.SIZE_12K;
            m_image_size_info[10].pixels = 4096;
            // 4096 by 3072 is the full size of sensor entry 6, while SIZE_4K above is 4096 by 2304
            // on the same width.
            m_image_size_info[10].lines = 3072;

            m_image_size_info[11].size_type = ImageSizeType.SIZE_16K;
            m_image_size_info[11].pixels = 4096;
            // Matches sensor entry 7, which is 4096 square.
            m_image_size_info[11].lines = 4096;

            m_image_size_info[12].size_type = ImageSizeType.SIZE_25K;
            m_image_size_info[12].pixels = 5120;
            // Matches sensor entry 8, 5120 square, the largest size in this table.
            m_image_size_info[12].lines = 5120;

            m_image_size_info[13].size_type = ImageSizeType.SIZE_CUSTOM;
            // The custom slot holds zero pixels and zero lines, so any code that takes its
            // dimensions from this slot gets 0 by 0 rather than a real size.
            m_image_size_info[13].pixels = 0;
            m_image_size_info[13].lines = 0;

            #endregion

            #region SENSOR INFO TABLE - supports both clocking settings through control register

            // initialize sensor info based on enums

            m_sensor_info[0].width = 640;   // VGA
            // Entry 0. In every entry kernels times kernel_size equals width; for example, 80
            // kernels of 8 give the 640 here. A change to one of these three breaks that relation
            // unless another is changed with it.
            m_sensor_info[0].height = 480;
            // Selecting this sensor passes num_rois to EnableROICheckBoxes and shows it in the ROI
            // count box. Across the table the value is 8, 16, 32, 4 or 0.
            m_sensor_info[0].num_rois = 8;
            m_sensor_info[0].kernel_size = 8;
            m_sensor_info[0].kernels = 80;
            // Stored as an int and cast back to RotMode when the sensor is selected. A native ZROT
            // entry locks the rotation buttons on ZROT, while a native NROT entry lets the saved
            // rotation setting decide.
            m_sensor_info[0].native_rot_mode = (int)RotMode.NROT;
            // clk_mhz becomes the master clock when the eval kit clock box is unchecked, and
            // clk_mhz_ss2 when it is checked. 72 MHz gives a 13.889 ns period and 71.362 MHz gives
            // 14.013 ns.
            m_sensor_info[0].clk_mhz = 72;
            m_sensor_info[0].clk_mhz_ss2 = 71.362;
            // The xsm_delay, fot_duration and rot_clks fields each come in one variant per mux
            // mode, 0 to 3. Only the variant matching m_mux_mode is copied into its box, so a -1
            // here appears on screen only when its mux mode is the one selected.
            m_sensor_info[0].xsm_delay_mux0_char = 0;
            m_sensor_info[0].xsm_delay_mux1_char = 0;
            m_sensor_info[0].xsm_delay_mux2_char = -1;    // NA
            m_sensor_info[0].xsm_delay_mux3_char = 0;
            // fot_clks_demo, reference_lines_demo, black_lines_demo and dummy_start_demo go
            // straight into their boxes at start-up whatever the mux or rotation mode.
            m_sensor_info[0].fot_clks_demo = 182;
            m_sensor_info[0].fot_int_clks = 13;
            m_sensor_info[0].fot_duration_mux0 = 4;
            m_sensor_info[0].fot_duration_mux1 = 3;
            m_sensor_info[0].fot_duration_mux2 = (-1);
            m_sensor_info[0].fot_duration_mux3 = 2;
            m_sensor_info[0].overhead_xstart = 0;    // [2013-04-01] was either 6 or 0
            m_sensor_info[0].overhead_xend = 159;
            m_sensor_info[0].reference_lines_demo = 0;
            m_sensor_info[0].black_lines_demo = 3;
            m_sensor_info[0].black_line_pixels = 1280;      // [2012-12-10] NOTE: uses normal video, so will only approximate the real exposure time
            m_sensor_info[0].dummy_lines = 14;
            m_sensor_info[0].dummy_start_demo = 5;
            // The xlag box takes xlag_nrot or xlag_zrot depending on the rotation mode in force.
            // For this NROT sensor, with the saved mode left at NROT, the box shows 0.
            m_sensor_info[0].xlag_nrot = 0;  // 2 PPM clocks
            m_sensor_info[0].xlag_zrot = 1;  // 3 PPM clocks
            // rot_clks_mux0_demo is the mux 0 count shown in NROT, and in ZROT for sensors outside
            // the P1300 family. rot_clks_mux0_zrot is shown instead only in ZROT mux 0 when
            // DetermineSensorFamily reports the P1300 family.
            m_sensor_info[0].rot_clks_mux0_demo = 71;
            m_sensor_info[0].rot_clks_mux0_zrot = 81;
            m_sensor_info[0].rot_clks_mux1 = 40;
            m_sensor_info[0].rot_clks_mux2 = (-1);     // NA
            m_sensor_info[0].rot_clks_mux3 = 25;
            m_sensor_info[0].lvds_banks = 4;

            // Entry 1 has the same timing constants as entry 0 apart from the mux 2 xsm delay,
            // which is 0 here rather than -1. 100 kernels of 8 give its width of 800.
            m_sensor_info[1].width = 800;   // SVGA
            m_sensor_info[1].height = 600;
            m_sensor_info[1].num_rois = 8;
            m_sensor_info[1].kernel_size = 8;
            m_sensor_info[1].kernels = 100;
            m_sensor_info[1].native_rot_mode = (int)RotMode.NROT;
            m_sensor_info[1].clk_mhz = 72;
            m_sensor_info[1].clk_mhz_ss2 = 71.362;
            m_sensor_info[1].xsm_delay_mux0_char = 0;
            m_sensor_info[1].xsm_delay_mux1_char = 0;
            m_sensor_info[1].xsm_delay_mux2_char = 0;
            m_sensor_info[1].xsm_delay_mux3_char = 0;     // NA
            m_sensor_info[1].fot_clks_demo = 182;
            m_sensor_info[1].fot_int_clks = 13;
            m_sensor_info[1].fot_duration_mux0 = 4;
            m_sensor_info[1].fot_duration_mux1 = 3;
            m_sensor_info[1].fot_duration_mux2 = (-1);
            m_sensor_info[1].fot_duration_mux3 = 2;
            m_sensor_info[1].overhead_xstart = 0;
            m_sensor_info[1].overhead_xend = 159;
            m_sensor_info[1].reference_lines_demo = 0;
            m_sensor_info[1].black_lines_demo = 3;
            m_sensor_info[1].black_line_pixels = 1280;
            m_sensor_info[1].dummy_lines = 14;
            m_sensor_info[1].dummy_start_demo = 5;
            m_sensor_info[1].xlag_nrot = 0;
            m_sensor_info[1].xlag_zrot = 1;
            m_sensor_info[1].rot_clks_mux0_demo = 71;
            m_sensor_info[1].rot_clks_mux0_zrot = 81;
            m_sensor_info[1].rot_clks_mux1 = 40;
            m_sensor_info[1].rot_clks_mux2 = (-1);     // NA
            m_sensor_info[1].rot_clks_mux3 = 25;
            m_sensor_info[1].lvds_banks = 4;

            // Entry 2 repeats entry 1's timing constants at 1280 by 1024, with 160 kernels of 8.
            m_sensor_info[2].width = 1280;  // SXGA
            m_sensor_info[2].height = 1024;
            m_sensor_info[2].num_rois = 8;
            m_sensor_info[2].kernel_size = 8;
            m_sensor_info[2].kernels = 160;
            m_sensor_info[2].native_rot_mode = (int)RotMode.NROT;
            m_sensor_info[2].clk_mhz = 72;
            m_sensor_info[2].clk_mhz_ss2 = 71.362;
            m_sensor_info[2].xsm_delay_mux0_char = 0;
            m_sensor_info[2].xsm_delay_mux1_char = 0;
            m_sensor_info[2].xsm_delay_mux2_char = 0;
            m_sensor_info[2].xsm_delay_mux3_char = 0;     // NA
            m_sensor_info[2].fot_clks_demo = 182;
            m_sensor_info[2].fot_int_clks = 13;
            m_sensor_info[2].fot_duration_mux0 = 4;
            m_sensor_info[2].fot_duration_mux1 = 3;
            m_sensor_info[2].fot_duration_mux2 = (-1);
            m_sensor_info[2].fot_duration_mux3 = 2;
            m_sensor_info[2].overhead_xstart = 0;
            m_sensor_info[2].overhead_xend = 159;
            m_sensor_info[2].reference_lines_demo = 0;
            m_sensor_info[2].black_lines_demo = 3;
            m_sensor_info[2].black_line_pixels = 1280;
            m_sensor_info[2].dummy_lines = 14;
            m_sensor_info[2].dummy_start_demo = 5;
            m_sensor_info[2].xlag_nrot = 0;
            m_sensor_info[2].xlag_zrot = 1;
            m_sensor_info[2].rot_clks_mux0_demo = 71;
            m_sensor_info[2].rot_clks_mux0_zrot = 81;
            m_sensor_info[2].rot_clks_mux1 = 40;
            m_sensor_info[2].rot_clks_mux2 = (-1);     // NA
            m_sensor_info[2].rot_clks_mux3 = 25;
            m_sensor_info[2].lvds_banks = 4;

            // Entry 3 is the first with a native ZROT mode, so selecting it locks the rotation
            // buttons. 120 kernels of 16 give 1920, and its mux 2 values are real counts rather
            // than -1.
            m_sensor_info[3].width = 1920;  // 1080P
            m_sensor_info[3].height = 1080;
            m_sensor_info[3].num_rois = 16;      // [2012-12-10] changed from 8 to 16
            m_sensor_info[3].kernel_size = 16;   // [2012-12-10] changed from 8 to 16
            m_sensor_info[3].kernels = 120;
            m_sensor_info[3].native_rot_mode = (int)RotMode.ZROT;
            m_sensor_info[3].clk_mhz = 72;
            m_sensor_info[3].clk_mhz_ss2 = 71.362;
            // For entries 3 and 4 the xsm delay differs in each mux mode (78, 44, 28, 18), while
            // entries 5 to 8 use 8 for most modes.
            m_sensor_info[3].xsm_delay_mux0_char = 78;
            m_sensor_info[3].xsm_delay_mux1_char = 44;
            m_sensor_info[3].xsm_delay_mux2_char = 28;
            m_sensor_info[3].xsm_delay_mux3_char = 18;
            m_sensor_info[3].fot_clks_demo = 259;
            m_sensor_info[3].fot_int_clks = 16;
            m_sensor_info[3].fot_duration_mux0 = 4;
            m_sensor_info[3].fot_duration_mux1 = 3;
            m_sensor_info[3].fot_duration_mux2 = 2;
            m_sensor_info[3].fot_duration_mux3 = 1;
            m_sensor_info[3].overhead_xstart = 0;  // [2014-04-21] was either 10 or 0
            m_sensor_info[3].overhead_xend = 161;
            m_sensor_info[3].reference_lines_demo = 0;
            m_sensor_info[3].black_lines_demo = 4;
            m_sensor_info[3].black_line_pixels = 2592;     // [2012-12-10] NOTE: uses normal video, so will only approximate the real exposure time. changed from 1920 to 2592
            m_sensor_info[3].dummy_lines = 7;   // was 18      12
            m_sensor_info[3].dummy_start_demo = 1;      // changed to 1 from 0 in HW2EGO 1.0.26-0
            m_sensor_info[3].xlag_nrot = 1;  // 3 PPM clocks
            m_sensor_info[3].xlag_zrot = 1;  // 3 PPM clocks
            // This entry sets no rot_clks_mux0_zrot, so that field keeps its zero default. In this
            // constructor the field is read only in ZROT mux 0 for P1300-family sensors.
            m_sensor_info[3].rot_clks_mux0_demo = 77;
            // rotten kernel = 78      kernel = 75
            m_sensor_info[3].rot_clks_mux1 = 43;
            m_sensor_info[3].rot_clks_mux2 = 27;
            m_sensor_info[3].rot_clks_mux3 = 18;
            // lvds_banks is 4 for entries 0 to 2, 8 here and in entry 4, 32 for entries 5 to 8,
            // and 1 for entry 9.
            m_sensor_info[3].lvds_banks = 8;

            // Entry 4 shares every timing constant with entry 3 and differs only in size, with 162
            // kernels of 16 giving 2592 by 2048.
            m_sensor_info[4].width = 2592;  // QSXGA
            m_sensor_info[4].height = 2048;
            m_sensor_info[4].num_rois = 16;
            m_sensor_info[4].kernel_size = 16;
            m_sensor_info[4].kernels = 162;
            m_sensor_info[4].native_rot_mode = (int)RotMode.ZROT;
            m_sensor_info[4].clk_mhz = 72;
            m_sensor_info[4].clk_mhz_ss2 = 71.362;
            m_sensor_info[4].xsm_delay_mux0_char = 78;
            m_sensor_info[4].xsm_delay_mux1_char = 44;
            m_sensor_info[4].xsm_delay_mux2_char = 28;
            m_sensor_info[4].xsm_delay_mux3_char = 18;
            m_sensor_info[4].fot_clks_demo = 259;
            m_sensor_info[4].fot_int_clks = 16;
            m_sensor_info[4].fot_duration_mux0 = 4;
            m_sensor_info[4].fot_duration_mux1 = 3;
            m_sensor_info[4].fot_duration_mux2 = 2;
            m_sensor_info[4].fot_duration_mux3 = 1;
            m_sensor_info[4].overhead_xstart = 0;  // [2014-04-21] was either 10 or 0
            m_sensor_info[4].overhead_xend = 161;
            m_sensor_info[4].reference_lines_demo = 0;
            m_sensor_info[4].black_lines_demo = 4;
            m_sensor_info[4].black_line_pixels = 2592;
            m_sensor_info[4].dummy_lines = 7;  // was 16       12
            m_sensor_info[4].dummy_start_demo = 1;    // changed to 1 from 0 in HW2EGO 1.0.26-0
            m_sensor_info[4].xlag_nrot = 1;  // 3 PPM clocks
            m_sensor_info[4].xlag_zrot = 1;  // 3 PPM clocks
            m_sensor_info[4].rot_clks_mux0_demo = 77;
            // rotten kernel = 78
            m_sensor_info[4].rot_clks_mux1 = 43;
            m_sensor_info[4].rot_clks_mux2 = 27;
            m_sensor_info[4].rot_clks_mux3 = 18;
            m_sensor_info[4].lvds_banks = 8;

            // Entry 5: 60 kernels of 64 give 3840, and its height of 2896 matches SIZE_10K rather
            // than SIZE_UHD.
            m_sensor_info[5].width = 3840;  // UHD
            m_sensor_info[5].height = 2896;
            m_sensor_info[5].num_rois = 32;
            m_sensor_info[5].kernel_size = 64;
            m_sensor_info[5].kernels = 60;
            m_sensor_info[5].native_rot_mode = (int)RotMode.ZROT;
            m_sensor_info[5].clk_mhz = 72;      // [2013-02-26] these results were calculated with 72Mhz clocking at 15FPS/3840X2160 and 150.04FPS/1920X1080.
            // With the eval kit clock, entries 5 to 8 run at 69.93 MHz, a period of 14.300 ns,
            // against 72 MHz and 13.889 ns otherwise.
            m_sensor_info[5].clk_mhz_ss2 = 69.93;
            m_sensor_info[5].xsm_delay_mux0_char = 8;
            m_sensor_info[5].xsm_delay_mux1_char = 8;
            m_sensor_info[5].xsm_delay_mux2_char = 8;
            m_sensor_info[5].xsm_delay_mux3_char = 8;
            m_sensor_info[5].fot_clks_demo = 80;
            m_sensor_info[5].fot_int_clks = 20;
            m_sensor_info[5].fot_duration_mux0 = 5;
            m_sensor_info[5].fot_duration_mux1 = 4;
            m_sensor_info[5].fot_duration_mux2 = 3;
            m_sensor_info[5].fot_duration_mux3 = 2;
            m_sensor_info[5].overhead_xstart = 0;  // [2014-04-21] was either 54 or 0
            m_sensor_info[5].overhead_xend = 79;
            m_sensor_info[5].reference_lines_demo = 0;
            m_sensor_info[5].black_lines_demo = 3;
            m_sensor_info[5].black_line_pixels = 5120;     // [2012-12-10] NOTE: uses normal video, so will only approximate the real exposure time .Changed from 3840 to 5120
            m_sensor_info[5].dummy_lines = 7;   // was 18
            m_sensor_info[5].dummy_start_demo = 1;      // changed to 1 from 0 in HW2EGO 1.0.26-0
            m_sensor_info[5].xlag_nrot = 1;  // 3 PPM clocks
            m_sensor_info[5].xlag_zrot = 1;  // 3 PPM clocks
            m_sensor_info[5].rot_clks_mux0_demo = 152;
            // rotten kernel = 154   kernel = 157
            m_sensor_info[5].rot_clks_mux1 = 77;
            m_sensor_info[5].rot_clks_mux2 = 43;
            m_sensor_info[5].rot_clks_mux3 = 27;
            m_sensor_info[5].lvds_banks = 32;

            // Entry 6 has entry 5's timing constants. 64 kernels of 64 give 4096, and its height
            // of 3072 is the SIZE_12K size.
            m_sensor_info[6].width = 4096;  // 4K
            m_sensor_info[6].height = 3072;
            m_sensor_info[6].num_rois = 32;
            m_sensor_info[6].kernel_size = 64;
            m_sensor_info[6].kernels = 64;
            m_sensor_info[6].native_rot_mode = (int)RotMode.ZROT;
            m_sensor_info[6].clk_mhz = 72;      // [2013-02-26] these results were calculated with 72Mhz clocking at 12.5FPS/4096X2304 and 12.5FPS/4096X2048.
            m_sensor_info[6].clk_mhz_ss2 = 69.93;
            m_sensor_info[6].xsm_delay_mux0_char = 8;
            m_sensor_info[6].xsm_delay_mux1_char = 8;
            m_sensor_info[6].xsm_delay_mux2_char = 8;
            m_sensor_info[6].xsm_delay_mux3_char = 8;
            m_sensor_info[6].fot_clks_demo = 80;
            m_sensor_info[6].fot_int_clks = 20;
            m_sensor_info[6].fot_duration_mux0 = 5;
            m_sensor_info[6].fot_duration_mux1 = 4;
            m_sensor_info[6].fot_duration_mux2 = 3;
            m_sensor_info[6].fot_duration_mux3 = 2;
            m_sensor_info[6].overhead_xstart = 0;  // [2014-04-21] was either 54 or 0
            m_sensor_info[6].overhead_xend = 79;
            m_sensor_info[6].reference_lines_demo = 0;
            m_sensor_info[6].black_lines_demo = 3;
            m_sensor_info[6].black_line_pixels = 5120;     // [2012-12-10] NOTE: uses normal video, so will only approximate the real exposure time .Changed from 3840 to 5120
            m_sensor_info[6].dummy_lines = 7;   // was 18
            m_sensor_info[6].dummy_start_demo = 1;      // changed to 1 from 0 in HW2EGO 1.0.26-0
            m_sensor_info[6].xlag_nrot = 1;  // 3 PPM clocks
            m_sensor_info[6].xlag_zrot = 1;  // 3 PPM clocks
            m_sensor_info[6].rot_clks_mux0_demo = 152;
            // rotten kernel = 154   
            m_sensor_info[6].rot_clks_mux1 = 77;
            m_sensor_info[6].rot_clks_mux2 = 43;
            m_sensor_info[6].rot_clks_mux3 = 27;
            m_sensor_info[6].lvds_banks = 32;

            // Entry 7 is the only entry with zero ROIs, so the ROI count box shows 0 and
            // EnableROICheckBoxes receives 0. Among entries 5 to 8 it is also the only one whose
            // mux 3 xsm delay differs from 8.
            m_sensor_info[7].width = 4096;  // 16K
            m_sensor_info[7].height = 4096;
            m_sensor_info[7].num_rois = 0;  // [2012-12-10] Changed to 0
            m_sensor_info[7].kernel_size = 64;
            m_sensor_info[7].kernels = 64;
            m_sensor_info[7].native_rot_mode = (int)RotMode.ZROT;        // [2013-04-01] Changed to ZROT
            m_sensor_info[7].clk_mhz = 72;
            m_sensor_info[7].clk_mhz_ss2 = 69.93;
            m_sensor_info[7].xsm_delay_mux0_char = 8;
            m_sensor_info[7].xsm_delay_mux1_char = 8;
            m_sensor_info[7].xsm_delay_mux2_char = 8;
            m_sensor_info[7].xsm_delay_mux3_char = 25;      // [2013-04-01] NOTE: using ZROT, so uses MUX3
            m_sensor_info[7].fot_clks_demo = 80;
            m_sensor_info[7].fot_int_clks = 20;
            m_sensor_info[7].fot_duration_mux0 = 5;
            m_sensor_info[7].fot_duration_mux1 = 4;
            m_sensor_info[7].fot_duration_mux2 = 3;
            m_sensor_info[7].fot_duration_mux3 = 2;
            m_sensor_info[7].overhead_xstart = 0;  // [2014-04-21] was either 0 or 54
            m_sensor_info[7].overhead_xend = 79;
            m_sensor_info[7].reference_lines_demo = 0;
            m_sensor_info[7].black_lines_demo = 3;
            m_sensor_info[7].black_line_pixels = 5120;     // [2012-12-10] NOTE: uses normal video, so will only approximate the real exposure time .Changed from 3840 to 5120
            m_sensor_info[7].dummy_lines = 7;   // was 18
            m_sensor_info[7].dummy_start_demo = 1;      // [2013-04-01] was 1 changed to 1 from 0 in HW2EGO 1.0.26-0
            m_sensor_info[7].xlag_nrot = 1;  // 3 PPM clocks
            m_sensor_info[7].xlag_zrot = 1;  // 3 PPM clocks
            m_sensor_info[7].rot_clks_mux0_demo = 152;      // [2013-04-01] NOTE: using ZROT, so don't care about NROT
            //rotten kernel = 154   
            m_sensor_info[7].rot_clks_mux0_zrot = (-1);
            m_sensor_info[7].rot_clks_mux1 = 77;
            m_sensor_info[7].rot_clks_mux2 = 43;
            m_sensor_info[7].rot_clks_mux3 = 27;
            m_sensor_info[7].lvds_banks = 32;

            // Entry 8: 80 kernels of 64 give 5120, matching the 5120 square SIZE_25K.
            m_sensor_info[8].width = 5120;  // 25K
            m_sensor_info[8].height = 5120;
            m_sensor_info[8].num_rois = 32;
            m_sensor_info[8].kernel_size = 64;      // [2013-04-01] NOTE: kernel size will skip every other kernel (64-64x64 or 80-64x80)
            m_sensor_info[8].kernels = 80;      // [2013-04-01] Changed from 64 to 80. NOTE: kernel size will skip every other kernel (64-64x64 or 80-64x80)
            m_sensor_info[8].native_rot_mode = (int)RotMode.ZROT;
            m_sensor_info[8].clk_mhz = 72;
            m_sensor_info[8].clk_mhz_ss2 = 69.93;
            m_sensor_info[8].xsm_delay_mux0_char = 8;
            m_sensor_info[8].xsm_delay_mux1_char = 8;
            m_sensor_info[8].xsm_delay_mux2_char = 8;
            m_sensor_info[8].xsm_delay_mux3_char = 8;
            m_sensor_info[8].fot_clks_demo = 80;
            m_sensor_info[8].fot_int_clks = 20;
            m_sensor_info[8].fot_duration_mux0 = 5;
            m_sensor_info[8].fot_duration_mux1 = 4;
            m_sensor_info[8].fot_duration_mux2 = 3;
            m_sensor_info[8].fot_duration_mux3 = 2;
            m_sensor_info[8].overhead_xstart = 0;  // [2014-04-21] was either 0 or 54
            m_sensor_info[8].overhead_xend = 79;
            m_sensor_info[8].reference_lines_demo = 0;
            m_sensor_info[8].black_lines_demo = 3;      // [2013-04-01] Changed from 897 to 3.
            m_sensor_info[8].black_line_pixels = 5120;  // [2012-12-10] NOTE: uses normal video, so will only approximate the real exposure time .Changed from 3840 to 5120
            m_sensor_info[8].dummy_lines = 7;   // was 18
            m_sensor_info[8].dummy_start_demo = 1;      // changed to 1 from 0 in HW2EGO 1.0.26-0
            m_sensor_info[8].xlag_nrot = 1;  // 3 PPM clocks
            m_sensor_info[8].xlag_zrot = 1;  // 3 PPM clocks
            m_sensor_info[8].rot_clks_mux0_demo = 152;
            // rotten kernel = 154   
            m_sensor_info[8].rot_clks_mux1 = 77;
            m_sensor_info[8].rot_clks_mux2 = 43;
            m_sensor_info[8].rot_clks_mux3 = 27;
            m_sensor_info[8].lvds_banks = 32;

            // Entry 9 is the only entry on a 68 MHz clock, which is 66.67 MHz with the eval kit
            // clock, a 14.999 ns period. It is also the only one with non-zero reference lines,
            // 20. With a kernel size of 2, 404 kernels give 808.
            m_sensor_info[9].width = 808;   // 808 x 608 VGA+
            m_sensor_info[9].height = 608;
            m_sensor_info[9].num_rois = 4;
            m_sensor_info[9].kernel_size = 2;
            m_sensor_info[9].kernels = 404;
            m_sensor_info[9].native_rot_mode = (int)RotMode.NROT;
            m_sensor_info[9].clk_mhz = 68;
            m_sensor_info[9].clk_mhz_ss2 = 66.67;
            m_sensor_info[9].xsm_delay_mux0_char = 0;
            m_sensor_info[9].xsm_delay_mux1_char = 0;
            m_sensor_info[9].xsm_delay_mux2_char = 0;
            m_sensor_info[9].xsm_delay_mux3_char = 0;
            m_sensor_info[9].fot_clks_demo = 181;
            m_sensor_info[9].fot_int_clks = 13;
            m_sensor_info[9].fot_duration_mux0 = 4;
            // Only mux mode 0 has real FOT duration and ROT clock values for this sensor. Modes 1
            // to 3 would put -1 into both of those boxes.
            m_sensor_info[9].fot_duration_mux1 = (-1);
            m_sensor_info[9].fot_duration_mux2 = (-1);
            m_sensor_info[9].fot_duration_mux3 = (-1);
            m_sensor_info[9].overhead_xstart = 0;
            m_sensor_info[9].overhead_xend = 403;
            m_sensor_info[9].reference_lines_demo = 20;
            m_sensor_info[9].black_lines_demo = 10;
            m_sensor_info[9].black_line_pixels = 808;
            m_sensor_info[9].dummy_lines = 14;
            m_sensor_info[9].dummy_start_demo = 5;
            m_sensor_info[9].xlag_nrot = 0;  // 2 PPM clocks
            // The native mode is NROT, but the saved rotation setting can still choose ZROT, in
            // which case the xlag box gets this 0.
            m_sensor_info[9].xlag_zrot = 0;
            m_sensor_info[9].rot_clks_mux0_demo = 71;
            m_sensor_info[9].rot_clks_mux1 = (-1);     // NA
            m_sensor_info[9].rot_clks_mux2 = (-1);     // NA
            m_sensor_info[9].rot_clks_mux3 = (-1);     // NA
            m_sensor_info[9].lvds_banks = 1;
            #endregion

            #endregion 

            #region Mux Mode

            // Restored before SetUpMuxGUI and the mux switches below. A value outside 0 to 3
            // matches no case in either switch, so this constructor then leaves the ROT clock, FOT
            // duration and xsm delay boxes unfilled.
            m_mux_mode = Properties.Settings.Default.MuxMode;

            #endregion

            #region ROI Config

            // restore each ROI from the saved settings and give it its drawing color

            m_roi_config_info[0].size_type = (ImageSizeType)Properties.Settings.Default.Roi0SizeType;
            // The stored integer is cast straight to ImageSizeType. C# accepts any int in that
            // cast, so an unknown saved value becomes an unnamed enum value rather than an error.
            // The coordinates are copied as saved, with no check against the selected sensor's
            // width and height.
            m_roi_config_info[0].xstart = Properties.Settings.Default.Roi0Xstart;
            m_roi_config_info[0].xend = Properties.Settings.Default.Roi0Xend;
            m_roi_config_info[0].ystart = Properties.Settings.Default.Roi0Ystart;
            m_roi_config_info[0].yend = Properties.Settings.Default.Roi0Yend;
            // The colour is assigned here in code rather than read from the settings, so only the
            // size type and coordinates of each ROI come from saved values.
            m_roi_config_info[0].color = "#FFE5CCFF";

            m_roi_config_info[1].size_type = (ImageSizeType)Properties.Settings.Default.Roi1SizeType;
            m_roi_config_info[1].xstart = Properties.Settings.Default.Roi1Xstart;
            m_roi_config_info[1].xend = Properties.Settings.Default.Roi1Xend;
            m_roi_config_info[1].ystart = Properties.Settings.Default.Roi1Ystart;
            m_roi_config_info[1].yend = Properties.Settings.Default.Roi1Yend;
            m_roi_config_info[1].color = "#FFFF9999";

            m_roi_config_info[2].size_type = (ImageSizeType)Properties.Settings.Default.Roi2SizeType;
            m_roi_config_info[2].xstart = Properties.Settings.Default.Roi2Xstart;
            m_roi_config_info[2].xend = Properties.Settings.Default.Roi2Xend;
            m_roi_config_info[2].ystart = Properties.Settings.Default.Roi2Ystart;
            m_roi_config_info[2].yend = Properties.Settings.Default.Roi2Yend;
            m_roi_config_info[2].color = "#FFFFCCCC";

            m_roi_config_info[3].size_type = (ImageSizeType)Properties.Settings.Default.Roi3SizeType;
            m_roi_config_info[3].xstart = Properties.Settings.Default.Roi3Xstart;
            m_roi_config_info[3].xend = Properties.Settings.Default.Roi3Xend;
            m_roi_config_info[3].ystart = Properties.Settings.Default.Roi3Ystart;
            m_roi_config_info[3].yend = Properties.Settings.Default.Roi3Yend;
            m_roi_config_info[3].color = "#FFFFE5CC";

            m_roi_config_info[4].size_type = (ImageSizeType)Properties.Settings.Default.Roi4SizeType;
            m_roi_config_info[4].xstart = Properties.Settings.Default.Roi4Xstart;
            m_roi_config_info[4].xend = Properties.Settings.Default.Roi4Xend;
            m_roi_config_info[4].ystart = Properties.Settings.Default.Roi4Ystart;
            m_roi_config_info[4].yend = Properties.Settings.Default.Roi4Yend;
            m_roi_config_info[4].color = "#FFFFCC99";

            m_roi_config_info[5].size_type = (ImageSizeType)Properties.Settings.Default.Roi5SizeType;
            m_roi_config_info[5].xstart = Properties.Settings.Default.Roi5Xstart;
            m_roi_config_info[5].xend = Properties.Settings.Default.Roi5Xend;
            m_roi_config_info[5].ystart = Properties.Settings.Default.Roi5Ystart;
            m_roi_config_info[5].yend = Properties.Settings.Default.Roi5Yend;
            m_roi_config_info[5].color = "#FFFFB266";

            m_roi_config_info[6].size_type = (ImageSizeType)Properties.Settings.Default.Roi6SizeType;
            m_roi_config_info[6].xstart = Properties.Settings.Default.Roi6Xstart;
            m_roi_config_info[6].xend = Properties.Settings.Default.Roi6Xend;
            m_roi_config_info[6].ystart = Properties.Settings.Default.Roi6Ystart;
            m_roi_config_info[6].yend = Properties.Settings.Default.Roi6Yend;
            m_roi_config_info[6].color = "#FFFF9933";

            m_roi_config_info[7].size_type = (ImageSizeType)Properties.Settings.Default.Roi7SizeType;
            m_roi_config_info[7].xstart = Properties.Settings.Default.Roi7Xstart;
            m_roi_config_info[7].xend = Properties.Settings.Default.Roi7Xend;
            m_roi_config_info[7].ystart = Properties.Settings.Default.Roi7Ystart;
            m_roi_config_info[7].yend = Properties.Settings.Default.Roi7Yend;
            m_roi_config_info[7].color = "#FFFF8000";

            m_roi_config_info[8].size_type = (ImageSizeType)Properties.Settings.Default.Roi8SizeType;
            m_roi_config_info[8].xstart = Properties.Settings.Default.Roi8Xstart;
            m_roi_config_info[8].xend = Properties.Settings.Default.Roi8Xend;
            m_roi_config_info[8].ystart = Properties.Settings.Default.Roi8Ystart;
            m_roi_config_info[8].yend = Properties.Settings.Default.Roi8Yend;
            m_roi_config_info[8].color = "#FFCCCC00";

            m_roi_config_info[9].size_type = (ImageSizeType)Properties.Settings.Default.Roi9SizeType;
            m_roi_config_info[9].xstart = Properties.Settings.Default.Roi9Xstart;
            m_roi_config_info[9].xend = Properties.Settings.Default.Roi9Xend;
            m_roi_config_info[9].ystart = Properties.Settings.Default.Roi9Ystart;
            m_roi_config_info[9].yend = Properties.Settings.Default.Roi9Yend;
            m_roi_config_info[9].color = "#FFFFFF33";

            m_roi_config_info[10].size_type = (ImageSizeType)Properties.Settings.Default.Roi10SizeType;
            m_roi_config_info[10].xstart = Properties.Settings.Default.Roi10Xstart;
            m_roi_config_info[10].xend = Properties.Settings.Default.Roi10Xend;
            m_roi_config_info[10].ystart = Properties.Settings.Default.Roi10Ystart;
            m_roi_config_info[10].yend = Properties.Settings.Default.Roi10Yend;
            m_roi_config_info[10].color = "#FFFFFF99";

            m_roi_config_info[11].size_type = (ImageSizeType)Properties.Settings.Default.Roi11SizeType;
            m_roi_config_info[11].xstart = Properties.Settings.Default.Roi11Xstart;
            m_roi_config_info[11].xend = Properties.Settings.Default.Roi11Xend;
            m_roi_config_info[11].ystart = Properties.Settings.Default.Roi11Ystart;
            m_roi_config_info[11].yend = Properties.Settings.Default.Roi11Yend;
            m_roi_config_info[11].color = "#FFE5FFCC";

            m_roi_config_info[12].size_type = (ImageSizeType)Properties.Settings.Default.Roi12SizeType;
            m_roi_config_info[12].xstart = Properties.Settings.Default.Roi12Xstart;
            m_roi_config_info[12].xend = Properties.Settings.Default.Roi12Xend;
            m_roi_config_info[12].ystart = Properties.Settings.Default.Roi12Ystart;
            m_roi_config_info[12].yend = Properties.Settings.Default.Roi12Yend;
            m_roi_config_info[12].color = "#FFB2FF66";

            m_roi_config_info[13].size_type = (ImageSizeType)Properties.Settings.Default.Roi13SizeType;
            m_roi_config_info[13].xstart = Properties.Settings.Default.Roi13Xstart;
            m_roi_config_info[13].xend = Properties.Settings.Default.Roi13Xend;
            m_roi_config_info[13].ystart = Properties.Settings.Default.Roi13Ystart;
            m_roi_config_info[13].yend = Properties.Settings.Default.Roi13Yend;
            m_roi_config_info[13].color = "#FF80FF00";

            m_roi_config_info[14].size_type = (ImageSizeType)Properties.Settings.Default.Roi14SizeType;
            m_roi_config_info[14].xstart = Properties.Settings.Default.Roi14Xstart;
            m_roi_config_info[14].xend = Properties.Settings.Default.Roi14Xend;
            m_roi_config_info[14].ystart = Properties.Settings.Default.Roi14Ystart;
            m_roi_config_info[14].yend = Properties.Settings.Default.Roi14Yend;
            m_roi_config_info[14].color = "#FF4C9900";

            m_roi_config_info[15].size_type = (ImageSizeType)Properties.Settings.Default.Roi15SizeType;
            m_roi_config_info[15].xstart = Properties.Settings.Default.Roi15Xstart;
            m_roi_config_info[15].xend = Properties.Settings.Default.Roi15Xend;
            m_roi_config_info[15].ystart = Properties.Settings.Default.Roi15Ystart;
            m_roi_config_info[15].yend = Properties.Settings.Default.Roi15Yend;
            m_roi_config_info[15].color = "#FF00994C";

            m_roi_config_info[16].size_type = (ImageSizeType)Properties.Settings.Default.Roi16SizeType;
            m_roi_config_info[16].xstart = Properties.Settings.Default.Roi16Xstart;
            m_roi_config_info[16].xend = Properties.Settings.Default.Roi16Xend;
            m_roi_config_info[16].ystart = Properties.Settings.Default.Roi16Ystart;
            m_roi_config_info[16].yend = Properties.Settings.Default.Roi16Yend;
            m_roi_config_info[16].color = "#FF00CCCC";

            m_roi_config_info[17].size_type = (ImageSizeType)Properties.Settings.Default.Roi17SizeType;
            m_roi_config_info[17].xstart = Properties.Settings.Default.Roi17Xstart;
            m_roi_config_info[17].xend = Properties.Settings.Default.Roi17Xend;
            m_roi_config_info[17].ystart = Properties.Settings.Default.Roi17Ystart;
            m_roi_config_info[17].yend = Properties.Settings.Default.Roi17Yend;
            m_roi_config_info[17].color = "#FF66FFFF";

            m_roi_config_info[18].size_type = (ImageSizeType)Properties.Settings.Default.Roi18SizeType;
            m_roi_config_info[18].xstart = Properties.Settings.Default.Roi18Xstart;
            m_roi_config_info[18].xend = Properties.Settings.Default.Roi18Xend;
            m_roi_config_info[18].ystart = Properties.Settings.Default.Roi18Ystart;
            m_roi_config_info[18].yend = Properties.Settings.Default.Roi18Yend;
            m_roi_config_info[18].color = "#FF99CCFF";

            m_roi_config_info[19].size_type = (ImageSizeType)Properties.Settings.Default.Roi19SizeType;
            m_roi_config_info[19].xstart = Properties.Settings.Default.Roi19Xstart;
            m_roi_config_info[19].xend = Properties.Settings.Default.Roi19Xend;
            m_roi_config_info[19].ystart = Properties.Settings.Default.Roi19Ystart;
            m_roi_config_info[19].yend = Properties.Settings.Default.Roi19Yend;
            m_roi_config_info[19].color = "#FF66B2FF";

            m_roi_config_info[20].size_type = (ImageSizeType)Properties.Settings.Default.Roi20SizeType;
            m_roi_config_info[20].xstart = Properties.Settings.Default.Roi20Xstart;
            m_roi_config_info[20].xend = Properties.Settings.Default.Roi20Xend;
            m_roi_config_info[20].ystart = Properties.Settings.Default.Roi20Ystart;
            m_roi_config_info[20].yend = Properties.Settings.Default.Roi20Yend;
            m_roi_config_info[20].color = "#FF99CC00";

            m_roi_config_info[21].size_type = (ImageSizeType)Properties.Settings.Default.Roi21SizeType;
            m_roi_config_info[21].xstart = Properties.Settings.Default.Roi21Xstart;
            m_roi_config_info[21].xend = Properties.Settings.Default.Roi21Xend;
            m_roi_config_info[21].ystart = Properties.Settings.Default.Roi21Ystart;
            m_roi_config_info[21].yend = Properties.Settings.Default.Roi21Yend;
            m_roi_config_info[21].color = "#FFCCE5FF";

            m_roi_config_info[22].size_type = (ImageSizeType)Properties.Settings.Default.Roi22SizeType;
            m_roi_config_info[22].xstart = Properties.Settings.Default.Roi22Xstart;
            m_roi_config_info[22].xend = Properties.Settings.Default.Roi22Xend;
            m_roi_config_info[22].ystart = Properties.Settings.Default.Roi22Ystart;
            m_roi_config_info[22].yend = Properties.Settings.Default.Roi22Yend;
            m_roi_config_info[22].color = "#FF9999FF";

            m_roi_config_info[23].size_type = (ImageSizeType)Properties.Settings.Default.Roi23SizeType;
            m_roi_config_info[23].xstart = Properties.Settings.Default.Roi23Xstart;
            m_roi_config_info[23].xend = Properties.Settings.Default.Roi23Xend;
            m_roi_config_info[23].ystart = Properties.Settings.Default.Roi23Ystart;
            m_roi_config_info[23].yend = Properties.Settings.Default.Roi23Yend;
            m_roi_config_info[23].color = "#FF6666FF";

            m_roi_config_info[24].size_type = (ImageSizeType)Properties.Settings.Default.Roi24SizeType;
            m_roi_config_info[24].xstart = Properties.Settings.Default.Roi24Xstart;
            m_roi_config_info[24].xend = Properties.Settings.Default.Roi24Xend;
            m_roi_config_info[24].ystart = Properties.Settings.Default.Roi24Ystart;
            m_roi_config_info[24].yend = Properties.Settings.Default.Roi24Yend;
            m_roi_config_info[24].color = "#FF3333FF";

            m_roi_config_info[25].size_type = (ImageSizeType)Properties.Settings.Default.Roi25SizeType;
            m_roi_config_info[25].xstart = Properties.Settings.Default.Roi25Xstart;
            m_roi_config_info[25].xend = Properties.Settings.Default.Roi25Xend;
            m_roi_config_info[25].ystart = Properties.Settings.Default.Roi25Ystart;
            m_roi_config_info[25].yend = Properties.Settings.Default.Roi25Yend;
            m_roi_config_info[25].color = "#FFCC99FF";

            m_roi_config_info[26].size_type = (ImageSizeType)Properties.Settings.Default.Roi26SizeType;
            m_roi_config_info[26].xstart = Properties.Settings.Default.Roi26Xstart;
            m_roi_config_info[26].xend = Properties.Settings.Default.Roi26Xend;
            m_roi_config_info[26].ystart = Properties.Settings.Default.Roi26Ystart;
            m_roi_config_info[26].yend = Properties.Settings.Default.Roi26Yend;
            m_roi_config_info[26].color = "#FF9933FF";

            m_roi_config_info[27].size_type = (ImageSizeType)Properties.Settings.Default.Roi27SizeType;
            m_roi_config_info[27].xstart = Properties.Settings.Default.Roi27Xstart;
            m_roi_config_info[27].xend = Properties.Settings.Default.Roi27Xend;
            m_roi_config_info[27].ystart = Properties.Settings.Default.Roi27Ystart;
            m_roi_config_info[27].yend = Properties.Settings.Default.Roi27Yend;
            m_roi_config_info[27].color = "#FF6600CC";

            m_roi_config_info[28].size_type = (ImageSizeType)Properties.Settings.Default.Roi28SizeType;
            m_roi_config_info[28].xstart = Properties.Settings.Default.Roi28Xstart;
            m_roi_config_info[28].xend = Properties.Settings.Default.Roi28Xend;
            m_roi_config_info[28].ystart = Properties.Settings.Default.Roi28Ystart;
            m_roi_config_info[28].yend = Properties.Settings.Default.Roi28Yend;
            m_roi_config_info[28].color = "#FF990099";

            m_roi_config_info[29].size_type = (ImageSizeType)Properties.Settings.Default.Roi29SizeType;
            m_roi_config_info[29].xstart = Properties.Settings.Default.Roi29Xstart;
            m_roi_config_info[29].xend = Properties.Settings.Default.Roi29Xend;
            m_roi_config_info[29].ystart = Properties.Settings.Default.Roi29Ystart;
            m_roi_config_info[29].yend = Properties.Settings.Default.Roi29Yend;
            m_roi_config_info[29].color = "#FFFF00FF";

            m_roi_config_info[30].size_type = (ImageSizeType)Properties.Settings.Default.Roi30SizeType;
            m_roi_config_info[30].xstart = Properties.Settings.Default.Roi30Xstart;
            m_roi_config_info[30].xend = Properties.Settings.Default.Roi30Xend;
            m_roi_config_info[30].ystart = Properties.Settings.Default.Roi30Ystart;
            m_roi_config_info[30].yend = Properties.Settings.Default.Roi30Yend;
            m_roi_config_info[30].color = "#FFFF66FF";

            m_roi_config_info[31].size_type = (ImageSizeType)Properties.Settings.Default.Roi31SizeType;
            m_roi_config_info[31].xstart = Properties.Settings.Default.Roi31Xstart;
            m_roi_config_info[31].xend = Properties.Settings.Default.Roi31Xend;
            m_roi_config_info[31].ystart = Properties.Settings.Default.Roi31Ystart;
            m_roi_config_info[31].yend = Properties.Settings.Default.Roi31Yend;
            // ROI 31 fills the last of the 32 slots. The largest num_rois in the sensor table is
            // also 32.
            m_roi_config_info[31].color = "#FFFF007F";

            #endregion

            #region Sensor Model

            // The saved model becomes the index into m_sensor_info for the rest of the
            // constructor. A saved value outside 0 to 9 makes the table lookups below throw
            // IndexOutOfRangeException.
            m_sensor_model = (PythonSensorType)Properties.Settings.Default.SensorModel;

            // Runs once both m_mux_mode and m_sensor_model are loaded, and before the per-mode
            // boxes are filled below.
            SetUpMuxGUI();

            // These five boxes show the chosen sensor's fixed geometry and FOT int clocks. For
            // entry 3 they read 1920, 1080, 16, 120 and 16.
            m_tb_sensor_pixels.Text = m_sensor_info[(int)m_sensor_model].width.ToString();
            m_tb_sensor_lines.Text = m_sensor_info[(int)m_sensor_model].height.ToString();
            m_tb_kernel_size.Text = m_sensor_info[(int)m_sensor_model].kernel_size.ToString();
            m_tb_kernels.Text = m_sensor_info[(int)m_sensor_model].kernels.ToString();
            m_tb_fot_int_clks.Text = m_sensor_info[(int)m_sensor_model].fot_int_clks.ToString();

            // The sensor's native mode is taken first. The rotation block below keeps it when it
            // is ZROT and replaces it with the saved setting otherwise.
            m_rot_mode = (RotMode)m_sensor_info[(int)m_sensor_model].native_rot_mode;

            // fix up kernels
            m_num_sensor_rois = m_sensor_info[(int)m_sensor_model].num_rois;

            // The count is kept in m_num_sensor_rois as well as shown in the box. For entry 7 both
            // are 0.
            m_tb_num_rois.Text = m_num_sensor_rois.ToString();

            // Dummy lines are 14 for entries 0 to 2 and 9, and 7 for entries 3 to 8.
            m_tb_dummy_lines.Text = m_sensor_info[(int)m_sensor_model].dummy_lines.ToString();

            m_tb_num_rois.Text = m_num_sensor_rois.ToString();

            // Setting the list's index to the model raises its selection-changed event when the
            // index actually changes, and that happens while m_skip_handler is still true.
            m_lb_sensor_model.SelectedIndex = (int)m_sensor_model;

            #endregion

            #region ROIs
            // These give canvas units per sensor pixel across and per line down. The int sensor
            // size is promoted to double, so nothing is truncated: a 400-unit-wide canvas with the
            // 1920-wide entry 3 gives a horizontal step of 0.2083.
            m_horz_draw_step = m_canvas_rois.Width / m_sensor_info[(int)m_sensor_model].width;
            m_vert_draw_step = m_canvas_rois.Height / m_sensor_info[(int)m_sensor_model].height;
            // The enabled-ROI set and the index of the ROI being configured are restored before
            // the four ROI calls that follow. Those calls run in a fixed order: the sensor's
            // num_rois is passed first, then the saved enabled set, then the configuration set-up,
            // then the drawing.
            m_rois_enabled = Properties.Settings.Default.RoiEnable;
            m_roi_being_configured = Properties.Settings.Default.RoiBeingConfigured;
            EnableROICheckBoxes(m_sensor_info[(int)m_sensor_model].num_rois);
            SetCheckForEnabledROIs(m_rois_enabled);
            SetupROIConfiguration(false); 
            DrawRoisEnabled();

            #region Dummy Lines

            // Dummy start is 5 for entries 0 to 2 and 9, and 1 for entries 3 to 8.
            m_tb_dummy_start.Text = m_sensor_info[(int)m_sensor_model].dummy_start_demo.ToString();

            #endregion

            #region Black Lines

            // Filled from the sensor table here. The same box is given the saved BlackLines value
            // further down, after the clock set-up.
            m_tb_black_lines.Text = m_sensor_info[(int)m_sensor_model].black_lines_demo.ToString();

            #endregion

            #region FOT

            // FOT clocks are 259 for entries 3 and 4, 80 for entries 5 to 8, and 181 or 182 for
            // the rest.
            m_tb_fot_clks.Text = m_sensor_info[(int)m_sensor_model].fot_clks_demo.ToString();

            #endregion

            #region REF LINES

            // Non-zero only for entry 9, which shows 20.
            m_tb_ref_lines.Text = m_sensor_info[(int)m_sensor_model].reference_lines_demo.ToString();

            #endregion

            #endregion


            #region Rotation
            // A native ZROT sensor forces ZROT. Both radio buttons are disabled with ZROT checked,
            // and the saved RotMode setting is not read at all.
            if (m_rot_mode == RotMode.ZROT)
            {
                // Setting IsChecked raises the buttons' Checked and Unchecked events, and these
                // fire while m_skip_handler is true.
                m_rb_nrot.IsChecked = false;
                m_rb_nrot.IsEnabled = false;
                m_rb_zrot.IsChecked = true;
                m_rb_zrot.IsEnabled = false;
            }
            else
            {
                // For a native NROT sensor both buttons stay usable, and the saved rotation
                // setting overrides the native mode.
                m_rb_nrot.IsEnabled = true;
                m_rb_zrot.IsEnabled = true;
                m_rot_mode = (RotMode)Properties.Settings.Default.RotMode;
                // Any saved value other than NROT checks the ZROT button. However, m_rot_mode
                // keeps the saved value as it is, so the xlag switch below fills its boxes only
                // when that value is NROT or ZROT.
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
            #endregion

            ////xlag
            switch (m_rot_mode)
            {
                case RotMode.NROT:
                    {
                        // In NROT the xlag box takes xlag_nrot, and the mux mode picks the other
                        // three boxes. For entry 0 in mux 1 they read 40 ROT clocks, FOT duration
                        // 3 and xsm delay 0.
                        m_tb_xlag.Text = m_sensor_info[(int)m_sensor_model].xlag_nrot.ToString();

                        // mux etc
                        switch (m_mux_mode)
                        {
                            case 0:
                                {
                                    // Mux 0 in NROT uses the demo ROT count with no family check,
                                    // unlike the ZROT branch.
                                    m_tb_rot_clks.Text = m_sensor_info[(int)m_sensor_model].rot_clks_mux0_demo.ToString();
                                    m_tb_fot_duration.Text = m_sensor_info[(int)m_sensor_model].fot_duration_mux0.ToString();
                                    m_tb_xsm_delay.Text = m_sensor_info[(int)m_sensor_model].xsm_delay_mux0_char.ToString();
                                    break;
                                }
                            case 1:
                                {
                                    m_tb_rot_clks.Text = m_sensor_info[(int)m_sensor_model].rot_clks_mux1.ToString();
                                    m_tb_fot_duration.Text = m_sensor_info[(int)m_sensor_model].fot_duration_mux1.ToString();
                                    m_tb_xsm_delay.Text = m_sensor_info[(int)m_sensor_model].xsm_delay_mux1_char.ToString();
                                    break;
                                }
                            case 2:
                                {
                                    // For entry 0 in mux 2, all three boxes read -1.
                                    m_tb_rot_clks.Text = m_sensor_info[(int)m_sensor_model].rot_clks_mux2.ToString();
                                    m_tb_fot_duration.Text = m_sensor_info[(int)m_sensor_model].fot_duration_mux2.ToString();
                                    m_tb_xsm_delay.Text = m_sensor_info[(int)m_sensor_model].xsm_delay_mux2_char.ToString();
                                    break;
                                }
                            case 3:
                                {
                                    m_tb_rot_clks.Text = m_sensor_info[(int)m_sensor_model].rot_clks_mux3.ToString();
                                    m_tb_fot_duration.Text = m_sensor_info[(int)m_sensor_model].fot_duration_mux3.ToString();
                                    m_tb_xsm_delay.Text = m_sensor_info[(int)m_sensor_model].xsm_delay_mux3_char.ToString();
                                    break;
                                }
                        }

                        break;
                    }
                case RotMode.ZROT:
                    {
                        // In ZROT the xlag box takes xlag_zrot, which is 1 for entries 0 to 8 and
                        // 0 for entry 9.
                        m_tb_xlag.Text = m_sensor_info[(int)m_sensor_model].xlag_zrot.ToString();

                        // mux etc
                        switch (m_mux_mode)
                        {
                            case 0:
                                {
                                    // The 1300 family in ZROT has its own mux 0 ROT clocks, as OnRotMode loads them.
                                    m_tb_rot_clks.Text = (DetermineSensorFamily(m_sensor_model) == SensorFamilyType.P1300_FAMILY ?
                                        m_sensor_info[(int)m_sensor_model].rot_clks_mux0_zrot : m_sensor_info[(int)m_sensor_model].rot_clks_mux0_demo).ToString();
                                    // In mux 0 the FOT duration and xsm delay come from the same
                                    // fields in both rotation modes; only the choice of ROT clocks
                                    // differs.
                                    m_tb_fot_duration.Text = m_sensor_info[(int)m_sensor_model].fot_duration_mux0.ToString();
                                    m_tb_xsm_delay.Text = m_sensor_info[(int)m_sensor_model].xsm_delay_mux0_char.ToString();
                                    break;
                                }
                            case 1:
                                {
                                    m_tb_rot_clks.Text = m_sensor_info[(int)m_sensor_model].rot_clks_mux1.ToString();
                                    m_tb_fot_duration.Text = m_sensor_info[(int)m_sensor_model].fot_duration_mux1.ToString();
                                    m_tb_xsm_delay.Text = m_sensor_info[(int)m_sensor_model].xsm_delay_mux1_char.ToString();
                                    break;
                                }
                            case 2:
                                {
                                    // For entry 3 in mux 2 these read 27, 2 and 28.
                                    m_tb_rot_clks.Text = m_sensor_info[(int)m_sensor_model].rot_clks_mux2.ToString();
                                    m_tb_fot_duration.Text = m_sensor_info[(int)m_sensor_model].fot_duration_mux2.ToString();
                                    m_tb_xsm_delay.Text = m_sensor_info[(int)m_sensor_model].xsm_delay_mux2_char.ToString();
                                    break;
                                }
                            case 3:
                                {
                                    m_tb_rot_clks.Text = m_sensor_info[(int)m_sensor_model].rot_clks_mux3.ToString();
                                    m_tb_fot_duration.Text = m_sensor_info[(int)m_sensor_model].fot_duration_mux3.ToString();
                                    m_tb_xsm_delay.Text = m_sensor_info[(int)m_sensor_model].xsm_delay_mux3_char.ToString();
                                    break;
                                }
                        }

                        break;
                    }
            }


            #region MST Clock

            // The check box mirrors the saved flag and is set while m_skip_handler is still true.
            m_use_eval_kit_clk = Properties.Settings.Default.UseEvalKitClk;

            m_cb_use_eval_kit_clk.IsChecked = m_use_eval_kit_clk;

            // With the flag true the clk_mhz_ss2 rate is used, for example 71.362 for entry 0;
            // otherwise clk_mhz is used, for example 72.
            if (m_use_eval_kit_clk == true)
            {
                m_master_clk_freq_mhz = m_sensor_info[(int)m_sensor_model].clk_mhz_ss2;
            }
            else
            {
                m_master_clk_freq_mhz = m_sensor_info[(int)m_sensor_model].clk_mhz;
            }


            // Shown with three decimals, so 72 reads 72.000 and 69.93 reads 69.930.
            m_tb_master_clk_freq.Text = m_master_clk_freq_mhz.ToString("F3");

            // MST timing word

            m_master_clk_period_ns = ((1 / (m_master_clk_freq_mhz * 1e6)) * 1e9);
            // The period is 1 / (MHz × 1e6) seconds scaled to nanoseconds, which is 1000 / MHz. So
            // 72 MHz gives 13.888…, shown as 13.889, and 69.93 MHz gives 14.300. Every table entry
            // has a non-zero rate, so this division always has a non-zero divisor here.
            m_tb_master_timing_period.Text = m_master_clk_period_ns.ToString("F3");

            #endregion

            #region Black Lines
            // Replaces the table's black_lines_demo that was put in the same box earlier, so the
            // saved value is what the box holds when start-up ends.
            m_black_lines = Properties.Settings.Default.BlackLines;
            m_tb_black_lines.Text = m_black_lines.ToString();
            #endregion

            #region Timer Settings
            #region Mult Timer

            // Field and box get the same saved value, so the two agree before the first
            // calculation.
            m_mult_timer_setting = Properties.Settings.Default.MultTimer;
            m_tb_mult_timer_setting.Text = m_mult_timer_setting.ToString();
            #endregion

            #region Exposure Setting

            m_exposure_setting = Properties.Settings.Default.ExposureSetting;
            m_tb_exposure_setting.Text = m_exposure_setting.ToString();

            // The slider shows the same saved exposure. A WPF slider coerces Value into its
            // Minimum to Maximum range, so its position can differ from the box when the saved
            // value lies outside that range. The assignment can also raise ValueChanged while
            // m_skip_handler is true.
            m_sldr_exposure.Value = m_exposure_setting;

            // Mult timer period and exposure time, from the clock loaded above.
            ShowTimerPeriods();

            #endregion

            #region FrLength

            // Frame length is the last saved setting restored, and it takes nothing from the
            // sensor table.
            m_fr_length_setting = Properties.Settings.Default.FrLength;
            m_tb_fr_length.Text = m_fr_length_setting.ToString();

            #endregion
            #endregion

            // Cleared only after every box, check box, radio button, list and slider holds its
            // start-up value, so the guarded period ends just before the first calculation.
            m_skip_handler = false;

            // Fixed banner text, with the version number and a CRLF line break before the editing
            // hint.
            m_tb_program_info.Text = "PYTHON Frame Rate calculator Version: " + m_version_number.ToString() + "\r\n" +
            "Items with blue boxes can be edited" ;

            // Runs with m_skip_handler already false, after every field and control set above.
            Calculate();
        }
    }
}
