/*
 * Gives a WPF user control that has no logic of its own; its constructor only loads the control's
 * XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GeneralMaintenance.View.ReportMaintainerViews.ReportAddEditViews
{
    /// <summary>
    /// Interaction logic for AddEditReportParameterView.xaml
    /// </summary>
    public partial class AddEditReportParameterView : UserControl
    {
        public AddEditReportParameterView()
        {
            // InitializeComponent builds the controls declared in XAML, so none of them exist
            // before this call.
            InitializeComponent();
        }
    }
}
