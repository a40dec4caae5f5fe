/*
 * Another WPF user control whose layout and content come only from its XAML.
 */
namespace EvraTo.Framework.Inspection.View.Start.InspectionFindings
{
    using System.Windows.Controls;

    public partial class AddEditFindingsLogsTabView : UserControl
    {
        public AddEditFindingsLogsTabView()
        {
            // Runs in the constructor so named XAML elements exist before any use.
            this.InitializeComponent();
        }
    }
}
