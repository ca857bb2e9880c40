/*
 * Connects the PC to a programmer over a serial port and can relay frames between that device and
 * a TCP server. A connect click tries the configured port first and then each system port in turn.
 * Each try sends a handshake frame whose random keys are kept in RandArray so the reply can be
 * decoded, and a 500 ms timer moves on to the next port when no reply arrives. Serial bytes are
 * read on the port's event thread, stored in byteReceiveBuf and handed to WndProc by a posted
 * WM_COMM message, so parsing and connection state changes happen on the window thread. Once
 * connected, starting the relay registers the device with the server; frames from the server are
 * written to the port, and device replies other than connect or disconnect replies are sent back
 * to the server.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.IO.Ports;
using ProtocolBrinevia;
using ProgramDown.ClassBase;
using BasicMethod;
using System.Xml;
using System.Timers;
using System.Security.Cryptography;
using BaseAccessDB;
using System.Data.OleDb;
using System.IO;
using System.Diagnostics;
using System.Net;
using System.Resources;
using System.Runtime.InteropServices;
using System.Globalization;
using TcpCSFramework;
namespace ProgramDown.Dialog
{
    public partial class RemoteFileLocalBurn : Form
    {
        #region 变量定义
        /// <summary>
        /// Used for the first wait after a frame is sent and whenever a wait is re-armed. If no
        /// byte is waiting when the timer fires, tm_Tick treats the request as unanswered.
        /// </summary>
        private const int tmInterval = 500;                                  //定时器触发周期，单位毫秒
        /// <summary>
        /// 0 selects the English texts and 1 the Chinese ones. It is set once in the constructor
        /// from Config.xml and read by nearly every message branch.
        /// </summary>
        public static int Language;                                         //计算机语言 
        private static int OledbProvider;                                   //OLEDB Driver
        /// <summary>
        /// Adds only a Dispose override. The form keeps its port in the static serialPort1 and
        /// disposes it on disconnect, removal or failure.
        /// </summary>
        public class ExSerialPort : SerialPort//封装 继承自原来的SerialPort类.解决关闭时的报错
        {
            public ExSerialPort()
            {
            }
            protected override void Dispose(bool disposing)
            {
                // Reads SerialPort's non-public stream field through reflection, so that stream
                // can be disposed on its own before the base class runs its own disposal.
                System.IO.Stream _internalSerialStream = (System.IO.Stream)typeof(System.IO.Ports.SerialPort).GetField("internalSerialStream", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(this);
                {//Close the stream before continuing. Basically because we want .Dispose() to throw an 
                 // exception but don't want to lose the internalSerialStream.
                    if (_internalSerialStream != null)
                    {
                        // Any exception from disposing the stream is swallowed, so base.Dispose
                        // below still runs and the port object is released.
                        try
                        {
                            _internalSerialStream.Dispose();
                        }
                        catch
                        {

                        }
                    }
                }
                base.Dispose(disposing);
            }
        };
        /// <summary>
        /// Static and replaced on every connect click. It is set to null after a disconnect reply,
        /// a device removal or a failure, and several handlers test it for null before reading from
        /// it.
        /// </summary>
        public static ExSerialPort serialPort1;
        //************通讯端口属性变量字符串***********************
        public static string StrComName;                                      //端口名
        /// <summary>
        /// Port settings are kept as strings and turned into SerialPort values in button1_Click.
        /// StrComName is overwritten with each port that FindProCom tries, so the next connect
        /// starts from the last port tried.
        /// </summary>
        public static string StrBaudRate;                                     //波特率
        public static string StrDataBit;                                      //数据位
        public static string StrStopBit;                                      //停止位
        public static string StrParityBit;                                    //校验位
        public static string strServerIP;                                     //服务器IP
        public static string strIP;
        public static string strServerPort;                                   //服务器端口
        /// <summary>
        /// Raises connect, timeout, receive and disconnect events, wired in the constructor.
        /// Connect in button2_Click only starts the attempt, and the outcome comes back through
        /// those events.
        /// </summary>
        private TcpCli TcpClientOfConnect;							    //客户端类生成实例
        /// <summary>
        /// Holds the last datagram text from the server. Its first 20 characters decide whether it
        /// is a relay reply or a frame for the device.
        /// </summary>
        private string strReceive;										    //接收数据
        /// <summary>
        /// Target of PostMessage from the serial and TCP event handlers; set from this.Handle in
        /// the constructor.
        /// </summary>
        public static IntPtr MainHandle;                                    //主窗体句柄
        /// <summary>
        /// Indexes 0 to 9 hold the random numbers of the last handshake, 10 their XOR, 11 their
        /// sum, and 12 the high password word. DecodeData needs 10 and 11 from the same handshake
        /// the reply answers.
        /// </summary>
        private int[] RandArray;                                            //随机数存储变量
        /// <summary>
        /// Static. It becomes true when WndProc accepts a connect reply and false again on a
        /// refusing status, a disconnect, a removal or a failure. While it is false, WndProc and
        /// tm_Tick treat any reply or silence as part of the port search.
        /// </summary>
        public static bool ProgramerConnected = false;                      //连接状态
        //********************已发送帧相关变量***************************
        private ProtocolBrinevia.FrameAnalysis.FrameDynamic framedynamic;     //发送帧结构组帧
        /// <summary>
        /// framedynamic holds the request being built and, after UnPacket, the parsed reply, and
        /// its Control tells serialPort1_DataReceived how many bytes to wait for. This copy is
        /// saved before each Packet call, so a resend starts again from the request as built.
        /// </summary>
        private ProtocolBrinevia.FrameAnalysis.FrameDynamic Copyframedynamic; //发送帧拷贝副本                      
        /// <summary>
        /// 1-based index into arrstrComNum of the port tried last; 0 means the configured
        /// StrComName is being tried. Callers increment it before each FindProCom call, and it
        /// returns to 0 on success or when the list is exhausted.
        /// </summary>
        private int FindComNum;                                             //寻找编程器串口次数
         /// <summary>
         /// Filled by SerialPort.GetPortNames on each connect click; FindProCom walks it in order.
         /// </summary>
         string[] arrstrComNum;                                            //存放串口集合                                         
        /// <summary>
        /// Counts sends of the current request. It is reset to 1 when a new request goes out and
        /// compared with MaxReadAgain before the saved copy is resent.
        /// </summary>
        int ReadNum = 1;                                                    //通讯次数
        /// <summary>
        /// Parallel to CodeLoadReplyFrameLength: the same index gives a command code and the byte
        /// count of its reply. For example, 0x31 at index 0 pairs with 72+40 = 112, and 0x42 at
        /// index 8 pairs with 39.
        /// </summary>
        private readonly int[] SendCommandTable = new int[15] { 0x31, 0x32, 0x33, 0x34, 0x35, 
              0x36, 0x3A, 0x41, 0x42, 0x43, 0x44, 0x51, 0x52, 0x53, 0x54 };       //发送命令表      
        private readonly int[] CodeLoadReplyFrameLength = new int[15] 
        {   72+40,15,15,18,16,16,16,22,39,18,18,18,18,18,18};        //返回命令对应返回帧长度表
        private readonly int MaxReadAgain = 1;                              //通讯不成功重读次数
        /// <summary>
        /// Device address from the accepted connect reply. It is used as the disconnect frame's
        /// address and sent to the server when the relay starts, and it stays empty until a device
        /// has answered.
        /// </summary>
        private string strAddress = "";                                     //通讯地址  
        /// <summary>
        /// Threshold recomputed on every DataReceived event from the Control of the frame last sent
        /// or relayed.
        /// </summary>
        private static int NeedReceiveLength = 0;                           //接收数据长度
        //********************接收段相关变量***************************
        private string JMFilePath = "";                                     //密文存储存储路径
        /// <summary>
        /// Handed from the serial event thread to WndProc. It is set only after a full read and
        /// cleared after each parse.
        /// </summary>
        byte[] byteReceiveBuf;                                              //接收数据存储buf 
        /// <summary>
        /// Its Elapsed handler is tm_Tick. It is started after each frame sent to the device and
        /// stopped in WndProc when a reply is parsed.
        /// </summary>
        private System.Timers.Timer tm = new System.Timers.Timer();	        //下次通讯时间定时器
        public int ProgramControl=0;
        UserEnCy.UserEncrypt ue;
        private string strBRINEVIANum="";
        private System.IO.StreamReader sr;                                  //读取文件所用的流
        private string strReadData;                                         //从文件中读取到的数据
        private string stroldpsw;
        private ushort DataCs;
        private ushort DataFrameTotal;
        private long Checksum;
        private int DataFrameCnt;                                           //传输数据帧计数
        private string strLeftNum = "";                                     //停止处理时计算剩余帧数量
        private string strTempLeftNumber = "";                              //当前尚余帧数量
        public static AccessDB AccessHelper;                                //数据库访问
        /// <summary>
        /// Looks up strings for the current UI culture, so tm_Tick and the failure paths pick their
        /// language from the culture set in the constructor rather than from Language.
        /// </summary>
        private System.Resources.ResourceManager resManager = new System.Resources.ResourceManager(typeof(RemoteFileLocalBurn)); //资源管理
        private static readonly Type[] numericalTypes = new Type[] { typeof(decimal), typeof(decimal?), typeof(float), typeof(float?), 
              typeof(double), typeof(double?), typeof(short), typeof(short?), typeof(int), typeof(int?), typeof(long), typeof(long?), 
              typeof(ushort), typeof(ushort?), typeof(uint), typeof(uint?), typeof(ulong), typeof(ulong?), typeof(byte), typeof(byte?), 
              typeof(sbyte), typeof(sbyte?) };                              //数值类型表
        public static string strMCUName = "";
        public static string StrMcuFeatureCode = "";
        private static int CodeFlashSum = 0;
        private static int DataFlashSum = 0;
        public static string strWriteID = "";
        #endregion
        #region//********************初始化*******************************
        /// <summary>
        /// Reads the language before InitializeComponent. For English, the UI culture is then
        /// already en-US when the designer code applies its resources; any other configured value
        /// keeps the Chinese texts and sets Language to 1.
        /// </summary>
        public RemoteFileLocalBurn()
        {
            // Config.xml next to the executable must contain //config//language with a text child.
            // Its value is compared case-sensitively with english.
            XmlNode _xmlNode = XMLHelper.GetXmlNodeByXpath(Application.StartupPath + "\\Config.xml", "//config//language");
            if (_xmlNode.FirstChild.Value == "english")
            {
                Language = 0;
                Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo("en-US");
                ApplyResource();
            }
            else
            {
                Language = 1;
            }
            InitializeComponent();
            // The timer starts disabled and each send starts it. With SynchronizingObject set,
            // tm_Tick runs on the window thread alongside WndProc and can touch controls and
            // serialPort1.
            tm.Interval = tmInterval;                                                       //定时器赋值500ms
            tm.Enabled = false;
            tm.Elapsed += new ElapsedEventHandler(tm_Tick);
            tm.SynchronizingObject = this;                                                  //定时器在窗体线程上执行

            // One TCP client lives as long as the form. button2 connects and closes it repeatedly,
            // and its five events drive the relay state shown on button2.
            TcpClientOfConnect = new TcpCli();
            TcpClientOfConnect.ConnectedServer += new NetEvent(TcpClientOfConnect_ConnectedServer);
            TcpClientOfConnect.ConnectedTimeOut += new NetEvent(TcpClientOfConnect_ConnectTimeover);
            TcpClientOfConnect.CommunicateTimeOut += new NetEvent(TcpClientOfConnect_CommunicateTimeOut);
            TcpClientOfConnect.ReceivedDatagram += new NetEvent(TcpClientOfConnect_ReceivedDatagram);
            TcpClientOfConnect.DisConnectedServer += new NetEvent(TcpClientOfConnect_DisConnectedServer);





            // Defaults for the first connection attempt. 500000 baud, 8 data bits, one stop bit
            // and even parity are applied in button1_Click and kept by the port object through the
            // search, which changes only PortName.
            StrComName = "COM3";
            StrDataBit = "8";
            StrBaudRate = "500000";
            StrStopBit = "1";
            StrParityBit = "Even";

            // Reading Handle creates the window handle now, so posted WM_COMM and WM_COM_CP
            // messages have a target even before the form is shown.
            MainHandle = this.Handle;

            // Both frames exist before any handler runs, so DataReceived can read
            // framedynamic.Control at any time.
            framedynamic = new FrameAnalysis.FrameDynamic();
            Copyframedynamic = new FrameAnalysis.FrameDynamic();
            ue = new UserEnCy.UserEncrypt();

            // Thirteen slots: ten random values, their XOR, their sum and the high password word,
            // all filled by GetPasswordInf.
            RandArray = new int[13];
            // Timer ticks run on the window thread (SynchronizingObject above), and TcpCli raises
            // its events there too; serial events only read the port and post WM_COMM. This switch
            // turns off the cross-thread check for anything else that reaches the controls.
            Control.CheckForIllegalCrossThreadCalls = false;                       //程序允许跨线程访问控件
        }
        #endregion

        /// <summary>
        /// PostMessage only queues the message and returns, so the serial and TCP threads never
        /// wait for the window thread.
        /// </summary>
        [DllImport("User32.dll", EntryPoint = "PostMessage")]
        private static extern int PostMessage(
            IntPtr hWnd,      // handle to destination window 
            int Msg,     // message 
            int wParam,  // first message parameter 
            int lParam   // second message parameter 
        );
        #region//***************接收处理******************************
        /// <summary>
        /// Handles three messages: WM_COMM with a buffered reply, WM_COM_CP from the TCP timeout
        /// handler, and device removal. Everything else, plus the last two after handling, goes on
        /// to base.WndProc.
        /// </summary>
        protected override void WndProc(ref   Message m)                //截获消息并处理
        {
            // Posted by serialPort1_DataReceived once a full reply is buffered. Parsing here runs
            // the frame handling on the UI thread, in the order the messages were posted.
            // Mono sends its mouse-enter message with the same number, with no data waiting. The
            // buffer is set only once it is filled, so that message may handle a reply early.
            if (m.Msg == (int)Win32.UsrDefined.WM_COMM && byteReceiveBuf != null)
            {                            //串口数据接收到事件           
                int retparam;
                // The timer is stopped on the thread that starts it (see WinMain.WndProc).
                tm.Stop();
                // UnPacket parses byteReceiveBuf into framedynamic, replacing the request fields
                // with the reply; FrameAnalysis.RIGHT means a valid frame was found.
                retparam = FrameAnalysis.UnPacket(ref byteReceiveBuf, ref framedynamic);   //通信帧分析接收的数据
                if (retparam == FrameAnalysis.RIGHT)
                {
                    // Before a connection, the only reply that counts is REPLY_CONNECT. Any other
                    // valid frame moves the search to the next port in arrstrComNum.
                    if (!ProgramerConnected)                                              //判断是否连接上编程器
                    {
                        if (framedynamic.Control == (int)RA1000A_ReceiveCommand.REPLY_CONNECT)     //如果连接上编程器
                        {
                            ProgramerConnected = true;
                            BasicMethod.BasicMethods.BytearrToString(byteReceiveBuf);
                            // Decodes the reply and checks its status, which can still set
                            // ProgramerConnected back to false.
                            ProgramerConnectedSuccess();
                        }
                        else                                                              //继续查找编程器
                        {
                            FindComNum++;
                            FindProCom();
                        }
                    }
                    else if (framedynamic.Control == (int)RA1000A_ReceiveCommand.REPLY_DISCONNECT)
                    {
                        // The first two characters of the reply data are its status. 00 means the
                        // device released the link, so the port is closed and dropped and the next
                        // click on button1 starts a fresh search. Any other value is shown as the
                        // programmer being busy and leaves the link up.
                        if (framedynamic.Data.Substring(0, 2) == "00")
                        {
                            if (RemoteFileLocalBurn.Language == 1)
                            {
                                SetrichtextBoxColor("与设备断开连接！", Color.Red);
                                button1.Text = "连接设备";
                            }
                            else
                            {
                                SetrichtextBoxColor("Device is disconnected！", Color.Red);
                                button1.Text = "Connect";
                            }
                            RemoteFileLocalBurn.ProgramerConnected = false;
                            this.button2.Enabled = false;
                            RemoteFileLocalBurn.serialPort1.Close();
                            RemoteFileLocalBurn.serialPort1 = null;
                            this.progressBar1.Value = 0;
                        }
                        else
                        {
                            if (RemoteFileLocalBurn.Language == 1)
                            {
                                SetrichtextBoxColor("编程器忙，无法断开连接！", Color.Red);
                            }
                            else
                            {
                                SetrichtextBoxColor("Programmer is busy，unable to disconnect！", Color.Red);
                            }
                        }
                        // Whatever the status, an open relay is closed. The frame is repacked and
                        // sent to the server first only when the parsed Control equals the
                        // disconnect send command, and a 10 ms pause comes before Close.
                        if (TcpClientOfConnect.IsConnected)
                        {
                            if (framedynamic.Control == (int)RA1000A_SendCommand.DISCONNETCT_COM)//发送释放联机命令。
                            {
                                byte[] buf = FrameAnalysis.Packet(ref framedynamic);
                                TcpClientOfConnect.Send(BasicMethod.BasicMethods.BytearrToString(buf));
                                Thread.Sleep(10);
                            }
                            TcpClientOfConnect.Close();
                            SetrichtextBoxColor("远程中转已释放！", Color.Red);
                            button2.Text = "启动远程中转";

                        }
                    }
                    else
                    {
                        int retposition;
                        // Other valid replies while connected go to the server. The bytes from the
                        // frame head to the end of the buffer are sent as text, dropping anything
                        // read before the head; with no head found, nothing is sent.
                        retposition = FrameAnalysis.GetFrameHeadPosition(ref byteReceiveBuf);
                        if (retposition != -1)//获取帧头位置。
                        {
                            byte[] frame = new byte[byteReceiveBuf.Length - retposition];
                            for (int i = 0; i < (byteReceiveBuf.Length - retposition); i++)
                            {
                                frame[i] = byteReceiveBuf[i + retposition];//出去帧头外所有字符。
                            }
                            TcpClientOfConnect.Send(BasicMethod.BasicMethods.BytearrToString(frame));
                        }
                    }

                }
                else if (!ProgramerConnected)                                       //查找中收到无法解析的数据：继续查找编程器
                {
                    FindComNum++;
                    FindProCom();
                }
                else//接收出错
                {

                    // Connected but unparsable: the saved request is repacked and resent while
                    // ReadNum is below MaxReadAgain. Otherwise the error is only logged and the
                    // link stays up.
                    if (ReadNum < MaxReadAgain)        //重新获取数据
                    {
                        framedynamic = Copyframedynamic;
                        ReadNum++;
                        byte[] buf = FrameAnalysis.Packet(ref framedynamic);//将通讯协议帧转化为Byte数组。
                        serialPort1.Write(buf, 0, buf.Length);

                        tm.Interval = tmInterval;                          //启动定时器，准备接收命令
                        tm.Start();
                    }
                    else
                    {
                        if (RemoteFileLocalBurn.Language == 1)
                        {
                            SetrichtextBoxColor("通讯错误！", Color.Red);
                        }
                        else
                        {
                            SetrichtextBoxColor("communication error！", Color.Red);
                        }

                    }

                }
                // Clearing the buffer makes a later WM_COMM that brings no new data fall through
                // to base.WndProc.
                byteReceiveBuf = null;
                // Returning here keeps this private message from reaching base.WndProc.
                return;
            }
            else if (m.Msg == (int)Win32.UsrDefined.WM_COM_CP)
            {
                // Posted by TcpClientOfConnect_CommunicateTimeOut, so the socket is closed on the
                // window thread; the message still goes on to base.WndProc.
                TcpClientOfConnect.Close();//；当远程中转过程中下抵板拔出时远程中转会出现收到错误代码的现象----远程中转会直接关闭。

            }
            else if (m.Msg == 0x219)
            {
                if (m.WParam.ToInt32() == 0x8004)//拔出
                {
                    // Acts only when a port object exists, the removal has already left it closed,
                    // and a connection was made. Removing some other device while the programmer's
                    // port is still open leaves the link alone.
                    if (serialPort1 != null && !serialPort1.IsOpen && ProgramerConnected)
                    {
                        serialPort1.Dispose();
                        serialPort1 = null;
                        if (Language == 1)
                        {
                            SetrichtextBoxColor("设备已经断开！", Color.Red);
                        }
                        else
                        {
                            SetrichtextBoxColor("Device has been disconnected！", Color.Red);
                        }

                        if (Language == 1)
                        { button1.Text = "连接设备"; }
                        else { button1.Text = "Connect"; }
                        ProgramerConnected = false;
                        this.button2.Enabled = false;
                        progressBar1.Value = 0;
                        // A running relay is closed too, since there is no device left to forward
                        // to.
                        if (TcpClientOfConnect.IsConnected)
                        {
                            TcpClientOfConnect.Close();
                            button2.Text = "启动远程中转";
                        }
                    }

                }
            }
            base.WndProc(ref m);       //将系统消息传递自父类的WndProc
        }
        /// <summary>
        /// Re-applies resources by Name for each control placed directly on the form, then the
        /// form's own resources under $this, using the current UI culture. It is called from the
        /// constructor after the culture is switched to en-US.
        /// </summary>
        private void ApplyResource()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(RemoteFileLocalBurn));
            foreach (System.Windows.Forms.Control control in this.Controls)
            {
                manager.ApplyResources(control, control.Name);
            }
            this.ResumeLayout(false);
            this.PerformLayout();
            manager.ApplyResources(this, "$this");
        }

        /// <summary>
        /// 通过接收的命令代码，获取应该接收的接收数据长度
        /// </summary>
        /// <param name="control">命令码</param>
        /// <returns></returns>
        private int GetresponceFrameLength(int control)
        {
            // Linear search in SendCommandTable; the matching index selects the reply length, e.g.
            // 0x41 gives 22.
            for (int i = 0; i < SendCommandTable.Length; i++)
            {
                if (SendCommandTable[i] == control)
                {
                    return CodeLoadReplyFrameLength[i];
                }
            }
            // 65535 for a code not in the table. DataReceived then waits for at least that many
            // bytes, so such a reply is not handed to WndProc.
            return 65535;

        }
        #endregion
        #region//***********************上下载事件***********************************
        //**********连接设备事件**********************
        private void button1_Click(object sender, EventArgs e)
        {
            // The button toggles on ProgramerConnected: unconnected starts a search, and connected
            // sends a disconnect request.
            if (!ProgramerConnected)//未连接
            {
                richtbDisplay.Text = "";//清空编程结果显示
                // A new port object per attempt. Its DataReceived handler is attached once here
                // and stays with the object through the whole search.
                serialPort1 = new ExSerialPort();
                serialPort1.DataReceived += new SerialDataReceivedEventHandler(serialPort1_DataReceived);
                if (RemoteFileLocalBurn.Language == 1)
                {
                    SetrichtextBoxColor("正在搜索设备...", Color.Black);
                }
                else
                {
                    SetrichtextBoxColor("looking for device ...", Color.Black);
                }

                // 0 marks that the configured StrComName is tried first. FindProCom later uses
                // FindComNum - 1 as the index into arrstrComNum.
                FindComNum = 0;                                                     //准备开始找编程器
                // If port names cannot be read, the search stops with a message and no port is
                // opened.
                try
                { arrstrComNum = SerialPort.GetPortNames(); }                        //获取所有可用串口名称
                catch
                {
                    if (RemoteFileLocalBurn.Language == 1)
                    {
                        SetrichtextBoxColor("未发现串行端口！", Color.Red);
                    }
                    else
                    {
                        SetrichtextBoxColor("No device is found", Color.Red);
                    } return;
                }

                #region//*********************查找设备******************************************
                //**************传统编程器查找代码************这里未10.12为标准
                try
                {
                    // Any failure here, from a non-numeric baud string to a missing or busy port,
                    // lands in the catch below, and the search continues with the first listed
                    // port.
                    serialPort1.PortName = StrComName;                                   //设置串口名
                    serialPort1.BaudRate = Convert.ToInt32(StrBaudRate);               //设置波特率
                    serialPort1.DataBits = Convert.ToInt32(StrDataBit);                //数据位
                    serialPort1.Parity = GetParity(StrParityBit);                        //校验位
                    serialPort1.StopBits = GetStopBits(StrStopBit);                      //停止位
                    serialPort1.DtrEnable = true;
                    serialPort1.RtsEnable = true;
                    //**********************发送数据***************************
                    serialPort1.Open();                                                   //打开端口
                    if (serialPort1.IsOpen)
                    {
                        // Handshake frame: the fixed address 999999999999, CONNETCT_COM, and the
                        // password text. GetPasswordInf refreshes RandArray, which DecodeData
                        // later needs to read the reply.
                        framedynamic.Address = "999999999999";
                        framedynamic.Control = (int)RA1000A_SendCommand.CONNETCT_COM;
                        framedynamic.Data = GetPasswordInf();                            //构造密文
                        Copyframedynamic = framedynamic;
                        // Copyframedynamic is saved before Packet, which takes the frame by ref.
                        byte[] buf = FrameAnalysis.Packet(ref framedynamic);
                        serialPort1.Write(buf, 0, buf.Length);

                        // ReadNum starts a new count and the timer gives the device 500 ms; the
                        // reply itself arrives through DataReceived and WndProc.
                        ReadNum = 1;
                        tm.Interval = tmInterval;                          //启动定时器，准备接收命令
                        tm.Start();
                    }
                }
                catch                                                                  //当前串口不存在或已被占用
                {
                    // Moves FindComNum from 0 to 1, so FindProCom tries arrstrComNum[0].
                    FindComNum++;
                    FindProCom();                                                     //继续寻找编程器
                }





                #endregion
            }
            else
            {
                #region///*****************断开设备******************************
                try
                {

                    // Disconnect request addressed to the connected device, with empty data. The
                    // result is handled in WndProc's REPLY_DISCONNECT branch.
                    framedynamic.Address = strAddress;
                    framedynamic.Control = (int)RA1000A_SendCommand.DISCONNETCT_COM;
                    framedynamic.Data = "";
                    Copyframedynamic = framedynamic;
                    byte[] buf = FrameAnalysis.Packet(ref framedynamic);
                    serialPort1.Write(buf, 0, buf.Length);

                    ReadNum = 1;
                    tm.Interval = tmInterval;                          //启动定时器
                    tm.Start();


                }
                catch
                {
                    // A write that throws means the port is gone, so the link is torn down locally
                    // without waiting for a reply.
                    serialPort1.Dispose();
                    serialPort1 = null;
                    if (Language == 1)
                    {
                        SetrichtextBoxColor("设备已经断开！", Color.Red);
                    }
                    else
                    {
                        SetrichtextBoxColor("Device has been disconnected！", Color.Red);
                    }
                    toolStripStatusLabel1.ForeColor = Color.Red;
                    if (Language == 1)
                    { button1.Text = "连接设备"; }
                    else { button1.Text = "Connect"; }
                    ProgramerConnected = false;
                    this.button2.Enabled = false;
                }
                #endregion
            }


        }

        /// <summary>
        /// Starts or stops the relay. Starting only begins the TCP connect; the result is reported
        /// by the TcpCli event handlers.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            try
            {
                // The button's Chinese start label is the state flag. The TCP event handlers set
                // it back, and it is the same whatever Language is.
                if (button2.Text == "启动远程中转")
                {
                    // Resolves the host named in //config//server and uses the first returned
                    // address. Port 21930 and a 3000 timeout go to TcpCli.Connect, whose outcome
                    // comes back through ConnectedServer or ConnectedTimeOut.
                    XmlNode _node = XMLHelper.GetXmlNodeByXpath(Application.StartupPath + "\\Config.xml", "//config//server");
                    IPHostEntry hostInfo = Dns.GetHostEntry(_node.FirstChild.Value);
                    string IP = hostInfo.AddressList[0].ToString();
                    TcpClientOfConnect.Connect(IP, 21930, 3000);
                }
                else
                {
                    TcpClientOfConnect.Close();
                    button2.Text = "启动远程中转";
                    SetrichtextBoxColor("远程中转已停止！", Color.Red);
                }
            }
            catch
            {
                // Any exception, such as a missing config node or a failed DNS lookup, leaves the
                // relay stopped.
                SetrichtextBoxColor("启动远程中转失败！", Color.Red);
                button2.Text = "启动远程中转";
            }
        }
        #endregion

        #region//***********************延时事件*************************
        private void TcpClientOfConnect_ConnectedServer(object sender, NetEventArgs e)
        {
            try
            {
                // Registers with the server using a fixed 20-character header, then the device
                // address left-padded with zeros to 12 characters, then the local endpoint text
                // right-padded with colons to 22 characters; a 17-character endpoint gets five
                // colons. Failures are ignored.
                TcpClientOfConnect.Send("68999999999999680122" + strAddress.PadLeft(12, '0') + e.Client.ClientSocket.LocalEndPoint.ToString().PadRight(22, ':'));
            }
            catch
            {

            }
        }

        private void TcpClientOfConnect_ConnectTimeover(object sender, NetEventArgs e)
        {
            SetrichtextBoxColor("启动远程中转失败！", Color.Red);
        }


        private void TcpClientOfConnect_CommunicateTimeOut(object sender, NetEventArgs e)
        {
            SetrichtextBoxColor("通讯超时！", Color.Red);
            button2.Text = "启动远程中转";
            // Closing is left to WndProc through WM_COM_CP, so it runs on the window thread.
            PostMessage(MainHandle, (int)Win32.UsrDefined.WM_COM_CP, 0, 0);
        }
        private void TcpClientOfConnect_ReceivedDatagram(object sender, NetEventArgs e)
        {
            try
            {
                strReceive = e.Client.Datagram;
                // Datagrams shorter than 20 characters throw here and are reported by the catch.
                string strResceiveInf = strReceive.Substring(0, 20);

                // The server's answer to the registration. Characters 20 and 21 being 00 means the
                // relay started, and button2 switches to its stop label.
                if (strResceiveInf == "68999999999999688122")
                {
                    if (strReceive.Substring(20, 2) == "00")
                    {
                        SetrichtextBoxColor("启动远程中转成功！", Color.Green);
                        button2.Text = "停止远程中转";
                    }
                    else
                    {
                        SetrichtextBoxColor("启动远程中转失败！", Color.Red);
                        button2.Text = "启动远程中转";
                    }

                }
                else if (strReceive.Substring(0, 2) == "68" && strReceive.Substring(14, 2) == "68")
                {

                    byte[] Sendbuf;
                    Sendbuf = BasicMethod.BasicMethods.StringToBytearr(strReceive);
                    // framedynamic is refreshed so DataReceived waits for this command's reply
                    // length. Data drops the first 22 and the last 6 characters, leaving 6
                    // characters from a 34-character frame.
                    framedynamic.Address = strReceive.Substring(2, 12);
                    framedynamic.Control = Sendbuf[8];
                    framedynamic.Data = (strReceive).Substring(22, strReceive.Length - 28);
                    // The frame is written as received and no timer is started; WndProc sends the
                    // reply back to the server.
                    serialPort1.Write(Sendbuf, 0, Sendbuf.Length);
                }

            }
            catch
            {
                // Covers short datagrams and a missing serial port.
                SetrichtextBoxColor("传送出错！", Color.Red);
            }
        }
        private void TcpClientOfConnect_DisConnectedServer(object sender, NetEventArgs e)
        {
            // Only the label and log change; serialPort1 and the device link are left as they are.
            button2.Text = "启动远程中转";
            SetrichtextBoxColor("远程中转已停止！", Color.Red);
        }

        #endregion
        #region //*************************串口数据接收事件******************************
        /// <summary>
        /// 串口数据接收
        /// </summary>
        private void serialPort1_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // Runs on a SerialPort worker thread, so it only reads the port and posts a message;
            // no controls are touched here.
            int ByteReceived = 0;
            if (serialPort1 != null)
            {
                ByteReceived = serialPort1.BytesToRead;
            }
            else return;
            // Bytes stay in the driver buffer until the expected reply length is reached. Then
            // every waiting byte is read, which can be more than expected: 20 bytes waiting for a
            // 16-byte reply are all read.
            NeedReceiveLength = GetresponceFrameLength(framedynamic.Control);
            if (ByteReceived >= NeedReceiveLength)
            {
                // Filled before it is handed on: WndProc takes any buffer it finds (see there).
                byte[] buf = new byte[ByteReceived];
                serialPort1.Read(buf, 0, ByteReceived);
                byteReceiveBuf = buf;
                PostMessage(MainHandle, (int)Win32.UsrDefined.WM_COMM, 0, 0);                            //转去处理数据
            }
        }
        #endregion
        #region //*************************函数实现******************************
        /// <summary>
        /// 获取连接到电脑的编程器
        /// </summary>
        private void FindProCom()
        {
            // The port must be closed before PortName can change.
            serialPort1.Close();
            // FindComNum is 1-based here: with COM1 and COM4 listed, 1 tries COM1, 2 tries COM4,
            // and 3 ends the search. StrComName follows each port tried.
            if (FindComNum <= arrstrComNum.Length)
            {

                serialPort1.PortName = arrstrComNum[FindComNum - 1];
                StrComName = serialPort1.PortName;                      //记录端口名
                try
                {
                    //***********************发送握手指令****************************
                    serialPort1.DtrEnable = true;
                    serialPort1.RtsEnable = true;
                    serialPort1.Open();
                    if (serialPort1.IsOpen)
                    {
                        // Same handshake as in button1_Click with fresh random keys, so each
                        // port's reply is decoded with the keys sent to that port.
                        framedynamic.Address = "999999999999";
                        framedynamic.Control = (int)RA1000A_SendCommand.CONNETCT_COM;
                        framedynamic.Data = GetPasswordInf();                       //构造密文串
                        Copyframedynamic = framedynamic;
                        byte[] buf = FrameAnalysis.Packet(ref framedynamic);
                        serialPort1.Write(buf, 0, buf.Length);

                        ReadNum = 1;
                        tm.Interval = tmInterval;                                   //启动定时器，准备接收命令


                        tm.Start();
                    }
                }
                catch                                                                  //当前串口不存在或已被占用
                {
                    // An open failure moves straight on by recursion, one call deeper per failing
                    // port.
                    FindComNum++;
                    FindProCom();                                                     //继续寻找编程器
                }
            }
            else
            {
                if (RemoteFileLocalBurn.Language == 1)
                {
                    SetrichtextBoxColor("没有搜索到设备！", Color.Red);
                }
                else
                {
                    SetrichtextBoxColor("No device found！", Color.Red);
                }
                // The search ends with the port object closed but not disposed, and StrComName
                // keeps the last port tried.
                FindComNum = 0;
            }
        }
       
        /// <summary>
        /// Maps the configured text to Parity. The spelling must match exactly, and anything else
        /// gives Parity.None.
        /// </summary>
        private Parity GetParity(string strParity)
        {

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
                default:
                    return Parity.None;
            }
        }
        /// <summary>
        /// 1, 1.5 and 2 map to StopBits; any other text gives StopBits.One, so StopBits.None cannot
        /// be chosen.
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
        /// 定时器工作时执行的函数
        /// </summary>
        private void tm_Tick(object sender, EventArgs e)
        {
            try
            {
                // No byte waiting at the tick means no reply. If some bytes are waiting but fewer
                // than expected, the timer keeps running and checks again on the next tick.
                if (serialPort1.BytesToRead == 0)
                {
                    tm.Stop();                                                          //停止定时查询等待数据事件

                    #region 返回结果判断
                    // While searching, silence moves on to the next port.
                    if (!ProgramerConnected)                                          //准备进行连接，若未连接成功，则尝试下一个串口
                    {
                        FindComNum++;
                        FindProCom();
                    }
                    else//已经连接
                    {
                        // While connected, the saved request is resent while ReadNum is below
                        // MaxReadAgain; otherwise the failure is logged and the link stays up.
                        if (ReadNum < MaxReadAgain)        //重新获取数据
                        {
                            ReadNum++;
                            framedynamic = Copyframedynamic;
                            byte[] buf = FrameAnalysis.Packet(ref framedynamic);//将通讯协议帧转化为Byte数组。
                            serialPort1.Write(buf, 0, buf.Length);

                            tm.Start();
                        }
                        else
                        {
                            SetrichtextBoxColor(resManager.GetString("comfailstring"), Color.Red);
                        }
                    }
                    #endregion
                }
            }
            catch
            {
                // Any exception, for example from a port that was removed or is null, ends the
                // link: the timer stops, the state is reset, and the port is disposed.
                tm.Stop();
                button1.Text = resManager.GetString("connectstring");
                SetrichtextBoxColor(resManager.GetString("comfailstring"), Color.Red);
                ProgramerConnected = false;
                this.button2.Enabled = false;
                if (serialPort1 != null)
                {
                    serialPort1.Dispose();
                    serialPort1 = null;
                }

            }
        }
        /// <summary>
        /// 设置richtextbox的颜色
        /// </summary>
        /// <param name="strData"></param>
        /// <param name="c"></param>
        private void SetrichtextBoxColor(string strData, Color c)
        {
            // start is the old text length, so only the appended timestamped line gets colour c.
            // The caret then moves to the end and the box scrolls to it; focus moves to the log
            // each time.
            int start = richtbDisplay.TextLength;//取richTextBox1 输出的数据长度
            richtbDisplay.AppendText(DateTime.Now.ToString() + ":" + strData + "\r\n");
            richtbDisplay.Select(start, richtbDisplay.TextLength);//设置要更改颜色的字符串的位置
            richtbDisplay.SelectionColor = c;     //设置颜色
            richtbDisplay.Focus();
            richtbDisplay.SelectionStart = richtbDisplay.Text.Length;
            richtbDisplay.ScrollToCaret();
        }


        /// <summary>
        /// 编程器连接成功判断
        /// </summary>
        private void ProgramerConnectedSuccess()
        {
            try
            {
                // The search is over, so the port counter returns to 0.
                FindComNum = 0;//寻找串口次数归零
                #region 解密密文
                // Must use the RandArray keys from the handshake this reply answers. The decoded
                // text's first two characters are the device status.
                framedynamic.Data = DecodeData(framedynamic.Data);
                #endregion
                #region 获取设备ID
                strAddress = framedynamic.Address;
                // The address is shown left-padded with zeros to 12 characters, e.g. 123 becomes
                // 000000000123.
                textBox1.Text = strAddress.PadLeft(12, '0');
                #endregion
                #region 判断设备状态
                // 00 means the device is ready: button1 becomes the disconnect button and the
                // relay button is enabled.
                if (framedynamic.Data.Substring(0, 2) == "00")
                {
                    #region 如果密文无误
                    strAddress = framedynamic.Address;
                    if (RemoteFileLocalBurn.Language == 1)
                    {
                        button1.Text = "断开设备";
                    }
                    else
                    {
                        button1.Text = "Disconnect";
                    }
                    button2.Enabled = true;
                    strAddress = framedynamic.Address;
                    #endregion
                    if (RemoteFileLocalBurn.Language == 1)
                    {
                        SetrichtextBoxColor("设备连接成功!", Color.Green);
                    }
                    else
                    {
                        SetrichtextBoxColor("Device is connected successfully!", Color.Green);
                    }
                }
                else
                {


                    // Codes 01, 03, 05, 09, 02, 04 and 08 keep the link: a dialog names the
                    // problem, button1 becomes the disconnect button, button2 is enabled, and the
                    // success line below is still logged. Any other code except ff and fe logs
                    // success without changing the buttons.
                    if (framedynamic.Data.Substring(0, 2) == "ff")
                    {
                        #region 如果密文有误，选择密文无误后烧录会导致编程失败！
                        // ff and fe refuse the link. ProgramerConnected goes back to false and the
                        // port is disposed, and the early return skips the success line.
                        ProgramerConnected = false;
                        serialPort1.Dispose();
                        serialPort1 = null;
                        if (RemoteFileLocalBurn.Language == 1)
                        {
                            SetrichtextBoxColor("访问密码错误！", Color.Red);
                        }
                        else
                        {
                            SetrichtextBoxColor("Access password incorrect！", Color.Red);
                        }

                        return;
                        #endregion
                    }
                    else if (framedynamic.Data.Substring(0, 2) == "fe")
                    {
                        #region 如果设备忙
                        ProgramerConnected = false;
                        serialPort1.Dispose();
                        serialPort1 = null;
                        if (RemoteFileLocalBurn.Language == 1)
                        {
                            SetrichtextBoxColor("编程器忙！", Color.Red);
                        }
                        else
                        {
                            SetrichtextBoxColor("Programmer is busy！", Color.Red);
                        }

                        return;
                        #endregion
                    }
                    else if (framedynamic.Data.Substring(0, 2) == "01" || framedynamic.Data.Substring(0, 2) == "03" || framedynamic.Data.Substring(0, 2) == "05" || framedynamic.Data.Substring(0, 2) == "09")
                    {
                        #region 未设置设备ID/加解密密钥
                        if (RemoteFileLocalBurn.Language == 1)
                        {
                            MessageBoxEx.MessageBoxEx.Show("在进行程序下载之前，请设置设备ID!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        else
                        {
                            MessageBoxEx.MessageBoxEx.Show("Before downloading, please set the device ID!", "TIPS", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }


                        this.button2.Enabled = true;
                        if (RemoteFileLocalBurn.Language == 1)
                        {
                            button1.Text = "断开设备";
                        }
                        else
                        {
                            button1.Text = "Disconnect";
                        }
                        #endregion
                    }
                    else if (framedynamic.Data.Substring(0, 2) == "02")
                    {
                        #region 设备数据错误
                        if (RemoteFileLocalBurn.Language == 1)
                        {
                            MessageBoxEx.MessageBoxEx.Show("上次程序下载失败，请重新下载程序！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        else
                        {
                            MessageBoxEx.MessageBoxEx.Show("The file download failed, please re Download！", "TIPS", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        this.button2.Enabled = true;
                        if (RemoteFileLocalBurn.Language == 1)
                        {
                            button1.Text = "断开设备";
                        }
                        else
                        {
                            button1.Text = "Disconnect";
                        }
                        #endregion
                    }
                    else if (framedynamic.Data.Substring(0, 2) == "04")
                    {
                        #region 未烧录数据
                        if (RemoteFileLocalBurn.Language == 1)
                        {
                            MessageBoxEx.MessageBoxEx.Show("未下载烧录程序，请下载程序!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        else
                        {
                            MessageBoxEx.MessageBoxEx.Show("No program file,please download!", "TIPS", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }

                        this.button2.Enabled = true;
                        if (RemoteFileLocalBurn.Language == 1)
                        {
                            button1.Text = "断开设备";
                        }
                        else
                        {
                            button1.Text = "Disconnect";
                        }
                        #endregion
                    }
                    else if (framedynamic.Data.Substring(0, 2) == "08")
                    {
                        #region 编程数据错误
                        if (RemoteFileLocalBurn.Language == 1)
                        {
                            MessageBoxEx.MessageBoxEx.Show("编程数据错误，请重新下载程序!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        else
                        {
                            MessageBoxEx.MessageBoxEx.Show("Programming data error, please re Download!", "TIPS", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }

                        this.button2.Enabled = true;
                        if (RemoteFileLocalBurn.Language == 1)
                        {
                            button1.Text = "断开设备";
                        }
                        else
                        {
                            button1.Text = "Disconnect";
                        }
                        #endregion
                    }
                    // Reached for every status except ff and fe.
                    if (RemoteFileLocalBurn.Language == 1)
                    {
                        SetrichtextBoxColor("设备连接成功!", Color.Green);
                    }
                    else
                    {
                        SetrichtextBoxColor("Device is connected successfully!", Color.Green);
                    }


                }
                #endregion


            }
            catch
            {
                // A reply too short to read leaves the device unconnected, as a failed exchange does.
                ProgramerConnected = false;
                if (serialPort1 != null)
                    serialPort1.Dispose();
                serialPort1 = null;
                SetrichtextBoxColor(resManager.GetString("comfailstring"), Color.Red);
            }
        }
        /// <summary>
        /// 密文解密
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private string DecodeData(string data)
        {
            // Reverses the device's encoding byte by byte. Each byte first has a byte of
            // RandArray[10] subtracted and is then XORed with a byte of RandArray[11], both
            // written as 8-digit hex, cycling over their four bytes with i & 3.
            byte[] buf = BasicMethod.BasicMethods.StringToBytearr(data);
            byte[] xorKey = BasicMethod.BasicMethods.StringToBytearr(RandArray[10].ToString("X8"));
            byte[] sumKey = BasicMethod.BasicMethods.StringToBytearr(RandArray[11].ToString("X8"));
            for (int i = 0; i < buf.Length; i++)
            {
                // byte arithmetic wraps. With a data byte 0x10 at i = 5, the key bytes at index 1
                // (0x03 and 0x05) give 0x10 - 0x03 = 0x0D and 0x0D ^ 0x05 = 0x08; 0x01 - 0x03
                // gives 0xFE.
                buf[i] -= xorKey[i & 0x03];
                buf[i] = (byte)(buf[i] ^ sumKey[i & 0x03]);
            }
            return BasicMethod.BasicMethods.BytearrToString(buf);
        }
        /// <summary>
        /// 获取带有编程器密码的加密信息
        /// </summary>
        /// <returns></returns>
        private string GetPasswordInf()
        {
            // Builds the 80-character handshake text: two key-mixed bytes, nine 8-digit hex
            // numbers, then two more key-mixed bytes. It also overwrites RandArray, which later
            // decoding depends on.
            string Mw;
            Random ran = new Random();

            RandArray[10] = 0;
            RandArray[11] = 0;

            // Each value is below 100000000, so the sum in RandArray[11] stays below 1000000000
            // and cannot overflow an int. Every value, their XOR and their sum fit in eight hex
            // digits.
            for (int i = 0; i < 10; i++)
            {
                RandArray[i] = ran.Next(100000000);             //生成随机数

                RandArray[10] = RandArray[10] ^ RandArray[i];
                RandArray[11] = RandArray[11] + RandArray[i];
            }
            // The high password word is fixed at 0, so each mixed byte below depends only on its
            // added constant and the two keys.
            RandArray[12] = 0;                                          //程序密码高32位

            byte mm;
            // Each mixed byte takes one byte of RandArray[12], adds a constant and the same byte
            // of RandArray[10], then XORs the same byte of RandArray[11]; the casts keep only the
            // low 8 bits. Bytes 3 and 2 lead the text.
            mm = (byte)(RandArray[12] >> 24);
            mm = (byte)(mm + 18);
            mm = (byte)(mm + (RandArray[10] >> 24));
            mm = (byte)(mm ^ (RandArray[11] >> 24));
            Mw = mm.ToString("X2");

            mm = (byte)(RandArray[12] >> 16);
            mm = (byte)(mm + 52);
            mm = (byte)(mm + (RandArray[10] >> 16));
            mm = (byte)(mm ^ (RandArray[11] >> 16));
            Mw += mm.ToString("X2");//ToString函数会截低，而不是高8bit


            // Appends RandArray[3] through RandArray[11], so the XOR and sum keys travel inside
            // the text as the last two 8-digit groups. Convert.ToString gives lowercase hex, while
            // X2 gives uppercase.
            for (int i = 0; i < 9; i++)
            {
                Mw += Convert.ToString(RandArray[3 + i], 16).PadLeft(8, '0');
            }



            // Bytes 1 and 0 close the text the same way, giving 2 + 2 + 72 + 2 + 2 = 80
            // characters.
            mm = (byte)(RandArray[12] >> 8);
            mm = (byte)(mm + 86);
            mm = (byte)(mm + (RandArray[10] >> 8));
            mm = (byte)(mm ^ (RandArray[11] >> 8));
            Mw += mm.ToString("X2");//ToString函数会截低，而不是高8bit

            mm = (byte)RandArray[12];//byte截低8bit
            mm = (byte)(mm + 120);
            mm = (byte)(mm + RandArray[10]);
            mm = (byte)(mm ^ RandArray[11]);
            Mw += mm.ToString("X2");

            return Mw;
        }
        #endregion
        #region //************************菜单相关事件*******************
        /// <summary>
        /// 退出
        /// </summary>
        private void ExitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Ends the whole application, not just this form.
            Application.Exit();
        }
        /// <summary>
        /// 使用说明
        /// </summary>
        private void InstructionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the manual next to the executable with its associated program; a missing
                // file or viewer is ignored.
                Process.Start(Application.StartupPath + "\\RA1000A通用编程器使用手册.pdf");
            }
            catch
            {

            }
        }
        /// <summary>
        /// 关于
        /// </summary>
        private void AboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Shown modally, so this form waits until the dialog closes.
            About about = new About();
            about.ShowDialog();
        }
        #endregion
    }
}
