using System.Windows.Forms;
using ProgramDown.Dialog;
using Xunit;

namespace ProgramDown.Tests
{
    /// <summary>
    /// J0: Program.Main runs Application.Run itself, so its parts are tested as it joins them:
    /// the main window in local mode, the language from Config.xml, and ModeSelect's choice.
    /// </summary>
    [Collection("rig")]
    public class StartTests
    {
        private readonly Rig rig;

        public StartTests(Rig rig)
        {
            this.rig = rig;
        }

        [Fact]
        public void J0_LocalWindowSpeaksTheConfiguredLanguage()
        {
            try
            {
                Rig.Config("single", "chinese");
                WinMain w = rig.Show(() => new WinMain(1));
                rig.Log(w, "Access数据库引擎为ACE！");
                Assert.Equal(new[] { "编程器", "读取校验和", "固件更新", "复位", "远程文件本地烧录", "设备信息" }, Captions(w));
                rig.Ui(() => w.Close());

                Rig.Config("single", "english");
                w = rig.Show(() => new WinMain(1));
                Assert.Equal(1, WinMain.WorkMode);
                Assert.DoesNotContain("数据库", rig.Log(w, "Access Engine is ACE!"));
                Assert.Equal(new[] { "Programmer", "Read checksum", "Firmware Update", "Reset", "Remote file, local programming", "Device info" }, Captions(w));
                rig.Ui(() => w.Close());
            }
            finally
            {
                Rig.Config("single", "english");
            }
        }

        /// <summary>Title and a caption of the main window, the firmware update window and the relay window.</summary>
        private string[] Captions(WinMain w)
        {
            return rig.Ui(() =>
            {
                using (UpdateGJ u = new UpdateGJ())
                using (RemoteFileLocalBurn r = new RemoteFileLocalBurn())
                    return new[] { w.Text, Rig.Get<Button>(w, "btnReadCs").Text, u.Text, Rig.Get<Button>(u, "btnReset").Text, r.Text, Rig.Get<GroupBox>(r, "groupBox1").Text };
            });
        }

        [Fact]
        public void J0_ModeSelectButtonsChooseLocalRemoteOrRelay()
        {
            for (int i = 1; i <= 3; i++)
            {
                ModeSelect m = rig.Show(() => new ModeSelect());
                Assert.Equal("Work Mode", m.Text);
                rig.Click(m, "button" + i + "_Click");
                Assert.Equal(i, m.mode);
                Assert.True(rig.Ui(() => m.IsDisposed || !m.Visible));
            }
        }
    }
}
