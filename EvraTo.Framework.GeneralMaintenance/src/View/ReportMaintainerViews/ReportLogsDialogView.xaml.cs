/*
 * Code-behind for a WPF user control that only loads its XAML markup when the control is built.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GeneralMaintenance.View.ReportMaintainerViews
{
    /// <summary>
    /// Interaction logic for ReportLogsDialogView.xaml
    /// </summary>
    public partial class ReportLogsDialogView : UserControl
    {
        public ReportLogsDialogView()
        {
            // Named elements from the markup can be used only after this generated method has run.
            InitializeComponent();
        }
    }
}
