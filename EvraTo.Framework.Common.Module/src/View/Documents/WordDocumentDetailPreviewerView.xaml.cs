using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Common.Module.ViewModel.Documents;

namespace EvraTo.Framework.Common.Module.View.Documents
{
	/// <summary>
	/// Interaction logic for WordDocumentDetailPreviewerView.xaml
	/// </summary>
	public partial class WordDocumentDetailPreviewerView : UserControl
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="WordDocumentDetailPreviewerView"/> class.
		/// </summary>
		public WordDocumentDetailPreviewerView()
		{
			// Hooks the rich text box Loaded event, which triggers loading of the Word preview.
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
				// Any other DataContext type is ignored, so only the Word previewer view model
				// gets a load call.
				if (this.DataContext is WordDocumentDetailPreviewerViewModel)
				{
					((WordDocumentDetailPreviewerViewModel)this.DataContext).LoadLocalDocumentPreview();
				}
			}
		}

		#endregion [End Private Events]
	}
}
