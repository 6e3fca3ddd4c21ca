/*
 * Shows a fixed disconnect notice in a topmost borderless window that closes when its button is
 * clicked.
 */
using System;
using System.Windows.Forms;

namespace ZalnoRo
{
    /// <summary>
    /// 话机断开后显示的提示窗口
    /// </summary>
    public partial class DisconnectedForm : Form
    {
        public DisconnectedForm()
        {
            InitializeComponent();
        }

        private void button_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
