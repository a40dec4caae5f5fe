/*
 * Bare WPF code-behind where creating the control just instantiates the elements declared in its
 * XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkPlanning.Add
{
    /// <summary>
    /// Interaction logic for AdhocJobToolboxTalkView.xaml
    /// </summary>
    public partial class AdhocJobToolboxTalkView : UserControl
    {
        #region Public Constructor
        public AdhocJobToolboxTalkView()
        {
            // Generated method that loads the markup; no content appears without it.
            InitializeComponent();
        }
        #endregion Public Constructor
    }
}
