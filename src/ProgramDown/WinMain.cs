/*
 * Main window of a programmer tool: it picks the UI language from Config.xml, sets default serial
 * settings, and reacts to window messages posted to its own handle. When a reply arrives, WndProc
 * parses the receive buffer. Before the handshake it either marks the programmer as connected or
 * moves on to the next COM port; after the handshake it calls DoNext. A corrupt reply makes it
 * resend the saved frame once and restart the reply timer. The port, the remote client, the
 * language and the mode are static, so every part of the program sees the same values, and the
 * buffer must be filled before WM_COMM is posted.
 */
using System.Xml;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;
using ProgramDown.ClassBase;
using TcpCSFramework;
using System.Timers;
using System.Resources;
using System.Globalization;

namespace ProgramDown
{
    public partial class WinMain : Form
    {
        #region 变量定义
        /// <summary>
        /// 0 selects English and 1 selects Chinese; WndProc reads this to choose its message text.
        /// </summary>
        public static int Language;                                         //计算机语言
        public static int WorkMode;                                         //工作模式
        public static ExSerialPort serialPort1;
        //************通讯端口属性变量字符串***********************
        public static string StrComName;                                      //端口名
        public static string StrBaudRate;                                     //波特率
        public static string StrDataBit;                                      //数据位
        public static string StrStopBit;                                      //停止位
        public static string StrParityBit;                                    //校验位
        /// <summary>
        /// Closed by WndProc when WM_COM_CP is posted.
        /// </summary>
        public static TcpCli TcpClientOfConnect;                             //客户端类生成实例
        private string strReceive;                                          //接收数据
        private System.IntPtr MainHandle;                                   //主窗体句柄
        private int[] RandArray;                                            //随机数存储变量
        //********************已发送帧相关变量***************************
        private ProtocolBrinevia.FrameAnalysis.FrameDynamic framedynamic;     //发送帧结构组帧
        /// <summary>
        /// Holds the frame that was last sent, so a corrupt reply can restore it into framedynamic
        /// and resend it.
        /// </summary>
        private ProtocolBrinevia.FrameAnalysis.FrameDynamic Copyframedynamic; //发送帧拷贝副本
        /// <summary>
        /// Increases when a reply before the handshake is not REPLY_CONNECT, just before FindProCom
        /// is called again.
        /// </summary>
        private int FindComNum;                                             //寻找编程器串口次数
        string[] arrstrComNum;                                              //存放串口集合
        private int NeedReceiveLength = 0;                                  //接收数据长度
        //********************接收段相关变量***************************
        byte[] byteReceiveBuf;                                              //接收数据存储buf
        private int ProgramControl = 0;
        UserEnCy.UserEncrypt ue;
        private string strBRINEVIANum = "";
        private System.IO.StreamReader sr;                                  //读取文件所用的流
        private string strReadData;                                         //从文件中读取到的数据
        private string stroldpsw;
        private ushort DataCs;
        private ushort DataFrameTotal;
        private long Checksum;
        private int DataFrameCnt;                                           //传输数据帧计数
        private string strLeftNum = "";                                     //停止处理时计算剩余帧数量
        private bool blShaoMiaoQian = false;                                //扫描枪输入后自动编程
        public static BaseAccessDB.AccessDB AccessHelper;                   //数据库访问
        public static string[] strArrayFlashInf;                            //芯片FLASH信息(类型,起始地址,长度)
        private int FlashSectionNum;                                        //FLASH区段数
        private uint[,] FlashSection;                                       //FLASH区段(类型,起始地址,长度)
        private System.Collections.Generic.List<uint[]> MCUBlockList;       //芯片块地址列表
        private System.Collections.Generic.List<uint[]> WriteBlockList;     //写块地址列表
        #endregion

        /// <summary>
        /// Its hWnd argument takes a window handle such as MainHandle, with a message number and
        /// two integer parameters.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("User32.dll")]
        private static extern int PostMessage(System.IntPtr hWnd, int Msg, int wParam, int lParam);

        private string ProjectName = "";
        /// <summary>
        /// Starts at 1, and WndProc raises it on each resend of a corrupt reply.
        /// </summary>
        private int ReadNum = 1;
        private string strAddress = "";
        /// <summary>
        /// With ReadNum starting at 1, a corrupt reply gives one resend (ReadNum goes to 2). The
        /// next corrupt reply fails the 2 &lt; 2 test and shows the communication error.
        /// </summary>
        private readonly int MaxReadAgain = 2;
        private string JMFilePath = "";

