/*
 * Code-behind for a WPF user control whose content is defined entirely in its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace EvraTo.Framework.Inspection.View.Start.AddInspections 
{
    public partial class AddInspectionSummaryTabView : UserControl
    {
        public AddInspectionSummaryTabView()
        {
            // Builds the XAML content; named elements stay null until this call completes.
            InitializeComponent();
        }
    }
}
