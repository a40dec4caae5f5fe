/*
 * WPF user control whose visible content is defined entirely in its XAML markup.
 */
using System.Windows.Controls;
using System.Windows.Markup;

namespace EvraTo.Framework.Vessel.View.Start.Dimensions_Capacities
{
	public partial class BunkerFuelOilTypesDialogView : UserControl, IComponentConnector
	{
		public BunkerFuelOilTypesDialogView()
		{
			// Loads that markup; without this call the control stays empty.
			this.InitializeComponent();
		}
	}
}
