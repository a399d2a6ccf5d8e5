// Stand-in for the PolyMonControls gauge library, which no package registry serves (see README).
// Only the members that the UAV Control Panel sets are here.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PolyMonControls
{
    public class BarGauge : Control
    {
        public class HeatLevel
        {
            public enum HeatLevelStyles { None }
        }

        public enum TextLabelPositions { Inside }

        public class AxisType
        {
            public double Max = 100;
        }

        private double value;
        private readonly AxisType axis = new AxisType();

        public BarGauge()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            BarColor = Color.Green;
        }

        public new Color BackgroundImage { get; set; }
        public new Color BackgroundImageLayout { get; set; }
        public Color BarColor { get; set; }
        public HeatLevel.HeatLevelStyles HeatLevelStyle { get; set; }
        public TextLabelPositions TextLabelPosition { get; set; }
        public AxisType Axis { get { return axis; } }

        public double Value
        {
            get { return value; }
            set { this.value = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle frame = new Rectangle(Padding.Left, Padding.Top, Width - Padding.Horizontal - 1, Height - Padding.Vertical - 1);
            double fraction = axis.Max == 0 ? 0 : Math.Max(0, Math.Min(1, value / axis.Max));
            using (Brush bar = new SolidBrush(BarColor))
                e.Graphics.FillRectangle(bar, frame.X, frame.Y, (int)(frame.Width * fraction), frame.Height);
            e.Graphics.DrawRectangle(Pens.Black, frame);
            TextRenderer.DrawText(e.Graphics, value.ToString("0.##"), Font, frame, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
