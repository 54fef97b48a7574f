namespace GsmReader
{
    partial class CellPanel
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblGSMBand = new System.Windows.Forms.Label();
            this.lblCellID = new System.Windows.Forms.Label();
            this.lblBSIC = new System.Windows.Forms.Label();
            this.lblChannel = new System.Windows.Forms.Label();
            this.lblRxLevel = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.ProgressBar = new GsmReader.VerticalProgressBar();
            this.SuspendLayout();
            // 
            // lblGSMBand
            // 
            this.lblGSMBand.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblGSMBand.BackColor = System.Drawing.SystemColors.Window;
            this.lblGSMBand.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblGSMBand.Location = new System.Drawing.Point(0, 262);
            this.lblGSMBand.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.lblGSMBand.Name = "lblGSMBand";
            this.lblGSMBand.Size = new System.Drawing.Size(68, 20);
            this.lblGSMBand.TabIndex = 2;
            this.lblGSMBand.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCellID
            // 
            this.lblCellID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCellID.BackColor = System.Drawing.SystemColors.Window;
            this.lblCellID.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblCellID.Location = new System.Drawing.Point(0, 239);
            this.lblCellID.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.lblCellID.Name = "lblCellID";
            this.lblCellID.Size = new System.Drawing.Size(68, 20);
            this.lblCellID.TabIndex = 2;
            this.lblCellID.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBSIC
            // 
            this.lblBSIC.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblBSIC.BackColor = System.Drawing.SystemColors.Window;
            this.lblBSIC.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblBSIC.Location = new System.Drawing.Point(0, 216);
            this.lblBSIC.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.lblBSIC.Name = "lblBSIC";
            this.lblBSIC.Size = new System.Drawing.Size(68, 20);
            this.lblBSIC.TabIndex = 2;
            this.lblBSIC.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblChannel
            // 
            this.lblChannel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblChannel.BackColor = System.Drawing.SystemColors.Window;
            this.lblChannel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblChannel.Location = new System.Drawing.Point(0, 193);
            this.lblChannel.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.lblChannel.Name = "lblChannel";
            this.lblChannel.Size = new System.Drawing.Size(68, 20);
            this.lblChannel.TabIndex = 2;
            this.lblChannel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblRxLevel
            // 
            this.lblRxLevel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblRxLevel.BackColor = System.Drawing.SystemColors.Window;
            this.lblRxLevel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblRxLevel.Location = new System.Drawing.Point(0, 170);
            this.lblRxLevel.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.lblRxLevel.Name = "lblRxLevel";
            this.lblRxLevel.Size = new System.Drawing.Size(68, 20);
            this.lblRxLevel.TabIndex = 2;
            this.lblRxLevel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblTitle
            // 
            this.lblTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTitle.Location = new System.Drawing.Point(0, 0);
            this.lblTitle.Margin = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(68, 23);
            this.lblTitle.TabIndex = 2;
            this.lblTitle.Text = "Cell";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ProgressBar
            // 
            this.ProgressBar.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ProgressBar.ForeColor = System.Drawing.Color.Lime;
            this.ProgressBar.Location = new System.Drawing.Point(12, 29);
            this.ProgressBar.Margin = new System.Windows.Forms.Padding(12, 3, 12, 3);
            this.ProgressBar.Maximum = 66;
            this.ProgressBar.Name = "ProgressBar";
            this.ProgressBar.Size = new System.Drawing.Size(44, 135);
            this.ProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.ProgressBar.TabIndex = 1;
            // 
            // CellPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblRxLevel);
            this.Controls.Add(this.lblChannel);
            this.Controls.Add(this.lblBSIC);
            this.Controls.Add(this.lblCellID);
            this.Controls.Add(this.lblGSMBand);
            this.Controls.Add(this.ProgressBar);
            this.Name = "CellPanel";
            this.Size = new System.Drawing.Size(68, 282);
            this.ResumeLayout(false);

        }

        #endregion

        private VerticalProgressBar ProgressBar;
        private System.Windows.Forms.Label lblGSMBand;
        private System.Windows.Forms.Label lblCellID;
        private System.Windows.Forms.Label lblBSIC;
        private System.Windows.Forms.Label lblChannel;
        private System.Windows.Forms.Label lblRxLevel;
        private System.Windows.Forms.Label lblTitle;

    }
}
