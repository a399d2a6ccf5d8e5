using System;
using System.IO.Ports;
using System.Windows.Forms;

namespace BlimpControlPanel
{
    /// <summary>
    /// Chooses the serial port, baud rate and data bits. OK hands back the port with the chosen
    /// values; Cancel changes nothing.
    /// </summary>
    public partial class SetupForm : Form
    {
        private SerialPort serialPort;

        public SetupForm(SerialPort serialPort)
        {
            InitializeComponent();
            this.serialPort = serialPort;
            cbPortName.Items.AddRange(SerialPort.GetPortNames());
            cbPortName.SelectedItem = serialPort.PortName;
            cbBaudRate.SelectedItem = serialPort.BaudRate.ToString();
            cbDataBits.SelectedItem = serialPort.DataBits.ToString();
        }

        public SerialPort GetUpdatedSerialPort()
        {
            if (cbPortName.SelectedItem != null)
                serialPort.PortName = (string)cbPortName.SelectedItem;
            if (cbBaudRate.SelectedItem != null)
                serialPort.BaudRate = int.Parse((string)cbBaudRate.SelectedItem);
            if (cbDataBits.SelectedItem != null)
                serialPort.DataBits = int.Parse((string)cbDataBits.SelectedItem);
            return serialPort;
        }
    }
}
