/*
 * Code-behind for a WPF user control whose layout and bindings come from its paired XAML markup.
 */
#region

using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Charting;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Resource.Common;
using EvraTo.Framework.Resource.ViewResource;

#endregion
 namespace EvraTo.Framework.Dashboard.MobilisationOverview.View.Start.MobilisationOverview {
	/// <summary>
	/// Interaction logic for CrewAwaitingAcceptanceView.xaml
	/// </summary>
	public partial class CrewAwaitingAcceptanceView : System.Windows.Controls.UserControl
	{
		#region Contructor

		public CrewAwaitingAcceptanceView()
		{
			// Builds the visual tree from the XAML; without this call the control shows nothing
			// and its named elements remain null.
			InitializeComponent();
		}

		#endregion
	}
}
