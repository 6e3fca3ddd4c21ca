namespace ZalnoRo
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.bottomPan = new System.Windows.Forms.Panel();
            this.updateLinkLabel = new System.Windows.Forms.LinkLabel();
            this.bottomPanelVersionNameLabel = new System.Windows.Forms.Label();
            this.bottomPanelRightLinkLabel = new System.Windows.Forms.LinkLabel();
            this.bottomPanelVersionLabel = new System.Windows.Forms.Label();
            this.menuListPanel = new System.Windows.Forms.Panel();
            this.menuListATButton = new System.Windows.Forms.Button();
            this.menuListUpdateButton = new System.Windows.Forms.Button();
            this.menuListWaveButton = new System.Windows.Forms.Button();
            this.centerDownDataPanel = new System.Windows.Forms.Panel();
            this.callSuccessNumLabel = new System.Windows.Forms.Label();
            this.callNumLabel = new System.Windows.Forms.Label();
            this.callSuccessTitleLabel = new System.Windows.Forms.Label();
            this.callNumTitlelabel = new System.Windows.Forms.Label();
            this.talkTimeLabel = new System.Windows.Forms.Label();
            this.talkTimeTitleLabel = new System.Windows.Forms.Label();
            this.dividePanel2 = new System.Windows.Forms.Panel();
            this.dividePanel1 = new System.Windows.Forms.Panel();
            this.centerDownCheckPanel = new System.Windows.Forms.Panel();
            this.deviceLoadding = new System.Windows.Forms.PictureBox();
            this.deviceTitleLabel = new System.Windows.Forms.Label();
            this.deviceCheckPictureBox = new System.Windows.Forms.PictureBox();
            this.waveDeviceLoadding = new System.Windows.Forms.PictureBox();
            this.waveDeviceTitleLabel = new System.Windows.Forms.Label();
            this.waveDeviceCheckPictureBox = new System.Windows.Forms.PictureBox();
            this.websocketLoadding = new System.Windows.Forms.PictureBox();
            this.websocketTitleLabel = new System.Windows.Forms.Label();
            this.websocketCheckPictureBox = new System.Windows.Forms.PictureBox();
            this.topPanel = new System.Windows.Forms.Panel();
            this.sim2NameLabel = new System.Windows.Forms.Label();
            this.sim1NameLabel = new System.Windows.Forms.Label();
            this.sim2PictureBox = new System.Windows.Forms.PictureBox();
            this.sim1PictureBox = new System.Windows.Forms.PictureBox();
            this.sim1ValuePictureBox = new System.Windows.Forms.PictureBox();
            this.menuButton = new System.Windows.Forms.Button();
            this.closeButton = new System.Windows.Forms.Button();
            this.minButton = new System.Windows.Forms.Button();
            this.sim2ValuePictureBox = new System.Windows.Forms.PictureBox();
            this.centerUpPanel = new System.Windows.Forms.Panel();
            this.logoPictureBox = new System.Windows.Forms.PictureBox();
            this.welcomeLabel = new System.Windows.Forms.Label();
            this.LinkStatusLabel = new System.Windows.Forms.Label();
            this.linkButton = new System.Windows.Forms.Button();
            this.bottomPan.SuspendLayout();
            this.menuListPanel.SuspendLayout();
            this.centerDownDataPanel.SuspendLayout();
            this.centerDownCheckPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.deviceLoadding)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deviceCheckPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.waveDeviceLoadding)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.waveDeviceCheckPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.websocketLoadding)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.websocketCheckPictureBox)).BeginInit();
            this.topPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sim2PictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sim1PictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sim1ValuePictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sim2ValuePictureBox)).BeginInit();
            this.centerUpPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // bottomPan
            // 
            this.bottomPan.BackColor = System.Drawing.Color.White;
            this.bottomPan.Controls.Add(this.updateLinkLabel);
            this.bottomPan.Controls.Add(this.bottomPanelVersionNameLabel);
            this.bottomPan.Controls.Add(this.bottomPanelRightLinkLabel);
            this.bottomPan.Controls.Add(this.bottomPanelVersionLabel);
            this.bottomPan.Location = new System.Drawing.Point(0, 468);
            this.bottomPan.Name = "bottomPan";
            this.bottomPan.Size = new System.Drawing.Size(800, 32);
            this.bottomPan.TabIndex = 1;
            // 
            // updateLinkLabel
            // 
            this.updateLinkLabel.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(58)))), ((int)(((byte)(58)))));
            this.updateLinkLabel.AutoSize = true;
            this.updateLinkLabel.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.updateLinkLabel.ForeColor = System.Drawing.Color.Red;
            this.updateLinkLabel.LinkColor = System.Drawing.Color.Red;
            this.updateLinkLabel.Location = new System.Drawing.Point(116, 5);
            this.updateLinkLabel.Name = "updateLinkLabel";
            this.updateLinkLabel.Size = new System.Drawing.Size(126, 19);
            this.updateLinkLabel.TabIndex = 3;
            this.updateLinkLabel.TabStop = true;
            this.updateLinkLabel.Text = "有新版本，请更新！";
            this.updateLinkLabel.Visible = false;
            this.updateLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.updateLinkLabel_LinkClicked);
            // 
            // bottomPanelVersionNameLabel
            // 
            this.bottomPanelVersionNameLabel.AutoSize = true;
            this.bottomPanelVersionNameLabel.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.bottomPanelVersionNameLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(146)))), ((int)(((byte)(146)))), ((int)(((byte)(146)))));
            this.bottomPanelVersionNameLabel.Location = new System.Drawing.Point(12, 5);
            this.bottomPanelVersionNameLabel.Name = "bottomPanelVersionNameLabel";
            this.bottomPanelVersionNameLabel.Size = new System.Drawing.Size(48, 19);
            this.bottomPanelVersionNameLabel.TabIndex = 2;
            this.bottomPanelVersionNameLabel.Text = "版本：";
            // 
            // bottomPanelRightLinkLabel
            // 
            this.bottomPanelRightLinkLabel.AutoSize = true;
            this.bottomPanelRightLinkLabel.BackColor = System.Drawing.Color.Transparent;
            this.bottomPanelRightLinkLabel.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.bottomPanelRightLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.bottomPanelRightLinkLabel.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(74)))), ((int)(((byte)(144)))), ((int)(((byte)(226)))));
            this.bottomPanelRightLinkLabel.Location = new System.Drawing.Point(735, 6);
            this.bottomPanelRightLinkLabel.Margin = new System.Windows.Forms.Padding(0);
            this.bottomPanelRightLinkLabel.Name = "bottomPanelRightLinkLabel";
            this.bottomPanelRightLinkLabel.Size = new System.Drawing.Size(61, 19);
            this.bottomPanelRightLinkLabel.TabIndex = 1;
            this.bottomPanelRightLinkLabel.TabStop = true;
            this.bottomPanelRightLinkLabel.Text = "帮助指导";
            this.bottomPanelRightLinkLabel.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(74)))), ((int)(((byte)(144)))), ((int)(((byte)(226)))));
            this.bottomPanelRightLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.bottomPanelRightLinkLabel_LinkClicked);
            // 
            // bottomPanelVersionLabel
            // 
            this.bottomPanelVersionLabel.AutoSize = true;
            this.bottomPanelVersionLabel.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.bottomPanelVersionLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(146)))), ((int)(((byte)(146)))), ((int)(((byte)(146)))));
            this.bottomPanelVersionLabel.Location = new System.Drawing.Point(56, 5);
            this.bottomPanelVersionLabel.Name = "bottomPanelVersionLabel";
            this.bottomPanelVersionLabel.Size = new System.Drawing.Size(53, 19);
            this.bottomPanelVersionLabel.TabIndex = 0;
            this.bottomPanelVersionLabel.Text = "version";
            // 
            // menuListPanel
            // 
            this.menuListPanel.BackColor = System.Drawing.Color.White;
            this.menuListPanel.Controls.Add(this.menuListATButton);
            this.menuListPanel.Controls.Add(this.menuListUpdateButton);
            this.menuListPanel.Controls.Add(this.menuListWaveButton);
            this.menuListPanel.Location = new System.Drawing.Point(681, 32);
            this.menuListPanel.Margin = new System.Windows.Forms.Padding(0);
            this.menuListPanel.Name = "menuListPanel";
            this.menuListPanel.Size = new System.Drawing.Size(86, 90);
            this.menuListPanel.TabIndex = 0;
            this.menuListPanel.Visible = false;
            // 
            // menuListATButton
            // 
            this.menuListATButton.BackColor = System.Drawing.Color.Transparent;
            this.menuListATButton.FlatAppearance.BorderSize = 0;
            this.menuListATButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.menuListATButton.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.menuListATButton.Location = new System.Drawing.Point(0, 30);
            this.menuListATButton.Margin = new System.Windows.Forms.Padding(0);
            this.menuListATButton.Name = "menuListATButton";
            this.menuListATButton.Size = new System.Drawing.Size(86, 30);
            this.menuListATButton.TabIndex = 2;
            this.menuListATButton.Text = "AT调试";
            this.menuListATButton.UseVisualStyleBackColor = false;
            this.menuListATButton.Click += new System.EventHandler(this.menuListATButton_Click);
            // 
            // menuListUpdateButton
            // 
            this.menuListUpdateButton.BackColor = System.Drawing.Color.Transparent;
            this.menuListUpdateButton.FlatAppearance.BorderSize = 0;
            this.menuListUpdateButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.menuListUpdateButton.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.menuListUpdateButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.menuListUpdateButton.Location = new System.Drawing.Point(0, 60);
            this.menuListUpdateButton.Margin = new System.Windows.Forms.Padding(0);
            this.menuListUpdateButton.Name = "menuListUpdateButton";
            this.menuListUpdateButton.Size = new System.Drawing.Size(86, 30);
            this.menuListUpdateButton.TabIndex = 1;
            this.menuListUpdateButton.Text = "固件升级";
            this.menuListUpdateButton.UseVisualStyleBackColor = false;
            this.menuListUpdateButton.Click += new System.EventHandler(this.menuListUpdateButton_Click);
            // 
            // menuListWaveButton
            // 
            this.menuListWaveButton.BackColor = System.Drawing.Color.Transparent;
            this.menuListWaveButton.FlatAppearance.BorderSize = 0;
            this.menuListWaveButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.menuListWaveButton.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.menuListWaveButton.Location = new System.Drawing.Point(0, 0);
            this.menuListWaveButton.Margin = new System.Windows.Forms.Padding(0);
            this.menuListWaveButton.Name = "menuListWaveButton";
            this.menuListWaveButton.Size = new System.Drawing.Size(86, 30);
            this.menuListWaveButton.TabIndex = 0;
            this.menuListWaveButton.Text = "声音调试";
            this.menuListWaveButton.UseVisualStyleBackColor = false;
            this.menuListWaveButton.Click += new System.EventHandler(this.menuListWaveButton_Click);
            // 
            // centerDownDataPanel
            // 
            this.centerDownDataPanel.BackColor = System.Drawing.Color.White;
            this.centerDownDataPanel.Controls.Add(this.callSuccessNumLabel);
            this.centerDownDataPanel.Controls.Add(this.callNumLabel);
            this.centerDownDataPanel.Controls.Add(this.callSuccessTitleLabel);
            this.centerDownDataPanel.Controls.Add(this.callNumTitlelabel);
            this.centerDownDataPanel.Controls.Add(this.talkTimeLabel);
            this.centerDownDataPanel.Controls.Add(this.talkTimeTitleLabel);
            this.centerDownDataPanel.Controls.Add(this.dividePanel2);
            this.centerDownDataPanel.Controls.Add(this.dividePanel1);
            this.centerDownDataPanel.Location = new System.Drawing.Point(0, 232);
            this.centerDownDataPanel.Name = "centerDownDataPanel";
            this.centerDownDataPanel.Size = new System.Drawing.Size(800, 236);
            this.centerDownDataPanel.TabIndex = 10;
            // 
            // callSuccessNumLabel
            // 
            this.callSuccessNumLabel.AutoSize = true;
            this.callSuccessNumLabel.Font = new System.Drawing.Font("微软雅黑", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.callSuccessNumLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.callSuccessNumLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.callSuccessNumLabel.Location = new System.Drawing.Point(572, 129);
            this.callSuccessNumLabel.Name = "callSuccessNumLabel";
            this.callSuccessNumLabel.Size = new System.Drawing.Size(66, 35);
            this.callSuccessNumLabel.TabIndex = 17;
            this.callSuccessNumLabel.Text = "--次";
            // 
            // callNumLabel
            // 
            this.callNumLabel.AutoSize = true;
            this.callNumLabel.Font = new System.Drawing.Font("微软雅黑", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.callNumLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.callNumLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.callNumLabel.Location = new System.Drawing.Point(315, 129);
            this.callNumLabel.Name = "callNumLabel";
            this.callNumLabel.Size = new System.Drawing.Size(66, 35);
            this.callNumLabel.TabIndex = 16;
            this.callNumLabel.Text = "--次";
            // 
            // callSuccessTitleLabel
            // 
            this.callSuccessTitleLabel.AutoSize = true;
            this.callSuccessTitleLabel.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.callSuccessTitleLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.callSuccessTitleLabel.Location = new System.Drawing.Point(573, 90);
            this.callSuccessTitleLabel.Name = "callSuccessTitleLabel";
            this.callSuccessTitleLabel.Size = new System.Drawing.Size(183, 25);
            this.callSuccessTitleLabel.TabIndex = 15;
            this.callSuccessTitleLabel.Text = "今日呼叫成功次数：";
            // 
            // callNumTitlelabel
            // 
            this.callNumTitlelabel.AutoSize = true;
            this.callNumTitlelabel.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.callNumTitlelabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.callNumTitlelabel.Location = new System.Drawing.Point(316, 90);
            this.callNumTitlelabel.Name = "callNumTitlelabel";
            this.callNumTitlelabel.Size = new System.Drawing.Size(145, 25);
            this.callNumTitlelabel.TabIndex = 14;
            this.callNumTitlelabel.Text = "今日呼叫次数：";
            // 
            // talkTimeLabel
            // 
            this.talkTimeLabel.AutoSize = true;
            this.talkTimeLabel.Font = new System.Drawing.Font("微软雅黑", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.talkTimeLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.talkTimeLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.talkTimeLabel.Location = new System.Drawing.Point(81, 129);
            this.talkTimeLabel.Name = "talkTimeLabel";
            this.talkTimeLabel.Size = new System.Drawing.Size(168, 35);
            this.talkTimeLabel.TabIndex = 12;
            this.talkTimeLabel.Text = "--时--分--秒";
            // 
            // talkTimeTitleLabel
            // 
            this.talkTimeTitleLabel.AutoSize = true;
            this.talkTimeTitleLabel.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.talkTimeTitleLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.talkTimeTitleLabel.Location = new System.Drawing.Point(76, 90);
            this.talkTimeTitleLabel.Name = "talkTimeTitleLabel";
            this.talkTimeTitleLabel.Size = new System.Drawing.Size(145, 25);
            this.talkTimeTitleLabel.TabIndex = 11;
            this.talkTimeTitleLabel.Text = "今日呼出时长：";
            // 
            // dividePanel2
            // 
            this.dividePanel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(241)))), ((int)(((byte)(245)))));
            this.dividePanel2.Location = new System.Drawing.Point(534, 95);
            this.dividePanel2.Name = "dividePanel2";
            this.dividePanel2.Size = new System.Drawing.Size(1, 47);
            this.dividePanel2.TabIndex = 10;
            // 
            // dividePanel1
            // 
            this.dividePanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(241)))), ((int)(((byte)(245)))));
            this.dividePanel1.Location = new System.Drawing.Point(266, 95);
            this.dividePanel1.Name = "dividePanel1";
            this.dividePanel1.Size = new System.Drawing.Size(1, 47);
            this.dividePanel1.TabIndex = 9;
            // 
            // centerDownCheckPanel
            // 
            this.centerDownCheckPanel.BackColor = System.Drawing.Color.White;
            this.centerDownCheckPanel.Controls.Add(this.deviceLoadding);
            this.centerDownCheckPanel.Controls.Add(this.deviceTitleLabel);
            this.centerDownCheckPanel.Controls.Add(this.deviceCheckPictureBox);
            this.centerDownCheckPanel.Controls.Add(this.waveDeviceLoadding);
            this.centerDownCheckPanel.Controls.Add(this.waveDeviceTitleLabel);
            this.centerDownCheckPanel.Controls.Add(this.waveDeviceCheckPictureBox);
            this.centerDownCheckPanel.Controls.Add(this.websocketLoadding);
            this.centerDownCheckPanel.Controls.Add(this.websocketTitleLabel);
            this.centerDownCheckPanel.Controls.Add(this.websocketCheckPictureBox);
            this.centerDownCheckPanel.Location = new System.Drawing.Point(0, 232);
            this.centerDownCheckPanel.Margin = new System.Windows.Forms.Padding(0);
            this.centerDownCheckPanel.Name = "centerDownCheckPanel";
            this.centerDownCheckPanel.Size = new System.Drawing.Size(800, 236);
            this.centerDownCheckPanel.TabIndex = 8;
            // 
            // deviceLoadding
            // 
            this.deviceLoadding.Image = global::ZalnoRo.Properties.Resources.loadding;
            this.deviceLoadding.Location = new System.Drawing.Point(405, 122);
            this.deviceLoadding.Name = "deviceLoadding";
            this.deviceLoadding.Size = new System.Drawing.Size(28, 28);
            this.deviceLoadding.TabIndex = 8;
            this.deviceLoadding.TabStop = false;
            this.deviceLoadding.Visible = false;
            // 
            // deviceTitleLabel
            // 
            this.deviceTitleLabel.AutoSize = true;
            this.deviceTitleLabel.BackColor = System.Drawing.Color.Transparent;
            this.deviceTitleLabel.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.deviceTitleLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(146)))), ((int)(((byte)(146)))), ((int)(((byte)(146)))));
            this.deviceTitleLabel.Location = new System.Drawing.Point(283, 125);
            this.deviceTitleLabel.Name = "deviceTitleLabel";
            this.deviceTitleLabel.Size = new System.Drawing.Size(122, 21);
            this.deviceTitleLabel.TabIndex = 7;
            this.deviceTitleLabel.Text = "话机设备初始化";
            this.deviceTitleLabel.Visible = false;
            // 
            // deviceCheckPictureBox
            // 
            this.deviceCheckPictureBox.BackColor = System.Drawing.Color.Transparent;
            this.deviceCheckPictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.deviceCheckPictureBox.Image = global::ZalnoRo.Properties.Resources.jc_wait;
            this.deviceCheckPictureBox.Location = new System.Drawing.Point(248, 125);
            this.deviceCheckPictureBox.Margin = new System.Windows.Forms.Padding(0);
            this.deviceCheckPictureBox.Name = "deviceCheckPictureBox";
            this.deviceCheckPictureBox.Size = new System.Drawing.Size(21, 21);
            this.deviceCheckPictureBox.TabIndex = 6;
            this.deviceCheckPictureBox.TabStop = false;
            this.deviceCheckPictureBox.Visible = false;
            // 
            // waveDeviceLoadding
            // 
            this.waveDeviceLoadding.Image = global::ZalnoRo.Properties.Resources.loadding;
            this.waveDeviceLoadding.Location = new System.Drawing.Point(405, 68);
            this.waveDeviceLoadding.Name = "waveDeviceLoadding";
            this.waveDeviceLoadding.Size = new System.Drawing.Size(28, 28);
            this.waveDeviceLoadding.TabIndex = 5;
            this.waveDeviceLoadding.TabStop = false;
            this.waveDeviceLoadding.Visible = false;
            // 
            // waveDeviceTitleLabel
            // 
            this.waveDeviceTitleLabel.AutoSize = true;
            this.waveDeviceTitleLabel.BackColor = System.Drawing.Color.Transparent;
            this.waveDeviceTitleLabel.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.waveDeviceTitleLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(146)))), ((int)(((byte)(146)))), ((int)(((byte)(146)))));
            this.waveDeviceTitleLabel.Location = new System.Drawing.Point(283, 71);
            this.waveDeviceTitleLabel.Name = "waveDeviceTitleLabel";
            this.waveDeviceTitleLabel.Size = new System.Drawing.Size(106, 21);
            this.waveDeviceTitleLabel.TabIndex = 4;
            this.waveDeviceTitleLabel.Text = "本地声卡检测";
            this.waveDeviceTitleLabel.Visible = false;
            // 
            // waveDeviceCheckPictureBox
            // 
            this.waveDeviceCheckPictureBox.BackColor = System.Drawing.Color.Transparent;
            this.waveDeviceCheckPictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.waveDeviceCheckPictureBox.Image = global::ZalnoRo.Properties.Resources.jc_wait;
            this.waveDeviceCheckPictureBox.Location = new System.Drawing.Point(248, 71);
            this.waveDeviceCheckPictureBox.Margin = new System.Windows.Forms.Padding(0);
            this.waveDeviceCheckPictureBox.Name = "waveDeviceCheckPictureBox";
            this.waveDeviceCheckPictureBox.Size = new System.Drawing.Size(21, 21);
            this.waveDeviceCheckPictureBox.TabIndex = 3;
            this.waveDeviceCheckPictureBox.TabStop = false;
            this.waveDeviceCheckPictureBox.Visible = false;
            // 
            // websocketLoadding
            // 
            this.websocketLoadding.Image = global::ZalnoRo.Properties.Resources.loadding;
            this.websocketLoadding.Location = new System.Drawing.Point(405, 17);
            this.websocketLoadding.Name = "websocketLoadding";
            this.websocketLoadding.Size = new System.Drawing.Size(28, 28);
            this.websocketLoadding.TabIndex = 2;
            this.websocketLoadding.TabStop = false;
            // 
            // websocketTitleLabel
            // 
            this.websocketTitleLabel.AutoSize = true;
            this.websocketTitleLabel.BackColor = System.Drawing.Color.Transparent;
            this.websocketTitleLabel.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.websocketTitleLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(146)))), ((int)(((byte)(146)))), ((int)(((byte)(146)))));
            this.websocketTitleLabel.Location = new System.Drawing.Point(283, 20);
            this.websocketTitleLabel.Name = "websocketTitleLabel";
            this.websocketTitleLabel.Size = new System.Drawing.Size(106, 21);
            this.websocketTitleLabel.TabIndex = 1;
            this.websocketTitleLabel.Text = "本地网路检测";
            // 
            // websocketCheckPictureBox
            // 
            this.websocketCheckPictureBox.BackColor = System.Drawing.Color.Transparent;
            this.websocketCheckPictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.websocketCheckPictureBox.Image = global::ZalnoRo.Properties.Resources.jc_wait;
            this.websocketCheckPictureBox.Location = new System.Drawing.Point(248, 20);
            this.websocketCheckPictureBox.Margin = new System.Windows.Forms.Padding(0);
            this.websocketCheckPictureBox.Name = "websocketCheckPictureBox";
            this.websocketCheckPictureBox.Size = new System.Drawing.Size(21, 21);
            this.websocketCheckPictureBox.TabIndex = 0;
            this.websocketCheckPictureBox.TabStop = false;
            // 
            // topPanel
            // 
            this.topPanel.BackColor = System.Drawing.Color.Transparent;
            this.topPanel.BackgroundImage = global::ZalnoRo.Properties.Resources.top_1;
            this.topPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.topPanel.Controls.Add(this.sim2NameLabel);
            this.topPanel.Controls.Add(this.sim1NameLabel);
            this.topPanel.Controls.Add(this.sim2PictureBox);
            this.topPanel.Controls.Add(this.sim1PictureBox);
            this.topPanel.Controls.Add(this.sim1ValuePictureBox);
            this.topPanel.Controls.Add(this.menuButton);
            this.topPanel.Controls.Add(this.closeButton);
            this.topPanel.Controls.Add(this.minButton);
            this.topPanel.Controls.Add(this.sim2ValuePictureBox);
            this.topPanel.Location = new System.Drawing.Point(0, 0);
            this.topPanel.Name = "topPanel";
            this.topPanel.Size = new System.Drawing.Size(800, 32);
            this.topPanel.TabIndex = 2;
            this.topPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.topPanel_MouseDown);
            this.topPanel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.topPanel_MouseMove);
            this.topPanel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.topPanel_MouseUp);
            // 
            // sim2NameLabel
            // 
            this.sim2NameLabel.AutoSize = true;
            this.sim2NameLabel.BackColor = System.Drawing.Color.Transparent;
            this.sim2NameLabel.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.sim2NameLabel.ForeColor = System.Drawing.Color.White;
            this.sim2NameLabel.Location = new System.Drawing.Point(175, 6);
            this.sim2NameLabel.Margin = new System.Windows.Forms.Padding(0);
            this.sim2NameLabel.Name = "sim2NameLabel";
            this.sim2NameLabel.Size = new System.Drawing.Size(61, 19);
            this.sim2NameLabel.TabIndex = 10;
            this.sim2NameLabel.Text = "中国移动";
            this.sim2NameLabel.Visible = false;
            // 
            // sim1NameLabel
            // 
            this.sim1NameLabel.AutoSize = true;
            this.sim1NameLabel.BackColor = System.Drawing.Color.Transparent;
            this.sim1NameLabel.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.sim1NameLabel.ForeColor = System.Drawing.Color.White;
            this.sim1NameLabel.Location = new System.Drawing.Point(52, 6);
            this.sim1NameLabel.Margin = new System.Windows.Forms.Padding(0);
            this.sim1NameLabel.Name = "sim1NameLabel";
            this.sim1NameLabel.Size = new System.Drawing.Size(61, 19);
            this.sim1NameLabel.TabIndex = 9;
            this.sim1NameLabel.Text = "中国移动";
            // 
            // sim2PictureBox
            // 
            this.sim2PictureBox.BackColor = System.Drawing.Color.Transparent;
            this.sim2PictureBox.BackgroundImage = global::ZalnoRo.Properties.Resources.sim_2;
            this.sim2PictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.sim2PictureBox.Location = new System.Drawing.Point(138, 8);
            this.sim2PictureBox.Name = "sim2PictureBox";
            this.sim2PictureBox.Size = new System.Drawing.Size(16, 16);
            this.sim2PictureBox.TabIndex = 8;
            this.sim2PictureBox.TabStop = false;
            this.sim2PictureBox.Visible = false;
            // 
            // sim1PictureBox
            // 
            this.sim1PictureBox.BackColor = System.Drawing.Color.Transparent;
            this.sim1PictureBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("sim1PictureBox.BackgroundImage")));
            this.sim1PictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.sim1PictureBox.Location = new System.Drawing.Point(16, 8);
            this.sim1PictureBox.Margin = new System.Windows.Forms.Padding(0);
            this.sim1PictureBox.Name = "sim1PictureBox";
            this.sim1PictureBox.Size = new System.Drawing.Size(16, 16);
            this.sim1PictureBox.TabIndex = 7;
            this.sim1PictureBox.TabStop = false;
            // 
            // sim1ValuePictureBox
            // 
            this.sim1ValuePictureBox.BackColor = System.Drawing.Color.Transparent;
            this.sim1ValuePictureBox.Location = new System.Drawing.Point(37, 8);
            this.sim1ValuePictureBox.Name = "sim1ValuePictureBox";
            this.sim1ValuePictureBox.Size = new System.Drawing.Size(16, 16);
            this.sim1ValuePictureBox.TabIndex = 2;
            this.sim1ValuePictureBox.TabStop = false;
            // 
            // menuButton
            // 
            this.menuButton.BackColor = System.Drawing.Color.Transparent;
            this.menuButton.BackgroundImage = global::ZalnoRo.Properties.Resources.menu;
            this.menuButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.menuButton.FlatAppearance.BorderSize = 0;
            this.menuButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.menuButton.Location = new System.Drawing.Point(704, 0);
            this.menuButton.Margin = new System.Windows.Forms.Padding(0);
            this.menuButton.Name = "menuButton";
            this.menuButton.Size = new System.Drawing.Size(32, 32);
            this.menuButton.TabIndex = 6;
            this.menuButton.UseVisualStyleBackColor = false;
            this.menuButton.Click += new System.EventHandler(this.menuButton_Click);
            this.menuButton.MouseLeave += new System.EventHandler(this.menuButton_MouseLeave);
            this.menuButton.MouseMove += new System.Windows.Forms.MouseEventHandler(this.menuButton_MouseMove);
            // 
            // closeButton
            // 
            this.closeButton.BackColor = System.Drawing.Color.Transparent;
            this.closeButton.BackgroundImage = global::ZalnoRo.Properties.Resources.close;
            this.closeButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.closeButton.FlatAppearance.BorderSize = 0;
            this.closeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.closeButton.Location = new System.Drawing.Point(768, 0);
            this.closeButton.Margin = new System.Windows.Forms.Padding(0);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(32, 32);
            this.closeButton.TabIndex = 4;
            this.closeButton.UseVisualStyleBackColor = false;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            this.closeButton.MouseLeave += new System.EventHandler(this.closeButton_MouseLeave);
            this.closeButton.MouseMove += new System.Windows.Forms.MouseEventHandler(this.closeButton_MouseMove);
            // 
            // minButton
            // 
            this.minButton.BackColor = System.Drawing.Color.Transparent;
            this.minButton.BackgroundImage = global::ZalnoRo.Properties.Resources.min;
            this.minButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.minButton.FlatAppearance.BorderColor = System.Drawing.Color.Turquoise;
            this.minButton.FlatAppearance.BorderSize = 0;
            this.minButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.minButton.Location = new System.Drawing.Point(736, 0);
            this.minButton.Margin = new System.Windows.Forms.Padding(0);
            this.minButton.Name = "minButton";
            this.minButton.Size = new System.Drawing.Size(32, 32);
            this.minButton.TabIndex = 3;
            this.minButton.UseVisualStyleBackColor = false;
            this.minButton.Click += new System.EventHandler(this.minButton_Click);
            this.minButton.MouseLeave += new System.EventHandler(this.minButton_MouseLeave);
            this.minButton.MouseMove += new System.Windows.Forms.MouseEventHandler(this.minButton_MouseMove);
            // 
            // sim2ValuePictureBox
            // 
            this.sim2ValuePictureBox.BackColor = System.Drawing.Color.Transparent;
            this.sim2ValuePictureBox.Location = new System.Drawing.Point(160, 8);
            this.sim2ValuePictureBox.Name = "sim2ValuePictureBox";
            this.sim2ValuePictureBox.Size = new System.Drawing.Size(16, 16);
            this.sim2ValuePictureBox.TabIndex = 2;
            this.sim2ValuePictureBox.TabStop = false;
            this.sim2ValuePictureBox.Visible = false;
            // 
            // centerUpPanel
            // 
            this.centerUpPanel.BackColor = System.Drawing.Color.Transparent;
            this.centerUpPanel.BackgroundImage = global::ZalnoRo.Properties.Resources.bg;
            this.centerUpPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.centerUpPanel.Controls.Add(this.logoPictureBox);
            this.centerUpPanel.Controls.Add(this.welcomeLabel);
            this.centerUpPanel.Controls.Add(this.LinkStatusLabel);
            this.centerUpPanel.Controls.Add(this.linkButton);
            this.centerUpPanel.Location = new System.Drawing.Point(0, 32);
            this.centerUpPanel.Name = "centerUpPanel";
            this.centerUpPanel.Size = new System.Drawing.Size(800, 200);
            this.centerUpPanel.TabIndex = 9;
            // 
            // logoPictureBox
            // 
            this.logoPictureBox.BackColor = System.Drawing.Color.Transparent;
            this.logoPictureBox.BackgroundImage = global::ZalnoRo.Properties.Resources.LOGO;
            this.logoPictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.logoPictureBox.Location = new System.Drawing.Point(130, 62);
            this.logoPictureBox.Margin = new System.Windows.Forms.Padding(0);
            this.logoPictureBox.Name = "logoPictureBox";
            this.logoPictureBox.Size = new System.Drawing.Size(90, 89);
            this.logoPictureBox.TabIndex = 5;
            this.logoPictureBox.TabStop = false;
            // 
            // welcomeLabel
            // 
            this.welcomeLabel.AutoSize = true;
            this.welcomeLabel.BackColor = System.Drawing.Color.Transparent;
            this.welcomeLabel.Font = new System.Drawing.Font("微软雅黑", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.welcomeLabel.ForeColor = System.Drawing.Color.White;
            this.welcomeLabel.Location = new System.Drawing.Point(239, 62);
            this.welcomeLabel.Margin = new System.Windows.Forms.Padding(0);
            this.welcomeLabel.Name = "welcomeLabel";
            this.welcomeLabel.Size = new System.Drawing.Size(370, 41);
            this.welcomeLabel.TabIndex = 3;
            this.welcomeLabel.Text = "欢迎使用销帮帮呼叫中心";
            // 
            // LinkStatusLabel
            // 
            this.LinkStatusLabel.AutoSize = true;
            this.LinkStatusLabel.BackColor = System.Drawing.Color.Transparent;
            this.LinkStatusLabel.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.LinkStatusLabel.ForeColor = System.Drawing.Color.White;
            this.LinkStatusLabel.Location = new System.Drawing.Point(239, 120);
            this.LinkStatusLabel.Margin = new System.Windows.Forms.Padding(0);
            this.LinkStatusLabel.Name = "LinkStatusLabel";
            this.LinkStatusLabel.Size = new System.Drawing.Size(126, 21);
            this.LinkStatusLabel.TabIndex = 4;
            this.LinkStatusLabel.Text = "正在连接设备.....";
            // 
            // linkButton
            // 
            this.linkButton.AutoSize = true;
            this.linkButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(140)))), ((int)(((byte)(78)))));
            this.linkButton.FlatAppearance.BorderSize = 0;
            this.linkButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.linkButton.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.linkButton.ForeColor = System.Drawing.Color.White;
            this.linkButton.Location = new System.Drawing.Point(377, 117);
            this.linkButton.Margin = new System.Windows.Forms.Padding(0);
            this.linkButton.Name = "linkButton";
            this.linkButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.linkButton.Size = new System.Drawing.Size(73, 27);
            this.linkButton.TabIndex = 0;
            this.linkButton.Text = "连接设备";
            this.linkButton.UseVisualStyleBackColor = false;
            this.linkButton.Visible = false;
            this.linkButton.Click += new System.EventHandler(this.linkButton_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 500);
            this.Controls.Add(this.centerDownCheckPanel);
            this.Controls.Add(this.menuListPanel);
            this.Controls.Add(this.topPanel);
            this.Controls.Add(this.bottomPan);
            this.Controls.Add(this.centerUpPanel);
            this.Controls.Add(this.centerDownDataPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(0, 232);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "销帮帮呼叫中心";
            this.bottomPan.ResumeLayout(false);
            this.bottomPan.PerformLayout();
            this.menuListPanel.ResumeLayout(false);
            this.centerDownDataPanel.ResumeLayout(false);
            this.centerDownDataPanel.PerformLayout();
            this.centerDownCheckPanel.ResumeLayout(false);
            this.centerDownCheckPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.deviceLoadding)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deviceCheckPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.waveDeviceLoadding)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.waveDeviceCheckPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.websocketLoadding)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.websocketCheckPictureBox)).EndInit();
            this.topPanel.ResumeLayout(false);
            this.topPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sim2PictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sim1PictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sim1ValuePictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sim2ValuePictureBox)).EndInit();
            this.centerUpPanel.ResumeLayout(false);
            this.centerUpPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button linkButton;
        private System.Windows.Forms.Panel bottomPan;
        private System.Windows.Forms.Panel topPanel;
        private System.Windows.Forms.Label bottomPanelVersionLabel;
        private System.Windows.Forms.LinkLabel bottomPanelRightLinkLabel;
        private System.Windows.Forms.PictureBox sim2ValuePictureBox;
        private System.Windows.Forms.PictureBox sim1ValuePictureBox;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.Button minButton;
        private System.Windows.Forms.Label bottomPanelVersionNameLabel;
        private System.Windows.Forms.Label welcomeLabel;
        private System.Windows.Forms.Label LinkStatusLabel;
        private System.Windows.Forms.Panel centerUpPanel;
        private System.Windows.Forms.Button menuButton;
        private System.Windows.Forms.Panel menuListPanel;
        private System.Windows.Forms.Button menuListWaveButton;
        private System.Windows.Forms.Button menuListATButton;
        private System.Windows.Forms.Button menuListUpdateButton;
        private System.Windows.Forms.PictureBox sim1PictureBox;
        private System.Windows.Forms.PictureBox sim2PictureBox;
        private System.Windows.Forms.Panel centerDownDataPanel;
        private System.Windows.Forms.Label sim2NameLabel;
        private System.Windows.Forms.Label sim1NameLabel;
        private System.Windows.Forms.PictureBox logoPictureBox;
        private System.Windows.Forms.LinkLabel updateLinkLabel;
        private System.Windows.Forms.Panel dividePanel2;
        private System.Windows.Forms.Panel dividePanel1;
        private System.Windows.Forms.Label callSuccessNumLabel;
        private System.Windows.Forms.Label callNumLabel;
        private System.Windows.Forms.Label callSuccessTitleLabel;
        private System.Windows.Forms.Label callNumTitlelabel;
        private System.Windows.Forms.Label talkTimeLabel;
        private System.Windows.Forms.Label talkTimeTitleLabel;
        private System.Windows.Forms.PictureBox websocketCheckPictureBox;
        private System.Windows.Forms.Label websocketTitleLabel;
        private System.Windows.Forms.PictureBox websocketLoadding;
        private System.Windows.Forms.PictureBox deviceLoadding;
        private System.Windows.Forms.Label deviceTitleLabel;
        private System.Windows.Forms.PictureBox deviceCheckPictureBox;
        private System.Windows.Forms.PictureBox waveDeviceLoadding;
        private System.Windows.Forms.Label waveDeviceTitleLabel;
        private System.Windows.Forms.PictureBox waveDeviceCheckPictureBox;
        private System.Windows.Forms.Panel centerDownCheckPanel;
    }
}
