/*
 * Code-behind for the dynamic report parameters view. It loads the XAML, sizes the control, binds
 * the given view model and applies the thread culture.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Common.Module.ViewModel.Reports;

using EvraTo.Framework.Resource;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.Reports
{
    /// <summary>
    /// Interaction logic for DynamicReportParametersView.xaml
    /// </summary>
    public partial class DynamicReportParametersView : UserControl
    {
        public DynamicReportParametersView(DynamicReportParametersViewModel reportModelView)
        {
            InitializeComponent();
            // The control starts at 900 by 600 and keeps at least 300 by 300. Because these are
            // set after InitializeComponent, they override any size set in the XAML.
            MinWidth = 300;
            MinHeight = 300;
            Width = 900;
            Height = 600;           
            base.DataContext = reportModelView;
            Language = System.Windows.Markup.XmlLanguage.GetLanguage(
                System.Threading.Thread.CurrentThread.CurrentCulture.ToString());
        }      
    }
}
