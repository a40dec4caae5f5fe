/*
 * Code-behind for a WPF user control whose layout comes from its paired XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Inspection.View.Start.SubViews
{
    /// <summary>
    /// Interaction logic for InspectionDetailView.xaml
    /// </summary>
    public partial class InspectionDetailView : UserControl
    {
        public InspectionDetailView()
        {
            // The generated InitializeComponent parses the markup and wires up its named elements.
            this.InitializeComponent();
        }
    }
}
