using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.CrewPoolVesselConfiguration
{
	/// <summary>
	/// Interaction logic for CrewPoolVesselConfigurationStartItems.xaml
	/// </summary>
	public partial class CrewPoolVesselConfigurationStartItems : UserControl
	{
		/// <summary>
		/// This is the constructor of the CrewPoolVesselConfigurationStartItems view
		/// </summary>
		public CrewPoolVesselConfigurationStartItems()
		{
			// Anything added to this constructor must run after InitializeComponent, or named
			// elements will still be null.
			InitializeComponent();
		}
	}
}
