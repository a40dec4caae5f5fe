/*
 * Code-behind for a WPF user control whose content is defined entirely in its XAML markup.
 */
#region

using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Resource.Controls;

#endregion

namespace EvraTo.Framework.CrewMaintenance.View.Start.ExpensesModule
{
	public partial class CrewExpensesStartView : UserControl
	{
		public CrewExpensesStartView()
		{
			// Builds the element tree from the XAML; named elements stay null until this runs.
			InitializeComponent();
		}
	}
}
