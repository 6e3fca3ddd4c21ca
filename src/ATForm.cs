/*
 * Sends the trimmed text from the command box to the device named by Program.deviceName through
 * SmartPhoneBoxSDK, then appends the command and its reply, or a failure notice, to the read-only
 * log box; an empty command only sets the hint text.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Beetle.SDK;

namespace ZalnoRo
{
    /// <summary>
    /// AT调试：向话机发送 AT 指令并显示回复
    /// </summary>
    public partial class ATForm : Form
    {
        public ATForm()
        {
            InitializeComponent();
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void sendButton_Click(object sender, EventArgs e)
        {
            string command = commandTextBox.Text.Trim();
            if (string.IsNullOrEmpty(command))
            {
                hintLabel.Text = "请输入AT指令";
                return;
            }
            hintLabel.Text = "";
            IntPtr reply = IntPtr.Zero;
            bool result = SmartPhoneBoxSDK.SendATCommand_Multi(Program.deviceName, command, ref reply);
            // The reply pointer is read as an ANSI string only when the call returned true, and
            // AppendText keeps all earlier exchanges in the log.
            replyTextBox.AppendText(command + "\r\n" + (result ? Marshal.PtrToStringAnsi(reply) : "发送失败，请检查话机连接") + "\r\n");
        }
    }
}
