using System.Windows.Forms;
using RalteVik.Models;

namespace RalteVik
{
    /// <summary>
    /// A message with an OK button.
    /// </summary>
    public partial class Prompt_Messages : Form
    {
        private readonly string m_Title;

        /// <summary>
        /// p_Title is the title bar text; the program's name when null.
        /// </summary>
        public Prompt_Messages(string p_Title)
        {
            // The export may build a prompt on its own thread and show it on the UI thread, so its
            // controls and fonts are made when it is shown: under Mono, fonts made on two threads
            // at once corrupt libgdiplus.
            this.m_Title = p_Title;
        }

        /// <summary>
        /// Shows p_Message modal to p_Owner (which may be null) and returns when it is closed.
        /// </summary>
        public void ShowPrompt(string p_Message, Form p_Owner)
        {
            this.InitializeComponent();
            this.Text = this.m_Title ?? ApplicationSettingInfo.Product;
            this.lblMessage.Text = p_Message;
            this.ShowDialog(p_Owner);
        }
    }
}
