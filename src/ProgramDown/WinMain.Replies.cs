/*
 * Turns programmer replies into the next step of a file download, and builds the encrypted
 * temporary file that the download sends. EncryptProgramFile writes JMFilePath as one encrypted
 * header line followed by one line per 256-byte block, counting those lines in DataFrameTotal and
 * storing a CRC in Checksum. DoNext handles each received frame in framedynamic and streams that
 * file through the shared reader sr, one line per acknowledgement. It deletes the file when the
 * transfer ends or fails. The file must exist, and its header address must match strAddress,
 * before a connect reply arrives; XOR, checksum and menu helpers complete the form.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;
using static ProtocolBrinevia.FrameAnalysis;

namespace ProgramDown
{
    public partial class WinMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// fsm方法
        /// </summary>
        private void DoNext()
        {
            // The control byte of the last received frame picks the step. Send codes and the reply
            // codes handled below pair as reply = send + 128: 50→178, 51→179, 52→180, 53→181 and
            // 58→186.
            byte event_id = framedynamic.Control;
            try
            {
                #region 根据情况设置校验按键是否可用
                // Runs on every reply. The verify button is only enabled for feature codes whose
                // first two characters are 05, 06 or 07, and an empty code leaves the button as it
                // was. A non-empty code shorter than two characters makes Substring throw, which
                // ends in the catch at the bottom.
                if (StrMcuFeatureCode != "")
                {
                    if (StrMcuFeatureCode.Substring(0, 2) == "05" ||  StrMcuFeatureCode.Substring(0, 2) == "06" || StrMcuFeatureCode.Substring(0, 2) == "07")
                    {
                        btnVerify.Enabled = true;
                    }
                    else
                    {
                        btnVerify.Enabled = false;
                    }
                }
                #endregion
                switch (event_id)
                {
                    case (int)ProtocolBrinevia.RA1000A_ReceiveCommand.REPLY_CONNECT://连接成功
                       
                        // Only the connect reply's payload is decoded before its status is read;
                        // the other replies read framedynamic.Data as it arrived. Status 00 skips
                        // every check and goes straight to sending the file.
                        framedynamic.Data = DecodeData(framedynamic.Data);
                        if (framedynamic.Data.Substring(0, 2) != "00")
                        {
                            // ff means the access password was rejected. The link is torn down
                            // (serial port in modes other than 2, TCP client in mode 2) and every
                            // action button is disabled, so nothing can be sent until a new
                            // connection is made.
                            if (framedynamic.Data.Substring(0, 2) == "ff")//连接失败 密码错误
                            {

                                ProgramerConnected = false;
                                if (WorkMode != 2)
                                {
                                    serialPort1.Dispose();
                                }
                                else
                                {
                                    TcpClientOfConnect.Close();
                                }
                                if (Language == 1)
                                {
                                    SetrichtextBoxColor("访问密码错误！", Color.Red);
                                }
                                else
                                {
                                    SetrichtextBoxColor("Password error！", Color.Red);
                                }

                                if (Language == 1)
                                {
                                    button1.Text = "连接设备";
                                }
                                else
                                {
                                    button1.Text = "Connect";
                                }
                                serialPort1 = null;
                                // The import button and the other actions stay disabled until a
                                // later connect reply succeeds.
                                button2.Enabled = false;//导入文件
                                btnReadCs.Enabled = false;//读取校验
                                BlankCheckBt.Enabled = false;
                                btnOnlineProgram.Enabled = false;
                                IDToolStripMenuItem.Enabled = false;
                                btnClearMCU.Enabled = false;
                                return;
                            }
                            else if (framedynamic.Data.Substring(0, 2) == "fe")
                            {
                                // fe means the programmer is busy. This is only reported: the
                                // connection stays open and no file is sent.
                                if (Language == 1)
                                {
                                    SetrichtextBoxColor("编程器忙！", Color.Red);
                                }
                                else
                                {
                                    SetrichtextBoxColor("Programmer is busy！", Color.Red);
                                }
                                return;
                            }
                            else
                                if (framedynamic.Data.Substring(0, 2) == "01" || framedynamic.Data.Substring(0, 2) == "03"
                                     || framedynamic.Data.Substring(0, 2) == "05" || framedynamic.Data.Substring(0, 2) == "09")
                                {
                                    // Status 01, 03, 05 or 09 asks the user to set a device ID
                                    // first, and the download stops here. Any other non-00 status
                                    // not listed above falls through and the file is sent.
                                    if (Language == 1)
                                    {
                                        MessageBoxEx.MessageBoxEx.Show("在进行程序下载之前，请设置设备ID!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    }
                                    else
                                    {
                                        MessageBoxEx.MessageBoxEx.Show("Pls set device ID!", "Show", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    }
                                    return;
                                }
                        }
                        #region 发送数据
                        // Opens the temporary file written by EncryptProgramFile. The reader sr
                        // stays open across replies 178 to 181 so each later case can read the
                        // next line; it is closed only where the transfer ends or fails.
                        sr = File.OpenText(JMFilePath);
                        strReadData = sr.ReadLine();
                        if (strReadData != null && strReadData != "")
                        {

                            // The header line is stored encrypted as a whole. Decrypted, it is ':'
                            // followed by the 8-character count field and then the 12-character
                            // address. So Substring(9, 12) picks out exactly the address written
                            // when the file was built: ':' at 0, count at 1–8, address at 9–20.
                            strReadData = EAndD.EnscryptAndDecrypt.Decrypt(strReadData);

                            // The file is only sent to the device whose address it was built for.
                            // A file built before strAddress changed, for example before a
                            // successful ID write, no longer matches and is discarded.
                            if (strAddress == strReadData.Substring(9, 12))
                            {
                                //发送数据长度帧
                                framedynamic.Address = strAddress;
                                // Control 50 carries programmer, configuration and serial-number
                                // information; the device's 178 acknowledgement continues the
                                // sequence.
                                framedynamic.Control = 50;
                                framedynamic.Data = GetProgramerInf() + GetProgramConfigInf() + GetSerialNumberInf();
                                framedynamic.Data = EncodeData(framedynamic.Data, 40);
                                // Copyframedynamic is assigned the outgoing frame before every
                                // DataSend in this file.
                                Copyframedynamic = framedynamic;
                                DataSend();
                                if (Language == 1)
                                {
                                    SetrichtextBoxColor("开始传送文件...", Color.Black);
                                }
                                else
                                {
                                    SetrichtextBoxColor("Start send file...", Color.Black);
                                }

                                // Every send in this method resets ReadNum to 1 and restarts
                                // tm_usb with a wait for the step: 2000 ms here and for the
                                // header, 1000 ms per data line, 3000 ms for the final checksum.
                                ReadNum = 1;
                                tm_usb.Interval = 2000;
                                tm_usb.Start();
                            }
                            else
                            {
                                if (Language == 1)
                                {
                                    SetrichtextBoxColor("文件与连接的设备不符合！", Color.Red);
                                }
                                else
                                {
                                    SetrichtextBoxColor("File is not fit for MCU！", Color.Red);
                                }
                                // A file built for another device is discarded. The reader is
                                // closed and the temporary file deleted, so the program must be
                                // imported again for the connected device.
                                sr.Close();
                                File.Delete(JMFilePath);

                            }
                        }
                        else
                        {
                            // An empty or missing first line means there is no header. The file is
                            // discarded the same way.
                            if (Language == 1)
                            {
                                MessageBoxEx.MessageBoxEx.Show("传送了一个空文件！", "错误");
                            }
                            else
                            {
                                MessageBoxEx.MessageBoxEx.Show("No valid data！", "Error");
                            }
                            sr.Close();
                            File.Delete(JMFilePath);

                        }
                        #endregion
                        break;

                    case 178://编程器应答设定长度
                        #region 发送数据帧头
                        // 178 means the device accepted the information frame. The file header
                        // frame (control 51) is sent next, and DataFrameCnt is cleared.
                        framedynamic.Address = strAddress;
                        framedynamic.Control = 51;
                        DataFrameCnt = 0;
                        framedynamic.Data = GetFileHeadInf();
                        framedynamic.Data = EncodeData(framedynamic.Data, 0);
                        Copyframedynamic = framedynamic;
                        DataSend();

                        ReadNum = 1;
                        tm_usb.Interval = 2000;
                        tm_usb.Start();
                        #endregion
                        break;
                    case 179://设置帧头完成
                        #region 读数据并发送
                        // 179 means the header frame was accepted. The next line of sr is the
                        // first data line, because the connect case already consumed the header
                        // line.
                        strReadData = sr.ReadLine();
                        if (strReadData != null && strReadData != "")
                        {
                            framedynamic.Address = strAddress;
                            framedynamic.Control = 52;
                            // The progress bar counts acknowledged data lines, so its maximum is
                            // the line count that EncryptProgramFile recorded in DataFrameTotal.
                            progressBar1.Maximum = DataFrameTotal;
                            DataFrameCnt = 0;
                            // A data line is ':' followed by the hex payload and two hex check
                            // characters. Trimming and then Substring(1, Length - 3) drops the
                            // colon and the check code. Each line written by EncryptProgramFile
                            // holds 259 bytes as 518 hex characters, so a 521-character line
                            // yields Substring(1, 518).
                            framedynamic.Data = strReadData.Trim().Substring(1, strReadData.Trim().Length - 3);
                            // The check code is recomputed over the payload with GetDetectCode,
                            // formatted as lowercase hex padded to two digits, exactly as
                            // EncryptProgramFile wrote it. Any difference means the temporary file
                            // no longer matches what was written, and the transfer stops before
                            // that line is sent.
                            if (Convert.ToString(BasicMethod.BasicMethods.GetDetectCode(framedynamic.Data), 16).PadLeft(2, '0') != strReadData.Trim().Substring(strReadData.Trim().Length - 2))
                            {
                                if (Language == 1)
                                {
                                    MessageBoxEx.MessageBoxEx.Show("加密文件校验码错误！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                else
                                {
                                    MessageBoxEx.MessageBoxEx.Show("Encrypted file checksum error！", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                sr.Close();
                                File.Delete(JMFilePath);
                                return;
                            }
                            Copyframedynamic = framedynamic;
                            DataSend();

                            ReadNum = 1;
                            tm_usb.Interval = 1000;
                            tm_usb.Start();
                        }
                        else
                        {
                            // A header with no data lines after it is treated as an empty file.
                            if (Language == 1)
                            {
                                MessageBoxEx.MessageBoxEx.Show("传送了一个空文件！", "错误");
                            }
                            else
                            {
                                MessageBoxEx.MessageBoxEx.Show("No valid data！", "Error");
                            }
                            sr.Close();
                            File.Delete(JMFilePath);
                        }
                        #endregion
                        break;
                    case 180://发送数据成功
                        // 180 means the previous data line was received. DataFrameCnt is counted
                        // here, after the acknowledgement, so after the last line's reply it
                        // equals the number of lines sent.
                        DataFrameCnt++;
                        progressBar1.Value = DataFrameCnt;
                        // Reading past the last line returns null, which leads to the else branch
                        // instead of another send.
                        strReadData = sr.ReadLine();
                        if (strReadData != null && strReadData != "")
                        {

                            framedynamic.Address = strAddress;
                            framedynamic.Control = 52;
                            // Same payload extraction and check-code comparison as in the 179
                            // case.
                            framedynamic.Data = strReadData.Trim().Substring(1, strReadData.Trim().Length - 3);
                            if (Convert.ToString(BasicMethod.BasicMethods.GetDetectCode(framedynamic.Data), 16).PadLeft(2, '0') != strReadData.Trim().Substring(strReadData.Trim().Length - 2))
                            {
                                if (Language == 1)
                                {
                                    MessageBoxEx.MessageBoxEx.Show("加密文件校验码错误！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                else
                                {
                                    MessageBoxEx.MessageBoxEx.Show("Encrypted file checksum error！", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                sr.Close();
                                File.Delete(JMFilePath);
                                return;
                            }
                            Copyframedynamic = framedynamic;
                            DataSend();
                            ReadNum = 1;
                            tm_usb.Interval = 1000;
                            tm_usb.Start();
                        }
                        else
                        {
                            // At end of file the count of acknowledged lines must equal
                            // DataFrameTotal from encryption. For example, 40 lines written and 40
                            // acknowledged sends control 53, while 39 acknowledged abandons the
                            // transfer with a length error.
                            if (DataFrameCnt == DataFrameTotal)
                            {
                                framedynamic.Address = strAddress;
                                framedynamic.Control = 53;
                                // The CRC32 computed in EncryptProgramFile is sent as eight
                                // uppercase hex digits, zero-padded, so 0x1A2B3C is sent as
                                // 001A2B3C.
                                framedynamic.Data = Checksum.ToString("X").PadLeft(8, '0');
                                framedynamic.Data = EncodeData(framedynamic.Data, 0);
                                Copyframedynamic = framedynamic;
                                DataSend();
                                ReadNum = 1;
                                tm_usb.Interval = 3000;
                                tm_usb.Start();
                            }
                            else
                            {
                                if (Language == 1)
                                {
                                    SetrichtextBoxColor("文件长度不符合！", Color.Red);
                                }
                                else
                                {
                                    SetrichtextBoxColor("The length of the file is not correct！", Color.Red);
                                }
                                sr.Close();
                                File.Delete(JMFilePath);
                            }
                        }
                        break;
                    case 181:
                        // 181 is the device's verdict on the whole download, with 00 meaning
                        // success. The reader is closed and the temporary file deleted either way,
                        // which ends the transfer.
                        if (framedynamic.Data.Substring(0, 2) == "00")
                        {
                            progressBar1.Value = progressBar1.Maximum;
                            if (Language == 1)
                            {
                                SetrichtextBoxColor("下载成功! ", Color.Green);
                            }
                            else
                            {
                                SetrichtextBoxColor("Download is success! ", Color.Green);
                            }
                        }
                        else
                        {
                            if (Language == 1)
                            {
                                SetrichtextBoxColor("下载失败!", Color.Red);
                            }
                            else
                            {
                                SetrichtextBoxColor("Download is fail!", Color.Red);
                            }
                        }
                        sr.Close();
                        File.Delete(JMFilePath);
                        break;

                    case (int)ProtocolBrinevia.RA1000A_ReceiveCommand.REPLY_DISCONNECT://离开后，断开连接
                        // For the disconnect reply, 00 means the programmer released the link. The
                        // UI returns to its not-connected state and the transport for the current
                        // WorkMode is closed. Any other status leaves everything connected.
                        if (framedynamic.Data.Substring(0, 2) == "00")
                        {
                            if (Language == 1)
                            {
                                SetrichtextBoxColor("与设备断开连接！", Color.Red);
                                button1.Text = "连接设备";
                            }
                            else
                            {
                                SetrichtextBoxColor("Device is disconnected！", Color.Red);
                                button1.Text = "Connect";
                            }
                            ProgramerConnected = false;
                            button2.Enabled = false;
                            btnReadCs.Enabled = false;
                            BlankCheckBt.Enabled = false;
                            btnVerify.Enabled = false;
                            btnOnlineProgram.Enabled = false;
                            IDToolStripMenuItem.Enabled = false;
                            btnClearMCU.Enabled = false;
                            if (WinMain.WorkMode != 2)
                            {
                                serialPort1.Close();
                                serialPort1 = null;
                            }
                            else
                            {
                                TcpClientOfConnect.Close();
                            }
                            // Progress is cleared so a later download starts from an empty bar.
                            progressBar1.Value = 0;

                        }
                        else
                        {
                            if (Language == 1)
                            {
                                SetrichtextBoxColor("编程器忙，无法断开连接！", Color.Red);
                            }
                            else
                            {
                                SetrichtextBoxColor("Programmer is busy，unable to disconnect！", Color.Red);
                            }
                        }

                        break;

                    case 186:
                        // 186 answers the ID write that IDToolStripMenuItem_Click sends with
                        // control 58.
                        if (framedynamic.Data.Substring(0, 2) == "00")
                        {
                            if (Language == 1)
                            {
                                SetrichtextBoxColor("写设备ID成功!", Color.Green);
                            }
                            else
                            {
                                SetrichtextBoxColor("Set device ID is OK!", Color.Green);
                            }

                            // On success the new ID, padded to 12 digits, becomes strAddress.
                            // Later frames and newly built file headers use it, and a file built
                            // for the old address fails the header check in the connect case.
                            strAddress = strWriteID.PadLeft(12, '0');
                            lbID.Text = strAddress;
                        }
                        else
                        {
                            if (Language == 1)
                            {
                                SetrichtextBoxColor("写设备ID失败!", Color.Red);
                            }
                            else
                            {
                                SetrichtextBoxColor("Set device ID is fail!", Color.Red);
                            }
                        }


                        break;

                    case 193:
                        // 193 answers a checksum read. Unlike the other replies, success here is
                        // status 06, and the checksum text starts at character 6 of the data.
                        if (framedynamic.Data.Substring(0, 2) == "06")
                        {
                            if (Language == 1)
                            {
                                SetrichtextBoxColor("读校验码成功： " + framedynamic.Data.Substring(6), Color.Green);
                            }
                            else
                            {
                                SetrichtextBoxColor("Read checksum successfully： " + framedynamic.Data.Substring(6), Color.Green);
                            }
                        }
                        else
                        {
                            if (Language == 1)
                            {
                                SetrichtextBoxColor("读校验码失败！ ", Color.Red);
                            }
                            else
                            {
                                SetrichtextBoxColor("Read checksum fail！ ", Color.Red);
                            }
                        }
                        // These buttons are re-enabled whether or not the read succeeded.
                        btnOnlineProgram.Enabled = true;
                        btnClearMCU.Enabled = true;
                        btnReadCs.Enabled = true;
                        BlankCheckBt.Enabled = true;
                        break;

                    case 194:
                        // 194 answers online programming. The action buttons are re-enabled first,
                        // before the status is examined.
                        btnOnlineProgram.Enabled = true;
                        btnClearMCU.Enabled = true;
                        btnReadCs.Enabled = true;
                        BlankCheckBt.Enabled = true;
                        if (framedynamic.Data.Substring(0, 2) == "00")
                             {
                             if (Language == 1)
                             {
                             SetrichtextBoxColor("在线编程成功！", Color.Green);
                             }
                             else
                             {
                                SetrichtextBoxColor("online program successfully！", Color.Green);
                             }
                             // Character 7 of the data sets the serial-number options. F turns
                             // serial-number control off; 9 turns it on together with
                             // chkDisableAddCtr; anything else only turns it on.
                             if (framedynamic.Data.Substring(7, 1) == "F")
                             {
                                chkSerialNumberControl.Checked = false;
                             }
                             else if (framedynamic.Data.Substring(7, 1) == "9")
                             {
                                chkSerialNumberControl.Checked = true; chkDisableAddCtr.Checked = true;
                             }
                             else
                             {
                                chkSerialNumberControl.Checked = true;
                             }

                             // Character 6 picks how characters 24–39 are shown: 1 as hex with a
                             // 0x prefix, 2 as they arrive, anything else through StringToASCII.
                             // The data must hold at least 48 characters, because the increment is
                             // read from 40–47; a shorter reply throws and ends in the catch.
                             if (framedynamic.Data.Substring(6, 1) == "1")
                             {
                                radioButton2.Checked = true;
                                txtCurrentSerial.Text = "0x" + framedynamic.Data.Substring(24, 16);
                             }
                             else if (framedynamic.Data.Substring(6, 1) == "2")
                             {
                                radioButton1.Checked = true;
                                txtCurrentSerial.Text = framedynamic.Data.Substring(24, 16);
                             }
                             else
                             {
                                radioButton7.Checked = true;
                                txtCurrentSerial.Text = BasicMethod.BasicMethods.StringToASCII(framedynamic.Data.Substring(24, 16));
                             }
                             // Start address (characters 8–15), end address (16–23) and increment
                             // (40–47) are shown with a 0x prefix. EncryptProgramFile's
                             // Convert.ToInt32(..., 16) accepts that prefix when it reads the
                             // start and end back.
                             txtStartADD.Text = "0x" + framedynamic.Data.Substring(8, 8);
                             txtEndADD.Text = "0x" + framedynamic.Data.Substring(16, 8);
                             txtIncrement.Text = "0x" + framedynamic.Data.Substring(40, 8);
                             }
                         else
                         {
                             if (Language == 1)
                             {
                                SetrichtextBoxColor("在线编程失败！ ", Color.Red);
                             }
                             else
                             {
                                 SetrichtextBoxColor("online Program fail！ ", Color.Red);
                             }
                         }
                         // When blShaoMiaoQian is set, focus moves to the serial field with its
                         // text selected, so the next entry replaces it. The flag is cleared after
                         // every 194 reply, success or not.
                         if (blShaoMiaoQian)
                         {
                             txtCurrentSerial.Focus();
                             txtCurrentSerial.SelectAll();
                         }

                         blShaoMiaoQian = false;
                        break;

                    case 195:
                        // 195 answers an erase. The buttons are re-enabled whatever the result.
                        if (framedynamic.Data.Substring(0, 2) == "00")
                        {
                            if (Language == 1)
                            {
                                SetrichtextBoxColor("擦除成功! ", Color.Green);
                            }
                            else
                            {
                                SetrichtextBoxColor("Erase successfully! ", Color.Green);
                            }
                        
                        }
                        else
                        {
                            if (Language == 1)
                            {
                                SetrichtextBoxColor("擦除失败！ ", Color.Red);
                            }
                            else
                            {
                                SetrichtextBoxColor("Erase fail！ ", Color.Red);
                            }
                            
                        }
                        btnOnlineProgram.Enabled = true;
                        btnClearMCU.Enabled = true;
                        btnReadCs.Enabled = true;
                        BlankCheckBt.Enabled = true;
                        break;

                    case 196:
                        // 196 answers a verify. Like the other tool replies it re-enables the
                        // action buttons, and here btnVerify as well.
                        if (framedynamic.Data.Substring(0, 2) == "00")
                        {
                            if (Language == 1)
                            {
                                SetrichtextBoxColor("文件与芯片比对成功！", Color.Green);
                            }
                            else
                            {
                                SetrichtextBoxColor("Verify successfully!", Color.Green);
                            }
                        }
                        else
                        {
                            if (Language == 1)
                            {
                                SetrichtextBoxColor("文件与芯片比对失败！", Color.Red);
                            }
                            else
                            {
                                SetrichtextBoxColor("Verify fail!", Color.Red);
                            }
                        }
                        btnOnlineProgram.Enabled = true;
                        btnClearMCU.Enabled = true; 
                        btnReadCs.Enabled = true;
                        BlankCheckBt.Enabled = true;
                        btnVerify.Enabled = true;
                        break;

                }
            }
            catch
            {
                // Any exception in any step is reported as a failed file send and the temporary
                // file is deleted. This includes a too-short Substring on a reply or a missing
                // temporary file. sr is only closed if it was ever opened.
                if (Language == 1)
                {
                    SetrichtextBoxColor("传送文件失败!", Color.Red);
                }
                else
                {
                    SetrichtextBoxColor("send file fail!", Color.Red);
                }
                if (sr != null)
                    sr.Close();
                File.Delete(JMFilePath);
            }
        }

        /// <summary>
        /// 对程序文件进行加密
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private bool EncryptProgramFile(object sender, System.EventArgs e)
        {
            // Returns true only when the dialog was confirmed and the parsed file passed the
            // checks below; every failure path returns false. Without a selected chip the user is
            // sent back to the first tab and nothing is written.
            bool blret = true;
            if (StrMcuFeatureCode == null || StrMcuFeatureCode == "")
            {
                if (Language == 1)
                {
                    MessageBoxEx.MessageBoxEx.Show("请选择芯片！", "提示");
                }
                else
                {
                    MessageBoxEx.MessageBoxEx.Show("Pls chose part number！", "TIPS");
                }
                tabControl1.SelectedIndex = 0;
                return false;
            }

            if (Language == 1)
            {
                openFileDialog2.Filter = "程序文件(*.hex,*.mot)|*.hex;*.mot|所有文件(*.*)|*.*";
                openFileDialog2.FileName = "程序文件";
            }
            else
            {
                openFileDialog2.Filter = "Program file(*.hex,*.mot)|*.hex;*.mot|All(*.*)|*.*";
                openFileDialog2.FileName = "Program file";
            }

            openFileDialog2.FilterIndex = 1;
            // Multiselect is on. With two or more files chosen, the status label holds the first
            // full path, then '||', then the second file's name, and that combined text is what
            // ProgramFileAnalysis receives below.
            openFileDialog2.Multiselect = true;
            if (openFileDialog2.ShowDialog() == DialogResult.OK)
            {
                if (openFileDialog2.FileName == null)
                {
                    if (Language == 1)
                    {
                        MessageBoxEx.MessageBoxEx.Show("请选择下载文件！", "提示");
                    }
                    else
                    {
                        MessageBoxEx.MessageBoxEx.Show("Pls chose a file！", "TIPS");
                    }
                    return false;
                }

                this.Refresh();
                if (openFileDialog2.SafeFileNames.Length > 1)
                {
                    toolStripStatusLabel1.Text = openFileDialog2.FileName + "||" + openFileDialog2.SafeFileNames[1];
                }
                else
                {
                    toolStripStatusLabel1.Text = openFileDialog2.FileName;
                }

                lbDownloadFile.Text = Path.GetFileName(openFileDialog2.FileName);
                string baseName = Path.GetFileNameWithoutExtension(openFileDialog2.FileName);
                // The temporary name appends the current time with ':', ' ' and '/' replaced, so a
                // time of 10:20:30 becomes 10-20-30 and each import gets its own file.
                string jmfilename = baseName + "_" + DateTime.Now.ToString().Replace(":", "-").Replace(" ", "_").Replace("/", "-");
                string extension = Path.GetExtension(openFileDialog2.FileName);
                jmfilename += extension;
                // ProjectName is the stamped base name. The temporary file always ends in .hex
                // whatever the source extension, and it lives in the temp folder under the
                // application directory.
                ProjectName = Path.GetFileNameWithoutExtension(jmfilename);
                jmfilename = Application.StartupPath + "\\temp\\" + ProjectName + ".hex";

                // ProjectName is padded to at least 10 characters; a longer name is kept whole,
                // since PadRight never truncates.
                ProjectName = ProjectName.PadRight(10, ' ');
                JMFilePath = jmfilename;

                // Removes any file already at this path so AppendText starts from an empty file.
                // The temp folder must already exist, or Delete and AppendText throw.
                File.Delete(JMFilePath);

                StreamWriter sw = File.AppendText(JMFilePath);//以当前文件打开方式进行加密

                strTempLeftNumber = "";
                // strTempLeftNumber is two flag digits (11 for unlimited, 00 for limited) followed
                // by the count padded to six digits; limited with 100 gives 00000100.
                // GetFilePassWord reads the same string, so it must be set before any data line is
                // encrypted.
                if (checkBoxNoBound.Checked)
                {
                    strTempLeftNumber = "11";//无限操作次数
                    if (Language == 1)
                    {
                        lbMaxLoadNum.Text = "不限制";
                    }
                    else
                    {
                        lbMaxLoadNum.Text = "no limit";
                    }

                }
                else
                {
                    strTempLeftNumber = "00";//设置操作次数
                    lbMaxLoadNum.Text = txtLeftNumber.Text;
                }
                strTempLeftNumber += txtLeftNumber.Text.PadLeft(6, '0');
                // The header is ':' followed by the 8-character count field, the 12-digit address
                // and a fixed hex block, and the whole line is then encrypted. The connect case in
                // DoNext decrypts it and reads the address back from characters 9–20.
                string headLine = ":" + strTempLeftNumber + strAddress.PadLeft(12, '0') + "fa3465860207aa878ec8e584dcfd4f46aec5680b0efa2746aecf55270bcbb98132c1a97b3ec8a961c367a7468ec79809c367ad7b58c1a99704a93585d316ace65bc846438ec938e6fa07a886cec8a90b0187aa593e2d682b0ccf2987c347a5b68c0a0583fe6ba08712cd998d02379584022d682b0ccf2987c347a5b68c0a0583fe91a38712cdcb1b001a74826392aa68bc47ab16ddc82586d3dbaf41d50c6846f933564b03cb25864ec877b7f40a058bc347a3b68c0a0585fe91a38712cdcb1ce40a058bc347a3b68c0a0585fe91a38712cdcb1cd316ace65bca464d891ac87fec4da94b03cb25864ec877b109cba8";
                sw.WriteLine(EAndD.EnscryptAndDecrypt.Encrypt(headLine));//每个文件开头是一个固定的头:包括操作次数、地址、加密帧

                // ProgramFileAnalysis parses the selected text into a linked list of blocks and
                // sets the result code used by the switch below.
                ProgramDown.ClassBase.ProgramFileAnalysis programInfomation = new ClassBase.ProgramFileAnalysis(toolStripStatusLabel1.Text);

                DataFrameTotal = 0;
                DataFrameCnt = 0;
                #region 下载文件

                switch (programInfomation.Returnresult)
                {
                    case ClassBase.ReturnResult.ComReturnResult.OK:
                        ClassBase.LinkList list = programInfomation.FileCodeLink;
                        ClassBase.Node node = list.Head;

                        // Each block is packed as 256 data bytes followed by the low three bytes
                        // of its block address, least significant first, for 259 bytes in all.
                        // Address 0x1234 is stored as 34 12 00.
                        byte[] FileData = new byte[256 + 2 + 1];

                        // First pass: a CRC32 over every packed block in list order. It runs
                        // before the serial-number filler is added, and it includes blocks that
                        // the second pass skips as outside the write area. The result is what the
                        // 53 frame sends at the end of a download.
                        ClassBase.Crc32 objCrc = new ClassBase.Crc32();
                        while (node != null)
                        {
                            byte[] blockData = node.Data;
                            int u32Address = node.Address;
                            for (int i = 0; i < 256; i++)
                            {
                                FileData[i] = blockData[i];
                            }
                            FileData[256] = (byte)u32Address;
                            FileData[257] = (byte)(u32Address >> 8);
                            FileData[258] = (byte)(u32Address >> 16);
                            objCrc.Crc(FileData, 256 + 2 + 1);
                            node = node.Next;
                        }
                        Checksum = objCrc.Value;
                        lbCheckSum.Text = objCrc.Value.ToString("X");
                        node = list.Head;


                        // The block lists must be loaded before IsAddressInMCUMemory and
                        // IsAddressInWriteMemory are used below.
                        GetMCUBlockList();//获取单片机类型块地址列表
                        GetWriteBlockList();//获取写块地址列表
                        if (chkSerialNumberControl.Checked)
                        {
                            #region
                            // Serial-number range: start and end are read as hex, and a 0x prefix
                            // is accepted. The end must not be below the start, and the span must
                            // be under 8, so at most 8 bytes. 0x1F00 to 0x1F07 is allowed; 0x1F00
                            // to 0x1F08 is not. Non-hex text makes Convert.ToInt32 throw.
                            int brineviaAdd = Convert.ToInt32(txtStartADD.Text, 16);
                            int ddAdd = Convert.ToInt32(txtEndADD.Text, 16);
                            if (ddAdd >= brineviaAdd)
                            {
                                if (ddAdd - brineviaAdd >= 8)
                                {
                                    if (Language == 1)
                                    {
                                        MessageBoxEx.MessageBoxEx.Show("序列号首末地址范围不能超过8字节！", "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                    else
                                    {
                                        MessageBoxEx.MessageBoxEx.Show("Between the first address and end address span can not be more than 8 bytes！", "TIPS", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }

                                    sw.Close();
                                    return false;
                                }
                            }
                            else
                            {
                                if (Language == 1)
                                {
                                    MessageBoxEx.MessageBoxEx.Show("序列号末地址不能小于序列号首地址！", "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                else
                                {
                                    MessageBoxEx.MessageBoxEx.Show("End of address can not be less than the first！", "TIPS", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }

                                sw.Close();
                                return false;
                            }
                            // Shifting right by 8 gives the 256-byte block number, the same unit
                            // that node.Address is checked in; 0x1F07 is block 0x1F. Both the
                            // start and end blocks must lie in the write area.
                            int bcqblockAddress = brineviaAdd >> 8;
                            int ddblockAddress = ddAdd >> 8;
                            if (!IsAddressInWriteMemory(bcqblockAddress) || !IsAddressInWriteMemory(ddblockAddress))
                            {
                                if (Language == 1)
                                {
                                    MessageBoxEx.MessageBoxEx.Show("序列号地址不在当前烧录地址空间", "错误");
                                }
                                else
                                {
                                    MessageBoxEx.MessageBoxEx.Show("Serial number address is not in the current memory address space", "Error");
                                }

                                sw.Close();
                                return false;
                            }
                            // The serial bytes are reserved as 0xFF filler at their offset within
                            // the start block. A range of 0x1F04 to 0x1F07 passes 4 bytes at
                            // offset 4 of block 0x1F to AddDataToList.
                            int BRINEVIABlockOffset = brineviaAdd & 0xff;
                            int BRINEVIABlockLen = ddAdd - brineviaAdd + 1;
                            byte[] filldata = new byte[BRINEVIABlockLen];
                            for (int i = 0; i < BRINEVIABlockLen; i++)
                            {
                                filldata[i] = 255;
                            }
                            list.AddDataToList(filldata, bcqblockAddress, BRINEVIABlockOffset, BRINEVIABlockLen);
                            #endregion
                        }
                        // Second pass, restarted from the head. Every block must be inside the
                        // chip's memory or the whole import is rejected. Blocks inside the chip
                        // but outside the write area are skipped: no line is written and nothing
                        // is counted.
                        while (node != null)
                        {
                            byte[] blockData = node.Data;
                            int u32Address = node.Address;
                            if (IsAddressInMCUMemory(u32Address))
                            {
                                if (IsAddressInWriteMemory(u32Address))
                                {
                                    for (int i = 0; i < 256; i++)
                                    {
                                        FileData[i] = blockData[i];
                                    }
                                    FileData[256] = (byte)u32Address;
                                    FileData[257] = (byte)(u32Address >> 8);
                                    FileData[258] = (byte)(u32Address >> 16);
                                    // The packed block becomes 518 hex characters and is XORed
                                    // with the file key by EncryptData. It is then prefixed with
                                    // ':' and followed by the two-digit lowercase hex check code
                                    // of the encrypted text. DoNext recomputes the same code
                                    // before sending each line.
                                    string tempfileString = EncryptData(BasicMethod.BasicMethods.BytearrToString(FileData).Replace(" ", ""));
                                    tempfileString = ":" + tempfileString;
                                    string lineCheckCode = Convert.ToString(BasicMethod.BasicMethods.GetDetectCode(tempfileString.Substring(1)), 16).PadLeft(2, '0');
                                    tempfileString += lineCheckCode;
                                    sw.WriteLine(tempfileString);
                                    // DataFrameTotal counts only lines actually written; DoNext
                                    // compares its acknowledgement count against it.
                                    DataFrameTotal++;
                                }
                                node = node.Next;
                            }
                            else
                            {
                                if (Language == 1)
                                {
                                    MessageBoxEx.MessageBoxEx.Show("烧录文件与单片机不符合！", "错误");
                                }
                                else
                                {
                                    MessageBoxEx.MessageBoxEx.Show("File does not meet with MCU！", "Error");
                                }

                                // A block outside the chip's memory rejects the whole file, even
                                // when earlier lines were already written.
                                sw.Close();
                                return false;
                            }
                        }
                        break;
                    // Parse failures only report and return false. The header line has already
                    // been written by then, so JMFilePath names a file holding just a header, and
                    // a download of it stops at the 179 step as an empty file.
                    case ClassBase.ReturnResult.ComReturnResult.FILE_EXTEN_UN_SUPORT:
                        if (Language == 1)
                        {
                            MessageBoxEx.MessageBoxEx.Show("不支持的烧录文件格式！", "错误");
                        }
                        else
                        {
                            MessageBoxEx.MessageBoxEx.Show("The file format is not supported！", "Error");
                        }

                        blret = false;
                        break;
                    case ClassBase.ReturnResult.ComReturnResult.FILE_LAYOUT_ERROR:
                        if (Language == 1)
                        {
                            MessageBoxEx.MessageBoxEx.Show("烧录文件异常！", "错误");
                        }
                        else
                        {
                            MessageBoxEx.MessageBoxEx.Show("File exception！", "Error");
                        }

                        blret = false;
                        break;
                    case ClassBase.ReturnResult.ComReturnResult.FILE_LINE_CHECK_ERROR:
                        if (Language == 1)
                        {
                            MessageBoxEx.MessageBoxEx.Show("烧录文件行校验错误！", "错误");
                        }
                        else
                        {
                            MessageBoxEx.MessageBoxEx.Show("File checksum error！", "Error");
                        }

                        blret = false;
                        break;
                    case ClassBase.ReturnResult.ComReturnResult.FILE_IS_NOT_FOR_MCU:
                        if (Language == 1)
                        {
                            MessageBoxEx.MessageBoxEx.Show("烧录文件与单片机不符合！", "错误");
                        }
                        else
                        {
                            MessageBoxEx.MessageBoxEx.Show("File does not meet with MCU！", "Error");
                        }

                        blret = false;
                        break;


                }
                // The writer is closed on every path that reaches here, which flushes the lines
                // before DoNext opens the file for reading.
                sw.Close();

                return blret;//表示加密完毕
                #endregion
            }
            else
            {
                // The dialog was cancelled, so nothing is written and the method returns false.
                if (Language == 1)
                {
                    SetrichtextBoxColor("没有导入程序文件！", Color.Red);
                }
                else
                {
                    SetrichtextBoxColor("No file is chosed！", Color.Red);
                }
            }

            blret = false;
            return blret;
        }

        /// <summary>
        /// 计算文件校验和
        /// </summary>
        /// <param name="Filepath">文件路径</param>
        private void CountFileCs(string Filepath)
        {
            // Reads the file through the shared reader sr and stops at the first empty line or at
            // end of file. A line not starting with ':' is taken as a header: its first 8
            // characters go to stroldpsw, the next 8 to strLeftNum, and another field takes
            // strAddress. The running sum then restarts at zero, so only data lines after the last
            // such header count.
            sr = File.OpenText(Filepath);
            strReadData = sr.ReadLine();
            while (strReadData != null && strReadData != "")
            {
                if (strReadData.Substring(0, 1) != ":")
                {
                    stroldpsw = strReadData.Substring(0, 8);
                    strLeftNum = strReadData.Substring(8, 8);
                    strBRINEVIANum = strAddress;
                    DataCs = 0;
                }
                else
                {
                    // For a ':' line, the byte sum of its hex text is added, skipping the first 5
                    // characters and the last 2.
                    DataCs += GetDataDetectCode(strReadData.Substring(5, strReadData.Length - 7));
                }
                strReadData = sr.ReadLine();
            }
            // The sum becomes its 16-bit two's complement, so adding it back to the sum gives zero
            // modulo 0x10000. 0x1234 becomes 0xEDCC, and 0 stays 0.
            DataCs = (ushort)(~(DataCs % 0x10000) + 1);
            sr.Close();
        }

        /// <summary>
        /// 加密数据
        /// </summary>
        /// <param name="oldData"></param>
        /// <returns></returns>
        private string EncryptData(string oldData)
        {

            // Converts hex text to bytes and XORs each byte with the 4-byte key from
            // GetFilePassWord, repeated so byte i uses key[i % 4] (byte 5 uses key[1]). It returns
            // hex without spaces. Applying it twice with the same key gives the original back,
            // because XOR undoes itself. The key is rebuilt on every call from the current
            // strTempLeftNumber and strAddress.
            byte[] oldByteData;
            oldByteData = BasicMethod.BasicMethods.StringToBytearr(oldData);
            byte[] newByteData;
            newByteData = new byte[oldByteData.Length];
            byte[] pswBufer;
            pswBufer = GetFilePassWord();
            for (int i = 0; i < oldByteData.Length; i++)
            {
                newByteData[i] = (byte)(oldByteData[i] ^ pswBufer[i % 4]);
            }

            return BasicMethod.BasicMethods.BytearrToString(newByteData).Replace(" ", "");
        }
        /// <summary>
        /// 取得加密文件密码
        /// </summary>
        /// <returns></returns>
        private byte[] GetFilePassWord()
        {
            // Key byte i is the fixed byte i XOR (count byte i + address byte i), with the sum
            // wrapping at 256. Only the first 4 bytes of each source are used.
            byte[] byteFilePsw = new byte[4];
            byte[] bytePsw = BasicMethod.BasicMethods.StringToBytearr("12345678".PadLeft(8, '0'));
            // strTempLeftNumber is read as decimal and re-padded to 8 digits, so 00000100 becomes
            // 100 and then 00000100 again. A value with non-digits, or one above the UInt32 range,
            // makes the conversion throw.
            byte[] byteOperTime = BasicMethod.BasicMethods.StringToBytearr((Convert.ToUInt32(strTempLeftNumber, 10)).ToString().PadLeft(8, '0'));
            // The address is padded to 12 digits and its last 8 are kept, so 000000123456 gives
            // 00123456.
            byte[] bytebcqCode = BasicMethod.BasicMethods.StringToBytearr(strAddress.PadLeft(12, '0').Substring(4));
            for (int i = 0; i < 4; i++)
            {
                byteFilePsw[i] = (byte)(bytePsw[i] ^ (byte)(byteOperTime[i] + bytebcqCode[i]));
            }
            return byteFilePsw;
        }

        /// <summary>
        /// 得到字符串的校验和
        /// </summary>
        /// <param name="olddata"></param>
        /// <returns></returns>
        private ushort GetDataDetectCode(string olddata)
        {
            // Sums the bytes of hex text into 16 bits. The ushort wraps, so the result is the sum
            // modulo 65536, and empty text gives 0.
            ushort DataDetectCode = 0;
            byte[] databyte = BasicMethod.BasicMethods.StringToBytearr(olddata);
            for (int i = 0; i < databyte.Length; i++)
            {
                DataDetectCode += (ushort)databyte[i];
            }
            return DataDetectCode;
        }
        /// <summary>
        /// 计算机
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CalcToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // Starts the calculator from the Windows system folder; Process.Start throws if the
            // program is not found there.
            string calcPath = Environment.GetFolderPath(Environment.SpecialFolder.System) + "\\calc.exe";
            Process.Start(calcPath);
        }

        /// <summary>
        /// 记事本
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NotePadToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
           // Starts Notepad from the Windows system folder in the same way.
           string notepadPath= Environment.GetFolderPath(Environment.SpecialFolder.System) + "\\notepad.exe";
           Process.Start(notepadPath);
        }

        private void FirmwareUpdateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // In WorkMode 2 with a programmer connected, the update dialog is created and disposed
            // without being shown. In every other case it opens modally.
            Dialog.UpdateGJ UpDate= new Dialog.UpdateGJ();
            if (WorkMode == 2)
            {
               if(ProgramerConnected)
               {
                   UpDate.Dispose();
                   return;
               }
            }
            UpDate.ShowDialog();
        }

        private void IDToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // WorkMode 2 is tested first, so the serial port is only consulted in the other modes.
            if (WorkMode == 2 || serialPort1.IsOpen )
            {
                Dialog.WriteID writeidbox = new ProgramDown.Dialog.WriteID();
                DialogResult ret = writeidbox.ShowDialog();
                if(ret!=DialogResult.OK)
                {
                    return;
                }
                // The ID write goes to an address of twelve 9s rather than to strAddress, with
                // control 58. The payload is strWriteID, read after the dialog closes with OK and
                // padded to 12 digits; the 186 reply reports the result and adopts the ID.
                framedynamic.Address = "9".PadLeft(12, '9');
                framedynamic.Control = 58;
                framedynamic.Data = strWriteID.PadLeft(12, '0');
                Copyframedynamic = framedynamic;
                DataSend();
                

                // ReadNum and tm_usb are armed as for every other send, with 2000 ms for the ID
                // reply.
                ReadNum = 1;
                tm_usb.Interval = 2000;
                tm_usb.Start();

            }
            else
            {
                if (Language == 1)
                {
                    MessageBoxEx.MessageBoxEx.Show("没有连接设备，请先连接设备！", "提示");
                }
                else
                {
                    MessageBoxEx.MessageBoxEx.Show("Pls connect device！", "TIPS");
                }
            }
        }

        private void FirmwareEncodeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the EnandD dialog modally; nothing here uses its result.
            Dialog.EnandD encode = new Dialog.EnandD();
            encode.ShowDialog();
        }

        private void ExitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Application.Exit ends the application's message loops and closes its forms.
            Application.Exit();
        }

    }
}
