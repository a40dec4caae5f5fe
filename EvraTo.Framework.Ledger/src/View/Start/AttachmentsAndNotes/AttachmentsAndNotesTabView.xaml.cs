namespace EvraTo.Framework.Ledger.View.Start.AttachmentsAndNotes
{
    /// <summary>
    /// Interaction logic for AttachmentsAndNotesTabView.xaml
    /// </summary>
    public partial class AttachmentsAndNotesTabView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AttachmentsAndNotesTabView"/> class.
        /// </summary>
        public AttachmentsAndNotesTabView()
        {
            // InitializeComponent loads the markup and sets the named fields, so none of the named
            // controls exist before this call returns.
            InitializeComponent();
        }
    }
    /// <summary>
    /// Interaction logic for DocumentsAddEditView.xaml
    /// </summary>
    public partial class DocumentsAddEditView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentsAddEditView"/> class.
        /// </summary>
        public DocumentsAddEditView()
        {
            // This class is declared in the same file as the tab view but loads its own markup,
            // which holds only the AddAttachmentControl.
            InitializeComponent();
        }
    }
}
