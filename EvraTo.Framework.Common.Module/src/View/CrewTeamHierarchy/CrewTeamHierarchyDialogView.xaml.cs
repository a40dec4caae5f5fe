/*
 * Crew team hierarchy dialog: construction loads the XAML with a member tree view plus select and
 * cancel buttons.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.CrewTeamHierarchy
{
    /// <summary>
    /// Interaction logic for CrewTeamHierarchyDialogView.xaml
    /// </summary>
    public partial class CrewTeamHierarchyDialogView : UserControl
    {
        public CrewTeamHierarchyDialogView()
        {
            InitializeComponent();
        }
    }
}