        /// <summary>
        /// Its Elapsed event goes to tm_usb_Tick. It starts disabled with a 2000 ms interval.
        /// </summary>
        System.Timers.Timer tm_usb = new System.Timers.Timer();

        /// <summary>
        /// Both tables hold eleven entries, so any index from 0 to 10 is valid in each. For
        /// example, index 0 gives 0x31 here and 112 in the next table.
        /// </summary>
        private readonly int[] SendCommandTable = new int[] { 0x31, 0x32, 0x33, 0x34, 0x35, 0x36, 0x3A, 0x41, 0x42, 0x43, 0x44 };
        private readonly int[] CodeLoadReplyFrameLength = new int[] { 112, 15, 15, 18, 16, 16, 16, 22, 39, 18, 18 };

        private string strTempLeftNumber = "";
        private ResourceManager resManager = new ResourceManager(typeof(WinMain));
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="mode">工作模式</param>
        public WinMain(int mode)
        {
            // The node's first child text chooses the language. Only the exact, case-sensitive
            // value "english" selects English, and any other text selects Chinese.
            XmlNode Language_node = XMLHelper.GetXmlNodeByXpath(Application.StartupPath + @"\Config.xml", "//config//language");
            if (Language_node.FirstChild.Value == "english")
            {
                Language = 0;
                // The UI culture is set before ApplyResource, so the resource lookup uses that
                // culture's strings.
                Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo("en-US");
                ApplyResource();
            }
            else
            {
                Language = 1;
                Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo("zh-CN");
                ApplyResource();
            }
            WorkMode = mode;
            // In every mode except 2, the shared port settings get these defaults. In mode 2 they
            // keep whatever values they already hold.
            if (mode != 2)
            {
                StrComName = "COM3";
                StrDataBit = "8";
                StrBaudRate = "500000";
                StrStopBit = "1";
                StrParityBit = "Even";
            }

            tm_usb.Interval = 2000;
            tm_usb.Enabled = false;
            // Elapsed is raised on the window's thread, which handles the replies too.
            tm_usb.SynchronizingObject = this;
            tm_usb.Elapsed += new ElapsedEventHandler(tm_usb_Tick);

            // Builds the controls; the handle and frame objects below are created after it.
            InitializeComponent();
            // The handle is read after InitializeComponent, and PostMessage calls for WM_COMM and
            // WM_COM_CP are sent to it.
            MainHandle = this.Handle;
            framedynamic = new ProtocolBrinevia.FrameAnalysis.FrameDynamic();
            Copyframedynamic = new ProtocolBrinevia.FrameAnalysis.FrameDynamic();
            ue = new UserEnCy.UserEncrypt();
            RandArray = new int[13];
            // The relay connection's events are raised on other threads, and this setting lets
            // their handlers touch controls.
            Control.CheckForIllegalCrossThreadCalls = false;     //设定可以线程之间操作控件
            DeleteFile(Application.StartupPath + @"\temp");     //删除temp文件夹及其下所有文件
            iniSetting();
        }


        private void iniSetting()
        {
        }

        /// <summary>
        /// Applies localized resources under the current UI culture to each direct child control,
        /// by the control's name, and then to the form itself under the "$this" key.
        /// </summary>
        private void ApplyResource()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(WinMain));

            foreach (Control item in this.Controls)
            {
                resources.ApplyResources(item, item.Name);
            }
            this.ResumeLayout(false);
            this.PerformLayout();

