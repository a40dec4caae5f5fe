/*
 * Code-behind for a WPF user control that adds no behaviour of its own; all its content comes from
 * its XAML markup.
 */
using System.Windows.Controls;
using Telerik.Windows.Controls;
using System.Windows;

namespace EvraTo.Framework.EnvironmentalManagement.View.Summary
{
	/// <summary>
	/// Interaction logic for AdditionalOperationalProceduresAndGeneralRemarksSummaryView.xaml
	/// </summary>
	public partial class AdditionalOperationalProceduresAndGeneralRemarksSummaryView : UserControl
	{
		

		public AdditionalOperationalProceduresAndGeneralRemarksSummaryView()
		{
			// Loads the elements declared in the markup; without this call the control stays
			// empty.
			this.InitializeComponent();
		}
        
	}
}
