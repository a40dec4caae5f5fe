/*
 * Code-behind of a WPF user control that holds no logic besides loading its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.Crew
{
    /// <summary>
    /// Interaction logic for RequirementRequestCandidateTabView.xaml
    /// </summary>
    public partial class RequirementRequestCandidateTabView : UserControl
    {
        #region - Initialisation -
        public RequirementRequestCandidateTabView()
        {
            // Builds the XAML-declared elements; they cannot be reached from code before this
            // call.
            InitializeComponent();
        }

        #endregion
    }
}
