/*
 * Code-behind for a WPF user control whose whole content is declared in XAML.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.Summary
{
	/// <summary>
	/// Interaction logic for BallastingCleaningSummaryView.xaml
	/// </summary>
	public partial class BallastingCleaningSummaryView : UserControl
	{
		public BallastingCleaningSummaryView()
		{
			// Builds the element tree declared in the markup before the control is shown.
			this.InitializeComponent();
		}
        
	}
}
