/*
 * Lets the user drive the vehicle through a row of image buttons and turns each press into a
 * command word raised through the writeCommand event. All buttons share one Click handler that
 * passes the button's Name to SendCommand, whose switch picks the word. The selected control type,
 * "Blimp" or "Ground Vehicle", changes what some buttons send and whether the lights toggle is
 * shown. Callers report each command's outcome back through SetCommandStatusLabel and clear it
 * with ResetCommandStatusLabel.
 */
using System;
using System.Windows.Forms;

namespace BlimpControlPanel
{
    public partial class MotorControl : UserControl
    {
        public delegate void WriteCommandHandler(String message);
        /// <summary>
        /// Handlers added through writeCommand; while none are added this stays null and
        /// SendCommand sends nothing.
        /// </summary>
        private WriteCommandHandler m_WriteCommandEvent;

        public MotorControl()
        {
            InitializeComponent();
            // If the saved vehicle type matches one of the two list items, selecting it raises
            // SelectedIndexChanged, so the lights toggle starts shown or hidden to match.
            cbControlType.SelectedItem = Properties.Settings.Default.VehicleType;
        }

        /// <summary>
        /// Set the command status label.
        /// </summary>
        public void SetCommandStatusLabel(bool success)
        {
            if (success)
            {
                lblCmdStatus.BackColor = System.Drawing.Color.Green;
                lblCmdStatus.Text = "Successful";
            }
            else
            {
                lblCmdStatus.BackColor = System.Drawing.Color.Red;
                lblCmdStatus.Text = "Failed";
            }
        }

        /// <summary>
        /// Reset the command status label.
        /// </summary>
        public void ResetCommandStatusLabel()
        {
            // The Go Down button's back color serves as the neutral background that undoes the
            // green or red set by SetCommandStatusLabel.
            lblCmdStatus.BackColor = btnGoDown.BackColor;
            lblCmdStatus.ForeColor = System.Drawing.Color.Black;
            lblCmdStatus.Text = "Command Status";
        }

        private void btnSendMotorCommands_Click(object sender, EventArgs e)
        {
            // Determine if sender is a button.
            if (sender.GetType() == typeof(Button))
            {
                // The exact type test lets no subclass of Button through; the control's Name, not
                // its text, selects the command.
                SendCommand((sender as Button).Name);
            }
        }

        /// <summary>
        /// In ground vehicle mode three buttons are remapped: Motors On sends FORWARD, Go Down
        /// sends BACK and Go Up sends ON, while every other button sends the same word in both
        /// modes.
        /// </summary>
        private void SendCommand(String senderName)
        {
            String command = "";

            // Determine which button was pressed.
            switch (senderName)
            {
                case "btnMotorsOn":
                     if (cbControlType.Text == "Blimp")
                        command = "ON";
                    else
                        command = "FORWARD";
                    break;

                case "btnMotorsOff":
                    command = "OFF";
                    break;

                case "btnTurnLeft":
                    command = "LEFT";
                    break;

                case "btnTurnRight":
                    command = "RIGHT";
                    break;

                case "btnGotoWaypoint":
                    command = "WAYPOINT";
                    break;

                case "btnGotoHome":
                    command = "HOME";
                    break;

                case "btnGoDown":
                    if (cbControlType.Text == "Blimp")
                        command = "DOWN";
                    else
                        command = "BACK";
                    break;

                case "btnGoUp":
                    if (cbControlType.Text == "Blimp")
                        command = "UP";
                    else
                        command = "ON";
                    break;

                // With Blimp selected the command stays empty, and that empty string is still
                // passed to subscribers.
                case "cbLightsOn":
                    if (cbControlType.Text == "Ground Vehicle")
                        command = "LIGHTS";
                    break;

                // Names not listed here return before any subscriber is called.
                default:
                    return;
            }

            // Call the event handler.
            if (m_WriteCommandEvent != null)
            {
                m_WriteCommandEvent(command);
            }
        }

        /// <summary>
        /// Exposes the private delegate so a host can receive each command string; add and remove
        /// only combine and detach handlers.
        /// </summary>
        public event WriteCommandHandler writeCommand
        {
            add
            {
                m_WriteCommandEvent += value;
            }

            remove
            {
               m_WriteCommandEvent -= value;
            }
        }

        private void cbControlType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if( cbControlType.Text == "Blimp" )
                SwitchControlsToBlimp();
            else if( cbControlType.Text == "Ground Vehicle" )
                SwitchControlsToGroundVehicle();
        }

        private void SwitchControlsToGroundVehicle()
        {
            cbLightsOn.Visible = true;
            // If the toggle was checked, clearing it raises CheckedChanged, which sends LIGHTS
            // again because the ground vehicle type is already selected.
            cbLightsOn.Checked = false;
        }

        private void SwitchControlsToBlimp()
        {
            cbLightsOn.Visible = false;
        }

        private void cbLightsOn_CheckedChanged(object sender, EventArgs e)
        {
            // The command is sent before the image changes; image 0 is the unlit bulb and 1 the
            // lit one, as the ImageList key names show.
            this.SendCommand((sender as CheckBox).Name);

            if (cbLightsOn.Checked == false)
                cbLightsOn.ImageIndex = 0;
            else
                cbLightsOn.ImageIndex = 1;
        }


    }
}
