/*
 * Builds and checks the frames of a byte protocol laid out as 0x68, six address bytes, 0x68, a
 * control byte, a two-byte little-endian data length, the data, a sum checksum, an XOR check and
 * 0x16. Packet turns a FrameDynamic holding text fields into such a frame, converting hex text
 * through HexBetweenAscii and rewriting the struct's Address to its padded form. UnPacket takes
 * the received buffer and the same FrameDynamic that was sent. It locates the frame and checks its
 * length, delimiters, CS and XOR, then matches the reply's address and control against the request
 * and stores reply fields back into the struct. Results are 0 for success, an Error value, or 1000
 * when an exception occurred.
 */
using System;
using System.Text;

namespace ProtocolBrinevia
{
    public sealed class FrameAnalysis
    {
        #region 属性
        /// <summary>
        /// Text form of one frame: Address and Data as hex characters, Control as the raw byte.
        /// Packet rewrites Address; UnPacket replaces Control and, for some reply codes, Address
        /// and Data.
        /// </summary>
        public struct FrameDynamic
        {
            public string Address;
            public byte Control;
            public string Data;
        }

        internal const byte READCONTINUE = 0x0B;//读数据时需要的标志（需要后续帧）
        internal const byte READAGAIN = 0x0C;//读数据时需要的标志（需要后续帧）

        /// <summary>
        /// Success code returned by UnPacket; every Error value is nonzero, so 0 cannot collide
        /// with a failure.
        /// </summary>
        internal const byte RIGHT = 0;
        #endregion

        #region 枚举
        /// <summary>
        /// 报文结构体
        /// </summary>
        public enum FrameStatic : byte
        {
            /// <summary>
            /// START appears twice in each frame, at offsets 0 and 7, and both are checked on
            /// receipt.
            /// </summary>
            START = 0x68,
            END = 0x16,
            /// <summary>
            /// Counted in characters: the address is padded to 12 characters before conversion, and
            /// six address bytes go to frame offsets 1 through 6.
            /// </summary>
            MAXADDRESSLENGTH = 12,//不能大于12且不能为0
            /// <summary>
            /// Fixed framing bytes around the data: 1 START + 6 address + 1 START + 1 control + 2
            /// length + 1 CS + 1 XOR + 1 END = 14.
            /// </summary>
            MINFRAMELENGTH = 14//最小报文长度
        }
        /// <summary>
        /// 错误编号
        /// </summary>
        public enum Error : byte
        {
            //帧不完整
            FRAMENOCOMPLETE = 0x01,
            //起始结束位置不正确
            STARTENDWRONG = 0x02,
            //校验不正确
            CSWRONG = 0x03,
            //非法数据标识
            ILLEGALDATA = 0x04,
            //数据标识错误
            DATAFLAGWRONG = 0x05,
            //密码错误
            PASSWORDWRONG = 0x06,
            //年区时区数超
            YEARZONEOUT = 0x07,
            //日期时段数超
            DATEZONEOUT = 0x08,
            //费率数
            RATEOUT = 0x09,
            //不知道是什么问题
            UNKNOWNWRONG = 0x0A,
            //返回地址不正确
            ADDRESS_BACK_WRONG = 0x0D,
            //写通讯地址出错
            WRITE_ADDRESS_WRONG = 0x0E,
            //异或检验不正确
            XORWRONG = 0x0F,
            //控制码错误
            CONTROL_CODE_WRONG = 0x10,
            //数据长度错误
            DATA_LENGTH_WRONG = 0x11,
            //状态字错误
            STATUS_WRONG = 0x12,
            //数据标识错误
            DATA_FRAME_ID_ERROR = 0x13,
            //数据密码错误
            DATA_PASSWORD_WRONG= 0x14

        }
        /// <summary>
        /// 编程器固件升级命令
        /// </summary>
        public enum GJCmd : byte
        {
            /// <summary>
            /// With 0x80 added, these request codes give reply codes that UnPacket accepts, such as
            /// 0x51 to 0xD1.
            /// </summary>
            guojiReset = 0x51,              //复位并查询设备
            guojiFirmwareNum = 0x52,        //固件帧数
            guojiFirmwareContent = 0x53,    //固件内容
            guojiFirmwareFinish = 0x54,     //固件发送结束
            guojiFirmwareAgain = 0x55       //重新启动
        }
        #endregion

