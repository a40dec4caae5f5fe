using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.DocumentManager
{
	/// <summary>
	/// Interaction logic for ViewDocumentAttachmentsDialogView.xaml
	/// </summary>
	public partial class ViewDocumentAttachmentsDialogView : UserControl
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ViewDocumentAttachmentsDialogView"/> class.
		/// </summary>
		public ViewDocumentAttachmentsDialogView()
		{
			// Builds the preview hosts and download and cancel buttons; all behaviour comes from
			// bindings.
			this.InitializeComponent();
		}
	}
}
