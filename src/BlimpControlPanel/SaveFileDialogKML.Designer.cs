namespace BlimpControlPanel
{
    partial class SaveFileDialogKML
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
            this.btnConvert = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tbNMEAFilename = new System.Windows.Forms.TextBox();
            this.btnBrowseNMEAData = new System.Windows.Forms.Button();
            this.lblNMEAFilename = new System.Windows.Forms.Label();
            this.lblKMLFilename = new System.Windows.Forms.Label();
            this.btnBrowseKmlFile = new System.Windows.Forms.Button();
            this.tbKMLFilename = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tbPathname = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // btnConvert
            // 
            this.btnConvert.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnConvert.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnConvert.Location = new System.Drawing.Point(135, 157);
            this.btnConvert.Name = "btnConvert";
            this.btnConvert.Size = new System.Drawing.Size(75, 23);
            this.btnConvert.TabIndex = 0;
            this.btnConvert.Text = "Convert";
            this.btnConvert.UseVisualStyleBackColor = true;
            this.btnConvert.Click += new System.EventHandler(this.btnConvert_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(216, 157);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // tbNMEAFilename
            // 
            this.tbNMEAFilename.Location = new System.Drawing.Point(13, 25);
            this.tbNMEAFilename.Name = "tbNMEAFilename";
            this.tbNMEAFilename.Size = new System.Drawing.Size(356, 20);
            this.tbNMEAFilename.TabIndex = 2;
            // 
            // btnBrowseNMEAData
            // 
            this.btnBrowseNMEAData.Location = new System.Drawing.Point(376, 24);
            this.btnBrowseNMEAData.Name = "btnBrowseNMEAData";
            this.btnBrowseNMEAData.Size = new System.Drawing.Size(75, 23);
            this.btnBrowseNMEAData.TabIndex = 3;
            this.btnBrowseNMEAData.Text = "Browse...";
            this.btnBrowseNMEAData.UseVisualStyleBackColor = true;
            this.btnBrowseNMEAData.Click += new System.EventHandler(this.btnBrowseNMEAData_Click);
            // 
            // lblNMEAFilename
            // 
            this.lblNMEAFilename.AutoSize = true;
            this.lblNMEAFilename.Location = new System.Drawing.Point(13, 6);
            this.lblNMEAFilename.Name = "lblNMEAFilename";
            this.lblNMEAFilename.Size = new System.Drawing.Size(86, 13);
            this.lblNMEAFilename.TabIndex = 4;
            this.lblNMEAFilename.Text = "NMEA Filename:";
            // 
            // lblKMLFilename
            // 
            this.lblKMLFilename.AutoSize = true;
            this.lblKMLFilename.Location = new System.Drawing.Point(13, 57);
            this.lblKMLFilename.Name = "lblKMLFilename";
            this.lblKMLFilename.Size = new System.Drawing.Size(77, 13);
            this.lblKMLFilename.TabIndex = 7;
            this.lblKMLFilename.Text = "KML Filename:";
            // 
            // btnBrowseKmlFile
            // 
            this.btnBrowseKmlFile.Location = new System.Drawing.Point(376, 75);
            this.btnBrowseKmlFile.Name = "btnBrowseKmlFile";
            this.btnBrowseKmlFile.Size = new System.Drawing.Size(75, 23);
            this.btnBrowseKmlFile.TabIndex = 6;
            this.btnBrowseKmlFile.Text = "Browse...";
            this.btnBrowseKmlFile.UseVisualStyleBackColor = true;
            this.btnBrowseKmlFile.Click += new System.EventHandler(this.btnBrowseKmlFile_Click);
            // 
            // tbKMLFilename
            // 
            this.tbKMLFilename.Location = new System.Drawing.Point(13, 76);
            this.tbKMLFilename.Name = "tbKMLFilename";
            this.tbKMLFilename.Size = new System.Drawing.Size(356, 20);
            this.tbKMLFilename.TabIndex = 5;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 108);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(63, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "Path Name:";
            // 
            // tbPathname
            // 
            this.tbPathname.Location = new System.Drawing.Point(14, 127);
            this.tbPathname.Name = "tbPathname";
            this.tbPathname.Size = new System.Drawing.Size(356, 20);
            this.tbPathname.TabIndex = 8;
            this.tbPathname.Text = "Vehicle Path";
            // 
            // SaveFileDialogKML
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(461, 192);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbPathname);
            this.Controls.Add(this.lblKMLFilename);
            this.Controls.Add(this.btnBrowseKmlFile);
            this.Controls.Add(this.tbKMLFilename);
            this.Controls.Add(this.lblNMEAFilename);
            this.Controls.Add(this.btnBrowseNMEAData);
            this.Controls.Add(this.tbNMEAFilename);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnConvert);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SaveFileDialogKML";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Save File";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btnConvert;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TextBox tbNMEAFilename;
        private System.Windows.Forms.Button btnBrowseNMEAData;
        private System.Windows.Forms.Label lblNMEAFilename;
        private System.Windows.Forms.Label lblKMLFilename;
        private System.Windows.Forms.Button btnBrowseKmlFile;
        private System.Windows.Forms.TextBox tbKMLFilename;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbPathname;
    }
}
