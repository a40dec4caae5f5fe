/*
 * Code-behind for a WPF user control with no logic of its own; the paired markup defines
 * everything it shows.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkPlanning.Add
{
    /// <summary>
    /// Interaction logic for AdhocJobCheckListView.xaml
    /// </summary>
    public partial class AdhocJobCheckListView : UserControl
    {
        #region Public Constructor
        public AdhocJobCheckListView()
        {
            // Without this call the control renders empty.
            InitializeComponent();
        }
        #endregion Public Constructor
    }
}
