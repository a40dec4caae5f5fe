/*
 * WPF dialog code-behind; its view model is paired with it when the module registers its views.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PortPlanning.View
{
    /// <summary>
    /// Interaction logic for AddEditPortActivityDialogView.xaml
    /// </summary>
    public partial class AddEditPortActivityDialogView : UserControl
    {
        public AddEditPortActivityDialogView()
        {
            // Builds the controls from the XAML file; named elements are null until this runs.
            InitializeComponent();
        }
    }
}
