/*
 * Dialog that turns a chosen Intel HEX firmware file into an encoded .rec file in the same folder.
 * The user picks the file with button1, fills in the hardware version and the key, and presses
 * button2, which runs HexEncrypt. HexEncrypt parses the file with ProgramFileAnalysis and checks
 * the device series stored in the page at address 0x3df against WinMain.DevSeries. It then writes
 * one header line, followed by one line for every page at address 32 or above, each encoded by
 * EncryptData and ending with a checksum. WinMain.Language value 1 selects the Chinese texts and
 * any other value selects English.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ProgramDown;
using ProgramDown.ClassBase;
using static ProgramDown.ClassBase.ReturnResult;
using BasicMethod;
using System.IO;

namespace ProgramDown.Dialog
{
    /// <summary>
    /// 固件加密类
    /// </summary>
    public partial class EnandD : Form
    {
        /// <summary>
        /// Holds the full path picked in button1_Click; textBox2 shows only the file name, so this
        /// field is what HexEncrypt receives.
        /// </summary>
        private string strFilepath;  //文件路径

        public EnandD()
        {
            InitializeComponent();
            if (WinMain.Language == 1)
            {
                this.Name = "EnandDUser";
                this.Text = "固件加密";
            }
            else
            {
                this.Name = "EnandDUser";
                this.Text = "Firmware Encode";
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (WinMain.Language == 1)
            {
                openFileDialog1.Filter = "Hex文件(*.hex)|*.hex;*.hxf";
                openFileDialog1.FileName = "hex文件";
            }
            else
            {
                openFileDialog1.Filter = "Hex file(*.hex)|*.hex;*.hxf";
                openFileDialog1.FileName = "hex file";
            }
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                if (openFileDialog1.FileName == null)
                {
                    if (WinMain.Language == 1)
                    {
                        MessageBox.Show("请选择加密Hex文件！", "提示");
                    }
                    else
                    {
                        MessageBox.Show("Pls select hex file！", "TIPS");
                    }
                    return;
                }
                else
                {
                    strFilepath = openFileDialog1.FileName;
                    textBox2.Text = Path.GetFileName(openFileDialog1.FileName);
                }
            }
        }

        private bool HexEncrypt(string filepath)
        {
            if (WinMain.Language == 1)
            {
                toolStripStatusLabel1.Text = "请等待...";
            }
            else
            {
                toolStripStatusLabel1.Text = "Waiting...";
            }
            toolStripStatusLabel1.ForeColor = Color.Black;
            StreamWriter sw = null;
            try
            {
                // If no file has been picked yet, strFilepath is null and the user is asked to
                // choose one.
                if (filepath == null || filepath == "")
                {
                    if (WinMain.Language == 1)
                    {
                        MessageBox.Show("请选择加密Hex文件！", "提示");
                    }
                    else
                    {
                        MessageBox.Show("Pls select hex file！", "TIPS");
                    }
                    return false;
                }
                ProgramFileAnalysis pfa = new ProgramFileAnalysis(filepath);
                // The page count is read before the parse result is checked, and nLen later
                // subtracts pages below address 32 from it.
                int hexLength = pfa.FileCodeLink.GetListLength();
                this.Refresh();
                // The output name comes from the dialog's file name, and the output goes beside
                // the source: "fw.hex" gives "fw.rec".
                string fileName = Path.GetFileNameWithoutExtension(openFileDialog1.FileName);
                string recFileName = fileName + ".rec";
                // Deleting first makes AppendText start a new file rather than extend an old one;
                // File.Delete does nothing when the file is absent.
                File.Delete(Path.GetDirectoryName(openFileDialog1.FileName) + "\\" + recFileName);
                sw = File.AppendText(Path.GetDirectoryName(openFileDialog1.FileName) + "\\" + recFileName);
                switch (pfa.Returnresult)
                {

                    case ComReturnResult.OK:
                        LinkList ll = pfa.FileCodeLink;
                        Node node = ll.Head;
                        // One line's buffer holds the 256 bytes of a page followed by 3 address
                        // bytes.
                        byte[] block = new byte[16 * 16 + 3];
                        int addr;
                        int devSeries = 0;

                        int nLen = 0;
                        Node scanNode = ll.Head;

                        bool headerWritten = false;
                        //判断芯片系列和EP头地址-------------------------------
                        while (scanNode != null)
                        {
                            addr = scanNode.Address;
                            // The device series is read big-endian from bytes 236-239 of this
                            // page: bytes 00 01 02 03 give 0x00010203.
                            if (addr == 0x3df)
                            {
                                devSeries = scanNode.Data[236];
                                devSeries <<= 8;
                                devSeries += scanNode.Data[237];
                                devSeries <<= 8;
                                devSeries += scanNode.Data[238];
                                devSeries <<= 8;
                                devSeries += scanNode.Data[239];
                                // A mismatch stops before any line is written. When no page 0x3df
                                // exists, devSeries stays 0 and no check is made.
                                if (devSeries != WinMain.DevSeries)
                                {
                                    if (WinMain.Language == 1)
                                    {
                                        MessageBox.Show("固件与上位机不匹配！", "提示");
                                    }
                                    else
                                    {
                                        MessageBox.Show("The file is unmatched to PC software！", "TIPS");
                                    }
                                    sw.Close();
                                    return false;
                                }
                                break;
                            }
                            else
                            {
                                scanNode = scanNode.Next;
                            }
                        }
                        //---------------------------------------------------

                        while (node != null)
                        {
                            addr = node.Address;
                            // The header is written once, just before the first page at address 32
                            // or above. Pages below 32 are never written; those met before the
                            // header are counted in nLen.
                            if (addr >= 32 && headerWritten == false)
                            {
                                headerWritten = true;
                                // The hardware-version text is passed to
                                // EAndD.EnscryptAndDecrypt.Encrypt, and the length of the result
                                // is stored in the header.
                                string hardwareCipher = EAndD.EnscryptAndDecrypt.Encrypt(textBox3.Text);
                                hexLength -= nLen;
                                // The header is a fixed prefix, then devSeries as 8 hex digits,
                                // the page count as 4, the cipher length as 2, the cipher itself,
                                // and a fixed suffix.
                                sw.WriteLine(":5b8044b046a285d6f43ac3046608634af8fe7c77d" +
                                    Convert.ToString(devSeries, 16).PadLeft(8, '0') +
                                    Convert.ToString(hexLength, 16).PadLeft(4, '0') +
                                    Convert.ToString(hardwareCipher.Length, 16).PadLeft(2, '0') +
                                    hardwareCipher +
                                    "3386b6335d10321926325186873200574665331e86a733004e4617331402d31446a5337046b5336c02ce149646153346465733183f2f2f29b8001e46b53315a690b6aabbf22d053302811496866533865633195d1032d746a7332e26322286872d46573333b6793264331c5d362dda8d10968691001b5d7133deb611d22fc2293f2d48b69f44b6e348b69d2d6732734846734a46734a860ec52c300548006344467344467344860ec52c3005444a46b533795a301a485448326f331f4a7a447844b629c6001c8f33917a48746768b629c6020f1702e31402f71444184419b6634");
                            }
                            if (addr >= 32)
                            {

                                byte[] data = node.Data;
                                int i;
                                // Only the first 256 bytes of each page are copied; a shorter Data
                                // array throws, and the catch below handles it.
                                for (i = 0; i < 256; i++)
                                {
                                    block[i] = data[i];
                                }
                                // The address is stored little-endian in 3 bytes: address 0x1234
                                // gives 34 12 00.
                                block[256] = (byte)addr;
                                block[257] = (byte)(addr >> 8);
                                block[258] = (byte)(addr >> 16);
                                // Spaces are removed, so EncryptData receives a plain hex string.
                                string line = EncryptData(BasicMethod.BasicMethods.BytearrToString(block).Replace(" ", ""));
                                line = ":" + line;
                                // The detect code is computed over the encoded text without its
                                // leading colon and appended as lowercase hex, padded to at least
                                // two digits.
                                string checksum = Convert.ToString(BasicMethods.GetDetectCode(line.Substring(1)), 16).PadLeft(2, '0');
                                line += checksum;
                                sw.WriteLine(line);
                            }
                            else
                            {
                                nLen++;
                            }

                            node = node.Next;
                        }
                        break;
                    case ComReturnResult.FILE_EXTEN_UN_SUPORT:

                        break;
                    case ComReturnResult.FILE_LAYOUT_ERROR:

                        break;
                    case ComReturnResult.FILE_LINE_CHECK_ERROR:

                        break;

                }
                sw.Close();
                // A file that did not parse gives no firmware: the failure is reported.
                return pfa.Returnresult == ComReturnResult.OK;
            }
            catch
            {
                // Any exception from parsing, file access or encoding lands here: the writer is
                // closed if it was opened, and the status turns red.
                if (sw != null)
                    sw.Close();
                if (WinMain.Language == 1)
                {
                    toolStripStatusLabel1.Text = "加密失败";
                }
                else
                {
                    toolStripStatusLabel1.Text = "Encode fail!";
                }
                toolStripStatusLabel1.ForeColor = Color.Red;

                return false;
            }
        }


        /// <summary>
        /// XORs each byte with the 4-byte key in textBox1, repeating the key along the data; with
        /// key 11 22 33 44, byte 5 uses key[5 % 4] = 0x22, so 0x00 becomes 0x22. XOR with the same
        /// key again restores the original bytes.
        /// </summary>
        private string EncryptData(string oldData)
        {
            byte[] data = BasicMethod.BasicMethods.StringToBytearr(oldData);
            byte[] cipher = new byte[data.Length];
            // key[i % 4] needs at least four key bytes, which the eight-character check in
            // button2_Click provides for a hex key.
            byte[] key = BasicMethod.BasicMethods.StringToBytearr(textBox1.Text);
            for (int i = 0; i < data.Length; i++)
            {
                cipher[i] = (byte)(data[i] ^ key[i % 4]);
            }
            return BasicMethod.BasicMethods.BytearrToString(cipher).Replace(" ", "");
        }
        /// <summary>
        /// Checks the key length, runs HexEncrypt on the picked path, and reports the result in a
        /// message box and the status bar.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            // The key is four bytes: eight hex digits, as many as the field takes.
            if (textBox1.Text.Length < 8)
            {
                if (WinMain.Language == 1)
                {
                    MessageBox.Show("请输入密钥！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show("Pls input Password！", "TIPS", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return;
            }

            // HexEncrypt shows its own messages for a missing file or a device mismatch; only the
            // final status is set here.
            if (HexEncrypt(strFilepath))
            {

                if (WinMain.Language == 1)
                {
                    MessageBox.Show("生成成功！", "提示");
                    toolStripStatusLabel1.Text = "生成成功！";
                }
                else
                {
                    MessageBox.Show("Success！", "TIPS");
                    toolStripStatusLabel1.Text = "File generated successfully ！";
                }
                toolStripStatusLabel1.ForeColor = Color.Green;
            }
            else
            {
                if (WinMain.Language == 1)
                {
                    toolStripStatusLabel1.Text = "生成失败！";
                }
                else
                {
                    toolStripStatusLabel1.Text = "File generated fail！";
                }
                toolStripStatusLabel1.ForeColor = Color.Red;
            }
        }
    }
}
