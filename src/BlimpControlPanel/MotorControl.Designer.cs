namespace BlimpControlPanel
{
    partial class MotorControl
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MotorControl));
            this.gbMotorControl = new System.Windows.Forms.GroupBox();
            this.cbControlType = new System.Windows.Forms.ComboBox();
            this.lblCmdStatus = new System.Windows.Forms.Label();
            this.lblMotorStatus = new System.Windows.Forms.Label();
            this.cbLightsOn = new System.Windows.Forms.CheckBox();
            this.btnGoUp = new System.Windows.Forms.Button();
            this.btnGoDown = new System.Windows.Forms.Button();
            this.btnGotoWaypoint = new System.Windows.Forms.Button();
            this.btnGotoHome = new System.Windows.Forms.Button();
            this.btnMotorsOn = new System.Windows.Forms.Button();
            this.btnTurnRight = new System.Windows.Forms.Button();
            this.btnMotorsOff = new System.Windows.Forms.Button();
            this.btnTurnLeft = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.gbMotorControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbMotorControl
            // 
            this.gbMotorControl.Controls.Add(this.cbLightsOn);
            this.gbMotorControl.Controls.Add(this.cbControlType);
            this.gbMotorControl.Controls.Add(this.btnGoUp);
            this.gbMotorControl.Controls.Add(this.lblCmdStatus);
            this.gbMotorControl.Controls.Add(this.btnGoDown);
            this.gbMotorControl.Controls.Add(this.btnGotoWaypoint);
            this.gbMotorControl.Controls.Add(this.btnGotoHome);
            this.gbMotorControl.Controls.Add(this.lblMotorStatus);
            this.gbMotorControl.Controls.Add(this.btnMotorsOn);
            this.gbMotorControl.Controls.Add(this.btnTurnRight);
            this.gbMotorControl.Controls.Add(this.btnMotorsOff);
            this.gbMotorControl.Controls.Add(this.btnTurnLeft);
            this.gbMotorControl.Location = new System.Drawing.Point(3, 3);
            this.gbMotorControl.Name = "gbMotorControl";
            this.gbMotorControl.Size = new System.Drawing.Size(247, 103);
            this.gbMotorControl.TabIndex = 13;
            this.gbMotorControl.TabStop = false;
            this.gbMotorControl.Text = "Motor Controls";
            // 
            // cbControlType
            // 
            this.cbControlType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbControlType.FormattingEnabled = true;
            this.cbControlType.Items.AddRange(new object[] {
            "Blimp",
            "Ground Vehicle"});
            this.cbControlType.Location = new System.Drawing.Point(9, 76);
            this.cbControlType.Name = "cbControlType";
            this.cbControlType.Size = new System.Drawing.Size(157, 21);
            this.cbControlType.TabIndex = 18;
            this.cbControlType.SelectedIndexChanged += new System.EventHandler(this.cbControlType_SelectedIndexChanged);
            // 
            // lblCmdStatus
            // 
            this.lblCmdStatus.AutoSize = true;
            this.lblCmdStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCmdStatus.Location = new System.Drawing.Point(60, 47);
            this.lblCmdStatus.Name = "lblCmdStatus";
            this.lblCmdStatus.Size = new System.Drawing.Size(110, 16);
            this.lblCmdStatus.TabIndex = 16;
            this.lblCmdStatus.Text = "Command Status";
            // 
            // lblMotorStatus
            // 
            this.lblMotorStatus.AutoSize = true;
            this.lblMotorStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMotorStatus.Location = new System.Drawing.Point(6, 47);
            this.lblMotorStatus.Name = "lblMotorStatus";
            this.lblMotorStatus.Size = new System.Drawing.Size(59, 16);
            this.lblMotorStatus.TabIndex = 12;
            this.lblMotorStatus.Text = "Status: ";
            // 
            // cbLightsOn
            // 
            this.cbLightsOn.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbLightsOn.Cursor = System.Windows.Forms.Cursors.Default;
            this.cbLightsOn.ImageIndex = 0;
            this.cbLightsOn.ImageList = this.imageList1;
            this.cbLightsOn.Location = new System.Drawing.Point(170, 75);
            this.cbLightsOn.Name = "cbLightsOn";
            this.cbLightsOn.Size = new System.Drawing.Size(31, 23);
            this.cbLightsOn.TabIndex = 20;
            this.cbLightsOn.UseVisualStyleBackColor = true;
            this.cbLightsOn.Visible = false;
            this.cbLightsOn.CheckedChanged += new System.EventHandler(this.cbLightsOn_CheckedChanged);
            // 
            // btnGoUp
            // 
            this.btnGoUp.Image = global::BlimpControlPanel.Properties.Resources.arrow_up;
            this.btnGoUp.Location = new System.Drawing.Point(170, 44);
            this.btnGoUp.Name = "btnGoUp";
            this.btnGoUp.Size = new System.Drawing.Size(31, 23);
            this.btnGoUp.TabIndex = 17;
            this.btnGoUp.UseVisualStyleBackColor = true;
            this.btnGoUp.Click += new System.EventHandler(this.btnSendMotorCommands_Click);
            // 
            // btnGoDown
            // 
            this.btnGoDown.Image = global::BlimpControlPanel.Properties.Resources.arrow_down;
            this.btnGoDown.Location = new System.Drawing.Point(207, 44);
            this.btnGoDown.Name = "btnGoDown";
            this.btnGoDown.Size = new System.Drawing.Size(31, 23);
            this.btnGoDown.TabIndex = 15;
            this.btnGoDown.UseVisualStyleBackColor = true;
            this.btnGoDown.Click += new System.EventHandler(this.btnSendMotorCommands_Click);
            // 
            // btnGotoWaypoint
            // 
            this.btnGotoWaypoint.Image = global::BlimpControlPanel.Properties.Resources.arrow_in;
            this.btnGotoWaypoint.Location = new System.Drawing.Point(170, 15);
            this.btnGotoWaypoint.Name = "btnGotoWaypoint";
            this.btnGotoWaypoint.Size = new System.Drawing.Size(31, 23);
            this.btnGotoWaypoint.TabIndex = 14;
            this.btnGotoWaypoint.UseVisualStyleBackColor = true;
            this.btnGotoWaypoint.Click += new System.EventHandler(this.btnSendMotorCommands_Click);
            // 
            // btnGotoHome
            // 
            this.btnGotoHome.Image = global::BlimpControlPanel.Properties.Resources.house;
            this.btnGotoHome.Location = new System.Drawing.Point(207, 15);
            this.btnGotoHome.Name = "btnGotoHome";
            this.btnGotoHome.Size = new System.Drawing.Size(31, 23);
            this.btnGotoHome.TabIndex = 13;
            this.btnGotoHome.UseVisualStyleBackColor = true;
            this.btnGotoHome.Click += new System.EventHandler(this.btnSendMotorCommands_Click);
            // 
            // btnMotorsOn
            // 
            this.btnMotorsOn.Image = global::BlimpControlPanel.Properties.Resources.forward;
            this.btnMotorsOn.Location = new System.Drawing.Point(46, 15);
            this.btnMotorsOn.Name = "btnMotorsOn";
            this.btnMotorsOn.Size = new System.Drawing.Size(31, 23);
            this.btnMotorsOn.TabIndex = 8;
            this.btnMotorsOn.UseVisualStyleBackColor = true;
            this.btnMotorsOn.Click += new System.EventHandler(this.btnSendMotorCommands_Click);
            // 
            // btnTurnRight
            // 
            this.btnTurnRight.Image = global::BlimpControlPanel.Properties.Resources.turnRight;
            this.btnTurnRight.Location = new System.Drawing.Point(83, 15);
            this.btnTurnRight.Name = "btnTurnRight";
            this.btnTurnRight.Size = new System.Drawing.Size(31, 23);
            this.btnTurnRight.TabIndex = 11;
            this.btnTurnRight.UseVisualStyleBackColor = true;
            this.btnTurnRight.Click += new System.EventHandler(this.btnSendMotorCommands_Click);
            // 
            // btnMotorsOff
            // 
            this.btnMotorsOff.Image = global::BlimpControlPanel.Properties.Resources.stop;
            this.btnMotorsOff.Location = new System.Drawing.Point(120, 15);
            this.btnMotorsOff.Name = "btnMotorsOff";
            this.btnMotorsOff.Size = new System.Drawing.Size(31, 23);
            this.btnMotorsOff.TabIndex = 9;
            this.btnMotorsOff.UseVisualStyleBackColor = true;
            this.btnMotorsOff.Click += new System.EventHandler(this.btnSendMotorCommands_Click);
            // 
            // btnTurnLeft
            // 
            this.btnTurnLeft.Image = global::BlimpControlPanel.Properties.Resources.turnLeft;
            this.btnTurnLeft.Location = new System.Drawing.Point(9, 15);
            this.btnTurnLeft.Name = "btnTurnLeft";
            this.btnTurnLeft.Size = new System.Drawing.Size(31, 23);
            this.btnTurnLeft.TabIndex = 10;
            this.btnTurnLeft.UseVisualStyleBackColor = true;
            this.btnTurnLeft.Click += new System.EventHandler(this.btnSendMotorCommands_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "lightbulb_off.png");
            this.imageList1.Images.SetKeyName(1, "lightbulb.png");
            // 
            // MotorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.gbMotorControl);
            this.Name = "MotorControl";
            this.Size = new System.Drawing.Size(253, 109);
            this.gbMotorControl.ResumeLayout(false);
            this.gbMotorControl.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox gbMotorControl;
        private System.Windows.Forms.Button btnGoUp;
        private System.Windows.Forms.Label lblCmdStatus;
        private System.Windows.Forms.Button btnGoDown;
        private System.Windows.Forms.Button btnGotoWaypoint;
        private System.Windows.Forms.Button btnGotoHome;
        private System.Windows.Forms.Label lblMotorStatus;
        private System.Windows.Forms.Button btnMotorsOn;
        private System.Windows.Forms.Button btnTurnRight;
        private System.Windows.Forms.Button btnMotorsOff;
        private System.Windows.Forms.Button btnTurnLeft;
        private System.Windows.Forms.ComboBox cbControlType;
        private System.Windows.Forms.CheckBox cbLightsOn;
        private System.Windows.Forms.ImageList imageList1;
    }
}
