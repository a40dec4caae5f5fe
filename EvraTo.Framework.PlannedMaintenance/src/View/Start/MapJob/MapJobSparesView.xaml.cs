/*
 * Code-behind for the MapJob spares user control; its constructor just loads the XAML content
 * through InitializeComponent and adds no other behaviour.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Resource.Helpers.View;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.MapJob
{
    /// <summary>
    /// Interaction logic for MapJobSparesView.xaml
    /// </summary>
    public partial class MapJobSparesView : UserControl
    {
        public MapJobSparesView()
        {
            InitializeComponent();
        }
    }
}
