/*
 * Part of the main form that probes the Access data file on load, keeps the chip-option,
 * serial-number and block-range controls consistent with each other, and starts device commands.
 * Each command button checks for a connection and disables the five command buttons. It then fills
 * framedynamic with address, control code and hex data, keeps a copy in Copyframedynamic, calls
 * DataSend and arms tm_usb as a reply timeout. Several handlers set Checked on other boxes, which
 * raises those boxes' CheckedChanged handlers, so the order of assignments matters.
 * GetProgramerInf and GetPasswordInf build a hex settings string made mostly of fixed-width
 * fields.
 */
#region Using directives

using System;
using System.Data;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.IO.Ports;
using System.Security.Cryptography;
using System.Diagnostics;

using System.Data.OleDb;

using System.Windows.Forms;

using System.Text;

using ProgramDown.Dialog;

using MessageBoxEx;

using static ProtocolBrinevia.FrameAnalysis;
using BaseAccessDB;
#endregion

namespace ProgramDown
{
	public partial class WinMain : System.Windows.Forms.Form
    {
        #region "数据库的连接"
        /// <summary>
        /// Probes for a usable OLE DB provider: ACE.OLEDB.12.0 is tried first and JET.OLEDB.4.0
        /// only if that fails, and the outcome is written to the log box in the chosen language.
        /// AccessHelper keeps the last helper built, so after a double failure it still holds the
        /// JET connection string. Both strings point at Data.mdb in the startup folder.
        /// </summary>
        private void WinMain_Load(object sender, EventArgs e)
        {
            //获得操作数据库控制类
            string strAccessConn1 = "Jet OLEDB:Database Password=DB_PASSWORD_PLACEHOLDER;" +
                @"Data Source=" + Application.StartupPath + @"\Data.mdb;" +
                "Provider=Microsoft.Jet.OLEDB.4.0;";

            string strAccessConn2 = "Jet OLEDB:Database Password=DB_PASSWORD_PLACEHOLDER;" +
                @"Data Source=" + Application.StartupPath + @"\Data.mdb;" +
                "Provider=Microsoft.ACE.OLEDB.12.0;";

            // Success is read from OpenFlag after GetCon, not from an exception.
            AccessHelper = new AccessDB(strAccessConn2);
            AccessHelper.GetCon();
            if (!AccessHelper.OpenFlag)
            {
                AccessHelper = new AccessDB(strAccessConn1);
                AccessHelper.GetCon();
                if (!AccessHelper.OpenFlag)
                {
                    // Language 1 selects the Chinese texts throughout this class; any other value
                    // selects English.
                    if (WinMain.Language == 1)
                    {
                        SetrichtextBoxColor("Access数据库连接失败！", Color.Red);
                        MessageBox.Show("ACCESS数据库连接失败，请确保安装好ACCESS数据库软件！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        SetrichtextBoxColor("Fail to connect Access database!", Color.Red);
                        MessageBox.Show("Fail to connect Access database,pls install access database software! ", "TIPS", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
                else
                {
                    if (WinMain.Language == 1)
                        SetrichtextBoxColor("Access数据库引擎为JET！", Color.Green);
                    else
                        SetrichtextBoxColor("Access Engine is JET!", Color.Green);
                }
            }
            else
            {
                if (WinMain.Language == 1)
                    SetrichtextBoxColor("Access数据库引擎为ACE！", Color.Green);
                else
                    SetrichtextBoxColor("Access Engine is ACE!", Color.Green);
            }
            // CloseDB is called on every path, including after both attempts fail.
            AccessHelper.CloseDB();
        }
        #endregion
        #region "头部图标"
        private void AboutToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // The About dialog is modal, so the main form waits until it closes.
            About frmabout = new About();
            frmabout.ShowDialog();
        }
        #endregion
        #region"IDcode文本框失去焦点"
        /// <summary>
        /// Accepts only IDs of exactly 14 or 32 characters; any other length warns and moves focus
        /// back into the box. Only the length is checked, not the characters. The commands later
        /// pad the ID with 'F' to 32 characters, so a 14-character ID gets 18 'F's appended.
        /// </summary>
        private void txtIDcode_Leave(object sender, System.EventArgs e)
        {

            if (((txtIDcode.Text.Length) != 14) && ((txtIDcode.Text.Length) != 32))
            {
                if (WinMain.Language == 1)
                {
                    MessageBoxEx.MessageBoxEx.Show("ID code 错误！", "警告", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    txtIDcode.Focus();
                }
                else
                {

                    MessageBoxEx.MessageBoxEx.Show("ID code error！", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    txtIDcode.Focus();
                }
            }
        }
        #endregion
        #region "文件夹删除处理函数"
        /// <summary>
        /// Removes only the files directly in the folder; subfolders and their files stay. A
        /// missing folder returns quietly, while a file that cannot be deleted raises an exception
        /// out of the loop and leaves the remaining files.
        /// </summary>
        private void DeleteFile(string path)//删除指定文件夹中所有文件
        {
            DirectoryInfo info = new DirectoryInfo(path);
            if (info.Exists == false) return;
            foreach (FileInfo file in info.GetFiles())
            {
                file.Delete();
            }
        }
        #endregion
        #region "读取固件版本号"
        /// <summary>
        /// Reads the Version column of the GJVersion row whose GJNum is '1'. Returns the empty
        /// string when no row matches or any exception occurs, so callers must treat "" as no
        /// version.
        /// </summary>
        private string GetGJVersion()
        {
            string gj_version = "";   //no GJ version
            try
            {
                string strsql = "select Version from GJVersion where GJNum='1'";
                OleDbDataReader rs = AccessHelper.GetOdr(strsql);
                if (rs.Read())
                {
                    // Only the first row is used even if several rows share GJNum '1'.
                    gj_version = rs[0].ToString();
                }
                rs.Close();
            }
            catch
            {
            }
            return gj_version;
        }
        #endregion
        #region "MCU model has changed"
        /// <summary>
        /// Applies the option locks for radioButton6, chosen by the first two characters of
        /// StrMcuFeatureCode, which must hold at least two characters or Substring throws. The
        /// compare is ordinal and case-sensitive, so "0A" falls into the last branch.
        /// </summary>
        private void radioButton6_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radioButton6.Checked == true)
            {
                // For "08" the three boxes are forced on and greyed out so they cannot be
                // unticked. Setting checkBox1.Checked to true also raises
                // checkBox1_CheckedChanged, which enables comboBox5 and comboBox4.
                if (StrMcuFeatureCode.Substring(0, 2) == "08") //STM32F0
                {
                    checkBox1.Enabled = false;
                    checkBox2.Enabled = false;
                    checkBox4.Enabled = false;
                    checkBox1.Checked = true;
                    checkBox2.Checked = true;
                    checkBox4.Checked = true;
                }

                else if (StrMcuFeatureCode.Substring(0, 2) == "0a" || StrMcuFeatureCode.Substring(0, 2) == "0b" )   //STM8
                {
                    // For "0a" and "0b" checkBox4 is hidden and disabled while checkBox1 and
                    // checkBox2 are forced on; checkBox4 keeps its previous Checked value.
                    checkBox4.Visible = false;  //OB读取失能
                    checkBox1.Enabled = false;
                    checkBox2.Enabled = false;
                    checkBox4.Enabled = false;
                    checkBox1.Checked = true;
                    checkBox2.Checked = true;
                }
                else
                {
                    // Other codes disable the block range first; checkBox1 is offered unticked
                    // only when DataFlashSum is positive, and ticking it later re-enables the
                    // range through checkBox1_CheckedChanged.
                    comboBox5.Enabled = false;
                    comboBox4.Enabled = false;
                    if (DataFlashSum > 0)
                    {
                        checkBox1.Enabled = true;
                        checkBox1.Checked = false;
                    }
                }
            }
        }

        /// <summary>
        /// Reverses radioButton6's locks for the "08", "0a" and "0b" codes by enabling and ticking
        /// checkBox1, checkBox2 and checkBox4. The visibility of checkBox4 is not changed here.
        /// </summary>
        private void radioButton5_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radioButton5.Checked == true)
            {
                if (StrMcuFeatureCode.Substring(0, 2) == "08"|| StrMcuFeatureCode.Substring(0, 2) == "0a" || StrMcuFeatureCode.Substring(0, 2) == "0b") //STM32F0,STM8S
                {
                    checkBox1.Enabled = true ;
                    checkBox2.Enabled = true ;
                    checkBox4.Enabled = true ;

                    checkBox1.Checked = true ;
                    checkBox2.Checked = true ;
                    checkBox4.Checked = true ;
                }
                else
                {
                    // With data flash present, checkBox1 is made available but unticked and the
                    // block range stays disabled until it is ticked; without data flash checkBox1
                    // is greyed out and the range is enabled directly.
                    if (DataFlashSum > 0)
                    {
                        checkBox1.Enabled = true;
                        checkBox1.Checked = false;
                        // The range is set explicitly after Checked = false because no
                        // CheckedChanged event fires when checkBox1 was already unticked.
                        comboBox5.Enabled = false;
                        comboBox4.Enabled = false;
                    }
                    else
                    {
                        checkBox1.Enabled = false;
                        checkBox1.Checked = false;
                        comboBox5.Enabled = true;
                        comboBox4.Enabled = true;
                    }
                }
            }
        }
        /// <summary>
        /// radioButton8 turns checkBox1 off and locks the block range whatever the feature code is.
        /// </summary>
        private void radioButton8_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radioButton8.Checked == true)
            {
                checkBox1.Enabled = false;
                checkBox1.Checked = false;
                comboBox5.Enabled = false;
                comboBox4.Enabled = false;
            }
        }
        #endregion
        #region "chkEEPROMENABLE_CheckedChanged"
        /// <summary>
        /// The start and end block lists (comboBox5, comboBox4) are usable only while checkBox1 is
        /// ticked; the handlers above rely on this when they set checkBox1.Checked.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, System.EventArgs e)
        {
            if (checkBox1.Checked == true)
            {
                comboBox5.Enabled = true;
                comboBox4.Enabled = true;
            }
            else
            {
                comboBox5.Enabled = false;
                comboBox4.Enabled = false;

            }
        }
        #endregion
        #region "end_block和begin_block重新赋值"
        /// <summary>
        /// Refills the four block lists with zero-padded decimal numbers from 0000 to CountBlock-1,
        /// e.g. CountBlock 3 gives 0000, 0001, 0002. A CountBlock of 0 still leaves a single 0000
        /// item so each list has something to select.
        /// </summary>
        private void iniStartAndEnd(int CountBlock, int mode)
        {
            comboBox5.Items.Clear();
            comboBox4.Items.Clear();
            comboBox7.Items.Clear();
            comboBox8.Items.Clear();
            if (CountBlock != 0)
            {
                for (int i = 0; i < CountBlock; i++)
                {
                    comboBox5.Items.Add(i.ToString().PadLeft(4, '0'));      //起始块不能修改
                    comboBox4.Items.Add(i.ToString().PadLeft(4, '0'));

                    comboBox7.Items.Add(i.ToString().PadLeft(4, '0'));
                    comboBox8.Items.Add(i.ToString().PadLeft(4, '0'));
                }
            }
            else    //代码块中没有flash
            {
                comboBox5.Items.Add(0.ToString().PadLeft(4, '0'));
                comboBox4.Items.Add(0.ToString().PadLeft(4, '0'));
                comboBox7.Items.Add(0.ToString().PadLeft(4, '0'));
                comboBox8.Items.Add(0.ToString().PadLeft(4, '0'));
            }
            // Mode 0 selects the full range, first item to last, in both pairs; comboBox8 can use
            // comboBox4's count because all four lists were filled identically.
            if (mode == 0)  //"Read":
            {
                // Each SelectedIndex change updates the list's Text and so raises the matching
                // TextChanged range check below.
                comboBox5.SelectedIndex = 0;

                comboBox4.SelectedIndex = comboBox4.Items.Count - 1;

                comboBox7.SelectedIndex = 0;

                comboBox8.SelectedIndex = comboBox4.Items.Count - 1;

            }
            else
            {
                // Other modes take the selection from framedynamic.Data. Each range value is 4 hex
                // characters at a fixed offset (112, 108, 92, 88), converted to decimal and padded
                // to match the list items, so "000A" becomes "0010". A value not in the list makes
                // FindString return -1, which leaves that list with no selection; Data shorter
                // than the offsets makes Substring throw.
                comboBox5.SelectedIndex = comboBox5.FindString(Convert.ToUInt32(framedynamic.Data.Substring(112, 4), 16).ToString().PadLeft(4, '0'));
                comboBox4.SelectedIndex = comboBox4.FindString(Convert.ToUInt32(framedynamic.Data.Substring(108, 4), 16).ToString().PadLeft(4, '0'));

                comboBox7.SelectedIndex = comboBox7.FindString(Convert.ToUInt32(framedynamic.Data.Substring(92, 4), 16).ToString().PadLeft(4, '0'));
                comboBox8.SelectedIndex = comboBox8.FindString(Convert.ToUInt32(framedynamic.Data.Substring(88, 4), 16).ToString().PadLeft(4, '0'));
            }
        }
        #endregion
        #region "芯片禁止擦除"
        /// <summary>
        /// Asks for confirmation when the box is ticked; Cancel unticks it. Unticking raises this
        /// handler again, but with Checked false no second prompt appears.
        /// </summary>
        private void checkBox8_CheckedChanged(object sender, System.EventArgs e)
        {
            if (checkBox8.Checked == true)
            {
                DialogResult Result;
                if (WinMain.Language == 1)
                    Result = MessageBox.Show("如果禁止芯片擦除，芯片将不能再进行擦除和编程等操作", "警告", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
                else
                    Result = MessageBox.Show("If the chip erase is prohibited, the chip will be unable to erase and programming operations", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);

                if (Result == DialogResult.Cancel)
                    checkBox8.Checked = false;
            }
        }
        #endregion
        #region "芯片区域块重写"
        /// <summary>
        /// Same confirm-or-untick pattern for checkBox12, with the boot-block warning.
        /// </summary>
        private void checkBox12_CheckedChanged(object sender, System.EventArgs e)
        {
            if (checkBox12.Checked == true)
            {
                DialogResult Result;
                if (WinMain.Language == 1)
                    Result = MessageBox.Show("如果禁止引导块重写，芯片引导块将不能再进行擦除和编程等操作！", "警告", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
                else
                    Result = MessageBox.Show("If the boot block  rewriting is prohibited, chip boot block will no longer be able to erase and programming operations！", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);

                if (Result == DialogResult.Cancel)
                    checkBox12.Checked = false;
            }
        }
        #endregion
        #region "区块重写"
        /// <summary>
        /// Prompts only when the feature code starts with "05"; other codes accept the tick
        /// silently. The &amp;&amp; tests the box first, so Substring runs only when the box is
        /// ticked.
        /// </summary>
        private void checkBox9_CheckedChanged(object sender, System.EventArgs e)
        {
            if ((checkBox9.Checked == true) && (StrMcuFeatureCode.Substring(0, 2) == "05"))
            {
                DialogResult Result;
                if (WinMain.Language == 1)
                    Result = MessageBox.Show("如果禁止块重写，芯片将不能再进行擦除和编程等操作！", "警告", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
                else
                    Result = MessageBox.Show("If block rewriting is prohibited, the chip will be unable to erase and programming operations！", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);

                if (Result == DialogResult.Cancel)
                    checkBox9.Checked = false;
            }
        }
        #endregion
        #region "外部时钟"
        /// <summary>
        /// cmbertClock follows chkextClock: usable only while the box is ticked.
        /// </summary>
        private void chkextClock_CheckedChanged(object sender, System.EventArgs e)
        {
            if (chkextClock.Checked == true)
            {
                cmbertClock.Enabled = true;
            }
            else
            {
                cmbertClock.Enabled = false;
            }
        }
        #endregion
        #region "ID号控制"
        /// <summary>
        /// Switches the serial-number fields on or off as a group, following
        /// chkSerialNumberControl. radioButton7 is disabled in both branches; only
        /// chkDisableAddCtr_CheckedChanged turns it on.
        /// </summary>
        private void chkIDControl_CheckedChanged(object sender, System.EventArgs e)
        {
            if (chkSerialNumberControl.Checked == true)
            {
                txtEndADD.Enabled = true;
                txtStartADD.Enabled = true;
                txtIncrement.Enabled = true;
                txtCurrentSerial.Enabled = true;
                chkDisableAddCtr.Enabled = true;
                // Clearing chkDisableAddCtr raises its CheckedChanged handler only if it was
                // ticked, which then re-enables the increment field and disables radioButton7.
                chkDisableAddCtr.Checked = false;

                radioButton2.Enabled = true;
                radioButton1.Enabled = true;
                radioButton7.Enabled = false;

            }
            else
            {
                txtEndADD.Enabled = false;
                txtStartADD.Enabled = false;
                txtIncrement.Enabled = false;
                txtCurrentSerial.Enabled = false;
                chkDisableAddCtr.Checked = false;
                chkDisableAddCtr.Enabled = false;
                radioButton2.Enabled = false;
                radioButton1.Enabled = false;
                radioButton7.Enabled = false;


            }


        }
        #endregion
        #region"禁止递增"
        /// <summary>
        /// Ticking this box greys out the increment field and its label and offers radioButton7,
        /// the ASCII serial format; unticking restores the increment and withdraws radioButton7.
        /// </summary>
        private void chkDisableAddCtr_CheckedChanged(object sender, System.EventArgs e)
        {
            if (chkDisableAddCtr.Checked == true)
            {
                label23.Enabled = false;
                txtIncrement.Enabled = false;

                radioButton7.Enabled = true;

            }
            else
            {
                label23.Enabled = true;
                txtIncrement.Enabled = true;

                radioButton7.Enabled = false;


            }

        }
        #endregion
        #region"串口选择中的操作"
        /// <summary>
        /// groupBox7 is enabled only when radioButton3 is both checked and labelled "UART"; the
        /// label test is an exact, case-sensitive string compare.
        /// </summary>
        private void radioButton4_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radioButton3.Text == "UART")
            {
                if (radioButton3.Checked == true)
                {
                    groupBox7.Enabled = true;
                }
                else
                {
                    groupBox7.Enabled = false;
                }
            }
            else
            {
                groupBox7.Enabled = false;
            }
        }
        #endregion
        #region "程序说明"
        /// <summary>
        /// Hands the manual PDF in the startup folder to Process.Start so it opens in its
        /// associated viewer; any failure, such as a missing file, is swallowed and nothing is
        /// shown.
        /// </summary>
        private void InstructionToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                Process p = System.Diagnostics.Process.Start(Application.StartupPath + "\\RA1000A通用编程器使用手册.pdf");
            }
            catch
            {
            }
        }
        #endregion
        #region "命令操作"
        /// <summary>
        /// Starts the program command. It runs when WorkMode is 2 or the serial port is open;
        /// otherwise it only asks the user to connect. The five command buttons are disabled here
        /// and not re-enabled in this method.
        /// </summary>
        private void btnOnlineProgram_Click(object sender, System.EventArgs e)
        {
            if (WorkMode == 2 || serialPort1.IsOpen == true)
            {
                btnOnlineProgram.Enabled = false;
                btnReadCs.Enabled = false;
                btnClearMCU.Enabled = false;
                btnVerify.Enabled = false;
                BlankCheckBt.Enabled = false;
                framedynamic.Address = strAddress;
                framedynamic.Control = 0x42;
                // Data is "8000", then the serial-number part from GetSerialNumberInf, then the ID
                // padded with 'F' to 32 characters. A 32-character ID is sent unchanged and longer
                // text is not cut.
                framedynamic.Data = "8000" + GetSerialNumberInf() + txtIDcode.Text.PadRight(32, 'F');
                // The frame is kept in Copyframedynamic before DataSend, and ReadNum is reset to 1
                // for the reply handling.
                Copyframedynamic = framedynamic;
                DataSend();
                ReadNum = 1;
                // Programming gets the longest reply timeout, 180000 ms (3 minutes); read, erase
                // and blank check use 5000 ms and verify 40000 ms.
                tm_usb.Interval = 180000;
                tm_usb.Start();

            }
            else
            {
                if (WinMain.Language == 1)
                    MessageBox.Show("请连接编程器！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                else
                    MessageBox.Show("Pls connect programmer！", "TIPS", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        /// <summary>
        /// Read command: control 0x41 with "0100" followed by StrMcuFeatureCode rather than the ID.
        /// </summary>
        private void btnReadCs_Click(object sender, System.EventArgs e)
        {
            if (WorkMode == 2 || serialPort1.IsOpen == true)
            {
                btnReadCs.Enabled = false;
                btnOnlineProgram.Enabled = false;
                btnClearMCU.Enabled = false;
                btnVerify.Enabled = false;
                BlankCheckBt.Enabled = false;
                framedynamic.Address = strAddress;
                framedynamic.Control = 0x41;
                framedynamic.Data = "0100" + StrMcuFeatureCode;
                Copyframedynamic = framedynamic;
                DataSend();
                ReadNum = 1;
                tm_usb.Interval = 5000;
                tm_usb.Start();
            }
            else
            {
                if (WinMain.Language == 1)
                    MessageBox.Show("请连接编程器！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                else
                    MessageBox.Show("Pls connect programmer！", "TIPS", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        /// <summary>
        /// Erase command: control 0x43 with "0200" and the 'F'-padded ID.
        /// </summary>
        private void btnClearMCU_Click(object sender, System.EventArgs e)
        {
            if (WorkMode == 2 || serialPort1.IsOpen == true)
            {
                btnReadCs.Enabled = false;
                btnOnlineProgram.Enabled = false;
                btnClearMCU.Enabled = false;
                btnVerify.Enabled = false;
                BlankCheckBt.Enabled = false;
                framedynamic.Address = strAddress;
                framedynamic.Control = 0x43;
                framedynamic.Data = "0200" + txtIDcode.Text.PadRight(32, 'F');
                Copyframedynamic = framedynamic;
                DataSend();
                ReadNum = 1;
                tm_usb.Interval = 5000;
                tm_usb.Start();
            }
            else
            {
                if (WinMain.Language == 1)
                    MessageBox.Show("请连接编程器！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                else
                    MessageBox.Show("Pls connect programmer！", "TIPS", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Blank check sends control 0x43 and "0200" like erase, but follows them with
        /// StrMcuFeatureCode instead of the ID.
        /// </summary>
        private void BlankCheckBt_Click(object sender, System.EventArgs e)
        {
            if (WorkMode == 2 || serialPort1.IsOpen == true)
            {
                btnReadCs.Enabled = false;
                btnOnlineProgram.Enabled = false;
                btnClearMCU.Enabled = false;
                btnVerify.Enabled = false;
                BlankCheckBt.Enabled = false;
                framedynamic.Address = strAddress;
                framedynamic.Control = 0x43;
                framedynamic.Data = "0200" + StrMcuFeatureCode;
                Copyframedynamic = framedynamic;
                DataSend();
                ReadNum = 1;
                tm_usb.Interval = 5000;
                tm_usb.Start();
            }
            else
            {
                if (WinMain.Language == 1)
                    MessageBox.Show("请连接编程器！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                else
                    MessageBox.Show("Pls connect programmer！", "TIPS", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        /// <summary>
        /// Verify command: control 0x44 with "0800" and the 'F'-padded ID, timed out after 40
        /// seconds.
        /// </summary>
        private void btnVerify_Click(object sender, System.EventArgs e)
        {
            if (WorkMode == 2 || serialPort1.IsOpen == true)
            {
                btnReadCs.Enabled = false;
                btnOnlineProgram.Enabled = false;
                btnClearMCU.Enabled = false;
                btnVerify.Enabled = false;
                BlankCheckBt.Enabled = false;
                framedynamic.Address = strAddress;
                framedynamic.Control = 0x44;
                framedynamic.Data = "0800" + txtIDcode.Text.PadRight(32, 'F');
                Copyframedynamic = framedynamic;
                DataSend();
                ReadNum = 1;
                tm_usb.Interval = 40000;//延时时间
                tm_usb.Start();
            }
            else
            {
                if (WinMain.Language == 1)
                    MessageBox.Show("请连接编程器！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                else
                    MessageBox.Show("Pls connect programmer！", "TIPS", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

        }
        #endregion

        #region"#给radio框赋值"

        /// <summary>
        /// Hex serial format: swaps the KeyPress filter to txtCurrentSerial_KeyPress and seeds "0x"
        /// plus 16 hex digits, hence MaxLength 18. Each format handler removes all three filters
        /// before adding one, so switching formats repeatedly never stacks handlers; removing a
        /// handler that is not attached has no effect.
        /// </summary>
        private void radioButton2_CheckedChanged(object sender, System.EventArgs e)
        {

            if (radioButton2.Checked == true)
            {
                txtCurrentSerial.KeyPress -= new KeyPressEventHandler(this.ASCII_KeyPress);
                txtCurrentSerial.KeyPress -= new KeyPressEventHandler(this.txtCurrentSerialBCD_KeyPress);
                txtCurrentSerial.KeyPress += new KeyPressEventHandler(this.txtCurrentSerial_KeyPress);
                txtCurrentSerial.Text = "0x0000000000000001";
                txtCurrentSerial.MaxLength = 18;

            }
        }
        /// <summary>
        /// ASCII format: 8-character limit, seeded with "1" and selected so typing replaces it.
        /// </summary>
        private void radioButton7_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radioButton7.Checked == true)
            {
                txtCurrentSerial.KeyPress -= new KeyPressEventHandler(this.txtCurrentSerial_KeyPress);
                txtCurrentSerial.KeyPress -= new KeyPressEventHandler(this.txtCurrentSerialBCD_KeyPress);
                txtCurrentSerial.KeyPress += new KeyPressEventHandler(this.ASCII_KeyPress);
                txtCurrentSerial.Text = "1";
                txtCurrentSerial.Focus();
                txtCurrentSerial.SelectAll();
                txtCurrentSerial.MaxLength = 8;

            }
        }
        /// <summary>
        /// BCD format: 16 digits with no prefix, seeded with 1 and selected for overwriting.
        /// MaxLength limits only what the user types, not these assigned values.
        /// </summary>
        private void radioButton1_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radioButton1.Checked == true)
            {
                txtCurrentSerial.KeyPress -= new KeyPressEventHandler(this.ASCII_KeyPress);
                txtCurrentSerial.KeyPress -= new KeyPressEventHandler(this.txtCurrentSerial_KeyPress);
                txtCurrentSerial.KeyPress += new KeyPressEventHandler(this.txtCurrentSerialBCD_KeyPress);
                txtCurrentSerial.Text = "0000000000000001";
                txtCurrentSerial.Focus();
                txtCurrentSerial.SelectAll();
                txtCurrentSerial.MaxLength = 16;

            }
        }

        /// <summary>
        /// Checks the serial-number address pair when leaving the start box. It returns early when
        /// focus moved into the end box, so the user can edit both before the pair is judged; the
        /// end box's own Leave handler then checks it.
        /// </summary>
        private void txtStartADD_Leave(object sender, System.EventArgs e)
        {      // 判断首地址和末地址的大小范围不能超过8个字节 不能超出

            if (txtEndADD.Focused == true) return;
            int StartNum = 0;
            // Both boxes are parsed as hex; empty or non-hex text makes Convert.ToInt32 throw
            // here.
            StartNum = Convert.ToInt32(txtStartADD.Text, 16);
            int EndNum = 0;
            EndNum = Convert.ToInt32(txtEndADD.Text, 16);
            if (EndNum >= StartNum)
            {
                // The difference must be 0 to 7, i.e. at most 8 byte addresses inclusive: start
                // 0x10 with end 0x17 passes (7), end 0x18 fails (8).
                if ((EndNum - StartNum) >= 8)
                {
                    if (WinMain.Language == 1)
                        MessageBox.Show("序列号首末地址范围不能超过8字节！", "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    else
                        MessageBox.Show("Range cannot exceed 8 bytes！", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);

                    txtStartADD.Focus();
                }
            }
            else
            {
                if (WinMain.Language == 1)
                    MessageBox.Show("序列号末地址不能小于序列号首地址！", "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                else
                    MessageBox.Show("End address can not be less than start address！", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);

                txtStartADD.Focus();
            }
        }

        /// <summary>
        /// Mirror of txtStartADD_Leave: skips the check when focus moved to the start box and
        /// returns focus to the end box on error.
        /// </summary>
        private void txtEndADD_Leave(object sender, System.EventArgs e)
        {        // 判断首地址和末地址的大小范围不能超过8个字节 不能超出
            if (txtStartADD.Focused == true) return;
            int StartNum = 0;
            StartNum = Convert.ToInt32(txtStartADD.Text, 16);
            int EndNum = 0;
            EndNum = Convert.ToInt32(txtEndADD.Text, 16);
            if (EndNum >= StartNum)
            {
                if ((EndNum - StartNum) >= 8)
                {
                    if (WinMain.Language == 1)
                        MessageBox.Show("序列号首末地址范围不能超过8字节！", "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    else
                        MessageBox.Show(" Range cannot exceed 8 bytes！", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    txtEndADD.Focus();
                }
            }
            else
            {
                if (WinMain.Language == 1)
                    MessageBox.Show("序列号末地址不能小于序列号首地址！", "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                else
                    MessageBox.Show("End address can not be less than the first！", "TIPS", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                txtEndADD.Focus();
            }

        }
        /// <summary>
        /// The lists hold padded decimal text, so "0012" parses as 12. The empty guard skips the
        /// check while either list has no text; typed text that is not a number makes
        /// Convert.ToInt32 throw.
        /// </summary>
        private void comboBox4_TextChanged(object sender, System.EventArgs e)     //判断结束块号和起始块号的大小
        {
            if ((comboBox4.Text == "") || (comboBox5.Text == ""))
            {
                return;
            }

            if (Convert.ToInt32(comboBox4.Text) < Convert.ToInt32(comboBox5.Text))
            {
                if (WinMain.Language == 1)
                    MessageBox.Show("结束块号不能小于起始块号！", "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                else
                    MessageBox.Show("The end of block number can not be less than the starting block number！", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);

                comboBox4.Focus();
            }
        }
        /// <summary>
        /// Same rule from the start side: comboBox5 is the start and comboBox4 the end, and focus
        /// goes to the box just changed.
        /// </summary>
        private void comboBox5_TextChanged(object sender, System.EventArgs e)  //判断结束块号和起始块号的大小
        {
            if ((comboBox4.Text == "") || (comboBox5.Text == ""))   //为空的情况
            {
                return;
            }
            if (Convert.ToInt32(comboBox4.Text) < Convert.ToInt32(comboBox5.Text))
            {
                if (WinMain.Language == 1)
                    MessageBox.Show("起始块号不能大于结束块号！", "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                else
                    MessageBox.Show("The starting block number can not be larger than the end block number！", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                comboBox5.Focus();
            }
        }

        /// <summary>
        /// Second range pair: comboBox7 is the start and comboBox8 the end.
        /// </summary>
        private void comboBox7_TextChanged(object sender, System.EventArgs e)  //判断结束块号和起始块号的大小
        {
            if ((comboBox7.Text == "") || (comboBox8.Text == ""))   //为空的情况
            {
                return;
            }
            if (Convert.ToInt32(comboBox8.Text) < Convert.ToInt32(comboBox7.Text))
            {
                if (WinMain.Language == 1)
                    MessageBox.Show("起始块号不能大于结束块号！", "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                else
                    MessageBox.Show("The starting block number can not be larger than the end block number！", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                comboBox7.Focus();
            }
        }
        private void comboBox8_TextChanged(object sender, System.EventArgs e)    //判断结束块号和起始块号的大小
        {
            if ((comboBox7.Text == "") || (comboBox8.Text == ""))   //为空的情况
            {
                return;
            }
            if (Convert.ToInt32(comboBox8.Text) < Convert.ToInt32(comboBox7.Text))
            {
                if (WinMain.Language == 1)
                    MessageBox.Show("结束块号不能小于起始块号！", "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                else
                    MessageBox.Show("The end of block number can not be less than the starting block number！", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                comboBox8.Focus();
            }
        }
        /// <summary>
        /// Builds a hex string that mixes the 32-bit password with random values. Nine random
        /// numbers fill RandArray[0..8], [9] is DevSeries, [10] their XOR, [11] their sum and [12]
        /// the password or 0, so RandArray needs at least 13 elements.
        /// </summary>
        private string GetPasswordInf()
        {
           
            string pass;
            RandArray[10] = 0;//异或和
            RandArray[11] = 0;//求和判断
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                byte[] randBytes = new byte[4];
                for (int i = 0; i < 9; i++)
                {
                    rng.GetBytes(randBytes);
                    // The modulo keeps each value below 100000000, which also fits in 8 hex
                    // digits.
                    RandArray[i] = (int)(BitConverter.ToUInt32(randBytes, 0) % 100000000);
                    RandArray[10] ^= RandArray[i];
                    // Sum bound: 9 × 99999999 = 899999991, below int.MaxValue, so this sum cannot
                    // overflow.
                    RandArray[11] += RandArray[i];   //数值相加有可能超过了4个字节 这种情况不考虑
                }
            }
            RandArray[9] = DevSeries;    //机型

            if (PsswdConfigEnBox.Checked == true)
            {
                // A blank password shows a message and throws, as non-hex text does below, so the
                // caller's catch ends the command and no block is sent.
                if (string.IsNullOrWhiteSpace(passwdtextBox.Text))
                {
                    if (WinMain.Language == 1)
                    {
                        MessageBox.Show("密码不能为空！", "错误");
                    }
                    else
                    {
                        MessageBox.Show("Password is blank！", "Error");
                    }
                    throw new FormatException();
                }
                else
                {
                    // Parsed as hex, so "12345678" gives 0x12345678. More than 8 digits throws
                    // OverflowException and non-hex text FormatException, and neither is caught
                    // here.
                    RandArray[12] = Convert.ToInt32(passwdtextBox.Text.Trim(), 16);
                }
            }
            else
            {
                RandArray[12] = 0;
            }
            //ascii码加密
            Byte maskedByte = (Byte)(RandArray[12] >> 24);
            // Each password byte, most significant first, becomes ((passwordByte + k) + xorByte)
            // XOR sumByte with k = 18, 52, 86, 120, and every addition wraps modulo 256. Example:
            // password 0x12345678 has top byte 0x12; 0x12 + 18 = 0x24, then the top bytes of [10]
            // and [11] are added and XORed in. Undoing this needs [10] and [11], which are among
            // the values appended below.
            maskedByte += 18;
            maskedByte += (Byte)(RandArray[10] >> 24);
            maskedByte ^= (Byte)(RandArray[11] >> 24);
            pass = maskedByte.ToString("X2");
            maskedByte = (Byte)(RandArray[12] >> 16);
            maskedByte += 52;
            maskedByte += (Byte)(RandArray[10] >> 16);
            maskedByte ^= (Byte)(RandArray[11] >> 16);
            pass += maskedByte.ToString("X2");
            // Appends RandArray[3] through [11] as 8 lowercase hex digits each, so DevSeries, the
            // XOR and the sum are included and [0] to [2] are not. With the uppercase masked bytes
            // the result is 4 + 72 + 4 = 80 characters.
            for (int i = 0; i < 9; i++)
            {
                pass += Convert.ToString(RandArray[3 + i], 16).PadLeft(8, '0');
            }
            // The last two masked password bytes come after the random block.
            maskedByte = (Byte)(RandArray[12] >> 8);
            maskedByte += 86;
            maskedByte += (Byte)(RandArray[10] >> 8);
            maskedByte ^= (Byte)(RandArray[11] >> 8);
            pass += maskedByte.ToString("X2");
            maskedByte = (Byte)(RandArray[12]);
            maskedByte += 120;
            maskedByte += (Byte)(RandArray[10]);
            maskedByte ^= (Byte)(RandArray[11]);
            pass += maskedByte.ToString("X2");
            return pass;
        }
        /// <summary>
        /// Extends GetPasswordInf's 80 characters with the programmer settings, all as text. In
        /// order: a 10-character marker ("aa" with a password, "00" without, then 12345678), the
        /// program delay, the limit flag with count, the comboBox1 index and the reset flag. With
        /// default widths the result is 104 characters. Exceptions from GetPasswordInf or from the
        /// number parsing here are not caught in this method.
        /// </summary>
        private string GetProgramerInf()
        {
            string strProgramerInf = GetPasswordInf();
            if (PsswdConfigEnBox.Checked == true)
            {
                strProgramerInf += "aa12345678";
            }
            else
            {
                strProgramerInf += "0012345678";
            }
            // The delay is read as decimal and written as 4 hex digits, e.g. 100 becomes "0064";
            // values above 65535 give more digits because PadLeft never truncates.
            strProgramerInf += Convert.ToString((Convert.ToInt32(txtProgramdelay.Text)), 16).PadLeft(4, '0');


            // "11" when checkBoxNoBound is ticked, else "00", then the count in decimal padded to
            // 6 digits, e.g. 250 becomes "000250"; parsing first drops leading zeros the user
            // typed.
            if(checkBoxNoBound.Checked)          
            {
                strProgramerInf += "11" + Convert.ToInt32(txtLeftNumber.Text, 10).ToString().PadLeft(6, '0');
            }
            else
            {
                strProgramerInf += "00" + Convert.ToInt32(txtLeftNumber.Text, 10).ToString().PadLeft(6, '0');
            }

            // The selected index as 2 uppercase hex digits, e.g. index 3 gives "03".
            strProgramerInf += comboBox1.SelectedIndex.ToString("X2");

            // "AA" when checkBox3 is ticked, else "00".
            if (checkBox3.Checked == true)//夹具上电时就复位   加入批量编程时候判断夹具的情况
            {
                strProgramerInf += "AA";
            }
            else
            {
                strProgramerInf += "00";
            }

            return strProgramerInf;
        }


        #endregion

    }


}
