// Stand-in for the programmer device on the serial port. Request frames come in on standard
// input, reply frames (a 0xFE lead byte, then a frame from the program's own FrameAnalysis.Packet)
// go out on standard output; socat puts it on a device node:
//   socat pty,raw,echo=0,link=/dev/ttyUSB0 exec:'mono Programmer.exe ...'
// Command line: [ID [access password [device series [hardware version [firmware version]]]]]
// (12 hex digits, 8 hex digits, 8 hex digits, 6 hex digits, 4 digits).
// Every reply is computed from the request and from what the device keeps in memory: its ID, the
// keys of the last password block, its settings and counters, the frame count and checksum of
// the last download, the state of the chip in its socket and of a firmware update.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using ProtocolBrinevia;

namespace Programmer
{
    internal static class Programmer
    {
        private const string Broadcast = "999999999999";

        private static string id = "000000000001";
        private static uint password = 0;
        private static uint series = 0x0001000A;

        // Keys of the last password block (0x31, 0x32): the XOR word and the sum word.
        private static byte[] xorKey = new byte[4];
        private static byte[] sumKey = new byte[4];

        // What the connect reply (0xB1) reports, laid out as the program reads it (WinMain.ConnectReply):
        // 0 status, 1 project name, 11 chip name, 21 delay, 23 no-limit flag, 24 count left,
        // 27 successes, 31 failures, 35 mode, 36 fixture flag, 37 ID code (7 bytes),
        // 44 option bytes (15), 59 serial block (21), 80 firmware version (ASCII), 84 hardware
        // version, 87 ID code (9 more bytes), 96 password flag.
        private static byte[] info = new byte[97];

        private static int framesAnnounced, framesReceived;
        private static bool downloading, downloaded, downloadFailed;
        private static uint checksum;
        private static bool chipBlank = true;
        private static uint chipChecksum;
        private static int updateAnnounced, updateReceived;

        private static Stream output;

        private static void Main(string[] args)
        {
            string hardware = "010100";
            string firmware = "1205";
            if (args.Length > 0) id = args[0].PadLeft(12, '0').ToUpperInvariant();
            if (args.Length > 1) password = Convert.ToUInt32(args[1], 16);
            if (args.Length > 2) series = Convert.ToUInt32(args[2], 16);
            if (args.Length > 3) hardware = args[3].PadLeft(6, '0');
            if (args.Length > 4) firmware = args[4].PadLeft(4, '0').Substring(0, 4);

            // A new device: no program, names blank, no limit, serial numbers off, ID code and
            // options erased (FF), the program's own defaults for the block ranges.
            Put(1, Encoding.ASCII.GetBytes(new string(' ', 20)));
            info[23] = 0x11;
            Put(37, Bytes(new string('F', 14)));
            Put(44, Bytes("FFFF0000FFFFFFFFFF00FFFF000000"));
            Put(59, Bytes("1F" + new string('0', 40)));
            Put(80, Encoding.ASCII.GetBytes(firmware));
            Put(84, Bytes(hardware));
            Put(87, Bytes(new string('F', 18)));

            Stream input = Console.OpenStandardInput();
            output = Console.OpenStandardOutput();
            List<byte> buf = new List<byte>();
            Console.Error.WriteLine("programmer ready, ID " + id);
            byte[] chunk = new byte[4096];
            int n;
            while ((n = input.Read(chunk, 0, chunk.Length)) > 0)
            {
                for (int i = 0; i < n; i++) buf.Add(chunk[i]);
                while (true)
                {
                    // Bytes before a start byte are dropped; a frame that fails its checks is
                    // dropped one byte at a time so that a later start byte is found.
                    int start = buf.IndexOf((byte)FrameAnalysis.FrameStatic.START);
                    if (start < 0) { buf.Clear(); break; }
                    buf.RemoveRange(0, start);
                    if (buf.Count < 11) break;
                    int len = buf[9] | buf[10] << 8;
                    if (buf[7] != (byte)FrameAnalysis.FrameStatic.START || len > 4096) { buf.RemoveAt(0); continue; }
                    if (buf.Count < 14 + len) break;
                    byte[] frame = buf.GetRange(0, 14 + len).ToArray();
                    if (!Valid(frame, len)) { buf.RemoveAt(0); continue; }
                    buf.RemoveRange(0, 14 + len);
                    byte[] data = new byte[len];
                    Array.Copy(frame, 11, data, 0, len);
                    string address = Hex(frame, 1, 6);
                    if (address == Broadcast || address == id)
                        Answer(frame[8], data);
                }
            }
        }

        private static bool Valid(byte[] frame, int len)
        {
            byte cs = 0, xor = 0;
            for (int i = 0; i < 11 + len; i++) cs += frame[i];
            for (int i = 0; i < 12 + len; i++) xor ^= i == 11 + len ? cs : frame[i];
            return frame[11 + len] == cs && frame[12 + len] == xor && frame[13 + len] == (byte)FrameAnalysis.FrameStatic.END;
        }

