/*
 * A WPF user control whose constructor does nothing but load its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.ComplianceTemplateMaintainer
{
    public partial class OldComplianceTemplateMaintainerStartView : UserControl
    {
        public OldComplianceTemplateMaintainerStartView()
        {
            // Creates the markup's elements; named fields stay null until this call runs.
            InitializeComponent();
        }

    }
}
