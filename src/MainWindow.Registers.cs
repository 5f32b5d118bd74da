/*
 * Handles the window's register buttons. The restore handlers copy a default from the per-sensor
 * table m_sensor_info, indexed by m_sensor_model, into a text box and then call Calculate. The
 * show handlers put a register location message into m_tb_program_info. The XStart, XEnd, YStart
 * and YEnd messages are built on each click from m_roi_being_configured and from whether
 * m_sensor_model is SENSOR_PYTHON_480, so they follow the state at that moment. BigIntegerToBinary
 * is a separate helper that turns a non-negative BigInteger into a string of binary digits.
 */
using Microsoft.Win32;
using System.Text;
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
        /// <summary>
        /// Builds the digits from least to most significant by dividing by 2 again and again and
        /// putting each remainder in front, so no reversal pass is needed. Trace for 6: remainder 0
        /// gives "0" and a becomes 3; remainder 1 gives "10" and a becomes 1; remainder 1 gives
        /// "110" and a becomes 0, which ends the loop. The result has no leading zeros and no
        /// prefix. BigInteger is a struct passed by value, so dividing a here does not change the
        /// caller's variable.
        /// </summary>
        public string BigIntegerToBinary(BigInteger a)
        {
            StringBuilder sb = new StringBuilder();

            // Zero would skip the loop and give an empty string, so this branch is what makes it
            // come out as the single digit "0".
            if (a == 0)
            {
                sb.Insert(0, 0);
            }

            // A negative value enters neither this loop nor the zero branch, so it produces an
            // empty string.
            while (a > 0)
            {
                // Inserting at index 0 puts each new, more significant digit in front of those
                // already written. The remainder here is always 0 or 1 and goes in as its string
                // form.
                sb.Insert(0, a % 2);
                // Integer division drops the bit just recorded. The loop stops once a reaches 0.
                a /= 2;
            }

            return sb.ToString();
        }

        private void RestoreBlackLinesDefault(object sender, RoutedEventArgs e)
        {
            // m_sensor_model is cast to int to index m_sensor_info, so each model value needs an
            // entry at that position. Here the field is set as well as the box, whereas the XSM
            // restore only writes its box.
            m_black_lines = m_sensor_info[(int)m_sensor_model].black_lines_demo;
            m_tb_black_lines.Text = m_black_lines.ToString();
            // Calculate runs after both assignments, so anything it reads from the field or the
            // box already holds the restored default.
            Calculate();
        }

        private void ShowBlackLinesRegister(object sender, RoutedEventArgs e)
        {
            // Only replaces the info text and does not call Calculate. The bracketed pair gives
            // the high and low bit of the field inside the numbered register, here bits 7 down to
            // 0 of 197.
            m_tb_program_info.Text = "Black Lines Register Offset: 197[7:0]";
        }

        /// <summary>
        /// Picks one of four per-model XSM delay values by m_mux_mode, writes it into the XSM delay
        /// box and then refreshes the calculation. A mux mode outside 0 to 3 matches no case, so
        /// the box keeps its previous value.
        /// </summary>
        private void RestoreXsmDefault(object sender, RoutedEventArgs e)
        {
            // m_mux_mode only picks which of the four per-model columns is read. Every case uses
            // the same m_sensor_info row.
            switch (m_mux_mode)
            {
                case 0:
                    // Only the text box gets the value, in its ToString form. No field is assigned
                    // here, unlike RestoreBlackLinesDefault.
                    m_tb_xsm_delay.Text = m_sensor_info[(int)m_sensor_model].xsm_delay_mux0_char.ToString();
                    break;
                case 1:
                    m_tb_xsm_delay.Text = m_sensor_info[(int)m_sensor_model].xsm_delay_mux1_char.ToString();
                    break;
                case 2:
                    m_tb_xsm_delay.Text = m_sensor_info[(int)m_sensor_model].xsm_delay_mux2_char.ToString();
                    break;
                case 3:
                    m_tb_xsm_delay.Text = m_sensor_info[(int)m_sensor_model].xsm_delay_mux3_char.ToString();
                    break;
            }

            // Calculate runs even when m_mux_mode matched no case and the box kept its old text.
            Calculate();
        }

        private void ShowXsmRegister(object sender, RoutedEventArgs e)
        {
            // The XSM delay is the upper byte, bits 15:8, of register 193. Like the other
            // fixed-text handlers, this changes no value and does not recalculate.
            m_tb_program_info.Text = "XSM Delay Register Offset: 193[15:8]";
        }

        private void ShowFotDurationRegister(object sender, RoutedEventArgs e)
        {
            // FOT duration is a three-bit field, bits 6:4, inside register 211.
            m_tb_program_info.Text = "FOT Duration Register Offset: 211[6:4]";
        }

        private void ShowDummyLinesRegister(object sender, RoutedEventArgs e)
        {
            // Dummy Lines and Dummy Start share register 224. Lines use bits 3:0 and start uses
            // bits 7:4, so each handler names one half of the same byte.
            m_tb_program_info.Text = "Dummy Lines Register Offset: 224[3:0]";
        }

        private void ShowDummyStartRegister(object sender, RoutedEventArgs e)
        {
            m_tb_program_info.Text = "Dummy Start Register Offset: 224[7:4]";
        }
        private void ShowXlagRegister(object sender, RoutedEventArgs e)
        {
            // The Xlag field is the single bit 3 of register 192, written as the range [3:3].
            m_tb_program_info.Text = "Xlag Register Offset: 192[3:3]";
        }

        private void ShowReferenceLinesRegister(object sender, RoutedEventArgs e)
        {
            m_tb_program_info.Text = "Reference Lines Register Offset: 207[7:0]";        
        }

        private void ShowMultTimerRegister(object sender, RoutedEventArgs e)
        {
            // The multiplier timer, frame length and exposure messages each name a full 16-bit
            // range [15:0] of their own register, 199, 200 and 201.
            m_tb_program_info.Text = "Mult timer0 Register: 199[15:0]";
        }

        private void ShowFrLengthRegister(object sender, RoutedEventArgs e)
        {
            m_tb_program_info.Text = "FR Length Register: 200[15:0]";
        }

        private void ShowExposureRegister(object sender, RoutedEventArgs e)
        {
            m_tb_program_info.Text = "Exposure Register: 201[15:0]";
        }

        private void ShowXsRegister(object sender, RoutedEventArgs e)
        {
            // Unlike the fixed-text handlers, this message depends on the ROI being configured and
            // on the sensor model, so GetXsString looks it up on every click.
            m_tb_program_info.Text = GetXsString();
        }

        private void ShowXeRegister(object sender, RoutedEventArgs e)
        {
            // Same lookup scheme as the X start button, through GetXeString.
            m_tb_program_info.Text = GetXeString();
        }

        private void ShowYsRegister(object sender, RoutedEventArgs e)
        {
            // The message comes from GetYsString and changes with m_roi_being_configured and
            // m_sensor_model.
            m_tb_program_info.Text = GetYsString();
        }

        private void ShowYeRegister(object sender, RoutedEventArgs e)
        {
            // The message comes from GetYeString, with the same selection as the other three ROI
            // messages.
            m_tb_program_info.Text = GetYeString();
        }

        /// <summary>
        /// Returns the register text for the X start of ROI n = m_roi_being_configured. For ROI 0
        /// to 3 the model matters. On SENSOR_PYTHON_480 the 9-bit value is split into bits 7:0 of
        /// register 256 + 2n plus one extra bit in 264 (ROI 0 and 1) or 265 (ROI 2 and 3). On any
        /// other model it is one register at 256 + 3n. ROI 4 to 31 always use 256 + 3n, so ROI 10
        /// gives 256 + 30 = 286.
        /// </summary>
        private string GetXsString()
        {
            // msg starts empty, so an ROI index that matches no case returns an empty string
            // rather than null.
            string msg = "";
            switch (m_roi_being_configured)
            {
                case 0:
                    // The model check appears only in the first four cases. From case 4 on, the
                    // text is the same for all models.
                    if (m_sensor_model == PythonSensorType.SENSOR_PYTHON_480)
                    {
                        // For ROI0 on the 480, the low eight bits are bits 7:0 of 256 and the
                        // ninth bit is bit 0 of 264.
                        msg = "XStart[8:0] Register for ROI0: 256[7:0] and 264[0]";
                    }
                    else
                    {
                        // Non-480 series for ROI 0 to 3: 256, 259, 262, 265, stepping by 3.
                        msg = "XStart Register for ROI0: 256[7:0]";
                    }
                    break;
                case 1:
                    if (m_sensor_model == PythonSensorType.SENSOR_PYTHON_480)
                    {
                        msg = "XStart[8:0] Register for ROI1: 258[7:0] and 264[8]";
                    }
                    else
                    {
                        msg = "XStart Register for ROI1: 259[7:0]";
                    }
                    break;
                case 2:
                    if (m_sensor_model == PythonSensorType.SENSOR_PYTHON_480)
                    {
                        msg = "XStart[8:0] Register for ROI2: 260[7:0] and 265[0]";
                    }
                    else
                    {
                        msg = "XStart Register for ROI2: 262[7:0]";
                    }
                    break;
                case 3:
                    if (m_sensor_model == PythonSensorType.SENSOR_PYTHON_480)
                    {
                        msg = "XStart[8:0] Register for ROI3: 262[7:0] and 265[8]";
                    }
                    else
                    {
                        msg = "XStart Register for ROI3: 265[7:0]";
                    }
                    break;
                case 4:
                    // The non-480 step of 3 continues from here: ROI4 is 256 + 12 = 268, ROI5 is
                    // 271, and so on up to ROI31 at 349.
                    msg = "XStart Register for ROI4: 268[7:0]";
                    break;
                case 5:
                    msg = "XStart Register for ROI5: 271[7:0]";
                    break;
                case 6:
                    msg = "XStart Register for ROI6: 274[7:0]";
                    break;
                case 7:
                    msg = "XStart Register for ROI7: 277[7:0]";
                    break;
                case 8:
                    msg = "XStart Register for ROI8: 280[7:0]";
                    break;
                case 9:
                    msg = "XStart Register for ROI9: 283[7:0]";
                    break;
                case 10:
                    msg = "XStart Register for ROI10: 286[7:0]";
                    break;
                case 11:
                    msg = "XStart Register for ROI11: 289[7:0]";
                    break;
                case 12:
                    msg = "XStart Register for ROI12: 292[7:0]";
                    break;
                case 13:
                    msg = "XStart Register for ROI13: 295[7:0]";
                    break;
                case 14:
                    msg = "XStart Register for ROI14: 298[7:0]";
                    break;
                case 15:
                    msg = "XStart Register for ROI15: 301[7:0]";
                    break;
                case 16:
                    msg = "XStart Register for ROI16: 304[7:0]";
                    break;
                case 17:
                    msg = "XStart Register for ROI17: 307[7:0]";
                    break;
                case 18:
                    msg = "XStart Register for ROI18: 310[7:0]";
                    break;
                case 19:
                    msg = "XStart Register for ROI19: 313[7:0]";
                    break;
                case 20:
                    msg = "XStart Register for ROI20: 316[7:0]";
                    break;
                case 21:
                    msg = "XStart Register for ROI21: 319[7:0]";
                    break;
                case 22:
                    msg = "XStart Register for ROI22: 322[7:0]";
                    break;
                case 23:
                    msg = "XStart Register for ROI23: 325[7:0]";
                    break;
                case 24:
                    msg = "XStart Register for ROI24: 328[7:0]";
                    break;
                case 25:
                    msg = "XStart Register for ROI25: 331[7:0]";
                    break;
                case 26:
                    msg = "XStart Register for ROI26: 334[7:0]";
                    break;
                case 27:
                    msg = "XStart Register for ROI27: 337[7:0]";
                    break;
                case 28:
                    msg = "XStart Register for ROI28: 340[7:0]";
                    break;
                case 29:
                    msg = "XStart Register for ROI29: 343[7:0]";
                    break;
                case 30:
                    msg = "XStart Register for ROI30: 346[7:0]";
                    break;
                case 31:
                    msg = "XStart Register for ROI31: 349[7:0]";
                    break;
            }

            // An index outside 0 to 31 falls through every case, so the caller's info box is set
            // to the empty msg.
            return msg;
        }

        /// <summary>
        /// Uses the same ROI and model selection as GetXsString. Here the X end is the upper byte,
        /// bits 15:8, of the register that holds the X start, so ROI 10 gives 286[15:8]. On the 480
        /// the ninth bit again lives in 264 or 265.
        /// </summary>
        private string GetXeString()
        {
            // Stays empty when m_roi_being_configured is outside 0 to 31.
            string msg = "";
            switch (m_roi_being_configured)
            {
                case 0:
                    if (m_sensor_model == PythonSensorType.SENSOR_PYTHON_480)
                    {
                        // The 480 form pairs the upper byte of 256 with one bit of 264. ROI 0 and
                        // 1 both take their extra bits from 264, ROI 2 and 3 from 265.
                        msg = "XEnd[8:0] Register for ROI0: 256[15:8] and 264[2]";
                    }
                    else
                    {
                        msg = "XEnd Register for ROI0: 256[15:8]";
                    }
                    break;
                case 1:
                    if (m_sensor_model == PythonSensorType.SENSOR_PYTHON_480)
                    {
                        msg = "XEnd[8:0] Register for ROI1: 258[15:8] and 264[8]";
                    }
                    else
                    {
                        msg = "XEnd Register for ROI1: 259[15:8]";
                    }
                    break;
                case 2:
                    if (m_sensor_model == PythonSensorType.SENSOR_PYTHON_480)
                    {
                        msg = "XEnd[8:0] Register for ROI2: 260[15:8] and 265[0]";
                    }
                    else
                    {
                        msg = "XEnd Register for ROI2: 262[15:8]";
                    }
                    break;
                case 3:
                    if (m_sensor_model == PythonSensorType.SENSOR_PYTHON_480)
                    {
                        msg = "XEnd[8:0] Register for ROI3: 262[15:8] and 265[8]";
                    }
                    else
                    {
                        msg = "XEnd Register for ROI3: 265[15:8]";
                    }
                    break;
                case 4:
                    // From ROI4 on, only the single-register form exists, at 256 + 3n with bits
                    // 15:8, regardless of model.
                    msg = "XEnd Register for ROI4: 268[15:8]";
                    break;
                case 5:
                    msg = "XEnd Register for ROI5: 271[15:8]";
                    break;
                case 6:
                    msg = "XEnd Register for ROI6: 274[15:8]";
                    break;
                case 7:
                    msg = "XEnd Register for ROI7: 277[15:8]";
                    break;
                case 8:
                    msg = "XEnd Register for ROI8: 280[15:8]";
                    break;
                case 9:
                    msg = "XEnd Register for ROI9: 283[15:8]";
                    break;
                case 10:
                    msg = "XEnd Register for ROI10: 286[15:8]";
                    break;
                case 11:
                    msg = "XEnd Register for ROI11: 289[15:8]";
                    break;
                case 12:
                    msg = "XEnd Register for ROI12: 292[15:8]";
                    break;
                case 13:
                    msg = "XEnd Register for ROI13: 295[15:8]";
                    break;
                case 14:
                    msg = "XEnd Register for ROI14: 298[15:8]";
                    break;
                case 15:
                    msg = "XEnd Register for ROI15: 301[15:8]";
                    break;
                case 16:
                    msg = "XEnd Register for ROI16: 304[15:8]";
                    break;
                case 17:
                    msg = "XEnd Register for ROI17: 307[15:8]";
                    break;
                case 18:
                    msg = "XEnd Register for ROI18: 310[15:8]";
                    break;
                case 19:
                    msg = "XEnd Register for ROI19: 313[15:8]";
                    break;
                case 20:
                    msg = "XEnd Register for ROI20: 316[15:8]";
                    break;
                case 21:
                    msg = "XEnd Register for ROI21: 319[15:8]";
                    break;
                case 22:
                    msg = "XEnd Register for ROI22: 322[15:8]";
                    break;
                case 23:
                    msg = "XEnd Register for ROI23: 325[15:8]";
                    break;
                case 24:
                    msg = "XEnd Register for ROI24: 328[15:8]";
                    break;
                case 25:
                    msg = "XEnd Register for ROI25: 331[15:8]";
                    break;
                case 26:
                    msg = "XEnd Register for ROI26: 334[15:8]";
                    break;
                case 27:
                    msg = "XEnd Register for ROI27: 337[15:8]";
                    break;
                case 28:
                    msg = "XEnd Register for ROI28: 340[15:8]";
                    break;
                case 29:
                    msg = "XEnd Register for ROI29: 343[15:8]";
                    break;
                case 30:
                    msg = "XEnd Register for ROI30: 346[15:8]";
                    break;
                case 31:
                    msg = "XEnd Register for ROI31: 349[15:8]";
                    break;

            }

            // ShowXeRegister puts this result straight into the info box, including the empty
            // string for an unmatched index.
            return msg;
        }

        /// <summary>
        /// Y start sits one register after X start. On the 480 for ROI 0 to 3 it is at 257 + 2n,
        /// and a 10-bit value is split into bits 7:0 of that register plus a two-bit piece of 264
        /// or 265. Otherwise it is at 257 + 3n, so ROI 4 gives 257 + 12 = 269. Out-of-range indexes
        /// return the empty initial msg.
        /// </summary>
        private string GetYsString()
        {
            string msg = "";
            switch (m_roi_being_configured)
            {
                case 0:
                    if (m_sensor_model == PythonSensorType.SENSOR_PYTHON_480)
                    {
                        // ROI0 takes bits 5:4 of 264 and ROI1 takes bits 13:12 of the same
                        // register. ROI2 and ROI3 use the same bit positions in 265.
                        msg = "YStart[9:0] Register for ROI0: 257[7:0] and 264[5:4]";
                    }
                    else
                    {
                        // Non-480 series for ROI 0 to 3: 257, 260, 263, 266.
                        msg = "YStart Register for ROI0: 257[12:0]";
                    }
                    break;
                case 1:
                    if (m_sensor_model == PythonSensorType.SENSOR_PYTHON_480)
                    {
                        msg = "YStart[9:0] Register for ROI1: 259[7:0] and 264[13:12]";
                    }
                    else
                    {
                        msg = "YStart Register for ROI1: 260[12:0]";
                    }
                    break;
                case 2:
                    if (m_sensor_model == PythonSensorType.SENSOR_PYTHON_480)
                    {
                        msg = "YStart[9:0] Register for ROI2: 261[7:0] and 265[5:4]";
                    }
                    else
                    {
                        msg = "YStart Register for ROI2: 263[12:0]";
                    }
                    break;
                case 3:
                    if (m_sensor_model == PythonSensorType.SENSOR_PYTHON_480)
                    {
                        msg = "YStart[9:0] Register for ROI3: 263[7:0] and 265[13:12]";
                    }
                    else
                    {
                        msg = "YStart Register for ROI3: 266[12:0]";
                    }
                    break;
                case 4:
                    // As with the X messages, from ROI4 the model no longer matters and the step
                    // of 3 continues, ending at 257 + 93 = 350 for ROI31.
                    msg = "YStart Register for ROI4: 269[7:0]";
                    break;
                case 5:
                    msg = "YStart Register for ROI5: 272[7:0]";
                    break;
                case 6:
                    msg = "YStart Register for ROI6: 275[7:0]";
                    break;
                case 7:
                    msg = "YStart Register for ROI7: 278[7:0]";
                    break;
                case 8:
                    msg = "YStart Register for ROI8: 281[7:0]";
                    break;
                case 9:
                    msg = "YStart Register for ROI9: 284[7:0]";
                    break;
                case 10:
                    msg = "YStart Register for ROI10: 287[7:0]";
                    break;
                case 11:
                    msg = "YStart Register for ROI11: 290[7:0]";
                    break;
                case 12:
                    msg = "YStart Register for ROI12: 293[7:0]";
                    break;
                case 13:
                    msg = "YStart Register for ROI13: 296[7:0]";
                    break;
                case 14:
                    msg = "YStart Register for ROI14: 299[7:0]";
                    break;
                case 15:
                    msg = "YStart Register for ROI15: 302[7:0]";
                    break;
                case 16:
                    msg = "YStart Register for ROI16: 305[7:0]";
                    break;
                case 17:
                    msg = "YStart Register for ROI17: 308[7:0]";
                    break;
                case 18:
                    msg = "YStart Register for ROI18: 311[7:0]";
                    break;
                case 19:
                    msg = "YStart Register for ROI19: 314[7:0]";
                    break;
                case 20:
                    msg = "YStart Register for ROI20: 317[7:0]";
                    break;
                case 21:
                    msg = "YStart Register for ROI21: 320[7:0]";
                    break;
                case 22:
                    msg = "YStart Register for ROI22: 323[7:0]";
                    break;
                case 23:
                    msg = "YStart Register for ROI23: 326[7:0]";
                    break;
                case 24:
                    msg = "YStart Register for ROI24: 329[7:0]";
                    break;
                case 25:
                    msg = "YStart Register for ROI25: 332[7:0]";
                    break;
                case 26:
                    msg = "YStart Register for ROI26: 335[7:0]";
                    break;
                case 27:
                    msg = "YStart Register for ROI27: 338[7:0]";
                    break;
                case 28:
                    msg = "YStart Register for ROI28: 341[7:0]";
                    break;
                case 29:
                    msg = "YStart Register for ROI29: 344[7:0]";
                    break;
                case 30:
                    msg = "YStart Register for ROI30: 347[7:0]";
                    break;
                case 31:
                    msg = "YStart Register for ROI31: 350[7:0]";
                    break;
            }

            // Returns whichever case matched, or the empty string.
            return msg;
        }

        /// <summary>
        /// Y end comes one register after Y start. On models other than the 480, and for every ROI
        /// from 4 on, it is at 258 + 3n, so ROI 31 gives 258 + 93 = 351. On the 480 for ROI 0 to 3
        /// it is the upper byte 15:8 of the Y start register 257 + 2n, plus two bits of 264 or 265.
        /// </summary>
        private string GetYeString()
        {
            string msg = "";
            switch (m_roi_being_configured)
            {
                case 0:
                    if (m_sensor_model == PythonSensorType.SENSOR_PYTHON_480)
                    {
                        // ROI0 takes bits 7:6 of 264, just above the Y start bits 5:4 from
                        // GetYsString. ROI1 takes 15:14, just above 13:12.
                        msg = "YEnd[9:0] Register for ROI0: 257[15:8] and 264[7:6]";
                    }
                    else
                    {
                        // Non-480 series for ROI 0 to 3: 258, 261, 264, 267.
                        msg = "YEnd Register for ROI0: 258[12:0]";
                    }
                    break;
                case 1:
                    if (m_sensor_model == PythonSensorType.SENSOR_PYTHON_480)
                    {
                        msg = "YEnd[9:0] Register for ROI1: 259[15:8] and 264[15:14]";
                    }
                    else
                    {
                        msg = "YEnd Register for ROI1: 261[12:0]";
                    }
                    break;
                case 2:
                    if (m_sensor_model == PythonSensorType.SENSOR_PYTHON_480)
                    {
                        msg = "YEnd[9:0] Register for ROI2: 261[15:8] and 265[7:6]";
                    }
                    else
                    {
                        msg = "YEnd Register for ROI2: 264[12:0]";
                    }
                    break;
                case 3:
                    if (m_sensor_model == PythonSensorType.SENSOR_PYTHON_480)
                    {
                        msg = "YEnd[9:0] Register for ROI3: 263[15:8] and 265[15:14]";
                    }
                    else
                    {
                        msg = "YEnd Register for ROI3: 267[12:0]";
                    }
                    break;
                case 4:
                    // For ROI 4 to 31 the text is the same for every sensor model.
                    msg = "YEnd Register for ROI4: 270[12:0]";
                    break;
                case 5:
                    msg = "YEnd Register for ROI5: 273[12:0]";
                    break;
                case 6:
                    msg = "YEnd Register for ROI6: 276[12:0]";
                    break;
                case 7:
                    msg = "YEnd Register for ROI7: 279[12:0]";
                    break;
                case 8:
                    msg = "YEnd Register for ROI8: 282[12:0]";
                    break;
                case 9:
                    msg = "YEnd Register for ROI9: 285[12:0]";
                    break;
                case 10:
                    msg = "YEnd Register for ROI10: 288[12:0]";
                    break;
                case 11:
                    msg = "YEnd Register for ROI11: 291[12:0]";
                    break;
                case 12:
                    msg = "YEnd Register for ROI12: 294[12:0]";
                    break;
                case 13:
                    msg = "YEnd Register for ROI13: 297[12:0]";
                    break;
                case 14:
                    msg = "YEnd Register for ROI14: 300[7:0]";
                    break;
                case 15:
                    msg = "YEnd Register for ROI15: 303[7:0]";
                    break;
                case 16:
                    msg = "YEnd Register for ROI16: 306[7:0]";
                    break;
                case 17:
                    msg = "YEnd Register for ROI17: 309[7:0]";
                    break;
                case 18:
                    msg = "YEnd Register for ROI18: 312[7:0]";
                    break;
                case 19:
                    msg = "YEnd Register for ROI19: 315[7:0]";
                    break;
                case 20:
                    msg = "YEnd Register for ROI20: 318[7:0]";
                    break;
                case 21:
                    msg = "YEnd Register for ROI21: 321[7:0]";
                    break;
                case 22:
                    msg = "YEnd Register for ROI22: 324[7:0]";
                    break;
                case 23:
                    msg = "YEnd Register for ROI23: 327[7:0]";
                    break;
                case 24:
                    msg = "YEnd Register for ROI24: 330[7:0]";
                    break;
                case 25:
                    msg = "YEnd Register for ROI25: 333[7:0]";
                    break;
                case 26:
                    msg = "YEnd Register for ROI26: 336[7:0]";
                    break;
                case 27:
                    msg = "YEnd Register for ROI27: 339[7:0]";
                    break;
                case 28:
                    msg = "YEnd Register for ROI28: 342[7:0]";
                    break;
                case 29:
                    msg = "YEnd Register for ROI29: 345[7:0]";
                    break;
                case 30:
                    msg = "YEnd Register for ROI30: 348[7:0]";
                    break;
                case 31:
                    msg = "YEnd Register for ROI31: 351[7:0]";
                    break;
            }

            // Empty when no case matched. Otherwise this is the one message chosen above.
            return msg;
        }
    }
}
