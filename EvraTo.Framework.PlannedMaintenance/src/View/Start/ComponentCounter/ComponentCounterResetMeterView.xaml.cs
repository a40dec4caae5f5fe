/*
 * A WPF user control with no logic of its own; the constructor just loads its XAML-defined layout.
 */
using System.Windows.Controls;
namespace EvraTo.Framework.PlannedMaintenance.View.Start.ComponentCounter
{
	/// <summary>
	/// Interaction logic for ComponentCounterResetMeterView.xaml
	/// </summary>
	public partial class ComponentCounterResetMeterView : UserControl
	{
		public ComponentCounterResetMeterView()
		{
			InitializeComponent();
		}
	}
}
