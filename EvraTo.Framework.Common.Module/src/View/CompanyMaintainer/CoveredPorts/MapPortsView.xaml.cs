/*
 * User control whose code only loads its paired XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.CompanyMaintainer.CoveredPorts
{
    /// <summary>
    /// Interaction logic for MapPortsView.xaml
    /// </summary>
    public partial class MapPortsView : UserControl
    {
        public MapPortsView()
        {
            // Each new instance builds its own visual tree from the markup.
            this.InitializeComponent();
        }
    }
}
