/*
 * Code-behind for a WPF user control; its content is defined entirely in XAML and loaded by the
 * constructor.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Resource.Util;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ReportWorkDone
{
	/// <summary>
	/// Interaction logic for DocumentsAddView.xaml
	/// </summary>
	public partial class DocumentsAddView : UserControl
	{
		public DocumentsAddView()
		{
			InitializeComponent();
		}
	}
}
