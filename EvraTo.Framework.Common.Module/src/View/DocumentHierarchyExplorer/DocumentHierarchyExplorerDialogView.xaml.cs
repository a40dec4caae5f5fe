using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.DocumentHierarchyExplorer
{
	/// <summary>
	/// Interaction logic for DocumentHierarchyExplorerDialogView.xaml
	/// </summary>
	public partial class DocumentHierarchyExplorerDialogView : UserControl
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DocumentHierarchyExplorerDialogView"/> class.
		/// </summary>
		public DocumentHierarchyExplorerDialogView()
		{
			// Builds the folder tree, search bar and file grid from the XAML, with no added
			// code-behind logic.
			this.InitializeComponent();
		}
	}
}
