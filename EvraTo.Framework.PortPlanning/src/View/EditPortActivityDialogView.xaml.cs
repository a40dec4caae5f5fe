/*
 * WPF dialog code-behind, registered together with EditPortActivityDialogViewModel as its view
 * model.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PortPlanning.View
{
    /// <summary>
    /// Interaction logic for EditPortActivityDialogView.xaml
    /// </summary>
    public partial class EditPortActivityDialogView : UserControl
    {
        public EditPortActivityDialogView()
        {
            // Builds the controls declared in the matching XAML file.
            InitializeComponent();
        }
    }
}
