namespace GsmReader
{
    partial class MainForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblPort = new System.Windows.Forms.Label();
            this.cmbPort = new System.Windows.Forms.ComboBox();
            this.lblBaudRate = new System.Windows.Forms.Label();
            this.cmbBaudRate = new System.Windows.Forms.ComboBox();
            this.btnConnect = new System.Windows.Forms.Button();
            this.lblVendor = new System.Windows.Forms.Label();
            this.txtVendor = new System.Windows.Forms.TextBox();
            this.lblModel = new System.Windows.Forms.Label();
            this.txtModel = new System.Windows.Forms.TextBox();
            this.lblSoftware = new System.Windows.Forms.Label();
            this.txtSoftware = new System.Windows.Forms.TextBox();
            this.lblIMEI = new System.Windows.Forms.Label();
            this.txtIMEI = new System.Windows.Forms.TextBox();
            this.lblIMSI = new System.Windows.Forms.Label();
            this.txtIMSI = new System.Windows.Forms.TextBox();
            this.lblOperator = new System.Windows.Forms.Label();
            this.txtOperator = new System.Windows.Forms.TextBox();
            this.cellPanel0 = new GsmReader.CellPanel();
            this.cellPanel1 = new GsmReader.CellPanel();
            this.cellPanel2 = new GsmReader.CellPanel();
            this.cellPanel3 = new GsmReader.CellPanel();
            this.cellPanel4 = new GsmReader.CellPanel();
            this.cellPanel5 = new GsmReader.CellPanel();
            this.cellPanel6 = new GsmReader.CellPanel();
            this.SuspendLayout();
            // 
            // lblPort
            // 
            this.lblPort.Location = new System.Drawing.Point(12, 15);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new System.Drawing.Size(60, 20);
            this.lblPort.TabIndex = 0;
            this.lblPort.Text = "Port";
            // 
            // cmbPort
            // 
            this.cmbPort.Location = new System.Drawing.Point(75, 12);
            this.cmbPort.Name = "cmbPort";
            this.cmbPort.Size = new System.Drawing.Size(180, 21);
            this.cmbPort.TabIndex = 1;
            // 
            // lblBaudRate
            // 
            this.lblBaudRate.Location = new System.Drawing.Point(270, 15);
            this.lblBaudRate.Name = "lblBaudRate";
            this.lblBaudRate.Size = new System.Drawing.Size(60, 20);
            this.lblBaudRate.TabIndex = 2;
            this.lblBaudRate.Text = "Baud rate";
            // 
            // cmbBaudRate
            // 
            this.cmbBaudRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBaudRate.Items.AddRange(new object[] {
            "9600",
            "19200",
            "38400",
            "57600",
            "115200"});
            this.cmbBaudRate.Location = new System.Drawing.Point(335, 12);
            this.cmbBaudRate.Name = "cmbBaudRate";
            this.cmbBaudRate.Size = new System.Drawing.Size(80, 21);
            this.cmbBaudRate.TabIndex = 3;
            // 
            // btnConnect
            // 
            this.btnConnect.Location = new System.Drawing.Point(425, 11);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(90, 23);
            this.btnConnect.TabIndex = 4;
            this.btnConnect.Text = "Connect";
            this.btnConnect.UseVisualStyleBackColor = true;
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // lblVendor
            // 
            this.lblVendor.Location = new System.Drawing.Point(12, 48);
            this.lblVendor.Name = "lblVendor";
            this.lblVendor.Size = new System.Drawing.Size(60, 20);
            this.lblVendor.TabIndex = 5;
            this.lblVendor.Text = "Vendor";
            // 
            // txtVendor
            // 
            this.txtVendor.Location = new System.Drawing.Point(75, 45);
            this.txtVendor.Name = "txtVendor";
            this.txtVendor.ReadOnly = true;
            this.txtVendor.Size = new System.Drawing.Size(180, 20);
            this.txtVendor.TabIndex = 6;
            // 
            // lblModel
            // 
            this.lblModel.Location = new System.Drawing.Point(270, 48);
            this.lblModel.Name = "lblModel";
            this.lblModel.Size = new System.Drawing.Size(60, 20);
            this.lblModel.TabIndex = 7;
            this.lblModel.Text = "Model";
            // 
            // txtModel
            // 
            this.txtModel.Location = new System.Drawing.Point(333, 45);
            this.txtModel.Name = "txtModel";
            this.txtModel.ReadOnly = true;
            this.txtModel.Size = new System.Drawing.Size(180, 20);
            this.txtModel.TabIndex = 8;
            // 
            // lblSoftware
            // 
            this.lblSoftware.Location = new System.Drawing.Point(12, 74);
            this.lblSoftware.Name = "lblSoftware";
            this.lblSoftware.Size = new System.Drawing.Size(60, 20);
            this.lblSoftware.TabIndex = 9;
            this.lblSoftware.Text = "Software";
            // 
            // txtSoftware
            // 
            this.txtSoftware.Location = new System.Drawing.Point(75, 71);
            this.txtSoftware.Name = "txtSoftware";
            this.txtSoftware.ReadOnly = true;
            this.txtSoftware.Size = new System.Drawing.Size(180, 20);
            this.txtSoftware.TabIndex = 10;
            // 
            // lblIMEI
            // 
            this.lblIMEI.Location = new System.Drawing.Point(270, 74);
            this.lblIMEI.Name = "lblIMEI";
            this.lblIMEI.Size = new System.Drawing.Size(60, 20);
            this.lblIMEI.TabIndex = 11;
            this.lblIMEI.Text = "IMEI";
            // 
            // txtIMEI
            // 
            this.txtIMEI.Location = new System.Drawing.Point(333, 71);
            this.txtIMEI.Name = "txtIMEI";
            this.txtIMEI.ReadOnly = true;
            this.txtIMEI.Size = new System.Drawing.Size(180, 20);
            this.txtIMEI.TabIndex = 12;
            // 
            // lblIMSI
            // 
            this.lblIMSI.Location = new System.Drawing.Point(12, 100);
            this.lblIMSI.Name = "lblIMSI";
            this.lblIMSI.Size = new System.Drawing.Size(60, 20);
            this.lblIMSI.TabIndex = 13;
            this.lblIMSI.Text = "IMSI";
            // 
            // txtIMSI
            // 
            this.txtIMSI.Location = new System.Drawing.Point(75, 97);
            this.txtIMSI.Name = "txtIMSI";
            this.txtIMSI.ReadOnly = true;
            this.txtIMSI.Size = new System.Drawing.Size(180, 20);
            this.txtIMSI.TabIndex = 14;
            // 
            // lblOperator
            // 
            this.lblOperator.Location = new System.Drawing.Point(270, 100);
            this.lblOperator.Name = "lblOperator";
            this.lblOperator.Size = new System.Drawing.Size(60, 20);
            this.lblOperator.TabIndex = 15;
            this.lblOperator.Text = "Operator";
            // 
            // txtOperator
            // 
            this.txtOperator.Location = new System.Drawing.Point(333, 97);
            this.txtOperator.Name = "txtOperator";
            this.txtOperator.ReadOnly = true;
            this.txtOperator.Size = new System.Drawing.Size(180, 20);
            this.txtOperator.TabIndex = 16;
            // 
            // cellPanel0
            // 
            this.cellPanel0.Location = new System.Drawing.Point(12, 130);
            this.cellPanel0.Name = "cellPanel0";
            this.cellPanel0.Size = new System.Drawing.Size(68, 282);
            this.cellPanel0.TabIndex = 17;
            this.cellPanel0.Title = "Serving";
            // 
            // cellPanel1
            // 
            this.cellPanel1.Location = new System.Drawing.Point(86, 130);
            this.cellPanel1.Name = "cellPanel1";
            this.cellPanel1.Size = new System.Drawing.Size(68, 282);
            this.cellPanel1.TabIndex = 18;
            this.cellPanel1.Title = "Neighbour 1";
            // 
            // cellPanel2
            // 
            this.cellPanel2.Location = new System.Drawing.Point(160, 130);
            this.cellPanel2.Name = "cellPanel2";
            this.cellPanel2.Size = new System.Drawing.Size(68, 282);
            this.cellPanel2.TabIndex = 19;
            this.cellPanel2.Title = "Neighbour 2";
            // 
            // cellPanel3
            // 
            this.cellPanel3.Location = new System.Drawing.Point(234, 130);
            this.cellPanel3.Name = "cellPanel3";
            this.cellPanel3.Size = new System.Drawing.Size(68, 282);
            this.cellPanel3.TabIndex = 20;
            this.cellPanel3.Title = "Neighbour 3";
            // 
            // cellPanel4
            // 
            this.cellPanel4.Location = new System.Drawing.Point(308, 130);
            this.cellPanel4.Name = "cellPanel4";
            this.cellPanel4.Size = new System.Drawing.Size(68, 282);
            this.cellPanel4.TabIndex = 21;
            this.cellPanel4.Title = "Neighbour 4";
            // 
            // cellPanel5
            // 
            this.cellPanel5.Location = new System.Drawing.Point(382, 130);
            this.cellPanel5.Name = "cellPanel5";
            this.cellPanel5.Size = new System.Drawing.Size(68, 282);
            this.cellPanel5.TabIndex = 22;
            this.cellPanel5.Title = "Neighbour 5";
            // 
            // cellPanel6
            // 
            this.cellPanel6.Location = new System.Drawing.Point(456, 130);
            this.cellPanel6.Name = "cellPanel6";
            this.cellPanel6.Size = new System.Drawing.Size(68, 282);
            this.cellPanel6.TabIndex = 23;
            this.cellPanel6.Title = "Neighbour 6";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(536, 424);
            this.Controls.Add(this.lblPort);
            this.Controls.Add(this.cmbPort);
            this.Controls.Add(this.lblBaudRate);
            this.Controls.Add(this.cmbBaudRate);
            this.Controls.Add(this.btnConnect);
            this.Controls.Add(this.lblVendor);
            this.Controls.Add(this.txtVendor);
            this.Controls.Add(this.lblModel);
            this.Controls.Add(this.txtModel);
            this.Controls.Add(this.lblSoftware);
            this.Controls.Add(this.txtSoftware);
            this.Controls.Add(this.lblIMEI);
            this.Controls.Add(this.txtIMEI);
            this.Controls.Add(this.lblIMSI);
            this.Controls.Add(this.txtIMSI);
            this.Controls.Add(this.lblOperator);
            this.Controls.Add(this.txtOperator);
            this.Controls.Add(this.cellPanel0);
            this.Controls.Add(this.cellPanel1);
            this.Controls.Add(this.cellPanel2);
            this.Controls.Add(this.cellPanel3);
            this.Controls.Add(this.cellPanel4);
            this.Controls.Add(this.cellPanel5);
            this.Controls.Add(this.cellPanel6);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.Text = "GsmReader";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblPort;
        private System.Windows.Forms.ComboBox cmbPort;
        private System.Windows.Forms.Label lblBaudRate;
        private System.Windows.Forms.ComboBox cmbBaudRate;
        private System.Windows.Forms.Button btnConnect;
        private System.Windows.Forms.Label lblVendor;
        private System.Windows.Forms.TextBox txtVendor;
        private System.Windows.Forms.Label lblModel;
        private System.Windows.Forms.TextBox txtModel;
        private System.Windows.Forms.Label lblSoftware;
        private System.Windows.Forms.TextBox txtSoftware;
        private System.Windows.Forms.Label lblIMEI;
        private System.Windows.Forms.TextBox txtIMEI;
        private System.Windows.Forms.Label lblIMSI;
        private System.Windows.Forms.TextBox txtIMSI;
        private System.Windows.Forms.Label lblOperator;
        private System.Windows.Forms.TextBox txtOperator;
        private CellPanel cellPanel0;
        private CellPanel cellPanel1;
        private CellPanel cellPanel2;
        private CellPanel cellPanel3;
        private CellPanel cellPanel4;
        private CellPanel cellPanel5;
        private CellPanel cellPanel6;
    }
}