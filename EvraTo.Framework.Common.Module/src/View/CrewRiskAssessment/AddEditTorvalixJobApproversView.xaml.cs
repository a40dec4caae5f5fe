/*
 * Approver add/edit view whose construction loads its XAML layout with the approvers group, roles
 * list, and save and cancel buttons.
 */
#region


#endregion
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.CrewRiskAssessment
{
    /// <summary>
    ///     Interaction logic for AddEditTorvalixJobApproversView.xaml
    /// </summary>
    public partial class AddEditTorvalixJobApproversView : UserControl
    {
        public AddEditTorvalixJobApproversView()
        {
            InitializeComponent();
        }
    }
}
