// Stand-in for the PolyMonControls gauge library, which no package registry serves (see README).
// Only the members that the UAV Control Panel sets are here. Angles are in degrees, 0 at the top,
// positive counterclockwise, so a Sweep of -360 from 0 runs clockwise like a compass.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PolyMonControls
{
    public class RadialGauge : Control
    {
        public class MajorTicksType
        {
            public int NumTicks = 10;
            public float TickSize = 10F;
        }

        public class NeedleType
        {
            public Color CenterColor = Color.Silver;
            public Color Color = Color.Red;
        }

        private double value;
        private MajorTicksType majorTicks = new MajorTicksType();
        private NeedleType needle = new NeedleType();

        public RadialGauge()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            AxisColor = Color.Black;
            RangeEnd = 100;
            StartAngle = 135F;
            Sweep = -270F;
        }

        public new Color BackgroundImage { get; set; }
        public new Color BackgroundImageLayout { get; set; }
        public Color AxisColor { get; set; }
        public double RangeEnd { get; set; }
        public float StartAngle { get; set; }
        public float Sweep { get; set; }
        public MajorTicksType MajorTicks { get { return majorTicks; } set { majorTicks = value; Invalidate(); } }
        public NeedleType Needle { get { return needle; } set { needle = value; Invalidate(); } }

        public double Value
        {
            get { return value; }
            set { this.value = value; Invalidate(); }
        }

        // The point at the given fraction of the sweep, at the given distance from the centre.
        private PointF PointAt(double fraction, float radius, PointF centre)
        {
            double radians = (StartAngle + Sweep * fraction) * Math.PI / 180.0;
            return new PointF(centre.X - radius * (float)Math.Sin(radians), centre.Y - radius * (float)Math.Cos(radians));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            float radius = Math.Min(Width, Height) / 2F - 2F;
            PointF centre = new PointF(Width / 2F, Height / 2F);
            using (Pen axis = new Pen(AxisColor, 2F))
            {
                g.DrawEllipse(axis, centre.X - radius, centre.Y - radius, radius * 2, radius * 2);
                for (int i = 0; i <= majorTicks.NumTicks; i++)
                {
                    double fraction = (double)i / Math.Max(1, majorTicks.NumTicks);
                    g.DrawLine(axis, PointAt(fraction, radius, centre), PointAt(fraction, radius - majorTicks.TickSize, centre));
                }
            }
            double valueFraction = RangeEnd == 0 ? 0 : Math.Max(0, Math.Min(1, value / RangeEnd));
            using (Pen pen = new Pen(needle.Color, 3F))
                g.DrawLine(pen, centre, PointAt(valueFraction, radius - majorTicks.TickSize - 4F, centre));
            using (Brush brush = new SolidBrush(needle.CenterColor))
                g.FillEllipse(brush, centre.X - 6F, centre.Y - 6F, 12F, 12F);
        }
    }
}
