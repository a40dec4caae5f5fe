/*
 * WPF user control; its visual content is declared in the paired XAML file.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.Logs
{
    /// <summary>
    /// LogsTabView
    /// </summary>
    public partial class LogsTabView : UserControl
    {
        public LogsTabView()
        {
            InitializeComponent();
        }
    }
}
