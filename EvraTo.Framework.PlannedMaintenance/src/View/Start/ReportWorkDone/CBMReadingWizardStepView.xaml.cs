/*
 * Code-behind for a WPF user control that only loads its XAML-declared content when constructed.
 */
using System.Windows;
using System.Windows.Controls;


namespace EvraTo.Framework.PlannedMaintenance.View.Start.ReportWorkDone
{
	/// <summary>
	/// Interaction logic for CBMReadingWizardStepView.xaml
	/// </summary>
	public partial class CBMReadingWizardStepView : UserControl
	{
		public CBMReadingWizardStepView()
		{
			InitializeComponent();
		}
	}
}
