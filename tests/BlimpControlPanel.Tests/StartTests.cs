/*
 * Starts the main window and checks its first state: the title, the Disconnected status, an image
 * on every toolbar button, a window icon, the motor control's two images, and a log file already
 * on disk before any connection.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace BlimpControlPanel.Tests
{
    public class StartTests
    {
        [Fact]
        public void Start_OpensMainWindowDisconnectedWithItsLogFile()
        {
            controlPanelForm form = Ui.StartForm();
            try
            {
                Assert.Equal("UAV Control Panel", Ui.Run(() => form.Text));
                Assert.Equal("Disconnected", Ui.Run(() => Ui.Field<StatusStrip>(form, "statusStrip1").Items[0].Text));
                Assert.True(Ui.Run(() => Ui.Field<ToolStrip>(form, "toolStrip1").Items.OfType<ToolStripButton>().All(b => b.Image != null)));
                Assert.True(Ui.Run(() => form.Icon != null));
                Assert.Equal(2, Ui.Run(() => Ui.Field<ImageList>(Ui.Field<MotorControl>(form, "motorControl1"), "imageList1").Images.Count));
                Assert.True(File.Exists(Ui.Field<string>(form, "currentFilename")));
            }
            finally
            {
                Ui.Run(() => form.Close());
            }
        }
    }
}
