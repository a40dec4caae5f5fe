/*
 * Code-behind for a user control whose constructor only loads its XAML layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkOrder.CBMJobs;

public partial class ParameterAnalysisHistoryView : UserControl
{
	public ParameterAnalysisHistoryView()
	{
		InitializeComponent();
	}
}
