namespace ProgramDown
{
    partial class WinMain
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WinMain));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.FileChecksumToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ExitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.FirmwareEncodeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.FirmwareUpdateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.IDToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CalcToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.NotePadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.InstructionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.AboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.button1 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.lbID = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lbVersion = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lbLastMCUName = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lbLeftNum = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lbSucNum = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.lbFailNum = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.button3 = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.lbDisplayMUCSize = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.button2 = new System.Windows.Forms.Button();
            this.btnOnlineProgram = new System.Windows.Forms.Button();
            this.btnReadCs = new System.Windows.Forms.Button();
            this.btnVerify = new System.Windows.Forms.Button();
            this.btnClearMCU = new System.Windows.Forms.Button();
            this.BlankCheckBt = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.label8 = new System.Windows.Forms.Label();
            this.lbCurrentMCUName = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.lbDownloadFile = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.lbCheckSum = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.lbMaxLoadNum = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.txtIDcode = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.radioButton4 = new System.Windows.Forms.RadioButton();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.chkextClock = new System.Windows.Forms.CheckBox();
            this.cmbertClock = new System.Windows.Forms.ComboBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.checkBox8 = new System.Windows.Forms.CheckBox();
            this.checkBox9 = new System.Windows.Forms.CheckBox();
            this.checkBox10 = new System.Windows.Forms.CheckBox();
            this.checkBox11 = new System.Windows.Forms.CheckBox();
            this.checkBox12 = new System.Windows.Forms.CheckBox();
            this.label14 = new System.Windows.Forms.Label();
            this.comboBox7 = new System.Windows.Forms.ComboBox();
            this.label15 = new System.Windows.Forms.Label();
            this.comboBox8 = new System.Windows.Forms.ComboBox();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.radioButton6 = new System.Windows.Forms.RadioButton();
            this.radioButton5 = new System.Windows.Forms.RadioButton();
            this.radioButton8 = new System.Windows.Forms.RadioButton();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.checkBox4 = new System.Windows.Forms.CheckBox();
            this.label11 = new System.Windows.Forms.Label();
            this.comboBox5 = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.comboBox4 = new System.Windows.Forms.ComboBox();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.chkSerialNumberControl = new System.Windows.Forms.CheckBox();
            this.label16 = new System.Windows.Forms.Label();
            this.txtStartADD = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.txtEndADD = new System.Windows.Forms.TextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.txtIncrement = new System.Windows.Forms.TextBox();
            this.chkDisableAddCtr = new System.Windows.Forms.CheckBox();
            this.label18 = new System.Windows.Forms.Label();
            this.txtCurrentSerial = new System.Windows.Forms.TextBox();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.radioButton7 = new System.Windows.Forms.RadioButton();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.PsswdConfigEnBox = new System.Windows.Forms.CheckBox();
            this.passwdtextBox = new System.Windows.Forms.TextBox();
            this.checkBoxNoBound = new System.Windows.Forms.CheckBox();
            this.label19 = new System.Windows.Forms.Label();
            this.txtLeftNumber = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.txtProgramdelay = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.richtbDisplay = new System.Windows.Forms.RichTextBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.openFileDialog2 = new System.Windows.Forms.OpenFileDialog();
            this.menuStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.toolToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1000, 25);
            this.menuStrip1.TabIndex = 0;
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FileChecksumToolStripMenuItem,
            this.ExitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(44, 21);
            resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
            // 
            // FileChecksumToolStripMenuItem
            // 
            this.FileChecksumToolStripMenuItem.Name = "FileChecksumToolStripMenuItem";
            this.FileChecksumToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            resources.ApplyResources(this.FileChecksumToolStripMenuItem, "FileChecksumToolStripMenuItem");
            this.FileChecksumToolStripMenuItem.Click += new System.EventHandler(this.FileChecksumToolStripMenuItem_Click);
            // 
            // ExitToolStripMenuItem
            // 
            this.ExitToolStripMenuItem.Name = "ExitToolStripMenuItem";
            this.ExitToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            resources.ApplyResources(this.ExitToolStripMenuItem, "ExitToolStripMenuItem");
            this.ExitToolStripMenuItem.Click += new System.EventHandler(this.ExitToolStripMenuItem_Click);
            // 
            // toolToolStripMenuItem
            // 
            this.toolToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FirmwareEncodeToolStripMenuItem,
            this.FirmwareUpdateToolStripMenuItem,
            this.IDToolStripMenuItem,
            this.CalcToolStripMenuItem,
            this.NotePadToolStripMenuItem});
            this.toolToolStripMenuItem.Name = "toolToolStripMenuItem";
            this.toolToolStripMenuItem.Size = new System.Drawing.Size(44, 21);
            resources.ApplyResources(this.toolToolStripMenuItem, "toolToolStripMenuItem");
            // 
            // FirmwareEncodeToolStripMenuItem
            // 
            this.FirmwareEncodeToolStripMenuItem.Name = "FirmwareEncodeToolStripMenuItem";
            this.FirmwareEncodeToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            resources.ApplyResources(this.FirmwareEncodeToolStripMenuItem, "FirmwareEncodeToolStripMenuItem");
            this.FirmwareEncodeToolStripMenuItem.Click += new System.EventHandler(this.FirmwareEncodeToolStripMenuItem_Click);
            // 
            // FirmwareUpdateToolStripMenuItem
            // 
            this.FirmwareUpdateToolStripMenuItem.Name = "FirmwareUpdateToolStripMenuItem";
            this.FirmwareUpdateToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            resources.ApplyResources(this.FirmwareUpdateToolStripMenuItem, "FirmwareUpdateToolStripMenuItem");
            this.FirmwareUpdateToolStripMenuItem.Click += new System.EventHandler(this.FirmwareUpdateToolStripMenuItem_Click);
            // 
            // IDToolStripMenuItem
            // 
            this.IDToolStripMenuItem.Enabled = false;
            this.IDToolStripMenuItem.Name = "IDToolStripMenuItem";
            this.IDToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            resources.ApplyResources(this.IDToolStripMenuItem, "IDToolStripMenuItem");
            this.IDToolStripMenuItem.Click += new System.EventHandler(this.IDToolStripMenuItem_Click);
            // 
            // CalcToolStripMenuItem
            // 
            this.CalcToolStripMenuItem.Name = "CalcToolStripMenuItem";
            this.CalcToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            resources.ApplyResources(this.CalcToolStripMenuItem, "CalcToolStripMenuItem");
            this.CalcToolStripMenuItem.Click += new System.EventHandler(this.CalcToolStripMenuItem_Click);
            // 
            // NotePadToolStripMenuItem
            // 
            this.NotePadToolStripMenuItem.Name = "NotePadToolStripMenuItem";
            this.NotePadToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            resources.ApplyResources(this.NotePadToolStripMenuItem, "NotePadToolStripMenuItem");
            this.NotePadToolStripMenuItem.Click += new System.EventHandler(this.NotePadToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.InstructionToolStripMenuItem,
            this.AboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 21);
            resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
            // 
            // InstructionToolStripMenuItem
            // 
            this.InstructionToolStripMenuItem.Name = "InstructionToolStripMenuItem";
            this.InstructionToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            resources.ApplyResources(this.InstructionToolStripMenuItem, "InstructionToolStripMenuItem");
            this.InstructionToolStripMenuItem.Click += new System.EventHandler(this.InstructionToolStripMenuItem_Click);
            // 
            // AboutToolStripMenuItem
            // 
            this.AboutToolStripMenuItem.Name = "AboutToolStripMenuItem";
            this.AboutToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            resources.ApplyResources(this.AboutToolStripMenuItem, "AboutToolStripMenuItem");
            this.AboutToolStripMenuItem.Click += new System.EventHandler(this.AboutToolStripMenuItem_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.button1);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.lbID);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.lbVersion);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.lbLastMCUName);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.lbLeftNum);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.lbSucNum);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.lbFailNum);
            this.groupBox1.Location = new System.Drawing.Point(12, 32);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(300, 202);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            resources.ApplyResources(this.groupBox1, "groupBox1");
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(15, 20);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(120, 28);
            this.button1.TabIndex = 0;
            resources.ApplyResources(this.button1, "button1");
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 60);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(42, 12);
            this.label1.TabIndex = 1;
            resources.ApplyResources(this.label1, "label1");
            // 
            // lbID
            // 
            this.lbID.AutoSize = true;
            this.lbID.Location = new System.Drawing.Point(95, 60);
            this.lbID.Name = "lbID";
            this.lbID.Size = new System.Drawing.Size(0, 12);
            this.lbID.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 83);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(54, 12);
            this.label2.TabIndex = 3;
            resources.ApplyResources(this.label2, "label2");
            // 
            // lbVersion
            // 
            this.lbVersion.AutoSize = true;
            this.lbVersion.Location = new System.Drawing.Point(95, 83);
            this.lbVersion.Name = "lbVersion";
            this.lbVersion.Size = new System.Drawing.Size(0, 12);
            this.lbVersion.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(15, 106);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(54, 12);
            this.label3.TabIndex = 5;
            resources.ApplyResources(this.label3, "label3");
            // 
            // lbLastMCUName
            // 
            this.lbLastMCUName.AutoSize = true;
            this.lbLastMCUName.Location = new System.Drawing.Point(95, 106);
            this.lbLastMCUName.Name = "lbLastMCUName";
            this.lbLastMCUName.Size = new System.Drawing.Size(0, 12);
            this.lbLastMCUName.TabIndex = 6;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(15, 129);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(54, 12);
            this.label4.TabIndex = 7;
            resources.ApplyResources(this.label4, "label4");
            // 
            // lbLeftNum
            // 
            this.lbLeftNum.AutoSize = true;
            this.lbLeftNum.Location = new System.Drawing.Point(95, 129);
            this.lbLeftNum.Name = "lbLeftNum";
            this.lbLeftNum.Size = new System.Drawing.Size(0, 12);
            this.lbLeftNum.TabIndex = 8;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(15, 152);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(54, 12);
            this.label5.TabIndex = 9;
            resources.ApplyResources(this.label5, "label5");
            // 
            // lbSucNum
            // 
            this.lbSucNum.AutoSize = true;
            this.lbSucNum.Location = new System.Drawing.Point(95, 152);
            this.lbSucNum.Name = "lbSucNum";
            this.lbSucNum.Size = new System.Drawing.Size(0, 12);
            this.lbSucNum.TabIndex = 10;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(15, 175);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(54, 12);
            this.label6.TabIndex = 11;
            resources.ApplyResources(this.label6, "label6");
            // 
            // lbFailNum
            // 
            this.lbFailNum.AutoSize = true;
            this.lbFailNum.Location = new System.Drawing.Point(95, 175);
            this.lbFailNum.Name = "lbFailNum";
            this.lbFailNum.Size = new System.Drawing.Size(0, 12);
            this.lbFailNum.TabIndex = 12;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.textBox1);
            this.groupBox3.Controls.Add(this.button3);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Controls.Add(this.lbDisplayMUCSize);
            this.groupBox3.Location = new System.Drawing.Point(12, 240);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(300, 80);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            resources.ApplyResources(this.groupBox3, "groupBox3");
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(15, 20);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(180, 21);
            this.textBox1.TabIndex = 0;
            resources.ApplyResources(this.textBox1, "textBox1");
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(205, 19);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(80, 23);
            this.button3.TabIndex = 1;
            resources.ApplyResources(this.button3, "button3");
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(15, 54);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(60, 12);
            this.label7.TabIndex = 2;
            resources.ApplyResources(this.label7, "label7");
            // 
            // lbDisplayMUCSize
            // 
            this.lbDisplayMUCSize.AutoSize = true;
            this.lbDisplayMUCSize.Location = new System.Drawing.Point(95, 54);
            this.lbDisplayMUCSize.Name = "lbDisplayMUCSize";
            this.lbDisplayMUCSize.Size = new System.Drawing.Size(0, 12);
            this.lbDisplayMUCSize.TabIndex = 3;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.button2);
            this.groupBox4.Controls.Add(this.btnOnlineProgram);
            this.groupBox4.Controls.Add(this.btnReadCs);
            this.groupBox4.Controls.Add(this.btnVerify);
            this.groupBox4.Controls.Add(this.btnClearMCU);
            this.groupBox4.Controls.Add(this.BlankCheckBt);
            this.groupBox4.Location = new System.Drawing.Point(12, 326);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(300, 140);
            this.groupBox4.TabIndex = 3;
            this.groupBox4.TabStop = false;
            resources.ApplyResources(this.groupBox4, "groupBox4");
            // 
            // button2
            // 
            this.button2.Enabled = false;
            this.button2.Location = new System.Drawing.Point(15, 22);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(130, 30);
            this.button2.TabIndex = 0;
            resources.ApplyResources(this.button2, "button2");
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // btnOnlineProgram
            // 
            this.btnOnlineProgram.Enabled = false;
            this.btnOnlineProgram.Location = new System.Drawing.Point(155, 22);
            this.btnOnlineProgram.Name = "btnOnlineProgram";
            this.btnOnlineProgram.Size = new System.Drawing.Size(130, 30);
            this.btnOnlineProgram.TabIndex = 1;
            resources.ApplyResources(this.btnOnlineProgram, "btnOnlineProgram");
            this.btnOnlineProgram.UseVisualStyleBackColor = true;
            this.btnOnlineProgram.Click += new System.EventHandler(this.btnOnlineProgram_Click);
            this.btnOnlineProgram.MouseEnter += new System.EventHandler(this.btnOnlineProgram_MouseEnter);
            // 
            // btnReadCs
            // 
            this.btnReadCs.Enabled = false;
            this.btnReadCs.Location = new System.Drawing.Point(15, 60);
            this.btnReadCs.Name = "btnReadCs";
            this.btnReadCs.Size = new System.Drawing.Size(130, 30);
            this.btnReadCs.TabIndex = 2;
            resources.ApplyResources(this.btnReadCs, "btnReadCs");
            this.btnReadCs.UseVisualStyleBackColor = true;
            this.btnReadCs.Click += new System.EventHandler(this.btnReadCs_Click);
            // 
            // btnVerify
            // 
            this.btnVerify.Enabled = false;
            this.btnVerify.Location = new System.Drawing.Point(155, 60);
            this.btnVerify.Name = "btnVerify";
            this.btnVerify.Size = new System.Drawing.Size(130, 30);
            this.btnVerify.TabIndex = 3;
            resources.ApplyResources(this.btnVerify, "btnVerify");
            this.btnVerify.UseVisualStyleBackColor = true;
            this.btnVerify.Click += new System.EventHandler(this.btnVerify_Click);
            this.btnVerify.MouseEnter += new System.EventHandler(this.btnVerify_MouseEnter);
            // 
            // btnClearMCU
            // 
            this.btnClearMCU.Enabled = false;
            this.btnClearMCU.Location = new System.Drawing.Point(15, 98);
            this.btnClearMCU.Name = "btnClearMCU";
            this.btnClearMCU.Size = new System.Drawing.Size(130, 30);
            this.btnClearMCU.TabIndex = 4;
            resources.ApplyResources(this.btnClearMCU, "btnClearMCU");
            this.btnClearMCU.UseVisualStyleBackColor = true;
            this.btnClearMCU.Click += new System.EventHandler(this.btnClearMCU_Click);
            this.btnClearMCU.MouseEnter += new System.EventHandler(this.btnClearMCU_MouseEnter);
            // 
            // BlankCheckBt
            // 
            this.BlankCheckBt.Enabled = false;
            this.BlankCheckBt.Location = new System.Drawing.Point(155, 98);
            this.BlankCheckBt.Name = "BlankCheckBt";
            this.BlankCheckBt.Size = new System.Drawing.Size(130, 30);
            this.BlankCheckBt.TabIndex = 5;
            resources.ApplyResources(this.BlankCheckBt, "BlankCheckBt");
            this.BlankCheckBt.UseVisualStyleBackColor = true;
            this.BlankCheckBt.Click += new System.EventHandler(this.BlankCheckBt_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Location = new System.Drawing.Point(324, 32);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(664, 434);
            this.tabControl1.TabIndex = 4;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.label8);
            this.tabPage1.Controls.Add(this.lbCurrentMCUName);
            this.tabPage1.Controls.Add(this.label9);
            this.tabPage1.Controls.Add(this.lbDownloadFile);
            this.tabPage1.Controls.Add(this.label10);
            this.tabPage1.Controls.Add(this.lbCheckSum);
            this.tabPage1.Controls.Add(this.label13);
            this.tabPage1.Controls.Add(this.lbMaxLoadNum);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(656, 408);
            this.tabPage1.TabIndex = 0;
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(20, 20);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(54, 12);
            this.label8.TabIndex = 0;
            resources.ApplyResources(this.label8, "label8");
            // 
            // lbCurrentMCUName
            // 
            this.lbCurrentMCUName.AutoSize = true;
            this.lbCurrentMCUName.Location = new System.Drawing.Point(120, 20);
            this.lbCurrentMCUName.Name = "lbCurrentMCUName";
            this.lbCurrentMCUName.Size = new System.Drawing.Size(0, 12);
            this.lbCurrentMCUName.TabIndex = 1;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(20, 50);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(54, 12);
            this.label9.TabIndex = 2;
            resources.ApplyResources(this.label9, "label9");
            // 
            // lbDownloadFile
            // 
            this.lbDownloadFile.AutoSize = true;
            this.lbDownloadFile.Location = new System.Drawing.Point(120, 50);
            this.lbDownloadFile.Name = "lbDownloadFile";
            this.lbDownloadFile.Size = new System.Drawing.Size(0, 12);
            this.lbDownloadFile.TabIndex = 3;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(20, 80);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(66, 12);
            this.label10.TabIndex = 4;
            resources.ApplyResources(this.label10, "label10");
            // 
            // lbCheckSum
            // 
            this.lbCheckSum.AutoSize = true;
            this.lbCheckSum.Location = new System.Drawing.Point(120, 80);
            this.lbCheckSum.Name = "lbCheckSum";
            this.lbCheckSum.Size = new System.Drawing.Size(0, 12);
            this.lbCheckSum.TabIndex = 5;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(20, 110);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(78, 12);
            this.label13.TabIndex = 6;
            resources.ApplyResources(this.label13, "label13");
            // 
            // lbMaxLoadNum
            // 
            this.lbMaxLoadNum.AutoSize = true;
            this.lbMaxLoadNum.Location = new System.Drawing.Point(120, 110);
            this.lbMaxLoadNum.Name = "lbMaxLoadNum";
            this.lbMaxLoadNum.Size = new System.Drawing.Size(0, 12);
            this.lbMaxLoadNum.TabIndex = 7;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.groupBox5);
            this.tabPage2.Controls.Add(this.groupBox2);
            this.tabPage2.Controls.Add(this.groupBox6);
            this.tabPage2.Controls.Add(this.groupBox8);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(656, 408);
            this.tabPage2.TabIndex = 1;
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.txtIDcode);
            this.groupBox5.Location = new System.Drawing.Point(6, 6);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(310, 66);
            this.groupBox5.TabIndex = 0;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "ID Code";
            // 
            // txtIDcode
            // 
            this.txtIDcode.Enabled = false;
            this.txtIDcode.Location = new System.Drawing.Point(43, 33);
            this.txtIDcode.MaxLength = 14;
            this.txtIDcode.Name = "txtIDcode";
            this.txtIDcode.Size = new System.Drawing.Size(102, 21);
            this.txtIDcode.TabIndex = 0;
            this.txtIDcode.Text = "FFFFFFFFFFFFFF";
            this.txtIDcode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtIDcode_KeyPress);
            this.txtIDcode.Leave += new System.EventHandler(this.txtIDcode_Leave);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.radioButton3);
            this.groupBox2.Controls.Add(this.radioButton4);
            this.groupBox2.Controls.Add(this.groupBox7);
            this.groupBox2.Location = new System.Drawing.Point(6, 78);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(310, 124);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            resources.ApplyResources(this.groupBox2, "groupBox2");
            // 
            // radioButton3
            // 
            this.radioButton3.AutoSize = true;
            this.radioButton3.Checked = true;
            this.radioButton3.Location = new System.Drawing.Point(15, 22);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Size = new System.Drawing.Size(42, 16);
            this.radioButton3.TabIndex = 0;
            this.radioButton3.Text = "UART";
            this.radioButton3.UseVisualStyleBackColor = true;
            // 
            // radioButton4
            // 
            this.radioButton4.AutoSize = true;
            this.radioButton4.Location = new System.Drawing.Point(150, 22);
            this.radioButton4.Name = "radioButton4";
            this.radioButton4.Size = new System.Drawing.Size(36, 16);
            this.radioButton4.TabIndex = 1;
            this.radioButton4.Text = "CSI";
            this.radioButton4.UseVisualStyleBackColor = true;
            this.radioButton4.CheckedChanged += new System.EventHandler(this.radioButton4_CheckedChanged);
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.chkextClock);
            this.groupBox7.Controls.Add(this.cmbertClock);
            this.groupBox7.Location = new System.Drawing.Point(10, 48);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(290, 64);
            this.groupBox7.TabIndex = 2;
            this.groupBox7.TabStop = false;
            resources.ApplyResources(this.groupBox7, "groupBox7");
            // 
            // chkextClock
            // 
            this.chkextClock.AutoSize = true;
            this.chkextClock.Location = new System.Drawing.Point(12, 27);
            this.chkextClock.Name = "chkextClock";
            this.chkextClock.Size = new System.Drawing.Size(96, 16);
            this.chkextClock.TabIndex = 0;
            resources.ApplyResources(this.chkextClock, "chkextClock");
            this.chkextClock.UseVisualStyleBackColor = true;
            this.chkextClock.CheckedChanged += new System.EventHandler(this.chkextClock_CheckedChanged);
            // 
            // cmbertClock
            // 
            this.cmbertClock.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbertClock.Enabled = false;
            this.cmbertClock.FormattingEnabled = true;
            this.cmbertClock.Location = new System.Drawing.Point(150, 24);
            this.cmbertClock.Name = "cmbertClock";
            this.cmbertClock.Size = new System.Drawing.Size(120, 20);
            this.cmbertClock.TabIndex = 1;
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.checkBox8);
            this.groupBox6.Controls.Add(this.checkBox9);
            this.groupBox6.Controls.Add(this.checkBox10);
            this.groupBox6.Controls.Add(this.checkBox11);
            this.groupBox6.Controls.Add(this.checkBox12);
            this.groupBox6.Controls.Add(this.label14);
            this.groupBox6.Controls.Add(this.comboBox7);
            this.groupBox6.Controls.Add(this.label15);
            this.groupBox6.Controls.Add(this.comboBox8);
            this.groupBox6.Location = new System.Drawing.Point(6, 208);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(310, 160);
            this.groupBox6.TabIndex = 2;
            this.groupBox6.TabStop = false;
            resources.ApplyResources(this.groupBox6, "groupBox6");
            // 
            // checkBox8
            // 
            this.checkBox8.AutoSize = true;
            this.checkBox8.Location = new System.Drawing.Point(15, 22);
            this.checkBox8.Name = "checkBox8";
            this.checkBox8.Size = new System.Drawing.Size(90, 16);
            this.checkBox8.TabIndex = 0;
            resources.ApplyResources(this.checkBox8, "checkBox8");
            this.checkBox8.UseVisualStyleBackColor = true;
            this.checkBox8.CheckedChanged += new System.EventHandler(this.checkBox8_CheckedChanged);
            // 
            // checkBox9
            // 
            this.checkBox9.AutoSize = true;
            this.checkBox9.Location = new System.Drawing.Point(160, 22);
            this.checkBox9.Name = "checkBox9";
            this.checkBox9.Size = new System.Drawing.Size(78, 16);
            this.checkBox9.TabIndex = 1;
            resources.ApplyResources(this.checkBox9, "checkBox9");
            this.checkBox9.UseVisualStyleBackColor = true;
            this.checkBox9.CheckedChanged += new System.EventHandler(this.checkBox9_CheckedChanged);
            // 
            // checkBox10
            // 
            this.checkBox10.AutoSize = true;
            this.checkBox10.Location = new System.Drawing.Point(15, 46);
            this.checkBox10.Name = "checkBox10";
            this.checkBox10.Size = new System.Drawing.Size(66, 16);
            this.checkBox10.TabIndex = 2;
            resources.ApplyResources(this.checkBox10, "checkBox10");
            this.checkBox10.UseVisualStyleBackColor = true;
            // 
            // checkBox11
            // 
            this.checkBox11.AutoSize = true;
            this.checkBox11.Enabled = false;
            this.checkBox11.Location = new System.Drawing.Point(160, 46);
            this.checkBox11.Name = "checkBox11";
            this.checkBox11.Size = new System.Drawing.Size(66, 16);
            this.checkBox11.TabIndex = 3;
            resources.ApplyResources(this.checkBox11, "checkBox11");
            this.checkBox11.UseVisualStyleBackColor = true;
            // 
            // checkBox12
            // 
            this.checkBox12.AutoSize = true;
            this.checkBox12.Location = new System.Drawing.Point(15, 70);
            this.checkBox12.Name = "checkBox12";
            this.checkBox12.Size = new System.Drawing.Size(102, 16);
            this.checkBox12.TabIndex = 4;
            resources.ApplyResources(this.checkBox12, "checkBox12");
            this.checkBox12.UseVisualStyleBackColor = true;
            this.checkBox12.CheckedChanged += new System.EventHandler(this.checkBox12_CheckedChanged);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(15, 102);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(90, 12);
            this.label14.TabIndex = 5;
            resources.ApplyResources(this.label14, "label14");
            // 
            // comboBox7
            // 
            this.comboBox7.Enabled = false;
            this.comboBox7.FormattingEnabled = true;
            this.comboBox7.Location = new System.Drawing.Point(120, 98);
            this.comboBox7.Name = "comboBox7";
            this.comboBox7.Size = new System.Drawing.Size(80, 20);
            this.comboBox7.TabIndex = 6;
            this.comboBox7.TextChanged += new System.EventHandler(this.comboBox7_TextChanged);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(15, 130);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(90, 12);
            this.label15.TabIndex = 7;
            resources.ApplyResources(this.label15, "label15");
            // 
            // comboBox8
            // 
            this.comboBox8.Enabled = false;
            this.comboBox8.FormattingEnabled = true;
            this.comboBox8.Location = new System.Drawing.Point(120, 126);
            this.comboBox8.Name = "comboBox8";
            this.comboBox8.Size = new System.Drawing.Size(80, 20);
            this.comboBox8.TabIndex = 8;
            this.comboBox8.TextChanged += new System.EventHandler(this.comboBox8_TextChanged);
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.radioButton6);
            this.groupBox8.Controls.Add(this.radioButton5);
            this.groupBox8.Controls.Add(this.radioButton8);
            this.groupBox8.Controls.Add(this.checkBox1);
            this.groupBox8.Controls.Add(this.checkBox2);
            this.groupBox8.Controls.Add(this.checkBox4);
            this.groupBox8.Controls.Add(this.label11);
            this.groupBox8.Controls.Add(this.comboBox5);
            this.groupBox8.Controls.Add(this.label12);
            this.groupBox8.Controls.Add(this.comboBox4);
            this.groupBox8.Location = new System.Drawing.Point(322, 6);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(326, 146);
            this.groupBox8.TabIndex = 3;
            this.groupBox8.TabStop = false;
            resources.ApplyResources(this.groupBox8, "groupBox8");
            // 
            // radioButton6
            // 
            this.radioButton6.AutoSize = true;
            this.radioButton6.Checked = true;
            this.radioButton6.Location = new System.Drawing.Point(15, 22);
            this.radioButton6.Name = "radioButton6";
            this.radioButton6.Size = new System.Drawing.Size(42, 16);
            this.radioButton6.TabIndex = 0;
            this.radioButton6.Text = "Chip";
            this.radioButton6.UseVisualStyleBackColor = true;
            this.radioButton6.CheckedChanged += new System.EventHandler(this.radioButton6_CheckedChanged);
            // 
            // radioButton5
            // 
            this.radioButton5.AutoSize = true;
            this.radioButton5.Location = new System.Drawing.Point(125, 22);
            this.radioButton5.Name = "radioButton5";
            this.radioButton5.Size = new System.Drawing.Size(48, 16);
            this.radioButton5.TabIndex = 1;
            this.radioButton5.Text = "Block";
            this.radioButton5.UseVisualStyleBackColor = true;
            this.radioButton5.CheckedChanged += new System.EventHandler(this.radioButton5_CheckedChanged);
            // 
            // radioButton8
            // 
            this.radioButton8.AutoSize = true;
            this.radioButton8.Location = new System.Drawing.Point(225, 22);
            this.radioButton8.Name = "radioButton8";
            this.radioButton8.Size = new System.Drawing.Size(72, 16);
            this.radioButton8.TabIndex = 2;
            this.radioButton8.Text = "DataFlash";
            this.radioButton8.UseVisualStyleBackColor = true;
            this.radioButton8.CheckedChanged += new System.EventHandler(this.radioButton8_CheckedChanged);
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(15, 50);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(54, 16);
            this.checkBox1.TabIndex = 3;
            resources.ApplyResources(this.checkBox1, "checkBox1");
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // checkBox2
            // 
            this.checkBox2.AutoSize = true;
            this.checkBox2.Location = new System.Drawing.Point(125, 50);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(72, 16);
            this.checkBox2.TabIndex = 4;
            this.checkBox2.Text = "DataFlash";
            this.checkBox2.UseVisualStyleBackColor = true;
            // 
            // checkBox4
            // 
            this.checkBox4.AutoSize = true;
            this.checkBox4.Location = new System.Drawing.Point(225, 50);
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.Size = new System.Drawing.Size(78, 16);
            this.checkBox4.TabIndex = 5;
            this.checkBox4.Text = "OptionByte";
            this.checkBox4.UseVisualStyleBackColor = true;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(15, 84);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(42, 12);
            this.label11.TabIndex = 6;
            resources.ApplyResources(this.label11, "label11");
            // 
            // comboBox5
            // 
            this.comboBox5.Enabled = false;
            this.comboBox5.FormattingEnabled = true;
            this.comboBox5.Location = new System.Drawing.Point(80, 80);
            this.comboBox5.Name = "comboBox5";
            this.comboBox5.Size = new System.Drawing.Size(80, 20);
            this.comboBox5.TabIndex = 7;
            this.comboBox5.TextChanged += new System.EventHandler(this.comboBox5_TextChanged);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(15, 112);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(42, 12);
            this.label12.TabIndex = 8;
            resources.ApplyResources(this.label12, "label12");
            // 
            // comboBox4
            // 
            this.comboBox4.Enabled = false;
            this.comboBox4.FormattingEnabled = true;
            this.comboBox4.Location = new System.Drawing.Point(80, 108);
            this.comboBox4.Name = "comboBox4";
            this.comboBox4.Size = new System.Drawing.Size(80, 20);
            this.comboBox4.TabIndex = 9;
            this.comboBox4.TextChanged += new System.EventHandler(this.comboBox4_TextChanged);
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.chkSerialNumberControl);
            this.tabPage3.Controls.Add(this.label16);
            this.tabPage3.Controls.Add(this.txtStartADD);
            this.tabPage3.Controls.Add(this.label17);
            this.tabPage3.Controls.Add(this.txtEndADD);
            this.tabPage3.Controls.Add(this.label23);
            this.tabPage3.Controls.Add(this.txtIncrement);
            this.tabPage3.Controls.Add(this.chkDisableAddCtr);
            this.tabPage3.Controls.Add(this.label18);
            this.tabPage3.Controls.Add(this.txtCurrentSerial);
            this.tabPage3.Controls.Add(this.groupBox9);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(656, 408);
            this.tabPage3.TabIndex = 2;
            resources.ApplyResources(this.tabPage3, "tabPage3");
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // chkSerialNumberControl
            // 
            this.chkSerialNumberControl.AutoSize = true;
            this.chkSerialNumberControl.Location = new System.Drawing.Point(15, 15);
            this.chkSerialNumberControl.Name = "chkSerialNumberControl";
            this.chkSerialNumberControl.Size = new System.Drawing.Size(78, 16);
            this.chkSerialNumberControl.TabIndex = 0;
            resources.ApplyResources(this.chkSerialNumberControl, "chkSerialNumberControl");
            this.chkSerialNumberControl.UseVisualStyleBackColor = true;
            this.chkSerialNumberControl.CheckedChanged += new System.EventHandler(this.chkIDControl_CheckedChanged);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(15, 48);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(54, 12);
            this.label16.TabIndex = 1;
            resources.ApplyResources(this.label16, "label16");
            // 
            // txtStartADD
            // 
            this.txtStartADD.Enabled = false;
            this.txtStartADD.Location = new System.Drawing.Point(110, 44);
            this.txtStartADD.MaxLength = 10;
            this.txtStartADD.Name = "txtStartADD";
            this.txtStartADD.Size = new System.Drawing.Size(120, 21);
            this.txtStartADD.TabIndex = 2;
            this.txtStartADD.Text = "0x00000000";
            this.txtStartADD.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtStartADD_KeyPress);
            this.txtStartADD.Leave += new System.EventHandler(this.txtStartADD_Leave);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(15, 78);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(54, 12);
            this.label17.TabIndex = 3;
            resources.ApplyResources(this.label17, "label17");
            // 
            // txtEndADD
            // 
            this.txtEndADD.Enabled = false;
            this.txtEndADD.Location = new System.Drawing.Point(110, 74);
            this.txtEndADD.MaxLength = 10;
            this.txtEndADD.Name = "txtEndADD";
            this.txtEndADD.Size = new System.Drawing.Size(120, 21);
            this.txtEndADD.TabIndex = 4;
            this.txtEndADD.Text = "0x00000007";
            this.txtEndADD.Leave += new System.EventHandler(this.txtEndADD_Leave);
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(15, 108);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(30, 12);
            this.label23.TabIndex = 5;
            resources.ApplyResources(this.label23, "label23");
            // 
            // txtIncrement
            // 
            this.txtIncrement.Enabled = false;
            this.txtIncrement.Location = new System.Drawing.Point(110, 104);
            this.txtIncrement.MaxLength = 10;
            this.txtIncrement.Name = "txtIncrement";
            this.txtIncrement.Size = new System.Drawing.Size(120, 21);
            this.txtIncrement.TabIndex = 6;
            this.txtIncrement.Text = "0x00000001";
            // 
            // chkDisableAddCtr
            // 
            this.chkDisableAddCtr.AutoSize = true;
            this.chkDisableAddCtr.Enabled = false;
            this.chkDisableAddCtr.Location = new System.Drawing.Point(250, 106);
            this.chkDisableAddCtr.Name = "chkDisableAddCtr";
            this.chkDisableAddCtr.Size = new System.Drawing.Size(66, 16);
            this.chkDisableAddCtr.TabIndex = 7;
            resources.ApplyResources(this.chkDisableAddCtr, "chkDisableAddCtr");
            this.chkDisableAddCtr.UseVisualStyleBackColor = true;
            this.chkDisableAddCtr.CheckedChanged += new System.EventHandler(this.chkDisableAddCtr_CheckedChanged);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(15, 138);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(66, 12);
            this.label18.TabIndex = 8;
            resources.ApplyResources(this.label18, "label18");
            // 
            // txtCurrentSerial
            // 
            this.txtCurrentSerial.Enabled = false;
            this.txtCurrentSerial.Location = new System.Drawing.Point(110, 134);
            this.txtCurrentSerial.MaxLength = 18;
            this.txtCurrentSerial.Name = "txtCurrentSerial";
            this.txtCurrentSerial.Size = new System.Drawing.Size(180, 21);
            this.txtCurrentSerial.TabIndex = 9;
            this.txtCurrentSerial.Text = "0x0000000000000001";
            this.txtCurrentSerial.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCurrentSerial_KeyPress);
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.radioButton2);
            this.groupBox9.Controls.Add(this.radioButton1);
            this.groupBox9.Controls.Add(this.radioButton7);
            this.groupBox9.Location = new System.Drawing.Point(15, 170);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(310, 56);
            this.groupBox9.TabIndex = 10;
            this.groupBox9.TabStop = false;
            resources.ApplyResources(this.groupBox9, "groupBox9");
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Checked = true;
            this.radioButton2.Enabled = false;
            this.radioButton2.Location = new System.Drawing.Point(15, 24);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(66, 16);
            this.radioButton2.TabIndex = 0;
            resources.ApplyResources(this.radioButton2, "radioButton2");
            this.radioButton2.UseVisualStyleBackColor = true;
            this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Enabled = false;
            this.radioButton1.Location = new System.Drawing.Point(115, 24);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(48, 16);
            this.radioButton1.TabIndex = 1;
            resources.ApplyResources(this.radioButton1, "radioButton1");
            this.radioButton1.UseVisualStyleBackColor = true;
            this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // radioButton7
            // 
            this.radioButton7.AutoSize = true;
            this.radioButton7.Enabled = false;
            this.radioButton7.Location = new System.Drawing.Point(215, 24);
            this.radioButton7.Name = "radioButton7";
            this.radioButton7.Size = new System.Drawing.Size(48, 16);
            this.radioButton7.TabIndex = 2;
            this.radioButton7.Text = "ASCII";
            this.radioButton7.UseVisualStyleBackColor = true;
            this.radioButton7.CheckedChanged += new System.EventHandler(this.radioButton7_CheckedChanged);
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.PsswdConfigEnBox);
            this.tabPage4.Controls.Add(this.passwdtextBox);
            this.tabPage4.Controls.Add(this.checkBoxNoBound);
            this.tabPage4.Controls.Add(this.label19);
            this.tabPage4.Controls.Add(this.txtLeftNumber);
            this.tabPage4.Controls.Add(this.label20);
            this.tabPage4.Controls.Add(this.txtProgramdelay);
            this.tabPage4.Controls.Add(this.label21);
            this.tabPage4.Controls.Add(this.comboBox1);
            this.tabPage4.Controls.Add(this.checkBox3);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(656, 408);
            this.tabPage4.TabIndex = 3;
            resources.ApplyResources(this.tabPage4, "tabPage4");
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // PsswdConfigEnBox
            // 
            this.PsswdConfigEnBox.AutoSize = true;
            this.PsswdConfigEnBox.Location = new System.Drawing.Point(15, 15);
            this.PsswdConfigEnBox.Name = "PsswdConfigEnBox";
            this.PsswdConfigEnBox.Size = new System.Drawing.Size(90, 16);
            this.PsswdConfigEnBox.TabIndex = 0;
            resources.ApplyResources(this.PsswdConfigEnBox, "PsswdConfigEnBox");
            this.PsswdConfigEnBox.UseVisualStyleBackColor = true;
            this.PsswdConfigEnBox.CheckedChanged += new System.EventHandler(this.checkBoxPasswordEn_CheckedChanged);
            // 
            // passwdtextBox
            // 
            this.passwdtextBox.Enabled = false;
            this.passwdtextBox.Location = new System.Drawing.Point(150, 13);
            this.passwdtextBox.MaxLength = 8;
            this.passwdtextBox.Name = "passwdtextBox";
            this.passwdtextBox.Size = new System.Drawing.Size(100, 21);
            this.passwdtextBox.TabIndex = 1;
            // 
            // checkBoxNoBound
            // 
            this.checkBoxNoBound.AutoSize = true;
            this.checkBoxNoBound.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxNoBound.Checked = true;
            this.checkBoxNoBound.Location = new System.Drawing.Point(15, 48);
            this.checkBoxNoBound.Name = "checkBoxNoBound";
            this.checkBoxNoBound.Size = new System.Drawing.Size(102, 16);
            this.checkBoxNoBound.TabIndex = 2;
            resources.ApplyResources(this.checkBoxNoBound, "checkBoxNoBound");
            this.checkBoxNoBound.UseVisualStyleBackColor = true;
            this.checkBoxNoBound.CheckedChanged += new System.EventHandler(this.checkBoxNoBound_CheckedChanged);
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(15, 78);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(54, 12);
            this.label19.TabIndex = 3;
            resources.ApplyResources(this.label19, "label19");
            // 
            // txtLeftNumber
            // 
            this.txtLeftNumber.Enabled = false;
            this.txtLeftNumber.Location = new System.Drawing.Point(110, 74);
            this.txtLeftNumber.MaxLength = 6;
            this.txtLeftNumber.Name = "txtLeftNumber";
            this.txtLeftNumber.Size = new System.Drawing.Size(100, 21);
            this.txtLeftNumber.TabIndex = 4;
            this.txtLeftNumber.Text = "000000";
            this.txtLeftNumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBRINEVIASerial_KeyPress);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(15, 108);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(54, 12);
            this.label20.TabIndex = 5;
            resources.ApplyResources(this.label20, "label20");
            // 
            // txtProgramdelay
            // 
            this.txtProgramdelay.Location = new System.Drawing.Point(110, 104);
            this.txtProgramdelay.MaxLength = 5;
            this.txtProgramdelay.Name = "txtProgramdelay";
            this.txtProgramdelay.Size = new System.Drawing.Size(100, 21);
            this.txtProgramdelay.TabIndex = 6;
            this.txtProgramdelay.Text = "1";
            this.txtProgramdelay.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtTCanShu_KeyPress);
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(15, 138);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(54, 12);
            this.label21.TabIndex = 7;
            resources.ApplyResources(this.label21, "label21");
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(new object[] {
            "3.3V",
            "5V",
            "外部供电"});
            this.comboBox1.Location = new System.Drawing.Point(110, 134);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(100, 20);
            this.comboBox1.TabIndex = 8;
            // 
            // checkBox3
            // 
            this.checkBox3.AutoSize = true;
            this.checkBox3.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox3.Checked = true;
            this.checkBox3.Location = new System.Drawing.Point(15, 168);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new System.Drawing.Size(90, 16);
            this.checkBox3.TabIndex = 9;
            resources.ApplyResources(this.checkBox3, "checkBox3");
            this.checkBox3.UseVisualStyleBackColor = true;
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar1.Location = new System.Drawing.Point(12, 474);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(976, 20);
            this.progressBar1.TabIndex = 5;
            // 
            // richtbDisplay
            // 
            this.richtbDisplay.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richtbDisplay.BackColor = System.Drawing.SystemColors.Window;
            this.richtbDisplay.Location = new System.Drawing.Point(12, 500);
            this.richtbDisplay.Name = "richtbDisplay";
            this.richtbDisplay.ReadOnly = true;
            this.richtbDisplay.Size = new System.Drawing.Size(976, 174);
            this.richtbDisplay.TabIndex = 6;
            this.richtbDisplay.Text = "";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 678);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1000, 22);
            this.statusStrip1.TabIndex = 7;
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(0, 17);
            // 
            // openFileDialog2
            // 
            this.openFileDialog2.FileName = "openFileDialog2";
            // 
            // WinMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 700);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.richtbDisplay);
            this.Controls.Add(this.statusStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "WinMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.WinMain_Load);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem FileChecksumToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ExitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem FirmwareEncodeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem FirmwareUpdateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem IDToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CalcToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem NotePadToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem InstructionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem AboutToolStripMenuItem;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lbID;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lbVersion;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lbLastMCUName;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lbLeftNum;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lbSucNum;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label lbFailNum;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label lbDisplayMUCSize;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button btnOnlineProgram;
        private System.Windows.Forms.Button btnReadCs;
        private System.Windows.Forms.Button btnVerify;
        private System.Windows.Forms.Button btnClearMCU;
        private System.Windows.Forms.Button BlankCheckBt;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label lbCurrentMCUName;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label lbDownloadFile;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label lbCheckSum;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label lbMaxLoadNum;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.TextBox txtIDcode;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton radioButton3;
        private System.Windows.Forms.RadioButton radioButton4;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.CheckBox chkextClock;
        private System.Windows.Forms.ComboBox cmbertClock;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.CheckBox checkBox8;
        private System.Windows.Forms.CheckBox checkBox9;
        private System.Windows.Forms.CheckBox checkBox10;
        private System.Windows.Forms.CheckBox checkBox11;
        private System.Windows.Forms.CheckBox checkBox12;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.ComboBox comboBox7;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.ComboBox comboBox8;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.RadioButton radioButton6;
        private System.Windows.Forms.RadioButton radioButton5;
        private System.Windows.Forms.RadioButton radioButton8;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.CheckBox checkBox4;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.ComboBox comboBox5;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ComboBox comboBox4;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.CheckBox chkSerialNumberControl;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox txtStartADD;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox txtEndADD;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.TextBox txtIncrement;
        private System.Windows.Forms.CheckBox chkDisableAddCtr;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox txtCurrentSerial;
        private System.Windows.Forms.GroupBox groupBox9;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.RadioButton radioButton7;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.CheckBox PsswdConfigEnBox;
        private System.Windows.Forms.TextBox passwdtextBox;
        private System.Windows.Forms.CheckBox checkBoxNoBound;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.TextBox txtLeftNumber;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.TextBox txtProgramdelay;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.CheckBox checkBox3;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.RichTextBox richtbDisplay;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.OpenFileDialog openFileDialog2;
    }
}
