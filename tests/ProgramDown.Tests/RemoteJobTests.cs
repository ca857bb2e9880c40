using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using ProgramDown.Dialog;
using Xunit;

namespace ProgramDown.Tests
{
    /// <summary>
    /// J15-J20: the main window in remote mode (WinMain(2)) reaching the programmer through the
    /// relay stand-in and the relay window RemoteFileLocalBurn. Both forms run in this process on
    /// the rig's UI thread: they are the two PCs.
    /// </summary>
    [Collection("rig")]
    public class RemoteJobTests : IDisposable
    {
        private const string Running = "停止远程中转";
        private readonly Rig rig;
        private readonly string dir = Path.Combine(Path.GetTempPath(), "RemoteJobTests");
        private RemoteFileLocalBurn relay;
        private WinMain main;

        public RemoteJobTests(Rig rig)
        {
            this.rig = rig;
            Rig.Config("single", "english");
            Directory.CreateDirectory(dir);
            // A fresh programmer each test, so its answers are known; its ID given explicitly.
            rig.StartProgrammer(Rig.DeviceId);
        }

        /// <summary>The relay window connects the programmer (button1), then registers with the relay (button2).</summary>
        private void StartRelay()
        {
            relay = relay ?? rig.Show(() => new RemoteFileLocalBurn());
            rig.Click(relay, "button1_Click");
            rig.Log(relay, "Device is connected successfully!");
            rig.Click(relay, "button2_Click");
            rig.Log(relay, "启动远程中转成功！");
            // The button's text follows the log line.
            Assert.True(Rig.Until(() => rig.Text(relay, "button2") == Running));
        }

        /// <summary>The remote main window asks for a device ID (ProgramerID) and connects through the relay.</summary>
        private void Connect(string id, string expected)
        {
            main = main ?? rig.Show(() => new WinMain(2));
            rig.Click(main, "button1_Click", false);
            AnswerId(id);
            rig.Log(main, expected);
        }

        private void AnswerId(string id)
        {
            // The ID is the frame address, decimal digits only.
            Assert.True(rig.Modal<ProgramerID, bool>(d =>
            {
                bool decimalOnly = Rig.DecimalOnly(d);
                Rig.Get<TextBox>(d, "textBox1").Text = id;
                Rig.Get<Button>(d, "button1").PerformClick();
                return decimalOnly;
            }));
        }

        /// <summary>Clicks a command of the remote main window and waits for its n-th answer in the log.</summary>
        private void Command(string handler, string answer, int n = 1)
        {
            rig.Click(main, handler);
            Assert.True(Rig.Until(() => Count(rig.Text(main, "richtbDisplay"), answer) >= n), handler + ": no " + answer);
        }

        private static int Count(string text, string part)
        {
            return text.Split(new[] { part }, StringSplitOptions.None).Length - 1;
        }

        private string Write(string name, params string[] lines)
        {
            string path = Path.Combine(dir, name);
            System.IO.File.WriteAllLines(path, lines);
            return path;
        }

        [Fact]
        public void J15_ConnectByDeviceId_Disconnect_NotOnline()
        {
            // Settings that name no relay server: the connect fails with a message.
            File.WriteAllText(Path.Combine(Rig.Home, "Config.xml"), "<config><WorkMode>single</WorkMode><language>english</language></config>");
            Connect("000000000099", "连接不上远程设备！");
            Rig.Config("single", "english");

            // No PC has registered this ID: the relay refuses and the window returns to "connect".
            Connect("000000000099", "远程客户端未上线！");
            rig.Log(main, "远程连接断开！");
            Assert.False(WinMain.ProgramerConnected);

            StartRelay();
            Connect(Rig.DeviceId, "远程客户端连接成功！");
            rig.Log(main, "Device is connected successfully!");
            Assert.True(WinMain.ProgramerConnected);
            Assert.Equal(Rig.DeviceId, rig.Text(main, "lbID"));
            Assert.Equal("V1.2.05", rig.Text(main, "lbVersion"));

            rig.Click(main, "button1_Click");
            rig.Log(main, "Device is disconnected！");
            Assert.False(WinMain.ProgramerConnected);
            Assert.Equal("Connect", rig.Text(main, "button1"));
            // The remote PC leaving does not stop the relay PC.
            Assert.True(RemoteFileLocalBurn.ProgramerConnected);
            Assert.Equal(Running, rig.Text(relay, "button2"));

            // A wrong access password typed on the remote PC, which has no serial port, is reported.
            WinMain.serialPort1?.Dispose();
            WinMain.serialPort1 = null;
            rig.Ui(() => { Rig.Get<CheckBox>(main, "PsswdConfigEnBox").Checked = true; Rig.Get<TextBox>(main, "passwdtextBox").Text = "1234"; });
            Connect(Rig.DeviceId, "Access password incorrect！");
            Assert.False(WinMain.ProgramerConnected);
        }

