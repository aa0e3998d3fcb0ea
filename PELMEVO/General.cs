using System;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Ports;
using System.Globalization;
using System.Threading;

namespace PELMEVO
{
    #region STRUCTURES
    /// <summary>
    /// The return codes used by the Excel classes, where 0 means success.
    /// </summary>
    public struct ExcelError
    {
        public const uint None = 0;
        public const uint Error = 1;
    }
    #endregion

    #region ENUMERATIONS
    public enum HAlign {Nothing, Left, Center, Right, Fill};
    public enum VAlign { Nothing, Top, Center, Bottom, Fill };

    /// <summary>
    /// These values are the numeric constants Excel expects, so they must stay as they are when
    /// passed to chart or border formatting.
    /// </summary>
    public enum XlsBorderWeight
    {
        xlMedium = -4138,
        xlHairline = 1,
        xlThin = 2,
        xlThick = 4
    }

    public enum XlsLineStyle
    {
        xlLineStyleNone = -4142,
        xlDouble = -4119,
        xlDot = -4118,
        xlDash = -4115,
        xlContinuous = 1,
        xlDashDot = 4,
        xlDashDotDot = 5,
        xlSlantDashDot = 13
    }

    public enum XlsMarkerStyle
    {
        xlMarkerStyleX = -4168,
        xlMarkerStylePicture = -4147,
        xlMarkerStyleNone = -4142,
        xlMarkerStyleDot = -4118,
        xlMarkerStyleDash = -4115,
        xlMarkerStyleAutomatic = -4105,
        xlMarkerStyleSquare = 1,
        xlMarkerStyleDiamond = 2,
        xlMarkerStyleTriangle = 3,
        xlMarkerStyleStar = 5,
        xlMarkerStyleCircle = 8,
        xlMarkerStylePlus = 9
    }

    public enum XlsPageBreak
    {
        xlPageBreakNone = -4142,
        xlPageBreakManual = -4135,
        xlPageBreakAutomatic = -4105
    }

    public enum XlsPaperSize
    {
        xlPaperA4 = 9,
        xlPaperLetter = 1
    }
    #endregion

    #region CLASS GENERAL
    public class General
    {
        /// <summary>
        /// Converts an object to a double. The method checks which culture (German or English) may be set and replaces the
        /// "," and "." respectively.
        /// </summary>
        /// <param name="toConvert">value to convert to double value</param>
        /// <returns>the converted object</returns>
        #region DATA CONVERSION
        public static double convertToDouble(object toConvert)
        {
            // An empty string, a null input, or text that cannot be parsed all yield NaN rather
            // than an exception.
            try
            {
                String oldVal = System.Convert.ToString(toConvert);
                if (oldVal != "")
                {
                    String newSign = ".", oldSign = ",";

                    // The check uses the currency decimal separator as a proxy for the number
                    // separator. Any separator other than "." makes "," the expected one. For
                    // example, under de-DE "1.5" is rewritten to "1,5" and parses as 1.5.
                    if (CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator.ToString() != newSign)
                    {
                        newSign = ",";
                        oldSign = ".";
                    }
                    // Only the separator is swapped, so a value that contains both "," and "." can
                    // come out with two of the same mark and then fail to parse.
                    return System.Convert.ToDouble(oldVal.Replace(oldSign, newSign));
                }
                return Double.NaN;
            }
            catch (Exception)
            {
                return Double.NaN;
            }
        }

        /// <summary>
        /// Converts an object to a single value. The method checks which culture (German or English) may be set and replaces the
        /// "," and "." respectively.
        /// </summary>
        /// <param name="toConvert">value to convert to single value</param>
        /// <returns>the converted single value</returns>
        public static float convertToSingle(object toConvert)
        {
            try
            {
                // Follows the same separator rule as convertToDouble.
                String oldVal = System.Convert.ToString(toConvert);
                if (oldVal != "")
                {
                    String newSign = ".", oldSign = ",";

                    if (CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator.ToString() != newSign)
                    {
                        newSign = ",";
                        oldSign = ".";
                    }
                    return System.Convert.ToSingle(oldVal.Replace(oldSign, newSign));
                }
                return Single.NaN;
            }
            catch (Exception)
            {

                return Single.NaN;
            }
        }

