using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.CrewPoolVesselConfiguration
{
	/// <summary>
	/// Interaction logic for CrewPoolVesselConfigurationStartView.xaml
	/// </summary>
	public partial class CrewPoolVesselConfigurationStartView : UserControl
	{
		/// <summary>
		/// Constructor of CrewPoolVesselConfigurationStartView
		/// </summary>
		public CrewPoolVesselConfigurationStartView()
		{
			// The class name and namespace must match the x:Class in the markup, or
			// InitializeComponent will not be generated.
			InitializeComponent();
		}
	}
}
