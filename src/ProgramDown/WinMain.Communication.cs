/*
 * Talks to a programmer device over a local serial port or, when WorkMode is 2, through a TCP
 * server that relays frames to a device chosen by ID. Each request sets up framedynamic, stores it
 * in Copyframedynamic, sends it through DataSend, sets ReadNum to 1 and starts the 2000 ms tm_usb
 * timer. The timer's tick then tries the next serial port, resends the stored frame, or gives up
 * and disables the buttons. Replies from either link are left in byteReceiveBuf and signalled to
 * the main window with a posted WM_COMM. A refused or lost TCP link posts WM_COM_CP, and status
 * lines go to richtbDisplay through SetrichtextBoxColor.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;
using System.Net;

namespace ProgramDown
{
    /// <summary>
    /// 烧写软件主窗口
    /// </summary>
    public partial class WinMain : System.Windows.Forms.Form
    {
        #region ---------------------------事件---------------------------
        /// <summary>
        /// 点击“连接设备(disconnect device)”按钮
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            // The same button connects or disconnects depending on ProgramerConnected. The connect
            // branch first blanks the device labels and the log, so results from an earlier device
            // are not left on screen.
            if (!ProgramerConnected)        //点击“连接设备”功能
            {
                //------------------------界面初始化---------------------------------
                lbID.Text = "";
                lbVersion.Text = "";
                lbLastMCUName.Text = "";
                lbLeftNum.Text = "";
                lbFailNum.Text = "";
                lbSucNum.Text = "";
                richtbDisplay.Text = "";
                #region -----------------串口连接设备-------------------

                // In remote mode the dialog is expected to set strDeviceID. If it is still null
                // after the dialog closes, no client is created and nothing is sent.
                if (WorkMode == 2)      //连接远程设备
                {
                    ProgramDown.Dialog.ProgramerID mydialogID = new Dialog.ProgramerID();
                    mydialogID.ShowDialog();
                    if (strDeviceID != null)
                    {
                        if (Language == 1)
                            SetrichtextBoxColor("正在连接远程编程器...", System.Drawing.Color.Black);
                        else
                            SetrichtextBoxColor("connecting to remote device ...", System.Drawing.Color.Black);
                        // A new client is created on every connect, and its four events are wired
                        // before Connect is called. That way the ConnectedServer handler is
                        // already in place to send the registration string as soon as the link is
                        // up.
                        TcpClientOfConnect = new TcpCSFramework.TcpCli();
                        TcpClientOfConnect.ConnectedServer += new TcpCSFramework.NetEvent(TcpClientOfConnect_ConnectedServer);
                        TcpClientOfConnect.ConnectedTimeOut += new TcpCSFramework.NetEvent(TcpClientOfConnect_ConnectTimeover);
                        TcpClientOfConnect.ReceivedDatagram += new TcpCSFramework.NetEvent(TcpClientOfConnect_ReceivedDatagram);
                        TcpClientOfConnect.DisConnectedServer += new TcpCSFramework.NetEvent(TcpClientOfConnect_DisConnectedServer);
                        // The server name comes from Config.xml beside the executable. It is
                        // resolved by DNS, and only the first returned address is used. A missing
                        // entry or a name that does not resolve is reported as a failed connect.
                        try
                        {
                            System.Xml.XmlNode xn = ClassBase.XMLHelper.GetXmlNodeByXpath(Application.StartupPath + "\\Config.xml", "//config//server");
                            IPHostEntry hostEntry = Dns.GetHostEntry(xn.FirstChild.Value);
                            string ipaddr = hostEntry.AddressList[0].ToString();
                            // Port 21930 is fixed, and 3000 is passed as the third argument of the
                            // client's Connect together with the resolved address.
                            TcpClientOfConnect.Connect(ipaddr, 21930, 3000);
                        }
                        catch
                        {
                            // The handler uses neither of its arguments, so passing null for the
                            // event data is enough to log the same line a real timeout gives.
                            TcpClientOfConnect_ConnectTimeover(TcpClientOfConnect, null);
                        }
                    }
                }
                else            //本地连接设备
                {
                    //创建serialPort1对象
                    serialPort1 = new ExSerialPort();

                    //serialPort1对象中的DataReceived事件,声明为serialPort1_DataReceived
                    serialPort1.DataReceived
                        += new SerialDataReceivedEventHandler(serialPort1_DataReceived);

                    if (Language == 1)
                        SetrichtextBoxColor("正在搜索设备...", System.Drawing.Color.Black);
                    else
                        SetrichtextBoxColor("looking for device ...", System.Drawing.Color.Black);
                    // FindComNum stays 0 while the configured port StrComName is tried. Each
                    // failure increments it before FindProCom uses it as a one-based index into
                    // arrstrComNum.
                    FindComNum = 0;
                    try
                    {
                        // The list of port names is read once here and reused by every later
                        // FindProCom step of this search.
                        arrstrComNum = SerialPort.GetPortNames();
                    }
                    catch
                    {
                        if (Language == 1)
                            SetrichtextBoxColor("未发现串行端口！", System.Drawing.Color.Red);
                        else
                            SetrichtextBoxColor("No device is found", System.Drawing.Color.Red);
                        return;
                    }
                    try
                    {
                        // The saved port name and line settings are tried first. Only PortName
                        // changes when the search moves on, so the baud rate, data bits, parity
                        // and stop bits set here stay in force for every other port tried. A
                        // non-numeric baud rate or data-bit string throws in Convert.ToInt32 and
                        // also starts the search.
                        serialPort1.PortName = StrComName;
                        serialPort1.BaudRate = Convert.ToInt32(StrBaudRate);
                        serialPort1.DataBits = Convert.ToInt32(StrDataBit);
                        serialPort1.Parity = GetParity(StrParityBit);
                        serialPort1.StopBits = GetStopBits(StrStopBit);
                        serialPort1.DtrEnable = true;
                        serialPort1.RtsEnable = true;
                        serialPort1.Open();

                        if (serialPort1.IsOpen)
                        {
                            //发送查询设备ID命令
                            framedynamic.Address = "999999999999";
                            // The probe goes to the fixed all-nines address rather than
                            // strAddress, which the disconnect and program commands use. It
                            // carries the password information from GetPasswordInf.
                            framedynamic.Control = (int)ProtocolBrinevia.RA1000A_SendCommand.CONNETCT_COM;
                            framedynamic.Data = GetPasswordInf();
                            Copyframedynamic = framedynamic;
                            DataSend();
                            // ReadNum 1 marks the first attempt. tm_usb_Tick resends from
                            // Copyframedynamic until ReadNum reaches MaxReadAgain.
                            ReadNum = 1;
                            tm_usb.Interval = 2000;
                            tm_usb.Start();
                        }
                    }
                    catch//搜索设备出错
                    {
                        // Any failure to configure or open the configured port moves the search on
                        // to the first entry of arrstrComNum, since FindComNum 1 maps to index 0.
                        FindComNum++;
                        FindProCom();
                    }
                }
                #endregion
            }
            else     //点击“断开设备”功能
            {
                try
                {
                    if (WorkMode != 2) //本地连接的时候
                    {
                        // In local mode, disconnect is itself a request to the device: a
                        // DISCONNETCT_COM frame goes to strAddress with empty data, and the timer
                        // retries or times out as for any other command. The buttons are not reset
                        // here.
                        framedynamic.Address = strAddress;
                        framedynamic.Control = (int)ProtocolBrinevia.RA1000A_SendCommand.DISCONNETCT_COM;
                        framedynamic.Data = "";
                        Copyframedynamic = framedynamic;
                        DataSend();
                        ReadNum = 1;
                        tm_usb.Interval = 2000;
                        tm_usb.Start();
                    }
                    else //连接远程设备
                    {
                        // In remote mode nothing is sent to the device; the TCP link is closed and
                        // the controls are reset at once.
                        if (Language == 1)
                        {
                            SetrichtextBoxColor("与设备断开连接！", System.Drawing.Color.Red);
                            button1.Text = "连接设备";
                        }
                        else
                        {
                            SetrichtextBoxColor("Device is disconnected！", System.Drawing.Color.Red);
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
                        TcpClientOfConnect.Close();
                        progressBar1.Value = 0;                        
                    }
                }
                catch
                {
                    // If sending fails, the link is torn down locally. The TCP client is closed,
                    // or the serial port is disposed and set to null, so later checks on
                    // serialPort1 see null.
                    if (WorkMode == 2)
                        TcpClientOfConnect.Close();
                    else
                    {
                        serialPort1.Dispose();
                        serialPort1 = null;
                    }
                    if (Language == 1)
                    {
                        SetrichtextBoxColor("与设备断开连接！", System.Drawing.Color.Red);
                        button1.Text = "连接设备";
                    }
                    else
                    {
                        SetrichtextBoxColor("Device is disconnected！", System.Drawing.Color.Red);
                        button1.Text = "Connect";
                    }
                    toolStripStatusLabel1.ForeColor = System.Drawing.Color.Red;
                    ProgramerConnected = false;
                    button2.Enabled = false;
                    btnReadCs.Enabled = false;
                    BlankCheckBt.Enabled = false;
                    btnOnlineProgram.Enabled = false;
                    IDToolStripMenuItem.Enabled = false;
                    btnClearMCU.Enabled = false;
                    progressBar1.Value = 0;      
                }
            }
        }

        /// <summary>
        /// 点击“芯片程序烧写”按钮
        /// </summary>
        private void button2_Click(object sender, System.EventArgs e)
        {
            try
            {
                //清屏
                lbDownloadFile.Text = "";
                lbMaxLoadNum.Text = "";
                JMFilePath = "";
                progressBar1.Value = 0;
                lbCurrentMCUName.Text = strMCUName;
                //判断串口是否仍然可用
                if (WorkMode != 2)
                {
                    // In local mode a port that exists but is closed is reopened. A null port
                    // means no connect succeeded or the link was torn down, so the user is told
                    // and nothing is sent.
                    if (serialPort1 != null)
                    {
                        if (!serialPort1.IsOpen)
                            serialPort1.Open();
                    }
                    else
                    {
                        if (Language == 1)
                            MessageBoxEx.MessageBoxEx.Show("没有找到设备！", "提示");
                        else
                            MessageBoxEx.MessageBoxEx.Show("No device found！", "TIPS");
                        return;
                    }
                }
                //判断是否选择芯片型号
                if (strArrayFlashInf == null)
                {
                    // strArrayFlashInf must be set before programming. While it is null, a prompt
                    // is shown and nothing is sent.
                    if (Language == 1)
                        MessageBoxEx.MessageBoxEx.Show("请选择芯片！", "提示");
                    else
                        MessageBoxEx.MessageBoxEx.Show("Pls chose part number！", "TIPS");
                    return;
                }
                bool blEncryptionSucc = false;
                // No frame is sent unless EncryptProgramFile reports success.
                blEncryptionSucc = EncryptProgramFile(this, null);
                if (blEncryptionSucc)
                {
                    // Unlike the search probe, this connect command goes to the device's own
                    // address, left-padded with zeros to 12 characters; for example "1234" becomes
                    // "000000001234".
                    framedynamic.Address = strAddress.PadLeft(12, '0');
                    framedynamic.Control = (int)ProtocolBrinevia.RA1000A_SendCommand.CONNETCT_COM;
                    framedynamic.Data = GetPasswordInf();

                    Copyframedynamic = framedynamic;
                    DataSend();
                    ReadNum = 1;
                    tm_usb.Interval = 2000;
                    tm_usb.Start();
                }
                else return;
            }
            catch
            {
                // Any exception ends in a single "send file fail" log line with no retry, whether
                // it comes from reopening the port, from EncryptProgramFile or from sending.
                if (Language == 1)
                    SetrichtextBoxColor("传送文件失败!", System.Drawing.Color.Red);
                else
                    SetrichtextBoxColor("send file fail!", System.Drawing.Color.Red);
            }
        }

        /// <summary>
        /// 整数验证
        /// </summary>
        private void txtBRINEVIASerial_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Only numeric characters and backspace (char 8) pass; setting Handled drops every
            // other key before it reaches the text box. Char.IsNumber accepts Unicode numeric
            // characters in general, not only 0 to 9.
            if (!(Char.IsNumber(e.KeyChar)) && e.KeyChar != (char)8)
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// 唯一ID验证
        /// </summary>
        private void txtIDcode_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (!Char.IsNumber(e.KeyChar) && e.KeyChar != (char)8)
            {
                // Non-digit keys are kept only in the hex letter ranges A–F (65 to 70) and a–f (97
                // to 102). Anything above 'f', between 'F' and 'a', or below 'A' is dropped.
                if (e.KeyChar > (char)102 || (e.KeyChar > (char)70 && e.KeyChar < (char)97)
                    || e.KeyChar < (char)65)
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// txtStartADD_KeyPress
        /// </summary>
        private void txtStartADD_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // This is the same hex filter as the ID box, plus lower-case 'x' for a 0x prefix. 'x'
            // is 120, above the 102 limit, so it needs its own exception, while upper-case 'X'
            // (88) falls in the dropped 71 to 96 gap.
            if (!Char.IsNumber(e.KeyChar) && e.KeyChar != 'x' && e.KeyChar != (char)8)
            {
                if (e.KeyChar > (char)102 || (e.KeyChar > (char)70 && e.KeyChar < (char)97)
                    || e.KeyChar < (char)65)
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// 16进制数输入验证
        /// </summary>
        private void txtCurrentSerial_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Keys are filtered exactly as in txtStartADD_KeyPress: hex digits, backspace and
            // lower-case 'x'.
            if (!Char.IsNumber(e.KeyChar) && e.KeyChar != 'x' && e.KeyChar != (char)8)
            {
                if (e.KeyChar > (char)102 || (e.KeyChar > (char)70 && e.KeyChar < (char)97)
                    || e.KeyChar < (char)65)
                {
                    e.Handled = true;
                }
            }
        }
        /// <summary>
        /// 数字+回车自动选择编码文件
        /// </summary>
        private void txtCurrentSerialBCD_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Enter (char 13) gets through the filter because it starts programming below. It is
            // not marked handled, so the box still receives it.
            if (!Char.IsNumber(e.KeyChar) && e.KeyChar != (char)8 && e.KeyChar != (char)13)
                e.Handled = true;
            if (e.KeyChar == (char)13)
            {
                // blShaoMiaoQian is set before btnOnlineProgram_Click runs, and that handler is
                // called directly with a null sender and null event data.
                blShaoMiaoQian = true;
                btnOnlineProgram_Click(null, null);
            }
        }

        /// <summary>
        /// TCanShu
        /// </summary>
        private void txtTCanShu_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Only numeric characters and backspace pass, as in txtBRINEVIASerial_KeyPress.
            if (!Char.IsNumber(e.KeyChar) && e.KeyChar != (char)8)
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// 输入回车自动选择编码文件
        /// </summary>
        private void ASCII_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Unlike the BCD box, this one filters nothing; only Enter has an effect, starting the
            // same online programming path.
            if (e.KeyChar == (char)13)
            {
                blShaoMiaoQian = true;
                btnOnlineProgram_Click(null, null);
            }
        }

        /// <summary>
        /// 点击复选框不限制烧写次数
        /// </summary>
        private void checkBoxNoBound_CheckedChanged(object sender, System.EventArgs e)
        {
            // The remaining-count box is disabled while the no-limit box is checked, so no count
            // can be typed while the limit is off.
            if (checkBoxNoBound.Checked)
                txtLeftNumber.Enabled = false;
            else
                txtLeftNumber.Enabled = true;
        }
        /// <summary>
        /// 点击ID保护使能复选按钮
        /// </summary>
        private void checkBoxPasswordEn_CheckedChanged(object sender, System.EventArgs e)
        {
            if (PsswdConfigEnBox.Checked)
                passwdtextBox.Enabled = true;
            else
                passwdtextBox.Enabled = false;
        }
        #endregion

        #region ---------------------------函数---------------------------
        /// <summary>
        /// 返回接收帧的数据长度。
        /// </summary>
        /// <returns></returns>
        private int GetresponceFrameLength(int control)
        {
            // SendCommandTable and CodeLoadReplyFrameLength are read as parallel arrays: the reply
            // length for a command sits at the same index as its command code, and the first match
            // wins.
            for (int i = 0; i < SendCommandTable.Length; i++)
            {
                if (SendCommandTable[i] == control)
                {
                    return CodeLoadReplyFrameLength[i];
                }
            }
            // An unknown control code yields 65535, so serialPort1_DataReceived hands nothing on
            // until at least 65535 bytes are queued.
            return 65535;
        }
        #region --------------------发送命令-------------------------
        /// <summary>
        /// serialPort1_DataReceived
        /// </summary>
        private void serialPort1_DataReceived
                (object sender, SerialDataReceivedEventArgs e)
        {
            //接收数据
            int iReceiveLength;
            // SerialPort raises DataReceived on a worker thread, so this handler only collects
            // bytes and posts a message, and the window thread does the processing. The null check
            // covers events that arrive after the port was disposed and set to null.
            if (serialPort1 != null)
                iReceiveLength = serialPort1.BytesToRead;
            else
                return;
            //获得接收到帧的长度，用于串口接收数据的校验
            NeedReceiveLength = GetresponceFrameLength(framedynamic.Control);
            // A reply may arrive over several events. While fewer bytes are queued than expected
            // for the last command sent, they stay in the port buffer and are counted again on the
            // next event. Once enough are present, everything queued is read, which may be more
            // than one reply.
            if (iReceiveLength >= NeedReceiveLength)
            {
                // Filled before it is handed on: WndProc takes any buffer it finds (see there).
                byte[] buf = new byte[iReceiveLength];
                serialPort1.Read(buf, 0, iReceiveLength);
                byteReceiveBuf = buf;
                // PostMessage returns without waiting, so this worker thread never blocks on the
                // window. The message carries no data; it only signals that byteReceiveBuf is
                // ready.
                PostMessage(MainHandle, (int)Win32.UsrDefined.WM_COMM, 0, 0);
            }
        }
        /// <summary>
        /// 通过发送协议设备ID号搜寻出烧写器对应串口号
        /// </summary>
        private void FindProCom()
        {
            // The port is closed before its name changes, because SerialPort does not allow
            // PortName to be set while the port is open.
            serialPort1.Close();
            // FindComNum is one-based. With ports {COM1, COM3}, 1 tries COM1, 2 tries COM3, and 3
            // is past the length of 2, which ends the search.
            if (FindComNum <= arrstrComNum.Length)
            {
                serialPort1.PortName = arrstrComNum[FindComNum - 1];
                // The port being tried is stored in StrComName, so a successful search leaves the
                // found port as the configured one.
                StrComName = serialPort1.PortName;
                try
                {
                    serialPort1.DtrEnable = true;
                    serialPort1.RtsEnable = true;
                    serialPort1.Open();
                    if (serialPort1.IsOpen)
                    {
                        //发送查询设备ID命令
                        framedynamic.Address = "999999999999";
                        framedynamic.Control = (int)ProtocolBrinevia.RA1000A_SendCommand.CONNETCT_COM;
                        framedynamic.Data = GetPasswordInf();
                        Copyframedynamic = framedynamic;
                        DataSend();
                        ReadNum = 1;
                        tm_usb.Interval = 2000;
                        // If no byte arrives within 2000 ms, tm_usb_Tick calls back here with the
                        // next FindComNum.
                        tm_usb.Start();
                    }
                }
                catch
                {
                    // A port that cannot be opened is skipped at once by recursion, which goes at
                    // most as deep as the number of ports left.
                    FindComNum++;
                    FindProCom();
                }
            }
            else
            {
                if (Language == 1)
                    SetrichtextBoxColor("没有搜索到设备！", System.Drawing.Color.Red);
                else
                    SetrichtextBoxColor("No device found！", System.Drawing.Color.Red);
                // Resetting the counter to 0 leaves it ready for the next search started by the
                // connect button.
                FindComNum = 0;
            }
        }

        /// <summary>
        /// 返回Parity
        /// </summary>
        /// <param name="strParity"></param>
        /// <returns></returns>
        private Parity GetParity(string strParity)
        {
            // Matching is exact and case-sensitive. Any other text, including null, falls through
            // to Parity.None.
            switch (strParity)
            {
                case "None":
                    return Parity.None;
                case "Odd":
                    return Parity.Odd;
                case "Even":
                    return Parity.Even;
                case "Mark":
                    return Parity.Mark;
                case "Space":
                    return Parity.Space;
            }
            return Parity.None;
        }

        /// <summary>
        /// 返回StopBits
        /// </summary>
        /// <param name="strStopBits"></param>
        /// <returns></returns>
        private StopBits GetStopBits(string strStopBits)
        {
            // Only "1", "1.5" and "2" are recognised; any other text, such as "0", gives
            // StopBits.One.
            switch (strStopBits)
            {
                case "1": return StopBits.One; 
                case "1.5": return StopBits.OnePointFive; 
                case "2": return StopBits.Two; 
            }
            return StopBits.One;
        }

        /// <summary>
        /// tm_usb_Tick
        /// </summary>
        private void tm_usb_Tick(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                // The timer is stopped first so no further elapsed event arrives while this
                // attempt is handled. Each branch that needs another wait restarts it.
                tm_usb.Stop();
                // During a local search that has not yet connected, silence after 2000 ms means
                // this port did not answer, so the search moves to the next port instead of
                // resending. If some bytes are queued but fewer than expected, the next branch
                // resends instead.
                if (WorkMode != 2 && serialPort1.BytesToRead == 0 && !ProgramerConnected)
                {
                    FindComNum++;
                    FindProCom();
                }
                else if (ReadNum < MaxReadAgain)
                {
                    // ReadNum starts at 1 with the first send, so the frame goes out MaxReadAgain
                    // times in all. With MaxReadAgain 3, sends happen at 0, 2 and 4 seconds and
                    // failure is declared at 6 seconds.
                    ReadNum++;
                    // DataSend always packs framedynamic, so it is reloaded from Copyframedynamic
                    // before each resend.
                    framedynamic = Copyframedynamic;
                    DataSend();
                    tm_usb.Interval = 2000;
                    tm_usb.Start();
                }
                else
                {
                    // After the last retry the link is treated as lost. The buttons are disabled,
                    // the serial port is disposed and set to null, and a connected TCP client is
                    // closed and set to null, so the next connect builds fresh objects.
                    if (Language == 1)
                    {
                        SetrichtextBoxColor("通信失败！", System.Drawing.Color.Red);
                        button1.Text = "连接设备";
                    }
                    else
                    {
                        SetrichtextBoxColor("Communication is fail！", System.Drawing.Color.Red);
                        button1.Text = "Connect";
                    }
                    ProgramerConnected = false;
                    button2.Enabled = false;
                    btnReadCs.Enabled = false;
                    BlankCheckBt.Enabled = false;
                    btnOnlineProgram.Enabled = false;
                    IDToolStripMenuItem.Enabled = false;
                    btnClearMCU.Enabled = false;
                    if (serialPort1 != null)
                    {
                        serialPort1.Dispose();
                        serialPort1 = null;
                    }
                    if (TcpClientOfConnect != null && TcpClientOfConnect.IsConnected)
                    {
                        TcpClientOfConnect.Close();
                        TcpClientOfConnect = null;
                    }
                }
            }
            catch
            {
                // Any exception in the tick, for example from serialPort1 already being null,
                // lands in the same failure handling.
                tm_usb.Stop();
                if (Language == 1)
                {
                    SetrichtextBoxColor("通信失败！", System.Drawing.Color.Red);
                    button1.Text = "连接设备";
                }
                else
                {
                    SetrichtextBoxColor("Communication is fail！", System.Drawing.Color.Red);
                    button1.Text = "Connect";
                }
                ProgramerConnected = false;
                button2.Enabled = false;
                btnReadCs.Enabled = false;
                BlankCheckBt.Enabled = false;
                btnOnlineProgram.Enabled = false;
                IDToolStripMenuItem.Enabled = false;
                btnClearMCU.Enabled = false;
                if (serialPort1 != null)
                {
                    serialPort1.Dispose();
                    serialPort1 = null;
                }
                if (WorkMode == 2 && TcpClientOfConnect.IsConnected)
                    TcpClientOfConnect.Close();
            }
        }

        /// <summary>
        /// 本地客户端连接远程服务器。
        /// </summary>
        private void TcpClientOfConnect_ConnectedServer(object sender, TcpCSFramework.NetEventArgs e)
        {
            TcpClientOfConnect.Send("68" + "9999999999" + "99" + "680222" +
                strDeviceID.PadLeft(12, '0') + e.Client.ClientSocket.LocalEndPoint.ToString().PadRight(22, ':'));
        }

        /// <summary>
        /// 本地客户端连接远程服务器超时事件处理函数。
        /// </summary>
        private void TcpClientOfConnect_ConnectTimeover(object sender, TcpCSFramework.NetEventArgs e)
        {
            // The line is written in Chinese whatever Language is set to. Besides timeouts, it is
            // also reached directly from the connect button's catch.
            SetrichtextBoxColor("连接不上远程设备！", System.Drawing.Color.Red);
        }

        /// <summary>
        /// 本地客户端收到服务器传送过来的数据事件处理函数。
        /// </summary>
        private void TcpClientOfConnect_ReceivedDatagram(object sender, TcpCSFramework.NetEventArgs e)
        {
            try
            {
                // Any datagram stops the retry timer, including server replies that are not device
                // frames.
                tm_usb.Stop();
                strReceive = e.Client.Datagram;
                // The server's answer carries the same 20-character header with "688222" in place
                // of "680222", and the two characters at offset 20 are "00" on success. A datagram
                // too short for these substrings throws and ends in the catch below.
                string strHeader = strReceive.Substring(0, 20);
                if (strHeader == "68" + "9999999999" + "99" + "688222")//收到远程服务器回复
                {
                    if (strReceive.Substring(20, 2) == "00")  //服务器发送“08，00”，接入成功
                    {
                        SetrichtextBoxColor("远程客户端连接成功！", System.Drawing.Color.Green);
                        button1.Text = "断开设备";
                        //发送查询设备ID命令
                        framedynamic.Address = strDeviceID.PadLeft(12, '0');
                        // The device itself is contacted only after the server accepts. It gets
                        // the same connect command as the serial search, but addressed to the
                        // entered device ID padded to 12 characters.
                        framedynamic.Control = (int)ProtocolBrinevia.RA1000A_SendCommand.CONNETCT_COM;
                        framedynamic.Data = GetPasswordInf();
                        Copyframedynamic = framedynamic;
                        DataSend();
                        ReadNum = 1;
                        tm_usb.Interval = 2000;
                        tm_usb.Start();
                    }
                    else
                    {
                        SetrichtextBoxColor("远程客户端未上线！", System.Drawing.Color.Red);
                        PostMessage(MainHandle, (int)Win32.UsrDefined.WM_COM_CP, 0, 0);  //给主窗口发送消息用于恢复界面
                    }
                }
                else if (strReceive.Substring(0, 2) == "68" &&
                    strReceive.Substring(14, 2) == "68")     //并且起始字符与结束字符都要相同
                {
                    // Any other datagram counts as a device frame if it starts with "68" and has
                    // "68" again at offset 14, right after the 12-character address, as in the
                    // header layout above. It is turned back into bytes so the window handles it
                    // like a serial reply. Datagrams matching neither pattern are dropped.
                    byteReceiveBuf = BasicMethod.BasicMethods.StringToBytearr(strReceive);
                    PostMessage(MainHandle, (int)Win32.UsrDefined.WM_COMM, 0, 0);
                }
            }
            catch
            {
                SetrichtextBoxColor("传送出错！", System.Drawing.Color.Red);
                PostMessage(MainHandle, (int)Win32.UsrDefined.WM_COM_CP, 0, 0);  //给主窗口发送消息用于恢复界面
            }
        }

        /// <summary>
        /// 本地客户端与服务器断开连接事件处理函数
        /// </summary>
        private void TcpClientOfConnect_DisConnectedServer(object sender, TcpCSFramework.NetEventArgs e)
        {
            PostMessage(MainHandle, (int)Win32.UsrDefined.WM_COM_CP, 0, 0);  //给主窗口发送消息用于恢复界面
        }

        /// <summary>
        /// 数据发送函数
        /// </summary>
        private void DataSend()
        {
            // Packet takes framedynamic by ref and returns the bytes to send, and the same bytes
            // go out on whichever link WorkMode selects.
            byte[] byteSendBuf = ProtocolBrinevia.FrameAnalysis.Packet(ref framedynamic);
            //如果是连接远程设备
            if (WorkMode == 2)
            {
                // Over TCP the bytes go out as the string from BytearrToString, the form the
                // receive handler turns back with StringToBytearr; over serial they are written
                // raw.
                string strSend = BasicMethod.BasicMethods.BytearrToString(byteSendBuf);
                TcpClientOfConnect.Send(strSend);
            }
            else
                serialPort1.Write(byteSendBuf, 0, byteSendBuf.Length);
        }
        #endregion

        private void SetrichtextBoxColor(string strData, System.Drawing.Color c)
        {
            // The old text length marks where the new line starts, so only the appended line gets
            // the colour. The caret is then moved to the end and the box scrolled so the newest
            // line stays visible.
            int nStartSelectionStart = richtbDisplay.TextLength;
            richtbDisplay.AppendText(System.DateTime.Now + ":" + strData + "\r\n");
            richtbDisplay.Select(nStartSelectionStart, richtbDisplay.TextLength);
            richtbDisplay.SelectionColor = c;
            richtbDisplay.Focus();
            richtbDisplay.SelectionStart = richtbDisplay.Text.Length;
            richtbDisplay.ScrollToCaret();
        }

        #endregion
    }
}