        /// <summary>
        /// Converts an object to a int32 value
        /// </summary>
        /// <param name="toConvert">value to convert to int32 value</param>
        /// <returns>the converted int32 value</returns>
        public static Int32 convertToInt32(Object toConvert)
        {
            try
            {
                return System.Convert.ToInt32(toConvert);
            }
            catch (Exception)
            {
                // MaxValue is the failure sentinel, so a genuine MaxValue input cannot be told
                // apart from a failed conversion. The same holds for the other integer converters.
                return Int32.MaxValue;
            }
        }

        /// <summary>
        /// Converts an object to a uint32 value
        /// </summary>
        /// <param name="toConvert">value to convert to uint32 value</param>
        /// <returns>the converted uint32 value</returns>
        public static uint convertToUInt32(Object toConvert)
        {
            try
            {
                return System.Convert.ToUInt32(toConvert);
            }
            catch (Exception)
            {
                return UInt32.MaxValue;
            }
        }

        /// <summary>
        /// Converts an object to a int16 value
        /// </summary>
        /// <param name="toConvert">value to convert to int16 value</param>
        /// <returns>the converted int16 value</returns>
        public static Int16 convertToInt16(object toConvert)
        {
            try
            {
                return System.Convert.ToInt16(toConvert);
            }
            catch (Exception)
            {
                return Int16.MaxValue;
            }
        }

        /// <summary>
        /// Converts an object to a uint16 value
        /// </summary>
        /// <param name="toConvert">value to convert to uint16 value</param>
        /// <returns>the converted uint16 value</returns>
        public static UInt16 convertToUInt16(object toConvert)
        {
            try
            {
                return System.Convert.ToUInt16(toConvert);
            }
            catch (Exception)
            {
                return UInt16.MaxValue;
            }
        }

        /// <summary>
        /// Converts an object to a datetime value. This method manages culture difference de-DE/en-US
        /// </summary>
        /// <param name="toConvert">value to convert to datetime value</param>
        /// <returns>the converted datetime value</returns>
        public static DateTime convertToDateTime(Object toConvert)
        {
            DateTime dt;
            CultureInfo backUpCulture = Thread.CurrentThread.CurrentCulture;
            try
            {
                try
                {
                    // Tries the de-DE format first, so an ambiguous date such as "01.02.2020" is
                    // read as day.month.
                    Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture("de-DE");
                    dt = System.Convert.ToDateTime(toConvert);
                }
                catch (Exception)
                {
                    // If the en-US attempt also throws, the exception propagates after the
                    // culture is reset below.
                    Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture("en-US");
                    dt = System.Convert.ToDateTime(toConvert);
                }
            }
            finally
            {
                // reset culture
                Thread.CurrentThread.CurrentCulture = backUpCulture;
            }

            return dt;
        }

        /// <summary>
        /// Converts a byte array to a string
        /// </summary>
        /// <param name="data">byte aray to convert to string</param>
        /// <param name="startPos">startindex in byte array</param>
        /// <param name="length">length of string</param>
        /// <param name="emptyByte">which byte value represents an empty byte</param>
        /// <returns>the string representation of the byte array</returns>
        public static string convertBytesToString(byte[] data, int startPos, int length, byte emptyByte)
        {
            // Zero bytes and the given empty byte are dropped rather than ending the string, so
            // padding anywhere in the slice disappears. Each byte maps directly to the char with
            // the same code.
            string temp = "";

            for (int i = 0; i < length; i++)
            {
                if (data[startPos + i] != 0 && data[startPos + i] != emptyByte)
                {
                    temp += (char)data[startPos + i];
                }
            }

            return temp;
        }

        /// <summary>
        /// Converts two bytes to int16 (MSB first)
        /// </summary>
        /// <param name="firstByte">the MSB</param>
        /// <param name="secondByte">the LSB</param>
        /// <returns>the converted Int16 value</returns>
        public static short convertBytesToInt16(byte firstByte, byte secondByte)
        {
            byte[] bytes = new byte[2];
            // BitConverter uses machine byte order, so the bytes are reversed here on the
            // assumption of a little-endian host. For example, (0x12, 0x34) gives 0x1234.
            bytes[0] = secondByte;
            bytes[1] = firstByte;

            return BitConverter.ToInt16(bytes, 0);
        }

