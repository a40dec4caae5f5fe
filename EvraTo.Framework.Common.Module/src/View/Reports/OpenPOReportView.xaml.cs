/*
 * Code-behind that loads the OpenPO report XAML and sets the given view model as its DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource;
using Telerik.Windows.Controls;


namespace EvraTo.Framework.Common.Module.View.Reports
{
    /// <summary>
    /// Interaction logic for OpenPOReportView.xaml
    /// </summary>
    public partial class OpenPOReportView : UserControl
    {
        public OpenPOReportView(EvraTo.Framework.Common.Module.ViewModel.Reports.OpenPOReportViewModel openPOReportModelView)
        {
            InitializeComponent();
            base.DataContext = openPOReportModelView;
            // Replaces WPF's default en-US language with the current thread culture when
            // formatting bound values.
            Language = System.Windows.Markup.XmlLanguage.GetLanguage(System.Threading.Thread.CurrentThread.CurrentCulture.ToString());
        }
    }
}
