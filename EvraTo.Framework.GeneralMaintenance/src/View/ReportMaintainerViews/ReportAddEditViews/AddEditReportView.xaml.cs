/*
 * Code-behind for a WPF user control whose content is declared in the matching XAML file; it adds
 * no logic here.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.GeneralMaintenance.View.ReportMaintainerViews.ReportAddEditViews
{
    /// <summary>
    /// Interaction logic for AddEditReportView.xaml
    /// </summary>
    public partial class AddEditReportView : UserControl
    {

        public AddEditReportView()
        {
            // Builds the elements declared in XAML; none of them exist until this call returns.
            InitializeComponent();
        }
    }
}
