/*
 * Code-behind for a WPF dialog content control that only loads its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Reports
{
    /// <summary>
    /// Interaction logic for SpareUsedListReportDialogView.xaml
    /// </summary>
    public partial class SpareUsedListReportDialogView : UserControl
    {
        public SpareUsedListReportDialogView()
        {
            // Creates the elements declared in the markup.
            this.InitializeComponent();
        }
    }
}
