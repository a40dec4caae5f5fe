/*
 * Code-behind for a WPF user control; constructing it parses and applies the layout declared in
 * XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkPlanning.MapAuthorities
{
    /// <summary>
    /// Interaction logic for MappedCrewListDialogView.xaml
    /// </summary>
    public partial class MappedCrewListDialogView : UserControl
	{
		public MappedCrewListDialogView()
		{
            this.InitializeComponent();
        }
    }
}