        [Fact]
        public void J16_DownloadThroughRelay()
        {
            // 16 bytes at 0: inside R5F100LEAFB's code flash (FLASH_INF "00 0 10000 ...").
            string hex = Write("remote.hex", Rig.HexRecord(0, 0, Enumerable.Range(0, 16).Select(i => (byte)(i * 7)).ToArray()), Rig.HexRecord(1, 0));
            StartRelay();
            Connect(Rig.DeviceId, "Device is connected successfully!");
            rig.Choose(main, "R5F100LEAFB");
            rig.Click(main, "button2_Click", false);
            rig.ChooseFiles(Rig.Get<OpenFileDialog>(main, "openFileDialog2"), hex);
            rig.Log(main, "Download is success", ms: 30000);
            Assert.NotEqual("", rig.Text(main, "lbCheckSum"));
        }

        [Fact]
        public void J16_RemoteCommandsSendThroughRelay()
        {
            // Nothing downloaded yet, so the answers are known. Remote mode has no serial port
            // (the commands must not need one).
            if (WinMain.serialPort1 != null)
            {
                WinMain.serialPort1.Dispose();
                WinMain.serialPort1 = null;
            }
            StartRelay();
            Connect(Rig.DeviceId, "Device is connected successfully!");
            Command("btnClearMCU_Click", "Erase successfully!");
            Command("BlankCheckBt_Click", "Erase successfully!", 2);
            Command("btnVerify_Click", "Verify fail!");
            Command("btnReadCs_Click", "Read checksum fail！");
            Command("btnOnlineProgram_Click", "online Program fail！");

            const string written = "000000001234";
            try
            {
                rig.Click(main, "IDToolStripMenuItem_Click", false);
                rig.Modal<WriteID, bool>(d =>
                {
                    Rig.Get<TextBox>(d, "textBox1").Text = written;
                    Rig.Get<Button>(d, "button1").PerformClick();
                    return true;
                });
                rig.Log(main, "Set device ID is OK!");
                Assert.Equal(written, rig.Text(main, "lbID"));

                // The relay PC's program starts again and registers the programmer's new ID; the
                // remote PC reaches the programmer by that ID.
                rig.Click(main, "button1_Click");
                rig.Log(main, "Device is disconnected！");
                CloseRelay();
                StartRelay();
                Connect(written, "Device is connected successfully!");
                Assert.Equal(written, rig.Text(main, "lbID"));
            }
            finally
            {
                // The device keeps its new ID: a new one for the other tests.
                rig.StartProgrammer(Rig.DeviceId);
            }
        }

