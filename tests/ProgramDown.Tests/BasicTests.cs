/*
 * Tests the static hex, checksum and log helpers and the AccessDB wrapper against a copy of the
 * built Access database. Each test gets its own temporary copy, which is removed in Dispose, so
 * inserts never reach the shipped file. Rows flattens a query into "a|b|c" strings and closes both
 * the reader and the connection, which lets a test pass the result straight to Assert.Contains.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BaseAccessDB;
using BasicMethod;
using Xunit;

namespace ProgramDown.Tests
{
    /// <summary>BasicMethods, and AccessDB on a copy of the built Data.mdb.</summary>
    public class BasicTests : IDisposable
    {
        /// <summary>
        /// A new GUID is used for each test instance, so every test works on a separate file.
        /// </summary>
        private readonly string file = Path.Combine(Path.GetTempPath(), "t3data" + Guid.NewGuid().ToString("N") + ".mdb");

        public BasicTests()
        {
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data.mdb"), file);
        }

        public void Dispose()
        {
            File.Delete(file);
        }

        /// <summary>An AccessDB as WinMain_Load makes it (Jet 4.0) on the copy.</summary>
        private AccessDB Db() => new AccessDB("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + file);

        /// <summary>Every row of a query, its columns joined by '|'.</summary>
        private static List<string> Rows(AccessDB db, string sql, int columns)
        {
            List<string> rows = new List<string>();
            var odr = db.GetOdr(sql);
            while (odr.Read())
            {
                // Only the first column goes through ToString; later columns are joined by
                // concatenation, so a null value adds nothing between the bars.
                string row = odr[0].ToString();
                for (int i = 1; i < columns; i++)
                    row += "|" + odr[i];
                rows.Add(row);
            }
            odr.Close();
            db.CloseDB();
            return rows;
        }

        [Fact]
        public void BasicMethods_HexConversions()
        {
            // BytearrToString writes two lowercase digits per byte. StringToBytearr drops the odd
            // trailing nibble, so "0AfF1" gives 0A FF.
            Assert.Equal("000aff", BasicMethods.BytearrToString(new byte[] { 0x00, 0x0A, 0xFF }));
            Assert.Equal(new byte[] { 0x0A, 0xFF }, BasicMethods.StringToBytearr("0AfF1"));
            Assert.Equal("AB", BasicMethods.StringToASCII("4142"));
            // DecimalToHex writes uppercase digits without padding, so 0 gives "0" and 256 gives
            // "100".
            Assert.Equal("0", BasicMethods.DecimalToHex(0));
            Assert.Equal("1A", BasicMethods.DecimalToHex(26));
            Assert.Equal("100", BasicMethods.DecimalToHex(256));
            Assert.Equal("A0", BasicMethods.DecimalToHex(160));
            // HexChangeBinary always returns four bits, so 3 becomes "0011".
            Assert.Equal("1010", BasicMethods.HexChangeBinary("a"));
            Assert.Equal("0011", BasicMethods.HexChangeBinary("3"));
        }

        [Fact]
        public void BasicMethods_GetDetectCode_IsHexLineChecksum()
        {
            // The bytes 03+00+30+00+02+33+7A add up to 0xE2, and 0x100-0xE2 gives 0x1E. 80808080
            // adds up to 0x200, whose low byte gives 0.
            Assert.Equal(0x1E, BasicMethods.GetDetectCode("0300300002337A"));   // :0300300002337A1E
            Assert.Equal(0xFD, BasicMethods.GetDetectCode("0102"));
            Assert.Equal(0x00, BasicMethods.GetDetectCode("80808080"));
        }

        [Fact]
        public void BasicMethods_IsNum()
        {
            Assert.True(BasicMethods.IsNum("0123456789"));
            // An empty string counts as a number. Spaces, letters and full-width digits do not.
            Assert.True(BasicMethods.IsNum(""));
            Assert.False(BasicMethods.IsNum("12A"));
            Assert.False(BasicMethods.IsNum("1 2"));
            Assert.False(BasicMethods.IsNum("\uFF11"));   // a full-width digit
        }

        [Fact]
        public void BasicMethods_Writelog_RowInLogT()
        {
            AccessDB db = Db();
            BasicMethods.Writelog(db, "file 'a.hex' downloaded", 2);
            BasicMethods.Writelog(db, null, 3);

            List<string> rows = Rows(db, "select Log,LogType,LogDate from LogT", 3);
            // "file 'a.hex' downloaded|2|" is 26 characters long, so a longer row must also carry
            // a LogDate. The null message is stored as an empty Log, hence the row "|3|...".
            Assert.Contains(rows, r => r.StartsWith("file 'a.hex' downloaded|2|") && r.Length > 26);
            Assert.Contains(rows, r => r.StartsWith("|3|") && r.Length > 3);
        }

        [Fact]
        public void AccessDB_WriteReadAndOpenFailure()
        {
            AccessDB db = Db();
            // WriteAccessDB returns the number of affected rows.
            Assert.Equal(1, db.WriteAccessDB("insert into GJVersion(GJNum,Version) values('7','1300')"));
            Assert.Contains("7|1300", Rows(db, "select GJNum,Version from GJVersion", 2));
            // A second AccessDB reads the row as well, which shows that the insert reached the
            // file.
            Assert.Contains("7|1300", Rows(Db(), "select GJNum,Version from GJVersion", 2));

            AccessDB missing = new AccessDB("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + file + ".none");
            // A missing database does not throw; GetCon only leaves OpenFlag false.
            missing.GetCon();
            Assert.False(missing.OpenFlag);
            db.GetCon();
            Assert.True(db.OpenFlag);
            db.CloseDB();
        }

        [Fact]
        public void AccessDB_ExecuteTransaction_CommitsOrRollsBack()
        {
            AccessDB db = Db();
            Assert.True(db.ExecuteTransaction(new[]
            {
                "insert into Tree2(McuName,MNum) values('TESTCHIP01','00008f00')",
                "insert into McuFlashInfo(McuName,FLASH_INF) values('TESTCHIP01','00 0 8000')",
            }));
            // The second statement targets a table that does not exist, so the whole batch returns
            // false and TESTCHIP02 must not appear afterwards.
            Assert.False(db.ExecuteTransaction(new[]
            {
                "insert into Tree2(McuName,MNum) values('TESTCHIP02','00008f00')",
                "insert into NoSuchTable values('x')",
            }));

            AccessDB other = Db();
            Assert.Contains("TESTCHIP01|00 0 8000", Rows(other, "select McuName,FLASH_INF from McuFlashInfo", 2));
            List<string> chips = Rows(other, "select McuName from Tree2", 1);
            Assert.Contains("TESTCHIP01", chips);
            Assert.DoesNotContain("TESTCHIP02", chips);

            // The same AccessDB goes on working after its transactions.
            Assert.Equal(1, db.WriteAccessDB("delete from Tree2 where McuName='TESTCHIP01'"));
            Assert.DoesNotContain("TESTCHIP01", Rows(db, "select McuName from Tree2", 1));
        }
    }
}
