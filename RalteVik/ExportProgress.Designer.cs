namespace RalteVik
{
    partial class ExportProgress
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportProgress));
            this.Status_Label = new System.Windows.Forms.Label();
            this.prgBarFinalStatus = new System.Windows.Forms.ProgressBar();
            this.Panel_2 = new System.Windows.Forms.Panel();
            this.resumebtn = new System.Windows.Forms.Button();
            this.savereportbtn = new System.Windows.Forms.Button();
            this.okbtn = new System.Windows.Forms.Button();
            this.stopbtn = new System.Windows.Forms.Button();
            this.pausebtn = new System.Windows.Forms.Button();
            this.Current_status_grid_1 = new System.Windows.Forms.DataGridView();
            this.lblTotalProgress = new System.Windows.Forms.Label();
            this.lblCurrectStatus = new System.Windows.Forms.Label();
            this.percentage_progress = new System.Windows.Forms.Label();
            this.Panel_2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Current_status_grid_1)).BeginInit();
            this.SuspendLayout();
            // 
            // Status_Label
            // 
            this.Status_Label.AutoSize = true;
            this.Status_Label.BackColor = System.Drawing.Color.Transparent;
            this.Status_Label.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Status_Label.Location = new System.Drawing.Point(1, 429);
            this.Status_Label.Name = "Status_Label";
            this.Status_Label.Size = new System.Drawing.Size(158, 13);
            this.Status_Label.TabIndex = 24;
            this.Status_Label.Text = "Exporting InProgress...";
            // 
            // prgBarFinalStatus
            // 
            this.prgBarFinalStatus.Location = new System.Drawing.Point(98, 364);
            this.prgBarFinalStatus.Margin = new System.Windows.Forms.Padding(0);
            this.prgBarFinalStatus.Name = "prgBarFinalStatus";
            this.prgBarFinalStatus.Size = new System.Drawing.Size(699, 16);
            this.prgBarFinalStatus.TabIndex = 22;
            // 
            // Panel_2
            // 
            this.Panel_2.BackgroundImage = global::RalteVik.Properties.Resources.back3;
            this.Panel_2.Controls.Add(this.resumebtn);
            this.Panel_2.Controls.Add(this.savereportbtn);
            this.Panel_2.Controls.Add(this.okbtn);
            this.Panel_2.Controls.Add(this.stopbtn);
            this.Panel_2.Controls.Add(this.pausebtn);
            this.Panel_2.Location = new System.Drawing.Point(4, 387);
            this.Panel_2.Name = "Panel_2";
            this.Panel_2.Size = new System.Drawing.Size(852, 36);
            this.Panel_2.TabIndex = 21;
            // 
            // resumebtn
            // 
            this.resumebtn.BackColor = System.Drawing.Color.White;
            this.resumebtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.resumebtn.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.resumebtn.ForeColor = System.Drawing.Color.MidnightBlue;
            this.resumebtn.Location = new System.Drawing.Point(285, 3);
            this.resumebtn.Name = "resumebtn";
            this.resumebtn.Size = new System.Drawing.Size(115, 29);
            this.resumebtn.TabIndex = 8;
            this.resumebtn.Text = "Resume";
            this.resumebtn.UseVisualStyleBackColor = false;
            this.resumebtn.Click += new System.EventHandler(this.resumebtn_Click);
            // 
            // savereportbtn
            // 
            this.savereportbtn.BackColor = System.Drawing.Color.White;
            this.savereportbtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.savereportbtn.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.savereportbtn.ForeColor = System.Drawing.Color.MidnightBlue;
            this.savereportbtn.Location = new System.Drawing.Point(406, 3);
            this.savereportbtn.Name = "savereportbtn";
            this.savereportbtn.Size = new System.Drawing.Size(115, 29);
            this.savereportbtn.TabIndex = 10;
            this.savereportbtn.Text = "Save Report";
            this.savereportbtn.UseVisualStyleBackColor = false;
            this.savereportbtn.Click += new System.EventHandler(this.savereportbtn_Click);
            // 
            // okbtn
            // 
            this.okbtn.BackColor = System.Drawing.Color.White;
            this.okbtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.okbtn.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.okbtn.ForeColor = System.Drawing.Color.MidnightBlue;
            this.okbtn.Location = new System.Drawing.Point(285, 3);
            this.okbtn.Name = "okbtn";
            this.okbtn.Size = new System.Drawing.Size(115, 29);
            this.okbtn.TabIndex = 11;
            this.okbtn.Text = "OK";
            this.okbtn.UseVisualStyleBackColor = false;
            this.okbtn.Click += new System.EventHandler(this.okbtn_Click);
            // 
            // stopbtn
            // 
            this.stopbtn.BackColor = System.Drawing.Color.White;
            this.stopbtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.stopbtn.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.stopbtn.ForeColor = System.Drawing.Color.MidnightBlue;
            this.stopbtn.Location = new System.Drawing.Point(406, 4);
            this.stopbtn.Name = "stopbtn";
            this.stopbtn.Size = new System.Drawing.Size(115, 29);
            this.stopbtn.TabIndex = 9;
            this.stopbtn.Text = "Stop";
            this.stopbtn.UseVisualStyleBackColor = false;
            this.stopbtn.Click += new System.EventHandler(this.stopbtn_Click_1);
            // 
            // pausebtn
            // 
            this.pausebtn.BackColor = System.Drawing.Color.White;
            this.pausebtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.pausebtn.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pausebtn.ForeColor = System.Drawing.Color.MidnightBlue;
            this.pausebtn.Location = new System.Drawing.Point(285, 4);
            this.pausebtn.Name = "pausebtn";
            this.pausebtn.Size = new System.Drawing.Size(115, 29);
            this.pausebtn.TabIndex = 6;
            this.pausebtn.Text = "Pause";
            this.pausebtn.UseVisualStyleBackColor = false;
            // 
            // Current_status_grid_1
            // 
            this.Current_status_grid_1.AllowUserToAddRows = false;
            this.Current_status_grid_1.AllowUserToDeleteRows = false;
            this.Current_status_grid_1.AllowUserToResizeRows = false;
            this.Current_status_grid_1.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.Current_status_grid_1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.Current_status_grid_1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.Current_status_grid_1.DefaultCellStyle = dataGridViewCellStyle2;
            this.Current_status_grid_1.Location = new System.Drawing.Point(4, 26);
            this.Current_status_grid_1.Margin = new System.Windows.Forms.Padding(0);
            this.Current_status_grid_1.MultiSelect = false;
            this.Current_status_grid_1.Name = "Current_status_grid_1";
            this.Current_status_grid_1.ReadOnly = true;
            this.Current_status_grid_1.RowHeadersVisible = false;
            this.Current_status_grid_1.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.Current_status_grid_1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.Current_status_grid_1.Size = new System.Drawing.Size(852, 331);
            this.Current_status_grid_1.TabIndex = 20;
            // 
            // lblTotalProgress
            // 
            this.lblTotalProgress.AutoSize = true;
            this.lblTotalProgress.BackColor = System.Drawing.Color.Transparent;
            this.lblTotalProgress.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTotalProgress.Location = new System.Drawing.Point(3, 365);
            this.lblTotalProgress.Name = "lblTotalProgress";
            this.lblTotalProgress.Size = new System.Drawing.Size(73, 13);
            this.lblTotalProgress.TabIndex = 23;
            this.lblTotalProgress.Text = "Progress :";
            // 
            // lblCurrectStatus
            // 
            this.lblCurrectStatus.AutoSize = true;
            this.lblCurrectStatus.BackColor = System.Drawing.Color.Transparent;
            this.lblCurrectStatus.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCurrectStatus.Location = new System.Drawing.Point(3, 4);
            this.lblCurrectStatus.Name = "lblCurrectStatus";
            this.lblCurrectStatus.Size = new System.Drawing.Size(101, 13);
            this.lblCurrectStatus.TabIndex = 17;
            this.lblCurrectStatus.Text = "Current Status";
            // 
            // percentage_progress
            // 
            this.percentage_progress.AutoSize = true;
            this.percentage_progress.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.percentage_progress.Location = new System.Drawing.Point(807, 365);
            this.percentage_progress.Name = "percentage_progress";
            this.percentage_progress.Size = new System.Drawing.Size(29, 13);
            this.percentage_progress.TabIndex = 25;
            this.percentage_progress.Text = "0%";
            // 
            // ExportProgress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.ClientSize = new System.Drawing.Size(860, 447);
            this.Controls.Add(this.Current_status_grid_1);
            this.Controls.Add(this.percentage_progress);
            this.Controls.Add(this.Status_Label);
            this.Controls.Add(this.prgBarFinalStatus);
            this.Controls.Add(this.Panel_2);
            this.Controls.Add(this.lblTotalProgress);
            this.Controls.Add(this.lblCurrectStatus);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportProgress";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Export Progress";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ExportProgress_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ExportProgress_FormClosed);
            this.Panel_2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Current_status_grid_1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public System.Windows.Forms.Label Status_Label;
        public System.Windows.Forms.ProgressBar prgBarFinalStatus;
        private System.Windows.Forms.Panel Panel_2;
        public System.Windows.Forms.DataGridView Current_status_grid_1;
        public System.Windows.Forms.Button pausebtn;
        public System.Windows.Forms.Label lblTotalProgress;
        public System.Windows.Forms.Label lblCurrectStatus;
        public System.Windows.Forms.Button resumebtn;
        public System.Windows.Forms.Button savereportbtn;
        public System.Windows.Forms.Button stopbtn;
        public System.Windows.Forms.Button okbtn;
        private System.Windows.Forms.Label percentage_progress;
    }
}