        [Fact]
        public void J17_FirmwareUpdateThroughRelay()
        {
            // Firmware for device series 0001000A (at 0x3DFEC) and one more page, encoded by
            // EnandD for hardware version 010100 (the programmer stand-in's).
            string hex = Write("gj.hex", Rig.HexRecord(4, 0, 0, 0), Rig.HexRecord(0, 0x2000, Enumerable.Repeat((byte)0x5A, 16).ToArray()),
                Rig.HexRecord(4, 0, 0, 3), Rig.HexRecord(0, 0xDFEC, 0x00, 0x01, 0x00, 0x0A), Rig.HexRecord(1, 0));
            bool encoded = rig.Ui(() =>
            {
                using (EnandD enc = new EnandD())
                {
                    Rig.Get<OpenFileDialog>(enc, "openFileDialog1").FileName = hex;
                    Rig.Get<TextBox>(enc, "textBox1").Text = "1A2B3C4D";
                    Rig.Get<TextBox>(enc, "textBox3").Text = "010100";
                    return (bool)Rig.Call(enc, "HexEncrypt", hex);
                }
            });
            string rec = Path.ChangeExtension(hex, ".rec");
            Assert.True(encoded && System.IO.File.Exists(rec));

            StartRelay();
            main = rig.Show(() => new WinMain(2));
            UpdateGJ update = null;
            Func<string> status = () => rig.Ui(() => Rig.Get<ToolStripStatusLabel>(update, "toolStripStatusLabel1").Text);
            // Opens Firmware Update from the main window. Reset asks for the device ID, connects to
            // the relay and sends the reset (0x51).
            void OpenAndReset()
            {
                rig.Click(main, "FirmwareUpdateToolStripMenuItem_Click", false);
                update = rig.Modal<UpdateGJ, UpdateGJ>(u => u);
                rig.Click(update, "btnReset_Click", false);
                AnswerId(Rig.DeviceId);
                Assert.True(Rig.Until(() => status() == "Reset Successfully"), status());
            }
            try
            {
                OpenAndReset();
                rig.Click(update, "button1_Click", false);
                rig.ChooseFiles(Rig.Get<OpenFileDialog>(update, "openFileDialog1"), rec);
                Assert.True(Rig.Until(() => rig.Text(update, "textBox2") == rec));
                rig.Click(update, "btnUpdata_Click");
                Assert.Equal("Updated successfully！", rig.MessageBox(30000));
                rig.Ui(() => update.Close());

                // Closing the window closed its relay connection, so a second window resets anew.
                OpenAndReset();
            }
            finally
            {
                rig.Ui(() => update?.Close());
            }
        }

        [Fact]
        public void J17_FirmwareUpdateThroughRelay_ResendsAnUnansweredFrame()
        {
            // This test is the PC with the programmer, and leaves the reset (0x51) unanswered: the
            // window resends it after its timeout.
            using (TcpClient pc = new TcpClient("localhost", 21930) { ReceiveTimeout = 15000 })
            {
                byte[] buf = Encoding.ASCII.GetBytes("68999999999999680122" + Rig.DeviceId + pc.Client.LocalEndPoint.ToString().PadRight(22, ':'));
                pc.GetStream().Write(buf, 0, buf.Length);
                Func<string> receive = () => Encoding.ASCII.GetString(buf, 0, pc.GetStream().Read(buf, 0, buf.Length));
                Assert.Equal("6899999999999968812200", receive());
                main = rig.Show(() => new WinMain(2));
                rig.Click(main, "FirmwareUpdateToolStripMenuItem_Click", false);
                UpdateGJ update = rig.Modal<UpdateGJ, UpdateGJ>(u => u);
                try
                {
                    rig.Click(update, "btnReset_Click", false);
                    AnswerId(Rig.DeviceId);
                    string reset = receive();
                    Assert.Equal("51", reset.Substring(16, 2));
                    Assert.Equal(reset, receive());
                }
                finally
                {
                    rig.Ui(() => update.Close());
                }
            }
        }

        [Fact]
        public void J18_RelayWindow_ConnectDisconnectProgrammer()
        {
            relay = rig.Show(() => new RemoteFileLocalBurn());
            rig.Click(relay, "button1_Click");
            rig.Log(relay, "Device is connected successfully!");
            Assert.True(RemoteFileLocalBurn.ProgramerConnected);
            Assert.Equal(Rig.DeviceId, rig.Text(relay, "textBox1"));
            Assert.Equal("Disconnect", rig.Text(relay, "button1"));
            Assert.True(rig.Ui(() => Rig.Get<Button>(relay, "button2").Enabled));

            rig.Click(relay, "button1_Click");
            rig.Log(relay, "Device is disconnected！");
            Assert.False(RemoteFileLocalBurn.ProgramerConnected);
            Assert.Null(RemoteFileLocalBurn.serialPort1);
            Assert.Equal("Connect", rig.Text(relay, "button1"));
            Assert.False(rig.Ui(() => Rig.Get<Button>(relay, "button2").Enabled));

            // A programmer with another access password refuses the relay window's connect.
            rig.StartProgrammer(Rig.DeviceId + " 00000001");
            try
            {
                rig.Click(relay, "button1_Click");
                rig.Log(relay, "Access password incorrect！");
                Assert.False(RemoteFileLocalBurn.ProgramerConnected);
                // The refused connect released its own port.
                Assert.Null(RemoteFileLocalBurn.serialPort1);
            }
            finally
            {
                rig.StartProgrammer(Rig.DeviceId);
            }
            rig.Click(relay, "button1_Click");
            rig.Log(relay, "Device is connected successfully!");
        }

