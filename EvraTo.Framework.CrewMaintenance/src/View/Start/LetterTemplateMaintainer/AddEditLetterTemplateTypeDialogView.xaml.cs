/*
 * Code-behind for a WPF user control; its only behavior is loading the control's XAML layout on
 * construction.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.LetterTemplateMaintainer
{
    /// <summary>
    /// Interaction logic for AddEditLetterTemplateTypeDialogView.xaml
    /// </summary>
    public partial class AddEditLetterTemplateTypeDialogView : UserControl
    {
        public AddEditLetterTemplateTypeDialogView()
        {
            // Builds the element tree from the markup, so named elements stay null before this
            // call.
            InitializeComponent();
        }
    }
}
