/*
 * A WPF user control whose code-behind only loads the layout declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.ComplianceTemplateMaintainer.Mapping
{
    public partial class ComplianceTemplateMaintainerMappingView : UserControl
    {
        public ComplianceTemplateMaintainerMappingView()
        {
            // Any later constructor code that reads named elements must come after this call.
            InitializeComponent();
        }
    }
}
