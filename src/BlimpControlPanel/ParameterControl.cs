using System;
using System.Drawing;
using System.Windows.Forms;

namespace BlimpControlPanel
{
    /// <summary>
    /// One row of the GPS panels: the parameter's name, its value and its units.
    /// </summary>
    public partial class ParameterControl : UserControl
    {
        public ParameterControl()
        {
            InitializeComponent();
        }

        public string ParameterName
        {
            get { return lblName.Text; }
            set { lblName.Text = value; }
        }

        /// <summary>
        /// Returns exactly the text that was set; the form compares it and parses numbers from it.
        /// </summary>
        public string ParameterValue
        {
            get { return lblValue.Text; }
            set { lblValue.Text = value; }
        }

        public string UnitsLabel
        {
            get { return lblUnits.Text; }
            set { lblUnits.Text = value; }
        }

        /// <summary>
        /// Rows alternate light (even) and dark gray backgrounds.
        /// </summary>
        public bool EvenBackgroundColor
        {
            get { return BackColor == Color.LightGray; }
            set { BackColor = value ? Color.LightGray : Color.DarkGray; }
        }
    }
}