        private static void Answer(byte control, byte[] data)
        {
            string reply;
            switch (control)
            {
                case 0x31: // connect, also the start of a download
                    if (data.Length != 40) return;
                    TakeKeys(data);
                    byte[] state = new byte[97];
                    if (Password(data) != password)
                        state[0] = 0xFF;
                    else
                    {
                        Array.Copy(info, state, 97);
                        state[0] = (byte)(downloadFailed ? 0x02 : 0x00);
                    }
                    reply = Hex(Encode(state), 0, 97);
                    break;
                case 0x32: // configuration: password block, then settings encoded from byte 40
                    if (data.Length < 40) return;
                    TakeKeys(data);
                    if (Password(data) != password) return;
                    byte[] cfg = Decode(data, 40);
                    // 40 flag, 41 "12345678", 45 delay, 47 no-limit flag and count, 51 mode,
                    // 52 fixture flag, 53 ID code (16), 69 option bytes (15), 84 serial block (21).
                    if (cfg.Length == 105)
                    {
                        Array.Copy(cfg, 45, info, 21, 6);
                        Array.Copy(cfg, 51, info, 35, 2);
                        Array.Copy(cfg, 53, info, 37, 7);
                        Array.Copy(cfg, 60, info, 87, 9);
                        Array.Copy(cfg, 69, info, 44, 36);
                        info[96] = cfg[40];
                    }
                    reply = "";
                    break;
                case 0x33: // file header: frame count, project name, chip name, feature code, flash table
                    byte[] head = Decode(data, 0);
                    if (head.Length < 22) return;
                    framesAnnounced = head[0] << 8 | head[1];
                    framesReceived = 0;
                    downloading = true;
                    Array.Copy(head, 2, info, 1, 20);
                    reply = "";
                    break;
                case 0x34: // data page: 256 bytes and the page address, echoed
                    if (data.Length < 3) return;
                    framesReceived++;
                    reply = Hex(data, data.Length - 3, 3);
                    break;
                case 0x35: // end of download with the file checksum
                    byte[] cs = Decode(data, 0);
                    bool complete = downloading && cs.Length == 4 && framesReceived == framesAnnounced;
                    downloading = false;
                    downloadFailed = !complete;
                    if (complete)
                    {
                        checksum = (uint)(cs[0] << 24 | cs[1] << 16 | cs[2] << 8 | cs[3]);
                        downloaded = true;
                    }
                    reply = complete ? "00" : "01";
                    break;
                case 0x36: // disconnect: a download not yet ended is given up
                    downloadFailed |= downloading;
                    downloading = false;
                    reply = "00";
                    break;
                case 0x3A: // write ID
                    if (data.Length != 6) { reply = "01"; break; }
                    id = Hex(data, 0, 6);
                    reply = "00";
                    break;
                case 0x41: // read checksum: status 06, the request's two command bytes, checksum
                    reply = (downloaded ? "06" : "01") + Echo(data) + checksum.ToString("X8");
                    break;
                case 0x42: // online program: status, command bytes, the serial block for the next chip
                    bool ok = downloaded && data.Length >= 23 && (info[23] == 0x11 || AddDecimal(24, 3, -1));
                    if (ok)
                    {
                        AddDecimal(27, 4, 1);
                        chipBlank = false;
                        chipChecksum = checksum;
                        byte[] serial = new byte[21];
                        Array.Copy(data, 2, serial, 0, 21);
                        Put(59, NextSerial(serial));
                    }
                    else
                        AddDecimal(31, 4, 1);
                    reply = (ok ? "00" : "01") + Echo(data) + Hex(info, 59, 21);
                    break;
                case 0x43: // erase (carries the 16-byte ID code) or blank check (the feature code)
                    if (data.Length == 18) chipBlank = true;
                    reply = (chipBlank ? "00" : "01") + Echo(data);
                    break;
                case 0x44: // verify the chip against the last download
                    reply = (!chipBlank && downloaded && chipChecksum == checksum ? "00" : "01") + Echo(data);
                    break;
                case 0x51: // firmware reset: only for this device series; hardware version, status
                    if (data.Length != 4 || (uint)(data[0] << 24 | data[1] << 16 | data[2] << 8 | data[3]) != series) return;
                    updateAnnounced = updateReceived = 0;
                    reply = Hex(info, 84, 3) + "00";
                    break;
                case 0x52: // firmware frame count
                    if (data.Length != 2) return;
                    updateAnnounced = data[0] << 8 | data[1];
                    updateReceived = 0;
                    reply = "0000" + Hex(data, 0, 2);
                    break;
                case 0x53: // firmware content line: status and its address, echoed
                    if (data.Length < 3) return;
                    updateReceived++;
                    reply = "00" + Hex(data, data.Length - 3, 3);
                    break;
                case 0x54: // firmware finish: "00" when every announced line came
                    reply = (updateReceived == updateAnnounced ? "00" : "01") + updateReceived.ToString("X6");
                    break;
                case 0x55: // restart: the device restarts and sends nothing
                    updateAnnounced = updateReceived = 0;
                    return;
                default:
                    return;
            }
            FrameAnalysis.FrameDynamic frame = new FrameAnalysis.FrameDynamic();
            frame.Address = id;
            frame.Control = (byte)(control | 0x80);
            frame.Data = reply;
            byte[] packet = FrameAnalysis.Packet(ref frame);
            output.WriteByte(0xFE);
            output.Write(packet, 0, packet.Length);
            output.Flush();
        }

