/*
 * Code-behind for a WPF user control whose layout and bindings are all declared in its XAML
 * markup.
 */
using Unity;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportWorkDone;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Util;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ReportWorkDone
{
	/// <summary>
	/// Interaction logic for AddPartView.xaml
	/// </summary>
	public partial class AddPartView : UserControl
	{
		public AddPartView()
		{
			// Builds the element tree from the XAML; fields for named elements stay null until
			// this call returns.
			InitializeComponent();
		}
	}
}
