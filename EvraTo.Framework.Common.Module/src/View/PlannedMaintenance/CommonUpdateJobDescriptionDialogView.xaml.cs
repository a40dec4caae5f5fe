/*
 * User control defined entirely in XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.PlannedMaintenance
{
    /// <summary>
    /// Interaction logic for CommonUpdateJobDescriptionDialogView.xaml
    /// </summary>
    public partial class CommonUpdateJobDescriptionDialogView : UserControl
    {
        public CommonUpdateJobDescriptionDialogView()
        {
            // Generated loader that creates the declared elements and wires named ones to fields.
            InitializeComponent();
        }
    }
}
