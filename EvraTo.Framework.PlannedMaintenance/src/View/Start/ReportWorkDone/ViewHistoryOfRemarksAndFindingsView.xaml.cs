/*
 * Code-behind for a WPF user control whose layout is declared entirely in XAML; the class keeps no
 * fields and handles no events, so behaviour changes belong in the markup or in the data it binds
 * to.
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
using Telerik.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ReportWorkDone
{
	/// <summary>
	/// Interaction logic for ViewHistoryOfRemarksAndFindingsView.xaml
	/// </summary>
	public partial class ViewHistoryOfRemarksAndFindingsView : UserControl
	{
		public ViewHistoryOfRemarksAndFindingsView()
		{
			// Must stay the first step in the constructor, since it creates the named elements any
			// later code would use.
			InitializeComponent();
		}
	}
}
