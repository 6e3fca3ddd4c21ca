using System.Drawing;

namespace ZalnoRo
{
    partial class WaveForm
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
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WaveForm));
            this.topPanel = new System.Windows.Forms.Panel();
            this.formTitleLabel = new System.Windows.Forms.Label();
            this.closeButton = new System.Windows.Forms.Button();
            this.title1Label = new System.Windows.Forms.Label();
            this.subTitle11Label = new System.Windows.Forms.Label();
            this.cmbRecordDeviceComboBox = new System.Windows.Forms.ComboBox();
            this.subTitle12Label = new System.Windows.Forms.Label();
            this.cmbPlayDeviceComboBox = new System.Windows.Forms.ComboBox();
            this.title2Label = new System.Windows.Forms.Label();
            this.recordButton = new System.Windows.Forms.Button();
            this.title3Label = new System.Windows.Forms.Label();
            this.playProgressBar = new System.Windows.Forms.ProgressBar();
            this.defaultPlaybutton = new System.Windows.Forms.Button();
            this.recordPlaybutton = new System.Windows.Forms.Button();
            this.recordPanel = new System.Windows.Forms.Panel();
            this.recordProgressBar = new System.Windows.Forms.ProgressBar();
            this.playPanel = new System.Windows.Forms.Panel();
            this.playTimer = new System.Windows.Forms.Timer(this.components);
            this.recordTimer = new System.Windows.Forms.Timer(this.components);
            this.InTrackBar = new System.Windows.Forms.TrackBar();
            this.inVolumeLabel = new System.Windows.Forms.Label();
            this.outVolumeLabel = new System.Windows.Forms.Label();
            this.OutTrackBar = new System.Windows.Forms.TrackBar();
            this.topPanel.SuspendLayout();
            this.recordPanel.SuspendLayout();
            this.playPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.InTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.OutTrackBar)).BeginInit();
            this.SuspendLayout();
            // 
            // topPanel
            // 
            this.topPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(220)))), ((int)(((byte)(239)))));
            this.topPanel.Controls.Add(this.formTitleLabel);
            this.topPanel.Controls.Add(this.closeButton);
            this.topPanel.Location = new System.Drawing.Point(0, 0);
            this.topPanel.Margin = new System.Windows.Forms.Padding(0);
            this.topPanel.Name = "topPanel";
            this.topPanel.Size = new System.Drawing.Size(600, 32);
            this.topPanel.TabIndex = 0;
            // 
            // formTitleLabel
            // 
            this.formTitleLabel.AutoSize = true;
            this.formTitleLabel.BackColor = System.Drawing.Color.Transparent;
            this.formTitleLabel.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.formTitleLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.formTitleLabel.Location = new System.Drawing.Point(15, 7);
            this.formTitleLabel.Name = "formTitleLabel";
            this.formTitleLabel.Size = new System.Drawing.Size(56, 17);
            this.formTitleLabel.TabIndex = 1;
            this.formTitleLabel.Text = "声音调试";
            // 
            // closeButton
            // 
            this.closeButton.BackColor = System.Drawing.Color.Transparent;
            this.closeButton.BackgroundImage = global::ZalnoRo.Properties.Resources.close_2;
            this.closeButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.closeButton.FlatAppearance.BorderSize = 0;
            this.closeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.closeButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.closeButton.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.closeButton.Location = new System.Drawing.Point(568, 0);
            this.closeButton.Margin = new System.Windows.Forms.Padding(0);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(32, 32);
            this.closeButton.TabIndex = 0;
            this.closeButton.UseVisualStyleBackColor = false;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            this.closeButton.MouseLeave += new System.EventHandler(this.closeButton_MouseLeave);
            this.closeButton.MouseMove += new System.Windows.Forms.MouseEventHandler(this.closeButton_MouseMove);
            // 
            // title1Label
            // 
            this.title1Label.AutoSize = true;
            this.title1Label.BackColor = System.Drawing.Color.Transparent;
            this.title1Label.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.title1Label.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.title1Label.Location = new System.Drawing.Point(15, 52);
            this.title1Label.Name = "title1Label";
            this.title1Label.Size = new System.Drawing.Size(87, 19);
            this.title1Label.TabIndex = 1;
            this.title1Label.Text = "选择声卡设备";
            // 
            // subTitle11Label
            // 
            this.subTitle11Label.AutoSize = true;
            this.subTitle11Label.BackColor = System.Drawing.Color.Transparent;
            this.subTitle11Label.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.subTitle11Label.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.subTitle11Label.Location = new System.Drawing.Point(15, 90);
            this.subTitle11Label.Name = "subTitle11Label";
            this.subTitle11Label.Size = new System.Drawing.Size(56, 17);
            this.subTitle11Label.TabIndex = 2;
            this.subTitle11Label.Text = "录音设备";
            // 
            // cmbRecordDeviceComboBox
            // 
            this.cmbRecordDeviceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRecordDeviceComboBox.FormattingEnabled = true;
            this.cmbRecordDeviceComboBox.Location = new System.Drawing.Point(72, 86);
            this.cmbRecordDeviceComboBox.Name = "cmbRecordDeviceComboBox";
            this.cmbRecordDeviceComboBox.Size = new System.Drawing.Size(205, 20);
            this.cmbRecordDeviceComboBox.TabIndex = 3;
            this.cmbRecordDeviceComboBox.SelectionChangeCommitted += new System.EventHandler(this.cmbRecordDeviceComboBox_SelectionChangeCommitted);
            // 
            // subTitle12Label
            // 
            this.subTitle12Label.AutoSize = true;
            this.subTitle12Label.BackColor = System.Drawing.Color.Transparent;
            this.subTitle12Label.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.subTitle12Label.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.subTitle12Label.Location = new System.Drawing.Point(323, 90);
            this.subTitle12Label.Name = "subTitle12Label";
            this.subTitle12Label.Size = new System.Drawing.Size(56, 17);
            this.subTitle12Label.TabIndex = 4;
            this.subTitle12Label.Text = "播放设备";
            // 
            // cmbPlayDeviceComboBox
            // 
            this.cmbPlayDeviceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPlayDeviceComboBox.FormattingEnabled = true;
            this.cmbPlayDeviceComboBox.Location = new System.Drawing.Point(380, 86);
            this.cmbPlayDeviceComboBox.Name = "cmbPlayDeviceComboBox";
            this.cmbPlayDeviceComboBox.Size = new System.Drawing.Size(205, 20);
            this.cmbPlayDeviceComboBox.TabIndex = 5;
            this.cmbPlayDeviceComboBox.DropDownClosed += new System.EventHandler(this.cmbPlayDeviceComboBox_DropDownClosed);
            // 
            // title2Label
            // 
            this.title2Label.AutoSize = true;
            this.title2Label.BackColor = System.Drawing.Color.Transparent;
            this.title2Label.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.title2Label.Location = new System.Drawing.Point(15, 167);
            this.title2Label.Name = "title2Label";
            this.title2Label.Size = new System.Drawing.Size(61, 19);
            this.title2Label.TabIndex = 7;
            this.title2Label.Text = "录音测试";
            // 
            // recordButton
            // 
            this.recordButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(74)))), ((int)(((byte)(144)))), ((int)(((byte)(226)))));
            this.recordButton.FlatAppearance.BorderSize = 0;
            this.recordButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.recordButton.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.recordButton.ForeColor = System.Drawing.Color.White;
            this.recordButton.Location = new System.Drawing.Point(83, 164);
            this.recordButton.Name = "recordButton";
            this.recordButton.Size = new System.Drawing.Size(75, 23);
            this.recordButton.TabIndex = 8;
            this.recordButton.Text = "开始录音";
            this.recordButton.UseVisualStyleBackColor = false;
            this.recordButton.Click += new System.EventHandler(this.recordButton_Click);
            // 
            // title3Label
            // 
            this.title3Label.AutoSize = true;
            this.title3Label.BackColor = System.Drawing.Color.Transparent;
            this.title3Label.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.title3Label.Location = new System.Drawing.Point(15, 296);
            this.title3Label.Name = "title3Label";
            this.title3Label.Size = new System.Drawing.Size(74, 19);
            this.title3Label.TabIndex = 9;
            this.title3Label.Text = "扬声器测试";
            // 
            // playProgressBar
            // 
            this.playProgressBar.BackColor = System.Drawing.Color.White;
            this.playProgressBar.ForeColor = System.Drawing.Color.YellowGreen;
            this.playProgressBar.Location = new System.Drawing.Point(30, 21);
            this.playProgressBar.Name = "playProgressBar";
            this.playProgressBar.Size = new System.Drawing.Size(510, 18);
            this.playProgressBar.TabIndex = 10;
            // 
            // defaultPlaybutton
            // 
            this.defaultPlaybutton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(74)))), ((int)(((byte)(144)))), ((int)(((byte)(226)))));
            this.defaultPlaybutton.FlatAppearance.BorderSize = 0;
            this.defaultPlaybutton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.defaultPlaybutton.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.defaultPlaybutton.ForeColor = System.Drawing.Color.White;
            this.defaultPlaybutton.Location = new System.Drawing.Point(97, 293);
            this.defaultPlaybutton.Name = "defaultPlaybutton";
            this.defaultPlaybutton.Size = new System.Drawing.Size(99, 23);
            this.defaultPlaybutton.TabIndex = 11;
            this.defaultPlaybutton.Text = "播放默认录音";
            this.defaultPlaybutton.UseVisualStyleBackColor = false;
            this.defaultPlaybutton.Click += new System.EventHandler(this.defaultPlaybutton_Click);
            // 
            // recordPlaybutton
            // 
            this.recordPlaybutton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(74)))), ((int)(((byte)(144)))), ((int)(((byte)(226)))));
            this.recordPlaybutton.FlatAppearance.BorderSize = 0;
            this.recordPlaybutton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.recordPlaybutton.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.recordPlaybutton.ForeColor = System.Drawing.Color.White;
            this.recordPlaybutton.Location = new System.Drawing.Point(210, 293);
            this.recordPlaybutton.Name = "recordPlaybutton";
            this.recordPlaybutton.Size = new System.Drawing.Size(111, 23);
            this.recordPlaybutton.TabIndex = 12;
            this.recordPlaybutton.Text = "播放刚才录音";
            this.recordPlaybutton.UseVisualStyleBackColor = false;
            this.recordPlaybutton.Click += new System.EventHandler(this.recordPlaybutton_Click);
            // 
            // recordPanel
            // 
            this.recordPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(248)))));
            this.recordPanel.Controls.Add(this.recordProgressBar);
            this.recordPanel.Location = new System.Drawing.Point(15, 201);
            this.recordPanel.Margin = new System.Windows.Forms.Padding(0);
            this.recordPanel.Name = "recordPanel";
            this.recordPanel.Size = new System.Drawing.Size(570, 60);
            this.recordPanel.TabIndex = 13;
            // 
            // recordProgressBar
            // 
            this.recordProgressBar.Location = new System.Drawing.Point(30, 21);
            this.recordProgressBar.Margin = new System.Windows.Forms.Padding(0);
            this.recordProgressBar.Name = "recordProgressBar";
            this.recordProgressBar.Size = new System.Drawing.Size(510, 18);
            this.recordProgressBar.TabIndex = 16;
            // 
            // playPanel
            // 
            this.playPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(248)))));
            this.playPanel.Controls.Add(this.playProgressBar);
            this.playPanel.Location = new System.Drawing.Point(15, 330);
            this.playPanel.Margin = new System.Windows.Forms.Padding(0);
            this.playPanel.Name = "playPanel";
            this.playPanel.Size = new System.Drawing.Size(570, 60);
            this.playPanel.TabIndex = 14;
            // 
            // playTimer
            // 
            this.playTimer.Enabled = true;
            this.playTimer.Interval = 1000;
            this.playTimer.Tick += new System.EventHandler(this.OnPlayTimerTick);
            // 
            // recordTimer
            // 
            this.recordTimer.Enabled = true;
            this.recordTimer.Tick += new System.EventHandler(this.OnRecordTimerTick);
            // 
            // InTrackBar
            // 
            this.InTrackBar.AutoSize = false;
            this.InTrackBar.Location = new System.Drawing.Point(99, 121);
            this.InTrackBar.Margin = new System.Windows.Forms.Padding(0);
            this.InTrackBar.Name = "InTrackBar";
            this.InTrackBar.Size = new System.Drawing.Size(178, 30);
            this.InTrackBar.TabIndex = 15;
            this.InTrackBar.TickStyle = System.Windows.Forms.TickStyle.None;
            this.InTrackBar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.InTrackBar_MouseUp);
            // 
            // inVolumeLabel
            // 
            this.inVolumeLabel.AutoSize = true;
            this.inVolumeLabel.BackColor = System.Drawing.Color.Transparent;
            this.inVolumeLabel.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.inVolumeLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.inVolumeLabel.Location = new System.Drawing.Point(16, 121);
            this.inVolumeLabel.Name = "inVolumeLabel";
            this.inVolumeLabel.Size = new System.Drawing.Size(80, 17);
            this.inVolumeLabel.TabIndex = 16;
            this.inVolumeLabel.Text = "本地听到音量";
            // 
            // outVolumeLabel
            // 
            this.outVolumeLabel.AutoSize = true;
            this.outVolumeLabel.BackColor = System.Drawing.Color.Transparent;
            this.outVolumeLabel.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.outVolumeLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.outVolumeLabel.Location = new System.Drawing.Point(324, 121);
            this.outVolumeLabel.Name = "outVolumeLabel";
            this.outVolumeLabel.Size = new System.Drawing.Size(80, 17);
            this.outVolumeLabel.TabIndex = 18;
            this.outVolumeLabel.Text = "对方听到音量";
            // 
            // OutTrackBar
            // 
            this.OutTrackBar.AutoSize = false;
            this.OutTrackBar.Location = new System.Drawing.Point(407, 121);
            this.OutTrackBar.Margin = new System.Windows.Forms.Padding(0);
            this.OutTrackBar.Name = "OutTrackBar";
            this.OutTrackBar.Size = new System.Drawing.Size(178, 30);
            this.OutTrackBar.TabIndex = 17;
            this.OutTrackBar.TickStyle = System.Windows.Forms.TickStyle.None;
            this.OutTrackBar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OutTrackBar_MouseUp);
            // 
            // WaveForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(248)))));
            this.ClientSize = new System.Drawing.Size(600, 400);
            this.Controls.Add(this.outVolumeLabel);
            this.Controls.Add(this.OutTrackBar);
            this.Controls.Add(this.inVolumeLabel);
            this.Controls.Add(this.InTrackBar);
            this.Controls.Add(this.playPanel);
            this.Controls.Add(this.recordPanel);
            this.Controls.Add(this.recordPlaybutton);
            this.Controls.Add(this.defaultPlaybutton);
            this.Controls.Add(this.title3Label);
            this.Controls.Add(this.recordButton);
            this.Controls.Add(this.title2Label);
            this.Controls.Add(this.cmbPlayDeviceComboBox);
            this.Controls.Add(this.subTitle12Label);
            this.Controls.Add(this.cmbRecordDeviceComboBox);
            this.Controls.Add(this.subTitle11Label);
            this.Controls.Add(this.title1Label);
            this.Controls.Add(this.topPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "WaveForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "声音调试";
            this.topPanel.ResumeLayout(false);
            this.topPanel.PerformLayout();
            this.recordPanel.ResumeLayout(false);
            this.playPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.InTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.OutTrackBar)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
