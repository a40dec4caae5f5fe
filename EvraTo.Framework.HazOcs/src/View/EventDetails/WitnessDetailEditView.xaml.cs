/*
 * Code-behind for a WPF user control.
 */
namespace EvraTo.Framework.HazOcs.View.EventDetails
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for WitnessDetailEditView.xaml
    /// </summary>
    public partial class WitnessDetailEditView : UserControl
    {
        public WitnessDetailEditView()
        {
            // Loads the markup; fields for named elements stay null until this runs.
            this.InitializeComponent();
        }
    }
}
