/*
 * Sets up the main form's programming options for the chip the user selects. button3_Click opens
 * the MCUSelect dialog. If the dialog is not cancelled and strArrayFlashInf is present, it calls
 * InitDisplayForMcuChanged and then shows strMCUName. InitDisplayForMcuChanged first applies
 * shared defaults and calls GetCodeFlashAndDataFlash. It then branches on the first two characters
 * of StrMcuFeatureCode. Each branch enables, hides, relabels and fills the interface, clock,
 * option, erase and address controls, using CodeFlashSum and DataFlashSum for the erase labels and
 * the start and end address text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MessageBoxEx;
using ProgramDown.Dialog;

namespace ProgramDown
{
    public partial class WinMain : Form
	{
        #region 界面初始化设定
        /// <summary>
        /// Resets the option controls whenever the chosen chip changes. Controls a branch does not
        /// touch keep either the defaults set at the top or whatever the previous chip left them
        /// as. That matters most in the fallback branch, which leaves the ID box layout and the
        /// clock list alone.
        /// </summary>
        private void InitDisplayForMcuChanged()
        {
            // These defaults run before the branch, so each branch only needs to set what differs
            // from them; a branch may still override any of them afterwards.
            checkBoxNoBound.Enabled = true;
            checkBoxNoBound.Checked = true;
            txtLeftNumber.Enabled = false;
            txtLeftNumber.Text = "000000";
            txtProgramdelay.Enabled = true;
            txtProgramdelay.Text = "1";
            checkBox3.Enabled = true;
            checkBox3.Checked = true;
            // Serial numbering starts unchecked, with its address, increment and current-serial
            // boxes disabled. The branches below still fill txtStartADD and txtEndADD, so the text
            // is ready when those boxes are enabled.
            chkSerialNumberControl.Enabled = true;
            chkSerialNumberControl.Checked = false;
            txtEndADD.Enabled = false;
            txtStartADD.Enabled = false;
            txtIncrement.Enabled = false;
            txtCurrentSerial.Enabled = false;
            chkDisableAddCtr.Checked = false;
            chkDisableAddCtr.Enabled = false;
            // radioButton2 is checked while disabled, so it stays the selected choice in its group
            // until other code enables the group.
            radioButton2.Enabled = false;
            radioButton2.Checked = true;
            radioButton1.Enabled = false;
            radioButton7.Enabled = false;
            comboBox1.Enabled = true;
            // Index 0 is the default for every chip except the "09" branch, which moves it to
            // index 1 after this line.
            comboBox1.SelectedIndex = 0;

            // The increment is written as 8 hex digits and the current serial as 16, both with a
            // 0x prefix and starting at 1.
            txtIncrement.Text = "0x00000001";
            txtCurrentSerial.Text = "0x0000000000000001";
            // The labels are shown here by default. The "06", "07", "08", "0a"/"0b" and "09"
            // branches hide them again, together with comboBox5 and comboBox4.
            label11.Visible = true;
            label12.Visible = true;
            // The V850 and D1A_H branches hide the Block erase choice; the others only enable it.
            radioButton5.Visible = true;

            groupBox2.Visible = true; //芯片属性显示

            // Its comment says it computes the CodeFlash and DataFlash block counts. Keep the call
            // ahead of the branch, which reads CodeFlashSum and DataFlashSum in nearly every case.
            GetCodeFlashAndDataFlash(); //计算CodeFlash块数和DataFlash块数

            // The match is an exact, case-sensitive string compare: "0a" matches but "0A" falls to
            // the final else. Substring throws if the code has fewer than two characters. When
            // this method runs from button3_Click, that exception lands in the handler's catch.
            if (StrMcuFeatureCode.Substring(0, 2) == "00") //R5F100LE
            {
                // The ID box is laid out for 14 hex digits and pre-filled with 14 F characters.
                // MaxLength only limits typing, so the programmatic text is not cut.
                txtIDcode.Location = new Point(43, 33);
                txtIDcode.MaxLength = 14;
                txtIDcode.Size = new Size(102, 21);
                txtIDcode.Enabled = false;
                txtIDcode.Text = "FFFFFFFFFFFFFF";
                // Within the "00" to "03" group, only this branch enables both interface choices,
                // checks radioButton3 and shows radioButton4.
                radioButton3.Enabled = true;
                radioButton3.Checked = true;
                radioButton4.Visible = true;
                radioButton4.Enabled = true;
                radioButton3.Text = "UART";
                radioButton4.Text = "CSI";
                // The external-clock box starts unchecked, and the clock list stays disabled.
                chkextClock.Enabled = true;
                chkextClock.Checked = false;
                cmbertClock.Enabled = false;

                // The fifth character must be a decimal digit: Convert.ToInt32 throws
                // FormatException on a letter, and Substring needs at least five characters. For
                // example, "9" gives 9, which is at least 8, so the list with the internal
                // oscillator entry is used.
                if (Convert.ToInt32(StrMcuFeatureCode.Substring(4, 1)) >= 8) //1F-8F
                {
                    cmbertClock.Items.Clear();
                    if (Language == 1)
                    {
                        // The first entry is the internal-oscillator label, in Chinese when
                        // Language is 1 and in English otherwise. The numeric entries are the same
                        // in both languages.
                        cmbertClock.Items.AddRange(new object[] { "内部晶振", "4", "6", "8", "10", "20" });
                    }
                    else
                    {
                        cmbertClock.Items.AddRange(new object[] { "internal osc", "4", "6", "8", "10", "20" });
                    }
                    // Index 0 selects the internal-oscillator entry.
                    cmbertClock.SelectedIndex = 0;
                }
                else //08,0C
                {
                    cmbertClock.Items.Clear();
                    // Without the oscillator entry, index 3 selects "10".
                    cmbertClock.Items.AddRange(new object[] { "4", "6", "8", "10", "20" });
                    cmbertClock.SelectedIndex = 3;
                }
                // checkBox8, 9, 10 and 12 start enabled and unchecked, and checkBox11 is disabled.
                // comboBox8 and comboBox7 are disabled in this branch.
                checkBox8.Enabled = true;
                checkBox8.Checked = false;
                checkBox9.Enabled = true;
                checkBox9.Checked = false;
                checkBox10.Enabled = true;
                checkBox10.Checked = false;
                checkBox11.Enabled = false;
                checkBox12.Enabled = true;
                checkBox12.Checked = false;
                comboBox8.Enabled = false;
                comboBox7.Enabled = false;
                // iniStartAndEnd gets CodeFlashSum unchanged here. The "01" branch passes four
                // times the count, and the "02" branch may pass half of it.
                iniStartAndEnd(CodeFlashSum, 0);
                // checkBox2 and checkBox4 are hidden here; only the "08" and "0a"/"0b" branches
                // show them.
                checkBox2.Visible = false;
                checkBox4.Visible = false;
                checkBox2.Enabled = false;
                checkBox4.Enabled = false;
                // radioButton6 is always the checked erase choice after a chip change. Its label
                // depends on whether data flash exists.
                radioButton6.Enabled = true;
                radioButton6.Checked = true;
                comboBox5.Visible = true;
                comboBox4.Visible = true;
               
                // With no data flash, radioButton6 reads "Chip" and radioButton5 reads "Block",
                // and radioButton8 and checkBox1 are hidden. Otherwise the labels become
                // "CodeDataFlash" and "CodeFlash", and radioButton8 and checkBox1 are shown.
                if(DataFlashSum == 0)  //无DataFlash
                {
                    radioButton6.Text = "Chip";
                    radioButton5.Text = "Block";
                    radioButton5.Enabled = true;
                    radioButton8.Visible = false;
                    radioButton8.Enabled = false;
                    radioButton8.Checked = false;
                    checkBox1.Visible = false;
                }
                else
                {
                    radioButton6.Text = "CodeDataFlash";
                    radioButton5.Visible = true;
                    radioButton5.Text = "CodeFlash";
                    radioButton5.Enabled = true;
                    radioButton8.Visible = true;
                    radioButton8.Enabled = true;
                    radioButton8.Checked = false; //默认选择CodeFlash
                    checkBox1.Visible = true;
                    checkBox1.Enabled = true;
                }
                // comboBox5 and comboBox4 are shown but disabled.
                comboBox5.Enabled = false;
                comboBox4.Enabled = false;
                // The address pair is the last 8 bytes of code flash, with CodeFlashSum taken as
                // 1024-byte units. For example, CodeFlashSum 64 gives 65536, so the start is
                // 0x0000FFF8 and the end is 0x0000FFFF. Both are 8 upper-case hex digits.
                txtStartADD.Text = "0x" + Convert.ToString((CodeFlashSum * 1024) - 8, 16).PadLeft(8, '0').ToUpperInvariant();
                txtEndADD.Text = "0x" + Convert.ToString((CodeFlashSum * 1024) - 1, 16).PadLeft(8, '0').ToUpperInvariant();
            }
            else if (StrMcuFeatureCode.Substring(0, 2) == "01")//R5F100LF
            {
                txtIDcode.Location = new Point(43, 33);
                txtIDcode.MaxLength = 14;
                txtIDcode.Size = new Size(102, 21);
                txtIDcode.Enabled = false;
                txtIDcode.Text = "FFFFFFFFFFFFFF";
                // Both interface choices are disabled and radioButton4 is hidden. chkextClock is
                // disabled and cmbertClock is not rebuilt, so the clock list keeps the items from
                // the previously selected chip.
                radioButton3.Enabled = false;
                radioButton4.Enabled = false;
                radioButton4.Visible = false;
                radioButton3.Text = "UART";
                radioButton4.Text = "CSI";
                chkextClock.Enabled = false;
                cmbertClock.Enabled = false;
                checkBox8.Enabled = true;
                checkBox8.Checked = false;
                checkBox9.Enabled = true;
                checkBox9.Checked = false;
                checkBox10.Enabled = true;
                checkBox10.Checked = false;
                checkBox11.Enabled = false;
                checkBox12.Enabled = false;
                comboBox8.Enabled = false;
                comboBox7.Enabled = false;
                // The argument is four times the block count; for example, CodeFlashSum 16 passes
                // 64.
                iniStartAndEnd(CodeFlashSum * 4, 0);
                checkBox2.Visible = false;
                checkBox4.Visible = false;
                checkBox2.Enabled = false;
                checkBox4.Enabled = false;
                radioButton6.Enabled = true;
                radioButton6.Checked = true;
                comboBox5.Visible = true;
                comboBox4.Visible = true;
                // The same data-flash split as the "00" branch. The extra Visible sets on
                // comboBox5 and comboBox4 repeat the ones just above.
                if (DataFlashSum == 0)  //无DataFlash
                {
                    radioButton6.Text = "Chip";
                    radioButton5.Text = "Block";
                    radioButton5.Enabled = true;
                    radioButton8.Visible = false;
                    radioButton8.Enabled = false;
                    radioButton8.Checked = false;
                    checkBox1.Visible = false;
                    comboBox5.Visible = true;
                    comboBox4.Visible = true;
                }
                else
                {
                    radioButton6.Text = "CodeDataFlash";
                    radioButton5.Visible = true;
                    radioButton5.Text = "CodeFlash";
                    radioButton5.Enabled = true;
                    radioButton8.Visible = true;
                    radioButton8.Enabled = true;
                    radioButton8.Checked = false; //默认选择CodeFlash
                    checkBox1.Visible = true;
                    checkBox1.Enabled = true;
                }
                comboBox5.Enabled = false;
                comboBox4.Enabled = false;
                // Same last-8-bytes address rule as the "00" branch.
                txtStartADD.Text = "0x" + Convert.ToString((CodeFlashSum * 1024) - 8, 16).PadLeft(8, '0').ToUpperInvariant();
                txtEndADD.Text = "0x" + Convert.ToString((CodeFlashSum * 1024) - 1, 16).PadLeft(8, '0').ToUpperInvariant();
            }
            else if (StrMcuFeatureCode.Substring(0, 2) == "02")//R5F100LG
            {
                txtIDcode.Location = new Point(43, 33);
                txtIDcode.MaxLength = 14;
                txtIDcode.Size = new Size(102, 21);
                txtIDcode.Enabled = false;
                txtIDcode.Text = "FFFFFFFFFFFFFF";
                // Both interface choices are disabled, and the clock controls are left unbuilt as
                // in "01".
                radioButton3.Enabled = false;
                radioButton4.Enabled = false;
                radioButton4.Visible = false;
                radioButton3.Text = "UART";
                radioButton4.Text = "CSI";
                chkextClock.Enabled = false;
                cmbertClock.Enabled = false;
                checkBox8.Enabled = true;
                checkBox8.Checked = false;
                checkBox9.Enabled = true;
                checkBox9.Checked = false;
                checkBox10.Enabled = true;
                checkBox10.Checked = false;
 
                checkBox11.Enabled = false;
                checkBox12.Enabled = true;
                checkBox12.Checked = false;
                // comboBox8 and comboBox7 are enabled only in this branch and in "05".
                comboBox8.Enabled = true;
                comboBox7.Enabled = true;
                // When characters 3 and 4 of the code are "52", half the block count is passed.
                // This uses integer division, so 256 passes 128 and an odd count such as 5 passes
                // 2. The code must have at least four characters.
                if(StrMcuFeatureCode.Substring(2, 2) == "52")
                {
                    iniStartAndEnd(CodeFlashSum / 2, 0);
                }
                else
                {
                    iniStartAndEnd(CodeFlashSum, 0);
                }
                checkBox2.Visible = false;
                checkBox4.Visible = false;
                checkBox2.Enabled = false;
                checkBox4.Enabled = false;
                radioButton6.Enabled = true;
                radioButton6.Checked = true;
                comboBox5.Visible = true;
                comboBox4.Visible = true;
                if (DataFlashSum == 0)  //无DataFlash
                {
                    radioButton6.Text = "Chip";
                    radioButton5.Text = "Block";
                    radioButton5.Enabled = true;
                    radioButton8.Visible = false;
                    radioButton8.Enabled = false;
                    radioButton8.Checked = false;
                    checkBox1.Visible = false;
                }
                else
                {
                    radioButton6.Text = "CodeDataFlash";
                    radioButton5.Visible = true;
                    radioButton5.Text = "CodeFlash";
                    radioButton5.Enabled = true;
                    radioButton8.Visible = true;
                    radioButton8.Enabled = true;
                    radioButton8.Checked = false; //默认选择CodeFlash
                    checkBox1.Visible = true;
                    checkBox1.Enabled = true;
                }
                comboBox5.Enabled = false;
                comboBox4.Enabled = false;
                txtStartADD.Text = "0x" + Convert.ToString((CodeFlashSum * 1024) - 8, 16).PadLeft(8, '0').ToUpperInvariant();
                txtEndADD.Text = "0x" + Convert.ToString((CodeFlashSum * 1024) - 1, 16).PadLeft(8, '0').ToUpperInvariant();
            }
            else if (StrMcuFeatureCode.Substring(0, 2) == "03")//R5F100LC
            {
                txtIDcode.Location = new Point(43, 33);
                txtIDcode.MaxLength = 14;
                txtIDcode.Size = new Size(102, 21);
                txtIDcode.Enabled = false;
                txtIDcode.Text = "FFFFFFFFFFFFFF";
                // Both interface choices are disabled.
                radioButton3.Enabled = false;
                radioButton4.Enabled = false;
                radioButton4.Visible = false;
                radioButton3.Text = "UART";
                radioButton4.Text = "CSI";
                // The external clock can be ticked, but the list is rebuilt without an
                // internal-oscillator entry. Index 3 selects "10".
                chkextClock.Enabled = true;
                chkextClock.Checked = false;
                cmbertClock.Enabled = false;
                cmbertClock.Items.Clear();
                cmbertClock.Items.AddRange(new object[] {"4", "6", "8", "10", "20" });
                cmbertClock.SelectedIndex = 3;
                checkBox8.Enabled = true;
                checkBox8.Checked = false;
                checkBox9.Enabled = true;
                checkBox9.Checked = false;
                checkBox10.Enabled = true;
                checkBox10.Checked = false;
                checkBox11.Enabled = false;
                checkBox12.Enabled = true;
                checkBox12.Checked = false;
                comboBox8.Enabled = false;
                comboBox7.Enabled = false;
                iniStartAndEnd(CodeFlashSum, 0);
                checkBox2.Visible = false;
                checkBox4.Visible = false;
                checkBox2.Enabled = false;
                checkBox4.Enabled = false;
                radioButton6.Enabled = true;
                radioButton6.Checked = true;
                comboBox5.Visible = true;
                comboBox4.Visible = true;
                if (DataFlashSum == 0)  //无DataFlash
                {
                    radioButton6.Text = "Chip";
                    radioButton5.Text = "Block";
                    radioButton5.Enabled = true;
                    radioButton8.Visible = false;
                    radioButton8.Enabled = false;
                    radioButton8.Checked = false;
                    checkBox1.Visible = false;
                }
                else
                {
                    radioButton6.Text = "CodeDataFlash";
                    radioButton5.Visible = true;
                    radioButton5.Text = "CodeFlash";
                    radioButton5.Enabled = true;
                    radioButton8.Visible = true;
                    radioButton8.Enabled = true;
                    radioButton8.Checked = false; //默认选择CodeFlash
                    checkBox1.Visible = true;
                    checkBox1.Enabled = true;
                }
                comboBox5.Enabled = false;
                comboBox4.Enabled = false;
                txtStartADD.Text = "0x" + Convert.ToString((CodeFlashSum * 1024) - 8, 16).PadLeft(8, '0').ToUpperInvariant();
                txtEndADD.Text = "0x" + Convert.ToString((CodeFlashSum * 1024) - 1, 16).PadLeft(8, '0').ToUpperInvariant();
            }
            else if (StrMcuFeatureCode.Substring(0, 2) == "05")//RL78/F13
            {
                txtIDcode.Location = new Point(43, 33);
                txtIDcode.MaxLength = 14;
                txtIDcode.Size = new Size(102, 21);
                txtIDcode.Enabled = false;
                txtIDcode.Text = "FFFFFFFFFFFFFF";
                // Both interface choices are enabled, with language-dependent labels for one-wire
                // and UART modes.
                radioButton3.Enabled = true;
                radioButton3.Checked = true;
                radioButton4.Visible = true;
                radioButton4.Enabled = true;
                if (Language == 1)
                {
                    radioButton3.Text = "单线模式";
                    radioButton4.Text = "UART模式";
                }
                else
                {
                    radioButton3.Text = "One wire";
                    radioButton4.Text = "UART";
                }
                chkextClock.Checked = false;
                chkextClock.Enabled = false;
                cmbertClock.Enabled = false;
                // Unlike the "00" to "03" branches, checkBox8 is disabled here.
                checkBox8.Enabled = false;
                checkBox8.Checked = false;
                checkBox9.Enabled = true;
                checkBox9.Checked = false;
                checkBox10.Enabled = true;
                checkBox10.Checked = false;
                checkBox11.Enabled = false;
                checkBox12.Enabled = true;
                checkBox12.Checked = false;
                comboBox8.Enabled = true;
                comboBox7.Enabled = true;
                iniStartAndEnd(CodeFlashSum, 0);
                checkBox2.Visible = false;
                checkBox4.Visible = false;
                checkBox2.Enabled = false;
                checkBox4.Enabled = false;
                radioButton6.Enabled = true;
                radioButton6.Checked = true;
                comboBox5.Visible = true;
                comboBox4.Visible = true;
                if (DataFlashSum == 0)  //无DataFlash
                {
                    radioButton6.Text = "Chip";
                    radioButton5.Text = "Block";
                    radioButton5.Visible = true;
                    radioButton5.Enabled = true;
                    radioButton8.Visible = false;
                    radioButton8.Enabled = false;
                    radioButton8.Checked = false;
                    checkBox1.Visible = false;
                }
                else
                {
                    radioButton6.Text = "CodeDataFlash";
                    radioButton5.Visible = true;
                    radioButton5.Text = "CodeFlash";
                    radioButton5.Enabled = true;
                    radioButton8.Visible = true;
                    radioButton8.Enabled = true;
                    radioButton8.Checked = false; //默认选择CodeFlash
                    checkBox1.Visible = true;
                    checkBox1.Enabled = true;
                }
                comboBox5.Enabled = false;
                comboBox4.Enabled = false;
                txtStartADD.Text = "0x" + Convert.ToString((CodeFlashSum * 1024) - 8, 16).PadLeft(8, '0').ToUpperInvariant();
                txtEndADD.Text = "0x" + Convert.ToString((CodeFlashSum * 1024) - 1, 16).PadLeft(8, '0').ToUpperInvariant();
            }
            else if (StrMcuFeatureCode.Substring(0, 2) == "06")  //V850ES00
            {
                // Both V850 branches make the ID box editable, and neither calls iniStartAndEnd.
                txtIDcode.Location = new Point(43, 33);
                txtIDcode.MaxLength = 14;
                txtIDcode.Size = new Size(102, 21);
                txtIDcode.Enabled = true;
                txtIDcode.Text = "FFFFFFFFFFFFFF";
                radioButton3.Enabled = true;
                radioButton3.Checked = true;
                // Only radioButton3 is offered; radioButton4 gets a label but stays hidden and
                // disabled.
                radioButton4.Visible = false;
                radioButton4.Enabled = false;
                if (Language == 1)
                {
                    radioButton3.Text = "单线模式";
                    radioButton4.Text = "UART模式";
                }
                else
                {
                    radioButton3.Text = "One wire";
                    radioButton4.Text = "UART";
                }
                chkextClock.Enabled = false;
                cmbertClock.Enabled = false;
                chkextClock.Checked = false;
                // checkBox8 through checkBox12 and comboBox8 and comboBox7 are all disabled.
                checkBox8.Enabled = false;
                checkBox8.Checked = false;
                checkBox9.Enabled = false;
                checkBox9.Checked = false;
                checkBox10.Enabled = false;
                checkBox10.Checked = false;
                checkBox11.Enabled = false;
                checkBox12.Enabled = false;
                checkBox12.Checked = false;
                comboBox8.Enabled = false;
                comboBox7.Enabled = false;
                checkBox2.Visible = false;
                checkBox4.Visible = false;
                checkBox2.Enabled = false;
                checkBox4.Enabled = false;
                radioButton6.Enabled = true;
                radioButton6.Checked = true;
                // checkBox1, the range labels and comboBox5 and comboBox4 are hidden whatever the
                // data flash count.
                checkBox1.Visible = false;
                label11.Visible = false;
                label12.Visible = false;
                comboBox5.Visible = false;
                comboBox4.Visible = false;
                // With no data flash, only "Chip" remains, because radioButton5 and radioButton8
                // are hidden. Otherwise both come back with the CodeFlash labels, and radioButton8
                // is left unchecked.
                if (DataFlashSum == 0)  //无DataFlash
                {
                    radioButton6.Text = "Chip";
                    radioButton8.Visible = false;
                    radioButton5.Visible = false;
                    radioButton5.Enabled = false;
                    radioButton8.Enabled = false;
                    radioButton8.Checked = false;
                }
                else
                {
                    radioButton8.Visible = true;
                    radioButton5.Visible = true;
                    radioButton6.Text = "CodeDataFlash";
                    radioButton5.Text = "CodeFlash";
                    radioButton5.Enabled = true;
                    radioButton8.Enabled = true;
                    radioButton8.Checked = false; //默认选择CodeFlash
                    // checkBox1 stays hidden from the line above; it is only disabled here.
                    checkBox1.Enabled = false;
                }
                comboBox5.Enabled = false;
                comboBox4.Enabled = false;
                // For more than 48 blocks, the last-8-bytes address is shifted up by 0x4000. For
                // example, 64 gives 0xFFF8 + 0x4000, so the range is 0x00013FF8 to 0x00013FFF.
                // With 48 or fewer blocks, the fixed range 0x0000FFD4 to 0x0000FFDB is used.
                if (CodeFlashSum > 48)
                {
                    txtStartADD.Text = "0x" + Convert.ToString((CodeFlashSum * 1024) - 8 + 0x4000, 16).PadLeft(8, '0').ToUpperInvariant();
                    txtEndADD.Text = "0x" + Convert.ToString((CodeFlashSum * 1024) - 1 + 0x4000, 16).PadLeft(8, '0').ToUpperInvariant();
                }
                else
                {
                    txtStartADD.Text = "0x" + "0000FFD4";
                    txtEndADD.Text = "0x" + "0000FFDB";
                }
            }
            else if (StrMcuFeatureCode.Substring(0, 2) == "07")  //V850ES30
            {
                // Like "06", except that both interface choices are shown and enabled, with
                // clock-sync and one-line-async labels.
                txtIDcode.Location = new Point(43, 33);
                txtIDcode.MaxLength = 14;
                txtIDcode.Size = new Size(102, 21);
                txtIDcode.Enabled = true;
                txtIDcode.Text = "FFFFFFFFFFFFFF";
                radioButton3.Enabled = true;
                radioButton3.Checked = true;
                radioButton4.Visible = true;
                radioButton4.Enabled = true;
                if (Language == 1)
                {
                    radioButton3.Text = "时钟同步";
                    radioButton4.Text = "单线异步";
                }
                else
                {
                    radioButton3.Text = "clock sync";
                    radioButton4.Text = "1line async";
                }
                chkextClock.Enabled = false;
                cmbertClock.Enabled = false;
                chkextClock.Checked = false;
                checkBox8.Enabled = false;
                checkBox8.Checked = false;
                checkBox9.Enabled = false;
                checkBox9.Checked = false;
                checkBox10.Enabled = false;
                checkBox10.Checked = false;
                checkBox11.Enabled = false;
                checkBox12.Enabled = false;
                checkBox12.Checked = false;
                comboBox8.Enabled = false;
                comboBox7.Enabled = false;
                checkBox2.Visible = false;
                checkBox4.Visible = false;
                checkBox2.Enabled = false;
                checkBox4.Enabled = false;
                radioButton6.Enabled = true;
                radioButton6.Checked = true;
                checkBox1.Visible = false;
                label11.Visible = false;
                label12.Visible = false;
                comboBox5.Visible = false;
                comboBox4.Visible = false;
                // Same data-flash handling as the "06" branch.
                if (DataFlashSum == 0)  //无DataFlash
                {
                    radioButton6.Text = "Chip";
                    radioButton8.Visible = false;
                    radioButton5.Visible = false;
                    radioButton5.Enabled = false;
                    radioButton8.Enabled = false;
                    radioButton8.Checked = false;
                }
                else
                {
                    radioButton8.Visible = true;
                    radioButton5.Visible = true;
                    radioButton6.Text = "CodeDataFlash";
                    radioButton5.Text = "CodeFlash";
                    radioButton5.Enabled = true;
                    radioButton8.Enabled = true;
                    radioButton8.Checked = false; //默认选择CodeFlash
                    checkBox1.Enabled = false;
                }
                comboBox5.Enabled = false;
                comboBox4.Enabled = false;
                // The address range is fixed and does not depend on CodeFlashSum. The "08" and
                // "0a"/"0b" branches use the same pair.
                txtStartADD.Text = "0x" + "000FFDF8";
                txtEndADD.Text = "0x" + "000FFDFF";
            }
            else if (StrMcuFeatureCode.Substring(0, 2) == "08")  //RL78/D1A
            {
                // The ID box is widened to 200 and moved to x 0 so it can hold 32 hex digits. It
                // is pre-filled with 32 F characters and left editable.
                txtIDcode.Location = new Point(0, 33);
                txtIDcode.MaxLength = 32;
                txtIDcode.Size = new Size(200, 21);
                txtIDcode.Enabled = true;
                txtIDcode.Text = "FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF";
                radioButton3.Enabled = true;
                radioButton3.Checked = true;
                radioButton4.Visible = false;
                radioButton4.Enabled = false;
                radioButton3.Text = "UART";
                // radioButton4 is labelled "FINE" but stays hidden and disabled, so UART is the
                // only interface.
                radioButton4.Text = "FINE";
                chkextClock.Enabled = false;
                cmbertClock.Enabled = false;
                chkextClock.Checked = false;
                checkBox8.Enabled = false;
                checkBox8.Checked = false;
                checkBox9.Enabled = false;
                checkBox9.Checked = false;
                checkBox10.Enabled = false;
                checkBox10.Checked = false;
                checkBox11.Enabled = false;
                checkBox12.Enabled = false;
                checkBox12.Checked = false;
                comboBox8.Enabled = false;
                comboBox7.Enabled = false;
                // checkBox1, checkBox2 and checkBox4 are used only for display: all three end up
                // disabled. checkBox2 is shown only when data flash exists.
                checkBox1.Visible = true;
                if (DataFlashSum == 0)   //无CodeDataFlash
                {
                    checkBox2.Visible = false;
                }
                else
                {
                    checkBox2.Visible = true;
                }
                checkBox4.Visible = true;
                checkBox1.Enabled = false;
                checkBox2.Enabled = false;
                checkBox4.Enabled = false;
                radioButton6.Enabled = true;
                radioButton6.Checked = true;
                label11.Visible = false;
                label12.Visible = false;
                comboBox5.Visible = false;
                comboBox4.Visible = false;
                comboBox5.Enabled = false;
                comboBox4.Enabled = false;
                // radioButton8 is hidden, and radioButton5 is always offered as "Block", even when
                // data flash exists. checkBox1 is relabelled "CodeFlash".
                radioButton8.Visible = false;
                radioButton8.Enabled = false;
                radioButton8.Checked = false;
                checkBox1.Text = "CodeFlash";
                radioButton6.Text = "Chip";
                radioButton5.Enabled = true;
                radioButton5.Visible = true;
                radioButton5.Text = "Block";
                txtStartADD.Text = "0x" + "000FFDF8";
                txtEndADD.Text = "0x" + "000FFDFF";
            }

            else if (StrMcuFeatureCode.Substring(0, 2) == "0a"|| StrMcuFeatureCode.Substring(0, 2) == "0b")  //0a RL78/G13  0b RL78/G14
            {
                // Handles the lower-case codes "0a" and "0b". The 32-digit editable ID box matches
                // the "08" branch.
                txtIDcode.Location = new Point(0, 33);
                txtIDcode.MaxLength = 32;
                txtIDcode.Size = new Size(200, 21);
                txtIDcode.Enabled = true;
                txtIDcode.Text = "FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF";
                radioButton3.Enabled = true;
                radioButton3.Checked = true;
                // "0a" hides radioButton4. "0b" shows and checks it, and because that happens
                // after radioButton3 is checked, radioButton4 is the last choice set.
                if (StrMcuFeatureCode.Substring(0, 2) == "0a")  //RL78/G13
                {
                    radioButton4.Visible = false;
                    radioButton4.Enabled = false;
                }
                else  //RL78/G14
                {
                    radioButton4.Visible = true;
                    radioButton4.Enabled = true;
                    radioButton4.Checked = true;
                }

                // The labels are set for both codes, even though "0a" keeps radioButton4 hidden.
                radioButton3.Text = "UART";
                radioButton4.Text = "SWD";
                chkextClock.Enabled = false;
                cmbertClock.Enabled = false;
                chkextClock.Checked = false;
                checkBox8.Enabled = false;
                checkBox8.Checked = false;
                checkBox9.Enabled = false;
                checkBox9.Checked = false;
                checkBox10.Enabled = false;
                checkBox10.Checked = false;
                checkBox11.Enabled = false;
                checkBox12.Enabled = false;
                checkBox12.Checked = false;
                comboBox8.Enabled = false;
                comboBox7.Enabled = false;
                checkBox1.Visible = true;
                // checkBox2 is shown only when data flash exists. Unlike "08", checkBox4 stays
                // hidden, and all three boxes remain disabled.
                if (DataFlashSum==0)   //无CodeDataFlash
                 {
                     checkBox2.Visible = false;
                 }
                 else
                 {
                     checkBox2.Visible = true;
                 }
                checkBox4.Visible = false;
                checkBox1.Enabled = false;
                checkBox2.Enabled = false;
                checkBox4.Enabled = false;
                radioButton6.Enabled = true;
                radioButton6.Checked = true;
                label11.Visible = false;
                label12.Visible = false;
                comboBox5.Visible = false;
                comboBox4.Visible = false;
                comboBox5.Enabled = false;
                comboBox4.Enabled = false;
                // The erase choices match the "08" branch: "Chip" is checked and "Block" is
                // enabled, while radioButton8 is hidden.
                radioButton8.Visible = false;
                radioButton8.Enabled = false;
                radioButton8.Checked = false;
                checkBox1.Text = "CodeFlash";
                radioButton6.Text = "Chip";
                radioButton5.Enabled = true;
                radioButton5.Visible = true;
                radioButton5.Text = "Block";
                txtStartADD.Text = "0x" + "000FFDF8";
                txtEndADD.Text = "0x" + "000FFDFF";
            }
            else if (StrMcuFeatureCode.Substring(0, 2) == "09")  //RL78/D1A_H
            {
                // This overrides the index 0 set before the branch.
                comboBox1.SelectedIndex = 1;
                // The 14-digit ID box is restored and disabled.
                txtIDcode.Location = new Point(43, 33);
                txtIDcode.MaxLength = 14;
                txtIDcode.Size = new Size(102, 21);
                txtIDcode.Enabled = false;
                txtIDcode.Text = "FFFFFFFFFFFFFF";
                // Only the one-line interface is offered; radioButton4 is hidden.
                radioButton3.Enabled = true;
                radioButton3.Checked = true;
                radioButton4.Enabled = false;
                radioButton4.Visible = false;
                if (Language == 1)
                {
                    radioButton3.Text = "单线模式";
                    radioButton4.Text = "UART模式";
                }
                else
                {
                    radioButton3.Text = "One line";
                    radioButton4.Text = "UART";
                }
                chkextClock.Checked = false;
                chkextClock.Enabled = false;
                cmbertClock.Enabled = false;
                checkBox8.Enabled = false;
                checkBox8.Checked = false;
                checkBox9.Enabled = false;
                checkBox9.Checked = false;
                checkBox10.Enabled = false;
                checkBox10.Checked = false;
                checkBox11.Enabled = false;
                checkBox12.Enabled = false;
                checkBox12.Checked = false;
                comboBox8.Enabled = false;
                comboBox7.Enabled = false;
                // Like the "00" to "05" branches, this passes the unscaled block count.
                iniStartAndEnd(CodeFlashSum, 0);
                // Only the "Chip" erase choice remains: radioButton5 and radioButton8 are hidden
                // and disabled whatever DataFlashSum is, and checkBox1, checkBox2 and checkBox4
                // are hidden.
                checkBox1.Visible = false;
                checkBox2.Visible = false;
                checkBox4.Visible = false;
                checkBox2.Enabled = false;
                checkBox4.Enabled = false;
                radioButton6.Enabled = true;
                radioButton5.Enabled = false;
                radioButton8.Enabled = false;
                radioButton6.Checked = true;
                comboBox5.Visible = false;
                comboBox4.Visible = false;
                radioButton5.Visible = false;
                radioButton8.Visible = false;
                radioButton6.Text = "Chip";
                comboBox5.Enabled = false;
                comboBox4.Enabled = false;
                label11.Visible = false;
                label12.Visible = false;
                // Same last-8-bytes address rule as "00"; for example, CodeFlashSum 32 gives
                // 0x00007FF8 to 0x00007FFF.
                txtStartADD.Text = "0x" + Convert.ToString((CodeFlashSum * 1024) - 8, 16).PadLeft(8, '0').ToUpperInvariant();
                txtEndADD.Text = "0x" + Convert.ToString((CodeFlashSum * 1024) - 1, 16).PadLeft(8, '0').ToUpperInvariant();
            }

            else
            {
                // For an unmatched code, the ID box's location, size and MaxLength are not reset.
                // For example, after a "08" chip the box stays 200 wide with MaxLength 32 but
                // receives 14 F characters.
                txtIDcode.Enabled = false;
                txtIDcode.Text = "FFFFFFFFFFFFFF";
                // Interface, clock, option and erase controls are all disabled. radioButton6 is
                // checked while disabled, so the erase mode cannot be changed.
                radioButton3.Enabled = false;
                radioButton4.Enabled = false;
                radioButton3.Text = "UART";
                radioButton4.Text = "CSI";
                chkextClock.Enabled = false;
                cmbertClock.Enabled = false;
                checkBox8.Enabled = false;
                checkBox8.Checked = false;
                checkBox9.Enabled = false;
                checkBox9.Checked = false;
                checkBox10.Enabled = false;
                checkBox10.Checked = false;
                checkBox11.Enabled = false;
                checkBox12.Enabled = false;
                checkBox12.Checked = false;
                comboBox8.Enabled = false;
                comboBox7.Enabled = false;
                radioButton6.Enabled = false;
                radioButton6.Checked = true;
                radioButton5.Enabled = false;
                comboBox5.Enabled = false;
                comboBox4.Enabled = false;
                // iniStartAndEnd is still called with the unscaled count.
                iniStartAndEnd(CodeFlashSum, 0);
                checkBox1.Enabled = false;
                checkBox1.Checked = false;
                // The address text here is only 4 hex digits, unlike the 8-digit values in the
                // other branches.
                txtStartADD.Text = "0x" + "0000";
                txtEndADD.Text = "0x" + "0000";
            }
        }
        #endregion

        #region 打开芯片选择对话框
        /// <summary>
        /// Handles the chip-select button by showing the MCUSelect dialog modally. It reads
        /// strArrayFlashInf and strMCUName afterwards; nothing in this method assigns them.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            try
            {
                MCUSelect fMCUSelect = new MCUSelect();

                DialogResult DResult = fMCUSelect.ShowDialog();

                // Any result other than Cancel is treated as a new selection.
                if (DResult != DialogResult.Cancel)
                {
                    // The checksum, file and maximum-count labels are cleared before the null
                    // check, so they are blank even when the method returns early.
                    lbCheckSum.Text = "";
                    lbDownloadFile.Text = "";
                    lbMaxLoadNum.Text = "";
                    // Without flash information, an error naming strMCUName is shown in the chosen
                    // language. The method then returns, leaving textBox1 and all option controls
                    // as they were for the previous chip.
                    if (strArrayFlashInf == null)
                    {
                        if (Language == 1)
                        {
                            MessageBoxEx.MessageBoxEx.Show(strMCUName + "单片机FLASH信息不存在！", "错误");
                        }
                        else
                        {
                            MessageBoxEx.MessageBoxEx.Show(strMCUName + "Config data is non-existent！", "Error");
                        }
                        return;
                    }
                    // Runs only after the null check has passed.
                    InitDisplayForMcuChanged();
                }
                // This also runs after Cancel, so textBox1 shows whatever strMCUName holds then.
                textBox1.Text = strMCUName;
            }
            catch
            {
                // Any exception from the dialog or from InitDisplayForMcuChanged ends up here.
                // Examples are a feature code too short for Substring or a non-digit fifth
                // character. Controls already changed before the throw keep their new state; only
                // textBox1 is reset to a select-a-part prompt.
                if (Language == 1)
                {
                    textBox1.Text = "请选择芯片";
                }
                else
                {
                    textBox1.Text = "Pls select part";
                }
            }
        }
        #endregion
    }
}
