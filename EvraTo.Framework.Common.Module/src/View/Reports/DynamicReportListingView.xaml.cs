/*
 * Code-behind that loads the dynamic report listing XAML and binds it to the passed view model.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Common.Module.ViewModel.Reports;


namespace EvraTo.Framework.Common.Module.View.Reports
{
    /// <summary>
    /// Interaction logic for DynamicReportListingView.xaml
    /// </summary>
    public partial class DynamicReportListingView : UserControl
    {
        public DynamicReportListingView(DynamicReportListingViewModel reportModelView)
        {
            InitializeComponent();

            // Bindings declared in the XAML resolve against this view model once it is the
            // DataContext.
            base.DataContext = reportModelView;
            Language = System.Windows.Markup.XmlLanguage.GetLanguage(
                System.Threading.Thread.CurrentThread.CurrentCulture.ToString());
        }
    }
}
