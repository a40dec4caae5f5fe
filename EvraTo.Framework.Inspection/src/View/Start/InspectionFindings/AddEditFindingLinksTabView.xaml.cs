/*
 * Code-behind for a WPF UserControl on the finding links tab; its shown part only builds the
 * control from XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Inspection.View.Start.InspectionFindings
{
    /// <summary>
    /// Interaction logic for AddEditFindingLinksTabView.xaml
    /// </summary>
    public partial class AddEditFindingLinksTabView : UserControl
    {
        public AddEditFindingLinksTabView()
        {
            // Builds the visual tree and named elements declared in the XAML markup.
            InitializeComponent();
        }
    }
}
