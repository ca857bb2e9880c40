/*
 * Runs a firmware update dialog that talks to a device over a serial port or, in work mode 2,
 * through a TCP relay. Reset sends a reset frame, searching the serial ports in turn if needed,
 * and a good reply turns Update on. Update checks the chosen .rec file's header against that
 * reply, then sends the frame count, each data line and an end command, one step per acknowledged
 * reply. Serial and network handlers store each reply in byteReceiveBuf and post a private
 * message, so WndProc parses it and DoNextGJ advances FirmwareUpdateProcessNum on the window
 * thread. A timer treats silence as a timeout: it moves the port search on, or resends the saved
 * frame, for up to three tries.
 */
using System;
using System.Windows.Forms;
using System.IO.Ports;
using System.IO;
using System.Runtime.InteropServices;

namespace ProgramDown.Dialog
{
    public partial class UpdateGJ : Form
    {
        /// <summary>
        /// Reply timeout. It runs at 1000 ms for the serial port search, 2000 ms per frame and for
        /// resets sent through the relay, and 4000 ms for the first update command; it is restarted
        /// after every send.
        /// </summary>
        private System.Timers.Timer tm = new System.Timers.Timer();
        
        #region 类变量
        
        /// <summary>
        /// Private window messages, numbered just above WM_USER (1024). They are posted from the
        /// serial and TCP handlers so the work runs on the window thread.
        /// </summary>
        private const int WM_Program = 1025;
        private const int WM_TcpClose = 1026;
        /// <summary>
        /// These values are the Windows WM_DEVICECHANGE message and its DBT_DEVICEREMOVECOMPLETE
        /// event code.
        /// </summary>
        private const int WM_DeviceChange = 537;
        private const int DeviceRemoveComplete = 32772;
        /// <summary>
        /// Counts the sends of the current frame. Each new frame resets it to 1, and each resend
        /// raises it; with MaxReadAgain at 3 a frame goes out at most three times (counts 1, 2, 3).
        /// </summary>
        private int ReadNum = 1;
        private readonly int MaxReadAgain = 3;   //最大重新读取量
        /// <summary>
        /// 升级程序标记
        /// 1 发送待接受包总数 2 数据包 3数据EOF  
        /// </summary>
        private int FirmwareUpdateProcessNum;        
        /// <summary>
        /// 接收的数据
        /// </summary>
        private string strReceive;
        /// <summary>
        /// 搜索用的可用的串口号
        /// </summary>
        private string[] arrstrComNum;
        /// <summary>
        /// 串口号位置索引
        /// </summary>
        private int FindComNum = 0;
        /// <summary>
        /// 多终端协议结构体
        /// </summary>
        ProtocolBrinevia.FrameAnalysis.FrameDynamic framedynamic;
        /// <summary>
        /// The last frame sent, kept so a resend after a timeout or a bad reply repeats exactly
        /// that frame rather than whatever framedynamic holds after UnPacket.
        /// </summary>
        ProtocolBrinevia.FrameAnalysis.FrameDynamic Copyframedynamic;
        /// <summary>
        /// 数据包总量
        /// </summary>
        private UInt16 DataFrameTotal;
        /// <summary>
        /// 数据包计数
        /// </summary>
        private int DataFrameCnt;
        /// <summary>
        /// 读取文件
        /// </summary>
        private StreamReader sr;
        /// <summary>
        /// 读取文件数据
        /// </summary>
        private string strReadData;
        /// <summary>
        /// 接收数据
        /// </summary>
        private byte[] byteReceiveBuf;
        /// <summary>
        /// 升级对话框窗体句柄
        /// </summary>
        IntPtr GJHandle = new IntPtr();
        /// <summary>
        /// The serial and TCP handlers call this from their own threads. Posting queues WM_Program
        /// or WM_TcpClose for the window thread and returns at once.
        /// </summary>
        [DllImport("User32.dll")]
        private static extern int PostMessage(IntPtr hWnd, int Msg, int wParam, int lParam);  

        #endregion        
        /// <summary>
        /// 资源管理器，管理资源
        /// </summary>
        System.Resources.ResourceManager resManager = new System.Resources.ResourceManager(typeof(UpdateGJ));