        /// <summary>
        /// Every member is static and there is no instance state, so packing and unpacking need no
        /// instance.
        /// </summary>
        public FrameAnalysis()
        {

        }
        #region 打包方法
        /// <summary>
        /// 打包方法
        /// </summary>
        /// <param name="frameDynamic">报文参数</param>
        /// <returns>报文字节数组</returns>
        public static byte[] Packet(ref FrameDynamic frameDynamic)
        {
            byte[] packetTemp;
            byte[] address;
            byte control;
            int dataLength;
            byte CS;
            byte Xor;

            #region 地址参数
            // Pads on the left with '0' to 12 characters, e.g. "1234" becomes "000000001234"; the
            // padded text is written back into the caller's struct through ref before conversion
            // to bytes.
            byte fillChar = (byte)'0';
            address = FixAddress(frameDynamic.Address,
                                 (int)FrameStatic.MAXADDRESSLENGTH,
                                 fillChar);
            frameDynamic.Address = System.Text.Encoding.ASCII.GetString(address);
            address = HexBetweenAscii.AscToHex(address, address.Length);
            #endregion

            #region 控制码参数
            control = frameDynamic.Control;
            #endregion

            #region 数据长度参数
            byte[] data;
            data = System.Text.Encoding.ASCII.GetBytes(frameDynamic.Data);
            // dataLength is the byte count after conversion, not the character count of Data; it
            // is what the receiver reads back from offsets 9 and 10.
            data = HexBetweenAscii.AscToHex(data, frameDynamic.Data.Length);
            dataLength = data.Length;
            #endregion

            #region 校验算法模块
            // CS is computed first because the XOR byte folds CS into its result.
            CS = CalculateCS(ref address, control, dataLength, ref data);
            Xor = CalculateXor(ref address, control, dataLength, ref data, CS);
            #endregion

            // Exact size for the frame: 14 framing bytes plus the converted data.
            packetTemp = new byte[(int)FrameStatic.MINFRAMELENGTH + data.Length];
            Packet(ref address, control, dataLength, ref data, CS, Xor, ref packetTemp);
            return packetTemp;

        }
        /// <summary>
        /// 自动装包算法
        /// </summary>
        /// <param name="address"></param>
        /// <param name="control"></param>
        /// <param name="dataLength"></param>
        /// <param name="data"></param>
        /// <param name="cs"></param>
        /// <param name="Xor"></param>
        /// <param name="packet"></param>
        private static void Packet(ref byte[] address,
                                  byte control,
                                  int dataLength,
                                  ref byte[] data,
                                  byte cs,
                                  byte Xor,
                                  ref byte[] packet)
        {
            packet[0] = (byte)FrameStatic.START;
            // Runs i from 1 to 6, so only address[0..5] are copied; the address array must hold at
            // least six bytes.
            for (int i = 1; i < (int)FrameStatic.MAXADDRESSLENGTH / 2 + 1; i++)
            {
                packet[i] = address[i - 1];
            }
            packet[7] = (byte)FrameStatic.START;
            packet[8] = control;
            // Length is stored low byte first; 300 data bytes give 0x2C then 0x01, and lengths
            // above 65535 lose their upper bits.
            packet[9] = (byte)dataLength;
            packet[10] = (byte)(dataLength >> 8);

            for (int i = 11; i < 11 + dataLength; i++)
            {
                packet[i] = data[i - 11];
            }
            // CS, XOR and END directly follow the data, from offset 11 + dataLength on, which is
            // where UnPacket's endIndex arithmetic looks for them.
            packet[11 + dataLength] = cs;
            packet[12 + dataLength] = Xor;
            packet[13 + dataLength] = (byte)FrameStatic.END;
        }

