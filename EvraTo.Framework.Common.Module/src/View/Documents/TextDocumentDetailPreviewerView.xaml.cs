using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Common.Module.ViewModel.Documents;

namespace EvraTo.Framework.Common.Module.View.Documents
{
	/// <summary>
	/// Interaction logic for TextDocumentDetailPreviewerView.xaml
	/// </summary>
	public partial class TextDocumentDetailPreviewerView : UserControl
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="TextDocumentDetailPreviewerView"/> class.
		/// </summary>
		public TextDocumentDetailPreviewerView()
		{
			// Hooks the rich text box Loaded event, which triggers loading of the preview.
			this.InitializeComponent();
		}

		#region [Private Events]

		/// <summary>
		/// Loading waits until the rich text box is in the visual tree, so the view model loads
		/// into a ready control.
		/// </summary>
		private void RichTextBoxDescription_Loaded(object sender, RoutedEventArgs e)
		{
			if (this.DataContext != null)
			{
				// Any other DataContext type is ignored, so this view only loads previews for its
				// own view model.
				if (this.DataContext is TextDocumentDetailPreviewerViewModel)
				{
					((TextDocumentDetailPreviewerViewModel)this.DataContext).LoadLocalDocumentPreview();
				}
			}
		}

		#endregion [End Private Events]
	}
}
