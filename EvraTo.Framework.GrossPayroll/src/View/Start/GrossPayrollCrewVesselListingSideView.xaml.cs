using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start
{
	/// <summary>
	/// Interaction logic for GrossPayrollCrewVesselListingSideView.xaml
	/// </summary>
	public partial class GrossPayrollCrewVesselListingSideView : UserControl
	{
		/// <summary>
		/// Initializes a new instance of <see cref="GrossPayrollCrewVesselListingSideView"/>.
		/// </summary>
		public GrossPayrollCrewVesselListingSideView()
		{
			// Builds the tree from XAML, so LookupControlVessel and TreeViewVesselFilters are null
			// until this call runs; keep it first in the constructor.
			this.InitializeComponent();
		}
	}
}
