/*
 * Turns the programmer's reply to a connect request, held in framedynamic, into connection state
 * and form settings. The decoded frame data is hex text, and its first two characters give a
 * status. The refusal codes clear ProgramerConnected and dispose the serial port, other nonzero
 * codes enable the operation buttons with a prompt, and "00" restores the device's saved setup. In
 * the "00" path, the chip name taken from the frame drives an OLE DB lookup that fills
 * StrMcuFeatureCode and strArrayFlashInf. The first two characters of that feature code then
 * choose which option controls are shown, and how fixed-position fields of the frame set them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
namespace ProgramDown
{
	public partial class WinMain : Form
	{
		/// <summary>
		/// Reads framedynamic.Data and framedynamic.Address and writes the results into form fields
		/// and controls. It returns nothing, and reports the outcome only through message boxes,
		/// the colored rich-text line and ProgramerConnected. Offsets below count characters of the
		/// decoded string, two characters per byte, so offset 106 is byte 53.
		/// </summary>
		private void ProgramerConnectedSuccess()
		{
			// The try spans the whole body. A frame shorter than an offset read below, a non-hex
			// field given to Convert.ToByte or Convert.ToUInt32, or an index past a combo's items
			// each throws. The empty catch drops the exception, so controls changed before that
			// point keep their new state and the rest stay as they were.
			try
			{
				// FindComNum is cleared on every reply, before the status is looked at, so it is
				// zero after a refusal as well as after an accepted connect.
				this.FindComNum = 0;
				// Data is overwritten with the decoded text, so every Substring below reads
				// decoded characters. Handing the same frame object to this method twice would
				// decode it a second time.
				this.framedynamic.Data = this.DecodeData(this.framedynamic.Data);
				this.strAddress = this.framedynamic.Address;
				// Only "00" takes the full restore path in the else branch. Every other status
				// enters this chain: the three refusal codes return early, and the rest end at the
				// green success text after the chain.
				if (this.framedynamic.Data.Substring(0, 2) != "00")
				{
					// "ff" is the password refusal. The connection is marked down and nothing is
					// enabled.
					if (this.framedynamic.Data.Substring(0, 2) == "ff")
					{
						ProgramerConnected = false;
						// The port is disposed on refusal, so a later connect attempt must open a
						// new port. Remotely there is no port.
						if (serialPort1 != null)
							serialPort1.Dispose();
						// Language 1 selects the Chinese texts throughout this method; any other
						// value gets English.
						if (Language == 1)
						{
							this.SetrichtextBoxColor("访问密码错误！", Color.Red);
							return;
						}
						this.SetrichtextBoxColor("Access password incorrect！", Color.Red);
						return;
					}
					else if (this.framedynamic.Data.Substring(0, 2) == "fe")
					{
						// The busy reply is handled like the password refusal: link flag cleared,
						// port disposed, red text, return. Only the wording differs.
						ProgramerConnected = false;
						if (serialPort1 != null)
							serialPort1.Dispose();
						if (Language == 1)
						{
							this.SetrichtextBoxColor("编程器忙！", Color.Red);
						}
						else
						{
							this.SetrichtextBoxColor("Programmer is busy！", Color.Red);
						}
						return;
					}
					else if (this.framedynamic.Data.Substring(0, 2) == "fd")
					{
						// A series mismatch ends the same way as the two refusals above, with its
						// own red text.
						ProgramerConnected = false;
						if (serialPort1 != null)
							serialPort1.Dispose();
						if (Language == 1)
						{
							this.SetrichtextBoxColor("编程器型号不匹配！", Color.Red);
							return;
						}
						this.SetrichtextBoxColor("Programmer Series is not matched！", Color.Red);
						return;
					}
					else if (this.framedynamic.Data.Substring(0, 2) == "01" || this.framedynamic.Data.Substring(0, 2) == "03" || this.framedynamic.Data.Substring(0, 2) == "05" || this.framedynamic.Data.Substring(0, 2) == "09")
					{
						// Statuses 01, 03, 05 and 09 share one outcome: a tip that the device ID
						// must be set first, then the same button unlock as the other accepted
						// statuses. Unlike 02, 04 and 08, this group leaves lbID unchanged.
						if (Language == 1)
						{
							MessageBoxEx.MessageBoxEx.Show("在进行程序下载之前，请设置设备ID!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						}
						else
						{
							MessageBoxEx.MessageBoxEx.Show("Before downloading, please set the device ID!", "TIPS", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						}
						// These six controls are unlocked for every accepted status, even though
						// no chip settings were read from the frame on this path. The "00" path
						// unlocks the same set.
						this.button2.Enabled = true;
						this.btnOnlineProgram.Enabled = true;
						this.btnClearMCU.Enabled = true;
						this.btnReadCs.Enabled = true;
						this.BlankCheckBt.Enabled = true;
						this.IDToolStripMenuItem.Enabled = true;
						// The display is emptied here, ahead of the green success text written
						// after the chain.
						this.richtbDisplay.Text = "";
						if (Language == 1)
						{
							// button1's caption switches to the disconnect wording in every
							// accepted status, including "00".
							this.button1.Text = "断开设备";
						}
						else
						{
							this.button1.Text = "Disconnect";
						}
					}
					else if (this.framedynamic.Data.Substring(0, 2) == "02")
					{
						// Status 02 shows the frame's address in lbID before warning that the last
						// download failed; 04 and 08 do the same with their own tips.
						this.lbID.Text = this.strAddress;
						if (Language == 1)
						{
							MessageBoxEx.MessageBoxEx.Show("上次程序下载失败，请重新下载程序！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						}
						else
						{
							MessageBoxEx.MessageBoxEx.Show("The file download failed, please re Download！", "TIPS", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						}
						this.button2.Enabled = true;
						this.btnOnlineProgram.Enabled = true;
						this.btnClearMCU.Enabled = true;
						this.btnReadCs.Enabled = true;
						this.BlankCheckBt.Enabled = true;
						this.IDToolStripMenuItem.Enabled = true;
						this.richtbDisplay.Text = "";
						if (Language == 1)
						{
							this.button1.Text = "断开设备";
						}
						else
						{
							this.button1.Text = "Disconnect";
						}
					}
					else if (this.framedynamic.Data.Substring(0, 2) == "04")
					{
						// Status 04 reports that no program is stored on the programmer and
						// unlocks the same controls as 02.
						this.lbID.Text = this.strAddress;
						if (Language == 1)
						{
							MessageBoxEx.MessageBoxEx.Show("未下载烧录程序，请下载程序!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						}
						else
						{
							MessageBoxEx.MessageBoxEx.Show("No program file,please download!", "TIPS", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						}
						this.button2.Enabled = true;
						this.btnOnlineProgram.Enabled = true;
						this.btnClearMCU.Enabled = true;
						this.btnReadCs.Enabled = true;
						this.BlankCheckBt.Enabled = true;
						this.IDToolStripMenuItem.Enabled = true;
						this.richtbDisplay.Text = "";
						if (Language == 1)
						{
							this.button1.Text = "断开设备";
						}
						else
						{
							this.button1.Text = "Disconnect";
						}
					}
					else if (this.framedynamic.Data.Substring(0, 2) == "08")
					{
						// Status 08 reports bad programming data; the unlock that follows matches
						// 02 and 04.
						this.lbID.Text = this.strAddress;
						if (Language == 1)
						{
							MessageBoxEx.MessageBoxEx.Show("编程数据错误，请重新下载程序!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						}
						else
						{
							MessageBoxEx.MessageBoxEx.Show("Programming data error, please re Download!", "TIPS", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						}
						this.button2.Enabled = true;
						this.btnOnlineProgram.Enabled = true;
						this.btnClearMCU.Enabled = true;
						this.btnReadCs.Enabled = true;
						this.BlankCheckBt.Enabled = true;
						this.IDToolStripMenuItem.Enabled = true;
						this.richtbDisplay.Text = "";
						if (Language == 1)
						{
							this.button1.Text = "断开设备";
						}
						else
						{
							this.button1.Text = "Disconnect";
						}
					}
					// Reached by every nonzero status that none of the three refusal returns
					// caught. That includes a code matching none of the branches above, which gets
					// this green text without any button being enabled.
					if (Language == 1)
					{
						this.SetrichtextBoxColor("设备连接成功!", Color.Green);
					}
					else
					{
						this.SetrichtextBoxColor("Device is connected successfully!", Color.Green);
					}
				}
				else
				{
					// Status "00" means the device accepted the connection, and its reply carries
					// the stored setup. The rest of this branch copies that setup field by field
					// into the form.
					this.strAddress = this.framedynamic.Address;
					if (Language == 1)
					{
						this.button1.Text = "断开设备";
					}
					else
					{
						this.button1.Text = "Disconnect";
					}
					this.button2.Enabled = true;
					this.btnOnlineProgram.Enabled = true;
					this.btnClearMCU.Enabled = true;
					this.btnReadCs.Enabled = true;
					this.BlankCheckBt.Enabled = true;
					this.IDToolStripMenuItem.Enabled = true;
					this.strAddress = this.framedynamic.Address;
					if (Language == 1)
					{
						this.SetrichtextBoxColor("设备连接成功!", Color.Green);
					}
					else
					{
						this.SetrichtextBoxColor("Device is connected successfully!", Color.Green);
					}
					// These four labels are blanked so values from an earlier session do not sit
					// beside the newly read ones; this method does not refill them.
					this.lbCurrentMCUName.Text = "";
					this.lbDownloadFile.Text = "";
					this.lbMaxLoadNum.Text = "";
					this.lbCheckSum.Text = "";
					this.lbID.Text = this.strAddress;
					// Characters 160-167 hold the version. Each byte except the last two becomes
					// one ASCII character followed by a dot, and the last two are appended
					// together. Four bytes reading '1', '2', '0', '3' give "V1.2.03".
					byte[] versionBytes = BasicMethod.BasicMethods.StringToBytearr(this.framedynamic.Data.Substring(160, 8));
					string versionText = "";
					for (int i = 0; i < versionBytes.Length - 2; i++)
					{
						versionText = versionText + Encoding.ASCII.GetString(versionBytes, i, 1) + ".";
					}
					versionText = "V" + versionText + Encoding.ASCII.GetString(versionBytes, versionBytes.Length - 2, 2);
					this.lbVersion.Text = versionText;
					// The version is compared as an integer after the dots and the V are dropped,
					// so "V1.2.03" becomes 1203 and is compared with GetGJVersion() converted the
					// same way. A non-digit character in either makes Convert.ToInt32 throw, and
					// the catch then ends the method here.
					if (Convert.ToInt32(this.GetGJVersion()) > Convert.ToInt32(versionText.Replace(".", "").Replace("V", "")))
					{
						MessageBoxEx.MessageBoxEx.Show("编程器软件版本过旧，需要更新！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
					// Characters 22-41 hold the chip name. Only the first ten bytes after
					// conversion are read as ASCII, so any further characters are cut off. Any odd
					// bytes within those ten stay part of the name and of both queries.
					byte[] nameBytes = BasicMethod.BasicMethods.StringToBytearr(this.framedynamic.Data.Substring(22, 20));
					strMCUName = Encoding.ASCII.GetString(nameBytes, 0, 10);
					// Single quotes are doubled so that a name containing one keeps the quoted SQL
					// literal intact: a'b is sent as 'a''b'.
					string safeName = strMCUName.Replace("'", "''");
					// The exact-name query is tried first and the prefix query is only the
					// fallback. The prefix query also returns Tree2.McuName as a third column,
					// which the fallback branch reads as the chip's full name.
					string exactQuery = "select MNum,FLASH_INF from Tree2,McuFlashInfo where Tree2.McuName = '" + safeName + "' and  McuFlashInfo.McuName = '" + safeName + "'";
					string prefixQuery = "select MNum,FLASH_INF,Tree2.McuName from Tree2,McuFlashInfo where Tree2.McuName like '" + safeName + "%' and  McuFlashInfo.McuName like '" + safeName + "%'";
					OleDbDataReader oleDbDataReader = AccessHelper.GetOdr(exactQuery);
					// Only the first row of either query is used; any further matches are ignored.
					if (oleDbDataReader.Read())
					{
						// Column 0 becomes the feature code. Its first two characters select a
						// family branch below, and later characters are read too: index 4 for
						// family 00, indexes 2-3 for family 02.
						StrMcuFeatureCode = oleDbDataReader[0].ToString();
						string flashInf = oleDbDataReader[1].ToString();
						char[] separator = new char[]
						{
							' '
						};
						// The flash description is split on spaces with empty entries removed, so
						// "a  b c" gives three items. The array is kept in the shared field
						// strArrayFlashInf.
						strArrayFlashInf = flashInf.Split(separator, StringSplitOptions.RemoveEmptyEntries);
					}
					else
					{
						// The exact-query reader is closed before the prefix query opens a new one
						// in the same variable.
						oleDbDataReader.Close();
						oleDbDataReader = AccessHelper.GetOdr(prefixQuery);
						if (oleDbDataReader.Read())
						{
							StrMcuFeatureCode = oleDbDataReader[0].ToString();
							string flashInf = oleDbDataReader[1].ToString();
							char[] separator = new char[]
							{
								' '
							};
							strArrayFlashInf = flashInf.Split(separator, StringSplitOptions.RemoveEmptyEntries);
							// On a prefix match the displayed name becomes the database's full
							// model name.
							strMCUName = oleDbDataReader[2].ToString();
						}
						else
						{
							// Neither query finds the chip: nothing of an earlier chip is kept,
							// so a chip must be chosen before a download.
							StrMcuFeatureCode = "";
							strArrayFlashInf = null;
						}
					}
					// This closes whichever reader was used last; on the fallback path the first
					// one was already closed above.
					oleDbDataReader.Close();
					this.lbID.Text = this.strAddress;
					// strMCUName is the database's full name after a prefix match, and the
					// ten-character name from the frame otherwise.
					this.textBox1.Text = strMCUName;
					this.lbLastMCUName.Text = strMCUName;
					this.checkBoxNoBound.Enabled = true;
					// Characters 46-47 equal to "11", in either letter case, mark an unlimited
					// count. The label then reads no limit, the box is checked, and the
					// six-character count at 48-53 is still copied into the now disabled text box.
					// Any other value shows that count in lbLeftNum and leaves it editable.
					if (this.framedynamic.Data.Substring(46, 2).ToUpperInvariant() == "11")
					{
						if (Language == 1)
						{
							this.lbLeftNum.Text = "不限制";
						}
						else
						{
							this.lbLeftNum.Text = "No limit";
						}
						this.checkBoxNoBound.Checked = true;
						this.txtLeftNumber.Text = this.framedynamic.Data.Substring(48, 6);
						this.txtLeftNumber.Enabled = false;
					}
					else
					{
						this.checkBoxNoBound.Checked = false;
						this.txtLeftNumber.Enabled = true;
						this.lbLeftNum.Text = this.framedynamic.Data.Substring(48, 6);
						this.txtLeftNumber.Text = this.lbLeftNum.Text;
					}
					// The success and failure counters are the raw characters at 54-61 and 62-69,
					// shown with no base conversion.
					this.lbSucNum.Text = this.framedynamic.Data.Substring(54, 8);
					this.lbFailNum.Text = this.framedynamic.Data.Substring(62, 8);
					this.txtProgramdelay.Enabled = true;
					// Characters 42-45 are a hex delay shown as decimal text: "01f4" becomes 500.
					this.txtProgramdelay.Text = Convert.ToUInt32(this.framedynamic.Data.Substring(42, 4), 16).ToString();
					this.comboBox1.Enabled = true;
					// Characters 70-71, read as hex, are used directly as the item index: "02"
					// selects the third item. An index past the last item throws and ends the
					// method through the catch.
					this.comboBox1.SelectedIndex = Convert.ToInt32(this.framedynamic.Data.Substring(70, 2), 16);
					this.checkBox3.Enabled = true;
					// Only the exact lowercase "aa" at 72-73 checks checkBox3; "AA" or any other
					// value clears it.
					if (this.framedynamic.Data.Substring(72, 2) == "aa")
					{
						this.checkBox3.Checked = true;
					}
					else
					{
						this.checkBox3.Checked = false;
					}
					this.chkSerialNumberControl.Enabled = true;
					// Character 119 sets the serial-number mode. "f" turns serial control off and
					// locks its fields. "9" turns it on with txtIncrement locked and
					// chkDisableAddCtr checked. Any other character turns it on with every field
					// editable and that box clear. radioButton7 is enabled only in the "9" case.
					if (this.framedynamic.Data.Substring(119, 1) == "f")
					{
						this.chkSerialNumberControl.Checked = false;
						this.txtEndADD.Enabled = false;
						this.txtStartADD.Enabled = false;
						this.txtIncrement.Enabled = false;
						this.txtCurrentSerial.Enabled = false;
						this.chkDisableAddCtr.Checked = false;
						this.chkDisableAddCtr.Enabled = false;
						this.radioButton2.Enabled = false;
						this.radioButton2.Checked = true;
						this.radioButton1.Enabled = false;
						this.radioButton7.Enabled = false;
					}
					else if (this.framedynamic.Data.Substring(119, 1) == "9")
					{
						this.chkSerialNumberControl.Checked = true;
						this.chkDisableAddCtr.Enabled = true;
						this.txtEndADD.Enabled = true;
						this.txtStartADD.Enabled = true;
						this.txtIncrement.Enabled = false;
						this.txtCurrentSerial.Enabled = true;
						this.chkDisableAddCtr.Checked = true;
						this.radioButton2.Enabled = true;
						this.radioButton2.Checked = true;
						this.radioButton1.Enabled = true;
						this.radioButton7.Enabled = true;
					}
					else
					{
						this.chkSerialNumberControl.Checked = true;
						this.chkDisableAddCtr.Enabled = true;
						this.txtEndADD.Enabled = true;
						this.txtStartADD.Enabled = true;
						this.txtIncrement.Enabled = true;
						this.txtCurrentSerial.Enabled = true;
						this.chkDisableAddCtr.Checked = false;
						this.radioButton2.Enabled = true;
						this.radioButton2.Checked = true;
						this.radioButton1.Enabled = true;
						this.radioButton7.Enabled = false;
					}
					// Character 118 gives the serial format and is applied even when the branch
					// above disabled these radios. "1" shows characters 136-151 as hex with a 0x
					// prefix, "2" shows them unchanged, and any other value passes them through
					// StringToASCII.
					if (this.framedynamic.Data.Substring(118, 1) == "1")
					{
						this.radioButton2.Checked = true;
						this.txtCurrentSerial.Text = "0x" + this.framedynamic.Data.Substring(136, 16);
					}
					else if (this.framedynamic.Data.Substring(118, 1) == "2")
					{
						this.radioButton1.Checked = true;
						this.txtCurrentSerial.Text = this.framedynamic.Data.Substring(136, 16);
					}
					else
					{
						this.radioButton7.Checked = true;
						this.txtCurrentSerial.Text = BasicMethod.BasicMethods.StringToASCII(this.framedynamic.Data.Substring(136, 16));
					}
					// Start and end addresses are eight characters each, at 120-127 and 128-135,
					// and the increment is at 152-159. All three get a 0x prefix with no
					// conversion.
					this.txtStartADD.Text = "0x" + this.framedynamic.Data.Substring(120, 8);
					this.txtEndADD.Text = "0x" + this.framedynamic.Data.Substring(128, 8);
					this.txtIncrement.Text = "0x" + this.framedynamic.Data.Substring(152, 8);
					// label11 and label12 are shown here, then hidden again by the 06, 07, 08,
					// 0a/0b and 09 branches, which also hide comboBox5 and comboBox4.
					this.label11.Visible = true;
					this.label12.Visible = true;
					// This runs after the database lookup and before the family branches, which
					// read DataFlashSum and CodeFlashSum.
					this.GetCodeFlashAndDataFlash();
					// The first two characters of the feature code choose one family branch. If
					// neither query found the chip, StrMcuFeatureCode is empty, so this Substring
					// throws and the catch ends the method with the family controls unchanged.
					// Each branch sets the ID box, the interface radios, the clock controls,
					// checkBox8 to checkBox12 and the erase-region controls for its family.
					if (StrMcuFeatureCode.Substring(0, 2) == "00")
					{
						// The ID box is placed at x=43, fourteen characters wide, and locked to
						// fourteen F characters. Families 06, 07, 08 and 0a/0b instead enable it
						// and fill it from the frame.
						this.txtIDcode.Location = new Point(43, 33);
						this.txtIDcode.MaxLength = 14;
						this.txtIDcode.Size = new Size(102, 21);
						this.txtIDcode.Enabled = false;
						this.txtIDcode.Text = "FFFFFFFFFFFFFF";
						this.radioButton3.Enabled = true;
						this.radioButton4.Enabled = true;
						this.radioButton4.Visible = true;
						// Characters 102-103 equal to "20" select the second interface, here CSI;
						// any other value selects UART.
						if (this.framedynamic.Data.Substring(102, 2) == "20")
						{
							this.radioButton4.Checked = true;
						}
						else
						{
							this.radioButton3.Checked = true;
						}
						this.radioButton3.Text = "UART";
						this.radioButton4.Text = "CSI";
						this.chkextClock.Enabled = true;
						// Character 4 of the feature code, read as a decimal digit, decides the
						// clock list. A digit of 8 or more gives six items with the
						// internal-oscillator entry first, selected. Otherwise the list has five
						// items with "10" preselected at index 3. A non-digit there throws.
						if (Convert.ToInt32(StrMcuFeatureCode.Substring(4, 1)) >= 8)
						{
							this.cmbertClock.Items.Clear();
							object[] items = new object[]
							{
								"内部晶振",
								"4",
								"6",
								"8",
								"10",
								"20"
							};
							this.cmbertClock.Items.AddRange(items);
							this.cmbertClock.SelectedIndex = 0;
						}
						else
						{
							this.cmbertClock.Items.Clear();
							object[] items = new object[]
							{
								"4",
								"6",
								"8",
								"10",
								"20"
							};
							this.cmbertClock.Items.AddRange(items);
							this.cmbertClock.SelectedIndex = 3;
						}
						// The byte at 104-105 holds the external clock. 0xFF means none, so the
						// box is cleared and the list locked, and 0 selects the first item. Any
						// other value is matched by its decimal text with FindString, which
						// returns the first item starting with that text. 0x0A gives "10" at index
						// 3 of the five-item list, and an unmatched value gives -1, clearing the
						// selection.
						if (Convert.ToByte(this.framedynamic.Data.Substring(104, 2), 16).Equals(byte.MaxValue))
						{
							this.chkextClock.Checked = false;
							this.cmbertClock.Enabled = false;
						}
						else if (Convert.ToByte(this.framedynamic.Data.Substring(104, 2), 16).Equals(0))
						{
							this.chkextClock.Checked = true;
							this.cmbertClock.Enabled = true;
							this.cmbertClock.SelectedIndex = 0;
						}
						else
						{
							this.chkextClock.Checked = true;
							this.cmbertClock.Enabled = true;
							this.cmbertClock.SelectedIndex = this.cmbertClock.FindString(Convert.ToByte(this.framedynamic.Data.Substring(104, 2), 16).ToString());
						}
						this.checkBox8.Enabled = true;
						// The byte at 98-99 is a bit field read inverted: a set bit clears its
						// box. Bits 1, 2, 4 and 16 map to checkBox8, checkBox9, checkBox10 and
						// checkBox12, so 0x15 leaves only checkBox9 checked. checkBox11 is
						// disabled in every family branch here.
						if ((Convert.ToByte(this.framedynamic.Data.Substring(98, 2), 16) & 1) == 1)
						{
							this.checkBox8.Checked = false;
						}
						else
						{
							this.checkBox8.Checked = true;
						}
						this.checkBox9.Enabled = true;
						if ((Convert.ToByte(this.framedynamic.Data.Substring(98, 2), 16) & 2) == 2)
						{
							this.checkBox9.Checked = false;
						}
						else
						{
							this.checkBox9.Checked = true;
						}
						this.checkBox10.Enabled = true;
						if ((Convert.ToByte(this.framedynamic.Data.Substring(98, 2), 16) & 4) == 4)
						{
							this.checkBox10.Checked = false;
						}
						else
						{
							this.checkBox10.Checked = true;
						}
						this.checkBox11.Enabled = false;
						this.checkBox12.Enabled = true;
						if ((Convert.ToByte(this.framedynamic.Data.Substring(98, 2), 16) & 16) == 16)
						{
							this.checkBox12.Checked = false;
						}
						else
						{
							this.checkBox12.Checked = true;
						}
						// comboBox8 and comboBox7 are enabled only for families 02 and 05.
						// checkBox2 and checkBox4 are used only by 08 and 0a/0b, so they are
						// hidden here.
						this.comboBox8.Enabled = false;
						this.comboBox7.Enabled = false;
						this.checkBox2.Visible = false;
						this.checkBox4.Visible = false;
						this.checkBox2.Enabled = false;
						this.checkBox4.Enabled = false;
						// With no data flash the erase choice is Chip or Block. Only "88" at
						// 106-107 selects Block and enables the two range boxes; every other value
						// falls to Chip.
						if (DataFlashSum == 0)
						{
							this.radioButton6.Visible = true;
							this.radioButton6.Enabled = true;
							this.radioButton6.Text = "Chip";
							this.radioButton5.Visible = true;
							this.radioButton5.Text = "Block";
							this.radioButton5.Enabled = true;
							this.radioButton8.Visible = false;
							this.radioButton8.Enabled = false;
							this.checkBox1.Visible = false;
							this.comboBox5.Visible = true;
							this.comboBox4.Visible = true;
							if (this.framedynamic.Data.Substring(106, 2) == "88")
							{
								this.radioButton5.Checked = true;
								this.comboBox5.Enabled = true;
								this.comboBox4.Enabled = true;
							}
							else
							{
								this.radioButton6.Checked = true;
								this.comboBox5.Enabled = false;
								this.comboBox4.Enabled = false;
							}
						}
						else
						{
							// With data flash present, the code at 106-107 picks the region: a8
							// and a0 select CodeDataFlash, 88 and 80 CodeFlash, and 20
							// radioButton8. Codes ending in 8 check checkBox1 and enable the range
							// boxes, codes ending in 0 do not, and 20 locks checkBox1. An unlisted
							// code leaves the radios and range boxes as they were.
							this.radioButton6.Visible = true;
							this.radioButton6.Enabled = true;
							this.radioButton6.Text = "CodeDataFlash";
							this.radioButton5.Visible = true;
							this.radioButton5.Text = "CodeFlash";
							this.radioButton5.Enabled = true;
							this.radioButton8.Visible = true;
							this.radioButton8.Enabled = true;
							this.comboBox5.Visible = true;
							this.comboBox4.Visible = true;
							this.checkBox1.Visible = true;
							if (this.framedynamic.Data.Substring(106, 2) == "a8")
							{
								this.radioButton6.Checked = true;
								this.checkBox1.Enabled = true;
								this.checkBox1.Checked = true;
								this.comboBox5.Enabled = true;
								this.comboBox4.Enabled = true;
							}
							else if (this.framedynamic.Data.Substring(106, 2) == "a0")
							{
								this.radioButton6.Checked = true;
								this.checkBox1.Enabled = true;
								this.checkBox1.Checked = false;
								this.comboBox5.Enabled = false;
								this.comboBox4.Enabled = false;
							}
							else if (this.framedynamic.Data.Substring(106, 2) == "88")
							{
								this.radioButton5.Checked = true;
								this.checkBox1.Enabled = true;
								this.checkBox1.Checked = true;
								this.comboBox5.Enabled = true;
								this.comboBox4.Enabled = true;
							}
							else if (this.framedynamic.Data.Substring(106, 2) == "80")
							{
								this.radioButton5.Checked = true;
								this.checkBox1.Enabled = true;
								this.checkBox1.Checked = false;
								this.comboBox5.Enabled = false;
								this.comboBox4.Enabled = false;
							}
							else if (this.framedynamic.Data.Substring(106, 2) == "20")
							{
								this.radioButton8.Checked = true;
								this.checkBox1.Enabled = false;
								this.checkBox1.Checked = false;
								this.comboBox5.Enabled = false;
								this.comboBox4.Enabled = false;
							}
						}
						// Family 00 passes CodeFlashSum unchanged. Family 01 passes four times it,
						// and 02 passes half when feature-code characters 2-3 are "52". Families
						// 06, 07, 08, 0a/0b, 09 and unmatched codes do not call iniStartAndEnd.
						this.iniStartAndEnd(CodeFlashSum, 1);
						// The range boxes are filled after that call, from four hex digits each at
						// 140-143 and 136-139. These are the same characters the serial-number
						// text was taken from above. "00c8" shows as 0200 after padding to four
						// digits.
						this.comboBox5.Text = Convert.ToUInt32(this.framedynamic.Data.Substring(140, 4), 16).ToString().PadLeft(4, '0');
						this.comboBox4.Text = Convert.ToUInt32(this.framedynamic.Data.Substring(136, 4), 16).ToString().PadLeft(4, '0');
					}
					else if (StrMcuFeatureCode.Substring(0, 2) == "01")
					{
						// Family 01 has one interface and no clock settings, so both interface
						// radios and the clock controls are locked.
						this.txtIDcode.Location = new Point(43, 33);
						this.txtIDcode.MaxLength = 14;
						this.txtIDcode.Size = new Size(102, 21);
						this.txtIDcode.Enabled = false;
						this.txtIDcode.Text = "FFFFFFFFFFFFFF";
						this.radioButton3.Enabled = false;
						this.radioButton4.Enabled = false;
						this.radioButton4.Visible = false;
						this.radioButton3.Text = "UART";
						this.radioButton4.Text = "CSI";
						this.chkextClock.Enabled = false;
						this.cmbertClock.Enabled = false;
						this.checkBox8.Enabled = true;
						// This family reads the byte at 100-101 with two-bit masks, clearing a box
						// only when both of its bits are set: 0x0C for checkBox8, 0x03 for
						// checkBox9, 0x30 for checkBox10. For 0x0D, checkBox8 clears while
						// checkBox9 and checkBox10 stay checked. checkBox12 is disabled without
						// its checked state being changed.
						if ((Convert.ToByte(this.framedynamic.Data.Substring(100, 2), 16) & 12) == 12)
						{
							this.checkBox8.Checked = false;
						}
						else
						{
							this.checkBox8.Checked = true;
						}
						this.checkBox9.Enabled = true;
						if ((Convert.ToByte(this.framedynamic.Data.Substring(100, 2), 16) & 3) == 3)
						{
							this.checkBox9.Checked = false;
						}
						else
						{
							this.checkBox9.Checked = true;
						}
						this.checkBox10.Enabled = true;
						if ((Convert.ToByte(this.framedynamic.Data.Substring(100, 2), 16) & 48) == 48)
						{
							this.checkBox10.Checked = false;
						}
						else
						{
							this.checkBox10.Checked = true;
						}
						this.checkBox11.Enabled = false;
						this.checkBox12.Enabled = false;
						this.comboBox8.Enabled = false;
						this.comboBox7.Enabled = false;
						this.checkBox2.Visible = false;
						this.checkBox4.Visible = false;
						this.checkBox2.Enabled = false;
						this.checkBox4.Enabled = false;
						if (DataFlashSum == 0)
						{
							this.radioButton6.Visible = true;
							this.radioButton6.Enabled = true;
							this.radioButton6.Text = "Chip";
							this.radioButton5.Visible = true;
							this.radioButton5.Text = "Block";
							this.radioButton5.Enabled = true;
							this.radioButton8.Visible = false;
							this.radioButton8.Enabled = false;
							this.checkBox1.Visible = false;
							this.comboBox5.Visible = true;
							this.comboBox4.Visible = true;
							if (this.framedynamic.Data.Substring(106, 2) == "88")
							{
								this.radioButton5.Checked = true;
								this.comboBox5.Enabled = true;
								this.comboBox4.Enabled = true;
							}
							else
							{
								this.radioButton6.Checked = true;
								this.comboBox5.Enabled = false;
								this.comboBox4.Enabled = false;
							}
						}
						else
						{
							this.radioButton6.Visible = true;
							this.radioButton6.Enabled = true;
							this.radioButton6.Text = "CodeDataFlash";
							this.radioButton5.Visible = true;
							this.radioButton5.Text = "CodeFlash";
							this.radioButton5.Enabled = true;
							this.radioButton8.Visible = true;
							this.radioButton8.Enabled = true;
							this.comboBox5.Visible = true;
							this.comboBox4.Visible = true;
							this.checkBox1.Visible = true;
							if (this.framedynamic.Data.Substring(106, 2) == "a8")
							{
								this.radioButton6.Checked = true;
								this.checkBox1.Enabled = true;
								this.checkBox1.Checked = true;
								this.comboBox5.Enabled = true;
								this.comboBox4.Enabled = true;
							}
							else if (this.framedynamic.Data.Substring(106, 2) == "a0")
							{
								this.radioButton6.Checked = true;
								this.checkBox1.Enabled = true;
								this.checkBox1.Checked = false;
								this.comboBox5.Enabled = false;
								this.comboBox4.Enabled = false;
							}
							else if (this.framedynamic.Data.Substring(106, 2) == "88")
							{
								this.radioButton5.Checked = true;
								this.checkBox1.Enabled = true;
								this.checkBox1.Checked = true;
								this.comboBox5.Enabled = true;
								this.comboBox4.Enabled = true;
							}
							else if (this.framedynamic.Data.Substring(106, 2) == "80")
							{
								this.radioButton5.Checked = true;
								this.checkBox1.Enabled = true;
								this.checkBox1.Checked = false;
								this.comboBox5.Enabled = false;
								this.comboBox4.Enabled = false;
							}
							else if (this.framedynamic.Data.Substring(106, 2) == "20")
							{
								this.radioButton8.Checked = true;
								this.checkBox1.Enabled = false;
								this.checkBox1.Checked = false;
								this.comboBox5.Enabled = false;
								this.comboBox4.Enabled = false;
							}
						}
						// This family passes four times CodeFlashSum as the size.
						this.iniStartAndEnd(CodeFlashSum * 4, 1);
					}
					else if (StrMcuFeatureCode.Substring(0, 2) == "02")
					{
						// Family 02 has the same fixed ID box and no interface or clock choice.
						// Its option bits come from the byte at 96-97, with the same single-bit
						// masks as family 00.
						this.txtIDcode.Location = new Point(43, 33);
						this.txtIDcode.MaxLength = 14;
						this.txtIDcode.Size = new Size(102, 21);
						this.txtIDcode.Enabled = false;
						this.txtIDcode.Text = "FFFFFFFFFFFFFF";
						this.radioButton3.Enabled = false;
						this.radioButton4.Enabled = false;
						this.radioButton4.Visible = false;
						this.radioButton3.Text = "UART";
						this.radioButton4.Text = "CSI";
						this.chkextClock.Enabled = false;
						this.cmbertClock.Enabled = false;
						this.checkBox8.Enabled = true;
						if ((Convert.ToByte(this.framedynamic.Data.Substring(96, 2), 16) & 1) == 1)
						{
							this.checkBox8.Checked = false;
						}
						else
						{
							this.checkBox8.Checked = true;
						}
						this.checkBox9.Enabled = true;
						if ((Convert.ToByte(this.framedynamic.Data.Substring(96, 2), 16) & 2) == 2)
						{
							this.checkBox9.Checked = false;
						}
						else
						{
							this.checkBox9.Checked = true;
						}
						this.checkBox10.Enabled = true;
						if ((Convert.ToByte(this.framedynamic.Data.Substring(96, 2), 16) & 4) == 4)
						{
							this.checkBox10.Checked = false;
						}
						else
						{
							this.checkBox10.Checked = true;
						}
						this.checkBox11.Enabled = false;
						this.checkBox12.Enabled = true;
						if ((Convert.ToByte(this.framedynamic.Data.Substring(96, 2), 16) & 16) == 16)
						{
							this.checkBox12.Checked = false;
						}
						else
						{
							this.checkBox12.Checked = true;
						}
						this.comboBox8.Enabled = true;
						this.comboBox7.Enabled = true;
						this.checkBox2.Visible = false;
						this.checkBox4.Visible = false;
						this.checkBox2.Enabled = false;
						this.checkBox4.Enabled = false;
						if (DataFlashSum == 0)
						{
							this.radioButton6.Visible = true;
							this.radioButton6.Enabled = true;
							this.radioButton6.Text = "Chip";
							this.radioButton5.Visible = true;
							this.radioButton5.Text = "Block";
							this.radioButton5.Enabled = true;
							this.radioButton8.Visible = false;
							this.radioButton8.Enabled = false;
							this.checkBox1.Visible = false;
							this.comboBox5.Visible = true;
							this.comboBox4.Visible = true;
							if (this.framedynamic.Data.Substring(106, 2) == "88")
							{
								this.radioButton5.Checked = true;
								this.comboBox5.Enabled = true;
								this.comboBox4.Enabled = true;
							}
							else
							{
								this.radioButton6.Checked = true;
								this.comboBox5.Enabled = false;
								this.comboBox4.Enabled = false;
							}
						}
						else
						{
							this.radioButton6.Visible = true;
							this.radioButton6.Enabled = true;
							this.radioButton6.Text = "CodeDataFlash";
							this.radioButton5.Visible = true;
							this.radioButton5.Text = "CodeFlash";
							this.radioButton5.Enabled = true;
							this.radioButton8.Visible = true;
							this.radioButton8.Enabled = true;
							this.comboBox5.Visible = true;
							this.comboBox4.Visible = true;
							this.checkBox1.Visible = true;
							if (this.framedynamic.Data.Substring(106, 2) == "a8")
							{
								this.radioButton6.Checked = true;
								this.checkBox1.Enabled = true;
								this.checkBox1.Checked = true;
								this.comboBox5.Enabled = true;
								this.comboBox4.Enabled = true;
							}
							else if (this.framedynamic.Data.Substring(106, 2) == "a0")
							{
								this.radioButton6.Checked = true;
								this.checkBox1.Enabled = true;
								this.checkBox1.Checked = false;
								this.comboBox5.Enabled = false;
								this.comboBox4.Enabled = false;
							}
							else if (this.framedynamic.Data.Substring(106, 2) == "88")
							{
								this.radioButton5.Checked = true;
								this.checkBox1.Enabled = true;
								this.checkBox1.Checked = true;
								this.comboBox5.Enabled = true;
								this.comboBox4.Enabled = true;
							}
							else if (this.framedynamic.Data.Substring(106, 2) == "80")
							{
								this.radioButton5.Checked = true;
								this.checkBox1.Enabled = true;
								this.checkBox1.Checked = false;
								this.comboBox5.Enabled = false;
								this.comboBox4.Enabled = false;
							}
							else if (this.framedynamic.Data.Substring(106, 2) == "20")
							{
								this.radioButton8.Checked = true;
								this.checkBox1.Enabled = false;
								this.checkBox1.Checked = false;
								this.comboBox5.Enabled = false;
								this.comboBox4.Enabled = false;
							}
						}
						// Feature-code characters 2-3 equal to "52" halve the size passed on.
						// Integer division drops any remainder, so 1025 gives 512.
						if (StrMcuFeatureCode.Substring(2, 2) == "52")
						{
							this.iniStartAndEnd(CodeFlashSum / 2, 1);
						}
						else
						{
							this.iniStartAndEnd(CodeFlashSum, 1);
						}
					}
					else if (StrMcuFeatureCode.Substring(0, 2) == "03")
					{
						// Family 03 always gets the five-item clock list. Unlike 00 it has no case
						// for 0, which FindString does not find, so no item is selected.
						this.txtIDcode.Location = new Point(43, 33);
						this.txtIDcode.MaxLength = 14;
						this.txtIDcode.Size = new Size(102, 21);
						this.txtIDcode.Enabled = false;
						this.txtIDcode.Text = "FFFFFFFFFFFFFF";
						this.radioButton3.Enabled = false;
						this.radioButton4.Enabled = false;
						this.radioButton4.Visible = false;
						this.radioButton3.Text = "UART";
						this.radioButton4.Text = "CSI";
						this.chkextClock.Enabled = true;
						this.cmbertClock.Items.Clear();
						object[] items = new object[]
						{
							"4",
							"6",
							"8",
							"10",
							"20"
						};
						this.cmbertClock.Items.AddRange(items);
						if (Convert.ToByte(this.framedynamic.Data.Substring(104, 2), 16).Equals(byte.MaxValue))
						{
							this.chkextClock.Checked = false;
							this.cmbertClock.Enabled = false;
						}
						else
						{
							this.chkextClock.Checked = true;
							this.cmbertClock.Enabled = true;
							this.cmbertClock.SelectedIndex = this.cmbertClock.FindString(Convert.ToByte(this.framedynamic.Data.Substring(104, 2), 16).ToString());
						}
						this.checkBox8.Enabled = true;
						// Option bits come from the byte at 98-99 with the same masks and inverted
						// meaning as family 00.
						if ((Convert.ToByte(this.framedynamic.Data.Substring(98, 2), 16) & 1) == 1)
						{
							this.checkBox8.Checked = false;
						}
						else
						{
							this.checkBox8.Checked = true;
						}
						this.checkBox9.Enabled = true;
						if ((Convert.ToByte(this.framedynamic.Data.Substring(98, 2), 16) & 2) == 2)
						{
							this.checkBox9.Checked = false;
						}
						else
						{
							this.checkBox9.Checked = true;
						}
						this.checkBox10.Enabled = true;
						if ((Convert.ToByte(this.framedynamic.Data.Substring(98, 2), 16) & 4) == 4)
						{
							this.checkBox10.Checked = false;
						}
						else
						{
							this.checkBox10.Checked = true;
						}
						this.checkBox11.Enabled = false;
						this.checkBox12.Enabled = true;
						if ((Convert.ToByte(this.framedynamic.Data.Substring(98, 2), 16) & 16) == 16)
						{
							this.checkBox12.Checked = false;
						}
						else
						{
							this.checkBox12.Checked = true;
						}
						this.comboBox8.Enabled = false;
						this.comboBox7.Enabled = false;
						this.checkBox2.Visible = false;
						this.checkBox4.Visible = false;
						this.checkBox2.Enabled = false;
						this.checkBox4.Enabled = false;
						if (DataFlashSum == 0)
						{
							this.radioButton6.Visible = true;
							this.radioButton6.Enabled = true;
							this.radioButton6.Text = "Chip";
							this.radioButton5.Visible = true;
							this.radioButton5.Text = "Block";
							this.radioButton5.Enabled = true;
							this.radioButton8.Visible = false;
							this.radioButton8.Enabled = false;
							this.checkBox1.Visible = false;
							this.comboBox5.Visible = true;
							this.comboBox4.Visible = true;
							if (this.framedynamic.Data.Substring(106, 2) == "88")
							{
								this.radioButton5.Checked = true;
								this.comboBox5.Enabled = true;
								this.comboBox4.Enabled = true;
							}
							else
							{
								this.radioButton6.Checked = true;
								this.comboBox5.Enabled = false;
								this.comboBox4.Enabled = false;
							}
						}
						else
						{
							this.radioButton6.Visible = true;
							this.radioButton6.Enabled = true;
							this.radioButton6.Text = "CodeDataFlash";
							this.radioButton5.Visible = true;
							this.radioButton5.Text = "CodeFlash";
							this.radioButton5.Enabled = true;
							this.radioButton8.Visible = true;
							this.radioButton8.Enabled = true;
							this.comboBox5.Visible = true;
							this.comboBox4.Visible = true;
							this.checkBox1.Visible = true;
							if (this.framedynamic.Data.Substring(106, 2) == "a8")
							{
								this.radioButton6.Checked = true;
								this.checkBox1.Enabled = true;
								this.checkBox1.Checked = true;
								this.comboBox5.Enabled = true;
								this.comboBox4.Enabled = true;
							}
							else if (this.framedynamic.Data.Substring(106, 2) == "a0")
							{
								this.radioButton6.Checked = true;
								this.checkBox1.Enabled = true;
								this.checkBox1.Checked = false;
								this.comboBox5.Enabled = false;
								this.comboBox4.Enabled = false;
							}
							else if (this.framedynamic.Data.Substring(106, 2) == "88")
							{
								this.radioButton5.Checked = true;
								this.checkBox1.Enabled = true;
								this.checkBox1.Checked = true;
								this.comboBox5.Enabled = true;
								this.comboBox4.Enabled = true;
							}
							else if (this.framedynamic.Data.Substring(106, 2) == "80")
							{
								this.radioButton5.Checked = true;
								this.checkBox1.Enabled = true;
								this.checkBox1.Checked = false;
								this.comboBox5.Enabled = false;
								this.comboBox4.Enabled = false;
							}
							else if (this.framedynamic.Data.Substring(106, 2) == "20")
							{
								this.radioButton8.Checked = true;
								this.checkBox1.Enabled = false;
								this.checkBox1.Checked = false;
								this.comboBox5.Enabled = false;
								this.comboBox4.Enabled = false;
							}
						}
						this.iniStartAndEnd(CodeFlashSum, 1);
					}
					else if (StrMcuFeatureCode.Substring(0, 2) == "05")
					{
						// btnVerify is enabled only in the 05, 06 and 07 branches; the other
						// branches leave it as it was. Family 05 offers one-wire and UART, chosen
						// by "20" at 102-103 as in family 00.
						this.btnVerify.Enabled = true;
						this.txtIDcode.Location = new Point(43, 33);
						this.txtIDcode.MaxLength = 14;
						this.txtIDcode.Size = new Size(102, 21);
						this.txtIDcode.Enabled = false;
						this.txtIDcode.Text = "FFFFFFFFFFFFFF";
						this.radioButton3.Enabled = true;
						this.radioButton4.Enabled = true;
						this.radioButton4.Visible = true;
						if (this.framedynamic.Data.Substring(102, 2) == "20")
						{
							this.radioButton4.Checked = true;
						}
						else
						{
							this.radioButton3.Checked = true;
						}
						if (Language == 1)
						{
							this.radioButton3.Text = "单线模式";
							this.radioButton4.Text = "UART模式";
						}
						else
						{
							this.radioButton3.Text = "one wire";
							this.radioButton4.Text = "UART";
						}
						this.chkextClock.Enabled = false;
						this.cmbertClock.Enabled = false;
						// checkBox8 is forced off for this family. checkBox9, checkBox10 and
						// checkBox12 come from the byte at 96-97 with masks 2, 4 and 16, a set bit
						// clearing the box.
						this.checkBox8.Enabled = false;
						this.checkBox8.Checked = false;
						this.checkBox9.Enabled = true;
						if ((Convert.ToByte(this.framedynamic.Data.Substring(96, 2), 16) & 2) == 2)
						{
							this.checkBox9.Checked = false;
						}
						else
						{
							this.checkBox9.Checked = true;
						}
						this.checkBox10.Enabled = true;
						if ((Convert.ToByte(this.framedynamic.Data.Substring(96, 2), 16) & 4) == 4)
						{
							this.checkBox10.Checked = false;
						}
						else
						{
							this.checkBox10.Checked = true;
						}
						this.checkBox11.Enabled = false;
						this.checkBox12.Enabled = true;
						if ((Convert.ToByte(this.framedynamic.Data.Substring(96, 2), 16) & 16) == 16)
						{
							this.checkBox12.Checked = false;
						}
						else
						{
							this.checkBox12.Checked = true;
						}
						this.comboBox8.Enabled = true;
						this.comboBox7.Enabled = true;
						this.checkBox2.Visible = false;
						this.checkBox4.Visible = false;
						this.checkBox2.Enabled = false;
						this.checkBox4.Enabled = false;
						if (DataFlashSum == 0)
						{
							this.radioButton6.Visible = true;
							this.radioButton6.Enabled = true;
							this.radioButton6.Text = "Chip";
							this.radioButton5.Visible = true;
							this.radioButton5.Text = "Block";
							this.radioButton5.Enabled = true;
							this.radioButton8.Visible = false;
							this.radioButton8.Enabled = false;
							this.checkBox1.Visible = false;
							this.comboBox5.Visible = true;
							this.comboBox4.Visible = true;
							if (this.framedynamic.Data.Substring(106, 2) == "88")
							{
								this.radioButton5.Checked = true;
								this.comboBox5.Enabled = true;
								this.comboBox4.Enabled = true;
							}
							else
							{
								this.radioButton6.Checked = true;
								this.comboBox5.Enabled = false;
								this.comboBox4.Enabled = false;
							}
						}
						else
						{
							this.radioButton6.Visible = true;
							this.radioButton6.Enabled = true;
							this.radioButton6.Text = "CodeDataFlash";
							this.radioButton5.Visible = true;
							this.radioButton5.Text = "CodeFlash";
							this.radioButton5.Enabled = true;
							this.radioButton8.Visible = true;
							this.radioButton8.Enabled = true;
							this.comboBox5.Visible = true;
							this.comboBox4.Visible = true;
							this.checkBox1.Visible = true;
							if (this.framedynamic.Data.Substring(106, 2) == "a8")
							{
								this.radioButton6.Checked = true;
								this.checkBox1.Enabled = true;
								this.checkBox1.Checked = true;
								this.comboBox5.Enabled = true;
								this.comboBox4.Enabled = true;
							}
							else if (this.framedynamic.Data.Substring(106, 2) == "a0")
							{
								this.radioButton6.Checked = true;
								this.checkBox1.Enabled = true;
								this.checkBox1.Checked = false;
								this.comboBox5.Enabled = false;
								this.comboBox4.Enabled = false;
							}
							else if (this.framedynamic.Data.Substring(106, 2) == "88")
							{
								this.radioButton5.Checked = true;
								this.checkBox1.Enabled = true;
								this.checkBox1.Checked = true;
								this.comboBox5.Enabled = true;
								this.comboBox4.Enabled = true;
							}
							else if (this.framedynamic.Data.Substring(106, 2) == "80")
							{
								this.radioButton5.Checked = true;
								this.checkBox1.Enabled = true;
								this.checkBox1.Checked = false;
								this.comboBox5.Enabled = false;
								this.comboBox4.Enabled = false;
							}
							else if (this.framedynamic.Data.Substring(106, 2) == "20")
							{
								this.radioButton8.Checked = true;
								this.checkBox1.Enabled = false;
								this.checkBox1.Checked = false;
								this.comboBox5.Enabled = false;
								this.comboBox4.Enabled = false;
							}
						}
						this.iniStartAndEnd(CodeFlashSum, 1);
					}
					else if (StrMcuFeatureCode.Substring(0, 2) == "06")
					{
						// Family 06 shows the device's 14-character ID code from 74-87 and lets it
						// be edited. Only the first interface is offered, and every option box is
						// cleared and locked.
						this.btnVerify.Enabled = true;
						this.txtIDcode.Location = new Point(43, 33);
						this.txtIDcode.MaxLength = 14;
						this.txtIDcode.Size = new Size(102, 21);
						this.txtIDcode.Enabled = true;
						this.txtIDcode.Text = this.framedynamic.Data.Substring(74, 14);
						this.radioButton3.Enabled = true;
						this.radioButton4.Enabled = false;
						this.radioButton4.Visible = false;
						this.radioButton3.Checked = true;
						if (Language == 1)
						{
							this.radioButton3.Text = "单线模式";
							this.radioButton4.Text = "UART模式";
						}
						else
						{
							this.radioButton3.Text = "one wire";
							this.radioButton4.Text = "UART";
						}
						this.chkextClock.Enabled = false;
						this.cmbertClock.Enabled = false;
						this.checkBox8.Enabled = false;
						this.checkBox8.Checked = false;
						this.checkBox9.Enabled = false;
						this.checkBox9.Checked = false;
						this.checkBox10.Enabled = false;
						this.checkBox10.Checked = false;
						this.checkBox11.Enabled = false;
						this.checkBox12.Enabled = false;
						this.checkBox12.Checked = false;
						this.comboBox8.Enabled = false;
						this.comboBox7.Enabled = false;
						this.radioButton6.Enabled = true;
						this.radioButton6.Checked = true;
						// No address range is used here, so the range boxes, their labels and
						// checkBox1 are hidden.
						this.checkBox1.Visible = false;
						this.label11.Visible = false;
						this.label12.Visible = false;
						this.comboBox5.Visible = false;
						this.comboBox4.Visible = false;
						this.checkBox2.Visible = false;
						this.checkBox4.Visible = false;
						// Without data flash only Chip remains. With it, a0, 80 and 20 at 106-107
						// select CodeDataFlash, CodeFlash or radioButton8. Any other value keeps
						// the Chip radio that was checked earlier in this branch.
						if (DataFlashSum == 0)
						{
							this.radioButton6.Text = "Chip";
							this.radioButton8.Visible = false;
							this.radioButton5.Visible = false;
							this.radioButton5.Enabled = false;
							this.radioButton8.Enabled = false;
							this.radioButton8.Checked = false;
						}
						else
						{
							this.radioButton8.Visible = true;
							this.radioButton5.Visible = true;
							this.radioButton6.Text = "CodeDataFlash";
							this.radioButton5.Text = "CodeFlash";
							this.radioButton5.Enabled = true;
							this.radioButton8.Enabled = true;
							this.checkBox1.Visible = false;
							this.checkBox1.Enabled = false;
							this.checkBox1.Checked = false;
							this.comboBox5.Enabled = false;
							this.comboBox4.Enabled = false;
							if (this.framedynamic.Data.Substring(106, 2) == "a0")
							{
								this.radioButton6.Checked = true;
							}
							else if (this.framedynamic.Data.Substring(106, 2) == "80")
							{
								this.radioButton5.Checked = true;
							}
							else if (this.framedynamic.Data.Substring(106, 2) == "20")
							{
								this.radioButton8.Checked = true;
							}
						}
					}
					else if (StrMcuFeatureCode.Substring(0, 2) == "07")
					{
						this.btnVerify.Enabled = true;
						this.txtIDcode.Location = new Point(43, 33);
						this.txtIDcode.MaxLength = 14;
						this.txtIDcode.Size = new Size(102, 21);
						this.txtIDcode.Enabled = true;
						// Family 07 works like 06 but offers both interfaces, picked by "20" at
						// 102-103. This branch does not set the visibility of checkBox2 and
						// checkBox4.
						this.txtIDcode.Text = this.framedynamic.Data.Substring(74, 14);
						this.radioButton3.Enabled = true;
						this.radioButton4.Enabled = true;
						this.radioButton4.Visible = true;
						if (this.framedynamic.Data.Substring(102, 2) == "20")
						{
							this.radioButton4.Checked = true;
						}
						else
						{
							this.radioButton3.Checked = true;
						}
						this.radioButton3.Text = "时钟同步";
						this.radioButton4.Text = "单线异步";
						this.radioButton4.Visible = true;
						this.chkextClock.Enabled = false;
						this.cmbertClock.Enabled = false;
						this.checkBox8.Enabled = false;
						this.checkBox8.Checked = false;
						this.checkBox9.Enabled = false;
						this.checkBox9.Checked = false;
						this.checkBox10.Enabled = false;
						this.checkBox10.Checked = false;
						this.checkBox11.Enabled = false;
						this.checkBox12.Enabled = false;
						this.checkBox12.Checked = false;
						this.comboBox8.Enabled = false;
						this.comboBox7.Enabled = false;
						this.radioButton6.Enabled = true;
						this.radioButton6.Checked = true;
						this.checkBox1.Visible = false;
						this.label11.Visible = false;
						this.label12.Visible = false;
						this.comboBox5.Visible = false;
						this.comboBox4.Visible = false;
						if (DataFlashSum == 0)
						{
							this.radioButton6.Text = "Chip";
							this.radioButton8.Visible = false;
							this.radioButton5.Visible = false;
							this.radioButton5.Enabled = false;
							this.radioButton8.Enabled = false;
							this.radioButton8.Checked = false;
						}
						else
						{
							this.radioButton8.Visible = true;
							this.radioButton5.Visible = true;
							this.radioButton6.Text = "CodeDataFlash";
							this.radioButton5.Text = "CodeFlash";
							this.radioButton5.Enabled = true;
							this.radioButton8.Enabled = true;
							this.checkBox1.Visible = false;
							this.checkBox1.Enabled = false;
							this.checkBox1.Checked = false;
							this.comboBox5.Enabled = false;
							this.comboBox4.Enabled = false;
							if (this.framedynamic.Data.Substring(106, 2) == "a0")
							{
								this.radioButton6.Checked = true;
							}
							else if (this.framedynamic.Data.Substring(106, 2) == "80")
							{
								this.radioButton5.Checked = true;
							}
							else if (this.framedynamic.Data.Substring(106, 2) == "20")
							{
								this.radioButton8.Checked = true;
							}
						}
					}
					else if (StrMcuFeatureCode.Substring(0, 2) == "08")
					{
						// The ID code widens to 32 characters: 14 from 74-87 followed by 18 from
						// 174-191, matching MaxLength. The box moves to x=0 and grows to 200 wide
						// to hold them.
						this.txtIDcode.Location = new Point(0, 33);
						this.txtIDcode.MaxLength = 32;
						this.txtIDcode.Size = new Size(200, 21);
						this.txtIDcode.Enabled = true;
						this.txtIDcode.Text = this.framedynamic.Data.Substring(74, 14);
						this.txtIDcode.Text += this.framedynamic.Data.Substring(174, 18);
						this.radioButton3.Enabled = true;
						this.radioButton3.Checked = true;
						this.radioButton4.Enabled = false;
						this.radioButton3.Text = "UART";
						this.radioButton4.Text = "FINE";
						this.radioButton4.Visible = false;
						this.chkextClock.Enabled = false;
						this.cmbertClock.Enabled = false;
						this.checkBox8.Enabled = false;
						this.checkBox8.Checked = false;
						this.checkBox9.Enabled = false;
						this.checkBox9.Checked = false;
						this.checkBox10.Enabled = false;
						this.checkBox10.Checked = false;
						this.checkBox11.Enabled = false;
						this.checkBox12.Enabled = false;
						this.checkBox12.Checked = false;
						this.comboBox8.Enabled = false;
						this.comboBox7.Enabled = false;
						this.radioButton6.Text = "Chip";
						this.radioButton5.Text = "Block";
						this.radioButton6.Enabled = true;
						this.radioButton5.Enabled = true;
						this.checkBox1.Text = "CodeFlash";
						this.radioButton6.Visible = true;
						this.radioButton5.Visible = true;
						this.radioButton8.Visible = false;
						this.radioButton8.Enabled = false;
						this.radioButton8.Checked = false;
						this.checkBox1.Visible = true;
						// checkBox4 is shown for this family, and checkBox2 only when DataFlashSum
						// is nonzero.
						this.checkBox4.Visible = true;
						this.label11.Visible = false;
						this.label12.Visible = false;
						this.comboBox5.Visible = false;
						this.comboBox4.Visible = false;
						if (DataFlashSum == 0)
						{
							this.checkBox2.Visible = false;
						}
						else
						{
							this.checkBox2.Visible = true;
						}
						// Character 107, the low hex digit of the byte at 106, picks the mode. "0"
						// means Chip, with all three region boxes checked and locked. Otherwise
						// the mode is Block, and bits 0x80, 0x20 and 0x40 of that byte check
						// checkBox1, checkBox2 and checkBox4. "e8" sets all three, while "a8"
						// leaves checkBox4 clear.
						if (this.framedynamic.Data.Substring(107, 1) == "0")
						{
							this.radioButton6.Checked = true;
							this.checkBox1.Enabled = false;
							this.checkBox2.Enabled = false;
							this.checkBox4.Enabled = false;
							this.checkBox1.Checked = true;
							this.checkBox2.Checked = true;
							this.checkBox4.Checked = true;
						}
						else
						{
							this.radioButton5.Checked = true;
							this.checkBox1.Enabled = true;
							this.checkBox2.Enabled = true;
							this.checkBox4.Enabled = true;
							if ((Convert.ToByte(this.framedynamic.Data.Substring(106, 2), 16) & 128) == 128)
							{
								this.checkBox1.Checked = true;
							}
							else
							{
								this.checkBox1.Checked = false;
							}
							if ((Convert.ToByte(this.framedynamic.Data.Substring(106, 2), 16) & 32) == 32)
							{
								this.checkBox2.Checked = true;
							}
							else
							{
								this.checkBox2.Checked = false;
							}
							if ((Convert.ToByte(this.framedynamic.Data.Substring(106, 2), 16) & 64) == 64)
							{
								this.checkBox4.Checked = true;
							}
							else
							{
								this.checkBox4.Checked = false;
							}
						}
					}
					else if (StrMcuFeatureCode.Substring(0, 2) == "0a" || StrMcuFeatureCode.Substring(0, 2) == "0b")
					{
						// Families 0a and 0b use the same 32-character ID layout and sources as
						// family 08.
						this.txtIDcode.Location = new Point(0, 33);
						this.txtIDcode.MaxLength = 32;
						this.txtIDcode.Size = new Size(200, 21);
						this.txtIDcode.Enabled = true;
						this.txtIDcode.Text = this.framedynamic.Data.Substring(74, 14);
						this.txtIDcode.Text += this.framedynamic.Data.Substring(174, 18);
						this.radioButton3.Enabled = true;
						this.radioButton3.Checked = true;
						// Family 0a offers UART only. Family 0b also offers SWD, chosen by "20" at
						// 102-103 over the UART default checked just above.
						if (StrMcuFeatureCode.Substring(0, 2) == "0a")
						{
							this.radioButton4.Visible = false;
							this.radioButton4.Enabled = false;
						}
						else
						{
							this.radioButton4.Visible = true;
							this.radioButton4.Enabled = true;
							if (this.framedynamic.Data.Substring(102, 2) == "20")
							{
								this.radioButton4.Checked = true;
							}
							else
							{
								this.radioButton3.Checked = true;
							}
						}
						this.radioButton3.Text = "UART";
						this.radioButton4.Text = "SWD";
						this.chkextClock.Enabled = false;
						this.cmbertClock.Enabled = false;
						this.checkBox8.Enabled = false;
						this.checkBox8.Checked = false;
						this.checkBox9.Enabled = false;
						this.checkBox9.Checked = false;
						this.checkBox10.Enabled = false;
						this.checkBox10.Checked = false;
						this.checkBox11.Enabled = false;
						this.checkBox12.Enabled = false;
						this.checkBox12.Checked = false;
						this.comboBox8.Enabled = false;
						this.comboBox7.Enabled = false;
						this.radioButton6.Text = "Chip";
						this.radioButton5.Text = "Block";
						this.radioButton6.Enabled = true;
						this.radioButton5.Enabled = true;
						this.checkBox1.Text = "CodeFlash";
						this.radioButton6.Visible = true;
						this.radioButton5.Visible = true;
						this.radioButton8.Visible = false;
						this.radioButton8.Enabled = false;
						this.radioButton8.Checked = false;
						this.checkBox1.Visible = true;
						// checkBox4 is hidden for these families. Chip mode still checks and locks
						// it, while Block mode leaves its state as it was.
						this.checkBox4.Visible = false;
						this.label11.Visible = false;
						this.label12.Visible = false;
						this.comboBox5.Visible = false;
						this.comboBox4.Visible = false;
						if (DataFlashSum == 0)
						{
							this.checkBox2.Visible = false;
						}
						else
						{
							this.checkBox2.Visible = true;
						}
						if (this.framedynamic.Data.Substring(107, 1) == "0")
						{
							this.radioButton6.Checked = true;
							this.checkBox1.Enabled = false;
							this.checkBox2.Enabled = false;
							this.checkBox4.Enabled = false;
							this.checkBox1.Checked = true;
							this.checkBox2.Checked = true;
							this.checkBox4.Checked = true;
						}
						else
						{
							this.radioButton5.Checked = true;
							this.checkBox1.Enabled = true;
							this.checkBox2.Enabled = true;
							if ((Convert.ToByte(this.framedynamic.Data.Substring(106, 2), 16) & 128) == 128)
							{
								this.checkBox1.Checked = true;
							}
							else
							{
								this.checkBox1.Checked = false;
							}
							if ((Convert.ToByte(this.framedynamic.Data.Substring(106, 2), 16) & 32) == 32)
							{
								this.checkBox2.Checked = true;
							}
							else
							{
								this.checkBox2.Checked = false;
							}
						}
					}
					else if (StrMcuFeatureCode.Substring(0, 2) == "09")
					{
						// Family 09 has a fixed setup: one-wire only, every option cleared and
						// locked, and Chip as the only erase choice. No field of the frame is read
						// in this branch.
						this.txtIDcode.Location = new Point(43, 33);
						this.txtIDcode.MaxLength = 14;
						this.txtIDcode.Size = new Size(102, 21);
						this.txtIDcode.Enabled = false;
						this.txtIDcode.Text = "FFFFFFFFFFFFFF";
						this.radioButton3.Enabled = true;
						this.radioButton4.Enabled = false;
						this.radioButton4.Visible = false;
						this.radioButton3.Checked = true;
						if (Language == 1)
						{
							this.radioButton3.Text = "单线模式";
							this.radioButton4.Text = "UART模式";
						}
						else
						{
							this.radioButton3.Text = "one wire";
							this.radioButton4.Text = "UART";
						}
						this.chkextClock.Enabled = false;
						this.cmbertClock.Enabled = false;
						this.checkBox8.Enabled = false;
						this.checkBox8.Checked = false;
						this.checkBox9.Enabled = false;
						this.checkBox9.Checked = false;
						this.checkBox10.Enabled = false;
						this.checkBox10.Checked = false;
						this.checkBox11.Enabled = false;
						this.checkBox12.Enabled = false;
						this.checkBox12.Checked = false;
						this.comboBox8.Enabled = false;
						this.comboBox7.Enabled = false;
						this.checkBox2.Visible = false;
						this.checkBox4.Visible = false;
						this.checkBox2.Enabled = false;
						this.checkBox4.Enabled = false;
						this.radioButton6.Visible = true;
						this.radioButton6.Enabled = true;
						this.radioButton6.Text = "Chip";
						this.radioButton5.Visible = false;
						this.radioButton5.Text = "Block";
						this.radioButton5.Enabled = false;
						this.radioButton8.Visible = false;
						this.radioButton8.Enabled = false;
						this.checkBox1.Visible = false;
						this.comboBox5.Visible = false;
						this.comboBox4.Visible = false;
						this.radioButton6.Checked = true;
						this.comboBox5.Enabled = false;
						this.comboBox4.Enabled = false;
						this.label11.Visible = false;
						this.label12.Visible = false;
					}
					else
					{
						// A feature code matching no family locks all chip options. It also resets
						// the start and end address text to 0x0000, replacing the values copied
						// from 120-135 above, while the ID box keeps its earlier size and
						// position.
						this.txtIDcode.Enabled = false;
						this.txtIDcode.Text = "FFFFFFFFFFFFFF";
						this.radioButton3.Enabled = false;
						this.radioButton4.Enabled = false;
						this.radioButton3.Text = "UART";
						this.radioButton4.Text = "CSI";
						this.chkextClock.Enabled = false;
						this.cmbertClock.Enabled = false;
						this.checkBox8.Enabled = false;
						this.checkBox8.Checked = false;
						this.checkBox9.Enabled = false;
						this.checkBox9.Checked = false;
						this.checkBox10.Enabled = false;
						this.checkBox10.Checked = false;
						this.checkBox11.Enabled = false;
						this.checkBox12.Enabled = false;
						this.checkBox12.Checked = false;
						this.comboBox8.Enabled = false;
						this.comboBox7.Enabled = false;
						this.radioButton6.Enabled = false;
						this.radioButton6.Checked = true;
						this.radioButton5.Enabled = false;
						this.comboBox5.Enabled = false;
						this.comboBox4.Enabled = false;
						this.checkBox1.Enabled = false;
						this.checkBox1.Checked = false;
						this.txtStartADD.Text = "0x0000";
						this.txtEndADD.Text = "0x0000";
					}
				}
			}
			catch
			{
			}
		}
	}
}
