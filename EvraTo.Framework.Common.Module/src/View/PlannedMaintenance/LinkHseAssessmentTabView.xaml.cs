/*
 * Code-behind for a WPF tab control with no logic of its own beyond loading XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.PlannedMaintenance
{
    /// <summary>
    /// Interaction logic for LinkHseAssessmentTabView.xaml
    /// </summary>
    public partial class LinkHseAssessmentTabView : UserControl
    {
        public LinkHseAssessmentTabView()
        {
            // Creates the XAML-declared elements and their named fields for this instance.
            InitializeComponent();
        }
    }
}
