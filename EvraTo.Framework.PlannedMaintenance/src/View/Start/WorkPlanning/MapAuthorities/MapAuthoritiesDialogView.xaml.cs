/*
 * Code-behind for a WPF user control with no logic beyond loading the layout declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkPlanning.MapAuthorities
{
    /// <summary>
    /// Interaction logic for MapAuthoritiesDialogView.xaml
    /// </summary>
    public partial class MapAuthoritiesDialogView : UserControl
	{
		public MapAuthoritiesDialogView()
		{
            this.InitializeComponent();
        }
    }
}
