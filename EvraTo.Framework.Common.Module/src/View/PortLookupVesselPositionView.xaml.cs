/*
 * Code-behind for a WPF user control whose content is defined in its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for PortLookupVesselPositionView.xaml
    /// </summary>
    public partial class PortLookupVesselPositionView : UserControl
    {
        public PortLookupVesselPositionView()
        {
            // Builds the markup-defined content.
            InitializeComponent();
        }
    }
}
