/*
 * Code-behind for a WPF user control with no code of its own; construction only loads the layout
 * declared in its XAML.
 */
using System.Windows.Controls;
using System.Windows;

using EvraTo.Framework.Resource.Util;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ReportWorkDone
{
	/// <summary>
	/// Interaction logic for ShipWorkOrderRWDMapSparesTabView.xaml
	/// </summary>
	public partial class ShipWorkOrderRWDMapSparesTabView : UserControl
	{
		public ShipWorkOrderRWDMapSparesTabView()
		{
			InitializeComponent();
		}
	}
}
