/*
 * Code-behind for a WPF user control built from its paired XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Inspection.View.Start.SupportingDocuments
{
	/// <summary>
	/// Interaction logic for SupportingDocumentsAddEditView.xaml
	/// </summary>
	public partial class SupportingDocumentsAddEditView : UserControl
	{
		public SupportingDocumentsAddEditView()
		{
			// Loads the XAML layout at construction, before the control is displayed or bound.
			this.InitializeComponent();
		}
	}
}
