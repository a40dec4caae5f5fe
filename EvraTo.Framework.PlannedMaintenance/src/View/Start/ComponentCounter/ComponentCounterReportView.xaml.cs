/*
 * A WPF user control whose constructor only builds the visual content declared in its paired XAML
 * markup.
 */
using System.Windows.Controls;
namespace EvraTo.Framework.PlannedMaintenance.View.Start.ComponentCounter
{
	/// <summary>
	/// Interaction logic for ComponentCounterReportView.xaml
	/// </summary>
	public partial class ComponentCounterReportView : UserControl
	{
		public ComponentCounterReportView()
		{
			InitializeComponent();
		}
	}
}
