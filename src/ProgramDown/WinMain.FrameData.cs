/*
 * Builds the hex-text records a flash programmer needs from the form's settings and a chip's flash
 * layout, and works out which flash address ranges a write or erase covers.
 * GetCodeFlashAndDataFlash parses strArrayFlashInf into FlashSection and into static code and data
 * size totals in KB. GetMCUBlockList, GetWriteBlockList, GetFlashInf and GetProgramConfigInf all
 * read those results, so it must run first. The family code in the first two characters of
 * StrMcuFeatureCode decides how erase-control bits and block sizes are worked out, and
 * GetProgramConfigInf and GetWriteBlockList each derive their own erase value from the same radio
 * buttons and check boxes. EncodeData and DecodeData scramble bytes with two words of RandArray,
 * and the remaining handlers set tooltips and show a CRC of a program file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO.Ports;
using System.Text;
using System.Windows.Forms;
using BasicMethod;
using MessageBoxEx;
using ProgramDown.ClassBase;

namespace ProgramDown
{
    public partial class WinMain : Form
    {
        public static int DevSeries = 0x0001000A;
        /// <summary>
        /// Each built-in numeric type in plain and nullable form: decimal, float, double and every
        /// integer width.
        /// </summary>
        private readonly static Type[] numericalTypes = new [] { typeof(decimal), typeof(decimal?), typeof(float), typeof(float?), typeof(double), typeof(double?), typeof(short), typeof(short?), typeof(int), typeof(int?), typeof(long), typeof(long?), typeof(ushort), typeof(ushort?), typeof(uint), typeof(uint?), typeof(ulong), typeof(ulong?), typeof(byte), typeof(byte?), typeof(sbyte), typeof(sbyte?) };
        public static bool ProgramerConnected = false;
        public static string strMCUName = "";
        /// <summary>
        /// Read by substring: characters 0–1 as a hex family code, 2–3 as a sub-code, and 4 as a
        /// decimal digit. The first 8 characters go into the file header, so the string needs at
        /// least 8 characters.
        /// </summary>
        public static string StrMcuFeatureCode = "";
        /// <summary>
        /// Code and data flash sizes in KB, set by GetCodeFlashAndDataFlash and read by
        /// GetProgramConfigInf and GetWriteBlockList; being static, they are shared by every form
        /// instance.
        /// </summary>
        private static int CodeFlashSum = 0;
        private static int DataFlashSum = 0;
        public static string strWriteID = "";
        public static string strDeviceID = "";

        /// <summary>
        /// SerialPort subclass whose Dispose first disposes the base class's private
        /// internalSerialStream, fetched by reflection, and only then runs the normal SerialPort
        /// disposal.
        /// </summary>
        public class ExSerialPort : SerialPort
        {   
            public ExSerialPort() : base()
            { }

            protected override void Dispose(bool disposing)
            {
                // Get rid of the internalSerialStream.
                System.IO.Stream serialStream = (System.IO.Stream)typeof(SerialPort)
                    .GetField("internalSerialStream", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .GetValue(this);
                // The field may be null; any exception from disposing the stream is swallowed so
                // base.Dispose still runs.
                if (serialStream != null)
                {
                    try { serialStream.Dispose(); }
                    catch
                    {}
                }
                // Let the .NET implementation do its work.
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Builds the option record as one hex string: the ID text right-padded with F to 32
        /// characters, then option bytes 21, 20, 5, 4, 6, 11, 15, 26, 23, 22 and 27 in that order.
        /// That gives 62 characters when the ID is at most 32 long. It depends on CodeFlashSum and
        /// DataFlashSum and on StrMcuFeatureCode. Option bytes 7–10 and 12–19 are only bit strings
        /// used to assemble bytes 4, 5 and 6.
        /// </summary>
        private string GetProgramConfigInf()
        {
            string str_ProgramConfigInf = "";
            string option_byte4 = "FF";
            string option_byte5 = "FF";
            string option_byte6 = "FF";
            string option_byte7 = "";
            string option_byte8 = "";
            string option_byte9 = "";
            string option_byte10 = "FF";
            string option_byte11 = "FF";
            string option_byte12 = "";
            string option_byte13 = "";
            string option_byte14 = "";
            string option_byte15 = "FF";
            string option_byte16 = "";
            string option_byte17 = "";
            string option_byte18 = "";
            string option_byte19 = "";
            string option_byte20 = "0000";
            string option_byte21 = "FFFF";
            string option_byte22 = "0000";
            string option_byte23 = "FFFF";
            // Option byte 26 holds the erase-control byte. It stays "00" when no family branch
            // below matches, or for families 08, 0a and 0b when neither erase radio button is
            // checked.
            string option_byte26 = "00";
            string option_byte27 = "00";

            // Families below 06 (first two characters parsed as hex, so they must be valid hex):
            // without data flash, erase all gives 80 and any other choice gives 88. With data
            // flash, checkBox1 adds the 08 bit to A0 or 80, and choosing neither erase mode gives
            // 20.
            if (Convert.ToByte(StrMcuFeatureCode.Substring(0, 2), 16) < 0x06)
            {
                if (DataFlashSum == 0)
                {
                    if (radioButton6.Checked)//全部擦除
                    {
                        option_byte26 = "80";
                    }
                    else//只擦除要写入的块
                    {
                        option_byte26 = "88";
                    }
                }
                else
                {
                    if (radioButton6.Checked)//全部擦除
                    {
                        if (checkBox1.Checked)
                        {
                            option_byte26 = "A8";
                        }
                        else
                        {
                            option_byte26 = "A0";
                        }
                    }
                    else if (radioButton5.Checked)//只擦除要写入的块
                    {
                        if (checkBox1.Checked)
                        {
                            option_byte26 = "88";
                        }
                        else
                        {
                            option_byte26 = "80";
                        }
                    }
                    else//不自动擦除
                    {
                        option_byte26 = "20";
                    }
                }
            }
            else if (StrMcuFeatureCode.Substring(0, 2) == "06")
            {//16K,32K,64K,128K,FxxxB or F096,E74D,only support 32M
                // Families 06 and 07 share one rule: 80 with no data flash; otherwise A0 for erase
                // all, 80 for erase written blocks, and 20 for no automatic erase.
                if (DataFlashSum == 0)
                {
                    option_byte26 = "80";
                }
                else
                {
                    if (radioButton6.Checked)//全部擦除
                    {
                        option_byte26 = "A0";
                    }
                    else if (radioButton5.Checked)//只擦除要写入的块
                    {
                        option_byte26 = "80";
                    }
                    else//不自动擦除
                    {
                        option_byte26 = "20";
                    }
                }

            }
            else if (StrMcuFeatureCode.Substring(0, 2) == "07")
            {//without 128Kch nomal
                if (DataFlashSum == 0)
                {
                    option_byte26 = "80";
                }
                else
                {
                    if (radioButton6.Checked)//全部擦除
                    {
                        option_byte26 = "A0";
                    }
                    else if (radioButton5.Checked)//只擦除要写入的块
                    {
                        option_byte26 = "80";
                    }
                    else//不自动擦除
                    {
                        option_byte26 = "20";
                    }
                }

            }
            else if (StrMcuFeatureCode.Substring(0, 2) == "08")
            {
                // Family 08: erase all gives c0, or e0 when data flash exists. Erase written
                // blocks builds the byte from bits: 0x08 always, 0x80 from checkBox1, 0x20 from
                // checkBox2 only when data flash exists, and 0x40 from checkBox4. For example,
                // checkBox1 plus checkBox4 with no data flash gives 0x88 | 0x40 = C8.
                if (radioButton6.Checked)//全部擦除
                {
                    if (DataFlashSum == 0)
                    {
                        option_byte26 = "c0";
                    }
                    else
                    {
                        option_byte26 = "e0";
                    }
                }
                else if (radioButton5.Checked)
                {
                    int op26 = 0;
                    if (checkBox1.Checked)
                    {
                        op26 = 0x88;
                    }
                    else
                    {
                        op26 = 0x08;
                    }

                    if ((DataFlashSum != 0) && checkBox2.Checked) //0x20
                    {
                        op26 |= 0x20;
                    }

                    if (checkBox4.Checked) //0x40
                    {
                        op26 |= 0x40;
                    }

                    option_byte26 = op26.ToString("X2").PadLeft(2, '0');
                }
            }
            else if ((StrMcuFeatureCode.Substring(0, 2) == "0a") || StrMcuFeatureCode.Substring(0, 2) == "0b")
            {
                // Families 0a and 0b are compared in lowercase only, so "0A" does not match. They
                // follow the 08 rule without the checkBox4 0x40 bit.
                if (radioButton6.Checked)//全部擦除
                {
                    if (DataFlashSum == 0)
                    {
                        option_byte26 = "c0";
                    }
                    else
                    {
                        option_byte26 = "e0";
                    }
                }
                else if (radioButton5.Checked)
                {
                    int op26 = 0;
                    if (checkBox1.Checked)
                    {
                        op26 = 0x88;
                    }
                    else
                    {
                        op26 = 0x08;
                    }
                    if ((DataFlashSum != 0) && checkBox2.Checked)//0x20
                    {
                        op26 |= 0x20;
                    }
                    option_byte26 = op26.ToString("X2").PadLeft(2, '0');
                }

            }

            // Each of checkBox8, 9, 10 and 12 gives a bit of 0 when checked and 1 when not. That
            // bit is copied into the strings for option bytes 4, 5 and 6 (checkBox12 feeds only 4
            // and 5), and the strings for bytes 12, 13 and 14 hold it twice so it fills two bits
            // of byte 6.
            if (checkBox8.Checked)
            {
                option_byte14 = "00";
                option_byte7 = "0";
                option_byte18 = "0";
            }
            else
            {
                option_byte14 = "11";
                option_byte7 = "1";
                option_byte18 = "1";
            }
            if (checkBox9.Checked)
            {
                option_byte13 = "00";
                option_byte8 = "0";
                option_byte19 = "0";
            }
            else
            {
                option_byte13 = "11";
                option_byte8 = "1";
                option_byte19 = "1";
            }
            if (checkBox10.Checked)
            {
                option_byte12 = "00";
                option_byte9 = "0";
                option_byte17 = "0";
            }
            else
            {
                option_byte12 = "11";
                option_byte9 = "1";
                option_byte17 = "1";
            }
            if (checkBox12.Checked)
            {
                option_byte10 = "0";
                option_byte16 = "0";
            }
            else
            {
                option_byte10 = "1";
                option_byte16 = "1";
            }

            // For families below 06, bytes 20–23 come from the combo boxes: each decimal entry is
            // printed as hex and cut to its last four digits, so 300 gives "012c" and 70000
            // (0x11170) gives "1170". Families 06 and above get the fixed values 0000 and FFFF.
            if (Convert.ToByte(StrMcuFeatureCode.Substring(0, 2), 16) < 0x06)
            {
                option_byte20 = Convert.ToString(Convert.ToInt32(comboBox7.Text), 16).PadLeft(4, '0');
                option_byte20 = option_byte20.Substring(option_byte20.Length - 4, 4);
                option_byte21 = Convert.ToString(Convert.ToInt32(comboBox8.Text), 16).PadLeft(4, '0');
                option_byte21 = option_byte21.Substring(option_byte21.Length - 4, 4);
                // Erase all without checkBox1 replaces the comboBox5/comboBox4 range with 0000 up
                // to the last block index. That index is derived from CodeFlashSum in KB, using
                // the block size GetWriteBlockList uses for the same family: 1 KB for 00, 03, 05
                // and 02 (64K gives 003F), 256 bytes for 01 (64*4-1 = 00FF), and 2 KB for 02 with
                // sub-code 52 (001F). Family 04 has no branch and keeps FFFF.
                if (radioButton6.Checked && !checkBox1.Checked)
                {
                    option_byte22 = "0000";
                    if (StrMcuFeatureCode.Substring(0, 2) == "00")
                    {
                        Int32 CodeEnd = (CodeFlashSum - 1);
                        option_byte23 = CodeEnd.ToString("X4").PadLeft(4, '0');
                    }
                    else if (StrMcuFeatureCode.Substring(0, 2) == "01")
                    {
                        Int32 CodeEnd = (CodeFlashSum * 4 - 1);
                        option_byte23 = CodeEnd.ToString("X4").PadLeft(4, '0');
                    }
                    else if (StrMcuFeatureCode.Substring(0, 2) == "02")
                    {
                        if (StrMcuFeatureCode.Substring(2, 2) == "52")
                        {
                            Int32 CodeEnd = (CodeFlashSum / 2 - 1);
                            option_byte23 = CodeEnd.ToString("X4").PadLeft(4, '0');
                        }
                        else
                        {
                            Int32 CodeEnd = (CodeFlashSum - 1);
                            option_byte23 = CodeEnd.ToString("X4").PadLeft(4, '0');
                        }
                    }
                    else if (StrMcuFeatureCode.Substring(0, 2) == "03")
                    {
                        Int32 CodeEnd = (CodeFlashSum - 1);
                        option_byte23 = CodeEnd.ToString("X4").PadLeft(4, '0');
                    }
                    else if (StrMcuFeatureCode.Substring(0, 2) == "05")
                    {
                        Int32 CodeEnd = (CodeFlashSum - 1);
                        option_byte23 = CodeEnd.ToString("X4").PadLeft(4, '0');
                    }
                }
                else
                {
                    option_byte22 = Convert.ToString(Convert.ToInt32(comboBox5.Text), 16).PadLeft(4, '0');
                    option_byte22 = option_byte22.Substring(option_byte22.Length - 4, 4);
                    option_byte23 = Convert.ToString(Convert.ToInt32(comboBox4.Text), 16).PadLeft(4, '0');
                    option_byte23 = option_byte23.Substring(option_byte23.Length - 4, 4);
                }
            }
            else
            {
                option_byte20 = "0000";
                option_byte21 = "FFFF";
                option_byte22 = "0000";
                option_byte23 = "FFFF";
            }

            // Bits are written most significant first and parsed as binary. With checkBox8, 9 and
            // 10 unchecked, byte 6 is "11111111" = "ff"; with all three checked it is "11000000" =
            // "c0". The hex digits come out lowercase.
            option_byte6 = "11" + option_byte12 + option_byte14 + option_byte13;
            option_byte6 = Convert.ToString(Convert.ToByte(option_byte6, 2), 16).PadLeft(2, '0');
            // With only checkBox12 checked, byte 5 is "111" + "0" + "1" + "111" + "1" = "11101111"
            // = "ef"; byte 4 below uses the same layout with bytes 10, 9, 8 and 7.
            option_byte5 = "111" + option_byte16 + "1" + option_byte17 + option_byte19 + option_byte18;
            option_byte5 = Convert.ToString(Convert.ToByte(option_byte5, 2), 16).PadLeft(2, '0');
            option_byte4 = "111" + option_byte10 + "1" + option_byte9 + option_byte8 + option_byte7;
            option_byte4 = Convert.ToString(Convert.ToByte(option_byte4, 2), 16).PadLeft(2, '0');


            // Option byte 11 becomes 20 only when groupBox2 is enabled and radioButton4 is chosen;
            // otherwise it stays FF.
            if (groupBox2.Enabled && radioButton4.Checked)
            {
                option_byte11 = "20";
            }

            // Option byte 15 stays FF unless groupBox7 is enabled and chkextClock is checked. For
            // the first list entry it is 00 when the fifth feature-code character, read as a
            // decimal digit, is 8 or more. Otherwise the combo's decimal value is printed as hex
            // and only its first two digits are kept, so 16 gives "10" and 300 ("12c") gives "12".
            if (groupBox7.Enabled && chkextClock.Checked)
            {
                if (cmbertClock.SelectedIndex == 0)
                {
                    if (Convert.ToInt32(StrMcuFeatureCode.Substring(4, 1)) >= 8)
                    {
                        option_byte15 = "00";
                    }
                    else
                    {
                        option_byte15 = Convert.ToString(Convert.ToInt32(cmbertClock.Text), 16).PadLeft(2, '0').Substring(0, 2);
                    }
                }
                else
                {
                    option_byte15 = Convert.ToString(Convert.ToInt32(cmbertClock.Text), 16).PadLeft(2, '0').Substring(0, 2);
                }
            }
            // The ID text is never cut, so more than 32 characters lengthens the record and shifts
            // every later field.
            str_ProgramConfigInf += txtIDcode.Text.PadRight(32, 'F');
            str_ProgramConfigInf += option_byte21;
            str_ProgramConfigInf += option_byte20;
            str_ProgramConfigInf += option_byte5;
            str_ProgramConfigInf += option_byte4;
            str_ProgramConfigInf += option_byte6;
            str_ProgramConfigInf += option_byte11;
            str_ProgramConfigInf += option_byte15;
            str_ProgramConfigInf += option_byte26;
            str_ProgramConfigInf += option_byte23;
            str_ProgramConfigInf += option_byte22;
            str_ProgramConfigInf += option_byte27;
            return str_ProgramConfigInf;
        }

        /// <summary>
        /// Builds the serial-number record: a mode prefix, start and end addresses of 8 hex digits
        /// each, the current serial, and an 8-digit increment. Hex inputs lose any "0x" and are
        /// left-padded with 0, but are never cut.
        /// </summary>
        private string GetSerialNumberInf()
        {
            string str_SerialNumberInf = "";
            // Control nibble: F when serial control is off; otherwise 9 with chkDisableAddCtr
            // checked, or 0 without. A checked radioButton2, 1 or 7 then puts 1, 2 or 3 in front,
            // so radioButton7 with control on and adding allowed gives "30". With none of them
            // checked, the prefix is a single character.
            string option_byte_5F = "F";

            if (chkSerialNumberControl.Checked)
            {
                if (chkDisableAddCtr.Checked)
                {
                    option_byte_5F = "9";
                }
                else
                {
                    option_byte_5F = "0";
                }
            }
            if (radioButton2.Checked)
            {
                option_byte_5F = "1" + option_byte_5F;
            }
            if (radioButton1.Checked)
            {
                option_byte_5F = "2" + option_byte_5F;
            }
            if (radioButton7.Checked)
            {
                option_byte_5F = "3" + option_byte_5F;
            }
            str_SerialNumberInf = "";
            str_SerialNumberInf += option_byte_5F;
            str_SerialNumberInf += txtStartADD.Text.Replace("0x", "").PadLeft(8, '0');
            str_SerialNumberInf += txtEndADD.Text.Replace("0x", "").PadLeft(8, '0');
            // With radioButton7 the serial is text: padded on the left with spaces to 8
            // characters, cut to 8, and its ASCII bytes passed through
            // BasicMethods.BytearrToString. With radioButton2 or 1 it is hex, padded to 16 digits.
            // Otherwise no serial field is written.
            if (radioButton7.Checked)
            {
                str_SerialNumberInf += (BasicMethods.BytearrToString(Encoding.ASCII.GetBytes(txtCurrentSerial.Text.PadLeft(8, ' ').Substring(0, 8))));

            }
            else if (radioButton2.Checked || radioButton1.Checked)
            {
                str_SerialNumberInf += txtCurrentSerial.Text.Replace("0x", "").PadLeft(16, '0');

            }

            str_SerialNumberInf += txtIncrement.Text.Replace("0x", "").PadLeft(8, '0');
            return str_SerialNumberInf;
        }

        /// <summary>
        /// Builds the file header: DataFrameTotal as 4 lowercase hex digits, the project and MCU
        /// names, the first 8 feature-code characters, and the section table from GetFlashInf.
        /// GetCodeFlashAndDataFlash must already have filled FlashSection.
        /// </summary>
        private string GetFileHeadInf()
        {
            string str_FileHeadInf = "";
            str_FileHeadInf = Convert.ToString(DataFrameTotal, 16).PadLeft(4, '0');
            // Names are padded with spaces or cut to exactly 10 characters. Each char is cast to a
            // byte, which keeps only the low 8 bits of its UTF-16 code, so characters above U+00FF
            // are changed.
            char[] T_NameChars = ProjectName.PadRight(10, ' ').Substring(0, 10).ToCharArray();
            byte[] T_NameBytes = new byte[T_NameChars.Length];
            for (int i = 0; i < T_NameChars.Length; i++)
            {
                T_NameBytes[i] = (byte)T_NameChars[i];
            }
            str_FileHeadInf += BasicMethods.BytearrToString(T_NameBytes);
            T_NameChars = strMCUName.PadRight(10, ' ').Substring(0, 10).ToCharArray();
            T_NameBytes = new byte[T_NameChars.Length];
            for (int i = 0; i < T_NameChars.Length; i++)
            {
                T_NameBytes[i] = (byte)T_NameChars[i];
            }
            str_FileHeadInf += BasicMethods.BytearrToString(T_NameBytes);
            str_FileHeadInf += StrMcuFeatureCode.Substring(0, 8);
            str_FileHeadInf += GetFlashInf();
            return str_FileHeadInf;
        }

        /// <summary>
        /// Reverses EncodeData: each byte first has the matching byte of RandArray[10] subtracted,
        /// then is XORed with the matching byte of RandArray[11], cycling through four bytes by
        /// index (i &amp; 3). Byte arithmetic wraps modulo 256. Example with 0x24, first-word byte
        /// 0x05 and second-word byte 0x0F: 0x24-0x05 = 0x1F, then 0x1F^0x0F = 0x10. Both words must
        /// hold the same values as when the data was encoded.
        /// </summary>
        private string DecodeData(string data)
        {
            Byte[] rxd = BasicMethods.StringToBytearr(data);
            Byte[] UID_Code = BasicMethods.StringToBytearr(RandArray[10].ToString("X8"));
            Byte[] Key = BasicMethods.StringToBytearr(RandArray[11].ToString("X8"));
            for (int i = 0; i < rxd.Length; i++)
            {
                rxd[i] -= UID_Code[i & 0x03];
                rxd[i] ^= Key[i & 0x03];
            }
            return BasicMethods.BytearrToString(rxd);
        }

        /// <summary>
        /// XORs and then adds, the reverse order of DecodeData, so 0x10 becomes 0x1F and then 0x24
        /// with the bytes above. Bytes before Pos are left as they are, and the key byte is still
        /// chosen by absolute index. DecodeData starts at 0, so it restores exactly what was
        /// changed only when Pos is 0.
        /// </summary>
        private string EncodeData(string data, int Pos)
        {
            Byte[] txd = BasicMethods.StringToBytearr(data);
            Byte[] UID_Code = BasicMethods.StringToBytearr(RandArray[10].ToString("X8"));
            Byte[] Key = BasicMethods.StringToBytearr(RandArray[11].ToString("X8"));
            for (int i = Pos; i < txd.Length; i++)
            {
                txd[i] ^= Key[i & 0x03];
                txd[i] += UID_Code[i & 0x03];
            }
            return BasicMethods.BytearrToString(txd);
        }
        #region 提取FlashSection文件标记
        /// <summary>
        /// Serializes the section table: the count as two hex digits, then for each section its
        /// type byte (2 digits), start (8) and size (8) in lowercase hex, 18 characters per
        /// section. The result is right-padded with 0 to 362 characters, which is exactly 2 + 20 ×
        /// 18, so up to 20 sections fit that length; longer tables are not cut.
        /// </summary>
        private string GetFlashInf()
        {
            string str_FlashInf;
            Byte Section_Num = (byte)FlashSectionNum;
            str_FlashInf = Section_Num.ToString("X2");
            for (int i = 0; i < FlashSectionNum; i++)
            {
                str_FlashInf += ((byte)FlashSection[i, 0]).ToString("X2");
                str_FlashInf += Convert.ToString(FlashSection[i, 1], 16).PadLeft(8, '0').Substring(0, 8);
                str_FlashInf += Convert.ToString(FlashSection[i, 2], 16).PadLeft(8, '0').Substring(0, 8);
            }
            str_FlashInf = str_FlashInf.PadRight(362, '0');
            return str_FlashInf;
        }
        #endregion
        #region GetCodeFlashAndDataFlash
        /// <summary>
        /// Parses strArrayFlashInf as triples of hex strings (type, start, size) into FlashSection;
        /// one or two leftover entries are ignored. Types that BasicMethods.IsNum accepts count as
        /// code flash, AA and BB are skipped, and every other type counts as data flash. Both
        /// totals are reset on each call, then shifted right by 10 to whole KB. For example, code
        /// sizes 0x8000 + 0x8000 give 64 and a data size of 0x1000 gives 4, shown as "64K+4K".
        /// </summary>
        private void GetCodeFlashAndDataFlash()
        {
            int i;
            CodeFlashSum = 0;
            DataFlashSum = 0;
            FlashSectionNum = strArrayFlashInf.Length / 3;
            FlashSection = new uint[FlashSectionNum, 3];
            for (i = 0; i < FlashSectionNum; i++)
            {
                FlashSection[i, 0] = Convert.ToUInt32(strArrayFlashInf[3 * i], 16);
                FlashSection[i, 1] = Convert.ToUInt32(strArrayFlashInf[3 * i + 1], 16);
                FlashSection[i, 2] = Convert.ToUInt32(strArrayFlashInf[3 * i + 2], 16);
                if (BasicMethods.IsNum(strArrayFlashInf[3 * i]))
                {
                    CodeFlashSum += Convert.ToInt32(strArrayFlashInf[3 * i + 2], 16);
                }
                else if (strArrayFlashInf[3 * i] != "AA" && strArrayFlashInf[3 * i] != "BB")
                {
                    DataFlashSum += Convert.ToInt32(strArrayFlashInf[3 * i + 2], 16);
                }
            }
            CodeFlashSum >>= 10;
            DataFlashSum >>= 10;
            string T_DataFlashSize = "";
            if (DataFlashSum != 0)
            {
                T_DataFlashSize = "+" + DataFlashSum.ToString() + "K";
            }
            lbDisplayMUCSize.Text = CodeFlashSum.ToString() + "K" + T_DataFlashSize;
        }
        #endregion
        #region GetMCUBlockList
        /// <summary>
        /// Merges sections, other than types AA and BB, into inclusive address ranges [first, last]
        /// in MCUBlockList; a section joins the current range when it starts right after that range
        /// ends. Example: (start 0x0, size 0x400), (0x400, 0x400) and (0xF1000, 0x1000) give [0x0,
        /// 0x7FF] and [0xF1000, 0xF1FFF]. The last range is always added, so an empty table still
        /// yields one [0, 0] entry.
        /// </summary>
        private void GetMCUBlockList()
        {
            uint[] blockRange = new uint[2];
            MCUBlockList = new List<uint[]>();
            for (int i = 0; i < FlashSectionNum; i++)
            {
                if ((FlashSection[i, 0] != 0xaa) && (FlashSection[i, 0] != 0xbb))
                {
                    if (i == 0)
                    {
                        blockRange[0] = FlashSection[0, 1];
                        blockRange[1] = FlashSection[0, 1] + FlashSection[0, 2] - 1;
                    }
                    else
                    {
                        if ((blockRange[1] + 1) == FlashSection[i, 1])
                        {
                            blockRange[1] += FlashSection[i, 2];
                        }
                        else
                        {
                            // A new array is made after adding because the list keeps a reference
                            // to the old one.
                            MCUBlockList.Add(blockRange);
                            blockRange = new uint[2];
                            blockRange[0] = FlashSection[i, 1];
                            blockRange[1] = FlashSection[i, 1] + FlashSection[i, 2] - 1;
                        }
                    }
                }
            }
            MCUBlockList.Add(blockRange);
        }
        #endregion
        #region GetWriteBlockList
        /// <summary>
        /// Sets ProgramControl from the erase options and then fills WriteBlockList with the
        /// inclusive address ranges those bits select. The bit choice mirrors how
        /// GetProgramConfigInf picks option byte 26, but family 09 joins the first group, and
        /// families 08, 0a and 0b use 80/00 instead of 88/08. If no family branch matches,
        /// ProgramControl keeps its previous value.
        /// </summary>
        private void GetWriteBlockList()
        {
            int i;

            int Range_Started = 0;

            uint[] blockRange = new uint[2];

            WriteBlockList = new List<uint[]>();//重新初始化列表

            if (Convert.ToByte(StrMcuFeatureCode.Substring(0, 2), 16) < 0x06 || Convert.ToByte(StrMcuFeatureCode.Substring(0, 2), 16) == 0x09)
            {
                if (DataFlashSum == 0)
                {
                    if (radioButton6.Checked)//全部擦除
                    {
                        ProgramControl = 0x80;
                    }
                    else//只擦除要写入的块
                    {
                        ProgramControl = 0x88;
                    }
                }
                else
                {
                    if (radioButton6.Checked)//全部擦除
                    {
                        if (checkBox1.Checked)
                        {
                            ProgramControl = 0xA8;
                        }
                        else
                        {
                            ProgramControl = 0xA0;
                        }
                    }
                    else if (radioButton5.Checked)//只擦除要写入的块
                    {
                        if (checkBox1.Checked)
                        {
                            ProgramControl = 0x88;
                        }
                        else
                        {
                            ProgramControl = 0x80;
                        }
                    }
                    else//不自动擦除
                    {
                        ProgramControl = 0x20;
                    }
                }
            }
            else if (StrMcuFeatureCode.Substring(0, 2) == "06")
            {//16K,32K,64K,128K,FxxxB
                if (DataFlashSum == 0)
                {
                    ProgramControl = 0x80;
                }
                else
                {
                    if (radioButton6.Checked)//全部擦除
                    {
                        ProgramControl = 0xA0;
                    }
                    else if (radioButton5.Checked)//只擦除要写入的块
                    {
                        ProgramControl = 0x80;
                    }
                    else//不自动擦除
                    {
                        ProgramControl = 0x20;
                    }
                }

            }
            else if (StrMcuFeatureCode.Substring(0, 2) == "07")
            {//without 128Kch normal
                if (DataFlashSum == 0)
                {
                    ProgramControl = 0x80;
                }
                else
                {
                    if (radioButton6.Checked)//全部擦除
                    {
                        ProgramControl = 0xA0;
                    }
                    else if (radioButton5.Checked)//只擦除要写入的块
                    {
                        ProgramControl = 0x80;
                    }
                    else//不自动擦除
                    {
                        ProgramControl = 0x20;
                    }
                }

            }
            else if (StrMcuFeatureCode.Substring(0, 2) == "08")
            {
                if (radioButton6.Checked)
                {
                    if (DataFlashSum != 0)
                    {
                        ProgramControl = 0xe0;
                    }
                    else
                    {
                        ProgramControl = 0xc0;
                    }
                }
                else if (radioButton5.Checked)
                {
                    if (checkBox1.Checked)
                    {
                        ProgramControl = 0x80;
                    }
                    else
                    {
                        ProgramControl = 0x00;
                    }
                    if ((DataFlashSum != 0) && checkBox2.Checked)//擦除DataFlash
                    {
                        ProgramControl |= 0x20;
                    }

                    if (checkBox4.Checked)
                    {
                        ProgramControl |= 0x40;
                    }
                }
            }
            else if (StrMcuFeatureCode.Substring(0, 2) == "0a" || StrMcuFeatureCode.Substring(0, 2) == "0b")
            {
                if (radioButton6.Checked)
                {
                    if (DataFlashSum != 0)
                    {
                        ProgramControl = 0xe0;
                    }
                    else
                    {
                        ProgramControl = 0xc0;
                    }
                }
                else if (radioButton5.Checked)
                {
                    if (checkBox1.Checked)
                    {
                        ProgramControl = 0x80;
                    }
                    else
                    {
                        ProgramControl = 0x00;
                    }
                    if ((DataFlashSum != 0) && checkBox2.Checked)//擦除DataFlash
                    {
                        ProgramControl |= 0x20;
                    }

                    if (checkBox4.Checked)
                    {
                        ProgramControl |= 0x40;
                    }
                }
            }

            // Both 0x80 and 0x08 set means erasing a chosen block range: comboBox5 and comboBox4
            // give the first and last block numbers, turned into byte addresses by the family's
            // block size. With 1 KB blocks, 2 to 5 gives [2<<10, (6<<10)-1] = [0x800, 0x17FF].
            // Family 01 uses 256-byte blocks and family 02 with sub-code 52 uses 2 KB; other
            // families add no range here.
            if ((ProgramControl & 0x88) == 0x88)//擦除指定块
            {
                if (StrMcuFeatureCode.Substring(0, 2) == "00" || StrMcuFeatureCode.Substring(0, 2) == "03" || StrMcuFeatureCode.Substring(0, 2) == "05")
                {//对于RL78/G10以外64/48/32 pin的产品，将擦除范围变为Block为单位
                    blockRange[0] = Convert.ToUInt32(comboBox5.Text);
                    blockRange[0] <<= 0x0a;
                    blockRange[1] = Convert.ToUInt32(comboBox4.Text);
                    blockRange[1] += 1;
                    blockRange[1] <<= 0x0a;
                    blockRange[1] -= 1;
                    WriteBlockList.Add(blockRange);
                    // Replaced so the section loop below starts a separate range instead of
                    // changing the one just added.
                    blockRange = new uint[2];
                }
                else if (StrMcuFeatureCode.Substring(0, 2) == "01")
                {
                    blockRange[0] = Convert.ToUInt32(comboBox5.Text);
                    blockRange[0] <<= 0x08;
                    blockRange[1] = Convert.ToUInt32(comboBox4.Text);
                    blockRange[1] += 1;
                    blockRange[1] <<= 0x08;
                    blockRange[1] -= 1;
                    WriteBlockList.Add(blockRange);
                    blockRange = new uint[2];
                }
                else if (StrMcuFeatureCode.Substring(0, 2) == "02")
                {
                    if (StrMcuFeatureCode.Substring(2, 2) == "52")
                    {
                        blockRange[0] = Convert.ToUInt32(comboBox5.Text);
                        blockRange[0] <<= 0x0b;
                        blockRange[1] = Convert.ToUInt32(comboBox4.Text);
                        blockRange[1] += 1;
                        blockRange[1] <<= 0x0b;
                        blockRange[1] -= 1;
                        WriteBlockList.Add(blockRange);
                        blockRange = new uint[2];
                    }
                    else
                    {
                        blockRange[0] = Convert.ToUInt32(comboBox5.Text);
                        blockRange[0] <<= 0x0a;
                        blockRange[1] = Convert.ToUInt32(comboBox4.Text);
                        blockRange[1] += 1;
                        blockRange[1] <<= 0x0a;
                        blockRange[1] -= 1;
                        WriteBlockList.Add(blockRange);
                        blockRange = new uint[2];
                    }
                }
            }

            // Walks every section and picks it by type and ProgramControl bits. Types with low
            // nibble 0–9 and high nibble 0–4 are code blocks, taken only when 0x80 is set without
            // 0x08. Type 0x55 is taken when 0x40 is set. Any other type except AA and BB is data
            // flash, taken when 0x20 is set. Chosen sections merge when contiguous, even across
            // types.
            for (i = 0; i < FlashSectionNum; i++)
            {
                if ((FlashSection[i, 0] & 0x0f) <= 0x09 && ((FlashSection[i, 0] & 0xf0) < 0x50))
                {//块00-04,块数据
                    // When 0x80 and 0x08 are both set, code blocks are skipped here because their
                    // range came from the combo boxes above.
                    if ((ProgramControl & 0x88) == 0x80)//复位后未擦除
                    {
                        if (Range_Started == 0)
                        {
                            blockRange[0] = FlashSection[i, 1];
                            blockRange[1] = FlashSection[i, 1] + FlashSection[i, 2] - 1;
                            Range_Started = 1;
                        }
                        else
                        {
                            if ((blockRange[1] + 1) == FlashSection[i, 1])
                            {
                                blockRange[1] += FlashSection[i, 2];
                            }
                            else
                            {
                                WriteBlockList.Add(blockRange);
                                blockRange = new uint[2];
                                blockRange[0] = FlashSection[i, 1];
                                blockRange[1] = FlashSection[i, 1] + FlashSection[i, 2] - 1;
                            }
                        }
                    }
                }
                else if (FlashSection[i, 0] == 0x55)
                {
                    if ((ProgramControl & 0x40) == 0x40)//配置字0
                    {
                        if (Range_Started == 0)
                        {
                            blockRange[0] = FlashSection[i, 1];
                            blockRange[1] = FlashSection[i, 1] + FlashSection[i, 2] - 1;
                            Range_Started = 1;
                        }
                        else
                        {
                            if ((blockRange[1] + 1) == FlashSection[i, 1])
                            {
                                blockRange[1] += FlashSection[i, 2];
                            }
                            else
                            {
                                WriteBlockList.Add(blockRange);
                                blockRange = new uint[2];
                                blockRange[0] = FlashSection[i, 1];
                                blockRange[1] = FlashSection[i, 1] + FlashSection[i, 2] - 1;
                            }
                        }
                    }
                }
                else if (FlashSection[i, 0] != 0xaa && FlashSection[i, 0] != 0xbb)
                {//DataFlash
                    if ((ProgramControl & 0x20) == 0x20)
                    {
                        if (Range_Started == 0)
                        {
                            blockRange[0] = FlashSection[i, 1];
                            blockRange[1] = FlashSection[i, 1] + FlashSection[i, 2] - 1;
                            Range_Started = 1;
                        }
                        else
                        {
                            if ((blockRange[1] + 1) == FlashSection[i, 1])
                            {
                                blockRange[1] += FlashSection[i, 2];
                            }
                            else
                            {
                                WriteBlockList.Add(blockRange);
                                blockRange = new uint[2];
                                blockRange[0] = FlashSection[i, 1];
                                blockRange[1] = FlashSection[i, 1] + FlashSection[i, 2] - 1;
                            }
                        }
                    }
                }
            }
            // The open range is added only if at least one section was chosen; with none chosen,
            // the list holds at most the combo-box range.
            if (Range_Started > 0)
            {
                WriteBlockList.Add(blockRange);
            }
        }
        #endregion
        #region IsAddressInMCUMemory
        /// <summary>
        /// Treats BlockId as a 256-byte block number: shifting left by 8 gives its start address,
        /// which must fall inside some MCUBlockList range. GetMCUBlockList must run first. With
        /// range [0x0, 0x7FF], block 7 (0x700) is inside and block 8 (0x800) is not.
        /// </summary>
        private bool IsAddressInMCUMemory(Int32 BlockId)
        {
            bool ret = false;
            uint address = (uint)BlockId;
            address <<= 8;
            for (int i = 0; i < MCUBlockList.Count; i++)
            {
                if (address >= MCUBlockList[i][0] && address < MCUBlockList[i][1])
                {
                    ret = true;
                    break;
                }
            }
            return ret;
        }
        #endregion
        #region IsAddressInWriteMemory
        /// <summary>
        /// Same test against WriteBlockList, which GetWriteBlockList must have built; an empty list
        /// gives false for every block.
        /// </summary>
        private bool IsAddressInWriteMemory(Int32 BlockId)
        {
            bool ret = false;
            uint address = (uint)BlockId;
            address <<= 8;
            for (int i = 0; i < WriteBlockList.Count; i++)
            {
                if (address >= WriteBlockList[i][0] && address < WriteBlockList[i][1])
                {
                    ret = true;
                    break;
                }
            }
            return ret;
        }
        #endregion
        #region 显示工具说明
        // One tooltip for the button, made once rather than on every mouse entry.
        private ToolTip tip = new ToolTip();
        /// <summary>
        /// Sets the hint in Chinese when Language is 1 and in English otherwise; the text is
        /// assigned again on each mouse entry.
        /// </summary>
        private void btnOnlineProgram_MouseEnter(object sender, EventArgs e)
        {
            if (Language == 1)
            {
                tip.SetToolTip(btnOnlineProgram, "当前序列号和Renesas ID可重新设定，其它参数在程序下载时设定！");
            }
            else
            {
                tip.SetToolTip(btnOnlineProgram, "The serial number and Renesas ID can be re set, other parameters are set in the program download！");
            }
        }

        /// <summary>
        /// Unlike the handler above, this makes a new local ToolTip on each mouse entry and
        /// attaches it to btnClearMCU, choosing the text by Language.
        /// </summary>
        private void btnClearMCU_MouseEnter(object sender, EventArgs e)
        {
            ToolTip tip = new ToolTip();
            if (Language == 1)
            {
                tip.SetToolTip(btnClearMCU, "Renesas ID可重新设定，其它参数在程序下载时设定！");
            }
            else
            {
                tip.SetToolTip(btnClearMCU, "The Renesas ID can be re set, other parameters are set in the program download！");
            }
        }

        /// <summary>
        /// Same pattern for btnVerify: a new local ToolTip on each entry, with Chinese or English
        /// text by Language.
        /// </summary>
        private void btnVerify_MouseEnter(object sender, EventArgs e)
        {
            ToolTip tip = new ToolTip();
            if (Language == 1)
            {
                tip.SetToolTip(btnVerify, "Renesas ID可重新设定，其它参数在程序下载时设定！");
            }
            else
            {
                tip.SetToolTip(btnVerify, "The Renesas ID can be re set, other parameters are set in the program download！");
            }

        }
        #endregion

        #region 文件校验,闲置
        /// <summary>
        /// Lets the user pick a .hex or .mot file, parses it with ProgramFileAnalysis, and on
        /// success shows a CRC of its content in hex. Each listed failure result has its own
        /// message, and any other result shows nothing. Dialog and message text follow Language.
        /// </summary>
        private void FileChecksumToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (Language == 1)
            {
                openFileDialog2.Filter = "程序文件(*.hex,*.mot)|*.hex;*.mot" + "|所有文件(*.*)|*.*";
                openFileDialog2.FileName = "程序文件";
            }
            else
            {
                openFileDialog2.Filter = "mot or hex file(*.hex,*.mot)|*.hex;*.mot" + "|All(*.*)|*.*";
                openFileDialog2.FileName = "mot or hex file";
            }
            openFileDialog2.FilterIndex = 1;
            DialogResult dret;
            dret = openFileDialog2.ShowDialog();
            if (dret == DialogResult.OK)
            {
                if (openFileDialog2.FileName == null)
                {
                    if (Language == 1)
                    {
                        MessageBoxEx.MessageBoxEx.Show("请选择下载文件！", "提示");
                    }
                    else
                    {
                        MessageBoxEx.MessageBoxEx.Show("Pls select file！", "Tips");
                    }
                    return;
                }
                ClassBase.ProgramFileAnalysis FileAnalysis = new ClassBase.ProgramFileAnalysis(openFileDialog2.FileName);
                switch (FileAnalysis.Returnresult)
                {
                    case ReturnResult.ComReturnResult.OK:
                        LinkList FileCodeLink = FileAnalysis.FileCodeLink;
                        Node node = FileCodeLink.Head;

                        // Each node becomes a 259-byte record: the first 256 bytes of its data (so
                        // every node needs at least that many), then the low three bytes of its
                        // address, least significant first (0x012345 gives 45 23 01). Records go
                        // to crc.Crc in list order, and crc.Value is shown at the end.
                        Crc32 crc = new Crc32();
                        byte[] data = new byte[259];
                        while (node != null)
                        {
                            Byte[] NodeData = node.Data;
                            int Pos = node.Address;
                            for (int i = 0; i < 256; i++)
                            {
                                data[i] = NodeData[i];
                            }
                            data[256] = (Byte)Pos;
                            data[257] = (Byte)(Pos >> 0x08);
                            data[258] = (Byte)(Pos >> 0x10);
                            crc.Crc(data, 259);
                            node = node.Next;
                        }
                        if (Language == 1)
                        {
                            MessageBoxEx.MessageBoxEx.Show("File CheckSum:" + crc.Value.ToString("X"), "提示");
                        }
                        else
                        {
                            MessageBoxEx.MessageBoxEx.Show("File CheckSum:" + crc.Value.ToString("X"), "Tips");
                        }
                        break;
                    case ReturnResult.ComReturnResult.FILE_EXTEN_UN_SUPORT:
                        if (Language == 1)
                        {
                            MessageBoxEx.MessageBoxEx.Show("不支持的烧录文件格式！", "错误");
                        }
                        else
                        {
                            MessageBoxEx.MessageBoxEx.Show("The file format is not supported！", "Error");
                        }
                        break;
                    case ReturnResult.ComReturnResult.FILE_LAYOUT_ERROR:
                        if (Language == 1)
                        {
                            MessageBoxEx.MessageBoxEx.Show("烧录文件异常！", "错误");
                        }
                        else
                        {
                            MessageBoxEx.MessageBoxEx.Show("File exception！", "Error");
                        }
                        break;
                    case ReturnResult.ComReturnResult.FILE_LINE_CHECK_ERROR:
                        if (Language == 1)
                        {
                            MessageBoxEx.MessageBoxEx.Show("烧录文件行校验错误！", "错误");
                        }
                        else
                        {
                            MessageBoxEx.MessageBoxEx.Show("File checksum error！", "Error");
                        }
                        break;
                    case ReturnResult.ComReturnResult.FILE_IS_NOT_FOR_MCU:
                        if (Language == 1)
                        {
                            MessageBoxEx.MessageBoxEx.Show("烧录文件与单片机不符合！", "错误");
                        }
                        else
                        {
                            MessageBoxEx.MessageBoxEx.Show("File is not fit for MCU！", "Error");
                        }
                        break;
                    default:
                        break;
                }
            }
        }
        #endregion
    }
}
