/*
 * Code-behind for a WPF user control that loads its paired XAML, where the content and behaviour
 * are declared.
 */
#region usings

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
	/// Interaction logic for CrewOffSignersView.xaml
	/// </summary>
	public partial class CrewOffSignersView : System.Windows.Controls.UserControl
	{
		#region contructor

		public CrewOffSignersView()
		{
			// Keep this call before any code added to the constructor, since the named elements
			// from the XAML are null until it runs.
			InitializeComponent();
		}

		#endregion
	}
}