        /// <summary>
        /// Sets the language, the timer and the link state. In network mode, when the programmer is
        /// already connected, Reset and Update are both switched off; otherwise the window handle
        /// is taken for posting replies.
        /// </summary>
        public UpdateGJ()
        {
            InitializeComponent();
            // Language 0 selects English. Setting the thread's UI culture here also makes later
            // resManager lookups, such as comfailstring, return the English text. Language 1 uses
            // the Chinese strings written in the code.
            if (WinMain.Language == 0)
            {
                System.Threading.Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo("en-US");
                ApplyResource();
            }
            tm.Interval = 1000;
            tm.Enabled = false;
            // The Elapsed handler is the timeout path. It is not a periodic job: every send starts
            // the timer and every reply stops it.
            tm.Elapsed += new System.Timers.ElapsedEventHandler(tm_Tick);
            // Ticks are handed to the window thread, where the replies are handled (WndProc).
            tm.SynchronizingObject = this;
            framedynamic = new ProtocolBrinevia.FrameAnalysis.FrameDynamic();
            Copyframedynamic = new ProtocolBrinevia.FrameAnalysis.FrameDynamic();

            // Work mode 2 reaches the device through the TCP relay; every other mode uses the
            // serial port.
            if (WinMain.WorkMode == 2)
            {
                if (WinMain.ProgramerConnected)
                {
                    btnReset.Enabled = false;
                    btnUpdata.Enabled = false;
                    progressBar1.Visible = false;
                    MessageBox.Show("网络忙线中，请断开与编程器的连接！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    // Reading Handle creates the window handle now. The handlers running on other
                    // threads post to this value.
                    GJHandle = this.Handle;
                }
            }
            else
            {
                // A port left open by the main window is disposed, so the next Reset builds a
                // fresh port with this form's DataReceived handler. Update stays off until that
                // reset succeeds.
                if (WinMain.serialPort1 != null)
                {
                    WinMain.serialPort1.Dispose();
                    WinMain.serialPort1 = null;
                    btnUpdata.Enabled = false;
                    progressBar1.Visible = false;
                }
                GJHandle = this.Handle;
            }
        }

        /// <summary>
        /// 按当前语言重新加载控件资源
        /// </summary>
        private void ApplyResource()
        {
            // Only the form's direct Controls get their resources reapplied here, then the form
            // itself under "$this".
            System.ComponentModel.ComponentResourceManager res = new System.ComponentModel.ComponentResourceManager(typeof(UpdateGJ));
            foreach (Control ctl in this.Controls)
            {
                res.ApplyResources(ctl, ctl.Name);
            }
            this.ResumeLayout(false);
            this.PerformLayout();
            res.ApplyResources(this, "$this");
        }

        protected override void WndProc(ref Message m)
        {
              // Mono sends its mouse-enter message with the same number, with no data waiting. The
              // buffer is set only once it is filled, so that message may handle a reply early.
              if (m.Msg == WM_Program && byteReceiveBuf != null)
              {
                     // The receive buffer is filled by the serial or TCP handler just before this
                     // message is posted; a return value of 0 means the frame parsed correctly and
                     // replaces framedynamic.
                     // The timer is stopped on the thread that starts it (see WinMain.WndProc).
                     tm.Stop();
                     // UnPacket takes both the buffer and framedynamic by reference. A good frame
                     // leaves the reply's fields in framedynamic, and btnUpdata_Click later reads
                     // them.
                     int iRst = ProtocolBrinevia.FrameAnalysis.UnPacket(ref byteReceiveBuf, ref framedynamic);
                     // Clearing the buffer marks this reply as handled, so a later WM_Program with
                     // no new data is ignored by the check above.
                     byteReceiveBuf = null;
                     if (iRst == ProtocolBrinevia.FrameAnalysis.RIGHT)
                     {
                            // State 0 means a reset reply. It ends any port search: FindComNum
                            // goes back to 0, and the port that answered is already in StrComName,
                            // so findDevice tries it first next time.
                            if (FirmwareUpdateProcessNum == 0)//复位
                            {
                                FindComNum = 0;
                                // A successful reset reply is the step in this file that turns
                                // Update on. Update's header check needs this reply still in
                                // framedynamic.
                                btnUpdata.Enabled = true;
                                if (WinMain.Language == 1)
                                {
                                    toolStripStatusLabel1.Text = "复位成功";
                                }
                                else
                                {
                                    toolStripStatusLabel1.Text = "Reset Successfully";
                                }
                                return;
                            }
                            else //执行编程流程
                            {
                                DoNextGJ();
                            }
                     }
                     else
                     {
                         // A frame that fails to parse is resent from the saved copy, while tries
                         // remain. Example: counts 1 and 2 resend the frame; at count 3 the error
                         // box below is shown instead.
                         if (ReadNum < MaxReadAgain)
                         {
                                framedynamic = Copyframedynamic;
                                ReadNum++;
                                DataSend();//发送数据
                                tm.Start();
                         }
                         else
                         {
                             // After the last try the timer stays stopped and the state is left as
                             // it is. Nothing more happens until Reset or Update is pressed again.
                             if (WinMain.Language == 1)
                             {
                                 MessageBox.Show("通讯错误！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                             }
                             else
                             {
                                 MessageBox.Show("Communication Error！", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                             }                             
                         }
                     }
              }
              else if (m.Msg == WM_TcpClose)
              {
                  // The relay refused the device, a transfer failed or the server closed: the
                  // session ends, and Update waits for a new Reset. A close of the window handled
                  // first has already closed the session.
                  tm.Stop();
                  // The relay client is closed but kept in WinMain, so the next Reset finds it
                  // disconnected and builds a new connection.
                  if (WinMain.TcpClientOfConnect != null)
                      WinMain.TcpClientOfConnect.Close();
                  btnUpdata.Enabled = false;
                  progressBar1.Visible = false;
              }
              else if (m.Msg == WM_DeviceChange)
              {
                  // Any device removal in the system takes this path. While a serial port exists
                  // it is disposed, whichever device left.
                  if (m.WParam.ToInt32() == DeviceRemoveComplete)// 设备已移除
                  {
                      if (WinMain.serialPort1 != null)
                      {
                          if (WinMain.Language == 1)
                          {
                              MessageBoxEx.MessageBoxEx.Show("设备已断开！", "错误");
                              toolStripStatusLabel1.Text = "设备已断开！";
                          }
                          else
                          {
                              MessageBoxEx.MessageBoxEx.Show("Device has been disconnected!", "Error");
                              toolStripStatusLabel1.Text = "Device has been disconnected!";
                          }
                          WinMain.serialPort1.Dispose();
                          WinMain.serialPort1 = null;
                          btnUpdata.Enabled = false;
                          progressBar1.Visible = false;
                      }
                  }
              }
              // Every message except a reset success, which returns early, also goes on to the
              // base window procedure.
              base.WndProc(ref m);
        }

        /// <summary>
        /// A bare catch covers this tick, for example the exceptions raised when the port is gone
        /// or when opening the next port throws inside FindProCom. All of them end the session with
        /// the comfailstring message.
        /// </summary>
        private void tm_Tick(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                 // The tick runs on the window thread (SynchronizingObject). A full reply still
                 // waiting (18 bytes, as serialPort2_DataReceived reads) is about to be handled, so
                 // this tick does nothing and the timer keeps running; fewer bytes are no reply.
                 // Network mode has no serial port: every tick there is a timeout.
                 if (WinMain.WorkMode == 2 || WinMain.serialPort1.BytesToRead < 18)
                 {
                     // A tick with 18 or more bytes waiting skips this block and leaves the timer
                     // running, so a later tick checks again if the reply is not yet handled.
                     tm.Stop();
                     if (FirmwareUpdateProcessNum == 0 && WinMain.WorkMode != 2)//复位
                     {
                         // In serial reset mode, silence within the timer interval means the current
                         // port has no device, so the search moves on to the next port in the list.
                         // Through the relay there is no port to search: the reset is resent below.
                         FindComNum++;
                         // FindProCom opens the next port, sends a new reset and restarts the
                         // timer; past the last port it reports that no device was found.
                         FindProCom();
                     }
                     else //升级
                     {
                         if (ReadNum < MaxReadAgain)
                         {
                             // A timeout during the update (or a reset through the relay) resends
                             // the saved frame. This shares the ReadNum budget with the
                             // bad-checksum retry in WndProc, so the two failure kinds together
                             // allow MaxReadAgain tries.
                             framedynamic = Copyframedynamic;
                             ReadNum++;
                             DataSend();//发送数据
                             tm.Start();
                         }
                         else
                         {
                             // When the tries run out the session stops here. Any open reader
                             // stays in sr until the next Update or until the window closes.
                             progressBar1.Visible = false;
                             tm.Stop();
                             MessageBox.Show(resManager.GetString("comfailstring"), "TIPS", MessageBoxButtons.OK, MessageBoxIcon.Error);
                         }
                     }
                 }
            }
            catch
            {
                progressBar1.Visible = false;
                tm.Stop();
                MessageBox.Show(resManager.GetString("comfailstring"), "TIPS", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Stores the chosen .rec path in textBox2. btnUpdata_Click later reads the dialog's
        /// FileName, not the text box.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (WinMain.Language == 1)
            {
                // The placeholder names set here show in the dialog's name box. The Cancel branch
                // below puts the earlier choice back in its place.
                openFileDialog1.Filter = "Rec文件(*.rec)|*.rec|所有文件(*.*)|*.*";
                openFileDialog1.FileName = "rec文件";
            }
            else
            {
                openFileDialog1.Filter = "Rec(*.rec)|*.rec|all(*.*)|*.*";
                openFileDialog1.FileName = "rec file";
            }
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                if (openFileDialog1.FileName == null)
                {
                    if (WinMain.Language == 1)
                    {
                        MessageBox.Show("请选择更新文件！", "提示");
                    }
                    else
                    {
                        MessageBox.Show("Pls select a file！", "TIPS");
                    }
                }
                else
                {
                     textBox2.Text = openFileDialog1.FileName;
                }
            }
            else
            {
                // Cancelled: the placeholder name set above gives way to the file chosen before,
                // or to none.
                openFileDialog1.FileName = textBox2.Text;
            }
        }

        /// <summary>
        /// Starts a new session. The state goes back to 0, Update is switched off, and a reset
        /// frame is sent, either through the relay or over a serial port.
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        {
            FirmwareUpdateProcessNum = 0;
            if (WinMain.Language == 1)
            {
                toolStripStatusLabel1.Text = "正在复位...";
            }
            else
            {
                toolStripStatusLabel1.Text = "Resetting...";
            }
            progressBar1.Visible = false;
            btnUpdata.Enabled = false;
            if (WinMain.WorkMode == 2)
            {
                // The ProgramerID dialog is where WinMain.strDeviceID is expected to be set. If it
                // is still null, nothing is sent.
                ProgramerID dlg = new ProgramerID();
                dlg.ShowDialog();
                if (WinMain.strDeviceID != null)
                {
                    if (WinMain.TcpClientOfConnect != null)
                    {
                        if (WinMain.TcpClientOfConnect.IsConnected)
                        {
                            // The reset frame goes to address 999999999999. Its data is the device
                            // series in 8 hex digits, for example series 26 gives "0000001a".
                            framedynamic.Address = "999999999999";
                            framedynamic.Control = (byte)ProtocolBrinevia.FrameAnalysis.GJCmd.guojiReset;
                            framedynamic.Data = Convert.ToString(WinMain.DevSeries, 16).PadLeft(8, '0');
                            Copyframedynamic = framedynamic;
                            DataSend();//发送数据
                            ReadNum = 1;
                            // Through the relay the reset reply gets 2000 ms, and a timeout
                            // resends the reset, not a port search (see tm_Tick).
                            tm.Interval = 2000;
                            tm.Start();
                        }
                        else
                        {
                            // A disconnected client is replaced with a new one, and this form's
                            // handlers are attached. The reset is sent later, after the relay
                            // confirms the device in TcpClientOfConnect_ReceivedDatagram.
                            WinMain.TcpClientOfConnect.Close();
                            WinMain.TcpClientOfConnect = null;
                            WinMain.TcpClientOfConnect = new TcpCSFramework.TcpCli();                            
                            WinMain.TcpClientOfConnect.ConnectedServer += new TcpCSFramework.NetEvent(TcpClientOfConnect_ConnectedServer);
                            WinMain.TcpClientOfConnect.ConnectedTimeOut += new TcpCSFramework.NetEvent(TcpClientOfConnect_ConnectTimeover);
                            WinMain.TcpClientOfConnect.ReceivedDatagram += new TcpCSFramework.NetEvent(TcpClientOfConnect_ReceivedDatagram);
                            WinMain.TcpClientOfConnect.DisConnectedServer += new TcpCSFramework.NetEvent(TcpClientOfConnect_DisConnectedServer);
                            // The relay's host name comes from the server node in Config.xml next
                            // to the program. It is resolved by DNS, and the first address
                            // returned is used on port 21930 with a 3000 ms connect timeout.
                            System.Xml.XmlNode node = ClassBase.XMLHelper.GetXmlNodeByXpath(Application.StartupPath + "\\Config.xml", "//config//server");
                            System.Net.IPHostEntry host = System.Net.Dns.GetHostEntry(node.FirstChild.Value);
                            string ip = host.AddressList[0].ToString();//IP地址                   
                            WinMain.TcpClientOfConnect.Connect(ip, 21930, 3000);//连接远程服务器                  
                        }
                    }
                    else
                    {
                        WinMain.TcpClientOfConnect = new TcpCSFramework.TcpCli();
                        WinMain.TcpClientOfConnect.ConnectedServer += new TcpCSFramework.NetEvent(TcpClientOfConnect_ConnectedServer);
                        WinMain.TcpClientOfConnect.ConnectedTimeOut += new TcpCSFramework.NetEvent(TcpClientOfConnect_ConnectTimeover);
                        WinMain.TcpClientOfConnect.ReceivedDatagram += new TcpCSFramework.NetEvent(TcpClientOfConnect_ReceivedDatagram);
                        WinMain.TcpClientOfConnect.DisConnectedServer += new TcpCSFramework.NetEvent(TcpClientOfConnect_DisConnectedServer);
                        System.Xml.XmlNode node = ClassBase.XMLHelper.GetXmlNodeByXpath(Application.StartupPath + "\\Config.xml", "//config//server");
                        System.Net.IPHostEntry host = System.Net.Dns.GetHostEntry(node.FirstChild.Value);
                        string ip = host.AddressList[0].ToString();//IP地址                   
                        WinMain.TcpClientOfConnect.Connect(ip, 21930, 3000);//连接远程服务器
                    }
                }
            }
            else
            {
                // With no port yet, a new one is built and findDevice searches for the device. An
                // existing port is reused as it is, and the reset is sent to it at once.
                if (WinMain.serialPort1 == null)
                {
                    WinMain.serialPort1 = new WinMain.ExSerialPort();
                    WinMain.serialPort1.DataReceived += new SerialDataReceivedEventHandler(serialPort2_DataReceived);
                    findDevice();
                }
                else
                {
                    // Reset reuses the existing port without the ReadNum and interval reset that
                    // the other reset paths perform.
                    WinMain.serialPort1.DataReceived += new SerialDataReceivedEventHandler(serialPort2_DataReceived);
                    framedynamic.Address = "999999999999";
                    framedynamic.Control = (byte)ProtocolBrinevia.FrameAnalysis.GJCmd.guojiReset;
                    framedynamic.Data = Convert.ToString(WinMain.DevSeries, 16).PadLeft(8, '0');
                    Copyframedynamic = framedynamic;
                    DataSend();//发送数据
                    tm.Start();
                }
            }
        }
        

        /// <summary>
        /// First tries the port and line settings saved in WinMain. If opening fails, FindProCom
        /// goes on to the system's port list. arrstrComNum is taken here, and the whole search
        /// depends on it.
        /// </summary>
        private void findDevice()
        {
            try
            {
                if (WinMain.serialPort1.IsOpen)
                {
                    WinMain.serialPort1.Close();
                }
            }
            catch
            {
            }
            arrstrComNum = SerialPort.GetPortNames();
            try
            {
                // Settings set on this port object stay when FindProCom later changes only
                // PortName, so every searched port uses this baud rate, parity and stop bits.
                WinMain.serialPort1.PortName = WinMain.StrComName;
                WinMain.serialPort1.BaudRate = Convert.ToInt32(WinMain.StrBaudRate);
                WinMain.serialPort1.DataBits = Convert.ToInt32(WinMain.StrDataBit);
                WinMain.serialPort1.Parity = GetParity(WinMain.StrParityBit);
                WinMain.serialPort1.StopBits = GetStopBits(WinMain.StrStopBit);
                WinMain.serialPort1.DtrEnable = true;//key
                WinMain.serialPort1.RtsEnable = true;//key
                WinMain.serialPort1.Open();
                if (WinMain.serialPort1.IsOpen)
                {
                    framedynamic.Address = "999999999999";
                    framedynamic.Control = (byte)ProtocolBrinevia.FrameAnalysis.GJCmd.guojiReset;
                    framedynamic.Data = Convert.ToString(WinMain.DevSeries, 16).PadLeft(8, '0');
                    Copyframedynamic = framedynamic;
                    DataSend();//发送数据
                    tm.Start();
                }
            }
            catch
            {
                // FindComNum is 1-based in FindProCom: raising it from 0 to 1 tries the first port
                // in the list.
                FindComNum++;
                FindProCom();
            }
        }
        
        /// <summary>
        /// Tries the port at position FindComNum (1-based) in arrstrComNum. An open failure moves
        /// on at once by recursion; a silent port moves on through the timer. Example: list COM1,
        /// COM3 gives tries at 1 and 2, then 3 exceeds the length and the search ends.
        /// </summary>
        private void FindProCom()
        {
            tm.Stop();
            WinMain.serialPort1.Close();
            if (FindComNum <= arrstrComNum.Length)//一直找
            {
                WinMain.serialPort1.PortName = arrstrComNum[FindComNum - 1];
                // The port being tried is saved as the current port name, so the port that answers
                // becomes the one findDevice tries first next time.
                WinMain.StrComName = WinMain.serialPort1.PortName;
                try
                {
                    WinMain.serialPort1.DtrEnable = true;//key
                    WinMain.serialPort1.RtsEnable = true;//key
                    WinMain.serialPort1.Open();
                    if (WinMain.serialPort1.IsOpen)
                    {
                        framedynamic.Address = "999999999999";
                        framedynamic.Control = (byte)ProtocolBrinevia.FrameAnalysis.GJCmd.guojiReset;
                        framedynamic.Data = Convert.ToString(WinMain.DevSeries, 16).PadLeft(8, '0');
                        Copyframedynamic = framedynamic;
                        DataSend();//发送数据
                        tm.Start();
                    }
                }
                catch
                {
                    // The recursion depth is at most the number of ports left, since each call
                    // raises FindComNum until it passes the list length.
                    FindComNum++;
                    FindProCom();
                }
            }
            else//没有设备了
            {
                if (WinMain.Language == 1)
                {
                    MessageBox.Show("没有搜索到设备！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    toolStripStatusLabel1.Text = "没有搜索到设备！";
                }
                else
                {
                    MessageBox.Show("No device found！", "TIPS", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    toolStripStatusLabel1.Text = "No device found！";
                }
                // The port object is dropped, so the next Reset builds a new one and searches
                // again from the saved port name.
                FindComNum = 0;
                WinMain.serialPort1 = null;
            }
        }
       
        /// <summary>
        /// 要发送的数据
        /// </summary>
        private void DataSend()
        {
            // Packet builds the frame bytes from framedynamic. The relay receives them as the
            // string made by BytearrToString, while the serial port receives the raw bytes.
            byte[] SendToPro = ProtocolBrinevia.FrameAnalysis.Packet(ref framedynamic);          
            if (WinMain.WorkMode == 2)
            {
                WinMain.TcpClientOfConnect.Send(BasicMethod.BasicMethods.BytearrToString(SendToPro));
            }
            else
            {
                WinMain.serialPort1.Write(SendToPro, 0, SendToPro.Length);//发送数据
            }
        }

        /// <summary>
        /// Checks the file's header line against the device, then sends the first update command.
        /// The rest of the file is read one line per acknowledged reply in DoNextGJ, so the reader
        /// stays open in sr.
        /// </summary>
        private void btnUpdata_Click(object sender, EventArgs e)
        {
            // "openFileDialog1" is the designer's default FileName, and "" is left after a cancel
            // with no earlier choice; both mean no file was picked.
            if ((openFileDialog1.FileName == "") || (openFileDialog1.FileName == "openFileDialog1"))
            {
                if (WinMain.Language == 1)
                {
                    MessageBox.Show("没有选择更新文件！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show("No update file is selected！", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return;
            }
            // A reader left open by an update that failed is closed first.
            if (sr != null)
                sr.Close();
            sr = File.OpenText(openFileDialog1.FileName);
            strReadData = sr.ReadLine();
            if (strReadData != null && strReadData != "")
            {
                try
                {
                    // The header's first 50 characters must be a fixed prefix followed by the
                    // device series in 8 hex digits. A line shorter than this throws and lands in
                    // the catch below.
                    if (strReadData.Substring(0, 50) ==  ":5b8044b046a285d6f43ac3046608634af8fe7c77d" + Convert.ToString(WinMain.DevSeries, 16).PadLeft(8, '0'))
                    {
                        // Characters 54 and 55 give, in hex, the length of the hardware field that
                        // starts at 56. For example "10" means 16 characters (56 to 71).
                        int iHardwareCipherLength = Convert.ToInt32(strReadData.Substring(54, 2), 16);                       
                        // The decrypted hardware field must equal the data of the reset reply held
                        // in framedynamic, minus its last two characters. A successful Reset must
                        // therefore come right before Update.
                        if (framedynamic.Data.Substring(0, framedynamic.Data.Length - 2) != EAndD.EnscryptAndDecrypt.Decrypt(strReadData.Substring(56, iHardwareCipherLength)))
                        {
                            if (WinMain.Language == 1)
                            {
                                MessageBox.Show("硬件版本不对，不能更新！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            else
                            {
                                MessageBox.Show("Hardware version does not match, can not be updated！", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            sr.Close();
                            return;
                        }
                        // Characters 50 to 53 give the number of data lines in hex, for example
                        // "0010" means 16 lines follow the header.
                        DataFrameTotal = Convert.ToUInt16(strReadData.Substring(50, 4), 16);//一共的编程包数                       
                    }
                    else
                    {
                        if (WinMain.Language == 1)
                        {
                            MessageBox.Show("更新文件不正确！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            MessageBox.Show("Update file is not correct！", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        sr.Close();
                        return;
                    }
                }
                catch
                {
                    if (WinMain.Language == 1)
                    {
                        MessageBox.Show("更新文件不正确！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        MessageBox.Show("Update file is not correct！", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    sr.Close();
                    return;
                }
            }
            else
            {
                if (WinMain.Language == 1)
                {
                    MessageBox.Show("更新文件不正确！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show("Update file is not correct！", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                sr.Close();
                return;
            }
            if (WinMain.Language == 1)
            {
                toolStripStatusLabel1.Text = "正在更新...";
            }
            else
            {
                toolStripStatusLabel1.Text = "Updating...";
            }
            progressBar1.Visible = true;
            // The bar counts acknowledged data frames: DoNextGJ sets Value to DataFrameCnt before
            // each next step.
            progressBar1.Maximum = DataFrameTotal;
            DataFrameCnt = 0;
            //第1条指令
            FirmwareUpdateProcessNum = 1;
            // Only Control and Data are changed. Address stays as framedynamic holds it after the
            // reset reply.
            framedynamic.Control = (byte)ProtocolBrinevia.FrameAnalysis.GJCmd.guojiFirmwareNum;//升级
            // The line count goes out as 4 hex digits, for example 16 becomes "0010".
            framedynamic.Data = Convert.ToString((int)DataFrameTotal, 16).PadLeft(4, '0');
            Copyframedynamic = framedynamic;
            DataSend();//发送数据
            ReadNum = 1;
            tm.Interval = 4000;
            tm.Start();
        }

        /// <summary>
        /// Maps the saved parity name to the enum. Any other text, including null, gives no parity.
        /// </summary>
        private Parity GetParity(string strParity)
        {
            switch (strParity)
            {
                case "None":    //无校验 
                    return Parity.None;
                case "Odd":     //奇校验 
                    return Parity.Odd;
                case "Even":    //偶校验
                    return Parity.Even;
                case "Mark":    //标记
                    return Parity.Mark;
                case "Space":   //空格
                    return Parity.Space;
                default:
                    return Parity.None; 
            }
        }

        /// <summary>
        /// Maps "1", "1.5" or "2" to stop bits. Any other text gives one stop bit.
        /// </summary>
        private StopBits GetStopBits(string strStopBits)
        {
            switch (strStopBits)
            {
                case "1":
                    return StopBits.One;
                case "1.5":
                    return StopBits.OnePointFive;
                case "2":
                    return StopBits.Two;
                default:
                    return StopBits.One;
            }
        }

        /// <summary>
        /// 升级过程程序数据处理
        /// </summary>
        private void DoNextGJ()
        {
            // DoNextGJ is called once per good reply while updating. State 1 is the count
            // acknowledged, 2 a data frame acknowledged, and 3 the end command acknowledged.
            progressBar1.Value = DataFrameCnt;
            switch (FirmwareUpdateProcessNum)
            {
                case 1:
                    //第2条指令
                     FirmwareUpdateProcessNum = 2;
                     framedynamic.Control = (byte)ProtocolBrinevia.FrameAnalysis.GJCmd.guojiFirmwareContent;//发数据
                     // ReadLine returns null past the file's end; then Trim throws, and that
                     // exception is not caught in this method.
                     strReadData = sr.ReadLine();
                     // The payload is the trimmed line without its first character and its last
                     // two, which hold the checksum. For example ":ABCD12" gives payload "ABCD"
                     // and checksum "12".
                     framedynamic.Data = strReadData.Trim().Substring(1, strReadData.Trim().Length - 3);//枚举文件数据，并发送                           
                     // Convert.ToString with base 16 gives lowercase digits, padded here to two.
                     // The file's checksum therefore has to be lowercase to match: 0x0A becomes
                     // "0a".
                     if (Convert.ToString(BasicMethod.BasicMethods.GetDetectCode(framedynamic.Data), 16).PadLeft(2, '0') != strReadData.Trim().Substring(strReadData.Trim().Length - 2, 2))
                     {
                         if (WinMain.Language == 1)
                         {
                             MessageBox.Show("固件校验码错误！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                         }
                         else
                         {
                             MessageBox.Show("Firmware checksum error！", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                         }
                         // After a checksum error the timer is not restarted, so the session stops
                         // in state 2 until Update is pressed again.
                         sr.Close();
                         return;
                     }
                     DataFrameCnt = 1;
                     Copyframedynamic = framedynamic;
                     DataSend();
                     ReadNum = 1;
                     tm.Interval = 2000;
                     tm.Start();
                break;
                case 2:
                     // Sends lines while fewer than the total have been acknowledged. With a total
                     // of 3, lines go out at counts 1, 2 and 3, then the fourth acknowledgement
                     // sends the end command.
                     if (DataFrameCnt < DataFrameTotal)
                     {
                         //第2条指令
                         framedynamic.Control = (byte)ProtocolBrinevia.FrameAnalysis.GJCmd.guojiFirmwareContent;//发数据
                         strReadData = sr.ReadLine();
                         framedynamic.Data = strReadData.Trim().Substring(1, strReadData.Trim().Length - 3);//枚举文件数据，并发送                           
                         if (Convert.ToString(BasicMethod.BasicMethods.GetDetectCode(framedynamic.Data), 16).PadLeft(2, '0') != strReadData.Trim().Substring(strReadData.Trim().Length - 2, 2))
                         {
                             if (WinMain.Language == 1)
                             {
                                 MessageBox.Show("固件校验码错误！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                             }
                             else
                             {
                                 MessageBox.Show("Firmware checksum error！", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                             }
                             sr.Close();
                             return;
                         }
                         DataFrameCnt++;
                         Copyframedynamic = framedynamic;
                         DataSend();
                         ReadNum = 1;
                         tm.Interval = 2000;
                         tm.Start();
                     }
                     else
                     {
                         //第3条指令
                         FirmwareUpdateProcessNum = 3;
                         framedynamic.Control = (byte)ProtocolBrinevia.FrameAnalysis.GJCmd.guojiFirmwareFinish;//数据结束
                         framedynamic.Data = "";
                         Copyframedynamic = framedynamic;
                         DataSend();
                         ReadNum = 1;
                         tm.Interval = 2000;
                         tm.Start();
                     }
                    break;
                case 3:
                    // The end command's reply leads here. The closing command is sent once,
                    // without saving it for resend or starting the timer, so no reply is awaited.
                    sr.Close();
                     //第4条指令
                    framedynamic.Control = (byte)ProtocolBrinevia.FrameAnalysis.GJCmd.guojiFirmwareAgain;//升级
                     framedynamic.Data = "";
                     DataSend();
                     // This blocks the window thread for 50 ms after the last write, before the
                     // success box is shown.
                     System.Threading.Thread.Sleep(50);
                     if (WinMain.Language == 1)
                     {
                         toolStripStatusLabel1.Text = "更新成功！";
                         MessageBox.Show("更新成功！", "恭喜", MessageBoxButtons.OK, MessageBoxIcon.Information);
                     }
                     else
                     {
                         toolStripStatusLabel1.Text = "Updated successfully！";
                         MessageBox.Show("Updated successfully！", "Yes", MessageBoxButtons.OK, MessageBoxIcon.Information);
                     }
                     btnUpdata.Enabled = false;
                     progressBar1.Visible = false;
                     // In serial mode the port is closed and dropped unless the programmer link is
                     // using it. In that case only this form's handler is removed, so the port is
                     // left to the programmer link.
                     if (WinMain.WorkMode != 2)
                     {
                         if (!WinMain.ProgramerConnected)
                         {
                             WinMain.serialPort1.Close();
                             WinMain.serialPort1 = null;
                         }
                         else
                         {
                             WinMain.serialPort1.DataReceived -= new SerialDataReceivedEventHandler(serialPort2_DataReceived);
                         }
                     }                    
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// SerialPort raises this on a worker thread. Fewer than 18 waiting bytes are left in place
        /// for a later event; otherwise everything waiting is read at once and handed to WndProc.
        /// </summary>
        private void serialPort2_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                int ReceiveNum = WinMain.serialPort1.BytesToRead;
                if (ReceiveNum >= 18)
                {
                    // Filled before it is handed on: WndProc takes any buffer it finds (see there).
                    byte[] buf = new byte[ReceiveNum];
                    WinMain.serialPort1.Read(buf, 0, ReceiveNum);//读取数据                     
                    byteReceiveBuf = buf;
                    PostMessage(GJHandle, WM_Program, 0, 0);//添加消息处理程序数据
                }
            }
            catch
            {
                
            }
        }

        #region TCP事件处理程序
        
        /// <summary>
        /// 连接到远程服务器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void TcpClientOfConnect_ConnectedServer(object sender, TcpCSFramework.NetEventArgs e)
        { 
            // Registers with the relay: a fixed command, the device ID padded to 12 digits with
            // leading zeros, and this end's local address padded to 22 characters with ':'.
            WinMain.TcpClientOfConnect.Send("68999999999999680222" + WinMain.strDeviceID.PadLeft(12, '0') + e.Client.ClientSocket.LocalEndPoint.ToString().PadRight(22, ':'));                                                 
        }
        /// <summary>
        /// 连接超时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void TcpClientOfConnect_ConnectTimeover(object sender, TcpCSFramework.NetEventArgs e)
        {
            // This message is shown only in Chinese, whatever the language setting.
            MessageBox.Show("连接不上远程设备！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        
        /// <summary>
        /// 接收远程设备数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void TcpClientOfConnect_ReceivedDatagram(object sender, TcpCSFramework.NetEventArgs e)
        {
            try
            {
                // Any datagram stops the timeout, including the relay's registration answer.
                tm.Stop();
                strReceive = e.Client.Datagram;
                // The first 20 characters identify the relay's answer to the registration. A
                // shorter datagram throws, and the catch ends the session.
                string strConnectDeviceControlCode = strReceive.Substring(0, 20);
                if (strConnectDeviceControlCode == "68999999999999688222")
                {
                    // Characters 20 and 21 are the answer's status. "00" means the device is
                    // online, and the reset is then sent through the relay.
                    if (strReceive.Substring(20, 2) == "00")
                    {
                        framedynamic.Address = "999999999999";
                        framedynamic.Control = (byte)ProtocolBrinevia.FrameAnalysis.GJCmd.guojiReset;
                        framedynamic.Data = Convert.ToString(WinMain.DevSeries, 16).PadLeft(8, '0');
                        Copyframedynamic = framedynamic;
                        DataSend();//发送数据
                        ReadNum = 1;
                        tm.Interval = 2000;
                        tm.Start();
                    }
                    else
                    {
                        MessageBox.Show("远程客户端未上线！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        PostMessage(GJHandle, WM_TcpClose, 0, 0);
                    }                   
                }
                else if (strReceive.Substring(0, 2) == "68" && strReceive.Substring(14, 2) == "68")
                {
                    // The text is turned back into bytes and posted like a serial reply, so
                    // WndProc handles both links the same way.
                    byteReceiveBuf = BasicMethod.BasicMethods.StringToBytearr(strReceive);
                    PostMessage(GJHandle, WM_Program, 0, 0);
                }                
            }
            catch
            {
                MessageBox.Show("传送出错！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                PostMessage(GJHandle, WM_TcpClose, 0, 0);
            }
        }
        /// <summary>
        /// 断开连接
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void TcpClientOfConnect_DisConnectedServer(object sender, TcpCSFramework.NetEventArgs e)
        {
            // A server disconnect is passed to WndProc, which stops the timer and switches Update
            // off.
            PostMessage(GJHandle, WM_TcpClose, 0, 0);
        }
        #endregion

        private void UpdateGJ_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Cleanup is best effort. The serial port is null in remote mode, the relay
                // connection in local mode, and the reader before any update: each is passed over
                // then, so the others are still closed. A reply already posted is dropped (see
                // WndProc), as the reader it would go on with is closed.
                tm.Close();
                // The serial port is closed but left in WinMain, while the relay client is closed
                // and cleared.
                if (WinMain.serialPort1 != null)
                    WinMain.serialPort1.Close();
                if (WinMain.TcpClientOfConnect != null)
                {
                    WinMain.TcpClientOfConnect.Close();
                    WinMain.TcpClientOfConnect = null;
                }
                byteReceiveBuf = null;
                if (sr != null)
                    sr.Close();
            }
            catch
            {
            }
        }
    }
}
