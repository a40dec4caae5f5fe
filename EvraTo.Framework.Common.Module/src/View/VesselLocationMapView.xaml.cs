/*
 * Code-behind with no logic beyond loading the markup, so any map content or bindings sit in XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for VesselLocationMapView.xaml
    /// </summary>
    public partial class VesselLocationMapView : UserControl
    {
        public VesselLocationMapView()
        {
            InitializeComponent();
        }
    }
}
