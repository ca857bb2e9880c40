namespace ProgramDown
{
    /// <summary>
    /// 窗口消息定义
    /// </summary>
    internal class Win32
    {
        /// <summary>
        /// 自定义消息：与WinMain所用消息号相同
        /// </summary>
        public enum UsrDefined : int
        {
            WM_COMM = 0x0401,       //串口数据到达
            WM_COM_CP = 0x0402,     //关闭远程中转
        }
    }
}
