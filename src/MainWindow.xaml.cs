using System;
using System.Windows;
using System.Windows.Controls;
using System.Numerics;

namespace PYTHONFrameRateCalculator
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>

    public partial class MainWindow : Window
    {
        public enum PythonSensorType
        {
            PYTHON25 = 0,
            PYTHON300 = 1,
            PYTHON500 = 2,
            PYTHON1300 = 3,
            PYTHON2000 = 4,
            PYTHON5000 = 5,
            PYTHON16000 = 6,
            /// <summary>
            /// Takes the value 7, one past PYTHON16000, so it counts the sensor models as long as
            /// the entries above stay contiguous from zero. Add new models above it.
            /// </summary>
            NUM_FRAME_RATE_MODELS,
            /// <summary>
            /// Set to -1 so it is never mistaken for a model index or for the count.
            /// </summary>
            PYTHON_UNKNOWN = -1
        };
        private PythonSensorType m_sensor_model;
        private double m_master_clk_freq_mhz;
        private double m_master_clk_period_ns;
        private bool m_use_demo_kit_clk;
        public enum RotMode
        {
            NROT_MODE = 0,
            ZROT_MODE,
            /// <summary>
            /// Counts the rotation modes. It stays correct only while real modes are numbered from
            /// zero.
            /// </summary>
            NUM_ROT_MODES,
            INVALID_ROT_MODE = -1
        }
        private RotMode m_rot_mode;
        private int m_num_sensor_rois;
        private UInt32 m_rois_enabled;
        private int m_roi_being_configured;
        private double m_horz_draw_step;
        private double m_vert_draw_step;
        private int m_mux_mode;
        private int m_black_lines;

        private int m_mult_timer_setting;
        private double m_mult_timer_period_ns;
        private int m_exposure_setting;
        private double m_exposure_time_us;
        private bool m_skip_handler;
        private int m_fr_length_setting;
        public bool m_debug_window_show;
        public DebugDisplay m_debug_window;
    }
}
