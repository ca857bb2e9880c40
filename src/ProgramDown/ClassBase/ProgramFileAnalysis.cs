/*
 * Parses Intel HEX (.HEX/.HXF) and Motorola S-record (.MOT/.MHX) text into a LinkList of code
 * bytes, each keyed by a page address and a position within the page. All the work happens in the
 * constructor. The path is split on "||" into one or two files, and each file is read line by
 * line. Every line's checksum is verified by CheckCheckSum, and each data record's bytes go to
 * AddDataToList. Any error stops parsing at once and is kept in returnresult, so callers must
 * check Returnresult before using FileCodeLink. The StreamReader and the current line are fields
 * shared by the whole parse.
 */
using System;
using System.IO;
using BasicMethod;
using static ProgramDown.ClassBase.ReturnResult;

namespace ProgramDown.ClassBase
{
    /// <summary>
    /// 编程文件解析类
    /// 解析Hex、Mot文件
    /// </summary>
    class ProgramFileAnalysis
    {
        /// <summary>
        /// 返回文件解析的结果信息
        /// </summary>
        private ComReturnResult returnresult;
        /// <summary>
        /// 返回文件转换后的代码链表
        /// </summary>
        private LinkList CodeLinkList;
        /// <summary>
        /// 读文件流
        /// </summary>
        private StreamReader sr;
        /// <summary>
        /// 读文件每一行
        /// </summary>
        private string strReadData;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="path">带扩展名的文件全路径</param>
        public ProgramFileAnalysis(string path)
        {

            string[] files;  //文件集合
            string fileExte;  //文件扩展名
            int DataRecordLength = 0; //数据长度
            string Reco_Type = "";  //数据记录类型
            int addr = 0;  //地址
            int pageAddr = 0;  //页地址（地址去掉低8位）
            int pagePos = 0;  //页内位置（地址低8位）
            string srcData = ""; //数据
            // Every error path overwrites this and returns, so OK after construction means every
            // file was read up to its end or its end record.
            returnresult = ComReturnResult.OK;
            CodeLinkList = new LinkList();

            files = path.Split(new string[] { "||" }, StringSplitOptions.RemoveEmptyEntries);//将文件按||分开可能这个文件或有2个文件

            if (files.Length > 1)
            {
                // A second name is resolved against the first file's folder, so
                // "C:\fw\a.hex||b.mot" makes the second entry "C:\fw\b.mot".
                files[1] = Path.GetDirectoryName(files[0]) + "\\" + files[1];
            }

            for (int i = 0; i < files.Length; i++)
            {
                // The extension is upper-cased, so the match ignores case; a file without an
                // extension gives an empty string and falls to the unsupported branch.
                fileExte = Path.GetExtension(files[i]).ToUpperInvariant();
                #region HEX文件
                if (fileExte == ".HEX" || fileExte == ".HXF")
                {
                    int extenType = 0;
                    string strExtenAddr = "";
                    // This first pass reads only the first line, to set the starting
                    // extended-address mode before the data pass reopens the file.
                    sr = File.OpenText(files[i]);
                    strReadData = sr.ReadLine();
                    #region 首地址
                    if (strReadData != null && strReadData.StartsWith(":"))
                    {
                        // In a line ":LLAAAATT...CC", everything between the colon and the last
                        // two characters is summed and compared with those last two characters.
                        if (!CheckCheckSum(strReadData.Substring(1, strReadData.Length - 3), strReadData.Substring(strReadData.Length - 2), true))
                        {
                            returnresult = ComReturnResult.FILE_LINE_CHECK_ERROR;
                            sr.Close();
                            return;
                        }
                        else
                        {
                            // Characters 7-8 hold the record type; for types 02 and 04, characters
                            // 9-12 hold the four-digit extended address.
                            Reco_Type = strReadData.Substring(7, 2);

                            switch (Reco_Type)
                            {
                                case "00":
                                    extenType = 0;  //hex数据记录类型 00
                                    break;
                                case "02":			//hex数据记录类型 02
                                    extenType = 2;
                                    strExtenAddr = strReadData.Substring(9, 4);
                                    break;
                                case "04":			//hex数据记录类型 04
                                    extenType = 4;
                                    strExtenAddr = strReadData.Substring(9, 4);
                                    break;
                                case "03":			//hex可能存在的数据记录类型 03
                                case "05":			//hex可能存在的数据记录类型 05
                                    // A leading type 03 or 05 record is passed over, and the mode
                                    // is taken from the next line instead; its type is read as a
                                    // decimal number, so "04" gives 4.
                                    strReadData = sr.ReadLine();
                                    if (strReadData.Substring(0, 1) == ":")
                                    {
                                        extenType = Convert.ToInt32(strReadData.Substring(7, 2));
                                        strExtenAddr = strReadData.Substring(9, 4);
                                    }
                                    else
                                    {
                                        returnresult = ComReturnResult.FILE_LAYOUT_ERROR;
                                        sr.Close();
                                        return;
                                    }
                                    break;
                                default:
                                    extenType = 0;
                                    break;
                            }
                        }
                    }
                    else
                    {
                        returnresult = ComReturnResult.FILE_LAYOUT_ERROR;
                        sr.Close();
                        return;
                    }
                    sr.Close();
                    #endregion

                    #region 数据
                    // Reopening starts again at the first line while keeping the extenType and
                    // strExtenAddr found by the first pass.
                    sr = File.OpenText(files[i]);
                    strReadData = sr.ReadLine();
                    // Reading stops at end of file, at an empty line, or at a line that begins
                    // with a 0x1A character.
                    while (strReadData != null && strReadData != "" && (byte)strReadData[0] != 0x1A)
                    {
                        if (strReadData.Substring(0, 1) == ":") //冒号开头
                        {
                            if (!CheckCheckSum(strReadData.Substring(1, strReadData.Length - 3), strReadData.Substring(strReadData.Length - 2), true))
                            {
                                returnresult = ComReturnResult.FILE_LINE_CHECK_ERROR;
                                sr.Close();
                                return;
                            }

                            Reco_Type = strReadData.Substring(7, 2);
                            // Type 01 ends the data, and any lines after it are ignored.
                            if (Reco_Type == "01")
                            {
                                break;
                            }
                            else if (Reco_Type == "02" || Reco_Type == "04") //hex数据记录类型 02 04
                            {
                                // An extended-address record found mid-file changes the mode for
                                // every data record that follows it.
                                extenType = Convert.ToInt32(strReadData.Substring(7, 2));
                                strExtenAddr = strReadData.Substring(9, 4);
                                strReadData = sr.ReadLine();
                                continue;
                            }

                            else if (Reco_Type == "03" || Reco_Type == "05")	//hex可能存在的数据记录类型 03 05
                            {
                                // Type 03 and 05 records carry no code and are skipped.
                                strReadData = sr.ReadLine();
                                continue;
                            }

                            try
                            {
                                switch (extenType)
                                {
                                    // Without an extended address, the 16-bit offset is split in
                                    // two: offset "1234" gives page 0x12 and position 0x34.
                                    case 0:
                                        //normal数据记录
                                        pageAddr = Convert.ToInt32(strReadData.Substring(3, 2), 16);
                                        pagePos = Convert.ToInt32(strReadData.Substring(5, 2), 16);
                                        break;
                                    case 2:
                                        //hex数据记录类型 02
                                        string strOffset = strReadData.Substring(3, 4);
                                        // The segment is shifted left four bits by appending a hex
                                        // zero, then the offset is added: segment "1000" and
                                        // offset "0234" give 0x10000 + 0x234 = 0x10234, which is
                                        // written "10234" and splits into page 0x102 and position
                                        // 0x34.
                                        int linearAddr = Convert.ToInt32(strOffset, 16) + Convert.ToInt32(strExtenAddr + "0", 16);
                                        // Padding leaves at least two digits in front of the
                                        // split; for example, 0x34 becomes "0034", which gives
                                        // page 0 and position 0x34.
                                        string strLinearAddr = Convert.ToString(linearAddr, 16).PadLeft(4, '0');
                                        pageAddr = Convert.ToInt32(strLinearAddr.Substring(0, strLinearAddr.Length - 2), 16);
                                        pagePos = Convert.ToInt32(strLinearAddr.Substring(strLinearAddr.Length - 2), 16);
                                        break;
                                    case 4:
                                        //hex数据记录类型 04
                                        string strLowAddr = strReadData.Substring(3, 4);
                                        // The upper 16 bits are placed in front of the offset:
                                        // upper "0001" and offset "2345" give "00012345", which is
                                        // page 0x123 and position 0x45.
                                        string strFullAddr = strExtenAddr + strLowAddr;
                                        pageAddr = Convert.ToInt32(strFullAddr.Substring(0, strFullAddr.Length - 2), 16);
                                        pagePos = Convert.ToInt32(strFullAddr.Substring(strFullAddr.Length - 2), 16);
                                        break;
                                    default:
                                        //normal数据记录
                                        pageAddr = Convert.ToInt32(strReadData.Substring(3, 2), 16);
                                        pagePos = Convert.ToInt32(strReadData.Substring(5, 2), 16);
                                        break;
                                }
                            }
                            catch
                            {
                                // A bad hex digit in the address fields throws, and the throw is
                                // reported as a layout error.
                                returnresult = ComReturnResult.FILE_LAYOUT_ERROR;
                                sr.Close();
                                return;
                            }

                            // Characters 1-2 hold the byte count; the data starts at character 9
                            // and is twice that many characters long.
                            DataRecordLength = Convert.ToInt32(strReadData.Substring(1, 2), 16);
                            srcData = strReadData.Substring(9, DataRecordLength * 2);
                            byte[] data = BasicMethods.StringToBytearr(srcData); //将数据字符串转换成数组
                            CodeLinkList.AddDataToList(data, pageAddr, pagePos, DataRecordLength);
                            strReadData = sr.ReadLine();
                            continue;

                        }
                        else
                        {
                            returnresult = ComReturnResult.FILE_LAYOUT_ERROR;
                            sr.Close();
                            return;
                        }
                    }
                    sr.Close();
                    #endregion
                }
                #endregion
                #region MOT文件
                else if (fileExte == ".MOT" || fileExte == ".MHX")
                {
                    bool rdata_flag = false;		//标记是否是要读的数据
                    sr = File.OpenText(files[i]);
                    strReadData = sr.ReadLine();
                    #region 地址
                    sr.Close();
                    #endregion
                    #region 数据
                    sr = File.OpenText(files[i]);
                    strReadData = sr.ReadLine();
                    while (strReadData != null && strReadData != "" && (byte)strReadData[0] != 0x1A)
                    {
                        if (strReadData.Substring(0, 1) == "S")
                        {
                            rdata_flag = false;
                            // In an S-record "STLL...CC", the sum covers the count, address and
                            // data, from character 2 up to the checksum, and the ones'-complement
                            // rule is applied.
                            if (!CheckCheckSum(strReadData.Substring(2, strReadData.Length - 4), strReadData.Substring(strReadData.Length - 2), false))
                            {
                                returnresult = ComReturnResult.FILE_LINE_CHECK_ERROR;
                                sr.Close();
                                return;
                            }
                            // Only S1, S2 and S3 carry data; every other record type is still
                            // checksummed but then skipped, because rdata_flag stays false.
                            Reco_Type = strReadData.Substring(1, 1);
                            if (Reco_Type == "1")
                            {
                                rdata_flag = true;
                                // S1 has a 2-byte address: its first byte is the page and its
                                // second is the position. The count includes the address and the
                                // checksum, so 3 is subtracted to leave the data length.
                                pageAddr = Convert.ToInt32(strReadData.Substring(4, 2), 16);
                                pagePos = Convert.ToInt32(strReadData.Substring(6, 2), 16);
                                DataRecordLength = Convert.ToInt32(strReadData.Substring(2, 2), 16) - 3;
                            }
                            else if (Reco_Type == "2")
                            {
                                rdata_flag = true;
                                // S2 has a 3-byte address: the upper two bytes form the page and
                                // the last byte the position, so 4 is subtracted from the count.
                                pageAddr = Convert.ToInt32(strReadData.Substring(4, 4), 16);
                                pagePos = Convert.ToInt32(strReadData.Substring(8, 2), 16);
                                DataRecordLength = Convert.ToInt32(strReadData.Substring(2, 2), 16) - 4;
                            }
                            else if (Reco_Type == "3")
                            {
                                rdata_flag = true;
                                // S3 has a 4-byte address: the upper three bytes form the page and
                                // the low byte the position, so 5 is subtracted from the count.
                                pageAddr = Convert.ToInt32(strReadData.Substring(4, 6), 16);
                                pagePos = Convert.ToInt32(strReadData.Substring(10, 2), 16);
                                DataRecordLength = Convert.ToInt32(strReadData.Substring(2, 2), 16) - 5;
                            }

                            if (rdata_flag)
                            {
                                // The data is located from the end of the line, stopping just
                                // before the two checksum characters. For "S113" + "0000" + 32
                                // data digits + "CC", the count 0x13 = 19 gives 16 bytes, and the
                                // line length 42 - 32 - 2 gives a start at index 8.
                                srcData = strReadData.Substring(strReadData.Length - DataRecordLength * 2 - 2, DataRecordLength * 2);
                                byte[] data = BasicMethods.StringToBytearr(srcData); //将数据字符串转换成数组
                                CodeLinkList.AddDataToList(data, pageAddr, pagePos, DataRecordLength);
                            }

                            strReadData = sr.ReadLine();
                            continue;
                        }
                        else
                        {
                            returnresult = ComReturnResult.FILE_LAYOUT_ERROR;
                            sr.Close();
                            return;
                        }
                    }
                    sr.Close();
                    #endregion
                }

                #endregion
                else
                {
                    // This returns without calling RomoveBlankData, so the list keeps whatever
                    // earlier files added.
                    returnresult = ComReturnResult.FILE_EXTEN_UN_SUPORT;
                    return;
                }              
            }
            // This runs only when every file parsed without error, so the data of both files is
            // cleaned together.
            CodeLinkList.RomoveBlankData();
            sr.Close();
        }
        /// <summary>
        /// 返回文件解析的结果信息属性
        /// </summary>
        public ComReturnResult Returnresult
        {
            get
            {
                return returnresult;
            }
        }
        /// <summary>
        /// 返回文件解析后的链表
        /// </summary>
        public LinkList FileCodeLink
        {
            get
            {
                return CodeLinkList;
            }
        }
        /// <summary>
        /// 检查HEX文件的校验和是否正确
        /// </summary>
        /// <param name="data">每行数据，除去冒号和校验码</param>
        /// <param name="cs">该行的校验码</param>
        /// <param name="IsHEX">True为hex文件，False为MOT文件</param>
        /// <returns>True,检验正确；False,校验错误</returns>
        private bool CheckCheckSum(string data, string cs, bool IsHEX)
        {
            bool CheckFlag = false;

            byte checksum = 0;
            byte[] data_hex = BasicMethods.StringToBytearr(data);

            for (int i = 0; i < data_hex.Length; i++)
            {
                // Byte addition wraps modulo 256, so only the low byte of the sum is kept.
                checksum += data_hex[i];
            }
            if (IsHEX)
            {
                // Intel HEX uses the two's complement: bytes summing to 0x3C give 0x100 - 0x3C =
                // 0xC4.
                checksum = (byte)(0x100 - checksum);
            }
            else
            {
                // S-records use the ones' complement: the same sum 0x3C gives 0xFF - 0x3C = 0xC3.
                checksum = (byte)(0xFF - checksum);
            }

            // cs is parsed as hex, so "C4" compares equal to 196.
            if (checksum == Convert.ToInt32(cs, 16))
            {
                CheckFlag = true;
            }

            return CheckFlag;
        }
    }
}