        /// <summary>
        /// 格式化通讯地址
        /// </summary>
        /// <param name="address">通讯地址</param>
        /// <param name="length">通讯地址位数</param>
        /// <param name="fillChar">填充字符</param>
        /// <returns>通讯地址</returns>
        private static byte[] FixAddress(string address, int length, byte fillChar)
        {
            // The address is aligned to the right and the left side is filled with fillChar. If the
            // address is longer than length, the result is null.
            int len = address.Length;

            if (len > length)
            {
                return null;
            }

            byte[] fixedAddress = new byte[length];
            byte[] addressBytes = System.Text.Encoding.ASCII.GetBytes(address);

            for (int i = 0; i < len; i++)
            {
                fixedAddress[length - i - 1] = addressBytes[len - i - 1];
            }

            for (int i = 0; i < (length - len); i++)
            {
                fixedAddress[i] = fillChar;
            }

            return fixedAddress;
        }
        /// <summary>
        /// 颠倒顺序
        /// </summary>
        /// <param name="bytes"></param>
        private static void Renverse(ref byte[] bytes)
        {
            byte tempt;
            int length = bytes.Length;
            for (int i = 0; i < length / 2; i++)
            {
                tempt = bytes[i];
                bytes[i] = bytes[length - i - 1];
                bytes[length - i - 1] = tempt;
            }

        }
        /// <summary>
        /// 计算CS
        /// </summary>
        /// <param name="address"></param>
        /// <param name="control"></param>
        /// <param name="datalength"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        private static byte CalculateCS(ref byte[] address, byte control, int datalength, ref byte[] data)
        {
            int temp;
            // Sums both START bytes, control, both length bytes, address and data, keeping the low
            // 8 bits; this equals the sum of frame bytes 0 to 10 + dataLength that the receiver
            // recomputes. With control 0x51, no data, one address byte 0x10 and the rest 0x00:
            // 0x68 + 0x68 + 0x51 + 0x10 = 0x131, so CS is 0x31.
            temp = (int)FrameStatic.START + (int)FrameStatic.START + (int)control + (byte)datalength + (byte)(datalength >> 8);
            for (int i = 0; i < address.Length; i++)
            {
                temp += address[i];
            }
            for (int i = 0; i < data.Length; i++)
            {
                temp += data[i];
            }
            return (byte)temp;
        }
        /// <summary>
        /// 算异或
        /// </summary>
        /// <param name="address"></param>
        /// <param name="control"></param>
        /// <param name="datalength"></param>
        /// <param name="data"></param>
        /// <param name="cs"></param>
        /// <returns></returns>
        private static byte CalculateXor(ref byte[] address, byte control, int datalength, ref byte[] data, byte cs)
        {
            byte temp;
            // Leaves the START bytes out: the receiver XORs the whole frame up to CS including
            // both 0x68 bytes, and two equal bytes cancel, so both sides agree. In the CS example,
            // 0x51 ^ 0x31 ^ 0x10 = 0x70.
            temp = (byte)(control ^ (byte)datalength ^ (byte)(datalength >> 8) ^ cs);
            for (int i = 0; i < address.Length; i++)
            {
                temp ^= address[i];
            }
            for (int i = 0; i < data.Length; i++)
            {
                temp ^= data[i];
            }
            return temp;
        }
        /// <summary>
        /// //计算CS ：从报文第1个字节开始到CS数据域的前一个字节之和，只取低8位(帧起始符从第1个字节开始）
        /// </summary>
        /// <param name="packet"></param>
        /// <returns></returns>
        private static byte CalculateCS(ref byte[] packet, int len)
        {
            // Sums the first len bytes of a received frame; UnPacket passes endIndex - 2, the CS
            // offset, so the sum stops just before CS.
            int temp = 0;

            for (int i = 0; i < len; i++)
            {
                temp = temp + packet[i];
            }
            return (byte)temp;
        }
        /// <summary>
        /// 计算异或
        /// </summary>
        /// <param name="packet"></param>
        /// <returns></returns>
        private static byte CalculateXor(ref byte[] packet, int len)
        {
            // XOR of the first len bytes; UnPacket passes endIndex - 1, so CS is included,
            // matching the sender's XOR.
            byte temp = 0;

            for (int i = 0; i < len; i++)
            {
                temp = (byte)(temp ^ packet[i]);
            }
            return temp;
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="bytes"></param>
        /// <param name="begin"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        private static byte[] Getsub(ref byte[] bytes, int begin, int length)
        {

            // Copies length bytes starting at begin; a range past the end throws, which inside
            // UnPacket becomes the 1000 result.
            byte[] tempt = new byte[length];

            for (int i = 0; i < length; i++)
            {
                tempt[i] = bytes[i + begin];
            }
            return tempt;
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="bytes"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private static byte Getsub(ref byte[] bytes, int index)
        {
            return bytes[index];
        }
        /// <summary>
        /// //找开始下标
        /// </summary>
        /// <param name="packet"></param>
        /// <returns></returns>
        public static int GetFrameHeadPosition(ref byte[] packet)
        {
            // Index of the first 0x68 byte, or -1 when none is present.
            int len = packet.Length;
            for (int i = 0; i < len; i++)
            {
                if (packet[i] == (byte)FrameStatic.START)
                {
                    return i;
                }
            }

            return -1;
        }
        #endregion

        #region 拆包方法
        /// <summary>
        /// 拆包方法
        /// </summary>
        /// <param name="packet"></param>
        /// <param name="frameDynamic"></param>
        /// <returns></returns>
        public static int UnPacket(ref byte[] packet, ref FrameDynamic frameDynamic)
        {
            int lengthOrigin = packet.Length;
            byte[] address;
            byte control;
            byte[] data;

            int startPosition = 0;
            int endIndex = 0;
            try
            {
                // When no 0x68 is found, startPosition stays 0 and the whole buffer is treated as
                // the frame, which then throws, fails the length check or fails the START check.
                for (int i = 0; i < lengthOrigin; i++)
                {
                    if (packet[i] == (byte)FrameStatic.START)
                    {
                        startPosition = i;
                        break;
                    }
                }
                lengthOrigin -= startPosition;

                // Copies from the first 0x68 onward so all offsets below count from the frame
                // head; leading bytes are dropped and bytes after END are never examined.
                byte[] frame = new byte[lengthOrigin];
                for (int i = 0; i < lengthOrigin; i++)
                {
                    frame[i] = packet[i + startPosition];
                }
                // endIndex is the index of END: 11 header bytes, then the data, then CS and XOR.
                // With 4 data bytes, CS is at 15, XOR at 16 and END at 17. A buffer too short to
                // read bytes 9 and 10 goes to the catch and returns 1000; one that ends before END
                // is incomplete.
                endIndex = frame[9] + frame[10] * 256 + 13;

                // Checks run in this order and the first failure is returned: completeness, the
                // three delimiters, CS, then XOR.
                if (lengthOrigin <= endIndex)
                {
                    return (int)Error.FRAMENOCOMPLETE;
                }
                else if (frame[0] != (byte)FrameStatic.START || frame[7] != (byte)FrameStatic.START || frame[endIndex] != (byte)FrameStatic.END)
                {
                    return (int)Error.STARTENDWRONG;
                }
                else if (CalculateCS(ref frame, endIndex - 2) != frame[endIndex - 2])
                {

                    return (int)Error.CSWRONG;
                }
                else if (CalculateXor(ref frame, endIndex - 1) != frame[endIndex - 1])
                {
                    return (int)Error.XORWRONG;
                }

                #region 站址域
                // Offsets 1–6 hold the address; they are turned back into hex text for comparison
                // with the request.
                address = Getsub(ref frame, 1, 6);
                address = HexBetweenAscii.HexToAsc(address, address.Length);
                #endregion

                #region 控制码
                control = Getsub(ref frame, 8);
                #endregion

                #region 数据域
                //数据段长度                              

                int datalength;
                // Reassembles the little-endian length from offsets 9 and 10, as endIndex did
                // above.
                datalength = Convert.ToInt32(Getsub(ref frame, 10));
                datalength <<= 8;
                datalength += Convert.ToInt32(Getsub(ref frame, 9));

                //从第12字节开始为数据段
                data = Getsub(ref frame, 11, datalength);
                #endregion

                // Exceptions raised while matching the reply, such as from a null Address or Data
                // in the struct, also reach the catch below.
                return UnPacket(ref frameDynamic, ref address, ref control, ref data);
            }
            catch
            {
                // 1000 lies outside the Error values, so callers can tell an exception from a
                // failed protocol check.
                return 1000;
            }


        }
        /// <summary>
        /// 拆包系列方法
        /// </summary>
        /// <param name="frameDynamic"></param>
        /// <param name="address"></param>
        /// <param name="control"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        private static int UnPacket(ref FrameDynamic frameDynamic,
                                    ref byte[] address,
                                    ref byte control,
                                    ref byte[] data)
        {
            // The request address "999999999999" skips the address comparison; any other address
            // is padded with '0' to 12 characters and must match the reply's address text exactly.
            if (frameDynamic.Address != "999999999999")
                if (frameDynamic.Address.PadLeft((int)FrameStatic.MAXADDRESSLENGTH, '0') != System.Text.Encoding.ASCII.GetString(address))
                {
                    return (int)Error.ADDRESS_BACK_WRONG;
                }//扩展项

            // The reply control must be the request control with bit 0x80 set, so request 0x51
            // accepts only 0xD1; on a match the struct's Control is replaced by the reply code.
            if ((frameDynamic.Control | 0x80) != control)
            {
                return (int)Error.CONTROL_CODE_WRONG;
            }
            else
            {
                frameDynamic.Control = control;
            }
            // Each accepted reply code fixes an exact data byte count; a mismatch gives
            // DATA_LENGTH_WRONG, and a code not listed gives UNKNOWNWRONG even though the control
            // check passed.
            switch (control)
            {
                
                case 0xD1:
                #region 读数据/读通讯地址
                    // Only this reply and 0xB1 copy the reply address into the struct; here
                    // Address is replaced before the length check, so it changes even when
                    // DATA_LENGTH_WRONG is returned.
                    frameDynamic.Address = System.Text.Encoding.ASCII.GetString(address);
                    if (data.Length != 4)
                    {

                        return (int)Error.DATA_LENGTH_WRONG;
                    }
                    frameDynamic.Data = System.Text.Encoding.ASCII.GetString(HexBetweenAscii.HexToAsc(data, data.Length));
                    break;
                #endregion
                case 0xD2:
                case 0xD4:
                #region 状态应答
                    if (data.Length != 4)
                    {

                        return (int)Error.DATA_LENGTH_WRONG;
                    }
                    // The first data byte is a status byte and must be 0x00; the other three are
                    // not examined here.
                    if (data[0] != 0x00)
                    {
                        return (int)Error.STATUS_WRONG;
                    }
                    break;
                #endregion
                case 0xD3:
                #region 写地址
                    if (data.Length != 4)
                    {
                        return (int)Error.DATA_LENGTH_WRONG;
                    }
                    if (data[0] != 0x00)
                    {
                        return (int)Error.STATUS_WRONG;
                    }
                    if (System.Text.Encoding.ASCII.GetString(HexBetweenAscii.HexToAsc(data, data.Length)).Substring(2) != frameDynamic.Data.Substring(512).ToUpper())
                    {
                        return (int)Error.DATA_FRAME_ID_ERROR;
                    }//扩展项
                    break;
                #endregion
                case 0xB1:
                #region 读后续数据
                    // A read-continuation reply carries exactly 97 data bytes, returned together
                    // with the address as text.
                    if (data.Length != 97)
                    {

                        return (int)Error.DATA_LENGTH_WRONG;
                    }
                    frameDynamic.Address = System.Text.Encoding.ASCII.GetString(address);
                    frameDynamic.Data = System.Text.Encoding.ASCII.GetString(HexBetweenAscii.HexToAsc(data, data.Length));
                    break;
                #endregion
                case 0xB2:
                #region 无数据应答
                    // 0xB2 and 0xB3 replies must carry no data; Data in the struct keeps the
                    // request's text.
                    if (data.Length != 0)
                    {

                        return (int)Error.DATA_LENGTH_WRONG;
                    }
                    break;
                #endregion
                case 0xB3:
                #region 后续帧，不需要操作
                    if (data.Length != 0)
                    {

                        return (int)Error.DATA_LENGTH_WRONG;
                    }
                    break;
                #endregion
                case 0xB4:
                #region 写下一轮开始帧
                    if (data.Length != 3)
                    {
                        return (int)Error.DATA_LENGTH_WRONG;
                    }
                    if (System.Text.Encoding.ASCII.GetString(HexBetweenAscii.HexToAsc(data, data.Length)).Substring(0) != frameDynamic.Data.Substring(512).ToUpper())
                    {
                        return (int)Error.DATA_FRAME_ID_ERROR;
                    }//扩展项
                    break;
                #endregion
                case 0xB5:
                case 0xB6:
                #region 写后续气压数据及密码
                     //b5 b6的帧结构相同，只用处理一次
                    if (data.Length != 1)
                    {
                        return (int)Error.DATA_LENGTH_WRONG;
                    }
                    frameDynamic.Data = System.Text.Encoding.ASCII.GetString(HexBetweenAscii.HexToAsc(data, data.Length));
                    break;
                #endregion
                case 0xBA:
                #region 写后续有无下一日期
                    if (data.Length != 1)
                    {
                        return (int)Error.DATA_LENGTH_WRONG;
                    }
                    frameDynamic.Data = System.Text.Encoding.ASCII.GetString(HexBetweenAscii.HexToAsc(data, data.Length));
                    break;
                #endregion
                case 0xC1:
                #region 读校验码 数据长度=7
                    // For each of 0xC1 to 0xC4 the payload replaces Data as hex text; its length
                    // is the only content check.
                    if (data.Length != 7)
                    {
                        return (int)Error.DATA_LENGTH_WRONG;
                    }
                    frameDynamic.Data = System.Text.Encoding.ASCII.GetString(HexBetweenAscii.HexToAsc(data, data.Length));
                    break;
                #endregion
                case 0xC2:
                #region 数据长度=24
                    if (data.Length != 24)
                    {
                        return (int)Error.DATA_LENGTH_WRONG;
                    }
                    frameDynamic.Data = System.Text.Encoding.ASCII.GetString(HexBetweenAscii.HexToAsc(data, data.Length));
                    break;
                #endregion
                case 0xC3:
                #region 准备接受下轮数据  数据长度=3
                    if (data.Length != 3)
                    {
                        return (int)Error.DATA_LENGTH_WRONG;
                    }
                    frameDynamic.Data = System.Text.Encoding.ASCII.GetString(HexBetweenAscii.HexToAsc(data, data.Length));
                    break;
                #endregion
                case 0xC4:
                #region 数据传输数据长度=3
                    if (data.Length != 3)
                    {
                        return (int)Error.DATA_LENGTH_WRONG;
                    }
                    frameDynamic.Data = System.Text.Encoding.ASCII.GetString(HexBetweenAscii.HexToAsc(data, data.Length));
                    break;
                #endregion
                default:
                return (int)Error.UNKNOWNWRONG;
            }

            return RIGHT;
        }
        
        /// <summary>
        /// 错误信息。DL/T645-1997 Page.16
        /// </summary>
        /// <param name="err"></param>
        /// <returns></returns>
        private static int WriteErrInf(byte err)//仅写了控制码0x8C
        {
            // Maps one error byte to an Error code: 0x01, 0x02, 0x04, 0x10, 0x20 and 0x40 each
            // have their own code, e.g. 0x04 gives PASSWORDWRONG; any other value, including
            // combined bits, gives UNKNOWNWRONG.
            switch (err)
            {
                case 0x01:
                    return (int)Error.ILLEGALDATA;
                case 0x02:
                    return (int)Error.DATAFLAGWRONG;
                case 0x04:
                    return (int)Error.PASSWORDWRONG;
                case 0x10:
                    return (int)Error.YEARZONEOUT;
                case 0x20:
                    return (int)Error.DATEZONEOUT;
                case 0x40:
                    return (int)Error.RATEOUT;
                default:
                    return (int)Error.UNKNOWNWRONG;
            }
        }
        /// <summary>
        /// 拆包 0x8C
        /// </summary>
        /// <param name="frameDynamic"></param>
        /// <param name="address"></param>
        /// <param name="control"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        private static int ChangeBaudBack(ref FrameDynamic frameDynamic,
                                           ref byte[] address,
                                           ref byte control,
                                           ref byte[] data)
        {
            // Compares Address directly, without the padding UnPacket applies, so the struct must
            // already hold the full 12-character text.
            if (frameDynamic.Address != System.Text.Encoding.ASCII.GetString(address))
            {
                return (int)Error.ADDRESS_BACK_WRONG;
            }

            if (control == 0x8C)
            {
                //转换异常
                if (data.Length < 2)
                {
                    byte err = data[0];
                    if (err == 0xFF)
                    {
                        return WriteErrInf(err);
                    }
                    return (int)Error.UNKNOWNWRONG;
                }
                else
                {
                    return (int)Error.UNKNOWNWRONG;
                }
            }
            else
            {
                return (int)Error.UNKNOWNWRONG;
            }

        }
        private static int WriteAddressBack(ref FrameDynamic frameDynamic,
                                           ref byte[] address,
                                           ref byte control,
                                           ref byte[] data)
        {
            // Data is expected to hold the newly written address text, which the reply's address
            // must equal; only control 0x8A then counts as success.
            if (frameDynamic.Data != System.Text.Encoding.ASCII.GetString(address))
            {
                return (int)Error.WRITE_ADDRESS_WRONG;
            }

            if (control == 0x8A)
            {
                return RIGHT;
            }
            else
            {
                return (int)Error.UNKNOWNWRONG;
            }
        }

