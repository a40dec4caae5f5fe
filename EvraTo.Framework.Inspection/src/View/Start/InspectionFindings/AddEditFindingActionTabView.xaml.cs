/*
 * WPF user control whose code-behind does nothing beyond loading its XAML.
 */
namespace EvraTo.Framework.Inspection.View.Start.InspectionFindings
{
    using System.Windows.Controls;

    public partial class AddEditFindingActionTabView : UserControl
    {
        public AddEditFindingActionTabView()
        {
            // Builds the visual tree declared in the paired markup.
            this.InitializeComponent();
        }
    }
}
