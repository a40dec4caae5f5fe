/*
 * WPF user control code-behind; constructing it only loads the layout declared in XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.Crew
{
    /// <summary>
    /// Interaction logic for RequirementRequestCandidateView.xaml
    /// </summary>
    public partial class RequirementRequestCandidateView : UserControl
    {
        #region - Initialisation -
        public RequirementRequestCandidateView()
        {
            // Loads the paired markup and wires its named elements; without it nothing renders.
            InitializeComponent();
        }

        #endregion
    }
}
