/*
 * Code-behind for a WPF user control whose constructor only builds its XAML-defined content.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.PlannedMaintenance
{
    /// <summary>
    /// Interaction logic for LinkHseAssessmentView.xaml
    /// </summary>
    public partial class LinkHseAssessmentView : UserControl
    {
        public LinkHseAssessmentView()
        {
            // Without this call, no XAML-declared element exists on the control.
            InitializeComponent();
        }       
    }
}
