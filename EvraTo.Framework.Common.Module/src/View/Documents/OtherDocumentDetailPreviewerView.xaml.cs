using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.Documents
{
	/// <summary>
	/// Interaction logic for OtherDocumentDetailPreviewerView.xaml
	/// </summary>
	public partial class OtherDocumentDetailPreviewerView : UserControl
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="OtherDocumentDetailPreviewerView"/> class.
		/// </summary>
		public OtherDocumentDetailPreviewerView()
		{
			// Builds a single button from the XAML; this view adds no preview logic of its own in
			// code.
			this.InitializeComponent();
		}
	}
}
