using System;
using System.Reflection;
using System.Windows.Forms;

namespace BlimpControlPanel
{
    /// <summary>
    /// The About window: product, version, copyright and description of the assembly.
    /// </summary>
    partial class AboutBox1 : Form
    {
        public AboutBox1()
        {
            InitializeComponent();
            Assembly assembly = Assembly.GetExecutingAssembly();
            string product = AssemblyAttribute<AssemblyProductAttribute>(assembly, a => a.Product);
            this.Text = "About " + product;
            this.labelProductName.Text = product;
            this.labelVersion.Text = "Version " + assembly.GetName().Version.ToString();
            this.labelCopyright.Text = AssemblyAttribute<AssemblyCopyrightAttribute>(assembly, a => a.Copyright);
            this.textBoxDescription.Text = AssemblyAttribute<AssemblyDescriptionAttribute>(assembly, a => a.Description);
        }

        private static string AssemblyAttribute<T>(Assembly assembly, Func<T, string> value) where T : Attribute
        {
            T attribute = (T)Attribute.GetCustomAttribute(assembly, typeof(T));
            return attribute == null ? "" : value(attribute);
        }

        // The form's About button shows this window modeless, so OK closes it here.
        private void okButton_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
