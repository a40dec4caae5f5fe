/*
 * Code-behind for a WPF user control whose layout and elements come from its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Inspection.View.Start.VChat
{
    /// <summary>
    /// Interaction logic for InspectionVesselVChatTabView.xaml
    /// </summary>
    public partial class InspectionVesselVChatTabView : UserControl
    {
        public InspectionVesselVChatTabView()
        {
            // Constructing the control builds the XAML-declared element tree, which would
            // otherwise stay empty.
            this.InitializeComponent();
        }
    }
}