        /// <summary>
        /// Converts two bytes to uint16 (MSB first)
        /// </summary>
        /// <param name="firstByte">the MSB</param>
        /// <param name="secondByte">the LSB</param>
        /// <returns>the converted UInt16 value</returns>
        public static ushort convertBytesToUInt16(byte firstByte, byte secondByte)
        {
            byte[] bytes = new byte[2];
            bytes[0] = secondByte;
            bytes[1] = firstByte;

            return BitConverter.ToUInt16(bytes, 0);
        }

        /// <summary>
        /// Converts four bytes to int32 (MSB first)
        /// </summary>
        /// <param name="data">byte array from which to fetch the four bytes</param>
        /// <param name="startPos">startindex in byte array and the MSB</param>
        /// <returns>the converted int32 value</returns>
        public static int convertBytesToInt32(byte[] data, int startPos)
        {
            byte[] bytes = new byte[4];
            // Reads data[startPos..startPos+3] big-endian. The caller must ensure startPos + 3 is
            // within the array.
            bytes[0] = data[startPos + 3];
            bytes[1] = data[startPos + 2];
            bytes[2] = data[startPos + 1];
            bytes[3] = data[startPos];

            return BitConverter.ToInt32(bytes, 0);
        }

        /// <summary>
        /// Converts four bytes to uint32 (MSB first)
        /// </summary>
        /// <param name="firstByte">the MSB</param>
        /// <param name="secondByte">the second MSB</param>
        /// <param name="thirdByte">the second LSB</param>
        /// <param name="fourthByte">the LSB</param>
        /// <returns>the converted uint32 value</returns>
        public static uint convertBytesToUInt32(byte firstByte, byte secondByte, byte thirdByte, byte fourthByte)
        {
            byte[] bytes = new byte[4];
            bytes[0] = fourthByte;
            bytes[1] = thirdByte;
            bytes[2] = secondByte;
            bytes[3] = firstByte;

            return BitConverter.ToUInt32(bytes, 0);
        }


        /// <summary>
        /// Converts four bytes to single (MSB first)
        /// </summary>
        /// <param name="data">the byte array from which to fetch the four bytes</param>
        /// <param name="startPos">startindex in byte array and the MSB</param>
        /// <returns>the converted single value</returns>
        public static float convertBytesToFloat(byte[] data, int startPos)
        {
            // The four bytes are the big-endian IEEE 754 single. For example, 3F 80 00 00 gives
            // 1.0f.
            byte[] bytes = new byte[4];
            bytes[0] = data[startPos + 3];
            bytes[1] = data[startPos + 2];
            bytes[2] = data[startPos + 1];
            bytes[3] = data[startPos];

            return BitConverter.ToSingle(bytes, 0);
        }


        /// <summary>
        /// Converts an uint16 value to an array of bytes
        /// </summary>
        /// <param name="value">the value to use for conversion</param>
        /// <returns>an array of two bytes</returns>
        public static byte[] convertUInt16ToBytes(ushort value)
        {
            // The result is in machine byte order, little-endian on Windows, which is the reverse
            // of the MSB-first readers above.
            byte[] buffer = BitConverter.GetBytes(value);

            return buffer;
        }

        /// <summary>
        /// Converts an uint32 value to an array of bytes
        /// </summary>
        /// <param name="value">the value to use for conversion</param>
        /// <returns>an array of four bytes</returns>
        public static byte[] convertUInt16ToBytes(uint value)
        {
            // Despite its name, this overload takes a uint and returns four bytes.
            byte[] buffer = BitConverter.GetBytes(value);

            return buffer;
        }


        /// <summary>
        /// Converts an int16 value to an array of bytes
        /// </summary>
        /// <param name="value">the value to use for conversion</param>
        /// <returns>an array of two bytes</returns>
        public static byte[] convertInt16ToBytes(short value)
        {
            byte[] buffer = BitConverter.GetBytes(value);

            return buffer;
        }


        /// <summary>
        /// Converts an uint32 value to an array of bytes
        /// </summary>
        /// <param name="value">the value to use for conversion</param>
        /// <returns>an array of four bytes</returns>
        public static byte[] convertUInt32ToBytes(uint value)
        {
            byte[] buffer = BitConverter.GetBytes(value);

            return buffer;
        }


        /// <summary>
        /// Converts a string to an array of bytes
        /// </summary>
        /// <param name="value">the value to use for conversion</param>
        /// <returns>an array of bytes</returns>
        public static byte[] convertStringToBytes(string value)
        {
            byte[] buffer = new byte[value.Length];

            for (int i = 0; i < value.Length; i++)
            {
                // Only the low byte of each UTF-16 char is kept, so characters above 0xFF lose
                // information. A null string throws.
                buffer[i] = BitConverter.GetBytes(value.ToCharArray()[i])[0];
            }

            return buffer;
        }


