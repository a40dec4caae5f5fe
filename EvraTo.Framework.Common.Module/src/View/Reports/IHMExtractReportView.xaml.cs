/*
 * Code-behind that loads the IHM extract report XAML, binds the given view model as DataContext
 * and sets the view language.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.Reports
{
    /// <summary>
    /// Interaction logic for IHMExtractReportView.xaml
    /// </summary>
    public partial class IHMExtractReportView : UserControl
    {
        public IHMExtractReportView(EvraTo.Framework.Common.Module.ViewModel.Reports.IHMExtractReportViewModel iHMExtractReportModelView)
        {
            InitializeComponent();
            base.DataContext = iHMExtractReportModelView;
            // The language is taken from the current thread culture so bound values are formatted
            // for the user.
            Language = System.Windows.Markup.XmlLanguage.GetLanguage(System.Threading.Thread.CurrentThread.CurrentCulture.ToString());
        }
    }
}
