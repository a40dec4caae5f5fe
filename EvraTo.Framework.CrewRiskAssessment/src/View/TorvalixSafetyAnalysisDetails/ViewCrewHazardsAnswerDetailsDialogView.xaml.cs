/*
 * Code-behind for a dialog's user control that holds no logic of its own, with its content built
 * from the paired XAML when it is constructed.
 */
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.CrewRiskAssessment.View.TorvalixSafetyAnalysisDetails
{
    /// <summary>
    /// <d cref="ViewCrewHazardsAnswerDetailsDialogView"/>
    /// </summary>
    public partial class ViewCrewHazardsAnswerDetailsDialogView : UserControl
    {
        public ViewCrewHazardsAnswerDetailsDialogView()
        {
            // Creates and connects the markup-declared elements, so it must run before anything
            // touches them.
            InitializeComponent();
        }
    }
}
