using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.Documents
{
	/// <summary>
	/// Interaction logic for ImageDocumentDetailPreviewerView.xaml
	/// </summary>
	public partial class ImageDocumentDetailPreviewerView : UserControl
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ImageDocumentDetailPreviewerView"/> class.
		/// </summary>
		public ImageDocumentDetailPreviewerView()
		{
			// The image editor control named ImageEditorUI is created here; the view has no
			// code-behind logic beyond building the XAML tree.
			this.InitializeComponent();
		}
	}
}
