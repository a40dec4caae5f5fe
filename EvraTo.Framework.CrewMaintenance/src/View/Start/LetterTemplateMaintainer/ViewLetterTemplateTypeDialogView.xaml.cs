/*
 * WPF user control code-behind whose whole interface is declared in its paired XAML file.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.LetterTemplateMaintainer
{
    /// <summary>
    /// Interaction logic for ViewLetterTemplateTypeDialogView.xaml
    /// </summary>
    public partial class ViewLetterTemplateTypeDialogView : UserControl
    {
        public ViewLetterTemplateTypeDialogView()
        {
            // Instantiates the markup-defined child controls for this instance.
            InitializeComponent();
        }
    }
}