        /// <summary>
        /// Converts a single value to an array of bytes
        /// </summary>
        /// <param name="value">the value to use for conversion</param>
        /// <returns>an array of bytes</returns>
        public static byte[] convertFloatToBytes(float value)
        {
            byte[] buffer = BitConverter.GetBytes(value);

            return buffer;
        }
        #endregion

        #region POSITION LABELS
        /// <summary>
        /// Returns a point e.g. used for location property of a label
        /// </summary>
        public static Point getLocationForLabel(Label refLabel, Label toMove, HAlign hAlignment, VAlign vAlignment)
        {
            Point ret = new Point(0, 0);

            if (refLabel != null && toMove != null)
            {
                #region HOR. ALIGNMENT
                if (hAlignment == HAlign.Nothing)
                {
                    ret.X = toMove.Location.X;
                }
                else if (hAlignment == HAlign.Left)
                {
                    ret.X = refLabel.Location.X;
                }
                else if (hAlignment == HAlign.Center)
                {
                    // Integer division can round the centered position down by one pixel when the
                    // width difference is odd.
                    ret.X = refLabel.Location.X + (refLabel.Width / 2) - (toMove.Width / 2);
                }
                else if (hAlignment == HAlign.Right)
                {
                    ret.X = refLabel.Location.X + refLabel.Width - toMove.Width;
                }    
                #endregion

                #region VER. ALIGNMENT
                if (vAlignment == VAlign.Nothing)
                {
                    ret.Y = toMove.Location.Y;
                }
                else if (vAlignment == VAlign.Top)
                {
                    ret.Y = refLabel.Location.Y;
                }
                else if (vAlignment == VAlign.Center)
                {
                    ret.Y = refLabel.Location.Y + (refLabel.Height / 2) - (toMove.Height / 2);
                }
                else if (vAlignment == VAlign.Bottom)
                {
                    ret.Y = refLabel.Location.Y + refLabel.Height - toMove.Height;
                }
                #endregion
            }

            return ret;
        }

        /// <summary>
        /// Aligns the widest label to refLabel first, then aligns every label, including the
        /// widest, to that widest label. The widest label must be moved before the loop so the
        /// others use its new position.
        /// </summary>
        public static void setPositionForLabelsToHeader(Label refLabel, Label[] label, HAlign hAlignToRef, VAlign vAlignToRef, HAlign hAlignToLongest, VAlign vAlignToLongest)
        {
            if (label.GetLength(0) > 0)
            {
                int idx = 0;
                for (int i = 1; i < label.GetLength(0); i++)
                {
                    // With a strict greater-than, the first of several equally wide labels wins.
                    if (label[i].Width > label[idx].Width)
                    {
                        idx = i;
                    }
                }

                label[idx].Location = General.getLocationForLabel(refLabel, label[idx], hAlignToRef, vAlignToRef);
                for (int i = 0; i < label.GetLength(0); i++)
                {
                    label[i].Location = General.getLocationForLabel(label[idx], label[i], hAlignToLongest, vAlignToLongest);
                }
            }
        }
        #endregion

        #region LOCAL SERIAL PORT STUFF
        /// <summary>
        /// Returns true if the needed values (COM-Port, Baudrate, Parity and StopBits) of the given serial ports matches
        /// </summary>
        /// <param name="port1">one serial port to compare</param>
        /// <param name="port2">another serial port to compare</param>
        /// <returns>true if the needed values (COM-Port, Baudrate, Parity and StopBits) of the given serial ports matches</returns>
        public static bool compareSerialPort(SerialPort port1, SerialPort port2)
        {
            try
            {
                // Parity and StopBits are compared through their names. A null port is caught and
                // reported as not matching.
                if (port1.PortName == port2.PortName
                    && port1.BaudRate == port2.BaudRate
                    && port1.Parity.ToString() == port2.Parity.ToString()
                    && port1.DataBits == port2.DataBits
                    && port1.StopBits.ToString() == port2.StopBits.ToString())
                {
                    return true;
                }
            }
            catch (Exception)
            {
            }

            return false;
        }
        #endregion
    }
    #endregion
}
