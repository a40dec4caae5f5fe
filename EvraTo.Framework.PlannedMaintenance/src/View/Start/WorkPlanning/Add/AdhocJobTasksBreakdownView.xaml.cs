/*
 * WPF user control shell whose construction parses the associated XAML and adds nothing else,
 * leaving behavior to markup and bindings.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkPlanning.Add
{
    /// <summary>
    /// Interaction logic for AdhocJobTasksBreakdownView.xaml
    /// </summary>
    public partial class AdhocJobTasksBreakdownView : UserControl
    {
        #region Public Constructor
        public AdhocJobTasksBreakdownView()
        {
            // Must run in the constructor so named elements exist afterward.
            InitializeComponent();
        }
        #endregion Public Constructor
    }
}
