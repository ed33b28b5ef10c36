using System.Windows.Forms;
using RalteVik.Models;

namespace RalteVik
{
    /// <summary>
    /// A question with Yes and No buttons. After ShowPrompt, DialogResult is Yes or No, or Cancel
    /// when it was closed from the title bar.
    /// </summary>
    public partial class Confirm_prompt : Form
    {
        public Confirm_prompt()
        {
            this.InitializeComponent();
            this.Text = ApplicationSettingInfo.Product;
        }

        /// <summary>
        /// Shows p_Message modal to p_Owner (which may be null) and returns when it is answered.
        /// </summary>
        public void ShowPrompt(string p_Message, Form p_Owner)
        {
            this.lblMessage.Text = p_Message;
            this.ShowDialog(p_Owner);
        }
    }
}
