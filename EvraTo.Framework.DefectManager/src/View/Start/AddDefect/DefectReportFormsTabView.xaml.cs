/*
 * WPF user control with no code-side logic; all of its layout comes from the paired XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.DefectManager.View.Start.AddDefect
{
    /// <summary>
    /// Interaction logic for DefectReportFormsTabView.xaml
    /// </summary>
    public partial class DefectReportFormsTabView : UserControl
    {
        public DefectReportFormsTabView()
        {
            // Loads that markup; without this call the control renders empty.
            InitializeComponent();
        }
    }
}
