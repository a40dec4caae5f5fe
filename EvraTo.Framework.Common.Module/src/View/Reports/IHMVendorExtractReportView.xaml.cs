/*
 * Code-behind that loads the IHM vendor extract report XAML and binds it to the passed view model.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.Reports
{
    /// <summary>
    /// Interaction logic for IHMVendorExtractReportView.xaml
    /// </summary>
    public partial class IHMVendorExtractReportView : UserControl
    {
        public IHMVendorExtractReportView(EvraTo.Framework.Common.Module.ViewModel.Reports.IHMVendorExtractReportViewModel iHMVendorExtractReportModelView)
        {
            InitializeComponent();
            base.DataContext = iHMVendorExtractReportModelView;
            // The current thread culture becomes the view language, so bound dates and numbers
            // follow the user's regional format.
            Language = System.Windows.Markup.XmlLanguage.GetLanguage(System.Threading.Thread.CurrentThread.CurrentCulture.ToString());
        }
    }
}
