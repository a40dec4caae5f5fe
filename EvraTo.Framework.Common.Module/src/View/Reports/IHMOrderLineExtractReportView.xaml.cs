/*
 * Code-behind that loads the IHM order-line extract report XAML and binds it to the given view
 * model.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.Reports
{
    /// <summary>
    /// Interaction logic for IHMOrderLineExtractReportView.xaml
    /// </summary>
    public partial class IHMOrderLineExtractReportView : UserControl
    {
        public IHMOrderLineExtractReportView(EvraTo.Framework.Common.Module.ViewModel.Reports.IHMOrderLineExtractReportViewModel iHMOrderLineExtractReportModelView)
        {
            InitializeComponent();
            base.DataContext = iHMOrderLineExtractReportModelView;
            // Applies the current thread culture so dates and numbers in bindings use the user's
            // formats rather than WPF's en-US default.
            Language = System.Windows.Markup.XmlLanguage.GetLanguage(System.Threading.Thread.CurrentThread.CurrentCulture.ToString());
        }
    }
}
