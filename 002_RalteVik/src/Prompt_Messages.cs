using System.Windows.Forms;
using RalteVik.Models;

namespace RalteVik
{
    /// <summary>
    /// A message with an OK button.
    /// </summary>
    public partial class Prompt_Messages : Form
    {
        /// <summary>
        /// p_Title is the title bar text; the program's name when null.
        /// </summary>
        public Prompt_Messages(string p_Title)
        {
            this.InitializeComponent();
            this.Text = p_Title ?? ApplicationSettingInfo.Product;
        }

        /// <summary>
        /// Shows p_Message modal to p_Owner (which may be null) and returns when it is closed.
        /// </summary>
        public void ShowPrompt(string p_Message, Form p_Owner)
        {
            this.lblMessage.Text = p_Message;
            this.ShowDialog(p_Owner);
        }
    }
}
