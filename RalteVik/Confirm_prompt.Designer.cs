namespace RalteVik
{
    partial class Confirm_prompt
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

        private void InitializeComponent()
        {
            this.lblMessage = new System.Windows.Forms.Label();
            this.yesbtn = new System.Windows.Forms.Button();
            this.nobtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.BackColor = System.Drawing.Color.Transparent;
            this.lblMessage.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMessage.Location = new System.Drawing.Point(12, 12);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(336, 60);
            this.lblMessage.TabIndex = 0;
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // yesbtn
            // 
            this.yesbtn.BackColor = System.Drawing.Color.White;
            this.yesbtn.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.yesbtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.yesbtn.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.yesbtn.ForeColor = System.Drawing.Color.MidnightBlue;
            this.yesbtn.Location = new System.Drawing.Point(60, 80);
            this.yesbtn.Name = "yesbtn";
            this.yesbtn.Size = new System.Drawing.Size(115, 29);
            this.yesbtn.TabIndex = 1;
            this.yesbtn.Text = "Yes";
            this.yesbtn.UseVisualStyleBackColor = false;
            // 
            // nobtn
            // 
            this.nobtn.BackColor = System.Drawing.Color.White;
            this.nobtn.DialogResult = System.Windows.Forms.DialogResult.No;
            this.nobtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.nobtn.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nobtn.ForeColor = System.Drawing.Color.MidnightBlue;
            this.nobtn.Location = new System.Drawing.Point(185, 80);
            this.nobtn.Name = "nobtn";
            this.nobtn.Size = new System.Drawing.Size(115, 29);
            this.nobtn.TabIndex = 2;
            this.nobtn.Text = "No";
            this.nobtn.UseVisualStyleBackColor = false;
            // 
            // Confirm_prompt
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.ClientSize = new System.Drawing.Size(360, 121);
            this.Controls.Add(this.nobtn);
            this.Controls.Add(this.yesbtn);
            this.Controls.Add(this.lblMessage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Confirm_prompt";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);

        }

        public System.Windows.Forms.Label lblMessage;
        public System.Windows.Forms.Button yesbtn;
        public System.Windows.Forms.Button nobtn;
    }
}
