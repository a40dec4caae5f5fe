/*
 * Code-behind for a WPF dialog control; its content and behavior are declared in the XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.Reports.Input
{
    /// <summary>
    /// Interaction logic for ReportFleetTreeControlDialogView.xaml
    /// </summary>
    public partial class ReportFleetTreeControlDialogView : UserControl
    {
        public ReportFleetTreeControlDialogView()
        {
            // Named elements from the markup exist only after this call.
            this.InitializeComponent();
        }
    }
}
