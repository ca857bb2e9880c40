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
                rig.Ui(() => w.Close());

                Rig.Config("single", "english");
                w = rig.Show(() => new WinMain(1));
                Assert.Equal(1, WinMain.WorkMode);
                Assert.DoesNotContain("数据库", rig.Log(w, "Access Engine is ACE!"));
                rig.Ui(() => w.Close());
            }
            finally
            {
                Rig.Config("single", "english");
            }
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
