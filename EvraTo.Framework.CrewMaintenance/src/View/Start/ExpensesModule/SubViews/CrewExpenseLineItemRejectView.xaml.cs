/*
 * Code-behind for a WPF user control with no logic of its own: its content and any behaviour come
 * from the XAML markup.
 */
#region

using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Resource.Controls;

#endregion

namespace EvraTo.Framework.CrewMaintenance.View.Start.ExpensesModule.SubViews
{
	/// <summary>
	/// Interaction logic for CrewExpenseLineItemRejectView.xaml
	/// </summary>
	public partial class CrewExpenseLineItemRejectView : UserControl
	{
		public CrewExpenseLineItemRejectView()
		{
			// Must run first in the constructor, because it creates and wires up every element the
			// XAML declares.
			InitializeComponent();
		}
	}
}
