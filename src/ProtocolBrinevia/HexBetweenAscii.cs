/*
 * Converts between ASCII hex digits and raw bytes in caller-supplied arrays. AscToHex packs each
 * pair of characters into one byte, high nibble first, accepting either letter case; HexToAsc
 * expands each byte into two uppercase digits. The allocating overloads size the output as half or
 * twice nLen.
 */
using System;

namespace ProtocolBrinevia
{
    public static class HexBetweenAscii
    {
        public static void AscToHex(byte[] bAsc, byte[] bHex, int nLen)
        {
            for (int i = 0; i < nLen / 2; i++)
            {
                // Maps '0'-'9', 'A'-'F' and 'a'-'f' to 0-15; "3F" gives 0x30 from '3' and then ORs
                // in 15 from 'F', making 0x3F.
                byte high = bAsc[i * 2];
                if (high >= 48 && high <= 57)
                {
                    bHex[i] = Convert.ToByte(((high - 48) << 4) & 240);
                }
                else if (high >= 65 && high <= 70)
                {
                    bHex[i] = Convert.ToByte(((high - 55) << 4) & 240);
                }
                else if (high >= 97 && high <= 102)
                {
                    bHex[i] = Convert.ToByte(((high - 87) << 4) & 240);
                }

                // A character outside those ranges adds nothing, and a non-hex high character
                // leaves bHex[i] at its earlier value, since only the high branch assigns.
                byte low = bAsc[i * 2 + 1];
                if (low >= 48 && low <= 57)
                {
                    bHex[i] |= Convert.ToByte((low - 48) & 15);
                }
                else if (low >= 65 && low <= 70)
                {
                    bHex[i] |= Convert.ToByte((low - 55) & 15);
                }
                else if (low >= 97 && low <= 102)
                {
                    bHex[i] |= Convert.ToByte((low - 87) & 15);
                }
            }
        }

        public static byte[] AscToHex(byte[] bAsc, int nLen)
        {
            // An odd length returns null rather than dropping the last character.
            if (nLen % 2 != 0)
            {
                return null;
            }
            byte[] hex = new byte[nLen / 2];
            AscToHex(bAsc, hex, nLen);
            return hex;
        }

        public static void HexToAsc(byte[] bHex, byte[] bAsc, int nLen)
        {
            byte nibble;
            for (int i = 0; i < nLen; i++)
            {
                nibble = Convert.ToByte((bHex[i] >> 4) & 15);
                if (nibble < 10)
                {
                    bAsc[2 * i] = Convert.ToByte(nibble + 48);
                }
                else
                {
                    // Adding 55 maps 10-15 to 'A'-'F', so 0xA5 becomes "A5"; bAsc must hold 2 *
                    // nLen bytes.
                    bAsc[2 * i] = Convert.ToByte(nibble + 55);
                }

                nibble = Convert.ToByte(bHex[i] & 15);
                if (nibble < 10)
                {
                    bAsc[2 * i + 1] = Convert.ToByte(nibble + 48);
                }
                else
                {
                    bAsc[2 * i + 1] = Convert.ToByte(nibble + 55);
                }
            }
        }

        public static byte[] HexToAsc(byte[] bHex, int nLen)
        {
            byte[] asc = new byte[nLen * 2];
            HexToAsc(bHex, asc, nLen);
            return asc;
        }
    }
}
