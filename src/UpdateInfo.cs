/*
 * Update prompt shown after checkFirmWareIsNewOrOld has filled the Program update fields. The
 * constructor builds the message from those fields, the left button only closes the form, and the
 * update button runs the client update before the firmware update.
 */
using System;
using System.Windows.Forms;

namespace ZalnoRo
{
    public partial class UpdateInfo : Form
    {
        public UpdateInfo()
        {
            InitializeComponent();

            Init();
        }

        /// <summary>
        /// Shows one of three messages depending on which update flags are set; with neither flag
        /// set the label keeps the designer text.
        /// </summary>
        private void Init()
        {
            if (Program.isClientUpdate && Program.isFirmWareUpdate)
            {
                messageLabel.Text = "检测到最新固件版本为" + Program.newFirmWareVersion + "\n最新客户端版本为" + Program.newClientVersion + "，请更新";
            } else if (Program.isClientUpdate && !Program.isFirmWareUpdate)
            {
                messageLabel.Text = "检测到最新客户端版本为" + Program.newClientVersion + "，请更新";
            } else if (!Program.isClientUpdate && Program.isFirmWareUpdate)
            {
                messageLabel.Text = "检测到最新固件版本为" + Program.newFirmWareVersion + "，请更新";
            }
        }

        private void button_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// A client update that launches its installer exits the process, so the firmware step
        /// below runs only if the client update failed or was not needed.
        /// </summary>
        private void updateButton_Click(object sender, EventArgs e)
        {
            if (Program.isClientUpdate)
            {
                UpdateHelper.UpdateClient();
            }

            if (Program.isFirmWareUpdate)
            {
                // The firmware update continues in UpdateForm; this prompt closes once that form
                // is shown.
                UpdateForm up = new UpdateForm();
                up.StartPosition = FormStartPosition.CenterScreen;
                up.Show();
                this.Close();
               
            }




        }
    }
}
