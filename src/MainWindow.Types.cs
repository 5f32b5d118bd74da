/*
 * Declares the enums and structs nested in MainWindow: rotation modes, sensor families and models,
 * preset image sizes, fixed width and height constants, and records for image sizes, regions of
 * interest, sensor timing parameters and aggregate windows. The file holds only data shapes and no
 * logic, so any rule linking these types lives in the code that fills and reads them.
 * System.Numerics is imported for the BigInteger array in AggregateWindowType.
 */
using System.Numerics;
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
        /// SensorInfoType.native_rot_mode is a plain int, not a RotMode, so compare it against
        /// these values with a cast.
        /// </summary>
        public enum RotMode
        {
            NROT = 0,                   // native rotation
            ZROT = 1                    // zoom rotation
        }

        public enum SensorFamilyType
        {
            P1300_FAMILY = 0,           // 1M, 2M, 5M
            P5000_FAMILY = 1,           // 5M, 10M
            PXK_FAMILY = 2,             // 16M, 25M
            P480_FAMILY = 3,            // 480 x 608
        }

        /// <summary>
        /// Values 0 to 12 name fixed resolutions, and SIZE_CUSTOM marks a size taken from ROI
        /// bounds. ImageSizes only holds dimensions from VGA to 4K, so sizes from 10K to 25K match
        /// the PYTHON_* entries in SensorSizes instead; for example, SIZE_16K is 4096 x 4096, like
        /// PYTHON_16K.
        /// </summary>
        public enum ImageSizeType
        {
            SIZE_VGA = 0,               // 640 x 480
            SIZE_SVGA = 1,              //  800 x 600
            SIZE_SVGA_P480 = 2,         //  808 x 608
            SIZE_720P = 3,              // 1280 x 720
            SIZE_SXGA = 4,              // 1280 x 1024
            SIZE_1080P = 5,             // 1920 x 1080
            SIZE_QSXGA = 6,             // 2592 x 2048
            SIZE_UHD = 7,               // 3840 x 2160
            SIZE_4K = 8,                // 4096 x 2304
            SIZE_10K = 9,               // 3840 x 2896 
            SIZE_12K = 10,              // 4096 x 3072
            SIZE_16K = 11,              // 4096 x 4096
            SIZE_25K = 12,              // 5120 x 5120
            SIZE_CUSTOM = 13,           // For any ROI type
        }

        /// <summary>
        /// The order differs from SensorFamilyType: the 480 sensor is last here (9) but is 3 among
        /// the families.
        /// </summary>
        public enum PythonSensorType
        {
            SENSOR_PYTHON_0300 = 0,
            SENSOR_PYTHON_0500 = 1,
            SENSOR_PYTHON_1300 = 2,
            SENSOR_PYTHON_2000 = 3,
            SENSOR_PYTHON_5000 = 4,
            SENSOR_PYTHON_10K = 5,
            SENSOR_PYTHON_12K = 6,
            SENSOR_PYTHON_16K = 7,
            SENSOR_PYTHON_25K = 8,
            SENSOR_PYTHON_480 = 9,
        }

        /// <summary>
        /// Pairs a size preset with its width in pixels and height in lines.
        /// </summary>
        public struct ImageSizeInfoType
        {
            public ImageSizeType size_type;
            public int pixels;                   // width
            public int lines;                    // height
        }

        /// <summary>
        /// Bounds a region with start and end coordinates on each axis, plus a color string and a
        /// size preset.
        /// </summary>
        public struct ROIInfoType
        {
            public string color;
            public ImageSizeType size_type;
            public int xstart;
            public int xend;
            public int ystart;
            public int yend;
        }

        /// <summary>
        /// Several members share a value (PYTHON_12K_WIDTH and PYTHON_16K_WIDTH are both 4096). C#
        /// allows this, but converting such a value back to a name may return either one, so use
        /// these members only as ints.
        /// </summary>
        public enum SensorSizes
        {
            PYTHON_0300_WIDTH = 640,
            PYTHON_0300_HEIGHT = 480,

            PYTHON_0480_WIDTH = 808,
            PYTHON_0480_HEIGHT = 608,

            PYTHON_0500_WIDTH = 800,
            PYTHON_0500_HEIGHT = 600,

            PYTHON_1300_WIDTH = 1280,
            PYTHON_1300_HEIGHT = 1024,

            PYTHON_2000_WIDTH = 1920,
            PYTHON_2000_HEIGHT = 1080,

            PYTHON_5000_WIDTH = 2592,
            PYTHON_5000_HEIGHT = 2048,

            PYTHON_10K_WIDTH = 3840,
            PYTHON_10K_HEIGHT = 2896,

            PYTHON_12K_WIDTH = 4096,
            PYTHON_12K_HEIGHT = 3072,

            PYTHON_16K_WIDTH = 4096,
            PYTHON_16K_HEIGHT = 4096,

            PYTHON_25K_WIDTH = 5120,
            PYTHON_25K_HEIGHT = 5120,
        }

        /// <summary>
        /// SIZE_720P_WIDTH and SIZE_SXGA_WIDTH are both 1280, so the same name lookup caveat as in
        /// SensorSizes applies.
        /// </summary>
        public enum ImageSizes
        {
            SIZE_VGA_WIDTH = 640,
            SIZE_VGA_HEIGHT = 480,

            SIZE_SVGA_WIDTH = 800,
            SIZE_SVGA_HEIGHT = 600,

            SIZE_SVGA_P480_WIDTH = 808,
            SIZE_SVGA_P480_HEIGHT = 608,

            SIZE_720P_WIDTH = 1280,
            SIZE_720P_HEIGHT = 720,

            SIZE_SXGA_WIDTH = 1280,
            SIZE_SXGA_HEIGHT = 1024,

            SIZE_1080P_WIDTH = 1920,
            SIZE_1080P_HEIGHT = 1080,

            SIZE_QSXGA_WIDTH = 2592,
            SIZE_QSXGA_HEIGHT = 2048,

            SIZE_UHD_WIDTH = 3840,
            SIZE_UHD_HEIGHT = 2160,

            SIZE_4K_WIDTH = 4096,
            SIZE_4K_HEIGHT = 2304,
        }

        /// <summary>
        /// This is a value type, so assigning it or passing it by value copies every field, and
        /// changes to the copy do not reach the original. The _mux0 to _mux3 fields form parallel
        /// sets of four.
        /// </summary>
        public struct SensorInfoType
        {
            public int width;
            public int height;
            public int num_rois;
            public int kernel_size;
            public int kernels;

            public int native_rot_mode;

            public double clk_mhz;
            public double clk_mhz_ss2;

            public int xsm_delay_mux0_char;
            public int xsm_delay_mux1_char;
            public int xsm_delay_mux2_char;
            public int xsm_delay_mux3_char;

            public int fot_clks_demo;
            public int fot_int_clks;
            public int fot_duration_mux0;
            public int fot_duration_mux1;
            public int fot_duration_mux2;
            public int fot_duration_mux3;

            public int overhead_xstart;
            public int overhead_xend;

            public int reference_lines_demo;
            public int black_lines_demo;
            public int black_line_pixels;

            public int dummy_lines;
            public int dummy_start_demo;

            public int xlag_nrot;
            public int xlag_zrot;

            public int rot_clks_mux0_demo;
            public int rot_clks_mux0_zrot;
            public int rot_clks_mux1;
            public int rot_clks_mux2;
            public int rot_clks_mux3;

            public int lvds_banks;
        }

        /// <summary>
        /// Copying this struct copies only the reference to window, so the copies share one array.
        /// Nothing ties num_lines to window.Length.
        /// </summary>
        public struct AggregateWindowType
        {
            public int num_lines;
            public System.Numerics.BigInteger[] window;
        }
    }
}
