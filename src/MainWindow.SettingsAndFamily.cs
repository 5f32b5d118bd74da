/*
 * Persists the window's current configuration into the application settings store and maps sensor
 * models to sensor families. Closing the window, the File > Exit path and the Options command that
 * sets current values as defaults all reach SaveSettings. SaveSettings copies the 32 per-ROI
 * records from m_roi_config_info and a set of scalar sensor options into
 * Properties.Settings.Default, then writes the store with a single Save call.
 * DetermineSensorFamily groups the PythonSensorType values into four families, using P480_FAMILY
 * as the fallback for any unlisted value. SensorInFamily builds on it and reports whether a model
 * change would stay within the same family.
 */
using System;
using System.Windows;

namespace PYTHONFrameRateCalculator
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Saves the settings when the window closes, then closes the debug window.
        /// </summary>
        private void OnClose(object sender, EventArgs e)
        {
            // Settings are written before the debug window is closed. If SaveSettings throws, for
            // example on an m_roi_config_info array that is too short, this handler stops there
            // and the debug window is not closed by it.
            SaveSettings();

            // m_debug_window must be non-null by the time the window closes, or this call throws
            // after the settings have already been saved.
            m_debug_window.Close();
        }

        /// <summary>
        /// Options > Set Current Values to Defaults: the current values become the start-up
        /// values.
        /// </summary>
        private void OnOptionsSetToDefaults(object sender, RoutedEventArgs e)
        {
            // This uses the same persistence path as closing, but the window stays open. Edits
            // made after this point are only stored by the next SaveSettings call, which happens
            // at the latest when the window closes.
            SaveSettings();
        }

        /// <summary>
        /// File > Exit closes the window, which saves the settings through OnClose.
        /// </summary>
        private void OnFileExit(object sender, RoutedEventArgs e)
        {
            // No direct save happens here. Persistence depends entirely on the close handling, so
            // an exit path that bypasses Close would skip SaveSettings.
            Close();
        }

        /// <summary>
        /// Copies every setting into the application settings and saves them. m_roi_config_info
        /// must hold at least 32 entries. A shorter array throws on the first missing index, and
        /// then nothing is saved, because Save() only runs after all the assignments.
        /// </summary>
        private void SaveSettings()
        {
            // Each block maps array slot N to the settings named RoiN. size_type is cast to int
            // because the setting holds an integer form of the enum. For example, slot 3's
            // size_type and four coordinates land in Roi3SizeType, Roi3Xstart, Roi3Xend,
            // Roi3Ystart and Roi3Yend.
            Properties.Settings.Default.Roi0SizeType = (int)m_roi_config_info[0].size_type;
            // Coordinates are copied unchecked. No start-before-end ordering or range limit is
            // enforced here, so the saved values are exactly what the array holds, invalid ones
            // included.
            Properties.Settings.Default.Roi0Xstart = m_roi_config_info[0].xstart;
            Properties.Settings.Default.Roi0Xend = m_roi_config_info[0].xend;
            Properties.Settings.Default.Roi0Ystart = m_roi_config_info[0].ystart;
            Properties.Settings.Default.Roi0Yend = m_roi_config_info[0].yend;

            // The block pattern repeats per slot with only the index changing. A mismatch between
            // the array index and the number in the setting name would silently store one ROI's
            // values under another ROI's keys.
            Properties.Settings.Default.Roi1SizeType = (int)m_roi_config_info[1].size_type;
            Properties.Settings.Default.Roi1Xstart = m_roi_config_info[1].xstart;
            Properties.Settings.Default.Roi1Xend = m_roi_config_info[1].xend;
            Properties.Settings.Default.Roi1Ystart = m_roi_config_info[1].ystart;
            Properties.Settings.Default.Roi1Yend = m_roi_config_info[1].yend;

            Properties.Settings.Default.Roi2SizeType = (int)m_roi_config_info[2].size_type;
            Properties.Settings.Default.Roi2Xstart = m_roi_config_info[2].xstart;
            Properties.Settings.Default.Roi2Xend = m_roi_config_info[2].xend;
            Properties.Settings.Default.Roi2Ystart = m_roi_config_info[2].ystart;
            Properties.Settings.Default.Roi2Yend = m_roi_config_info[2].yend;

            Properties.Settings.Default.Roi3SizeType = (int)m_roi_config_info[3].size_type;
            Properties.Settings.Default.Roi3Xstart = m_roi_config_info[3].xstart;
            Properties.Settings.Default.Roi3Xend = m_roi_config_info[3].xend;
            Properties.Settings.Default.Roi3Ystart = m_roi_config_info[3].ystart;
            Properties.Settings.Default.Roi3Yend = m_roi_config_info[3].yend;

            Properties.Settings.Default.Roi4SizeType = (int)m_roi_config_info[4].size_type;
            Properties.Settings.Default.Roi4Xstart = m_roi_config_info[4].xstart;
            Properties.Settings.Default.Roi4Xend = m_roi_config_info[4].xend;
            Properties.Settings.Default.Roi4Ystart = m_roi_config_info[4].ystart;
            Properties.Settings.Default.Roi4Yend = m_roi_config_info[4].yend;

            Properties.Settings.Default.Roi5SizeType = (int)m_roi_config_info[5].size_type;
            Properties.Settings.Default.Roi5Xstart = m_roi_config_info[5].xstart;
            Properties.Settings.Default.Roi5Xend = m_roi_config_info[5].xend;
            Properties.Settings.Default.Roi5Ystart = m_roi_config_info[5].ystart;
            Properties.Settings.Default.Roi5Yend = m_roi_config_info[5].yend;

            Properties.Settings.Default.Roi6SizeType = (int)m_roi_config_info[6].size_type;
            Properties.Settings.Default.Roi6Xstart = m_roi_config_info[6].xstart;
            Properties.Settings.Default.Roi6Xend = m_roi_config_info[6].xend;
            Properties.Settings.Default.Roi6Ystart = m_roi_config_info[6].ystart;
            Properties.Settings.Default.Roi6Yend = m_roi_config_info[6].yend;

            Properties.Settings.Default.Roi7SizeType = (int)m_roi_config_info[7].size_type;
            Properties.Settings.Default.Roi7Xstart = m_roi_config_info[7].xstart;
            Properties.Settings.Default.Roi7Xend = m_roi_config_info[7].xend;
            Properties.Settings.Default.Roi7Ystart = m_roi_config_info[7].ystart;
            Properties.Settings.Default.Roi7Yend = m_roi_config_info[7].yend;

            Properties.Settings.Default.Roi8SizeType = (int)m_roi_config_info[8].size_type;
            Properties.Settings.Default.Roi8Xstart = m_roi_config_info[8].xstart;
            Properties.Settings.Default.Roi8Xend = m_roi_config_info[8].xend;
            Properties.Settings.Default.Roi8Ystart = m_roi_config_info[8].ystart;
            Properties.Settings.Default.Roi8Yend = m_roi_config_info[8].yend;

            Properties.Settings.Default.Roi9SizeType = (int)m_roi_config_info[9].size_type;
            Properties.Settings.Default.Roi9Xstart = m_roi_config_info[9].xstart;
            Properties.Settings.Default.Roi9Xend = m_roi_config_info[9].xend;
            Properties.Settings.Default.Roi9Ystart = m_roi_config_info[9].ystart;
            Properties.Settings.Default.Roi9Yend = m_roi_config_info[9].yend;

            Properties.Settings.Default.Roi10SizeType = (int)m_roi_config_info[10].size_type;
            Properties.Settings.Default.Roi10Xstart = m_roi_config_info[10].xstart;
            Properties.Settings.Default.Roi10Xend = m_roi_config_info[10].xend;
            Properties.Settings.Default.Roi10Ystart = m_roi_config_info[10].ystart;
            Properties.Settings.Default.Roi10Yend = m_roi_config_info[10].yend;

            Properties.Settings.Default.Roi11SizeType = (int)m_roi_config_info[11].size_type;
            Properties.Settings.Default.Roi11Xstart = m_roi_config_info[11].xstart;
            Properties.Settings.Default.Roi11Xend = m_roi_config_info[11].xend;
            Properties.Settings.Default.Roi11Ystart = m_roi_config_info[11].ystart;
            Properties.Settings.Default.Roi11Yend = m_roi_config_info[11].yend;

            Properties.Settings.Default.Roi12SizeType = (int)m_roi_config_info[12].size_type;
            Properties.Settings.Default.Roi12Xstart = m_roi_config_info[12].xstart;
            Properties.Settings.Default.Roi12Xend = m_roi_config_info[12].xend;
            Properties.Settings.Default.Roi12Ystart = m_roi_config_info[12].ystart;
            Properties.Settings.Default.Roi12Yend = m_roi_config_info[12].yend;

            Properties.Settings.Default.Roi13SizeType = (int)m_roi_config_info[13].size_type;
            Properties.Settings.Default.Roi13Xstart = m_roi_config_info[13].xstart;
            Properties.Settings.Default.Roi13Xend = m_roi_config_info[13].xend;
            Properties.Settings.Default.Roi13Ystart = m_roi_config_info[13].ystart;
            Properties.Settings.Default.Roi13Yend = m_roi_config_info[13].yend;

            Properties.Settings.Default.Roi14SizeType = (int)m_roi_config_info[14].size_type;
            Properties.Settings.Default.Roi14Xstart = m_roi_config_info[14].xstart;
            Properties.Settings.Default.Roi14Xend = m_roi_config_info[14].xend;
            Properties.Settings.Default.Roi14Ystart = m_roi_config_info[14].ystart;
            Properties.Settings.Default.Roi14Yend = m_roi_config_info[14].yend;

            Properties.Settings.Default.Roi15SizeType = (int)m_roi_config_info[15].size_type;
            Properties.Settings.Default.Roi15Xstart = m_roi_config_info[15].xstart;
            Properties.Settings.Default.Roi15Xend = m_roi_config_info[15].xend;
            Properties.Settings.Default.Roi15Ystart = m_roi_config_info[15].ystart;
            Properties.Settings.Default.Roi15Yend = m_roi_config_info[15].yend;

            // Slot 16 onward follows the same mapping. The blocks are independent, so their order
            // only matters for how far the assignments get before an out-of-range index throws.
            Properties.Settings.Default.Roi16SizeType = (int)m_roi_config_info[16].size_type;
            Properties.Settings.Default.Roi16Xstart = m_roi_config_info[16].xstart;
            Properties.Settings.Default.Roi16Xend = m_roi_config_info[16].xend;
            Properties.Settings.Default.Roi16Ystart = m_roi_config_info[16].ystart;
            Properties.Settings.Default.Roi16Yend = m_roi_config_info[16].yend;

            Properties.Settings.Default.Roi17SizeType = (int)m_roi_config_info[17].size_type;
            Properties.Settings.Default.Roi17Xstart = m_roi_config_info[17].xstart;
            Properties.Settings.Default.Roi17Xend = m_roi_config_info[17].xend;
            Properties.Settings.Default.Roi17Ystart = m_roi_config_info[17].ystart;
            Properties.Settings.Default.Roi17Yend = m_roi_config_info[17].yend;

            Properties.Settings.Default.Roi18SizeType = (int)m_roi_config_info[18].size_type;
            Properties.Settings.Default.Roi18Xstart = m_roi_config_info[18].xstart;
            Properties.Settings.Default.Roi18Xend = m_roi_config_info[18].xend;
            Properties.Settings.Default.Roi18Ystart = m_roi_config_info[18].ystart;
            Properties.Settings.Default.Roi18Yend = m_roi_config_info[18].yend;

            Properties.Settings.Default.Roi19SizeType = (int)m_roi_config_info[19].size_type;
            Properties.Settings.Default.Roi19Xstart = m_roi_config_info[19].xstart;
            Properties.Settings.Default.Roi19Xend = m_roi_config_info[19].xend;
            Properties.Settings.Default.Roi19Ystart = m_roi_config_info[19].ystart;
            Properties.Settings.Default.Roi19Yend = m_roi_config_info[19].yend;

            Properties.Settings.Default.Roi20SizeType = (int)m_roi_config_info[20].size_type;
            Properties.Settings.Default.Roi20Xstart = m_roi_config_info[20].xstart;
            Properties.Settings.Default.Roi20Xend = m_roi_config_info[20].xend;
            Properties.Settings.Default.Roi20Ystart = m_roi_config_info[20].ystart;
            Properties.Settings.Default.Roi20Yend = m_roi_config_info[20].yend;

            Properties.Settings.Default.Roi21SizeType = (int)m_roi_config_info[21].size_type;
            Properties.Settings.Default.Roi21Xstart = m_roi_config_info[21].xstart;
            Properties.Settings.Default.Roi21Xend = m_roi_config_info[21].xend;
            Properties.Settings.Default.Roi21Ystart = m_roi_config_info[21].ystart;
            Properties.Settings.Default.Roi21Yend = m_roi_config_info[21].yend;

            Properties.Settings.Default.Roi22SizeType = (int)m_roi_config_info[22].size_type;
            Properties.Settings.Default.Roi22Xstart = m_roi_config_info[22].xstart;
            Properties.Settings.Default.Roi22Xend = m_roi_config_info[22].xend;
            Properties.Settings.Default.Roi22Ystart = m_roi_config_info[22].ystart;
            Properties.Settings.Default.Roi22Yend = m_roi_config_info[22].yend;

            Properties.Settings.Default.Roi23SizeType = (int)m_roi_config_info[23].size_type;
            Properties.Settings.Default.Roi23Xstart = m_roi_config_info[23].xstart;
            Properties.Settings.Default.Roi23Xend = m_roi_config_info[23].xend;
            Properties.Settings.Default.Roi23Ystart = m_roi_config_info[23].ystart;
            Properties.Settings.Default.Roi23Yend = m_roi_config_info[23].yend;

            Properties.Settings.Default.Roi24SizeType = (int)m_roi_config_info[24].size_type;
            Properties.Settings.Default.Roi24Xstart = m_roi_config_info[24].xstart;
            Properties.Settings.Default.Roi24Xend = m_roi_config_info[24].xend;
            Properties.Settings.Default.Roi24Ystart = m_roi_config_info[24].ystart;
            Properties.Settings.Default.Roi24Yend = m_roi_config_info[24].yend;

            Properties.Settings.Default.Roi25SizeType = (int)m_roi_config_info[25].size_type;
            Properties.Settings.Default.Roi25Xstart = m_roi_config_info[25].xstart;
            Properties.Settings.Default.Roi25Xend = m_roi_config_info[25].xend;
            Properties.Settings.Default.Roi25Ystart = m_roi_config_info[25].ystart;
            Properties.Settings.Default.Roi25Yend = m_roi_config_info[25].yend;

            Properties.Settings.Default.Roi26SizeType = (int)m_roi_config_info[26].size_type;
            Properties.Settings.Default.Roi26Xstart = m_roi_config_info[26].xstart;
            Properties.Settings.Default.Roi26Xend = m_roi_config_info[26].xend;
            Properties.Settings.Default.Roi26Ystart = m_roi_config_info[26].ystart;
            Properties.Settings.Default.Roi26Yend = m_roi_config_info[26].yend;

            Properties.Settings.Default.Roi27SizeType = (int)m_roi_config_info[27].size_type;
            Properties.Settings.Default.Roi27Xstart = m_roi_config_info[27].xstart;
            Properties.Settings.Default.Roi27Xend = m_roi_config_info[27].xend;
            Properties.Settings.Default.Roi27Ystart = m_roi_config_info[27].ystart;
            Properties.Settings.Default.Roi27Yend = m_roi_config_info[27].yend;

            Properties.Settings.Default.Roi28SizeType = (int)m_roi_config_info[28].size_type;
            Properties.Settings.Default.Roi28Xstart = m_roi_config_info[28].xstart;
            Properties.Settings.Default.Roi28Xend = m_roi_config_info[28].xend;
            Properties.Settings.Default.Roi28Ystart = m_roi_config_info[28].ystart;
            Properties.Settings.Default.Roi28Yend = m_roi_config_info[28].yend;

            Properties.Settings.Default.Roi29SizeType = (int)m_roi_config_info[29].size_type;
            Properties.Settings.Default.Roi29Xstart = m_roi_config_info[29].xstart;
            Properties.Settings.Default.Roi29Xend = m_roi_config_info[29].xend;
            Properties.Settings.Default.Roi29Ystart = m_roi_config_info[29].ystart;
            Properties.Settings.Default.Roi29Yend = m_roi_config_info[29].yend;

            Properties.Settings.Default.Roi30SizeType = (int)m_roi_config_info[30].size_type;
            Properties.Settings.Default.Roi30Xstart = m_roi_config_info[30].xstart;
            Properties.Settings.Default.Roi30Xend = m_roi_config_info[30].xend;
            Properties.Settings.Default.Roi30Ystart = m_roi_config_info[30].ystart;
            Properties.Settings.Default.Roi30Yend = m_roi_config_info[30].yend;

            // This is the last ROI block. Settings Roi0 through Roi31 each mirror one slot, so
            // entries past index 31 are never saved. Persisting more ROIs needs both new settings
            // entries and new blocks here.
            Properties.Settings.Default.Roi31SizeType = (int)m_roi_config_info[31].size_type;
            Properties.Settings.Default.Roi31Xstart = m_roi_config_info[31].xstart;
            Properties.Settings.Default.Roi31Xend = m_roi_config_info[31].xend;
            Properties.Settings.Default.Roi31Ystart = m_roi_config_info[31].ystart;
            Properties.Settings.Default.Roi31Yend = m_roi_config_info[31].yend;

            // m_sensor_model and m_rot_mode are enums, so they are stored as their int values.
            // Reloading must cast them back, and the enum values must stay stable for saved
            // settings to keep their meaning.
            Properties.Settings.Default.SensorModel = (int)m_sensor_model;
            // The remaining fields are copied without conversion, so each field's type has to
            // match the type of its setting. m_roi_being_configured is stored alongside the ROI
            // data so the selection can be restored together with the ROIs.
            Properties.Settings.Default.UseEvalKitClk = m_use_eval_kit_clk;
            Properties.Settings.Default.RotMode = (int)m_rot_mode;
            Properties.Settings.Default.BlackLines = m_black_lines;
            Properties.Settings.Default.MultTimer = m_mult_timer_setting;
            Properties.Settings.Default.MuxMode = m_mux_mode;
            Properties.Settings.Default.ExposureSetting = m_exposure_setting;
            Properties.Settings.Default.FrLength = m_fr_length_setting;
            Properties.Settings.Default.RoiEnable = m_rois_enabled;
            Properties.Settings.Default.RoiBeingConfigured = m_roi_being_configured;
            // Save runs once, after every assignment. If any earlier line throws, the stored
            // settings stay as they were, but the values already assigned to
            // Properties.Settings.Default remain changed in memory until something overwrites or
            // saves them.
            Properties.Settings.Default.Save();
        }
        /// <summary>
        /// Maps a sensor model to its family through a switch with fall-through case groups. 0300,
        /// 0500 and 1300 give P1300_FAMILY; 2000 and 5000 give P5000_FAMILY; 10K, 12K, 16K and 25K
        /// give PXK_FAMILY; anything else gives P480_FAMILY. For example, SENSOR_PYTHON_16K
        /// resolves to PXK_FAMILY, while any model outside these lists resolves to P480_FAMILY.
        /// </summary>
        private SensorFamilyType DetermineSensorFamily(PythonSensorType sensor)
        {
            // Every switch branch, including default, assigns retval, so the variable is
            // definitely set at the single return below.
            SensorFamilyType retval;
            switch (sensor)
            {
                // Stacked case labels share one body, so adding a model to a family only takes
                // another label in its group.
                case PythonSensorType.SENSOR_PYTHON_0300:
                case PythonSensorType.SENSOR_PYTHON_0500:
                case PythonSensorType.SENSOR_PYTHON_1300:
                    retval = SensorFamilyType.P1300_FAMILY;
                    break;
                case PythonSensorType.SENSOR_PYTHON_2000:
                case PythonSensorType.SENSOR_PYTHON_5000:
                    retval = SensorFamilyType.P5000_FAMILY;
                    break;
                case PythonSensorType.SENSOR_PYTHON_10K:
                case PythonSensorType.SENSOR_PYTHON_12K:
                case PythonSensorType.SENSOR_PYTHON_16K:
                case PythonSensorType.SENSOR_PYTHON_25K:
                    retval = SensorFamilyType.PXK_FAMILY;
                    break;
                // default also catches enum members with no case of their own and integers cast
                // into PythonSensorType that match no member. A newly added sensor model without a
                // case is therefore classified as P480_FAMILY without any error.
                default:
                    retval = SensorFamilyType.P480_FAMILY;
                    break;
            }
            // The method never returns null or throws for an unknown model; the fallback family is
            // always the answer.
            return retval;
        }

        /// <summary>
        /// Reports whether moving to the future model keeps the sensor family. The current family
        /// is computed from the m_sensor_model field, and the future family from the future
        /// argument, both through DetermineSensorFamily.
        /// </summary>
        private bool SensorInFamily(PythonSensorType current, PythonSensorType future)
        {
            var current_family = DetermineSensorFamily(m_sensor_model);
            var future_family = DetermineSensorFamily(future);
            // For example, a stored model of SENSOR_PYTHON_2000 with future SENSOR_PYTHON_5000
            // gives P5000_FAMILY twice and returns true. SENSOR_PYTHON_1300 against
            // SENSOR_PYTHON_10K gives P1300_FAMILY and PXK_FAMILY and returns false. Any two
            // models that both fall to the default branch compare as the same family.
            if (current_family == future_family)
            {
                return true;
            }
            return false;
        }

    }
}