        [Fact]
        public void J19_RelayWindow_StartStopRelay()
        {
            StartRelay();
            Connect(Rig.DeviceId, "Device is connected successfully!");

            // Stopping the relay cuts the remote PC off.
            rig.Click(relay, "button2_Click");
            rig.Log(relay, "远程中转已停止！");
            Assert.Equal("启动远程中转", rig.Text(relay, "button2"));
            rig.Log(main, "远程连接断开！");
            Assert.False(WinMain.ProgramerConnected);

            // Another PC has registered this device ID: the relay refuses the registration.
            using (TcpClient other = new TcpClient("localhost", 21930) { ReceiveTimeout = 15000 })
            {
                byte[] reg = Encoding.ASCII.GetBytes("68999999999999680122" + Rig.DeviceId + other.Client.LocalEndPoint.ToString().PadRight(22, ':'));
                other.GetStream().Write(reg, 0, reg.Length);
                byte[] answer = new byte[22];
                other.GetStream().Read(answer, 0, answer.Length);
                Assert.Equal("6899999999999968812200", Encoding.ASCII.GetString(answer));
                rig.Click(relay, "button2_Click");
                rig.Log(relay, "启动远程中转失败！");
                Assert.Equal("启动远程中转", rig.Text(relay, "button2"));
            }

            // Disconnecting the programmer while relaying releases the relay.
            Assert.True(Rig.Until(() =>
            {
                rig.Click(relay, "button2_Click");
                return Rig.Until(() => rig.Text(relay, "button2") == Running, 3000);
            }, 10000));
            rig.Click(relay, "button1_Click");
            rig.Log(relay, "远程中转已释放！");
            Assert.Equal("启动远程中转", rig.Text(relay, "button2"));
        }

        [Fact]
        public void J20_RelayWindow_About_Instructions_Exit()
        {
            relay = rig.Show(() => new RemoteFileLocalBurn());
            rig.Click(relay, "AboutToolStripMenuItem_Click", false);
            string about = rig.Modal<About, string>(a =>
            {
                string text = a.Text + "|" + Rig.Get<Label>(a, "label2").Text;
                a.Close();
                return text;
            });
            Assert.StartsWith("About|Version: ", about);

            // No manual beside the exe: nothing happens, the window stays.
            rig.Click(relay, "InstructionToolStripMenuItem_Click");
            Assert.True(rig.Ui(() => relay.Visible));

            // Exit ends the whole application (Application.Exit), not only this window. The rig's
            // message loop must survive, so the closing is cancelled: Exit then stops at once.
            CloseReason reason = CloseReason.None;
            FormClosingEventHandler cancel = (s, e) => { reason = e.CloseReason; e.Cancel = true; };
            rig.Ui(() => relay.FormClosing += cancel);
            rig.Click(relay, "ExitToolStripMenuItem_Click");
            rig.Ui(() => relay.FormClosing -= cancel);
            Assert.Equal(CloseReason.ApplicationExitCall, reason);
            Assert.True(rig.Ui(() => relay.Visible));
        }

        /// <summary>
        /// Stops the relay, drops both connections and closes the forms, whatever state a failed
        /// test left: the statics (connection flags, serial port, relay client, mode) are shared.
        /// </summary>
        public void Dispose()
        {
            if (main != null)
                rig.Ui(() => main.Close());
            if (WinMain.TcpClientOfConnect != null)
            {
                WinMain.TcpClientOfConnect.Close();
                WinMain.TcpClientOfConnect = null;
            }
            WinMain.ProgramerConnected = false;
            WinMain.WorkMode = 1;
            CloseRelay();
            Directory.Delete(dir, true);
        }

        /// <summary>Ends the relay window as the end of its program would, with its connections.</summary>
        private void CloseRelay()
        {
            if (relay != null)
            {
                Rig.Get<TcpCSFramework.TcpCli>(relay, "TcpClientOfConnect").Close();
                rig.Ui(() => relay.Close());
                relay = null;
            }
            if (RemoteFileLocalBurn.serialPort1 != null)
            {
                RemoteFileLocalBurn.serialPort1.Dispose();
                RemoteFileLocalBurn.serialPort1 = null;
            }
            RemoteFileLocalBurn.ProgramerConnected = false;
        }
    }
}
