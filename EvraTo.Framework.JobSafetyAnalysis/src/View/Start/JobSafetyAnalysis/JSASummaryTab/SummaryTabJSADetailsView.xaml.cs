/*
 * A WPF user control whose code-behind only builds its content from XAML and adds no behaviour of
 * its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.JobSafetyAnalysis.View.Start.JobSafetyAnalysis.JSASummaryTab
{
    /// <summary>
    /// Interaction logic for SummaryTabJSADetailsView.xaml
    /// </summary>
    public partial class SummaryTabJSADetailsView : UserControl
    {
        public SummaryTabJSADetailsView()
        {
            // This loads the control's XAML markup, so fields for named elements are set only
            // after this call returns.
            InitializeComponent();
        }
    }
}
