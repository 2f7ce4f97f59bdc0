/*
 * Main window form whose constructor only runs the designer-generated layout setup.
 */
using System.Windows.Forms;

namespace TestC2b
{
    /// <summary>
    ///     主窗口
    /// </summary>
    public partial class MainForm : Form
    {
        public MainForm()
        {
            InitializeComponent();
        }
    }
}
