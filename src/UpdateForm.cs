/*
 * Shows the device's firmware version next to the available one and, on request, downloads and
 * flashes the new image. The constructor reads versions right after building the controls; the
 * upgrade handler stops early when no update is flagged or the download fails, and on success
 * updates the shared Program fields and refreshes the labels.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Beetle.SDK;

namespace ZalnoRo
{
    /// <summary>
    /// 固件升级：显示话机固件版本与最新版本，下载并写入新固件
    /// </summary>
    public partial class UpdateForm : Form
    {
        public UpdateForm()
        {
            InitializeComponent();
            ShowVersions();
        }

        private void ShowVersions()
        {
            string current = Program.oldFirmWareVersion;
            IntPtr info = IntPtr.Zero;
            // Falls back to Program.oldFirmWareVersion when the device query fails; on success the
            // returned pointer is read as a ProductInfo struct.
            if (SmartPhoneBoxSDK.GetProductInfos_Multi(Program.deviceName, ref info))
            {
                current = ((ProductInfo)Marshal.PtrToStructure(info, typeof(ProductInfo))).sw_version;
            }
            currentVersionLabel.Text = "当前固件版本：" + current;
            // With no update flagged, both labels show the same version.
            newVersionLabel.Text = "最新固件版本：" + (Program.isFirmWareUpdate ? Program.newFirmWareVersion : current);
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void upgradeButton_Click(object sender, EventArgs e)
        {
            if (!Program.isFirmWareUpdate)
            {
                messageLabel.Text = "当前固件已是最新版本";
                return;
            }
            if (!UpdateHelper.downLoadNewFirmWareFile())
            {
                messageLabel.Text = "固件下载失败";
                return;
            }
            // The image is looked up at the working directory's Update folder, e.g. version 2.1
            // gives Update\2.1.bin, so it depends on the process's current directory rather than
            // the executable's folder.
            string binPath = Path.Combine(Environment.CurrentDirectory, "Update", Program.newFirmWareVersion + ".bin");
            if (SmartPhoneBoxSDK.UpgradeFirmware_Multi(Program.deviceName, binPath))
            {
                // Updating the shared state before ShowVersions makes the refreshed labels and any
                // later click treat the device as current.
                Program.oldFirmWareVersion = Program.newFirmWareVersion;
                Program.isFirmWareUpdate = false;
                messageLabel.Text = "固件升级成功";
                ShowVersions();
            }
            else
            {
                messageLabel.Text = "固件升级失败";
            }
        }
    }
}
