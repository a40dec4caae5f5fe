/*
 * Code-behind for a user control that only loads its XAML markup and adds no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Resx;

namespace EvraTo.Framework.JobSafetyAnalysis.View.Start.JobSafetyAnalysis.JobSafetyAnalysisDetails
{
    /// <summary>
    /// Interaction logic for JSASummaryTabView.xaml
    /// </summary>
    public partial class JSASummaryTabView : UserControl
    {
        public JSASummaryTabView()
        {
            // Builds the elements declared in the XAML.
            InitializeComponent();
        }
    }
}
