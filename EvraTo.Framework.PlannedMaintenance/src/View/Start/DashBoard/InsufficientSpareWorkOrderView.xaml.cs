/*
 * Code-behind for a WPF user control whose constructor only loads the companion XAML markup and
 * adds no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.DashBoard
{
	/// <summary>
	/// Interaction logic for InsufficientSpareWorkOrderView.xaml
	/// </summary>
    public partial class InsufficientSpareWorkOrderView : UserControl
	{
		public InsufficientSpareWorkOrderView()
		{
			this.InitializeComponent();
		}
    }
}
