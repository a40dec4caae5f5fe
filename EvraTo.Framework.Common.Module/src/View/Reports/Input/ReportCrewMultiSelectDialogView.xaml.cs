/*
 * The other half of this partial class is generated from XAML; the constructor only triggers that
 * generated loading.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.Reports.Input
{
    /// <summary>
    /// Interaction logic for ReportCrewMultiSelectDialogView.xaml
    /// </summary>
    public partial class ReportCrewMultiSelectDialogView : UserControl
    {
        public ReportCrewMultiSelectDialogView()
        {
            InitializeComponent();
        }
    }
}