        private static int ChangePasswordBack(ref FrameDynamic frameDynamic,
                                           ref byte[] address,
                                           ref byte control,
                                           ref byte[] data)
        {
            return (int)Error.UNKNOWNWRONG;
        }


        /// <summary>
        /// 十进制转化为十六进制 
        /// </summary>
        /// <param name="strDecimal">		{"要转换的十进制 "}	
        /// </param>
        /// <returns>	{十六进制}	</returns>
        public static string DecChangHex(string strDecimal)
        {
            string strHex = "";
            // Sized to the count of decimal characters, which is enough for a positive value
            // because it never has more hex digits than decimal digits.
            char[] hex = new char[strDecimal.Length];
            // Parses the decimal text as a long and emits uppercase hex with no leading zeros;
            // "255" gives F then F, so "FF", and "0" takes the else branch and gives "0".
            long value = long.Parse(strDecimal);
            int counter = 0;
            if (value != 0)
            {
                while (value != 0)
                {
                    long remainder = value % 16;
                    switch ((int)remainder)
                    {
                        case 10:
                            hex[counter] = 'A';
                            break;

                        case 11: 
                            hex[counter] = 'B';
                            break;

                        case 12: 
                            hex[counter] = 'C';
                            break;

                        case 13: 
                            hex[counter] = 'D';
                            break;

                        case 14: 
                            hex[counter] = 'E';
                            break;

                        case 15: 
                            hex[counter] = 'F';
                            break;							
							
                        default: 
                            // Remainders 0 to 9 become their digit character through their string
                            // form.
                            hex[counter] = char.Parse(remainder.ToString());
                            break;
					
                    }
					
                    value = value / 16;
                    counter = counter + 1;
                }
			    				
                // Digits were stored least significant first, so prepending each one reverses them
                // into normal order.
                for (int j = 0; j < counter; j++)
                    strHex = hex[j] + strHex;
            }
            else
            {
                strHex = "0";
            }
			
            return strHex;
        }
        #endregion
    }
}
