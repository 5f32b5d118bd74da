/*
 * Lays the 32 region rectangles and their labels out on the preview canvas from the user's inputs:
 * the pixel, line and kernel text boxes, the 32 enable check boxes and the start and end values
 * held in m_roi_config_info. DrawRoisEnabled reads those inputs and checks each enabled region
 * against the sensor limits. It then converts the region's kernel-unit columns and its lines into
 * canvas units through m_horz_draw_step and m_vert_draw_step. All regions share one status box,
 * m_tb_program_info, whose text and background are overwritten region by region, so what it shows
 * reflects the last enabled region reached. The method keeps no state of its own between calls;
 * what persists is the size and Canvas position stored on each shape, which later calls overwrite
 * or leave alone.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Numerics;
using System.Linq;

namespace PYTHONFrameRateCalculator
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : System.Windows.Window
    {
        /// <summary>
        /// Sizes and places the rectangle and centred label of each of the 32 regions on the
        /// preview canvas, in order 0 to 31. A region whose box is unchecked is collapsed to zero
        /// size. The first enabled region that fails the bounds test turns the info box red and
        /// ends the method, so every region after it keeps the size and position it had before this
        /// call.
        /// </summary>
        private void DrawRoisEnabled()
        {
            // Turns m_info_normal_color back into a brush each time an enabled region passes the
            // bounds test.
            BrushConverter brushConverter = new BrushConverter();

            // size_x and size_y are computed once per call and used by the end tests of all 32
            // regions, while the width and height tests and the kernel factor re-read the text
            // boxes inside each region's block.
            double size_x, size_y;
            // Last valid column index in kernel units, not pixels, since columns are counted in
            // groups of the kernel size. With 1024 pixels and a kernel of 8 this is 1024 / 8 - 1 =
            // 127. double.Parse throws FormatException on empty or non-numeric text and follows
            // the current culture's decimal separator. A kernel of 0 gives infinity, or NaN when
            // pixels are also 0, rather than an exception, and either way every end_x comparison
            // below is false.
            size_x = (double.Parse(m_tb_sensor_pixels.Text) / double.Parse(m_tb_kernel_size.Text)) - 1.0;
            // Last valid line index. Lines are not grouped by the kernel, so 1024 lines give 1023.
            size_y = (double.Parse(m_tb_sensor_lines.Text)) - 1;

            // IsChecked is a nullable bool, so this cast throws InvalidOperationException if the
            // box is in its indeterminate state. A region's entry in m_roi_config_info is read
            // only when its box is checked.
            if ((bool)m_cb_roi_enb_0.IsChecked)
            {
                // These locals exist only inside this block, so each region's block below declares
                // the same six names again without clashing.
                double sizex, sizey, start_x, end_x, start_y, end_y;

                // Coordinates come from entry 0. The x values are in kernel units and the y values
                // in lines, matching size_x and size_y above. m_roi_config_info must hold an entry
                // for the index of every checked region.
                end_x = m_roi_config_info[0].xend;
                // Whatever numeric type the entries hold, assigning them to double makes all of
                // the arithmetic below floating point, so no step here truncates through integer
                // division.
                start_x = m_roi_config_info[0].xstart;
                // start_y feeds only the height and the top edge and takes no part in the end
                // tests, so a start below 0 can be caught only by the height check.
                start_y = m_roi_config_info[0].ystart;
                end_y = m_roi_config_info[0].yend;

                // Width in sensor pixels. Both ends are inclusive, hence the +1. For example,
                // xstart 0 and xend 127 with a kernel of 8 give 128 * 8 = 1024 pixels.
                sizex = ((end_x - start_x + 1) * double.Parse(m_tb_kernel_size.Text));
                // Height in lines, with both ends inclusive. For example, ystart 0 and yend 1023
                // give 1024.
                sizey = (end_y - start_y) + 1;

                // A region fails if its last column or line lies past the sensor's last index, or
                // if its width in pixels or height in lines exceeds the sensor. The pixel and line
                // limits are parsed again from the text boxes here, so the same parse rules apply.
                if ((end_x > size_x) || (end_y > size_y) ||
                     (sizex > double.Parse(m_tb_sensor_pixels.Text)) || (sizey > double.Parse(m_tb_sensor_lines.Text)))
                {
                    // The red background marks the failure. This method resets it only when an
                    // enabled region passes.
                    m_tb_program_info.Background = System.Windows.Media.Brushes.Red;
                    // Region 0 is checked first, so its message replaces the info text instead of
                    // appending to it.
                    m_tb_program_info.Text = "Issue with ROI0, ROI not within sensor array size.\n" +
                        "Choose smaller image from common sizes listbox";

                    // Collapses region 0's rectangle so that no box from an earlier draw stays on
                    // the preview. Its label keeps its last size and position.
                    m_rect_roi0.Width = 0;
                    // Setting Height to 0 as well as Width means nothing of the old box stays
                    // visible, whatever size it had.
                    m_rect_roi0.Height = 0;
                    // Leaves the method, so regions 1 to 31 are not visited and their shapes stay
                    // as last drawn.
                    return;
                }
                else
                m_tb_program_info.Background = (Brush)brushConverter.ConvertFrom(m_info_normal_color);
                // This line runs whenever the region passes, because the else above guards only
                // the background line. Clearing here wipes any text left in the info box from
                // before this call.
                m_tb_program_info.Text = "";

                // The draw steps scale sensor pixels and lines to canvas units. sizex already
                // includes the kernel factor.
                m_rect_roi0.Width = sizex * m_horz_draw_step;
                // For example, a region of 1024 lines drawn with a vertical step of 0.5 becomes
                // 512 units tall.
                m_rect_roi0.Height = sizey * m_vert_draw_step;

                // left and top first hold the rectangle's corner and are then reused for the
                // label, so the rectangle's Canvas.SetLeft and Canvas.SetTop must run before these
                // locals are overwritten.
                double left, top;
                // The left edge converts the start column from kernel units to pixels before
                // scaling. For example, xstart 16, a kernel of 8 and a horizontal step of 0.5
                // place the box at 16 * 8 * 0.5 = 64.
                left = start_x * double.Parse(m_tb_kernel_size.Text) * m_horz_draw_step;
                // Lines need no kernel factor, so ystart 100 with a vertical step of 0.5 gives a
                // top of 50.
                top = start_y * m_vert_draw_step;

                // Canvas.SetLeft and Canvas.SetTop only position the rectangle when its parent is
                // a Canvas.
                Canvas.SetLeft(m_rect_roi0, left);
                Canvas.SetTop(m_rect_roi0, top);

                // The label gets a fixed 30 by 20 size before centring, because the centring below
                // reads these values. This also brings back a label that was collapsed to 0 while
                // its region was disabled.
                m_lbl_roi0.Width = 30D;
                m_lbl_roi0.Height = 20D;

                // Centres the label on the rectangle, reusing left and top, which so far held the
                // rectangle's corner. A box at left 64 with width 100 puts the label at 64 + 50 -
                // 15 = 99. A box narrower than 30 or shorter than 20 leaves the label sticking out
                // past its edges.
                left = left + (m_rect_roi0.Width / 2.0) - (m_lbl_roi0.Width / 2.0);
                // The vertical rule is the same: a box at top 50 that is 512 high puts the 20-high
                // label at 50 + 256 - 10 = 296.
                top = top + (m_rect_roi0.Height / 2.0) - (m_lbl_roi0.Height / 2.0);
                // The centring reads the Width and Height just written to m_rect_roi0 and
                // m_lbl_roi0, which is why both sizes are set before these two calls.
                Canvas.SetLeft(m_lbl_roi0, left);
                Canvas.SetTop(m_lbl_roi0, top);
            }
            else
            {
                // A disabled region is hidden by giving it zero size. It stays on the canvas and
                // keeps its last left and top.
                m_rect_roi0.Width = 0D;
                m_rect_roi0.Height = 0D;

                // The label is collapsed too, so it does not float over an empty spot. The next
                // time the region is enabled, its size is set back to 30 by 20.
                m_lbl_roi0.Width = 0D;
                m_lbl_roi0.Height = 0D;
            }

            // Region 1 repeats the steps of region 0, using entry 1 of m_roi_config_info and the
            // shapes m_rect_roi1 and m_lbl_roi1.
            if ((bool)m_cb_roi_enb_1.IsChecked)
            {
                // Region 1 is reached only when region 0 was unchecked or passed, and its outcome
                // then depends only on entry 1 and the shared limits.
                double sizex, sizey, start_x, end_x, start_y, end_y;

                end_x = m_roi_config_info[1].xend;
                start_x = m_roi_config_info[1].xstart;
                start_y = m_roi_config_info[1].ystart;
                end_y = m_roi_config_info[1].yend;

                // For example, with a kernel of 4, xstart 10 and xend 19 give (19 - 10 + 1) * 4 =
                // 40 pixels.
                sizex = ((end_x - start_x + 1) * double.Parse(m_tb_kernel_size.Text));
                sizey = (end_y - start_y) + 1;

                // The end tests use strict greater-than, so an end equal to the last index passes:
                // with 1024 pixels and a kernel of 8, xend 127 passes and xend 128 fails.
                if ((end_x > size_x) || (end_y > size_y) ||
                     (sizex > double.Parse(m_tb_sensor_pixels.Text)) || 
                     (sizey > double.Parse(m_tb_sensor_lines.Text)))
                {
                    m_tb_program_info.Background = System.Windows.Media.Brushes.Red;
                    // From region 1 on, the message is appended to the info text. If an earlier
                    // enabled region passed in this call, the text was just cleared and only this
                    // message shows. If no earlier region was enabled, the message follows
                    // whatever text was left from before.
                    m_tb_program_info.Text = m_tb_program_info.Text +
                        "Issue with ROI1, ROI not within sensor array size.\n" +
                        "Choose smaller image from common sizes listbox";

                    // The rectangle is not collapsed here, so it keeps its last drawn size, and
                    // regions 2 to 31 are skipped.
                    return;
                }
                else
                    m_tb_program_info.Background = (Brush)brushConverter.ConvertFrom(m_info_normal_color);
                // Each passing region clears the text again, so after a full pass with no failure
                // the info box is empty.
                m_tb_program_info.Text = "";

                // Continuing the example, a horizontal step of 0.25 makes the 40-pixel region 10
                // units wide.
                m_rect_roi1.Width = sizex * m_horz_draw_step;
                m_rect_roi1.Height = sizey * m_vert_draw_step;

                double left, top;
                // With xstart 10, a kernel of 4 and a step of 0.25, the box starts at 10 * 4 *
                // 0.25 = 10.
                left = start_x * double.Parse(m_tb_kernel_size.Text) * m_horz_draw_step;
                top = start_y * m_vert_draw_step;

                Canvas.SetLeft(m_rect_roi1, left);
                Canvas.SetTop(m_rect_roi1, top);

                m_lbl_roi1.Width = 30D;
                m_lbl_roi1.Height = 20D;

                // The label is wider than this 10-unit box, so its left is 10 + 5 - 15 = 0 and it
                // reaches 10 units past each side of the box.
                left = left + (m_rect_roi1.Width / 2.0) - (m_lbl_roi1.Width / 2.0);
                top = top + (m_rect_roi1.Height / 2.0) - (m_lbl_roi1.Height / 2.0);
                Canvas.SetLeft(m_lbl_roi1, left);
                Canvas.SetTop(m_lbl_roi1, top);
            }
            else
            {
                // A box collapsed here keeps its Canvas.Left and Canvas.Top, and the checked
                // branch always writes both again, so re-enabling the region needs no extra step.
                m_rect_roi1.Width = 0D;
                m_rect_roi1.Height = 0D;

                m_lbl_roi1.Width = 0D;
                m_lbl_roi1.Height = 0D;
            }

            // Region 2 uses the same steps and reads entry 2 of m_roi_config_info. A failure here
            // leaves regions 3 to 31 untouched and m_rect_roi2 at its last size.
            if ((bool)m_cb_roi_enb_2.IsChecked)
            {
                double sizex, sizey, start_x, end_x, start_y, end_y;

                // Each region is tested only against the sensor limits; entry 2 is never compared
                // with any other region's entry.
                end_x = m_roi_config_info[2].xend;
                start_x = m_roi_config_info[2].xstart;
                start_y = m_roi_config_info[2].ystart;
                end_y = m_roi_config_info[2].yend;

                sizex = ((end_x - start_x + 1) * double.Parse(m_tb_kernel_size.Text));
                sizey = (end_y - start_y) + 1;

                // For a failure on the line side: with 1024 lines size_y is 1023, so yend 1024
                // fails even when the x values fit.
                if ((end_x > size_x) || (end_y > size_y) ||
                     (sizex > double.Parse(m_tb_sensor_pixels.Text)) || 
                     (sizey > double.Parse(m_tb_sensor_lines.Text)))
                {
                    // This red replaces any normal background set by an earlier passing region in
                    // the same call, so the box ends red whenever the pass stops early.
                    m_tb_program_info.Background = System.Windows.Media.Brushes.Red;
                    m_tb_program_info.Text = m_tb_program_info.Text +
                        "Issue with ROI2, ROI not within sensor array size.\n" +
                        "Choose smaller image from common sizes listbox";

                    // Leaving here keeps both m_rect_roi2 and m_lbl_roi2 at the size and Canvas
                    // position of their last successful draw.
                    return;
                }
                else
                    m_tb_program_info.Background = (Brush)brushConverter.ConvertFrom(m_info_normal_color);
                // The text box keeps its contents between calls, so this clear also removes a
                // failure message left by an earlier call.
                m_tb_program_info.Text = "";

                m_rect_roi2.Width = sizex * m_horz_draw_step;
                m_rect_roi2.Height = sizey * m_vert_draw_step;

                double left, top;
                left = start_x * double.Parse(m_tb_kernel_size.Text) * m_horz_draw_step;
                top = start_y * m_vert_draw_step;

                Canvas.SetLeft(m_rect_roi2, left);
                Canvas.SetTop(m_rect_roi2, top);

                m_lbl_roi2.Width = 30D;
                m_lbl_roi2.Height = 20D;

                // A box 40 wide at left 100 puts the label at 100 + 20 - 15 = 105.
                left = left + (m_rect_roi2.Width / 2.0) - (m_lbl_roi2.Width / 2.0);
                top = top + (m_rect_roi2.Height / 2.0) - (m_lbl_roi2.Height / 2.0);
                Canvas.SetLeft(m_lbl_roi2, left);
                Canvas.SetTop(m_lbl_roi2, top);
            }
            else
            {
                m_rect_roi2.Width = 0D;
                m_rect_roi2.Height = 0D;

                m_lbl_roi2.Width = 0D;
                m_lbl_roi2.Height = 0D;
            }

            // Region 3 uses the same steps and reads entry 3. A failure here leaves regions 4 to
            // 31 as last drawn.
            if ((bool)m_cb_roi_enb_3.IsChecked)
            {
                double sizex, sizey, start_x, end_x, start_y, end_y;

                end_x = m_roi_config_info[3].xend;
                start_x = m_roi_config_info[3].xstart;
                start_y = m_roi_config_info[3].ystart;
                end_y = m_roi_config_info[3].yend;

                // When the pixel count is not a multiple of the kernel, size_x has a fraction:
                // 1000 pixels and a kernel of 3 give 1000 / 3 - 1, about 332.33, so xend 332
                // passes and xend 333 fails.
                sizex = ((end_x - start_x + 1) * double.Parse(m_tb_kernel_size.Text));
                sizey = (end_y - start_y) + 1;

                // In that case the widest passing region has 333 columns of 3, which is 999
                // pixels, so the width test against 1000 does not trip.
                if ((end_x > size_x) || (end_y > size_y) ||
                     (sizex > double.Parse(m_tb_sensor_pixels.Text)) || 
                     (sizey > double.Parse(m_tb_sensor_lines.Text)))
                {
                    m_tb_program_info.Background = System.Windows.Media.Brushes.Red;
                    m_tb_program_info.Text = m_tb_program_info.Text +
                        "Issue with ROI3, ROI not within sensor array size.\n" +
                        "Choose smaller image from common sizes listbox";

                    // Regions 0 to 2 were already redrawn before this return, so the canvas shows
                    // new boxes for them and older ones from region 3 on.
                    return;
                }
                else
                    m_tb_program_info.Background = (Brush)brushConverter.ConvertFrom(m_info_normal_color);
                m_tb_program_info.Text = "";

                m_rect_roi3.Width = sizex * m_horz_draw_step;
                m_rect_roi3.Height = sizey * m_vert_draw_step;

                double left, top;
                // left depends only on xstart, and the far edge comes from the width, so xstart
                // 332 with a kernel of 3 and a step of 1 gives a box from 996 to 999.
                left = start_x * double.Parse(m_tb_kernel_size.Text) * m_horz_draw_step;
                top = start_y * m_vert_draw_step;

                Canvas.SetLeft(m_rect_roi3, left);
                Canvas.SetTop(m_rect_roi3, top);

                m_lbl_roi3.Width = 30D;
                m_lbl_roi3.Height = 20D;

                left = left + (m_rect_roi3.Width / 2.0) - (m_lbl_roi3.Width / 2.0);
                top = top + (m_rect_roi3.Height / 2.0) - (m_lbl_roi3.Height / 2.0);
                Canvas.SetLeft(m_lbl_roi3, left);
                Canvas.SetTop(m_lbl_roi3, top);
            }
            else
            {
                m_rect_roi3.Width = 0D;
                m_rect_roi3.Height = 0D;

                m_lbl_roi3.Width = 0D;
                m_lbl_roi3.Height = 0D;
            }

            // Region 4 uses the same steps and reads entry 4. A failure here leaves regions 5 to
            // 31 as last drawn.
            if ((bool)m_cb_roi_enb_4.IsChecked)
            {
                double sizex, sizey, start_x, end_x, start_y, end_y;

                end_x = m_roi_config_info[4].xend;
                start_x = m_roi_config_info[4].xstart;
                start_y = m_roi_config_info[4].ystart;
                end_y = m_roi_config_info[4].yend;

                // A start below 0 shows where the width test matters: xstart -1 and xend 127 with
                // a kernel of 8 give 129 * 8 = 1032 pixels.
                sizex = ((end_x - start_x + 1) * double.Parse(m_tb_kernel_size.Text));
                sizey = (end_y - start_y) + 1;

                // When xstart and ystart are 0 or more and the kernel is positive, passing both
                // end tests already keeps the width within the pixels and the height within the
                // lines, so the last two tests can trip only for a start below 0, as with the 1032
                // above, which exceeds 1024.
                if ((end_x > size_x) || (end_y > size_y) ||
                     (sizex > double.Parse(m_tb_sensor_pixels.Text)) || 
                     (sizey > double.Parse(m_tb_sensor_lines.Text)))
                {
                    m_tb_program_info.Background = System.Windows.Media.Brushes.Red;
                    m_tb_program_info.Text = m_tb_program_info.Text +
                        "Issue with ROI4, ROI not within sensor array size.\n" +
                        "Choose smaller image from common sizes listbox";

                    return;
                }
                else
                    m_tb_program_info.Background = (Brush)brushConverter.ConvertFrom(m_info_normal_color);
                m_tb_program_info.Text = "";

                m_rect_roi4.Width = sizex * m_horz_draw_step;
                m_rect_roi4.Height = sizey * m_vert_draw_step;

                double left, top;
                // The left edge uses the same kernel text as the width, so changing the kernel
                // moves and resizes every region together: xstart 16 sits at 128 pixels with a
                // kernel of 8 and at 256 with a kernel of 16.
                left = start_x * double.Parse(m_tb_kernel_size.Text) * m_horz_draw_step;
                top = start_y * m_vert_draw_step;

                Canvas.SetLeft(m_rect_roi4, left);
                Canvas.SetTop(m_rect_roi4, top);

                m_lbl_roi4.Width = 30D;
                m_lbl_roi4.Height = 20D;

                left = left + (m_rect_roi4.Width / 2.0) - (m_lbl_roi4.Width / 2.0);
                top = top + (m_rect_roi4.Height / 2.0) - (m_lbl_roi4.Height / 2.0);
                Canvas.SetLeft(m_lbl_roi4, left);
                Canvas.SetTop(m_lbl_roi4, top);
            }
            else
            {
                m_rect_roi4.Width = 0D;
                m_rect_roi4.Height = 0D;

                m_lbl_roi4.Width = 0D;
                m_lbl_roi4.Height = 0D;
            }

            // Region 5 uses the same steps and reads entry 5. A failure here leaves regions 6 to
            // 31 as last drawn.
            if ((bool)m_cb_roi_enb_5.IsChecked)
            {
                double sizex, sizey, start_x, end_x, start_y, end_y;

                end_x = m_roi_config_info[5].xend;
                start_x = m_roi_config_info[5].xstart;
                start_y = m_roi_config_info[5].ystart;
                end_y = m_roi_config_info[5].yend;

                sizex = ((end_x - start_x + 1) * double.Parse(m_tb_kernel_size.Text));
                // The line side works the same way: ystart -1 and yend 1023 give 1025 lines, more
                // than 1024, even though yend itself is within range.
                sizey = (end_y - start_y) + 1;

                if ((end_x > size_x) || (end_y > size_y) ||
                     (sizex > double.Parse(m_tb_sensor_pixels.Text)) || 
                     (sizey > double.Parse(m_tb_sensor_lines.Text)))
                {
                    m_tb_program_info.Background = System.Windows.Media.Brushes.Red;
                    m_tb_program_info.Text = m_tb_program_info.Text +
                        "Issue with ROI5, ROI not within sensor array size.\n" +
                        "Choose smaller image from common sizes listbox";

                    return;
                }
                else
                    m_tb_program_info.Background = (Brush)brushConverter.ConvertFrom(m_info_normal_color);
                m_tb_program_info.Text = "";

                m_rect_roi5.Width = sizex * m_horz_draw_step;
                // Height scales by the vertical step alone, so 512 lines at a step of 0.25 give
                // 128 units.
                m_rect_roi5.Height = sizey * m_vert_draw_step;

                double left, top;
                left = start_x * double.Parse(m_tb_kernel_size.Text) * m_horz_draw_step;
                top = start_y * m_vert_draw_step;

                Canvas.SetLeft(m_rect_roi5, left);
                Canvas.SetTop(m_rect_roi5, top);

                m_lbl_roi5.Width = 30D;
                m_lbl_roi5.Height = 20D;

                // For a box narrower than the label, a width of 20 puts the label's left edge 5
                // units left of the box, since 20 / 2 - 30 / 2 = -5.
                left = left + (m_rect_roi5.Width / 2.0) - (m_lbl_roi5.Width / 2.0);
                // A box exactly 20 high gives a top offset of 10 - 10 = 0, so the label's top
                // lines up with the box's top.
                top = top + (m_rect_roi5.Height / 2.0) - (m_lbl_roi5.Height / 2.0);
                Canvas.SetLeft(m_lbl_roi5, left);
                Canvas.SetTop(m_lbl_roi5, top);
            }
            else
            {
                m_rect_roi5.Width = 0D;
                m_rect_roi5.Height = 0D;

                m_lbl_roi5.Width = 0D;
                m_lbl_roi5.Height = 0D;
            }

            // Region 6 uses the same steps and reads entry 6. A failure here leaves regions 7 to
            // 31 as last drawn.
            if ((bool)m_cb_roi_enb_6.IsChecked)
            {
                double sizex, sizey, start_x, end_x, start_y, end_y;

                end_x = m_roi_config_info[6].xend;
                start_x = m_roi_config_info[6].xstart;
                start_y = m_roi_config_info[6].ystart;
                end_y = m_roi_config_info[6].yend;

                // This method never writes to m_tb_kernel_size, so every parse of it within one
                // call gives the same kernel that was used for size_x.
                sizex = ((end_x - start_x + 1) * double.Parse(m_tb_kernel_size.Text));
                sizey = (end_y - start_y) + 1;

                if ((end_x > size_x) || (end_y > size_y) ||
                     (sizex > double.Parse(m_tb_sensor_pixels.Text)) || 
                     (sizey > double.Parse(m_tb_sensor_lines.Text)))
                {
                    // Brushes.Red is assigned directly, whereas the normal background is rebuilt
                    // from m_info_normal_color by brushConverter each time a region passes.
                    m_tb_program_info.Background = System.Windows.Media.Brushes.Red;
                    m_tb_program_info.Text = m_tb_program_info.Text +
                        "Issue with ROI6, ROI not within sensor array size.\n" +
                        "Choose smaller image from common sizes listbox";

                    return;
                }
                else
                    m_tb_program_info.Background = (Brush)brushConverter.ConvertFrom(m_info_normal_color);
                m_tb_program_info.Text = "";

                m_rect_roi6.Width = sizex * m_horz_draw_step;
                m_rect_roi6.Height = sizey * m_vert_draw_step;

                double left, top;
                // For example, xstart 64, a kernel of 2 and a step of 0.25 give 64 * 2 * 0.25 =
                // 32.
                left = start_x * double.Parse(m_tb_kernel_size.Text) * m_horz_draw_step;
                top = start_y * m_vert_draw_step;

                Canvas.SetLeft(m_rect_roi6, left);
                Canvas.SetTop(m_rect_roi6, top);

                // The label size is written on every successful draw even when it is already 30 by
                // 20, and this write is what undoes the zero size from the unchecked branch.
                m_lbl_roi6.Width = 30D;
                m_lbl_roi6.Height = 20D;

                left = left + (m_rect_roi6.Width / 2.0) - (m_lbl_roi6.Width / 2.0);
                top = top + (m_rect_roi6.Height / 2.0) - (m_lbl_roi6.Height / 2.0);
                Canvas.SetLeft(m_lbl_roi6, left);
                Canvas.SetTop(m_lbl_roi6, top);
            }
            else
            {
                m_rect_roi6.Width = 0D;
                m_rect_roi6.Height = 0D;

                m_lbl_roi6.Width = 0D;
                m_lbl_roi6.Height = 0D;
            }

            // Region 7 uses the same steps and reads entry 7. A failure here leaves regions 8 to
            // 31 as last drawn.
            if ((bool)m_cb_roi_enb_7.IsChecked)
            {
                double sizex, sizey, start_x, end_x, start_y, end_y;

                end_x = m_roi_config_info[7].xend;
                start_x = m_roi_config_info[7].xstart;
                start_y = m_roi_config_info[7].ystart;
                end_y = m_roi_config_info[7].yend;

                // A single column, with xstart equal to xend, still spans one kernel: (0 + 1) * 8
                // = 8 pixels with a kernel of 8.
                sizex = ((end_x - start_x + 1) * double.Parse(m_tb_kernel_size.Text));
                // Likewise, ystart equal to yend gives a height of 1 line.
                sizey = (end_y - start_y) + 1;

                if ((end_x > size_x) || (end_y > size_y) ||
                     (sizex > double.Parse(m_tb_sensor_pixels.Text)) || (sizey > double.Parse(m_tb_sensor_lines.Text)))
                {
                    m_tb_program_info.Background = System.Windows.Media.Brushes.Red;
                    m_tb_program_info.Text = m_tb_program_info.Text +
                        "Issue with ROI7, ROI not within sensor array size.\n" +
                        "Choose smaller image from common sizes listbox";

                    return;
                }
                else
                    m_tb_program_info.Background = (Brush)brushConverter.ConvertFrom(m_info_normal_color);
                // After this clear the info box stays empty unless a later enabled region fails
                // and appends its message.
                m_tb_program_info.Text = "";

                // With a horizontal step of 0.5, the one-kernel region is 4 units wide.
                m_rect_roi7.Width = sizex * m_horz_draw_step;
                m_rect_roi7.Height = sizey * m_vert_draw_step;

                double left, top;
                left = start_x * double.Parse(m_tb_kernel_size.Text) * m_horz_draw_step;
                top = start_y * m_vert_draw_step;

                Canvas.SetLeft(m_rect_roi7, left);
                Canvas.SetTop(m_rect_roi7, top);

                m_lbl_roi7.Width = 30D;
                m_lbl_roi7.Height = 20D;

                // For that 4-unit box the label's left is left + 2 - 15, which is 13 units before
                // the box.
                left = left + (m_rect_roi7.Width / 2.0) - (m_lbl_roi7.Width / 2.0);
                top = top + (m_rect_roi7.Height / 2.0) - (m_lbl_roi7.Height / 2.0);
                Canvas.SetLeft(m_lbl_roi7, left);
                Canvas.SetTop(m_lbl_roi7, top);
            }
            else
            {
                m_rect_roi7.Width = 0D;
                m_rect_roi7.Height = 0D;

                m_lbl_roi7.Width = 0D;
                m_lbl_roi7.Height = 0D;
            }

            // Region 8 uses the same steps and reads entry 8. A failure here leaves regions 9 to
            // 31 as last drawn.
            if ((bool)m_cb_roi_enb_8.IsChecked)
            {
                double sizex, sizey, start_x, end_x, start_y, end_y;

                end_x = m_roi_config_info[8].xend;
                start_x = m_roi_config_info[8].xstart;
                start_y = m_roi_config_info[8].ystart;
                end_y = m_roi_config_info[8].yend;

                sizex = ((end_x - start_x + 1) * double.Parse(m_tb_kernel_size.Text));
                sizey = (end_y - start_y) + 1;

                // The || operator stops at the first true test, so the later tests and their
                // double.Parse calls run only when the earlier ones are false.
                if ((end_x > size_x) || (end_y > size_y) ||
                     (sizex > double.Parse(m_tb_sensor_pixels.Text)) || 
                     (sizey > double.Parse(m_tb_sensor_lines.Text)))
                {
                    m_tb_program_info.Background = System.Windows.Media.Brushes.Red;
                    m_tb_program_info.Text = m_tb_program_info.Text +
                        "Issue with ROI8, ROI not within sensor array size.\n" +
                        "Choose smaller image from common sizes listbox";

                    return;
                }
                else
                    m_tb_program_info.Background = (Brush)brushConverter.ConvertFrom(m_info_normal_color);
                m_tb_program_info.Text = "";

                m_rect_roi8.Width = sizex * m_horz_draw_step;
                m_rect_roi8.Height = sizey * m_vert_draw_step;

                // left and top are fresh locals in this block, so nothing from region 7's
                // placement carries over.
                double left, top;
                left = start_x * double.Parse(m_tb_kernel_size.Text) * m_horz_draw_step;
                top = start_y * m_vert_draw_step;

                Canvas.SetLeft(m_rect_roi8, left);
                Canvas.SetTop(m_rect_roi8, top);

                m_lbl_roi8.Width = 30D;
                m_lbl_roi8.Height = 20D;

                // Centring uses the Width just set on m_rect_roi8, so the label follows the box
                // even when the draw steps change between calls.
                left = left + (m_rect_roi8.Width / 2.0) - (m_lbl_roi8.Width / 2.0);
                top = top + (m_rect_roi8.Height / 2.0) - (m_lbl_roi8.Height / 2.0);
                Canvas.SetLeft(m_lbl_roi8, left);
                Canvas.SetTop(m_lbl_roi8, top);
            }
            else
            {
                m_rect_roi8.Width = 0D;
                m_rect_roi8.Height = 0D;

                m_lbl_roi8.Width = 0D;
                m_lbl_roi8.Height = 0D;
            }

            // Region 9 uses the same steps and reads entry 9. A failure here leaves regions 10 to
            // 31 as last drawn.
            if ((bool)m_cb_roi_enb_9.IsChecked)
            {
                double sizex, sizey, start_x, end_x, start_y, end_y;

                end_x = m_roi_config_info[9].xend;
                start_x = m_roi_config_info[9].xstart;
                start_y = m_roi_config_info[9].ystart;
                end_y = m_roi_config_info[9].yend;

                // A region covering the whole sensor passes: with 1024 pixels, 1024 lines and a
                // kernel of 8, xstart 0, xend 127, ystart 0 and yend 1023 give exactly 1024 by
                // 1024, and no strict test is true.
                sizex = ((end_x - start_x + 1) * double.Parse(m_tb_kernel_size.Text));
                sizey = (end_y - start_y) + 1;

                if ((end_x > size_x) || (end_y > size_y) ||
                     (sizex > double.Parse(m_tb_sensor_pixels.Text)) || 
                     (sizey > double.Parse(m_tb_sensor_lines.Text)))
                {
                    m_tb_program_info.Background = System.Windows.Media.Brushes.Red;
                    m_tb_program_info.Text = m_tb_program_info.Text +
                        "Issue with ROI9, ROI not within sensor array size.\n" +
                        "Choose smaller image from common sizes listbox";

                    return;
                }
                else
                    m_tb_program_info.Background = (Brush)brushConverter.ConvertFrom(m_info_normal_color);
                m_tb_program_info.Text = "";

                // With both steps at 0.5, that full-sensor region is drawn 512 by 512 at left 0
                // and top 0.
                m_rect_roi9.Width = sizex * m_horz_draw_step;
                m_rect_roi9.Height = sizey * m_vert_draw_step;

                double left, top;
                left = start_x * double.Parse(m_tb_kernel_size.Text) * m_horz_draw_step;
                top = start_y * m_vert_draw_step;

                Canvas.SetLeft(m_rect_roi9, left);
                Canvas.SetTop(m_rect_roi9, top);

                m_lbl_roi9.Width = 30D;
                m_lbl_roi9.Height = 20D;

                // Its label then lands at 0 + 256 - 15 = 241 across.
                left = left + (m_rect_roi9.Width / 2.0) - (m_lbl_roi9.Width / 2.0);
                // The label's top is 0 + 256 - 10 = 246.
                top = top + (m_rect_roi9.Height / 2.0) - (m_lbl_roi9.Height / 2.0);
                Canvas.SetLeft(m_lbl_roi9, left);
                Canvas.SetTop(m_lbl_roi9, top);
            }
            else
            {
                m_rect_roi9.Width = 0D;
                m_rect_roi9.Height = 0D;

                m_lbl_roi9.Width = 0D;
                m_lbl_roi9.Height = 0D;
            }

            // Region 10 uses the same steps and reads entry 10. A failure here leaves regions 11
            // to 31 as last drawn.
            if ((bool)m_cb_roi_enb_10.IsChecked)
            {
                double sizex, sizey, start_x, end_x, start_y, end_y;

                end_x = m_roi_config_info[10].xend;
                start_x = m_roi_config_info[10].xstart;
                start_y = m_roi_config_info[10].ystart;
                end_y = m_roi_config_info[10].yend;

                sizex = ((end_x - start_x + 1) * double.Parse(m_tb_kernel_size.Text));
                sizey = (end_y - start_y) + 1;

                // The end tests use size_x and size_y from the start of the call, while the width
                // and height tests parse the pixel and line text again, so the same inputs are
                // read in two places.
                if ((end_x > size_x) || (end_y > size_y) ||
                     (sizex > double.Parse(m_tb_sensor_pixels.Text)) || 
                     (sizey > double.Parse(m_tb_sensor_lines.Text)))
                {
                    m_tb_program_info.Background = System.Windows.Media.Brushes.Red;
                    m_tb_program_info.Text = m_tb_program_info.Text +
                        "Issue with ROI10, ROI not within sensor array size.\n" +
                        "Choose smaller image from common sizes listbox";

                    // No later block runs after this return, not even for unchecked regions, so an
                    // unchecked region after a failure keeps any box drawn by an earlier call.
                    return;
                }
                else
                    m_tb_program_info.Background = (Brush)brushConverter.ConvertFrom(m_info_normal_color);
                m_tb_program_info.Text = "";

                m_rect_roi10.Width = sizex * m_horz_draw_step;
                m_rect_roi10.Height = sizey * m_vert_draw_step;

                double left, top;
                left = start_x * double.Parse(m_tb_kernel_size.Text) * m_horz_draw_step;
                top = start_y * m_vert_draw_step;

                Canvas.SetLeft(m_rect_roi10, left);
                Canvas.SetTop(m_rect_roi10, top);

                m_lbl_roi10.Width = 30D;
                m_lbl_roi10.Height = 20D;

                left = left + (m_rect_roi10.Width / 2.0) - (m_lbl_roi10.Width / 2.0);
                top = top + (m_rect_roi10.Height / 2.0) - (m_lbl_roi10.Height / 2.0);
                Canvas.SetLeft(m_lbl_roi10, left);
                Canvas.SetTop(m_lbl_roi10, top);
            }
            else
            {
                // This collapse runs only when every enabled region before it passed, because an
                // earlier failure returns first.
                m_rect_roi10.Width = 0D;
                m_rect_roi10.Height = 0D;

                m_lbl_roi10.Width = 0D;
                m_lbl_roi10.Height = 0D;
            }

            // Region 11 uses the same steps and reads entry 11. A failure here leaves regions 12
            // to 31 as last drawn.
            if ((bool)m_cb_roi_enb_11.IsChecked)
            {
                double sizex, sizey, start_x, end_x, start_y, end_y;

                end_x = m_roi_config_info[11].xend;
                start_x = m_roi_config_info[11].xstart;
                start_y = m_roi_config_info[11].ystart;
                end_y = m_roi_config_info[11].yend;

                // With a kernel of 1, columns are pixels: xstart 100 and xend 199 give 100 pixels,
                // and with 1024 pixels size_x is 1023, so the region passes.
                sizex = ((end_x - start_x + 1) * double.Parse(m_tb_kernel_size.Text));
                sizey = (end_y - start_y) + 1;

                if ((end_x > size_x) || (end_y > size_y) ||
                     (sizex > double.Parse(m_tb_sensor_pixels.Text)) || 
                     (sizey > double.Parse(m_tb_sensor_lines.Text)))
                {
                    m_tb_program_info.Background = System.Windows.Media.Brushes.Red;
                    m_tb_program_info.Text = m_tb_program_info.Text +
                        "Issue with ROI11, ROI not within sensor array size.\n" +
                        "Choose smaller image from common sizes listbox";

                    return;
                }
                else
                    m_tb_program_info.Background = (Brush)brushConverter.ConvertFrom(m_info_normal_color);
                m_tb_program_info.Text = "";

                m_rect_roi11.Width = sizex * m_horz_draw_step;
                m_rect_roi11.Height = sizey * m_vert_draw_step;

                double left, top;
                // At a step of 0.5 that region starts at 100 * 1 * 0.5 = 50.
                left = start_x * double.Parse(m_tb_kernel_size.Text) * m_horz_draw_step;
                top = start_y * m_vert_draw_step;

                Canvas.SetLeft(m_rect_roi11, left);
                Canvas.SetTop(m_rect_roi11, top);

                m_lbl_roi11.Width = 30D;
                m_lbl_roi11.Height = 20D;

                // Its label then starts at 50 + 25 - 15 = 60.
                left = left + (m_rect_roi11.Width / 2.0) - (m_lbl_roi11.Width / 2.0);
                top = top + (m_rect_roi11.Height / 2.0) - (m_lbl_roi11.Height / 2.0);
                Canvas.SetLeft(m_lbl_roi11, left);
                Canvas.SetTop(m_lbl_roi11, top);
            }
            else
            {
                m_rect_roi11.Width = 0D;
                m_rect_roi11.Height = 0D;

                m_lbl_roi11.Width = 0D;
                m_lbl_roi11.Height = 0D;
            }

            // Region 12 uses the same steps and reads entry 12. A failure here leaves regions 13
            // to 31 as last drawn.
            if ((bool)m_cb_roi_enb_12.IsChecked)
            {
                double sizex, sizey, start_x, end_x, start_y, end_y;

                end_x = m_roi_config_info[12].xend;
                start_x = m_roi_config_info[12].xstart;
                start_y = m_roi_config_info[12].ystart;
                end_y = m_roi_config_info[12].yend;

                // The stored entries are judged against the kernel of the current call: xend 127
                // passes with 1024 pixels and a kernel of 8, but with a kernel of 16 size_x is 63
                // and the same entry fails.
                sizex = ((end_x - start_x + 1) * double.Parse(m_tb_kernel_size.Text));
                sizey = (end_y - start_y) + 1;

                if ((end_x > size_x) || (end_y > size_y) ||
                     (sizex > double.Parse(m_tb_sensor_pixels.Text)) || 
                     (sizey > double.Parse(m_tb_sensor_lines.Text)))
                {
                    m_tb_program_info.Background = System.Windows.Media.Brushes.Red;
                    m_tb_program_info.Text = m_tb_program_info.Text +
                        "Issue with ROI12, ROI not within sensor array size.\n" +
                        "Choose smaller image from common sizes listbox";

                    return;
                }
                else
                    m_tb_program_info.Background = (Brush)brushConverter.ConvertFrom(m_info_normal_color);
                m_tb_program_info.Text = "";

                m_rect_roi12.Width = sizex * m_horz_draw_step;
                m_rect_roi12.Height = sizey * m_vert_draw_step;

                double left, top;
                left = start_x * double.Parse(m_tb_kernel_size.Text) * m_horz_draw_step;
                top = start_y * m_vert_draw_step;

                Canvas.SetLeft(m_rect_roi12, left);
                Canvas.SetTop(m_rect_roi12, top);

                m_lbl_roi12.Width = 30D;
                m_lbl_roi12.Height = 20D;

                left = left + (m_rect_roi12.Width / 2.0) - (m_lbl_roi12.Width / 2.0);
                top = top + (m_rect_roi12.Height / 2.0) - (m_lbl_roi12.Height / 2.0);
                Canvas.SetLeft(m_lbl_roi12, left);
                Canvas.SetTop(m_lbl_roi12, top);
            }
            else
            {
                // Here the label goes to zero together with the box, whereas a failed bounds test
                // never touches the label.
                m_rect_roi12.Width = 0D;
                m_rect_roi12.Height = 0D;

                m_lbl_roi12.Width = 0D;
                m_lbl_roi12.Height = 0D;
            }

            // Region 13 uses the same steps and reads entry 13. A failure here leaves regions 14
            // to 31 as last drawn.
            if ((bool)m_cb_roi_enb_13.IsChecked)
            {
                double sizex, sizey, start_x, end_x, start_y, end_y;

                end_x = m_roi_config_info[13].xend;
                start_x = m_roi_config_info[13].xstart;
                start_y = m_roi_config_info[13].ystart;
                end_y = m_roi_config_info[13].yend;

                sizex = ((end_x - start_x + 1) * double.Parse(m_tb_kernel_size.Text));
                // sizey has no kernel factor, so the same ystart and yend give the same height at
                // any kernel: ystart 200 and yend 299 always give 100 lines.
                sizey = (end_y - start_y) + 1;

                if ((end_x > size_x) || (end_y > size_y) ||
                     (sizex > double.Parse(m_tb_sensor_pixels.Text)) || 
                     (sizey > double.Parse(m_tb_sensor_lines.Text)))
                {
                    m_tb_program_info.Background = System.Windows.Media.Brushes.Red;
                    m_tb_program_info.Text = m_tb_program_info.Text +
                        "Issue with ROI13, ROI not within sensor array size.\n" +
                        "Choose smaller image from common sizes listbox";

                    return;
                }
                else
                    m_tb_program_info.Background = (Brush)brushConverter.ConvertFrom(m_info_normal_color);
                m_tb_program_info.Text = "";

                m_rect_roi13.Width = sizex * m_horz_draw_step;
                // At a vertical step of 0.5 that region is 50 units tall.
                m_rect_roi13.Height = sizey * m_vert_draw_step;

                double left, top;
                left = start_x * double.Parse(m_tb_kernel_size.Text) * m_horz_draw_step;
                // Its top is 200 * 0.5 = 100.
                top = start_y * m_vert_draw_step;

                Canvas.SetLeft(m_rect_roi13, left);
                Canvas.SetTop(m_rect_roi13, top);

                m_lbl_roi13.Width = 30D;
                m_lbl_roi13.Height = 20D;

                left = left + (m_rect_roi13.Width / 2.0) - (m_lbl_roi13.Width / 2.0);
                // The label's top is then 100 + 25 - 10 = 115.
                top = top + (m_rect_roi13.Height / 2.0) - (m_lbl_roi13.Height / 2.0);
                Canvas.SetLeft(m_lbl_roi13, left);
                Canvas.SetTop(m_lbl_roi13, top);
            }
            else
            {
                m_rect_roi13.Width = 0D;
                m_rect_roi13.Height = 0D;

                m_lbl_roi13.Width = 0D;
                m_lbl_roi13.Height = 0D;
            }

            // Region 14 uses the same steps and reads entry 14. A failure here leaves regions 15
            // to 31 as last drawn.
            if ((bool)m_cb_roi_enb_14.IsChecked)
            {
                double sizex, sizey, start_x, end_x, start_y, end_y;

                end_x = m_roi_config_info[14].xend;
                start_x = m_roi_config_info[14].xstart;
                start_y = m_roi_config_info[14].ystart;
                end_y = m_roi_config_info[14].yend;

                sizex = ((end_x - start_x + 1) * double.Parse(m_tb_kernel_size.Text));
                sizey = (end_y - start_y) + 1;

                // A region lying wholly past the sensor, such as ystart 2000 and yend 2100 with
                // 1024 lines, fails on the end test alone, before the height test is reached.
                if ((end_x > size_x) || (end_y > size_y) ||
                     (sizex > double.Parse(m_tb_sensor_pixels.Text)) || 
                     (sizey > double.Parse(m_tb_sensor_lines.Text)))
                {
                    m_tb_program_info.Background = System.Windows.Media.Brushes.Red;
                    m_tb_program_info.Text = m_tb_program_info.Text +
                        "Issue with ROI14, ROI not within sensor array size.\n" +
                        "Choose smaller image from common sizes listbox";

                    // Returning here leaves the info box red, with region 14's message at the end
                    // of its text.
                    return;
                }
                else
                    m_tb_program_info.Background = (Brush)brushConverter.ConvertFrom(m_info_normal_color);
                m_tb_program_info.Text = "";

                m_rect_roi14.Width = sizex * m_horz_draw_step;
                m_rect_roi14.Height = sizey * m_vert_draw_step;

                double left, top;
                // The horizontal step is applied to pixels rather than to kernel columns, so left
                // and width end up in the same canvas units.
                left = start_x * double.Parse(m_tb_kernel_size.Text) * m_horz_draw_step;
                top = start_y * m_vert_draw_step;

                Canvas.SetLeft(m_rect_roi14, left);
                Canvas.SetTop(m_rect_roi14, top);

                m_lbl_roi14.Width = 30D;
                m_lbl_roi14.Height = 20D;

                left = left + (m_rect_roi14.Width / 2.0) - (m_lbl_roi14.Width / 2.0);
                top = top + (m_rect_roi14.Height / 2.0) - (m_lbl_roi14.Height / 2.0);
                Canvas.SetLeft(m_lbl_roi14, left);
                Canvas.SetTop(m_lbl_roi14, top);
            }
            else
            {
                m_rect_roi14.Width = 0D;
                m_rect_roi14.Height = 0D;

                m_lbl_roi14.Width = 0D;
                m_lbl_roi14.Height = 0D;
            }

            // Region 15 uses the same steps and reads entry 15. A failure here leaves regions 16
            // to 31 as last drawn.
            if ((bool)m_cb_roi_enb_15.IsChecked)
            {
                double sizex, sizey, start_x, end_x, start_y, end_y;

                end_x = m_roi_config_info[15].xend;
                start_x = m_roi_config_info[15].xstart;
                start_y = m_roi_config_info[15].ystart;
                end_y = m_roi_config_info[15].yend;

                // Nothing here rounds: with whole-number entries and a whole-number kernel, sizex
                // is whole, but a kernel of 2.5 turns 10 columns into 25 pixels as is.
                sizex = ((end_x - start_x + 1) * double.Parse(m_tb_kernel_size.Text));
                sizey = (end_y - start_y) + 1;

                if ((end_x > size_x) || (end_y > size_y) ||
                     (sizex > double.Parse(m_tb_sensor_pixels.Text)) || 
                     (sizey > double.Parse(m_tb_sensor_lines.Text)))
                {
                    m_tb_program_info.Background = System.Windows.Media.Brushes.Red;
                    m_tb_program_info.Text = m_tb_program_info.Text +
                        "Issue with ROI15, ROI not within sensor array size.\n" +
                        "Choose smaller image from common sizes listbox";

                    return;
                }
                else
                    m_tb_program_info.Background = (Brush)brushConverter.ConvertFrom(m_info_normal_color);
                m_tb_program_info.Text = "";

                // Canvas sizes need not be whole numbers, so a width such as 1023 * 0.3 is applied
                // unrounded.
                m_rect_roi15.Width = sizex * m_horz_draw_step;
                m_rect_roi15.Height = sizey * m_vert_draw_step;

                double left, top;
                left = start_x * double.Parse(m_tb_kernel_size.Text) * m_horz_draw_step;
                top = start_y * m_vert_draw_step;

                Canvas.SetLeft(m_rect_roi15, left);
                Canvas.SetTop(m_rect_roi15, top);

                m_lbl_roi15.Width = 30D;
                m_lbl_roi15.Height = 20D;

                // Half widths come from plain division by 2.0, so an odd width gives a half-unit
                // offset, such as 25 / 2 - 15 = -2.5.
                left = left + (m_rect_roi15.Width / 2.0) - (m_lbl_roi15.Width / 2.0);
                top = top + (m_rect_roi15.Height / 2.0) - (m_lbl_roi15.Height / 2.0);
                Canvas.SetLeft(m_lbl_roi15, left);
                Canvas.SetTop(m_lbl_roi15, top);
            }
            else
            {
                m_rect_roi15.Width = 0D;
                m_rect_roi15.Height = 0D;

                m_lbl_roi15.Width = 0D;
                m_lbl_roi15.Height = 0D;
            }

            // Region 16 uses the same steps and reads entry 16. A failure here leaves regions 17
            // to 31 as last drawn.
            if ((bool)m_cb_roi_enb_16.IsChecked)
            {
                double sizex, sizey, start_x, end_x, start_y, end_y;

                end_x = m_roi_config_info[16].xend;
                start_x = m_roi_config_info[16].xstart;
                start_y = m_roi_config_info[16].ystart;
                end_y = m_roi_config_info[16].yend;

                sizex = ((end_x - start_x + 1) * double.Parse(m_tb_kernel_size.Text));
                sizey = (end_y - start_y) + 1;

                // Regions are tested in index order, so when several enabled regions would fail,
                // only the lowest-numbered one is reported.
                if ((end_x > size_x) || (end_y > size_y) ||
                     (sizex > double.Parse(m_tb_sensor_pixels.Text)) || 
                     (sizey > double.Parse(m_tb_sensor_lines.Text)))
                {
                    m_tb_program_info.Background = System.Windows.Media.Brushes.Red;
                    m_tb_program_info.Text = m_tb_program_info.Text +
                        "Issue with ROI16, ROI not within sensor array size.\n" +
                        "Choose smaller image from common sizes listbox";

                    return;
                }
                else
                    m_tb_program_info.Background = (Brush)brushConverter.ConvertFrom(m_info_normal_color);
                m_tb_program_info.Text = "";

                // This block writes only m_rect_roi16 and m_lbl_roi16, so it never moves the boxes
                // of regions 0 to 15 laid out before it.
                m_rect_roi16.Width = sizex * m_horz_draw_step;
                m_rect_roi16.Height = sizey * m_vert_draw_step;

                double left, top;
                left = start_x * double.Parse(m_tb_kernel_size.Text) * m_horz_draw_step;
                top = start_y * m_vert_draw_step;

                Canvas.SetLeft(m_rect_roi16, left);
                Canvas.SetTop(m_rect_roi16, top);

                m_lbl_roi16.Width = 30D;
                m_lbl_roi16.Height = 20D;

                // A box 200 wide places the label 85 units in from its left edge, since 100 - 15 =
                // 85.
                left = left + (m_rect_roi16.Width / 2.0) - (m_lbl_roi16.Width / 2.0);
                top = top + (m_rect_roi16.Height / 2.0) - (m_lbl_roi16.Height / 2.0);
                Canvas.SetLeft(m_lbl_roi16, left);
                Canvas.SetTop(m_lbl_roi16, top);
            }
            else
            {
                m_rect_roi16.Width = 0D;
                m_rect_roi16.Height = 0D;

                m_lbl_roi16.Width = 0D;
                m_lbl_roi16.Height = 0D;
            }

            // Region 17 uses the same steps and reads entry 17. A failure here leaves regions 18
            // to 31 as last drawn.
            if ((bool)m_cb_roi_enb_17.IsChecked)
            {
                double sizex, sizey, start_x, end_x, start_y, end_y;

                end_x = m_roi_config_info[17].xend;
                start_x = m_roi_config_info[17].xstart;
                start_y = m_roi_config_info[17].ystart;
                end_y = m_roi_config_info[17].yend;

                // With the kernel set to 2 and 1024 pixels, size_x is 511, so xstart 0 and xend
                // 511 give 512 * 2 = 1024 pixels and just fit.
                sizex = ((end_x - start_x + 1) * double.Parse(m_tb_kernel_size.Text));
                sizey = (end_y - start_y) + 1;

                if ((end_x > size_x) || (end_y > size_y) ||
                     (sizex > double.Parse(m_tb_sensor_pixels.Text)) || (sizey > double.Parse(m_tb_sensor_lines.Text)))
                {
                    m_tb_program_info.Background = System.Windows.Media.Brushes.Red;
                    m_tb_program_info.Text = m_tb_program_info.Text +
                        "Issue with ROI17, ROI not within sensor array size.\n" +
                        "Choose smaller image from common sizes listbox";

                    return;
                }
                else
                    m_tb_program_info.Background = (Brush)brushConverter.ConvertFrom(m_info_normal_color);
                // Each passing region assigns a freshly converted brush, even when the background
                // already shows the normal colour.
                m_tb_program_info.Text = "";

                m_rect_roi17.Width = sizex * m_horz_draw_step;
                m_rect_roi17.Height = sizey * m_vert_draw_step;

                double left, top;
                // With that kernel of 2 and a step of 0.5, xstart 0 puts the box at left 0, and
                // the box is 512 units wide.
                left = start_x * double.Parse(m_tb_kernel_size.Text) * m_horz_draw_step;
                top = start_y * m_vert_draw_step;

                Canvas.SetLeft(m_rect_roi17, left);
                Canvas.SetTop(m_rect_roi17, top);

                m_lbl_roi17.Width = 30D;
                m_lbl_roi17.Height = 20D;

                left = left + (m_rect_roi17.Width / 2.0) - (m_lbl_roi17.Width / 2.0);
                top = top + (m_rect_roi17.Height / 2.0) - (m_lbl_roi17.Height / 2.0);
                Canvas.SetLeft(m_lbl_roi17, left);
                Canvas.SetTop(m_lbl_roi17, top);
            }
            else
            {
                m_rect_roi17.Width = 0D;
                m_rect_roi17.Height = 0D;

                m_lbl_roi17.Width = 0D;
                m_lbl_roi17.Height = 0D;
            }

            // Region 18 uses the same steps and reads entry 18. A failure here leaves regions 19
            // to 31 as last drawn.
            if ((bool)m_cb_roi_enb_18.IsChecked)
            {
                double sizex, sizey, start_x, end_x, start_y, end_y;

                end_x = m_roi_config_info[18].xend;
                start_x = m_roi_config_info[18].xstart;
                start_y = m_roi_config_info[18].ystart;
                end_y = m_roi_config_info[18].yend;

                sizex = ((end_x - start_x + 1) * double.Parse(m_tb_kernel_size.Text));
                sizey = (end_y - start_y) + 1;

                // Because the four tests are joined by ||, the message names only the region and
                // not the limit it broke, so an end past the sensor and an oversize width give the
                // same text.
                if ((end_x > size_x) || (end_y > size_y) ||
                     (sizex > double.Parse(m_tb_sensor_pixels.Text)) || 
                     (sizey > double.Parse(m_tb_sensor_lines.Text)))
                {
                    m_tb_program_info.Background = System.Windows.Media.Brushes.Red;
                    m_tb_program_info.Text = m_tb_program_info.Text +
                        "Issue with ROI18, ROI not within sensor array size.\n" +
                        "Choose smaller image from common sizes listbox";

                    return;
                }
                else
                    m_tb_program_info.Background = (Brush)brushConverter.ConvertFrom(m_info_normal_color);
                m_tb_program_info.Text = "";

                m_rect_roi18.Width = sizex * m_horz_draw_step;
                m_rect_roi18.Height = sizey * m_vert_draw_step;

                double left, top;
                left = start_x * double.Parse(m_tb_kernel_size.Text) * m_horz_draw_step;
                top = start_y * m_vert_draw_step;

                Canvas.SetLeft(m_rect_roi18, left);
                Canvas.SetTop(m_rect_roi18, top);

                m_lbl_roi18.Width = 30D;
                m_lbl_roi18.Height = 20D;

                // The label stays 30 by 20 whatever the box size, so a single column of 8 at a
                // step of 0.5 gets a label reaching 13 units past each side of its 4-unit box.
                left = left + (m_rect_roi18.Width / 2.0) - (m_lbl_roi18.Width / 2.0);
                top = top + (m_rect_roi18.Height / 2.0) - (m_lbl_roi18.Height / 2.0);
                Canvas.SetLeft(m_lbl_roi18, left);
                Canvas.SetTop(m_lbl_roi18, top);
            }
            else
            {
                m_rect_roi18.Width = 0D;
                m_rect_roi18.Height = 0D;

                m_lbl_roi18.Width = 0D;
                m_lbl_roi18.Height = 0D;
            }

            // Region 19 uses the same steps and reads entry 19. A failure here leaves regions 20
            // to 31 as last drawn.
            if ((bool)m_cb_roi_enb_19.IsChecked)
            {
                double sizex, sizey, start_x, end_x, start_y, end_y;

                end_x = m_roi_config_info[19].xend;
                start_x = m_roi_config_info[19].xstart;
                start_y = m_roi_config_info[19].ystart;
                end_y = m_roi_config_info[19].yend;

                // With 2048 pixels and a kernel of 2, size_x is 1023, and xstart 1000 with xend
                // 1023 then give 24 * 2 = 48 pixels.
                sizex = ((end_x - start_x + 1) * double.Parse(m_tb_kernel_size.Text));
                sizey = (end_y - start_y) + 1;

                if ((end_x > size_x) || (end_y > size_y) ||
                     (sizex > double.Parse(m_tb_sensor_pixels.Text)) || (sizey > double.Parse(m_tb_sensor_lines.Text)))
                {
                    m_tb_program_info.Background = System.Windows.Media.Brushes.Red;
                    m_tb_program_info.Text = m_tb_program_info.Text +
                        "Issue with ROI19, ROI not within sensor array size.\n" +
                        "Choose smaller image from common sizes listbox";

                    return;
                }
                else
                    m_tb_program_info.Background = (Brush)brushConverter.ConvertFrom(m_info_normal_color);
                m_tb_program_info.Text = "";

                // At a horizontal step of 0.25 those 48 pixels are 12 units wide.
                m_rect_roi19.Width = sizex * m_horz_draw_step;
                m_rect_roi19.Height = sizey * m_vert_draw_step;

                double left, top;
                // The box then starts at 1000 * 2 * 0.25 = 500.
                left = start_x * double.Parse(m_tb_kernel_size.Text) * m_horz_draw_step;
                top = start_y * m_vert_draw_step;

                Canvas.SetLeft(m_rect_roi19, left);
                Canvas.SetTop(m_rect_roi19, top);

                m_lbl_roi19.Width = 30D;
                m_lbl_roi19.Height = 20D;

                // The label's left is 500 + 6 - 15 = 491.
                left = left + (m_rect_roi19.Width / 2.0) - (m_lbl_roi19.Width / 2.0);
                top = top + (m_rect_roi19.Height / 2.0) - (m_lbl_roi19.Height / 2.0);
                Canvas.SetLeft(m_lbl_roi19, left);
                Canvas.SetTop(m_lbl_roi19, top);
            }
            else
            {
                m_rect_roi19.Width = 0D;
                m_rect_roi19.Height = 0D;

                m_lbl_roi19.Width = 0D;
                m_lbl_roi19.Height = 0D;
            }

            // Region 20 uses the same steps and reads entry 20. A failure here leaves regions 21
            // to 31 as last drawn.
            if ((bool)m_cb_roi_enb_20.IsChecked)
            {
                double sizex, sizey, start_x, end_x, start_y, end_y;

                end_x = m_roi_config_info[20].xend;
                start_x = m_roi_config_info[20].xstart;
                start_y = m_roi_config_info[20].ystart;
                end_y = m_roi_config_info[20].yend;

                sizex = ((end_x - start_x + 1) * double.Parse(m_tb_kernel_size.Text));
                // Near the bottom edge, ystart 1000 and yend 1023 with 1024 lines give 24 lines.
                sizey = (end_y - start_y) + 1;

                if ((end_x > size_x) || (end_y > size_y) ||
                     (sizex > double.Parse(m_tb_sensor_pixels.Text)) || 
                     (sizey > double.Parse(m_tb_sensor_lines.Text)))
                {
                    m_tb_program_info.Background = System.Windows.Media.Brushes.Red;
                    m_tb_program_info.Text = m_tb_program_info.Text +
                        "Issue with ROI20, ROI not within sensor array size.\n" +
                        "Choose smaller image from common sizes listbox";

                    return;
                }
                else
                    m_tb_program_info.Background = (Brush)brushConverter.ConvertFrom(m_info_normal_color);
                m_tb_program_info.Text = "";

                m_rect_roi20.Width = sizex * m_horz_draw_step;
                // At a vertical step of 0.5 that region is 12 units tall.
                m_rect_roi20.Height = sizey * m_vert_draw_step;

                double left, top;
                left = start_x * double.Parse(m_tb_kernel_size.Text) * m_horz_draw_step;
                // Its top is at 1000 * 0.5 = 500.
                top = start_y * m_vert_draw_step;

                Canvas.SetLeft(m_rect_roi20, left);
                Canvas.SetTop(m_rect_roi20, top);

                m_lbl_roi20.Width = 30D;
                m_lbl_roi20.Height = 20D;

                left = left + (m_rect_roi20.Width / 2.0) - (m_lbl_roi20.Width / 2.0);
                // So the label's top is 500 + 6 - 10 = 496, above the box's top.
                top = top + (m_rect_roi20.Height / 2.0) - (m_lbl_roi20.Height / 2.0);
                Canvas.SetLeft(m_lbl_roi20, left);
                Canvas.SetTop(m_lbl_roi20, top);
            }
            else
            {
                m_rect_roi20.Width = 0D;
                m_rect_roi20.Height = 0D;

                m_lbl_roi20.Width = 0D;
                m_lbl_roi20.Height = 0D;
            }

            // Region 21 uses the same steps and reads entry 21. A failure here leaves regions 22
            // to 31 as last drawn.
            if ((bool)m_cb_roi_enb_21.IsChecked)
            {
                double sizex, sizey, start_x, end_x, start_y, end_y;

                end_x = m_roi_config_info[21].xend;
                start_x = m_roi_config_info[21].xstart;
                start_y = m_roi_config_info[21].ystart;
                end_y = m_roi_config_info[21].yend;

                // Both ends count, so xstart 10 with xend 11 gives two columns, which is 16 pixels
                // at a kernel of 8.
                sizex = ((end_x - start_x + 1) * double.Parse(m_tb_kernel_size.Text));
                sizey = (end_y - start_y) + 1;

                // The height test parses m_tb_sensor_lines without the -1 that size_y subtracted,
                // so one test compares a last index and the other compares a count.
                if ((end_x > size_x) || (end_y > size_y) ||
                     (sizex > double.Parse(m_tb_sensor_pixels.Text)) || 
                     (sizey > double.Parse(m_tb_sensor_lines.Text)))
                {
                    m_tb_program_info.Background = System.Windows.Media.Brushes.Red;
                    m_tb_program_info.Text = m_tb_program_info.Text +
                        "Issue with ROI21, ROI not within sensor array size.\n" +
                        "Choose smaller image from common sizes listbox";

                    return;
                }
                else
                    m_tb_program_info.Background = (Brush)brushConverter.ConvertFrom(m_info_normal_color);
                m_tb_program_info.Text = "";

                m_rect_roi21.Width = sizex * m_horz_draw_step;
                m_rect_roi21.Height = sizey * m_vert_draw_step;

                double left, top;
                // Columns are converted to pixels before scaling, so xstart 10 at a kernel of 8
                // and a step of 0.5 sits at 40.
                left = start_x * double.Parse(m_tb_kernel_size.Text) * m_horz_draw_step;
                top = start_y * m_vert_draw_step;

                Canvas.SetLeft(m_rect_roi21, left);
                Canvas.SetTop(m_rect_roi21, top);

                m_lbl_roi21.Width = 30D;
                m_lbl_roi21.Height = 20D;

                left = left + (m_rect_roi21.Width / 2.0) - (m_lbl_roi21.Width / 2.0);
                top = top + (m_rect_roi21.Height / 2.0) - (m_lbl_roi21.Height / 2.0);
                Canvas.SetLeft(m_lbl_roi21, left);
                Canvas.SetTop(m_lbl_roi21, top);
            }
            else
            {
                m_rect_roi21.Width = 0D;
                m_rect_roi21.Height = 0D;

                m_lbl_roi21.Width = 0D;
                m_lbl_roi21.Height = 0D;
            }

            // Region 22 uses the same steps and reads entry 22. A failure here leaves regions 23
            // to 31 as last drawn.
            if ((bool)m_cb_roi_enb_22.IsChecked)
            {
                double sizex, sizey, start_x, end_x, start_y, end_y;

                end_x = m_roi_config_info[22].xend;
                start_x = m_roi_config_info[22].xstart;
                start_y = m_roi_config_info[22].ystart;
                end_y = m_roi_config_info[22].yend;

                sizex = ((end_x - start_x + 1) * double.Parse(m_tb_kernel_size.Text));
                sizey = (end_y - start_y) + 1;

                // A width equal to the sensor passes because the test is strict: 128 columns of 8
                // give 1024 pixels, and 1024 > 1024 is false.
                if ((end_x > size_x) || (end_y > size_y) ||
                     (sizex > double.Parse(m_tb_sensor_pixels.Text)) || 
                     (sizey > double.Parse(m_tb_sensor_lines.Text)))
                {
                    m_tb_program_info.Background = System.Windows.Media.Brushes.Red;
                    m_tb_program_info.Text = m_tb_program_info.Text +
                        "Issue with ROI22, ROI not within sensor array size.\n" +
                        "Choose smaller image from common sizes listbox";

                    return;
                }
                else
                    m_tb_program_info.Background = (Brush)brushConverter.ConvertFrom(m_info_normal_color);
                m_tb_program_info.Text = "";

                // A passing width is at most the pixel count, so at a step of 0.5 no box drawn
                // here is wider than half the pixel count in canvas units.
                m_rect_roi22.Width = sizex * m_horz_draw_step;
                m_rect_roi22.Height = sizey * m_vert_draw_step;

                double left, top;
                left = start_x * double.Parse(m_tb_kernel_size.Text) * m_horz_draw_step;
                top = start_y * m_vert_draw_step;

                Canvas.SetLeft(m_rect_roi22, left);
                Canvas.SetTop(m_rect_roi22, top);

                m_lbl_roi22.Width = 30D;
                m_lbl_roi22.Height = 20D;

                left = left + (m_rect_roi22.Width / 2.0) - (m_lbl_roi22.Width / 2.0);
                top = top + (m_rect_roi22.Height / 2.0) - (m_lbl_roi22.Height / 2.0);
                Canvas.SetLeft(m_lbl_roi22, left);
                Canvas.SetTop(m_lbl_roi22, top);
            }
            else
            {
                m_rect_roi22.Width = 0D;
                m_rect_roi22.Height = 0D;

                m_lbl_roi22.Width = 0D;
                m_lbl_roi22.Height = 0D;
            }

            // Region 23 uses the same steps and reads entry 23. A failure here leaves regions 24
            // to 31 as last drawn.
            if ((bool)m_cb_roi_enb_23.IsChecked)
            {
                double sizex, sizey, start_x, end_x, start_y, end_y;

                end_x = m_roi_config_info[23].xend;
                start_x = m_roi_config_info[23].xstart;
                start_y = m_roi_config_info[23].ystart;
                end_y = m_roi_config_info[23].yend;

                // With a kernel of 0 and a nonzero pixel count, size_x is infinite, so any xend
                // passes, sizex is 0 and the box below gets no width.
                sizex = ((end_x - start_x + 1) * double.Parse(m_tb_kernel_size.Text));
                sizey = (end_y - start_y) + 1;

                if ((end_x > size_x) || (end_y > size_y) ||
                     (sizex > double.Parse(m_tb_sensor_pixels.Text)) || 
                     (sizey > double.Parse(m_tb_sensor_lines.Text)))
                {
                    m_tb_program_info.Background = System.Windows.Media.Brushes.Red;
                    m_tb_program_info.Text = m_tb_program_info.Text +
                        "Issue with ROI23, ROI not within sensor array size.\n" +
                        "Choose smaller image from common sizes listbox";

                    return;
                }
                else
                    m_tb_program_info.Background = (Brush)brushConverter.ConvertFrom(m_info_normal_color);
                m_tb_program_info.Text = "";

                m_rect_roi23.Width = sizex * m_horz_draw_step;
                m_rect_roi23.Height = sizey * m_vert_draw_step;

                double left, top;
                // With that same kernel of 0, left is 0 for every region, whatever its xstart.
                left = start_x * double.Parse(m_tb_kernel_size.Text) * m_horz_draw_step;
                top = start_y * m_vert_draw_step;

                Canvas.SetLeft(m_rect_roi23, left);
                Canvas.SetTop(m_rect_roi23, top);

                m_lbl_roi23.Width = 30D;
                m_lbl_roi23.Height = 20D;

                // A box of width 0 puts the label 15 units left of the box's left edge.
                left = left + (m_rect_roi23.Width / 2.0) - (m_lbl_roi23.Width / 2.0);
                top = top + (m_rect_roi23.Height / 2.0) - (m_lbl_roi23.Height / 2.0);
                Canvas.SetLeft(m_lbl_roi23, left);
                Canvas.SetTop(m_lbl_roi23, top);
            }
            else
            {
                m_rect_roi23.Width = 0D;
                m_rect_roi23.Height = 0D;

                m_lbl_roi23.Width = 0D;
                m_lbl_roi23.Height = 0D;
            }

            // Region 24 uses the same steps and reads entry 24. A failure here leaves regions 25
            // to 31 as last drawn.
            if ((bool)m_cb_roi_enb_24.IsChecked)
            {
                double sizex, sizey, start_x, end_x, start_y, end_y;

                end_x = m_roi_config_info[24].xend;
                start_x = m_roi_config_info[24].xstart;
                start_y = m_roi_config_info[24].ystart;
                end_y = m_roi_config_info[24].yend;

                sizex = ((end_x - start_x + 1) * double.Parse(m_tb_kernel_size.Text));
                sizey = (end_y - start_y) + 1;

                if ((end_x > size_x) || (end_y > size_y) ||
                     (sizex > double.Parse(m_tb_sensor_pixels.Text)) || 
                     (sizey > double.Parse(m_tb_sensor_lines.Text)))
                {
                    m_tb_program_info.Background = System.Windows.Media.Brushes.Red;
                    m_tb_program_info.Text = m_tb_program_info.Text +
                        "Issue with ROI24, ROI not within sensor array size.\n" +
                        "Choose smaller image from common sizes listbox";

                    return;
                }
                else
                    m_tb_program_info.Background = (Brush)brushConverter.ConvertFrom(m_info_normal_color);
                m_tb_program_info.Text = "";

                // At a horizontal step of 1, canvas units equal pixels, so a region of 256 pixels
                // is 256 units wide.
                m_rect_roi24.Width = sizex * m_horz_draw_step;
                m_rect_roi24.Height = sizey * m_vert_draw_step;

                double left, top;
                // With a kernel of 8 and a step of 1, xstart 32 puts the box at 256.
                left = start_x * double.Parse(m_tb_kernel_size.Text) * m_horz_draw_step;
                top = start_y * m_vert_draw_step;

                Canvas.SetLeft(m_rect_roi24, left);
                Canvas.SetTop(m_rect_roi24, top);

                m_lbl_roi24.Width = 30D;
                m_lbl_roi24.Height = 20D;

                // Its label's left is then 256 + 128 - 15 = 369.
                left = left + (m_rect_roi24.Width / 2.0) - (m_lbl_roi24.Width / 2.0);
                top = top + (m_rect_roi24.Height / 2.0) - (m_lbl_roi24.Height / 2.0);
                Canvas.SetLeft(m_lbl_roi24, left);
                Canvas.SetTop(m_lbl_roi24, top);
            }
            else
            {
                m_rect_roi24.Width = 0D;
                m_rect_roi24.Height = 0D;

                m_lbl_roi24.Width = 0D;
                m_lbl_roi24.Height = 0D;
            }

            // Region 25 uses the same steps and reads entry 25. A failure here leaves regions 26
            // to 31 as last drawn.
            if ((bool)m_cb_roi_enb_25.IsChecked)
            {
                double sizex, sizey, start_x, end_x, start_y, end_y;

                end_x = m_roi_config_info[25].xend;
                start_x = m_roi_config_info[25].xstart;
                start_y = m_roi_config_info[25].ystart;
                end_y = m_roi_config_info[25].yend;

                sizex = ((end_x - start_x + 1) * double.Parse(m_tb_kernel_size.Text));
                // For example, ystart 512 and yend 767 give 256 lines.
                sizey = (end_y - start_y) + 1;

                if ((end_x > size_x) || (end_y > size_y) ||
                     (sizex > double.Parse(m_tb_sensor_pixels.Text)) || 
                     (sizey > double.Parse(m_tb_sensor_lines.Text)))
                {
                    m_tb_program_info.Background = System.Windows.Media.Brushes.Red;
                    m_tb_program_info.Text = m_tb_program_info.Text +
                        "Issue with ROI25, ROI not within sensor array size.\n" +
                        "Choose smaller image from common sizes listbox";

                    return;
                }
                else
                    m_tb_program_info.Background = (Brush)brushConverter.ConvertFrom(m_info_normal_color);
                m_tb_program_info.Text = "";

                m_rect_roi25.Width = sizex * m_horz_draw_step;
                // At a vertical step of 0.25 that region is 64 units tall.
                m_rect_roi25.Height = sizey * m_vert_draw_step;

                double left, top;
                left = start_x * double.Parse(m_tb_kernel_size.Text) * m_horz_draw_step;
                // Its top is at 512 * 0.25 = 128.
                top = start_y * m_vert_draw_step;

                Canvas.SetLeft(m_rect_roi25, left);
                Canvas.SetTop(m_rect_roi25, top);

                m_lbl_roi25.Width = 30D;
                m_lbl_roi25.Height = 20D;

                left = left + (m_rect_roi25.Width / 2.0) - (m_lbl_roi25.Width / 2.0);
                // The label's top is then 128 + 32 - 10 = 150.
                top = top + (m_rect_roi25.Height / 2.0) - (m_lbl_roi25.Height / 2.0);
                Canvas.SetLeft(m_lbl_roi25, left);
                Canvas.SetTop(m_lbl_roi25, top);
            }
            else
            {
                m_rect_roi25.Width = 0D;
                m_rect_roi25.Height = 0D;

                m_lbl_roi25.Width = 0D;
                m_lbl_roi25.Height = 0D;
            }

            // Region 26 uses the same steps and reads entry 26. A failure here leaves regions 27
            // to 31 as last drawn.
            if ((bool)m_cb_roi_enb_26.IsChecked)
            {
                double sizex, sizey, start_x, end_x, start_y, end_y;

                end_x = m_roi_config_info[26].xend;
                start_x = m_roi_config_info[26].xstart;
                start_y = m_roi_config_info[26].ystart;
                end_y = m_roi_config_info[26].yend;

                sizex = ((end_x - start_x + 1) * double.Parse(m_tb_kernel_size.Text));
                sizey = (end_y - start_y) + 1;

                // The pixel and line limits in the width and height tests are parsed afresh for
                // every enabled region, so with many regions enabled the same text is parsed many
                // times in one call.
                if ((end_x > size_x) || (end_y > size_y) ||
                     (sizex > double.Parse(m_tb_sensor_pixels.Text)) || 
                     (sizey > double.Parse(m_tb_sensor_lines.Text)))
                {
                    m_tb_program_info.Background = System.Windows.Media.Brushes.Red;
                    m_tb_program_info.Text = m_tb_program_info.Text +
                        "Issue with ROI26, ROI not within sensor array size.\n" +
                        "Choose smaller image from common sizes listbox";

                    return;
                }
                else
                    m_tb_program_info.Background = (Brush)brushConverter.ConvertFrom(m_info_normal_color);
                m_tb_program_info.Text = "";

                // This block writes only m_rect_roi26 and m_lbl_roi26, so drawing it never moves
                // another region's box, even when the two overlap.
                m_rect_roi26.Width = sizex * m_horz_draw_step;
                m_rect_roi26.Height = sizey * m_vert_draw_step;

                double left, top;
                left = start_x * double.Parse(m_tb_kernel_size.Text) * m_horz_draw_step;
                top = start_y * m_vert_draw_step;

                Canvas.SetLeft(m_rect_roi26, left);
                Canvas.SetTop(m_rect_roi26, top);

                m_lbl_roi26.Width = 30D;
                m_lbl_roi26.Height = 20D;

                // A box exactly 30 wide and 20 high gets a label that covers it exactly, since
                // both offsets are 0.
                left = left + (m_rect_roi26.Width / 2.0) - (m_lbl_roi26.Width / 2.0);
                top = top + (m_rect_roi26.Height / 2.0) - (m_lbl_roi26.Height / 2.0);
                Canvas.SetLeft(m_lbl_roi26, left);
                Canvas.SetTop(m_lbl_roi26, top);
            }
            else
            {
                m_rect_roi26.Width = 0D;
                m_rect_roi26.Height = 0D;

                m_lbl_roi26.Width = 0D;
                m_lbl_roi26.Height = 0D;
            }

            // Region 27 uses the same steps and reads entry 27. A failure here leaves regions 28
            // to 31 as last drawn.
            if ((bool)m_cb_roi_enb_27.IsChecked)
            {
                double sizex, sizey, start_x, end_x, start_y, end_y;

                end_x = m_roi_config_info[27].xend;
                start_x = m_roi_config_info[27].xstart;
                start_y = m_roi_config_info[27].ystart;
                end_y = m_roi_config_info[27].yend;

                sizex = ((end_x - start_x + 1) * double.Parse(m_tb_kernel_size.Text));
                sizey = (end_y - start_y) + 1;

                // The end tests compare in kernel columns and lines, while the width and height
                // tests compare in pixels and lines, so for x one condition mixes two units.
                if ((end_x > size_x) || (end_y > size_y) ||
                     (sizex > double.Parse(m_tb_sensor_pixels.Text)) || 
                     (sizey > double.Parse(m_tb_sensor_lines.Text)))
                {
                    m_tb_program_info.Background = System.Windows.Media.Brushes.Red;
                    m_tb_program_info.Text = m_tb_program_info.Text +
                        "Issue with ROI27, ROI not within sensor array size.\n" +
                        "Choose smaller image from common sizes listbox";

                    return;
                }
                else
                    m_tb_program_info.Background = (Brush)brushConverter.ConvertFrom(m_info_normal_color);
                m_tb_program_info.Text = "";

                m_rect_roi27.Width = sizex * m_horz_draw_step;
                m_rect_roi27.Height = sizey * m_vert_draw_step;

                double left, top;
                left = start_x * double.Parse(m_tb_kernel_size.Text) * m_horz_draw_step;
                top = start_y * m_vert_draw_step;

                Canvas.SetLeft(m_rect_roi27, left);
                Canvas.SetTop(m_rect_roi27, top);

                m_lbl_roi27.Width = 30D;
                m_lbl_roi27.Height = 20D;

                left = left + (m_rect_roi27.Width / 2.0) - (m_lbl_roi27.Width / 2.0);
                top = top + (m_rect_roi27.Height / 2.0) - (m_lbl_roi27.Height / 2.0);
                Canvas.SetLeft(m_lbl_roi27, left);
                Canvas.SetTop(m_lbl_roi27, top);
            }
            else
            {
                m_rect_roi27.Width = 0D;
                m_rect_roi27.Height = 0D;

                m_lbl_roi27.Width = 0D;
                m_lbl_roi27.Height = 0D;
            }

            // Region 28 uses the same steps and reads entry 28. A failure here leaves regions 29
            // to 31 as last drawn.
            if ((bool)m_cb_roi_enb_28.IsChecked)
            {
                double sizex, sizey, start_x, end_x, start_y, end_y;

                end_x = m_roi_config_info[28].xend;
                start_x = m_roi_config_info[28].xstart;
                start_y = m_roi_config_info[28].ystart;
                end_y = m_roi_config_info[28].yend;

                // With a kernel of 16 and 1024 pixels, size_x is 63, and xstart 32 with xend 63
                // gives 32 * 16 = 512 pixels.
                sizex = ((end_x - start_x + 1) * double.Parse(m_tb_kernel_size.Text));
                sizey = (end_y - start_y) + 1;

                if ((end_x > size_x) || (end_y > size_y) ||
                     (sizex > double.Parse(m_tb_sensor_pixels.Text)) || 
                     (sizey > double.Parse(m_tb_sensor_lines.Text)))
                {
                    m_tb_program_info.Background = System.Windows.Media.Brushes.Red;
                    m_tb_program_info.Text = m_tb_program_info.Text +
                        "Issue with ROI28, ROI not within sensor array size.\n" +
                        "Choose smaller image from common sizes listbox";

                    return;
                }
                else
                    m_tb_program_info.Background = (Brush)brushConverter.ConvertFrom(m_info_normal_color);
                m_tb_program_info.Text = "";

                m_rect_roi28.Width = sizex * m_horz_draw_step;
                m_rect_roi28.Height = sizey * m_vert_draw_step;

                double left, top;
                // At a step of 0.25 that box starts at 32 * 16 * 0.25 = 128 and is 128 wide.
                left = start_x * double.Parse(m_tb_kernel_size.Text) * m_horz_draw_step;
                top = start_y * m_vert_draw_step;

                Canvas.SetLeft(m_rect_roi28, left);
                Canvas.SetTop(m_rect_roi28, top);

                m_lbl_roi28.Width = 30D;
                m_lbl_roi28.Height = 20D;

                // Its label's left is 128 + 64 - 15 = 177.
                left = left + (m_rect_roi28.Width / 2.0) - (m_lbl_roi28.Width / 2.0);
                top = top + (m_rect_roi28.Height / 2.0) - (m_lbl_roi28.Height / 2.0);
                Canvas.SetLeft(m_lbl_roi28, left);
                Canvas.SetTop(m_lbl_roi28, top);
            }
            else
            {
                m_rect_roi28.Width = 0D;
                m_rect_roi28.Height = 0D;

                m_lbl_roi28.Width = 0D;
                m_lbl_roi28.Height = 0D;
            }

            // Region 29 uses the same steps and reads entry 29. A failure here leaves regions 30
            // and 31 as last drawn.
            if ((bool)m_cb_roi_enb_29.IsChecked)
            {
                double sizex, sizey, start_x, end_x, start_y, end_y;

                end_x = m_roi_config_info[29].xend;
                start_x = m_roi_config_info[29].xstart;
                start_y = m_roi_config_info[29].ystart;
                end_y = m_roi_config_info[29].yend;

                sizex = ((end_x - start_x + 1) * double.Parse(m_tb_kernel_size.Text));
                sizey = (end_y - start_y) + 1;

                if ((end_x > size_x) || (end_y > size_y) ||
                     (sizex > double.Parse(m_tb_sensor_pixels.Text)) || 
                     (sizey > double.Parse(m_tb_sensor_lines.Text)))
                {
                    m_tb_program_info.Background = System.Windows.Media.Brushes.Red;
                    m_tb_program_info.Text = m_tb_program_info.Text +
                        "Issue with ROI29, ROI not within sensor array size.\n" +
                        "Choose smaller image from common sizes listbox";

                    return;
                }
                else
                    m_tb_program_info.Background = (Brush)brushConverter.ConvertFrom(m_info_normal_color);
                // If region 29 is the last enabled region and it passes, this clear leaves the
                // info box empty at the end of the call, since the unchecked regions after it do
                // not touch the box.
                m_tb_program_info.Text = "";

                m_rect_roi29.Width = sizex * m_horz_draw_step;
                m_rect_roi29.Height = sizey * m_vert_draw_step;

                double left, top;
                left = start_x * double.Parse(m_tb_kernel_size.Text) * m_horz_draw_step;
                top = start_y * m_vert_draw_step;

                Canvas.SetLeft(m_rect_roi29, left);
                Canvas.SetTop(m_rect_roi29, top);

                m_lbl_roi29.Width = 30D;
                m_lbl_roi29.Height = 20D;

                // For a box 64 wide and 32 high, the label sits 17 across and 6 down from the
                // box's corner.
                left = left + (m_rect_roi29.Width / 2.0) - (m_lbl_roi29.Width / 2.0);
                top = top + (m_rect_roi29.Height / 2.0) - (m_lbl_roi29.Height / 2.0);
                Canvas.SetLeft(m_lbl_roi29, left);
                Canvas.SetTop(m_lbl_roi29, top);
            }
            else
            {
                // An unchecked region costs only these four assignments, and no text box is parsed
                // on this path.
                m_rect_roi29.Width = 0D;
                m_rect_roi29.Height = 0D;

                m_lbl_roi29.Width = 0D;
                m_lbl_roi29.Height = 0D;
            }

            // Region 30 uses the same steps and reads entry 30. A failure here leaves only region
            // 31 as last drawn.
            if ((bool)m_cb_roi_enb_30.IsChecked)
            {
                double sizex, sizey, start_x, end_x, start_y, end_y;

                end_x = m_roi_config_info[30].xend;
                start_x = m_roi_config_info[30].xstart;
                start_y = m_roi_config_info[30].ystart;
                end_y = m_roi_config_info[30].yend;

                sizex = ((end_x - start_x + 1) * double.Parse(m_tb_kernel_size.Text));
                sizey = (end_y - start_y) + 1;

                // A region can fail only on its own values and the shared limits, so changing the
                // pixel, line or kernel text can make a region that passed before fail now, or the
                // reverse.
                if ((end_x > size_x) || (end_y > size_y) ||
                     (sizex > double.Parse(m_tb_sensor_pixels.Text)) || 
                     (sizey > double.Parse(m_tb_sensor_lines.Text)))
                {
                    m_tb_program_info.Background = System.Windows.Media.Brushes.Red;
                    m_tb_program_info.Text = m_tb_program_info.Text +
                        "Issue with ROI30, ROI not within sensor array size.\n" +
                        "Choose smaller image from common sizes listbox";

                    return;
                }
                else
                    m_tb_program_info.Background = (Brush)brushConverter.ConvertFrom(m_info_normal_color);
                m_tb_program_info.Text = "";

                // Region 30 uses the same draw steps as every other region, so all the boxes share
                // one scale on the canvas.
                m_rect_roi30.Width = sizex * m_horz_draw_step;
                m_rect_roi30.Height = sizey * m_vert_draw_step;

                double left, top;
                left = start_x * double.Parse(m_tb_kernel_size.Text) * m_horz_draw_step;
                top = start_y * m_vert_draw_step;

                Canvas.SetLeft(m_rect_roi30, left);
                Canvas.SetTop(m_rect_roi30, top);

                m_lbl_roi30.Width = 30D;
                m_lbl_roi30.Height = 20D;

                // For a box 100 wide and 60 high, the label is offset 35 across and 20 down from
                // the box's corner.
                left = left + (m_rect_roi30.Width / 2.0) - (m_lbl_roi30.Width / 2.0);
                top = top + (m_rect_roi30.Height / 2.0) - (m_lbl_roi30.Height / 2.0);
                Canvas.SetLeft(m_lbl_roi30, left);
                Canvas.SetTop(m_lbl_roi30, top);
            }
            else
            {
                m_rect_roi30.Width = 0D;
                m_rect_roi30.Height = 0D;

                m_lbl_roi30.Width = 0D;
                m_lbl_roi30.Height = 0D;
            }

            // Region 31 is the last one and reads entry 31, so m_roi_config_info needs at least 32
            // entries whenever this box is checked. A failure here returns with no region left to
            // skip.
            if ((bool)m_cb_roi_enb_31.IsChecked)
            {
                double sizex, sizey, start_x, end_x, start_y, end_y;

                end_x = m_roi_config_info[31].xend;
                start_x = m_roi_config_info[31].xstart;
                start_y = m_roi_config_info[31].ystart;
                end_y = m_roi_config_info[31].yend;

                // With 1024 pixels and a kernel of 8, xstart 120 and xend 127 give 8 * 8 = 64
                // pixels.
                sizex = ((end_x - start_x + 1) * double.Parse(m_tb_kernel_size.Text));
                sizey = (end_y - start_y) + 1;

                if ((end_x > size_x) || (end_y > size_y) ||
                     (sizex > double.Parse(m_tb_sensor_pixels.Text)) || 
                     (sizey > double.Parse(m_tb_sensor_lines.Text)))
                {
                    m_tb_program_info.Background = System.Windows.Media.Brushes.Red;
                    m_tb_program_info.Text = m_tb_program_info.Text +
                        "Issue with ROI31, ROI not within sensor array size.\n" +
                        "Choose smaller image from common sizes listbox";

                    return;
                }
                else
                    m_tb_program_info.Background = (Brush)brushConverter.ConvertFrom(m_info_normal_color);
                // When region 31 is enabled and passes, the call ends with an empty info box and
                // the normal background, whatever earlier calls left there.
                m_tb_program_info.Text = "";

                m_rect_roi31.Width = sizex * m_horz_draw_step;
                m_rect_roi31.Height = sizey * m_vert_draw_step;

                double left, top;
                // At a step of 0.5 that 64-pixel region is 32 wide and starts at 120 * 8 * 0.5 =
                // 480.
                left = start_x * double.Parse(m_tb_kernel_size.Text) * m_horz_draw_step;
                top = start_y * m_vert_draw_step;

                Canvas.SetLeft(m_rect_roi31, left);
                Canvas.SetTop(m_rect_roi31, top);

                m_lbl_roi31.Width = 30D;
                m_lbl_roi31.Height = 20D;

                left = left + (m_rect_roi31.Width / 2.0) - (m_lbl_roi31.Width / 2.0);
                top = top + (m_rect_roi31.Height / 2.0) - (m_lbl_roi31.Height / 2.0);
                Canvas.SetLeft(m_lbl_roi31, left);
                Canvas.SetTop(m_lbl_roi31, top);
            }
            else
            {
                // If every box is unchecked, only the collapse steps run for all 32 regions, and
                // m_tb_program_info keeps the text and background it had before the call.
                m_rect_roi31.Width = 0D;
                m_rect_roi31.Height = 0D;

                m_lbl_roi31.Width = 0D;
                m_lbl_roi31.Height = 0D;
            }
        }
    }
}
