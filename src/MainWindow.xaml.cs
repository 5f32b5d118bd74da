/*
 * Declares the state shared by the rest of this partial WPF window class, covering sensor, clock,
 * region, drawing, timing and exposure settings and a debug display.
 */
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
        private PythonSensorType m_sensor_model;
        private double m_master_clk_freq_mhz;
        private double m_master_clk_period_ns;
        private bool m_use_eval_kit_clk;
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
        /// <summary>
        /// Unlike the private fields above, this flag and the debug display reference are public,
        /// so code outside this class can read and set them.
        /// </summary>
        public bool m_debug_window_show;
        public DebugDisplay m_debug_window;
    }
}
