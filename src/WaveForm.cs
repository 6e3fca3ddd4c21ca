/*
 * Runs a sound-check dialog. It lists capture and playback devices, records from the chosen input
 * into a WAV file under an Audio folder while a meter shows the input level, and plays either
 * default.m4a or the newest recording on the chosen output. It also reads and writes a box's
 * volume and gain through SmartPhoneBoxSDK, using Program.deviceName. Each button's caption is its
 * on/off state. Both play buttons share output and audioFileReader, so only one sound plays at a
 * time. Two timers poll that shared state to move the progress bars and to finish playback that
 * has stopped. Device choices are kept in Program's static name fields between openings.
 */
using Beetle.SDK;
using NAudio.Wave;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ZalnoRo
{
    public partial class WaveForm : Form
    {
        /// <summary>
        /// Shared by both play buttons. Each start stops and disposes the previous instance before
        /// making a new one.
        /// </summary>
        private WaveOut output; //播放
        private WaveInEvent wavIn; //录音
        /// <summary>
        /// Reader for whichever file is playing. It is disposed by the next play click, by the play
        /// timer once playback stops, or by the PlaybackStopped handler while the form closes.
        /// </summary>
        private AudioFileReader audioFileReader;//音频文件
        /// <summary>
        /// Read by the PlaybackStopped handlers. Only when it is true do they dispose the player
        /// and reader themselves.
        /// </summary>
        private bool closeForm = false;//资源处理完毕

        private Panel topPanel;
        private Button closeButton;
        private Label formTitleLabel;
        private Label title1Label;
        private Label subTitle11Label;
        private ComboBox cmbRecordDeviceComboBox;
        private Label subTitle12Label;
        private ComboBox cmbPlayDeviceComboBox;
        private Label title2Label;
        private Button recordButton;
        private Label title3Label;
        private ProgressBar playProgressBar;
        private Button defaultPlaybutton;
        private Button recordPlaybutton;
        private Panel recordPanel;
        private Panel playPanel;
        private Timer playTimer;
        private Timer recordTimer;
        private ProgressBar recordProgressBar;
        private TrackBar InTrackBar;
        /// <summary>
        /// Factor between box units and slider units. It is set in Init from the model name and
        /// stays 0 when no scale is known, which turns off both slider writes.
        /// </summary>
        private int volumeScale;
        private Label inVolumeLabel;
        private Label outVolumeLabel;
        private TrackBar OutTrackBar;
        /// <summary>
        /// Peak absolute 16-bit sample of the last recorded buffer. It is written from
        /// DataAvailable and shown by OnRecordTimerTick.
        /// </summary>
        private float maxIn = 0;
        /// <summary>
        /// Whole seconds of the current file plus one. It is copied into playProgressBar.Maximum.
        /// </summary>
        private double totalSeconds = 0;
        public WaveForm()
        {
            // Must run first so the combo boxes and track bars exist before Init fills them.
            InitializeComponent();
            Init();
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            // Set before Stop so the PlaybackStopped handler raised by stopping sees the form
            // closing and releases audioFileReader as well.
            closeForm = true;
            output?.Stop();
            output?.Dispose();
            wavIn?.StopRecording();
            wavIn?.Dispose();
            this.Close();
        }

        /// <summary>
        /// The devices are added in driver order, so a combo box index is also the device number
        /// that the record and play buttons pass as DeviceNumber.
        /// </summary>
        private void Init()
        {
            //获取录音设备
            List<WaveInCapabilities> sources = new List<WaveInCapabilities>();
            cmbRecordDeviceComboBox.Items.Clear();
            if (WaveIn.DeviceCount > 0)
            {
                for (int i = 0; i < WaveIn.DeviceCount; i++)
                {
                    var source = WaveIn.GetCapabilities(i);
                    // The item text is ProductName followed by ProductGuid. That is the same key
                    // kept in Program.recordDeviceName, so a saved choice is found again.
                    cmbRecordDeviceComboBox.Items.Add(source.ProductName + source.ProductGuid);
                    // The saved device wins wherever it appears. Until it is found, index 0 is
                    // selected. Example: with three devices and a match at i = 2, the selection
                    // becomes 0 at i = 0 and then moves to 2.
                    if (Program.recordDeviceName.Equals(source.ProductName + source.ProductGuid))
                    {
                        cmbRecordDeviceComboBox.SelectedIndex = i;
                    }
                    else if (cmbRecordDeviceComboBox.SelectedIndex < 0)
                    {
                        cmbRecordDeviceComboBox.SelectedIndex = 0;
                    }
                }
            }
            else
            {
                // Placeholder item with no selection. The button handlers reject both a negative
                // index and this exact text.
                cmbRecordDeviceComboBox.Items.Add("没有录音设备");
                cmbRecordDeviceComboBox.SelectedIndex = -1;
            }
            //获取播放设备
            cmbPlayDeviceComboBox.Items.Clear();
            // Same matching as the record list, keyed on Program.playDeviceName.
            if (WaveOut.DeviceCount > 0)
            {
                for (int i = 0; i < WaveOut.DeviceCount; i++)
                {
                    var source = WaveOut.GetCapabilities(i);
                    cmbPlayDeviceComboBox.Items.Add(source.ProductName + source.ProductGuid);
                    if (Program.playDeviceName.Equals(source.ProductName + source.ProductGuid))
                    {
                        cmbPlayDeviceComboBox.SelectedIndex = i;
                    }
                    else if (cmbPlayDeviceComboBox.SelectedIndex < 0)
                    {
                        cmbPlayDeviceComboBox.SelectedIndex = 0;
                    }
                }
            }
            else
            {
                cmbPlayDeviceComboBox.Items.Add("没有播放设备");
                cmbPlayDeviceComboBox.SelectedIndex = -1;
            }
            if (!string.IsNullOrWhiteSpace(Program.deviceName))
            {
                IntPtr ptrToProductInfo = IntPtr.Zero;
                // The SDK fills a pointer, and the struct is copied out of it with
                // Marshal.PtrToStructure. On failure volumeScale stays 0.
                bool hasProductInfo = SmartPhoneBoxSDK.GetProductInfos_Multi(Program.deviceName, ref ptrToProductInfo);
                if (hasProductInfo)
                {
                    ProductInfo info = (ProductInfo)Marshal.PtrToStructure(ptrToProductInfo, typeof(ProductInfo));
                    switch (info.model_name)
                    {
                        case "EV785":
                            volumeScale = 1000;
                            InTrackBar.Maximum = 60;
                            OutTrackBar.Maximum = 60;
                            break;
                        case "EV780":
                            volumeScale = 1000;
                            InTrackBar.Maximum = 60;
                            OutTrackBar.Maximum = 60;
                            break;
                        case "EV720":
                            volumeScale = 1;
                            InTrackBar.Maximum = 10;
                            OutTrackBar.Maximum = 10;
                            break;
                        // Unlike the other models, EV710 uses different ranges for the input and
                        // output sliders: 0–100 and 0–15.
                        case "EV710":
                            volumeScale = 1;
                            InTrackBar.Maximum = 100;
                            OutTrackBar.Maximum = 15;
                            break;
                        case "EV760":
                            break;
                        default:
                            break;
                    }
                }
                IntPtr ptrToVolumeSettings = IntPtr.Zero;
                bool hasVolumeSettings = SmartPhoneBoxSDK.GetVolumeSettings_Multi(Program.deviceName, ref ptrToVolumeSettings);
                if (hasVolumeSettings)
                {
                    VolumeSettings setting = (VolumeSettings)Marshal.PtrToStructure(ptrToVolumeSettings, typeof(VolumeSettings));
                    // The box stores volume and gain scaled by volumeScale, so the raw value is
                    // divided back to slider units; for an EV785 a stored volume of 30000 shows as
                    // 30 on a 0–60 slider. If the model is EV760, unknown, or product info could
                    // not be read, volumeScale stays 0: there is no scale, so the sliders are
                    // left alone.
                    if (volumeScale > 0)
                    {
                        InTrackBar.Value = setting.volume / volumeScale;
                        OutTrackBar.Value = setting.gain / volumeScale;
                    }
                }
                else
                {
                    // Init runs from the constructor on the UI thread, so the message is shown
                    // directly.
                    MessageBox.Show("读取声音大小设置失败!");
                }
            }
        }

        private void closeButton_MouseLeave(object sender, EventArgs e)
        {
            closeButton.BackColor = System.Drawing.Color.Transparent;
        }

        private void closeButton_MouseMove(object sender, MouseEventArgs e)
        {
            closeButton.BackColor = System.Drawing.Color.FromArgb(223, 225, 230);
        }

        private void recordButton_Click(object sender, EventArgs e)
        {
            if (cmbRecordDeviceComboBox.SelectedIndex < 0)
            {
                MessageBox.Show("请先选择一个录音设备");
                return;
            }
            // The check is on the item text because with no devices the placeholder is the only
            // item.
            if (cmbRecordDeviceComboBox.SelectedItem.ToString().Equals("没有录音设备"))
            {
                MessageBox.Show("请先插入一个录音设备");
                return;
            }
            // The caption is the only record state. Start switches it to 停止录音, and the else branch
            // switches it back.
            if (recordButton.Text == "开始录音")
            {
                // Releases any earlier capture first so the device is free for the new one.
                wavIn?.StopRecording();
                wavIn?.Dispose();

                string dataDir = Path.Combine(Environment.CurrentDirectory, "Audio");
                Directory.CreateDirectory(dataDir);
                FileHelper.DeleteFileByPrefix(dataDir, "recorded");
                // The file name takes the milliseconds since the Unix epoch, in UTC, so each take
                // gets a new name ending in .wav.
                TimeSpan span = DateTime.Now.ToUniversalTime() - new DateTime(1970, 1, 1);
                string fileName = Path.Combine(dataDir, "recorded" + (long)span.TotalMilliseconds + ".wav");

                wavIn = new WaveInEvent();
                wavIn.DeviceNumber = cmbRecordDeviceComboBox.SelectedIndex;
                // The writer is captured by both handlers below. Its format comes from the capture
                // object, so the file matches the incoming bytes.
                WaveFileWriter writer = new WaveFileWriter(fileName, wavIn.WaveFormat);

                wavIn.DataAvailable += (s, a) =>
                {
                    writer.Write(a.Buffer, 0, a.BytesRecorded);
                    // The buffer's peak, its largest 16-bit sample by size, is kept; the meter timer
                    // reads this field on the UI thread.
                    float peak = 0;
                    for (int i = 0; i + 1 < a.BytesRecorded; i += 2) peak = Math.Max(peak, Math.Abs((float)BitConverter.ToInt16(a.Buffer, i)));
                    maxIn = peak;
                };
                wavIn.RecordingStopped += (s, a) =>
                {
                    recordProgressBar.Value = 0;
                    // Disposing the writer completes the WAV file. Setting it to null stops later
                    // buffers from being written.
                    writer?.Dispose();
                    writer = null;
                };
                try
                {
                    wavIn.StartRecording();
                }
                catch
                {
                    // If the device fails to start, the file handle is released before the
                    // exception is passed on. The caption stays 开始录音.
                    writer.Dispose();
                    throw;
                }
                recordButton.Text = "停止录音";
            }
            else
            {
                recordButton.Text = "开始录音";
                wavIn?.StopRecording();
                wavIn?.Dispose();
                // With wavIn null, OnRecordTimerTick drops the meter to 0 on its next tick.
                wavIn = null;
            }

        }
        /// <summary>
        /// 播放默认录音
        /// </summary>
        private void defaultPlaybutton_Click(object sender, EventArgs e)
        {
            if (cmbPlayDeviceComboBox.SelectedIndex < 0)
            {
                MessageBox.Show("请先选择一个播放设备");
                return;
            }
            if (cmbPlayDeviceComboBox.SelectedItem.ToString().Equals("没有播放设备"))
            {
                MessageBox.Show("请先插入一个播放设备");
                return;
            }
            // Caption toggle: 播放默认录音 starts playback, any other caption stops it.
            if (defaultPlaybutton.Text == "播放默认录音")
            {
                output?.Stop();
                output?.Dispose();
                audioFileReader?.Dispose();

                string dataDir = Path.Combine(Environment.CurrentDirectory, "Audio"); //默认录音文件存放路径
                // The clip is read from an Audio folder under the current directory, not the
                // executable's folder.
                string fileName = Path.Combine(dataDir, "default.m4a"); //样例音频路径
                try
                {
                    audioFileReader = new AudioFileReader(fileName);
                    // Rounds the length down to whole seconds and adds one, so a 4.6 s file gives
                    // a bar maximum of 5. playTimer ticks once a second and adds one step per tick.
                    totalSeconds = (int)audioFileReader.TotalTime.TotalSeconds + 1;
                    playProgressBar.Maximum = (int)totalSeconds;
                    output?.Stop(); //只允许一个播放
                    output = new WaveOut();
                    output.Volume = 1f;
                    output.DeviceNumber = cmbPlayDeviceComboBox.SelectedIndex; //设置播放设备

                    output.Init(audioFileReader); //初始化设备
                    // During normal use this handler does nothing. OnPlayTimerTick sees the
                    // Stopped state and resets the bar and captions instead.
                    output.PlaybackStopped += (s, a) =>
                    {
                        if (closeForm)
                        {
                            output?.Dispose();
                            audioFileReader?.Dispose();
                        }
                    };

                    output.Play();
                    defaultPlaybutton.Text = "停止播放";
                }
                catch (Exception ex)
                {
                    // Exact type comparison: only these two exception types get their own message,
                    // and all others fall through to the general one.
                    if (ex.GetType() == typeof(DirectoryNotFoundException))
                    {
                        MessageBox.Show("默认录音文件路径不存在");
                        return;
                    }
                    if (ex.GetType() == typeof(FileNotFoundException))
                    {
                        MessageBox.Show("默认录音文件不存在");
                        return;
                    }
                    MessageBox.Show("播放默认录音失败：" + ex.Message);
                }

            }
            else
            {
                // The bar and captions are reset on the next play timer tick, once output reports
                // Stopped.
                output?.Stop();
                output?.Dispose();
                defaultPlaybutton.Text = "播放默认录音";
            }
        }
        /// <summary>
        /// 播放刚才录音
        /// </summary>
        private void recordPlaybutton_Click(object sender, EventArgs e)
        {
            // Runs before the device checks, so a click here also halts default-clip playback.
            output?.Stop();
            output?.Dispose();
            audioFileReader?.Dispose();
            if (cmbPlayDeviceComboBox.SelectedIndex < 0)
            {
                MessageBox.Show("请先选择一个播放设备");
                return;
            }
            if (cmbPlayDeviceComboBox.SelectedItem.ToString().Equals("没有播放设备"))
            {
                MessageBox.Show("请先插入一个播放设备");
                return;
            }
            if (recordPlaybutton.Text == "播放刚才录音")
            {
                try
                {
                    string dataDir = Path.Combine(Environment.CurrentDirectory, "Audio");
                    // Takes the newest file in Audio whose name starts with recorded and ends with
                    // .wav, which is the name pattern recordButton_Click writes.
                    FileTimeInfo timeInfo = FileHelper.GetLatestFileTimeInfo(dataDir, "recorded", ".wav");
                    string fileName = Path.Combine(dataDir, timeInfo.FileName);
                    audioFileReader = new AudioFileReader(fileName);
                    totalSeconds = (int)audioFileReader.TotalTime.TotalSeconds + 1;
                    playProgressBar.Maximum = (int)totalSeconds;
                    output?.Stop(); //只允许一个播放
                    output = new WaveOut();
                    output.Volume = 1f;
                    output.DeviceNumber = cmbPlayDeviceComboBox.SelectedIndex; //设置播放设备

                    output.Init(audioFileReader); //初始化设备
                    output.PlaybackStopped += (s, a) =>
                    {
                        if (closeForm)
                        {
                            output?.Dispose();
                            audioFileReader?.Dispose();
                        }
                    };

                    output.Play();
                    recordPlaybutton.Text = "停止播放";
                }
                catch (Exception ex)
                {
                    if (ex.GetType() == typeof(DirectoryNotFoundException))
                    {
                        MessageBox.Show("用户录音文件路径不存在");
                        return;
                    }
                    if (ex.GetType() == typeof(FileNotFoundException))
                    {
                        MessageBox.Show("用户录音文件不存在");
                        return;
                    }
                    // Any other failure shows the same missing-file message as the case above.
                    MessageBox.Show("用户录音文件不存在");
                }
            }
            else
            {
                output?.Stop();
                output?.Dispose();
                recordPlaybutton.Text = "播放刚才录音";
            }
        }
        /// <summary>
        /// 播放设备
        /// </summary>
        private void cmbPlayDeviceComboBox_DropDownClosed(object sender, EventArgs e)
        {
            // The item's text is the ProductName+ProductGuid form that Init compares
            // playDeviceName with, so the choice is selected again the next time the dialog opens.
            Program.playDeviceName = cmbPlayDeviceComboBox.SelectedItem.ToString();
        }

        /// <summary>
        /// The saved text uses the ProductName+ProductGuid form that Init matches on the next
        /// opening.
        /// </summary>
        private void cmbRecordDeviceComboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            Program.recordDeviceName = cmbRecordDeviceComboBox.SelectedItem.ToString();
        }

        /// <summary>
        /// Runs once a second from the designer-set 1000 ms interval and adds one step per tick.
        /// Example: a 4.6 s file gets Maximum 5, so a full run ends near 5 after five ticks.
        /// </summary>
        private void OnPlayTimerTick(Object sender, EventArgs e)
        {
            if (output != null && audioFileReader != null)
            {
                // Covers both a clip that ended and a manual stop. Both captions are reset because
                // it is not tracked which button started playback.
                if (output.PlaybackState == NAudio.Wave.PlaybackState.Stopped)
                {
                    playProgressBar.Value = 0;
                    audioFileReader?.Dispose();
                    output?.Stop();
                    output?.Dispose();
                    recordPlaybutton.Text = "播放刚才录音";
                    defaultPlaybutton.Text = "播放默认录音";
                }
                else
                {
                    playProgressBar.Value = playProgressBar.Value + 1;
                }
            }
            else
            {
                // Nothing has played yet, so the bar is held at 0.
                playProgressBar.Value = 0;
            }
        }

        /// <summary>
        /// The designer sets no Interval, so this fires at the WinForms default of 100 ms and
        /// samples maxIn about ten times a second.
        /// </summary>
        private void OnRecordTimerTick(Object sender, EventArgs e)
        {
            if (wavIn != null)
            {
                // A peak is divided by 10 into bar units of 0–100. Example: a peak of 523 shows as
                // 52, and any peak of 1010 or more fills the bar.
                int maxVol = (int)Math.Abs(maxIn / 10);
                if (maxVol > 100)
                {
                    recordProgressBar.Value = 100;
                    return;
                }
                // maxIn is a peak and never negative, so maxVol is not negative either.
                if (maxVol < 0)
                {
                    recordProgressBar.Value = 0;
                    return;
                }
                recordProgressBar.Value = maxVol;
            }
            else
            {
                recordProgressBar.Value = 0;
            }

        }

        /// <summary>
        /// Only mouse release writes to the box. Moving the slider with the keyboard changes Value
        /// without sending it.
        /// </summary>
        private void InTrackBar_MouseUp(object sender, MouseEventArgs e)
        {
            // Slider positions are scaled back up by volumeScale before being written, the
            // inverse of the read in Init; an EV720 at slider 7 sends 7. Both values are always
            // sent together, so moving one slider also rewrites the other from its current
            // position. Without a scale (volumeScale 0) nothing is written.
            if (volumeScale == 0) return;
            VolumeSettings volume = new VolumeSettings() { volume = InTrackBar.Value * volumeScale, gain = OutTrackBar.Value * volumeScale };
            bool resultSetvs = SmartPhoneBoxSDK.SetVolumeSettings_Multi(Program.deviceName, volume);
            if (!resultSetvs)
            {
                MessageBox.Show("设置声音大小失败!");
            }
        }

        /// <summary>
        /// Same write as InTrackBar_MouseUp. The current positions of both sliders are sent as one
        /// VolumeSettings.
        /// </summary>
        private void OutTrackBar_MouseUp(object sender, MouseEventArgs e)
        {
            if (volumeScale == 0) return;
            VolumeSettings volume = new VolumeSettings() { volume = InTrackBar.Value * volumeScale, gain = OutTrackBar.Value * volumeScale };
            bool resultSetvs = SmartPhoneBoxSDK.SetVolumeSettings_Multi(Program.deviceName, volume);
            if (!resultSetvs)
            {
                MessageBox.Show("设置声音大小失败!");
            }
        }
    }



}
