/*
 * UserControl code-behind that only builds its XAML-declared content in the constructor, with no
 * added logic.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.SECA
{
    /// <summary>
    /// Interaction logic for RENTEVIALogsTabView.xaml
    /// </summary>
    public partial class RENTEVIALogsTabView : UserControl
    {
        public RENTEVIALogsTabView()
        {
            InitializeComponent();
        }
    }
}
