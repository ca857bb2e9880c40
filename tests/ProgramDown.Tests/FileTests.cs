/*
 * Tests ProgramFileAnalysis on Intel hex and Motorola S-record files written to a temporary
 * folder, and tests Crc32. H and S build records with correct checksums so each test can state its
 * data plainly. Pages walks the resulting node list and prints every 256-byte page as its page
 * number and the bytes that differ from 0xFF, which makes an entire parse result comparable as one
 * string. The error cases check which result each malformed file yields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ProgramDown.ClassBase;
using Xunit;
using static ProgramDown.ClassBase.ReturnResult;

namespace ProgramDown.Tests
{
    /// <summary>ProgramFileAnalysis with the page list (LinkList) it builds, and Crc32.</summary>
    public class FileTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own folder, and Dispose deletes it together with its
        /// contents.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "t3files" + Guid.NewGuid().ToString("N"));

        public FileTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        private string Write(string name, params string[] lines)
        {
            string path = Path.Combine(dir, name);
            File.WriteAllLines(path, lines);
            return path;
        }

        private static int Sum(string hex)
        {
            int sum = 0;
            // Adds each two-digit hex pair as one byte, e.g. "0102" gives 3.
            for (int i = 0; i < hex.Length; i += 2)
                sum += Convert.ToInt32(hex.Substring(i, 2), 16);
            return sum;
        }

        /// <summary>An Intel hex record: count, address, type, data and its checksum.</summary>
        private static string H(int address, string type, string data)
        {
            // The byte count is half the number of data hex digits, and the address always takes
            // four hex digits.
            string body = (data.Length / 2).ToString("X2") + address.ToString("X4") + type + data;
            // The checksum is the low byte of 0x100 minus the sum. H(0x0500,"00","1122") sums 02
            // 05 00 00 11 22 to 0x3A and ends with C6.
            return ":" + body + ((byte)(0x100 - Sum(body))).ToString("X2");
        }

        /// <summary>An S-record of type t (1, 2, 3: 2, 3, 4 address bytes) with its checksum.</summary>
        private static string S(char t, int address, string data)
        {
            // Type '1' gets 4 address digits, '2' gets 6 and '3' gets 8.
            string addr = address.ToString("X" + (2 * (t - '0') + 2));
            // The count covers the address bytes, the data bytes and the one checksum byte.
            string body = ((addr.Length + data.Length) / 2 + 1).ToString("X2") + addr + data;
            // S-records use the ones' complement, 0xFF minus the sum. The cast keeps only the low
            // byte.
            return "S" + t + body + ((byte)(0xFF - Sum(body))).ToString("X2");
        }

        /// <summary>The list's pages as (page number, bytes that are not 0xFF as offset:value).</summary>
        private static string Pages(ProgramFileAnalysis pfa)
        {
            Assert.Equal(ComReturnResult.OK, pfa.Returnresult);
            List<string> pages = new List<string>();
            for (Node n = pfa.FileCodeLink.Head; n != null; n = n.Next)
            {
                Assert.Equal(256, n.Data.Length);
                // Offsets and values are printed as two uppercase hex digits, and bytes equal to
                // 0xFF are left out.
                pages.Add(n.Address.ToString("X") + "[" + string.Join(" ", n.Data.Select((b, i) => b == 0xFF ? null : i.ToString("X2") + ":" + b.ToString("X2")).Where(x => x != null)) + "]");
            }
            // The count reported by the list must match the number of nodes the walk found.
            Assert.Equal(pages.Count, pfa.FileCodeLink.GetListLength());
            return string.Join(" ", pages);
        }

        [Fact]
        public void J3_ParseHex_PageList()
        {
            string path = Write("a.hex",
                H(0x0500, "00", "1122"),        // page 5
                H(0x01FE, "00", "33445566"),    // pages 1 and 2, before page 5
                H(0x0500, "00", "0F"),          // over page 5 again: the bytes are ANDed
                H(0x0300, "00", "FFFF"),        // a blank page: removed
                H(0x0000, "04", "0001"),        // linear base 0x10000
                H(0x0020, "00", "AA"),
                H(0x0000, "02", "2000"),        // segment base 0x20000
                H(0x0010, "00", "BB"),
                ":00000001FF",
                H(0x0600, "00", "CC"));         // after the end record: ignored

            // 0x01FE with four bytes spans page 1 (FE, FF) and page 2 (00, 01). Page 5 at offset
            // 00 ends as 0x11 & 0x0F = 0x01. 0x10000+0x20 lands on page 100, and segment
            // 0x2000*16+0x10 lands on page 200. Pages come out in ascending order.
            Assert.Equal("1[FE:33 FF:44] 2[00:55 01:66] 5[00:01 01:22] 100[20:AA] 200[10:BB]", Pages(new ProgramFileAnalysis(path)));
        }

        [Fact]
        public void J3_ParseMot_PageList()
        {
            string path = Write("a.mot",
                "S00600004844521B",
                S('1', 0x0110, "0102"),
                S('2', 0x012345, "03"),
                S('3', 0x00045678, "04"),
                "S9030000FC");

            // S0 and S9 carry no data. 0x012345 goes to page 123 at offset 45, and 0x00045678 goes
            // to page 456 at offset 78.
            Assert.Equal("1[10:01 11:02] 123[45:03] 456[78:04]", Pages(new ProgramFileAnalysis(path)));
        }

        [Fact]
        public void J3_ParseTwoFiles_OnePageList()
        {
            string first = Write("first.hex", H(0x0500, "00", "11"), ":00000001FF");
            Write("second.mot", S('1', 0x0100, "22"), "S9030000FC");

            // Both files are joined with "||", the second given only by its bare name, and their
            // pages merge into one sorted list.
            Assert.Equal("1[00:22] 5[00:11]", Pages(new ProgramFileAnalysis(first + "||second.mot")));
        }

        [Fact]
        public void J3_ParseErrors_GiveTheirResults()
        {
            string good = H(0x0000, "00", "0102");
            // Replacing the last two digits with "00" makes the checksum wrong.
            string badCs = good.Substring(0, good.Length - 2) + "00";
            Dictionary<string, ComReturnResult> cases = new Dictionary<string, ComReturnResult>
            {
                [Write("a.bin", good)] = ComReturnResult.FILE_EXTEN_UN_SUPORT,
                [Write("first.hex", "0200000001020B")] = ComReturnResult.FILE_LAYOUT_ERROR,
                [Write("later.hex", good, "S1050000010204")] = ComReturnResult.FILE_LAYOUT_ERROR,
                [Write("firstcs.hex", badCs)] = ComReturnResult.FILE_LINE_CHECK_ERROR,
                [Write("latercs.hex", good, badCs)] = ComReturnResult.FILE_LINE_CHECK_ERROR,
                [Write("layout.mot", S('1', 0, "01"), good)] = ComReturnResult.FILE_LAYOUT_ERROR,
                [Write("cs.mot", "S104000001FF")] = ComReturnResult.FILE_LINE_CHECK_ERROR,
            };
            foreach (KeyValuePair<string, ComReturnResult> c in cases)
                Assert.True(c.Value == new ProgramFileAnalysis(c.Key).Returnresult, Path.GetFileName(c.Key));
        }

        [Fact]
        public void J13_Crc32_CheckValueAndPiecewise()
        {
            byte[] data = Encoding.ASCII.GetBytes("123456789");
            Crc32 whole = new Crc32();
            whole.Crc(data, data.Length);
            // 0xCBF43926 is the standard CRC-32 check value for the ASCII string "123456789".
            Assert.Equal(0xCBF43926u, whole.Value);

            Crc32 pieces = new Crc32();
            pieces.Crc(data, 4);
            // Crc carries its running value across calls, so two pieces give the same result as
            // the whole.
            pieces.Crc(data.Skip(4).ToArray(), 5);
            Assert.Equal(whole.Value, pieces.Value);
        }
    }
}
