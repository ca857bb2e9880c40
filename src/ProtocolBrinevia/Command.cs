/*
 * Byte command codes exchanged with the programmer to connect and disconnect it, each reply code
 * being its request code with the top bit set (0x31 is answered by 0xB1).
 */
namespace ProtocolBrinevia
{
    /// <summary>
    /// 发送命令码
    /// </summary>
    public enum RA1000A_SendCommand : byte
    {
        CONNETCT_COM = 0x31,        //连接编程器
        DISCONNETCT_COM = 0x36,     //断开编程器
    }

    /// <summary>
    /// 应答命令码（发送命令码 | 0x80）
    /// </summary>
    public enum RA1000A_ReceiveCommand : byte
    {
        REPLY_CONNECT = 0xB1,
        REPLY_DISCONNECT = 0xB6,
    }
}
