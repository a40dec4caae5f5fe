/*
 * A WPF user control whose code-behind only loads the XAML markup that declares its content.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GeneralMaintenance.View.ReportMaintainerViews
{
    /// <summary>
    /// Interaction logic for ReportMaintainerStartView.xaml
    /// </summary>
    public partial class ReportMaintainerStartView : UserControl
    {
        public ReportMaintainerStartView()
        {
            // InitializeComponent creates the elements defined in XAML and assigns any named
            // fields that refer to them.
            InitializeComponent();
        }
    }
}
