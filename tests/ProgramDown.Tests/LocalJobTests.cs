/*
 * Drives the main window WinMain through its event handlers by name, using the shared Rig fixture,
 * and checks labels, static fields, the log box and message boxes. Helpers at the top write HEX
 * and S-record files into a temp folder and compute the checksum the window should show. Most
 * tests chain the same steps: Connect, choose a chip, StartDownload, Wait for a log line, then
 * Disconnect. WinMain keeps the connection in static fields and the programmer keeps its own state
 * between tests, so several tests restart the programmer in finally or catch blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BaseAccessDB;
using ProgramDown.Dialog;
using Xunit;

namespace ProgramDown.Tests
{
    /// <summary>
    /// J1-J14: the main window in local mode, driven through its handlers against the programmer
    /// stand-in on /dev/ttyUSB0. Every test leaves the programmer disconnected.
    /// </summary>
    [Collection("rig")]
    public class LocalJobTests
    {
        /// <summary>
        /// One Rig instance is shared by every test in the "rig" collection, and xUnit runs the
        /// tests of one collection one at a time, so the tests never touch the port concurrently.
        /// </summary>
        private readonly Rig rig;
        /// <summary>
        /// Built once when the type loads; CreateDirectory returns the folder if it already exists,
        /// so files from earlier runs stay until a test overwrites them by name.
        /// </summary>
        private static readonly string Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "LocalJobTests")).FullName;

        /// <summary>
        /// xUnit supplies the collection fixture through this constructor.
        /// </summary>
        public LocalJobTests(Rig rig)
        {
            this.rig = rig;
        }

        // ---- files ----

        private static string Save(string name, params string[] lines)
        {
            // WriteAllLines replaces any file of the same name, so each test gets exactly the
            // lines it passes.
            string path = Path.Combine(Dir, name);
            File.WriteAllLines(path, lines);
            return path;
        }

        /// <summary>An Intel HEX file of the records and the end record.</summary>
        private static string Hex(string name, params string[] records) => Save(name, records.Concat(new[] { ":00000001FF" }).ToArray());

        /// <summary>The rig's copy of the database, which the window reads; tests add the chips they need.</summary>
        private static readonly string Db = "Data Source=" + Path.Combine(Rig.Home, "Data.mdb");

        /// <summary>
        /// Sixteen bytes 0, 7, 14 … 105 (i * 7 for i = 0..15), all below 256, so the cast never
        /// wraps.
        /// </summary>
        private static readonly byte[] Code = Enumerable.Range(0, 16).Select(i => (byte)(i * 7)).ToArray();

        /// <summary>16 bytes at address 0: inside every sample chip's code flash.</summary>
        private static string GoodHex() => Hex("good.hex", Rig.HexRecord(0, 0, Code));

        /// <summary>CRC-32 of the file's one page as the program sums it: 256 bytes, then the page number in 3 bytes.</summary>
        private static string PageCrc(byte[] data)
        {
            // 259 bytes: 256 of page data, with any byte the file does not cover left as 0xFF,
            // plus 3 for the page number.
            byte[] page = Enumerable.Repeat((byte)0xFF, 259).ToArray();
            // The data is copied from offset 0, which matches code that starts at address 0.
            Array.Copy(data, page, data.Length);
            // Code at address 0 lies in page 0, so all three page-number bytes are zero.
            page[256] = page[257] = page[258] = 0;
            // Standard reflected CRC-32: the register starts at 0xFFFFFFFF, each byte is shifted
            // through with polynomial 0xEDB88320, and the result is complemented at the end.
            uint crc = 0xFFFFFFFF;
            foreach (byte x in page)
            {
                crc ^= x;
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            // Format "X" gives uppercase hex without leading zeros, which is why J5 pads the label
            // to 8 digits before comparing.
            return (~crc).ToString("X");
        }

        // ---- steps ----

        private T Ctl<T>(Form f, string name) => Rig.Get<T>(f, name);

        /// <summary>
        /// Wraps rig.Ui for changes that return nothing; steps that need a value back call rig.Ui
        /// directly.
        /// </summary>
        private void Set(Action a) => rig.Ui(a);

        /// <summary>Waits for the expected line in the form's log; a failure shows the whole log.</summary>
        private string Wait(Form w, string expected)
        {
            // log is assigned inside the condition, so a failure message shows the last text read
            // rather than an empty string.
            string log = "";
            // Contains is ordinal, so expected texts must use the same full-width '！' the program
            // writes; a plain '!' would not match.
            Assert.True(Rig.Until(() => (log = rig.Text(w, "richtbDisplay")).Contains(expected)), "log: " + log.Replace("\r\n", " / "));
            return log;
        }

        /// <summary>Clears the log, runs the handler and waits for the expected line.</summary>
        private string Do(Form w, string handler, string expected)
        {
            // Clearing first stops Wait from matching a line left by an earlier step, such as the
            // two "Erase successfully!" lines in J6.
            rig.Ui(() => Ctl<RichTextBox>(w, "richtbDisplay").Clear());
            rig.Click(w, handler);
            return Wait(w, expected);
        }

        /// <summary>
        /// Opens a fresh window and connects, returning it in the connected state that Disconnect
        /// and the download steps expect.
        /// </summary>
        private WinMain Connect()
        {
            // ProgramerConnected and serialPort1 are static on WinMain, so they outlive the window
            // of a failed test.
            if (WinMain.ProgramerConnected)
            {
                // A failed test left it connected: start clean rather than fail too.
                WinMain.ProgramerConnected = false;
                WinMain.serialPort1?.Close();
                WinMain.serialPort1 = null;
            }
            WinMain w = rig.Show(() => new WinMain(1));
            // button1 both connects and disconnects; J1 checks that its text flips between
            // "Connect" and "Disconnect".
            rig.Click(w, "button1_Click");
            Wait(w, "Device is connected successfully!");
            return w;
        }

        private void Disconnect(WinMain w)
        {
            // The same button1 handler, called while connected, disconnects.
            Do(w, "button1_Click", "Device is disconnected！");
            Assert.False(WinMain.ProgramerConnected);
            // Closed after the disconnect so the next test starts from a new window.
            rig.Ui(() => w.Close());
        }

        /// <summary>Starts a download of the file; the caller waits for the log or a message box.</summary>
        private void StartDownload(WinMain w, string file)
        {
            rig.Ui(() => Ctl<RichTextBox>(w, "richtbDisplay").Clear());
            // Clicked with false because the handler stops at the open-file dialog, which the next
            // line answers.
            rig.Click(w, "button2_Click", false);
            // Answers openFileDialog2 with the given path.
            rig.ChooseFiles(Ctl<OpenFileDialog>(w, "openFileDialog2"), file);
        }

        private WinMain ConnectAndDownload()
        {
            WinMain w = Connect();
            // The chip is chosen before the download because the download checks the file's
            // addresses against the chip's flash, as J3 shows.
            rig.Choose(w, "R5F100LEAFB");
            StartDownload(w, GoodHex());
            Wait(w, "Download is success!");
            return w;
        }

        /// <summary>Waits for a message box and answers it with the given button.</summary>
        private string Answer(DialogResult answer)
        {
            Form box = null;
            // Finds the first visible form whose type is named MessageBoxForm; a test fails here
            // if no such box appears.
            Assert.True(Rig.Until(() => (box = rig.Ui(() => Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.GetType().Name == "MessageBoxForm" && x.Visible))) != null));
            // The text is read in the same UI call that sets DialogResult; on a modal form,
            // setting DialogResult closes it with that result.
            return rig.Ui(() => { box.DialogResult = answer; return Rig.Get<string>(box, "msgbox_text"); });
        }

        /// <summary>Runs a handler that may open a message box; true when none opened.</summary>
        private bool NoBox(Form f, string handler)
        {
            // Clicked with false so a box that opens cannot block the call.
            rig.Click(f, handler, false);
            // The check runs once, right after the click, so true only means no box was open at
            // that moment.
            return rig.Ui(() => !Application.OpenForms.Cast<Form>().Any(x => x.GetType().Name == "MessageBoxForm" && x.Visible));
        }

        // ---- J1 ----

        [Fact]
        public void J1_ConnectShowsTheDeviceAndDisconnects()
        {
            // A new programmer: its chip name is blank, a chip the database does not know.
            rig.StartProgrammer();
            WinMain w = Connect();
            Assert.True(WinMain.ProgramerConnected);
            // The ID label shows the device ID the programmer reports.
            Assert.Equal(Rig.DeviceId, rig.Text(w, "lbID"));
            // The version label formats the programmer's firmware number; J1 checks the same form
            // for 1204 as "V1.2.04".
            Assert.Equal("V1.2.05", rig.Text(w, "lbVersion"));
            Assert.Equal("Disconnect", rig.Text(w, "button1"));
            // The download and read-checksum buttons are only checked as enabled after a connect.
            Assert.True(rig.Ui(() => Ctl<Button>(w, "button2").Enabled && Ctl<Button>(w, "btnReadCs").Enabled));
            Disconnect(w);
            Assert.Equal("Connect", rig.Text(w, "button1"));
            // Disconnecting also releases the static port reference, not just the flag.
            Assert.Null(WinMain.serialPort1);

            // The chip chosen before a connect is not kept for a programmer whose chip is unknown.
            rig.Choose(w = rig.Show(() => new WinMain(1)), "R5F100LEAFB");
            // Connects with R5F100LEAFB already chosen, to show the choice is dropped.
            rig.Click(w, "button1_Click");
            Wait(w, "Device is connected successfully!");
            // The flash information and feature code are cleared because the programmer's blank
            // chip name matches no database entry.
            Assert.Null(WinMain.strArrayFlashInf);
            Assert.Equal("", WinMain.StrMcuFeatureCode);
            Disconnect(w);
        }

        [Fact]
        public void J1_WrongPasswordAndOldFirmwareAreReported()
        {
            // The stand-in's access password is 00000000; the form sends the one typed in.
            WinMain w = rig.Show(() => new WinMain(1));
            // The password check is on and "1234" is typed, which differs from the programmer's
            // password.
            Set(() => { Ctl<CheckBox>(w, "PsswdConfigEnBox").Checked = true; Ctl<TextBox>(w, "passwdtextBox").Text = "1234"; });
            Do(w, "button1_Click", "Access password incorrect！");
            Assert.False(WinMain.ProgramerConnected);
            // The ID label stays empty when the connect is refused.
            Assert.Equal("", rig.Text(w, "lbID"));
            // A blank password is refused, and the one typed before is not sent in its place: on
            // the port found before, then on the one port of the scan that follows.
            Set(() => { Ctl<TextBox>(w, "passwdtextBox").Text = ""; Ctl<RichTextBox>(w, "richtbDisplay").Clear(); });
            // Clicked with false because the handler shows message boxes that the next lines
            // answer.
            IAsyncResult connect = rig.Click(w, "button1_Click", false);
            // The first box comes from the port found before, the second from the one port of the
            // following scan.
            Assert.Equal("Password is blank！", rig.MessageBox());
            Assert.Equal("Password is blank！", rig.MessageBox());
            // The handler must finish before the log is checked.
            Rig.Ended(connect);
            Wait(w, "No device found！");
            // Checks that the earlier password is not sent again in place of the blank one.
            Assert.DoesNotContain("Access password incorrect！", rig.Text(w, "richtbDisplay"));
            rig.Ui(() => w.Close());

            // A programmer with firmware older than the database's newest (1205) is told to update.
            rig.StartProgrammer(Rig.DeviceId + " 00000000 0001000A 010100 1204");
            try
            {
                w = rig.Show(() => new WinMain(1));
                rig.Click(w, "button1_Click");
                // The warning is in Chinese whatever the language.
                Assert.NotEmpty(rig.MessageBox());
                Assert.Equal("V1.2.04", rig.Text(w, "lbVersion"));
                Disconnect(w);
            }
            finally
            {
                // Restarted with the default descriptor in finally so later tests always find the
                // up-to-date programmer.
                rig.StartProgrammer();
            }
        }

        // ---- J2 ----

        [Fact]
        public void J2_ChosenChipAdaptsTheOptions()
        {
            WinMain w = rig.Show(() => new WinMain(1));
            rig.Choose(w, "R5F100LEAFB");
            // The size label shows the chip's code and data flash sizes.
            Assert.Equal("64K+4K", rig.Text(w, "lbDisplayMUCSize"));
            Assert.Equal("00008f00", WinMain.StrMcuFeatureCode);
            // The ID code length depends on the chip: 14 characters here, 32 for R5F10DPJJFB
            // below.
            Assert.Equal(14, rig.Ui(() => Ctl<TextBox>(w, "txtIDcode").MaxLength));
            // The serial-number start address gets a chip-specific default.
            Assert.Equal("0x0000FFF8", rig.Text(w, "txtStartADD"));
            // comboBox4 lists the chip's blocks and is used as a block number by the J10
            // block-range test.
            Assert.Equal(64, rig.Ui(() => Ctl<ComboBox>(w, "comboBox4").Items.Count));

            rig.Choose(w, "R5F10DPJJFB");
            Assert.Equal("256K+8K", rig.Text(w, "lbDisplayMUCSize"));
            Assert.Equal(32, rig.Ui(() => Ctl<TextBox>(w, "txtIDcode").MaxLength));
            Assert.True(rig.Ui(() => Ctl<TextBox>(w, "txtIDcode").Enabled));

            // A chip without flash information says so and leaves the earlier choice shown.
            Assert.Equal("R5F104LEAFBConfig data is non-existent！", rig.Choose(w, "R5F104LEAFB", true));
            // The flash information is cleared even though the shown name stays the same.
            Assert.True(Rig.Until(() => WinMain.strArrayFlashInf == null));
            // textBox1 still holds the previous chip.
            Assert.Equal("R5F10DPJJFB", rig.Text(w, "textBox1"));

            // A V850 chip without DataFlash hides the Block erase choice (on the options' tab); an
            // R5F100 one without it shows it again.
            Set(() => Ctl<TabControl>(w, "tabControl1").SelectedTab = Ctl<TabPage>(w, "tabPage2"));
            rig.Choose(w, "UPD70F3737GC");
            Assert.False(rig.Ui(() => Ctl<RadioButton>(w, "radioButton5").Visible));
            // Adds a chip row and its flash row to the rig's copy of the database;
            // ExecuteTransaction must report success.
            Assert.True(new AccessDB(Db).ExecuteTransaction(new[] { "insert into Tree2(McuName,MNum) values('R5F101LEAFB','00008f00')", "insert into McuFlashInfo(McuName,FLASH_INF) values('R5F101LEAFB','00 0 10000')" }));
            rig.Choose(w, "R5F101LEAFB");
            Assert.True(rig.Ui(() => Ctl<RadioButton>(w, "radioButton5").Visible));
            Assert.Equal("Block", rig.Text(w, "radioButton5"));
            rig.Ui(() => w.Close());
        }

        // ---- J3 ----

        [Fact]
        public void J3_DownloadSendsTheFileAndShowsItsChecksum()
        {
            WinMain w = ConnectAndDownload();
            // The checksum label must equal the CRC of the 16 code bytes padded to one page.
            Assert.Equal(PageCrc(Code), rig.Text(w, "lbCheckSum"));
            // Only the file name is shown, not the full path.
            Assert.Equal("good.hex", rig.Text(w, "lbDownloadFile"));
            Assert.True(rig.Ui(() => Ctl<ProgressBar>(w, "progressBar1").Value == Ctl<ProgressBar>(w, "progressBar1").Maximum));
            // The download must leave the temp folder under Rig.Home empty.
            Assert.Empty(Directory.GetFiles(Path.Combine(Rig.Home, "temp")));
            Disconnect(w);
        }

        [Fact]
        public void J3_DownloadRefusesBadFiles()
        {
            WinMain w = Connect();
            rig.Choose(w, "R5F100LEAFB");
            // The last two hex digits of an Intel HEX record are its checksum, so replacing them
            // with 00 breaks it.
            string bad = Rig.HexRecord(0, 0, Code);
            StartDownload(w, Hex("badsum.hex", bad.Substring(0, bad.Length - 2) + "00"));
            Assert.Equal("File checksum error！", rig.MessageBox());
            // The content is a valid HEX file and only the .txt extension differs, so the check
            // refuses it by its file type.
            StartDownload(w, Hex("program.txt", Rig.HexRecord(0, 0, Code)));
            Assert.Equal("The file format is not supported！", rig.MessageBox());
            // 0x20000 is past the chip's 64K code flash and its data flash at 0xF1000.
            StartDownload(w, Hex("outside.hex", Rig.HexRecord(4, 0, 0, 2), Rig.HexRecord(0, 0, Code)));
            Assert.Equal("File does not meet with MCU！", rig.MessageBox());
            Set(() =>
            {
                // 0x100 to 0x108 inclusive is 9 bytes, one more than a serial number may span.
                Ctl<CheckBox>(w, "chkSerialNumberControl").Checked = true;
                Ctl<TextBox>(w, "txtStartADD").Text = "0x00000100";
                Ctl<TextBox>(w, "txtEndADD").Text = "0x00000108";
            });
            StartDownload(w, GoodHex());
            Assert.Contains("can not be more than 8 bytes", rig.MessageBox());
            // 0x100 to 0x107 inclusive is exactly 8 bytes, so the same download now succeeds.
            Set(() => Ctl<TextBox>(w, "txtEndADD").Text = "0x00000107");
            StartDownload(w, GoodHex());
            Wait(w, "Download is success!");

            // A marker section (type AA) right after the code flash is no part of the chip's memory.
            Assert.True(new AccessDB(Db).ExecuteTransaction(new[] { "insert into Tree2(McuName,MNum) values('R5F100LEAAA','00008f00')", "insert into McuFlashInfo(McuName,FLASH_INF) values('R5F100LEAAA','00 0 10000 AA 10000 1000')" }));
            rig.Choose(w, "R5F100LEAAA");
            // The type 04 record with 0x0001 puts the code at 0x10000, inside the AA section, and
            // the download is refused there too.
            StartDownload(w, Hex("marker.hex", Rig.HexRecord(4, 0, 0, 1), Rig.HexRecord(0, 0, Code)));
            Assert.Equal("File does not meet with MCU！", rig.MessageBox());
            Disconnect(w);
        }

        // ---- J4 - J8 ----

        [Fact]
        public void J4_OnlineProgramAdvancesTheSerialNumberUntilTheCountIsUsed()
        {
            WinMain w = Connect();
            try
            {
                rig.Choose(w, "R5F100LEAFB");
                // One chip allowed by this download.
                Set(() => { Ctl<CheckBox>(w, "checkBoxNoBound").Checked = false; Ctl<TextBox>(w, "txtLeftNumber").Text = "1"; });
                StartDownload(w, GoodHex());
                Wait(w, "Download is success!");
                Set(() =>
                {
                    Ctl<CheckBox>(w, "chkSerialNumberControl").Checked = true;
                    Ctl<TextBox>(w, "txtStartADD").Text = "0x00000100";
                    Ctl<TextBox>(w, "txtEndADD").Text = "0x00000107";
                    // A start of 5 with an increment of 2 should leave 7 after one programming.
                    Ctl<TextBox>(w, "txtCurrentSerial").Text = "0x0000000000000005";
                    Ctl<TextBox>(w, "txtIncrement").Text = "0x00000002";
                });
                Do(w, "btnOnlineProgram_Click", "online program successfully！");
                Assert.Equal("0x0000000000000007", rig.Text(w, "txtCurrentSerial"));
                // The address range is not changed by programming.
                Assert.Equal("0x00000100", rig.Text(w, "txtStartADD"));
                // The serial controls and the program button stay on after a success.
                Assert.True(rig.Ui(() => Ctl<CheckBox>(w, "chkSerialNumberControl").Checked && Ctl<Button>(w, "btnOnlineProgram").Enabled));
                // The second attempt fails because the count of 1 is used up, and the serial stays
                // at 7.
                Do(w, "btnOnlineProgram_Click", "online Program fail！");
                Assert.Equal("0x0000000000000007", rig.Text(w, "txtCurrentSerial"));
                Disconnect(w);
            }
            finally
            {
                // The device keeps the used-up count: a new one for the other tests.
                rig.StartProgrammer();
            }
        }

        [Fact]
        public void J5_ReadChecksumGivesTheDownloadedChecksum()
        {
            // A fresh programmer holds no download, so the first read below must fail.
            rig.StartProgrammer();
            WinMain w = Connect();
            rig.Choose(w, "R5F100LEAFB");
            Do(w, "btnReadCs_Click", "Read checksum fail！");
            StartDownload(w, GoodHex());
            Wait(w, "Download is success!");
            string log = Do(w, "btnReadCs_Click", "Read checksum successfully");
            // The label drops leading zeros and may differ in case from the log, so it is padded
            // to 8 and compared ignoring case.
            Assert.Contains("Read checksum successfully： " + rig.Text(w, "lbCheckSum").PadLeft(8, '0'), log, StringComparison.OrdinalIgnoreCase);
            Disconnect(w);
        }

        [Fact]
        public void J6_J7_J8_EraseBlankCheckAndVerify()
        {
            WinMain w = ConnectAndDownload();
            // After the download the chip is programmed, so verify passes and the blank check
            // fails.
            Do(w, "btnOnlineProgram_Click", "online program successfully！");
            Do(w, "btnVerify_Click", "Verify successfully!");
            // The blank check reports its result with the erase texts: "Erase fail！" when the chip
            // is not blank.
            Do(w, "BlankCheckBt_Click", "Erase fail！");
            Do(w, "btnClearMCU_Click", "Erase successfully!");
            Do(w, "BlankCheckBt_Click", "Erase successfully!");
            // Once erased, the chip no longer matches the downloaded file.
            Do(w, "btnVerify_Click", "Verify fail!");
            Disconnect(w);
        }

        // ---- J9 ----

        private void WriteId(WinMain w, string id)
        {
            rig.Ui(() => Ctl<RichTextBox>(w, "richtbDisplay").Clear());
            // Clicked with false because the handler opens the WriteID dialog modally.
            rig.Click(w, "IDToolStripMenuItem_Click", false);
            // The ID is the frame address, decimal digits only.
            Assert.True(rig.Modal<WriteID, bool>(d =>
            {
                // The decimal-only check is taken before the text is typed and the dialog closes.
                bool decimalOnly = Rig.DecimalOnly(d);
                Ctl<TextBox>(d, "textBox1").Text = id;
                // Submitting the dialog makes the main window send the new ID.
                Ctl<Button>(d, "button1").PerformClick();
                return decimalOnly;
            }));
            Wait(w, "Set device ID is OK!");
            // The ID label takes the new value at once.
            Assert.Equal(id, rig.Text(w, "lbID"));
        }

        [Fact]
        public void J9_WriteIdChangesTheDeviceId()
        {
            WinMain w = Connect();
            try
            {
                WriteId(w, "000000000002");
                // The device answers to its new ID: disconnect and connect again.
                Disconnect(w);
                w = Connect();
                Assert.Equal("000000000002", rig.Text(w, "lbID"));
                // The original ID is restored so later tests find the device under Rig.DeviceId.
                WriteId(w, Rig.DeviceId);
                Disconnect(w);
            }
            catch
            {
                // On any failure the programmer is restarted so later tests do not meet a changed
                // ID, and the exception is rethrown.
                rig.StartProgrammer();
                throw;
            }
        }

        // ---- J10 ----

        [Fact]
        public void J10_IdCodeAndKeyFilters()
        {
            WinMain w = rig.Show(() => new WinMain(1));
            rig.Choose(w, "R5F10DPJJFB");
            // 13 characters fits neither expected length and is refused when the box loses focus.
            Set(() => Ctl<TextBox>(w, "txtIDcode").Text = "0123456789ABC");
            rig.Click(w, "txtIDcode_Leave", false);
            Assert.Equal("ID code error！", rig.MessageBox());
            // 32 characters, the full length for this chip, passes without a box.
            Set(() => Ctl<TextBox>(w, "txtIDcode").Text = new string('A', 32));
            Assert.True(NoBox(w, "txtIDcode_Leave"));

            // true means the handler refused the key.
            Func<string, char, bool> handled = (handler, c) => rig.Ui(() => Rig.Refused(w, handler, c));
            // Hex digits of both cases and backspace are accepted.
            Assert.DoesNotContain("09AFaf\b", c => handled("txtIDcode_KeyPress", c));
            // Letters just past F, the characters next to '@'…'`', 'x' and space are refused.
            Assert.True("Gg@`x ".All(c => handled("txtIDcode_KeyPress", c)));
            // 'x' is accepted in an address box, for the 0x prefix, but 'g' is not.
            Assert.False(handled("txtStartADD_KeyPress", 'x'));
            Assert.True(handled("txtStartADD_KeyPress", 'g'));
            Assert.True(handled("txtTCanShu_KeyPress", 'a'));
            Assert.False(handled("txtBRINEVIASerial_KeyPress", '7'));
            Assert.True(handled("txtCurrentSerialBCD_KeyPress", 'A'));
            rig.Ui(() => w.Close());
        }

        [Fact]
        public void J10_SerialNumberControlsAndAddressChecks()
        {
            WinMain w = rig.Show(() => new WinMain(1));
            rig.Choose(w, "R5F100LEAFB");
            Func<string, bool> enabled = name => rig.Ui(() => Ctl<Control>(w, name).Enabled);
            // The address boxes stay disabled until serial-number control is ticked.
            Assert.False(enabled("txtStartADD"));
            Set(() => Ctl<CheckBox>(w, "chkSerialNumberControl").Checked = true);
            Assert.True(enabled("txtStartADD") && enabled("txtEndADD") && enabled("txtIncrement") && enabled("chkDisableAddCtr"));
            // ASCII format stays disabled until automatic adding is disabled, and then the
            // increment box is disabled.
            Assert.False(enabled("radioButton7"));
            Set(() => Ctl<CheckBox>(w, "chkDisableAddCtr").Checked = true);
            Assert.False(enabled("txtIncrement"));
            Assert.True(enabled("radioButton7"));

            // Each serial format (ASCII, decimal, hex) sets its own default and length.
            Func<string, string> format = radio => rig.Ui(() =>
            {
                Ctl<RadioButton>(w, radio).Checked = true;
                TextBox t = Ctl<TextBox>(w, "txtCurrentSerial");
                return t.Text + " " + t.MaxLength;
            });
            // ASCII: "1" with 8 characters; decimal: 16 digits; hex: 0x plus 16 digits, 18 in all.
            Assert.Equal("1 8", format("radioButton7"));
            Assert.Equal("0000000000000001 16", format("radioButton1"));
            Assert.Equal("0x0000000000000001 18", format("radioButton2"));

            // The serial number spans at most 8 bytes, start before end.
            Set(() => { Ctl<TextBox>(w, "txtStartADD").Text = "0x10"; Ctl<TextBox>(w, "txtEndADD").Text = "0x17"; });
            Assert.True(NoBox(w, "txtStartADD_Leave"));
            Set(() => Ctl<TextBox>(w, "txtEndADD").Text = "0x18");
            rig.Click(w, "txtStartADD_Leave", false);
            Assert.Equal("Range cannot exceed 8 bytes！", rig.MessageBox());
            // An end of 0x0F lies before the start of 0x10.
            Set(() => Ctl<TextBox>(w, "txtEndADD").Text = "0x0F");
            rig.Click(w, "txtEndADD_Leave", false);
            Assert.Equal("End address can not be less than the first！", rig.MessageBox());

            Set(() => Ctl<CheckBox>(w, "chkSerialNumberControl").Checked = false);
            // Unticking disables the whole serial group again.
            Assert.False(enabled("txtStartADD") || enabled("chkDisableAddCtr") || enabled("radioButton2"));
            rig.Ui(() => w.Close());
        }

        [Fact]
        public void J10_BlockRangeAndProtectWarnings()
        {
            WinMain w = rig.Show(() => new WinMain(1));
            rig.Choose(w, "R5F100LEAFB");
            // End block before start block.
            Set(() => Ctl<ComboBox>(w, "comboBox5").SelectedIndex = 3);
            // Posted rather than run and awaited, because the change opens a message box that the
            // next line reads.
            rig.Post(() => Ctl<ComboBox>(w, "comboBox4").SelectedIndex = 1);
            Assert.Equal("The end of block number can not be less than the starting block number！", rig.MessageBox());

            // Prohibiting chip erase warns; Cancel takes the tick back, OK keeps it.
            rig.Post(() => Ctl<CheckBox>(w, "checkBox8").Checked = true);
            // Cancel must untick checkBox8; the check repeats until it does or times out.
            Assert.StartsWith("If the chip erase is prohibited", Answer(DialogResult.Cancel));
            Assert.True(Rig.Until(() => !rig.Ui(() => Ctl<CheckBox>(w, "checkBox8").Checked)));
            rig.Post(() => Ctl<CheckBox>(w, "checkBox12").Checked = true);
            // OK leaves checkBox12 ticked.
            Assert.StartsWith("If the boot block", Answer(DialogResult.OK));
            Assert.True(rig.Ui(() => Ctl<CheckBox>(w, "checkBox12").Checked));
            // Block rewriting warns only for family 05.
            rig.Post(() => Ctl<CheckBox>(w, "checkBox9").Checked = true);
            // This checks that no message box is open at all, visible or not.
            Assert.True(rig.Ui(() => Ctl<CheckBox>(w, "checkBox9").Checked && !Application.OpenForms.Cast<Form>().Any(x => x.GetType().Name == "MessageBoxForm")));
            rig.Ui(() => w.Close());
        }

        [Fact]
        public void J10_InterfaceAndClockChoices()
        {
            WinMain w = rig.Show(() => new WinMain(1));
            rig.Choose(w, "R5F100LEAFB");
            ComboBox clock = Ctl<ComboBox>(w, "cmbertClock");
            // The clock list defaults to the internal oscillator and is disabled until the
            // external clock box is ticked.
            Assert.Equal("internal osc", rig.Ui(() => clock.Text));
            Assert.False(rig.Ui(() => clock.Enabled));
            Set(() => Ctl<CheckBox>(w, "chkextClock").Checked = true);
            Assert.True(rig.Ui(() => clock.Enabled));
            // The clock settings belong to the UART interface only.
            Set(() => Ctl<RadioButton>(w, "radioButton4").Checked = true);
            // radioButton4 disables the clock group and radioButton3 enables it again.
            Assert.False(rig.Ui(() => Ctl<GroupBox>(w, "groupBox7").Enabled));
            Set(() => Ctl<RadioButton>(w, "radioButton3").Checked = true);
            Assert.True(rig.Ui(() => Ctl<GroupBox>(w, "groupBox7").Enabled));

            // Family 02 with 2K blocks: no external clock, half as many blocks as K of code flash.
            rig.Choose(w, "R5F100LGAFB");
            // After choosing R5F100LGAFB the external clock box is disabled, and comboBox4 lists
            // 64 blocks.
            Assert.False(rig.Ui(() => Ctl<CheckBox>(w, "chkextClock").Enabled));
            Assert.Equal(64, rig.Ui(() => Ctl<ComboBox>(w, "comboBox4").Items.Count));
            rig.Ui(() => w.Close());
        }

        // ---- J11 - J13 ----

        /// <summary>A firmware file: code from 0x2000, the device series at 0x3DFEC.</summary>
        private static string Firmware(string name, uint series)
        {
            // The type 04 record sets the upper address bits to 0x0003, so 0xDFEC lands at
            // 0x3DFEC; the series is written high byte first.
            return Hex(name, Rig.HexRecord(0, 0x2000, Code), Rig.HexRecord(4, 0, 0, 3), Rig.HexRecord(0, 0xDFEC, (byte)(series >> 24), (byte)(series >> 16), (byte)(series >> 8), (byte)series));
        }

        /// <summary>Runs EnandD's Encode on the firmware file and returns the message it shows, or with no box the status.</summary>
        private string Encode(EnandD d, string hex, string key, string hardware, bool box = true)
        {
            // Clicked with false because the handler waits on openFileDialog1.
            IAsyncResult chosen = rig.Click(d, "button1_Click", false);
            rig.ChooseFiles(Ctl<OpenFileDialog>(d, "openFileDialog1"), hex);
            Rig.Ended(chosen);
            // The dialog shows only the chosen file's name.
            Assert.Equal(Path.GetFileName(hex), rig.Text(d, "textBox2"));
            // textBox1 takes the password and textBox3 the hardware version.
            Set(() => { Ctl<TextBox>(d, "textBox1").Text = key; Ctl<TextBox>(d, "textBox3").Text = hardware; });
            IAsyncResult encoded = rig.Click(d, "button2_Click", false);
            // box is false when no message box is expected, and the status label is read instead.
            string text = box ? rig.MessageBox() : null;
            // The status is set after the message box.
            Rig.Ended(encoded);
            return text ?? rig.Ui(() => Ctl<ToolStripStatusLabel>(d, "toolStripStatusLabel1").Text);
        }

        [Fact]
        public void J11_FirmwareEncodeMakesARecFile()
        {
            WinMain w = rig.Show(() => new WinMain(1));
            rig.Click(w, "FirmwareEncodeToolStripMenuItem_Click", false);
            // Modal hands back the dialog itself so the test keeps driving it.
            EnandD d = rig.Modal<EnandD, EnandD>(x => x);
            string rec = Path.Combine(Dir, "fw.rec");
            // The old .rec is removed so the Exists checks below show what this run wrote.
            File.Delete(rec);

            // A blank password is refused before any file is written.
            Assert.Equal("Pls input Password！", Encode(d, Firmware("fw.hex", 0x0001000A), "", "010100"));
            Assert.False(File.Exists(rec));
            // The .rec is written beside the source file, as fw.rec in Dir.
            Assert.Equal("Success！", Encode(d, Firmware("fw.hex", 0x0001000A), "12345678", "010100"));
            string[] lines = File.ReadAllLines(rec);
            // The start of the first line is fixed for these inputs, so any change to the encoding
            // shows here.
            Assert.StartsWith(":5b8044b046a285d6f43ac3046608634af8fe7c77d0001000a0002", lines[0]);
            Assert.Equal(3, lines.Length);

            // Series 0002000A differs from 0001000A, the series the programmer descriptor in J1
            // carries, and is refused.
            Assert.Equal("The file is unmatched to PC software！", Encode(d, Firmware("other.hex", 0x0002000A), "12345678", "010100"));
            Assert.Equal("File generated fail！", rig.Ui(() => Ctl<ToolStripStatusLabel>(d, "toolStripStatusLabel1").Text));
            // A file that does not parse (a wrong line checksum) gives no firmware.
            Assert.Equal("File generated fail！", Encode(d, Hex("bad.hex", Rig.HexRecord(0, 0x2000, Code).Remove(41) + "FF"), "12345678", "010100", false));
            rig.Ui(() => d.Close());
            rig.Ui(() => w.Close());
        }

        [Fact]
        public void J12_FirmwareUpdateSendsARecToTheProgrammer()
        {
            WinMain w = rig.Show(() => new WinMain(1));
            EnandD e = rig.Show(() => new EnandD());
            // A .rec for hardware 020200 is kept as otherhw.rec, then fw.rec is written again for
            // 010100.
            Assert.Equal("Success！", Encode(e, Firmware("fw.hex", 0x0001000A), "12345678", "020200"));
            File.Copy(Path.Combine(Dir, "fw.rec"), Path.Combine(Dir, "otherhw.rec"), true);
            Assert.Equal("Success！", Encode(e, Firmware("fw.hex", 0x0001000A), "12345678", "010100"));
            rig.Ui(() => e.Close());

            rig.Click(w, "FirmwareUpdateToolStripMenuItem_Click", false);
            UpdateGJ u = rig.Modal<UpdateGJ, UpdateGJ>(x => x);
            Func<string> status = () => rig.Ui(() => Ctl<ToolStripStatusLabel>(u, "toolStripStatusLabel1").Text);
            try
            {
                // Browsing and cancelling chooses no file.
                IAsyncResult browsed = rig.Click(u, "button1_Click", false);
                // Choosing no file leaves the dialog with no update file.
                rig.ChooseFiles(Ctl<OpenFileDialog>(u, "openFileDialog1"));
                Rig.Ended(browsed);
                rig.Click(u, "btnUpdata_Click", false);
                Assert.Equal("No update file is selected！", rig.MessageBox());

                // Reset runs before each update attempt; the status must read "Reset
                // Successfully".
                rig.Click(u, "btnReset_Click", false);
                Assert.True(Rig.Until(() => status() == "Reset Successfully"));
                // otherhw.rec goes first so the status checked after the loop comes from the
                // successful fw.rec.
                foreach (string rec in new[] { "otherhw.rec", "fw.rec" })
                {
                    IAsyncResult chosen = rig.Click(u, "button1_Click", false);
                    rig.ChooseFiles(Ctl<OpenFileDialog>(u, "openFileDialog1"), Path.Combine(Dir, rec));
                    Rig.Ended(chosen);
                    rig.Click(u, "btnUpdata_Click", false);
                    Assert.Equal(rec == "fw.rec" ? "Updated successfully！" : "Hardware version does not match, can not be updated！", rig.MessageBox());
                }
                Assert.Equal("Updated successfully！", status());
                // The dialog releases the port it opened.
                Assert.True(Rig.Until(() => WinMain.serialPort1 == null));

                // Closing the window during an update, with a reply already waiting, releases the
                // file and drops the reply.
                rig.Click(u, "btnReset_Click", false);
                Assert.True(Rig.Until(() => status() == "Reset Successfully"));
                Assert.True(rig.Ui(() =>
                {
                    // The handler is called on the UI thread and the window is closed while a
                    // reply sits in byteReceiveBuf.
                    Rig.Call(u, "btnUpdata_Click", u, EventArgs.Empty);
                    bool waiting = Rig.Until(() => Rig.Get<byte[]>(u, "byteReceiveBuf") != null);
                    u.Close();
                    return waiting;
                }), "no reply waiting at the close");
                // Opening the file with FileShare.None throws if the dialog still holds it open.
                File.Open(Path.Combine(Dir, "fw.rec"), FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
            }
            finally
            {
                // Closing again in finally covers a test that fails before the close above.
                rig.Ui(() => u.Close());
                rig.Ui(() => w.Close());
            }
        }

        [Fact]
        public void J13_FileChecksumShowsTheFilesCrc()
        {
            WinMain w = rig.Show(() => new WinMain(1));
            rig.Click(w, "FileChecksumToolStripMenuItem_Click", false);
            // This menu handler also uses openFileDialog2, answered here with the good HEX file.
            rig.ChooseFiles(Ctl<OpenFileDialog>(w, "openFileDialog2"), GoodHex());
            Assert.Equal("File CheckSum:" + PageCrc(Code), rig.MessageBox());
            // The same code as S-records gives the same checksum.
            byte[] s1 = new byte[] { 0x13, 0, 0 }.Concat(Code).ToArray();
            // The S1 checksum is 0xFF minus the low byte of the sum of the count, address and data
            // bytes; S9 ends the file.
            string mot = Save("program.mot", "S1" + BitConverter.ToString(s1).Replace("-", "") + ((byte)(0xFF - s1.Sum(x => x))).ToString("X2"), "S9030000FC");
            rig.Click(w, "FileChecksumToolStripMenuItem_Click", false);
            rig.ChooseFiles(Ctl<OpenFileDialog>(w, "openFileDialog2"), mot);
            // The same bytes at the same addresses give the same CRC, whatever the file format.
            Assert.Equal("File CheckSum:" + PageCrc(Code), rig.MessageBox());
            rig.Ui(() => w.Close());
        }

        // ---- J14 ----

        [Fact]
        public void J14_AboutAndInstructions()
        {
            WinMain w = rig.Show(() => new WinMain(1));
            rig.Click(w, "AboutToolStripMenuItem_Click", false);
            // Reads the title and label2 of the About dialog, then closes it with button1.
            string about = rig.Modal<About, string>(d =>
            {
                string text = d.Text + " " + Ctl<Label>(d, "label2").Text;
                Ctl<Button>(d, "button1").PerformClick();
                return text;
            });
            Assert.StartsWith("About Version: ", about);
            // Without the manual beside the exe (and no viewer here) the menu does nothing.
            rig.Click(w, "InstructionToolStripMenuItem_Click");
            rig.Ui(() => w.Close());
        }
    }
}
