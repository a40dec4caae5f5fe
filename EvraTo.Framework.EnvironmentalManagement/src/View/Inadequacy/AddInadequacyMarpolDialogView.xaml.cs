/*
 * WPF code-behind with no logic of its own; the control's content comes entirely from its XAML
 * markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.Inadequacy
{
    /// <summary>
    /// Interaction logic for AddInadequacyMarpolDialogView.xaml
    /// </summary>
    public partial class AddInadequacyMarpolDialogView : UserControl
    {
        public AddInadequacyMarpolDialogView()
        {
            // Loads the markup, so named elements stay null until this call returns.
            InitializeComponent();
        }
    }
}
