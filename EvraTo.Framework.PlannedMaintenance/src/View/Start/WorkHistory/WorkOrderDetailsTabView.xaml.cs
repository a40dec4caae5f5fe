/*
 * WPF user control code-behind; all its content and layout come from its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkHistory
{
    /// <summary>
    /// Interaction logic for WorkOrderDetailsTabView.xaml
    /// </summary>
    public partial class WorkOrderDetailsTabView : UserControl
    {
        #region Constructor
        public WorkOrderDetailsTabView()
        {
            // Creates the elements declared in the XAML and connects any event handlers named
            // there.
            InitializeComponent();
        }
        #endregion
    }
}
