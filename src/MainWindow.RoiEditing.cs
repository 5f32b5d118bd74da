/*
 * Lets the user edit the region of interest selected by m_roi_being_configured, which is stored in
 * m_roi_config_info with horizontal coordinates in kernels (groups of kernel_size pixels) and
 * vertical coordinates in lines. Choosing a common size computes a centred window. Each coordinate
 * field's handler validates its value and then either resizes a custom region or slides a preset
 * one, keeping its size. The plus and minus buttons only rewrite the field text and leave
 * validation to those handlers. Every accepted change updates the stored record and then calls
 * DrawRoisEnabled and Calculate, in that order. m_skip_handler mutes the handlers while code
 * writes the fields, and SetupROIConfiguration loads a stored region back into the fields.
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
        /// Turns the chosen list entry into a width and height in pixels, checks them against the
        /// sensor size, and works out kernel and line coordinates. It writes those to the fields
        /// and to the stored record. A preset is centred on the sensor; a custom entry keeps the
        /// region's stored coordinates. A size that does not fit shows a red message and changes
        /// nothing.
        /// </summary>
        private void OnListROISizeChanged(object sender, SelectionChangedEventArgs e)
        {
            // Set while code fills the fields or the list, so a selection change made by code does
            // not recompute or overwrite the region.
            if (m_skip_handler) return;

            int index;
            ImageSizeType new_roi_size_type;

            // These fields must hold integers, because Int32.Parse throws on anything else. The
            // sensor size is read from the fields, not from m_sensor_info.
            int sensor_width = Int32.Parse(m_tb_sensor_pixels.Text);
            int sensor_height = Int32.Parse(m_tb_sensor_lines.Text);
            int kernel_size = Int32.Parse(m_tb_kernel_size.Text);

            var bc = new BrushConverter();

            int new_width = 0;
            int new_height = 0;
            index = m_lb_common_sizes.SelectedIndex;
            // The list position is cast straight to ImageSizeType, so the list entries must be in
            // the same order as the enum values.
            new_roi_size_type = (ImageSizeType)index;

            switch (new_roi_size_type)
            {
                case ImageSizeType.SIZE_VGA:
                    new_width = 640;
                    new_height = 480;
                    break;
                case ImageSizeType.SIZE_SVGA:
                    new_width = 800;
                    new_height = 600;
                    break;
                case ImageSizeType.SIZE_SVGA_P480:
                    new_width = 808;
                    new_height = 608;
                    break;
                case ImageSizeType.SIZE_720P:
                    new_width = 1280;
                    new_height = 720;
                    break;
                case ImageSizeType.SIZE_SXGA:
                    new_width = 1280;
                    new_height = 1024;
                    break;
                case ImageSizeType.SIZE_1080P:
                    new_width = 1920;
                    new_height = 1080;
                    break;
                case ImageSizeType.SIZE_QSXGA:
                    new_width = 2592;
                    new_height = 2048;
                    break;
                case ImageSizeType.SIZE_UHD:
                    new_width = 3840;
                    new_height = 2160;
                    break;
                case ImageSizeType.SIZE_4K:
                    new_width = 4096;
                    new_height = 2304;
                    break;
                case ImageSizeType.SIZE_10K:
                    new_width = 3840;
                    new_height = 2896;
                    break;
                case ImageSizeType.SIZE_12K:
                    new_width = 4096;
                    new_height = 3072;
                    break;
                case ImageSizeType.SIZE_16K:
                    new_width = 4096;
                    new_height = 4096;
                    break;
                case ImageSizeType.SIZE_25K:
                    new_width = 5120;
                    new_height = 5120;
                    break;
                case ImageSizeType.SIZE_CUSTOM:
                    // The custom width is the stored kernel span times the kernel size. For
                    // example, xstart 10, xend 19 and kernel 8 give (19 - 10 + 1) * 8 = 80 pixels.
                    // The height is the line span, counting both ends.
                    new_width = (((m_roi_config_info[m_roi_being_configured].xend - m_roi_config_info[m_roi_being_configured].xstart) + 1) * kernel_size);
                    new_height = (m_roi_config_info[m_roi_being_configured].yend - m_roi_config_info[m_roi_being_configured].ystart) + 1;
                    break;
            }

            // If either dimension is larger than the sensor, the method returns early. The fields
            // and the stored record keep their old values, and only the message box changes.
            if ((new_width > sensor_width) || (new_height > sensor_height))
            {
                m_tb_program_info.Background = Brushes.Red;
                m_tb_program_info.Text = "Chosen image size is too big for Array area.\nChoose smaller image size";
                return;
            }
            else
            {
                // m_info_normal_color is a colour string; BrushConverter turns it into the normal
                // message background, and the message text is cleared.
                m_tb_program_info.Background = (Brush)bc.ConvertFrom(m_info_normal_color);
                m_tb_program_info.Text = "";
            }

            int xstart, xend, ystart, yend;

            if (new_roi_size_type == ImageSizeType.SIZE_CUSTOM)
            {
                // Custom coordinates are the region's stored ones, which the size check above used
                // and which only accepted edits change. Only presets are recalculated and centred
                // below.
                xstart = m_roi_config_info[m_roi_being_configured].xstart;
                xend = m_roi_config_info[m_roi_being_configured].xend;
                ystart = m_roi_config_info[m_roi_being_configured].ystart;
                yend = m_roi_config_info[m_roi_being_configured].yend;
            }
            else
            {
                // For these four sensor models, the SVGA and QSXGA presets get 32 extra pixels
                // before centring. The size check above ran before this, so it compared the width
                // without the extra pixels.
                if ((m_sensor_model == PythonSensorType.SENSOR_PYTHON_10K) ||
                    (m_sensor_model == PythonSensorType.SENSOR_PYTHON_12K) ||
                    (m_sensor_model == PythonSensorType.SENSOR_PYTHON_16K) ||
                    (m_sensor_model == PythonSensorType.SENSOR_PYTHON_25K))
                {
                    if ((new_roi_size_type == ImageSizeType.SIZE_SVGA) ||
                        (new_roi_size_type == ImageSizeType.SIZE_QSXGA))
                        new_width = new_width + 32;
                }

                // Centring uses integer division, first in pixels and then in kernels. With a 2592
                // x 2048 sensor, kernel 8 and 1080P: xstart = (2592 - 1920) / 2 / 8 = 42, xend =
                // 42 + 240 - 1 = 281, ystart = (2048 - 1080) / 2 = 484 and yend = 484 + 1080 - 1 =
                // 1563.
                xstart = (sensor_width - new_width) / 2 / kernel_size;
                // A width that is not a whole number of kernels is rounded down. For example, 808
                // pixels with kernel 16 gives 50 kernels, so the ROI pixels field shows 800, not
                // 808.
                xend = xstart + new_width / kernel_size - 1;
                ystart = (sensor_height - new_height) / 2;
                yend = ystart + new_height - 1;
            }

            // Raised so that these writes do not run the coordinate field handlers part-way
            // through. Those handlers would see old and new values mixed and could reject or shift
            // the region.
            m_skip_handler = true;
            m_tb_xstart_kernel.Text = xstart.ToString();
            // The pixel fields follow from the kernel values. Start pixel = xstart * kernel and
            // end pixel = (xend + 1) * kernel - 1. With the 1080P example, that is 336 and 2255,
            // which is 1920 pixels inclusive.
            m_tb_xstart_pixel.Text = ((xstart) * kernel_size).ToString();
            m_tb_xend_kernel.Text = xend.ToString();
            m_tb_xend_pixel.Text = ((xend + 1) * kernel_size - 1).ToString();
            m_tb_ystart.Text = ystart.ToString();
            m_tb_yend.Text = yend.ToString();
            m_tb_roi_pixels.Text = ((xend - xstart + 1) * kernel_size).ToString();
            m_tb_roi_lines.Text = (yend - ystart + 1).ToString();
            m_skip_handler = false;

            // size_type is stored with the coordinates because the field handlers check it: a
            // custom region changes size when one edge moves, while a preset slides and keeps its
            // size.
            m_roi_config_info[m_roi_being_configured].size_type = new_roi_size_type;
            m_roi_config_info[m_roi_being_configured].xstart = xstart;
            m_roi_config_info[m_roi_being_configured].xend = xend;
            m_roi_config_info[m_roi_being_configured].ystart = ystart;
            m_roi_config_info[m_roi_being_configured].yend = yend;

            // Every handler that accepts a change ends with this same pair: the stored record is
            // written first, then it is drawn, then it is calculated.
            DrawRoisEnabled();
            Calculate();
        }

        /// <summary>
        /// Runs when the xstart kernel field changes. The value must be at least 0, at most the
        /// sensor's last kernel index, and no greater than xend. For a custom region, only the
        /// start moves and the width changes. For a preset, xend moves too so the width stays the
        /// same.
        /// </summary>
        private void OnXstartChange(object sender, TextChangedEventArgs e)
        {
            if (m_skip_handler) return;

            string val;
            int xend;
            int start;

            var bc = new BrushConverter();

            // The kernel size converts between kernel and pixel fields. A non-integer value in its
            // field throws here.
            int kernel_size = Int32.Parse(m_tb_kernel_size.Text);

            val = m_tb_xstart_kernel.Text;
            // An empty or non-numeric entry, for example while the user is part-way through
            // typing, is ignored quietly. No colours or stored values change.
            if ((val == "") || (Int32.TryParse(val, out start) == false))
                return;

            // A negative start is rejected before the sensor's own kernel limit is checked.
            if (start < 0)
            {
                m_tb_xstart_kernel.Background = Brushes.Red;
                m_tb_program_info.Background = Brushes.Red;
                m_tb_program_info.Text = "Value must be: (0 <= xs)";
                return;
            }
            else
            {
                // The field goes back to its region's colour; red is used only for a failed check.
                m_tb_xstart_kernel.Background = (Brush)bc.ConvertFrom(m_roi_config_info[m_roi_being_configured].color);
                m_tb_program_info.Background = (Brush)bc.ConvertFrom(m_info_normal_color);
                m_tb_program_info.Text = "";
            }

            // The xend field is read and checked here as well, because the order test and the
            // preset shift below depend on it. A non-numeric xend stops the handler without a
            // message.
            if (Int32.TryParse(m_tb_xend_kernel.Text, out xend) == false) return;
            if (xend < 0)
            {
                m_tb_xend_kernel.Background = Brushes.Red;
                m_tb_program_info.Background = Brushes.Red;
                m_tb_program_info.Text = "Value must be: (0 <= xe)";
                return;
            }
            else
            {
                m_tb_xend_kernel.Background = (Brush)bc.ConvertFrom(m_roi_config_info[m_roi_being_configured].color);
                m_tb_program_info.Background = (Brush)bc.ConvertFrom(m_info_normal_color);
                m_tb_program_info.Text = "";
            }

            // Kernel indexes run from 0 to kernels - 1. For example, a sensor with 324 kernels
            // accepts 0 through 323.
            int max_width = m_sensor_info[(int)m_sensor_model].kernels - 1;
            if (start > max_width)
            {
                m_tb_xstart_kernel.Background = Brushes.Red;
                m_tb_program_info.Background = Brushes.Red;
                m_tb_program_info.Text = "Value exceeds max kernel value.";
                return;
            }
            else
            {
                m_tb_xstart_kernel.Background = (Brush)bc.ConvertFrom(m_roi_config_info[m_roi_being_configured].color);
                m_tb_program_info.Background = (Brush)bc.ConvertFrom(m_info_normal_color);
                m_tb_program_info.Text = "";
            }

            // Make sure Xstart is less than or equal to Xend
            if (start > xend)
            {
                m_tb_xstart_kernel.Background = Brushes.Red;
                m_tb_program_info.Background = Brushes.Red;
                m_tb_program_info.Text = "XStart cannot be greater than XEnd";
                return;
            }
            else
            {
                m_tb_xstart_kernel.Background = (Brush)bc.ConvertFrom(m_roi_config_info[m_roi_being_configured].color);
                m_tb_program_info.Background = (Brush)bc.ConvertFrom(m_info_normal_color);
                m_tb_program_info.Text = "";
            }

            int roi_width, roi_real_width;

            // Custom region: the new start changes the width. xend, its field and its stored value
            // stay the same, and only the start pixel and width fields are updated.
            if (m_roi_config_info[m_roi_being_configured].size_type == ImageSizeType.SIZE_CUSTOM)
            {
                roi_width = ((xend) - start + 1) * kernel_size;
                m_tb_xstart_pixel.Text = (start * kernel_size).ToString();
                m_tb_roi_pixels.Text = roi_width.ToString();
                m_roi_config_info[m_roi_being_configured].xstart = start;

                DrawRoisEnabled();
                Calculate();
            }
            else
            {
                // Preset: the fixed width in kernels comes from the ROI pixels field divided by
                // the kernel size. For example, 1920 / 8 = 240 kernels.
                roi_real_width = Int32.Parse(m_tb_roi_pixels.Text) / kernel_size;
                // The slid window must still end inside the sensor. For example, with start 300, a
                // width of 240 and a last index of 323, the end would be 539, so the value is
                // rejected.
                if ((start + roi_real_width - 1) > max_width)
                {
                    m_tb_xstart_kernel.Background = Brushes.Red;
                    m_tb_program_info.Background = Brushes.Red;
                    m_tb_program_info.Text = "Invalid Xstart. Value moves ROI outside image area";
                    return;
                }
                else
                {
                    m_tb_xstart_kernel.Background = (Brush)bc.ConvertFrom(m_roi_config_info[m_roi_being_configured].color);
                    m_tb_program_info.Background = (Brush)bc.ConvertFrom(m_info_normal_color);
                    m_tb_program_info.Text = "";
                }

                m_tb_xstart_pixel.Text = (start * kernel_size).ToString();
                // xend follows the start so the width stays the same. m_skip_handler is not raised
                // for the writes below, so any handler on the xend field runs for the new value.
                xend = start + roi_real_width - 1;
                m_tb_xend_kernel.Text = (xend).ToString();
                m_tb_xend_pixel.Text = (((xend + 1) * kernel_size) - 1).ToString();
                m_roi_config_info[m_roi_being_configured].xstart = start;
                m_roi_config_info[m_roi_being_configured].xend = xend;

                DrawRoisEnabled();
                Calculate();
            }
        }

        /// <summary>
        /// Mirror of OnXstartChange for the xend kernel field. It checks the same limits, with xend
        /// at least xstart. A custom region resizes from its right edge; a preset slides, with
        /// xstart recomputed to keep the width.
        /// </summary>
        private void OnXendChange(object sender, TextChangedEventArgs e)
        {
            if (m_skip_handler) return;

            string val;
            int xstart;
            int end;

            var bc = new BrushConverter();

            int kernel_size = Int32.Parse(m_tb_kernel_size.Text);

            // validate kernel entry is a number
            val = m_tb_xend_kernel.Text;
            // An empty or non-numeric entry is ignored without changing any colours, so the user
            // can finish typing.
            if ((val == "") || (Int32.TryParse(val, out end) == false))
                return;

            if (end < 0)
            {
                m_tb_xend_kernel.Background = Brushes.Red;
                m_tb_program_info.Background = Brushes.Red;
                m_tb_program_info.Text = "Value must be: (0 <= xe)";
                return;
            }
            else
            {
                m_tb_xend_kernel.Background = (Brush)bc.ConvertFrom(m_roi_config_info[m_roi_being_configured].color);
                m_tb_program_info.Background = (Brush)bc.ConvertFrom(m_info_normal_color);
                m_tb_program_info.Text = "";
            }

            // The xstart field is also read and checked, because the order test and the preset
            // shift depend on it.
            if (Int32.TryParse(m_tb_xstart_kernel.Text, out xstart) == false) return;
            if (xstart < 0)
            {
                m_tb_xstart_kernel.Background = Brushes.Red;
                m_tb_program_info.Background = Brushes.Red;
                m_tb_program_info.Text = "Value must be: (0 <= xs)";
                return;
            }
            else
            {
                m_tb_xstart_kernel.Background = (Brush)bc.ConvertFrom(m_roi_config_info[m_roi_being_configured].color);
                m_tb_program_info.Background = (Brush)bc.ConvertFrom(m_info_normal_color);
                m_tb_program_info.Text = "";
            }

            int max_width = m_sensor_info[(int)m_sensor_model].kernels - 1;
            if (end > max_width)
            {
                m_tb_xend_kernel.Background = Brushes.Red;
                m_tb_program_info.Background = Brushes.Red;
                m_tb_program_info.Text = "Value exceeds max kernel value";
                return;
            }
            else
            {
                m_tb_xstart_kernel.Background = (Brush)bc.ConvertFrom(m_roi_config_info[m_roi_being_configured].color);
                m_tb_program_info.Background = (Brush)bc.ConvertFrom(m_info_normal_color);
                m_tb_program_info.Text = "";
            }

            if (xstart > end)
            {
                m_tb_xend_kernel.Background = Brushes.Red;
                m_tb_program_info.Background = Brushes.Red;
                m_tb_program_info.Text = "XEnd cannot be less than XStart";
                return;
            }
            else
            {
                m_tb_xend_kernel.Background = (Brush)bc.ConvertFrom(m_roi_config_info[m_roi_being_configured].color);
                m_tb_program_info.Background = (Brush)bc.ConvertFrom(m_info_normal_color);
                m_tb_program_info.Text = "";
            }

            int roi_width, roi_real_width;

            // Custom region: only the end moves. The end pixel and width fields are refreshed, and
            // xstart stays as stored.
            if (m_roi_config_info[m_roi_being_configured].size_type == ImageSizeType.SIZE_CUSTOM)
            {
                roi_width = (end - xstart + 1) * kernel_size;
                m_tb_xend_pixel.Text = (((end + 1) * kernel_size) - 1).ToString();
                m_tb_roi_pixels.Text = roi_width.ToString();
                m_roi_config_info[m_roi_being_configured].xend = end;

                DrawRoisEnabled();
                Calculate();
            }
            else
            {
                // Preset width in kernels is taken from the ROI pixels field, as in
                // OnXstartChange.
                roi_real_width = Int32.Parse(m_tb_roi_pixels.Text) / kernel_size;
                // Sliding must not push the start below kernel 0. For example, with end 100 and a
                // width of 240, the start would be 100 - 240 + 1 = -139, so the value is rejected.
                if ((end - roi_real_width + 1) < 0)
                {
                    m_tb_xend_kernel.Background = Brushes.Red;
                    m_tb_program_info.Background = Brushes.Red;
                    m_tb_program_info.Text = "Invalid Xend. Value moves ROI outside image area";
                    return;
                }
                else
                {
                    m_tb_xend_kernel.Background = (Brush)bc.ConvertFrom(m_roi_config_info[m_roi_being_configured].color);
                    m_tb_program_info.Background = (Brush)bc.ConvertFrom(m_info_normal_color);
                    m_tb_program_info.Text = "";
                }

                m_tb_xend_pixel.Text = (((end + 1) * kernel_size) - 1).ToString();
                // The start is recomputed from the new end so the preset keeps its width. Both
                // edges are then stored.
                xstart = end - roi_real_width + 1;
                m_tb_xstart_kernel.Text = xstart.ToString();
                m_tb_xstart_pixel.Text = (xstart * kernel_size).ToString();
                m_roi_config_info[m_roi_being_configured].xstart = xstart;
                m_roi_config_info[m_roi_being_configured].xend = end;

                DrawRoisEnabled();
                Calculate();
            }

        }

        /// <summary>
        /// Runs when the ystart line field changes. The value must be from 0 to the sensor's last
        /// line and no greater than yend. A custom region changes height; a preset moves yend to
        /// keep its line count.
        /// </summary>
        private void OnYstartChange(object sender, TextChangedEventArgs e)
        {
            if (m_skip_handler) return;

            string val;
            int yend;
            int y_real_height, ystart;

            var bc = new BrushConverter();

            val = m_tb_ystart.Text;
            // Empty or non-numeric text is ignored, as in the x handlers.
            if ((val == "") || (Int32.TryParse(val, out ystart) == false))
                return;

            // A negative ystart returns here, before the yend field is read.
            if (ystart < 0)
            {
                m_tb_ystart.Background = Brushes.Red;
                m_tb_program_info.Background = Brushes.Red;
                m_tb_program_info.Text = "Value must be: (0 <= ys)";
                return;
            }
            if (Int32.TryParse(m_tb_yend.Text, out yend) == false) return;
            // The last valid line comes from the sensor lines field, not from m_sensor_info. For
            // example, 2048 lines allows 0 through 2047.
            int max_height = Int32.Parse(m_tb_sensor_lines.Text) - 1;
            if (ystart > max_height)
            {
                m_tb_ystart.Background = Brushes.Red;
                m_tb_program_info.Background = Brushes.Red;
                m_tb_program_info.Text = "Value exceeds max line value";
                return;
            }
            else
            {
                m_tb_ystart.Background = (Brush)bc.ConvertFrom(m_roi_config_info[m_roi_being_configured].color);
                m_tb_program_info.Background = (Brush)bc.ConvertFrom(m_info_normal_color);
                m_tb_program_info.Text = "";
            }

            if (ystart > yend)
            {
                m_tb_ystart.Background = Brushes.Red;
                m_tb_program_info.Background = Brushes.Red;
                m_tb_program_info.Text = "YStart cannot be greater than Yend";
                return;
            }
            else
            {
                m_tb_ystart.Background = (Brush)bc.ConvertFrom(m_roi_config_info[m_roi_being_configured].color);
                m_tb_program_info.Background = (Brush)bc.ConvertFrom(m_info_normal_color);
                m_tb_program_info.Text = "";
            }

            // Custom region: the height follows the new start, and yend is left as stored.
            if (m_roi_config_info[m_roi_being_configured].size_type == ImageSizeType.SIZE_CUSTOM)
            {
                y_real_height = yend - ystart + 1;
                m_tb_roi_lines.Text = y_real_height.ToString();
                m_roi_config_info[m_roi_being_configured].ystart = ystart;

                DrawRoisEnabled();
                Calculate();
            }
            else
            {
                // Preset: the height is taken from the ROI lines field, and the end moves with the
                // start.
                y_real_height = Int32.Parse(m_tb_roi_lines.Text);
                yend = ystart + y_real_height - 1;
                // For example, ystart 1000 with 1080 lines gives yend 2079. On a 2048-line sensor
                // that is past 2047, so the value is rejected.
                if (yend > max_height)
                {
                    m_tb_ystart.Background = Brushes.Red;
                    m_tb_program_info.Background = Brushes.Red;
                    m_tb_program_info.Text = "YStart value pushes ye outside image array";
                    return;
                }
                else
                {
                    m_tb_ystart.Background = (Brush)bc.ConvertFrom(m_roi_config_info[m_roi_being_configured].color);
                    m_tb_program_info.Background = (Brush)bc.ConvertFrom(m_info_normal_color);
                    m_tb_program_info.Text = "";
                }
                // m_skip_handler is not raised here, so any handler on the yend field runs for
                // this new value.
                m_tb_yend.Text = yend.ToString();
                m_roi_config_info[m_roi_being_configured].ystart = ystart;
                m_roi_config_info[m_roi_being_configured].yend = yend;

                DrawRoisEnabled();
                Calculate();
            }
        }

        /// <summary>
        /// Mirror of OnYstartChange for the yend line field. A custom region resizes from its
        /// bottom edge; a preset slides, with ystart recomputed to keep the same number of lines.
        /// </summary>
        private void OnYendChange(object sender, TextChangedEventArgs e)
        {

            if (m_skip_handler) return;

            string val;
            int yend;
            int y_real_height, y_start;

            var bc = new BrushConverter();

            val = m_tb_yend.Text;
            // Empty or non-numeric text is ignored, so a half-typed value does not trigger any
            // checks.
            if ((val == "") || (Int32.TryParse(val, out yend) == false))
                return;

            if (yend < 0)
            {
                m_tb_yend.Background = Brushes.Red;
                m_tb_program_info.Background = Brushes.Red;
                m_tb_program_info.Text = "Value must be: (0 <= ye)";
                return;
            }
            // The ystart field is read for the order test. If it is not numeric, the handler stops
            // without a message.
            if (Int32.TryParse(m_tb_ystart.Text, out y_start) == false) return;
            int max_height = Int32.Parse(m_tb_sensor_lines.Text) - 1;
            if (yend > max_height)
            {
                m_tb_yend.Background = Brushes.Red;
                m_tb_program_info.Background = Brushes.Red;
                m_tb_program_info.Text = "Value exceeds max line value";
                return;
            }
            else
            {
                m_tb_yend.Background = (Brush)bc.ConvertFrom(m_roi_config_info[m_roi_being_configured].color);
                m_tb_program_info.Background = (Brush)bc.ConvertFrom(m_info_normal_color);
                m_tb_program_info.Text = "";
            }

            if (y_start > yend)
            {
                m_tb_yend.Background = Brushes.Red;
                m_tb_program_info.Background = Brushes.Red;
                m_tb_program_info.Text = "YEnd cannot be less than YStart";
                return;
            }
            else
            {
                m_tb_yend.Background = (Brush)bc.ConvertFrom(m_roi_config_info[m_roi_being_configured].color);
                m_tb_program_info.Background = (Brush)bc.ConvertFrom(m_info_normal_color);
                m_tb_program_info.Text = "";
            }

            // Custom region: only yend changes, and the ROI lines field shows the new height.
            if (m_roi_config_info[m_roi_being_configured].size_type == ImageSizeType.SIZE_CUSTOM)
            {
                y_real_height = yend - y_start + 1;
                m_tb_roi_lines.Text = y_real_height.ToString();
                m_roi_config_info[m_roi_being_configured].yend = yend;

                DrawRoisEnabled();
                Calculate();
            }
            else
            {
                y_real_height = Int32.Parse(m_tb_roi_lines.Text);
                // For example, yend 500 with a 1080-line preset would need ystart -579, so the
                // value is rejected.
                y_start = yend - y_real_height + 1;
                if (y_start < 0)
                {
                    m_tb_yend.Background = Brushes.Red;
                    m_tb_program_info.Background = Brushes.Red;
                    m_tb_program_info.Text = "YEnd value pushes ROI outside image array";
                    return;
                }
                else
                {
                    m_tb_yend.Background = (Brush)bc.ConvertFrom(m_roi_config_info[m_roi_being_configured].color);
                    m_tb_program_info.Background = (Brush)bc.ConvertFrom(m_info_normal_color);
                    m_tb_program_info.Text = "";
                }
                // The start field is updated to keep the preset's height, then both edges are
                // stored.
                m_tb_ystart.Text = y_start.ToString();
                m_roi_config_info[m_roi_being_configured].ystart = y_start;
                m_roi_config_info[m_roi_being_configured].yend = yend;

                DrawRoisEnabled();
                Calculate();
            }
        }

        /// <summary>
        /// Only raises the xstart field's number by one, capped at the sensor's last kernel.
        /// Checking, storing and redrawing happen in the field's change handler, if one is
        /// attached.
        /// </summary>
        private void OnXstartPlus(object sender, RoutedEventArgs e)
        {
            int val;
            if (Int32.TryParse(m_tb_xstart_kernel.Text, out val) == false) return;
            val++;
            if (val > m_sensor_info[(int)m_sensor_model].kernels - 1)
                val = m_sensor_info[(int)m_sensor_model].kernels - 1;
            m_tb_xstart_kernel.Text = val.ToString();
        }

        /// <summary>
        /// Lowers xstart by one, stopping at 0. Pressing it at 0 writes "0" again.
        /// </summary>
        private void OnXstartMinus(object sender, RoutedEventArgs e)
        {
            int val;
            if (Int32.TryParse(m_tb_xstart_kernel.Text, out val) == false) return;
            val--;
            if (val < 0) val = 0;
            m_tb_xstart_kernel.Text = val.ToString();
        }

        /// <summary>
        /// Raises xend by one, capped at kernels - 1 from m_sensor_info. The field handler makes
        /// the other checks, such as the preset window staying inside the sensor.
        /// </summary>
        private void OnXendPlus(object sender, RoutedEventArgs e)
        {
            int val;
            if (Int32.TryParse(m_tb_xend_kernel.Text, out val) == false) return;
            val++;
            if (val > m_sensor_info[(int)m_sensor_model].kernels - 1)
                val = m_sensor_info[(int)m_sensor_model].kernels - 1;
            m_tb_xend_kernel.Text = val.ToString();
        }

        /// <summary>
        /// Lowers xend by one, stopping at 0. The field handler still rejects a value below xstart.
        /// </summary>
        private void OnXendMinus(object sender, RoutedEventArgs e)
        {
            int val;
            if (Int32.TryParse(m_tb_xend_kernel.Text, out val) == false) return;
            val--;
            if (val < 0) val = 0;
            m_tb_xend_kernel.Text = val.ToString();
        }

        /// <summary>
        /// The cap here comes from the height in m_sensor_info, while OnYstartChange checks against
        /// the sensor lines field.
        /// </summary>
        private void OnYstartPlus(object sender, RoutedEventArgs e)
        {
            int val;
            if (Int32.TryParse(m_tb_ystart.Text, out val) == false) return;
            val++;
            if (val > m_sensor_info[(int)m_sensor_model].height - 1)
                val = m_sensor_info[(int)m_sensor_model].height - 1;
            m_tb_ystart.Text = val.ToString();
        }

        /// <summary>
        /// Lowers ystart by one, stopping at 0. Only the field text changes here.
        /// </summary>
        private void OnYstartMinus(object sender, RoutedEventArgs e)
        {
            int val;
            if (Int32.TryParse(m_tb_ystart.Text, out val) == false) return;
            val--;
            if (val < 0) val = 0;
            m_tb_ystart.Text = val.ToString();
        }

        /// <summary>
        /// Raises yend by one, capped at the last line in m_sensor_info. The field handler checks
        /// that a preset still fits.
        /// </summary>
        private void OnYendPlus(object sender, RoutedEventArgs e)
        {
            int val;
            if (Int32.TryParse(m_tb_yend.Text, out val) == false) return;
            val++;
            if (val > m_sensor_info[(int)m_sensor_model].height - 1)
                val = m_sensor_info[(int)m_sensor_model].height - 1;
            m_tb_yend.Text = val.ToString();
        }

        /// <summary>
        /// Lowers yend by one, stopping at 0. The field handler rejects a value below ystart.
        /// </summary>
        private void OnYendMinus(object sender, RoutedEventArgs e)
        {
            int val;
            if (Int32.TryParse(m_tb_yend.Text, out val) == false) return;
            val--;
            if (val < 0) val = 0;
            m_tb_yend.Text = val.ToString();
        }

        /// <summary>
        /// Loads the stored region m_roi_being_configured into the coordinate fields and the size
        /// list, and resets the field colours to that region's colour. from_radio_handler is true
        /// when a radio button triggers the call, and then m_skip_handler is held for the loading.
        /// When it is false, the radio button for that region is checked afterwards.
        /// </summary>
        private void SetupROIConfiguration(bool from_radio_handler)
        {
            var bc = new BrushConverter();
            ushort kernel_size;

            // Parsed as ushort, so a kernel size that is negative or above 65535 throws here.
            kernel_size = ushort.Parse(m_tb_kernel_size.Text);
            // Resetting the backgrounds to the region's colour clears any red left over from a
            // rejected entry.
            m_tb_xstart_kernel.Background = (Brush)bc.ConvertFrom(m_roi_config_info[m_roi_being_configured].color);
            m_tb_xend_kernel.Background = (Brush)bc.ConvertFrom(m_roi_config_info[m_roi_being_configured].color);
            m_tb_ystart.Background = (Brush)bc.ConvertFrom(m_roi_config_info[m_roi_being_configured].color);
            m_tb_yend.Background = (Brush)bc.ConvertFrom(m_roi_config_info[m_roi_being_configured].color);

            // When called from the configuration radio buttons, the flag keeps the field handlers
            // and the selection list's handler from running while the stored region is loaded:
            // they could see an invalid state in the middle of an update, and the list's handler
            // would recentre a moved preset.
            if (from_radio_handler == true)
                m_skip_handler = true;

            // Load up the correct fields
            m_tb_xstart_kernel.Text = m_roi_config_info[m_roi_being_configured].xstart.ToString();
            // The pixel and size fields are calculated from the stored kernel and line values with
            // the same formulas as OnListROISizeChanged. For example, xstart 42, xend 281 and
            // kernel 8 give 336, 2255 and 1920.
            m_tb_xstart_pixel.Text = (m_roi_config_info[m_roi_being_configured].xstart * kernel_size).ToString();
            m_tb_xend_kernel.Text = m_roi_config_info[m_roi_being_configured].xend.ToString();
            m_tb_xend_pixel.Text = (((m_roi_config_info[m_roi_being_configured].xend + 1) * kernel_size) - 1).ToString();
            m_tb_ystart.Text = m_roi_config_info[m_roi_being_configured].ystart.ToString();
            m_tb_yend.Text = m_roi_config_info[m_roi_being_configured].yend.ToString();
            m_tb_roi_pixels.Text = (((m_roi_config_info[m_roi_being_configured].xend - m_roi_config_info[m_roi_being_configured].xstart) + 1) * kernel_size).ToString();
            m_tb_roi_lines.Text = (m_roi_config_info[m_roi_being_configured].yend - m_roi_config_info[m_roi_being_configured].ystart + 1).ToString();

            // Switch sizes from list
            m_lb_common_sizes.SelectedIndex = (int)m_roi_config_info[m_roi_being_configured].size_type;

            // Cleared only after the list selection has been set, so the selection change made
            // above is skipped as well.
            if (from_radio_handler == true)
                m_skip_handler = false;

            // Called from somewhere other than the radio buttons: checking the matching button
            // keeps the buttons in step with the region that was loaded.
            if (from_radio_handler == false)
            {
                // Update tab buttons
                switch (m_roi_being_configured)
                {
                    case 0:
                        m_rb_roi0.IsChecked = true;
                        break;
                    case 1:
                        m_rb_roi1.IsChecked = true;
                        break;
                    case 2:
                        m_rb_roi2.IsChecked = true;
                        break;
                    case 3:
                        m_rb_roi3.IsChecked = true;
                        break;
                    case 4:
                        m_rb_roi4.IsChecked = true;
                        break;
                    case 5:
                        m_rb_roi5.IsChecked = true;
                        break;
                    case 6:
                        m_rb_roi6.IsChecked = true;
                        break;
                    case 7:
                        m_rb_roi7.IsChecked = true;
                        break;
                    case 8:
                        m_rb_roi8.IsChecked = true;
                        break;
                    case 9:
                        m_rb_roi9.IsChecked = true;
                        break;
                    case 10:
                        m_rb_roi10.IsChecked = true;
                        break;
                    case 11:
                        m_rb_roi11.IsChecked = true;
                        break;
                    case 12:
                        m_rb_roi12.IsChecked = true;
                        break;
                    case 13:
                        m_rb_roi13.IsChecked = true;
                        break;
                    case 14:
                        m_rb_roi14.IsChecked = true;
                        break;
                    case 15:
                        m_rb_roi15.IsChecked = true;
                        break;
                    case 16:
                        m_rb_roi16.IsChecked = true;
                        break;
                    case 17:
                        m_rb_roi17.IsChecked = true;
                        break;
                    case 18:
                        m_rb_roi18.IsChecked = true;
                        break;
                    case 19:
                        m_rb_roi19.IsChecked = true;
                        break;
                    case 20:
                        m_rb_roi20.IsChecked = true;
                        break;
                    case 21:
                        m_rb_roi21.IsChecked = true;
                        break;
                    case 22:
                        m_rb_roi22.IsChecked = true;
                        break;
                    case 23:
                        m_rb_roi23.IsChecked = true;
                        break;
                    case 24:
                        m_rb_roi24.IsChecked = true;
                        break;
                    case 25:
                        m_rb_roi25.IsChecked = true;
                        break;
                    case 26:
                        m_rb_roi26.IsChecked = true;
                        break;
                    case 27:
                        m_rb_roi27.IsChecked = true;
                        break;
                    case 28:
                        m_rb_roi28.IsChecked = true;
                        break;
                    case 29:
                        m_rb_roi29.IsChecked = true;
                        break;
                    case 30:
                        m_rb_roi30.IsChecked = true;
                        break;
                    // Index 31, and any index not listed above, checks the last button.
                    default:
                        m_rb_roi31.IsChecked = true;
                        break;
                }
            }
        }
    }
}
