using System.Windows.Controls;

namespace EvraTo.Framework.Inspection.View.Analysis
{
	/// <summary>
	/// Interaction logic for SIREInspAnalysisView.xaml
	/// </summary>
	public partial class SIREInspAnalysisView : UserControl
	{
		public SIREInspAnalysisView()
		{
			// Named XAML elements such as DshBoardSIRESummary stay null until InitializeComponent
			// runs, so touch them only afterwards.
			InitializeComponent();
		}
	}
}
