/*
 * Code-behind for a WPF user control whose visual content is declared in its paired XAML.
 */
#region usings

using System.Windows;
using System.Windows.Controls;

#endregion

namespace EvraTo.Framework.Dashboard.MobilisationOverview.View.Start.MobilisationOverview {
	/// <summary>
	/// Interaction logic for CrewPoolVesselDetailsDialogView.xaml
	/// </summary>
	public partial class CrewPoolVesselDetailsDialogView : System.Windows.Controls.UserControl
	{
		#region contructor

		public CrewPoolVesselDetailsDialogView()
		{
			// Loads the XAML markup into this instance.
			InitializeComponent();
		}

		#endregion
	}
}
