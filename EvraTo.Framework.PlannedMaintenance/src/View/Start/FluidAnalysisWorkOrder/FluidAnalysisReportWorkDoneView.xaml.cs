/*
 * Code-behind for a WPF user control whose constructor only loads its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.FluidAnalysisWorkOrder
{

	/// <summary>
    /// Interaction logic for FluidAnalysisReportWorkDoneView.xaml
    /// </summary>
    public partial class FluidAnalysisReportWorkDoneView : UserControl
	{
		public FluidAnalysisReportWorkDoneView()
		{
			// Builds the control's content from the companion markup; named elements are null
			// until this runs.
			this.InitializeComponent();
		}
     }
}
