/*
 * Static helpers for a hex-based device link: byte arrays to and from hex text, integers to hex
 * strings, one hex digit to four binary digits, hex text to ASCII, a two's-complement checksum
 * over hex text, an all-digits test, and writing a row to LogT through an AccessDB instance. No
 * helper keeps state, so they can be called in any order.
 */
using System;
using System.Text;

using BaseAccessDB;
namespace BasicMethod
{
    public static class BasicMethods
    {
        /// <summary>
        /// 字节数组转换为字符串
        /// </summary>
        /// <param name="ByteArr"></param>
        /// <returns></returns>
        public static string BytearrToString(byte[] ByteArr)
        {
            // Each byte adds two lowercase hex digits, padded with a leading zero, so {0x0A, 0xFF}
            // gives "0aff" and an empty array gives an empty string.
            string sRet = "";
            for (int i = 0, len = ByteArr.Length; i < len; i++)
            {
                sRet += (System.Convert.ToString(ByteArr[i], 16)).PadLeft(2, '0');
            }
            return sRet;
        }
        /// <summary>
        /// 字符串转化为字节数组
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static byte[] StringToBytearr(string str)
        {
            // Each pair of characters becomes one byte; with an odd length the last character is
            // ignored, so "abc" gives the single byte 0xAB.
            int bytearrLen = str.Length / 2;
            byte[] byteTmp = new byte[bytearrLen];
            for (int i = 0; i < bytearrLen; i++)
            {
                byteTmp[i] = System.Convert.ToByte(str.Substring(i * 2, 2), 16);
            }
            return byteTmp;
        }
        /// <summary>
        /// 十进制转十六进制
        /// </summary>
        /// <param name="Data"></param>
        /// <returns></returns>
        public static string DecimalToHex(int Data)
        {
            string strDev = "";

            int remainder = 0; string chnum;
            // Peels off low-order digits while Data is 16 or more and prepends them, then adds the
            // final digit with ToString("X"); 300 gives C, then 2, then 1, so "12C", while values
            // under 16, including 0, skip the loop.
            while (Data / 16 > 0)
            {
                remainder = Data % 16;
                chnum = "";
                switch (remainder)
                {
                    case 0:
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                    case 7:
                    case 8:
                    case 9:
                        chnum = remainder.ToString();
                        break;
                    case 10:
                        chnum="A";
                        break;
                    case 11:
                        chnum="B";
                        break;
                    case 12:
                        chnum="C";
                        break;
                    case 13:
                        chnum="D";
                        break;
                    case 14:
                        chnum = "E";
                        break;
                    case 15:
                        chnum="F";
                        break;
                    default:
                        break;
                }
                strDev = chnum + strDev;
                Data /= 16;
            }
            strDev =Data.ToString("X")+strDev;
            return strDev;

        }
        /// <summary>
        /// 十六转二进制
        /// </summary>
        /// <param name="strHex"></param>
        /// <returns></returns>
        public static string HexChangeBinary(string strHex)
        {
            int[] Bin = new int[4];
            string strBin = "";int i = 0; int n;
            switch (strHex)
            {
                case "A": case "a": n = 10; break;
                case "B": case "b": n = 11; break;
                case "C": case "c": n = 12; break;
                case "D": case "d": n = 13; break;
                case "E": case "e": n = 14; break;
                case "F": case "f": n = 15; break;
                // The default branch parses decimal, so only one digit 0–9 or A–F in either case
                // fits; a value of 16 or more needs a fifth bit and overruns Bin.
                default: n = int.Parse(strHex); break;
            }
            // Bits land least significant first in Bin and are read back from index 3 down; "A" is
            // 10, stored as 0,1,0,1 and returned as "1010", and "0" gives "0000".
            for (; n != 0; n /= 2)
            {
                Bin[i++] = n % 2;
            }
            for (int j = 3; j >= 0; j--)
            {
                strBin += Bin[j];
            }
            return strBin.PadLeft(4, '0');
        }
        public static void Writelog(AccessDB opdb, string log, int logtype)
        {
            // A null log is stored as empty text and single quotes are doubled so the text stays
            // inside its SQL literal; the date goes in as DateTime.Now's default string form.
            string cmd = "insert into LogT(LogDate,Log,LogType) values('" + DateTime.Now + "','" + (log ?? "").Replace("'", "''") + "'," + logtype + ")";
            opdb.WriteAccessDB(cmd);


        }
        //把16进制字符串转换为ascii码
        public static string StringToASCII(string str)
        {
            // Same pairing as StringToBytearr, then the bytes are read as ASCII, so "4142" gives
            // "AB".
            int bytearrLen = str.Length / 2;
            byte[] byteTmp = new byte[bytearrLen];
            for (int i = 0; i < bytearrLen; i++)
            {
                byteTmp[i] = System.Convert.ToByte(str.Substring(i * 2, 2), 16);
            }
            return Encoding.ASCII.GetString(byteTmp);
        }
        //取校验位的方法。
        public static byte GetDetectCode(string data) //用来计算检验和
        {
            byte heji = 0;
            int lens = data.Length / 2;
            for (int i = 0; i < lens; i++)
            {
                // The byte sum wraps modulo 256.
                heji += System.Convert.ToByte(data.Substring(i * 2, 2), 16);//2位2位的转化为byte
            }
            // Two's-complement negation of the sum, so the sum plus the result is 0 modulo 256;
            // "0102" sums to 3 and yields 0xFD.
            heji = (byte)(~(heji % 256) + 1);
            return heji;
        }
        /// <summary>
        /// 判断是否全为数字
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool IsNum(string str)
        {
            // An empty string returns true; only ASCII digits pass, so signs, spaces and decimal
            // points fail.
            for (int i = 0; i < str.Length; i++)
            {
                if (str[i] < '0' || str[i] > '9')
                {
                    return false;
                }
            }
            return true;
        }

    }
}
