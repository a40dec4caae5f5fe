/*
 * WPF user control code-behind; the constructor loads the XAML-defined visual tree and adds no
 * other logic.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkPlanning.MapAuthorities
{
    /// <summary>
    /// Interaction logic for MapCrewDialogView.xaml
    /// </summary>
    public partial class MapCrewDialogView : UserControl
	{
		public MapCrewDialogView()
		{
            this.InitializeComponent();
        }
    }
}