        // Password block: masked password bytes 3 and 2, nine words (the device series, the XOR
        // word and the sum word last), masked password bytes 1 and 0 (WinMain.Options GetPasswordInf).
        private static void TakeKeys(byte[] block)
        {
            Array.Copy(block, 30, xorKey, 0, 4);
            Array.Copy(block, 34, sumKey, 0, 4);
        }

        private static uint Password(byte[] block)
        {
            int[] at = { 0, 1, 38, 39 };
            byte[] mask = { 18, 52, 86, 120 };
            uint p = 0;
            for (int i = 0; i < 4; i++)
                p = p << 8 | (byte)((block[at[i]] ^ sumKey[i]) - mask[i] - xorKey[i]);
            return p;
        }

        // The program's DecodeData inverts this: XOR with the sum word, then add the XOR word.
        private static byte[] Encode(byte[] plain)
        {
            byte[] b = new byte[plain.Length];
            for (int i = 0; i < b.Length; i++)
                b[i] = (byte)((plain[i] ^ sumKey[i & 3]) + xorKey[i & 3]);
            return b;
        }

        // Inverse of the program's EncodeData(data, from): bytes before from are left as sent.
        private static byte[] Decode(byte[] coded, int from)
        {
            byte[] b = (byte[])coded.Clone();
            for (int i = from; i < b.Length; i++)
                b[i] = (byte)((byte)(b[i] - xorKey[i & 3]) ^ sumKey[i & 3]);
            return b;
        }

        // Serial block: flag (mode digit 1 hex, 2 decimal digits, 3 ASCII; then F off, 9 fixed,
        // 0 counting), start, end, current (8 bytes), increment (4 bytes).
        private static byte[] NextSerial(byte[] s)
        {
            if ((s[0] & 0x0F) != 0) return s;
            uint inc = (uint)(s[17] << 24 | s[18] << 16 | s[19] << 8 | s[20]);
            if (s[0] >> 4 == 1)
            {
                ulong v = 0;
                for (int i = 9; i < 17; i++) v = v << 8 | s[i];
                v += inc;
                for (int i = 16; i >= 9; i--, v >>= 8) s[i] = (byte)v;
                return s;
            }
            bool ascii = s[0] >> 4 == 3;
            string text = ascii ? Encoding.ASCII.GetString(s, 9, 8) : Hex(s, 9, 8);
            int width = ascii ? 8 : 16;
            ulong d;
            if (!ulong.TryParse(text.Trim(), out d)) return s;
            text = (d + inc).ToString().PadLeft(width, ascii ? ' ' : '0');
            text = text.Substring(text.Length - width);
            Array.Copy(ascii ? Encoding.ASCII.GetBytes(text) : Bytes(text), 0, s, 9, 8);
            return s;
        }

        // Counters are kept as decimal digits, as the program shows them.
        private static bool AddDecimal(int at, int length, long delta)
        {
            long v;
            if (!long.TryParse(Hex(info, at, length), out v) || v + delta < 0) return false;
            string text = (v + delta).ToString().PadLeft(length * 2, '0');
            Put(at, Bytes(text.Substring(text.Length - length * 2)));
            return true;
        }

        private static string Echo(byte[] data)
        {
            return data.Length >= 2 ? Hex(data, 0, 2) : "0000";
        }

        private static void Put(int at, byte[] bytes)
        {
            Array.Copy(bytes, 0, info, at, bytes.Length);
        }

        private static string Hex(byte[] bytes, int at, int length)
        {
            byte[] part = new byte[length];
            Array.Copy(bytes, at, part, 0, length);
            return Encoding.ASCII.GetString(HexBetweenAscii.HexToAsc(part, length));
        }

        private static byte[] Bytes(string hex)
        {
            return HexBetweenAscii.AscToHex(Encoding.ASCII.GetBytes(hex), hex.Length);
        }
    }
}
