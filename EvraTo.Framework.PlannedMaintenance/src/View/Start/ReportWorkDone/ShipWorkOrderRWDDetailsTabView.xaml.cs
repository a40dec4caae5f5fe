/*
 * Code-behind for a WPF user control whose content is declared in XAML; the class adds no
 * handlers, fields or state of its own.
 */
using System.Windows.Controls;
using System.Windows;

using EvraTo.Framework.Resource.Util;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportWorkDone;
using Telerik.Windows.Documents.Model;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Resource.Controls;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Controls.Spreadsheet;
using Telerik.Windows.Documents.Spreadsheet.Commands;
using Telerik.Windows.Documents.Spreadsheet.Expressions.Functions;
using Telerik.Windows.Controls.Spreadsheet.Model;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ReportWorkDone
{
    /// <summary>
    /// Interaction logic for ShipWorkOrderRWDDetailsTabView.xaml
    /// </summary>
    public partial class ShipWorkOrderRWDDetailsTabView : UserControl
	{
		/// <summary>
		/// Bindings declared in the XAML are created here and resolve against whatever DataContext
		/// the control inherits or is given later.
		/// </summary>
		public ShipWorkOrderRWDDetailsTabView()
		{
			InitializeComponent();
		}
	}
}
