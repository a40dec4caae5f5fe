/*
 * Code-behind for a WPF user control whose constructor only loads its markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.CrewPoolVesselConfiguration
{
	/// <summary>
	/// Interaction logic for CrewPoolVesselConfigurationStartItem.xaml
	/// </summary>
	public partial class CrewPoolVesselConfigurationStartItem : UserControl
	{
		public CrewPoolVesselConfigurationStartItem()
		{
			// This generated method builds the elements declared in the markup.
			InitializeComponent();
		}
	}
}
