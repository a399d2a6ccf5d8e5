using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using EARTHLib;

namespace BlimpControlPanel
{
    /// <summary>
    /// Shows Google Earth inside the form's Google Earth panel and moves its view.
    /// </summary>
    public class googleEarthControl : UserControl
    {
        private const double CAMERA_RANGE = 1000.0;
        private const double CAMERA_SPEED = 1.0;
        private static readonly IntPtr HWND_TOP = new IntPtr(0);
        private const uint SWP_SHOWWINDOW = 0x0040;
        private ApplicationGEClass geApplication;

        [DllImport("user32.dll")]
        static extern int SetParent(int hWndChild, int hWndParent);

        [DllImport("user32.dll")]
        static extern bool SetWindowPos(int hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

        public googleEarthControl(ApplicationGEClass geApplication, IntPtr parentHandle, int width, int height)
        {
            this.geApplication = geApplication;
            Dock = DockStyle.Fill;
            Size = new System.Drawing.Size(width, height);
            // Google Earth's render window, where it gives one, is taken into this control.
            int renderHwnd = geApplication.GetRenderHwnd();
            if (renderHwnd != 0)
            {
                SetParent(renderHwnd, Handle.ToInt32());
                SetWindowPos(renderHwnd, HWND_TOP, 0, 0, width, height, SWP_SHOWWINDOW);
            }
        }

        /// <summary>
        /// Moves Google Earth's camera over the point, at its absolute altitude.
        /// </summary>
        public void GotoPoint(double longitude, double latitude, double altitude)
        {
            geApplication.SetCameraParams(latitude, longitude, altitude, AltitudeModeGE.AbsoluteAltitudeGE, CAMERA_RANGE, 0, 0, CAMERA_SPEED);
        }

        /// <summary>
        /// Shows the saved path ("Path", the name the form's KML save gives it) when Google Earth
        /// has it; otherwise does nothing.
        /// </summary>
        public void TestGetFeature()
        {
            FeatureGE path = geApplication.GetFeatureByName("Path");
            if (path != null)
                geApplication.SetFeatureView(path, CAMERA_SPEED);
        }

        /// <summary>
        /// Lets go of Google Earth when the form closes.
        /// </summary>
        public void googleEarthControlClose()
        {
            geApplication = null;
        }
    }
}
