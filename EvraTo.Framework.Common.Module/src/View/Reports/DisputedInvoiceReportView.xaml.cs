/*
 * Code-behind that loads the disputed-invoice report XAML and binds it to the given view model.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.Reports
{
    /// <summary>
    /// Interaction logic for DisputedInvoiceReportView.xaml
    /// </summary>
    public partial class DisputedInvoiceReportView : UserControl
    {
        public DisputedInvoiceReportView(EvraTo.Framework.Common.Module.ViewModel.Reports.DisputedInvoiceReportViewModel disputedInvoiceReportModelView)
        {
            InitializeComponent();
            base.DataContext = disputedInvoiceReportModelView;
            // Uses the current thread culture so bindings format dates and numbers for the user
            // instead of with WPF's en-US default.
            Language = System.Windows.Markup.XmlLanguage.GetLanguage(System.Threading.Thread.CurrentThread.CurrentCulture.ToString());
        }
    }
}
