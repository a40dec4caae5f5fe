/*
 * Code-behind for a WPF user control with no logic beyond loading its XAML layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HazOcs.View.Manage
{
    /// <summary>
    /// Interaction logic for GenerateReportView.xaml
    /// </summary>
    public partial class GenerateReportView : UserControl
    {
        public GenerateReportView()
        {
            InitializeComponent();
        }
    }
}
