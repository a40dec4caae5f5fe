/*
 * Code-behind whose single constructor turns the control's XAML markup into live elements.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.LetterTemplateMaintainer
{
    /// <summary>
    /// Interaction logic for AddLetterTemplateDialogView.xaml
    /// </summary>
    public partial class AddLetterTemplateDialogView
    {
        public AddLetterTemplateDialogView()
        {
            // Must run first in the constructor; code reading named elements before it would see
            // null.
            InitializeComponent();
        }
    }
}
