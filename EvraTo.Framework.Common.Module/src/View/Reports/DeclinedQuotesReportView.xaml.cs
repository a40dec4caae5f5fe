/*
 * Code-behind for the declined-quotes report. The constructor loads the XAML, binds the given view
 * model as DataContext and applies the current thread culture. It then shows five grid columns
 * only while a debugger is attached and preselects the vessel radio button.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.View.Reports
{
    public partial class DeclinedQuotesReportView : UserControl
    {
        public DeclinedQuotesReportView(EvraTo.Framework.Common.Module.ViewModel.Reports.DeclinedQuotesReportViewModel declinedQuotesReportModelView)
        {
            InitializeComponent();
            base.DataContext = declinedQuotesReportModelView;
            // Without this, WPF formats bound dates and numbers with its default en-US language
            // instead of the user's culture.
            Language = System.Windows.Markup.XmlLanguage.GetLanguage(System.Threading.Thread.CurrentThread.CurrentCulture.ToString());

            // The id and start/end date columns are visible only under a debugger and collapsed
            // otherwise, so normal users never see them.
            if (System.Diagnostics.Debugger.IsAttached)
            {
                GridViewDataColumnAccountingCompanyId.Visibility = Visibility.Visible;
                GridViewDataColumnVesselManagementStartDate.Visibility = Visibility.Visible;
                GridViewDataColumnVesselManagementEndDate.Visibility = Visibility.Visible;
                GridViewDataColumnVesselManagementPurchasingStartDate.Visibility = Visibility.Visible;
                GridViewDataColumnVesselManagementPurchasingEndDate.Visibility = Visibility.Visible;
            }
            else
            {
                GridViewDataColumnAccountingCompanyId.Visibility = Visibility.Collapsed;
                GridViewDataColumnVesselManagementStartDate.Visibility = Visibility.Collapsed;
                GridViewDataColumnVesselManagementEndDate.Visibility = Visibility.Collapsed;
                GridViewDataColumnVesselManagementPurchasingStartDate.Visibility = Visibility.Collapsed;
                GridViewDataColumnVesselManagementPurchasingEndDate.Visibility = Visibility.Collapsed;
            }

            // This must follow InitializeComponent, which creates the named radio button.
            RadioButtonVessel.IsChecked = true;
        }
    }
}
