/*
 * Code-behind with no logic beyond loading its XAML, so this WPF user control's content and
 * behavior are declared in markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkPlanning.Add
{
    /// <summary>
    /// Interaction logic for AdhocJobsForCopyDialogView.xaml
    /// </summary>
    public partial class AdhocJobsForCopyDialogView : UserControl
    {
        #region Public Constructor
        public AdhocJobsForCopyDialogView()
        {
            // Removing this call leaves the control blank.
            InitializeComponent();
        }
        #endregion Public Constructor
    }
}
