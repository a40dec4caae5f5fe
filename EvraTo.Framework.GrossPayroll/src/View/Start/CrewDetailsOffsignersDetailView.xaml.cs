using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start
{
	/// <summary>
	/// Interaction logic for CrewDetailsOffsignersDetailView.xaml
	/// </summary>
	public partial class CrewDetailsOffsignersDetailView : UserControl
	{
		/// <summary>
		/// Initializes a new instance of <see cref="CrewDetailsOffsignersDetailView"/>.
		/// </summary>
		public CrewDetailsOffsignersDetailView()
		{
			// Loads the XAML markup and assigns the named fields such as GridViewCrewDetails; they
			// stay null until this call returns.
			this.InitializeComponent();
		}
	}
}