            resources.ApplyResources(this, "$this");
        }

        /// <summary>
        /// 发生错误产生的消息循环
        /// </summary>
        /// <param name="m">通讯过来的消息</param>
        protected override void WndProc(ref Message m)
        {
            // Mono sends its mouse-enter message with the same number, with no data waiting. The
            // buffer is set only once it is filled, so that message may handle a reply early.
            if (m.Msg == (int)Win32.UsrDefined.WM_COMM && byteReceiveBuf != null)           //PostMessage方式通知有数据来了
            {
                // Zero means a complete, valid frame; any other result counts as corrupt and goes
                // to the resend path.
                // The timer is stopped here, on the thread that starts it after each send, so a
                // reply that arrives before that start cannot leave it running into a resend.
                tm_usb.Stop();
                // UnPacket takes both the buffer and the frame by reference. The frame's Control
                // field is read afterwards, so the parse writes into framedynamic.
                int iRst = ProtocolBrinevia.FrameAnalysis.UnPacket(ref byteReceiveBuf, ref framedynamic);
                // Clearing the buffer right after parsing means a later WM_COMM without new data
                // skips this branch, because of the null check above.
                byteReceiveBuf = null;
                if (iRst == ProtocolBrinevia.FrameAnalysis.RIGHT)
                {
                    // ProgramerConnected separates the port search before the handshake from the
                    // command flow after it.
                    if (!ProgramerConnected)         // 未建立握手信号
                    {
                        // Before the handshake, only a REPLY_CONNECT control byte marks the programmer;
                        // any other reply moves the search on to the next COM port.
                        if (framedynamic.Control == (int)ProtocolBrinevia.RA1000A_ReceiveCommand.REPLY_CONNECT)
                        {
                            ProgramerConnected = true;
                            // The flag is set first, so the next valid reply goes to DoNext
                            // instead of the port search.
                            ProgramerConnectedSuccess();
                        }
                        else
                        {
                            FindComNum++;
                            // Tries the next port in the search, with FindComNum raised just
                            // above.
                            FindProCom();
                        }
                    }
                    else         //已建立握手信号
                    {
                        // Each valid reply after the handshake moves the current operation on to
                        // its next step.
                        DoNext();
                    }
                }
                else
                {
                    if (ReadNum < MaxReadAgain)
                    {
                        // 至多重读MaxReadAgain次
                        framedynamic = Copyframedynamic;
                        ReadNum++;
                        DataSend();
                        // The shorter interval stays set after this, and the timer fires again if
                        // no reply comes within 500 ms.
                        tm_usb.Interval = 500;
                        tm_usb.Start();  // 每隔500ms读取一次
                    }
                    else
                    {
                        // Once the resends are used up, only a message is shown and the timer
                        // stays stopped.
                        if (Language == 1)
                            SetrichtextBoxColor("通讯错误！", Color.Red);
                        else
                            SetrichtextBoxColor("communication error！", Color.Red);
                    }

                }
            }
            else if (m.Msg == (int)Win32.UsrDefined.WM_COM_CP)           //远程连接断开
            {
                // When the remote link drops, the client is closed, the handshake flag is cleared
                // and the command buttons are disabled. A new handshake is then needed before any
                // of them can be used.
                button1.Text = "连接设备";
                TcpClientOfConnect.Close();
                SetrichtextBoxColor("远程连接断开！", Color.Red);
                ProgramerConnected = false;
                button2.Enabled = false;
                btnReadCs.Enabled = false;
                BlankCheckBt.Enabled = false;
                btnVerify.Enabled = false;
                btnOnlineProgram.Enabled = false;
                IDToolStripMenuItem.Enabled = false;
                btnClearMCU.Enabled = false;
                TcpClientOfConnect.Close();
                // The progress bar is reset so the interrupted operation's progress does not stay
                // on screen.
                progressBar1.Value = 0;
            }
            else if (m.Msg == 0x0219)           //设备拔插消息
            {
                int wParam = m.WParam.ToInt32();
                switch (wParam)
                {
                    case 0x8004:           //设备已移除
                        if (serialPort1 != null)
                        {
                            // It acts only if the port is already closed and a handshake had been
                            // made; otherwise the removal is ignored.
                            if (!serialPort1.IsOpen && ProgramerConnected)
                            {
                                serialPort1.Dispose();
                                // The disposed port is set to null, so the null check above skips
                                // any later removal message.
                                serialPort1 = null;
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
                                // The status label turns red to show the lost connection, along
                                // with the message.
                                toolStripStatusLabel1.ForeColor = Color.Red;
                                // Like a remote disconnect, this clears the handshake flag and
                                // disables the command buttons and the ID menu item.
                                ProgramerConnected = false;
                                button2.Enabled = false;
                                btnReadCs.Enabled = false;
                                BlankCheckBt.Enabled = false;
                                btnOnlineProgram.Enabled = false;
                                IDToolStripMenuItem.Enabled = false;
                                btnClearMCU.Enabled = false;
                                btnVerify.Enabled = false;
                                progressBar1.Value = 0;
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            // Every message, whether handled above or not, also goes through the base window
            // procedure.
            base.WndProc(ref m);
        }
    }
}
