using System.Windows.Controls;

namespace EvraTo.Framework.Inspection.View.Analysis
{
	/// <summary>
	/// Interaction logic for SIREInspAnalysisSumView.xaml
	/// </summary>
	public partial class SIREInspAnalysisSumView : UserControl
	{
		public SIREInspAnalysisSumView()
		{
			// Named XAML elements such as DshBoardSIRE stay null until InitializeComponent runs,
			// so touch them only afterwards.
			InitializeComponent();
		}
	}
}
