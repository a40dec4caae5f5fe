namespace EvraTo.Framework.Common.Module.View.Documents
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for DocumentPreviewView.xaml
    /// </summary>
    public partial class DocumentPreviewView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentPreviewView"/> class.
        /// </summary>
        public DocumentPreviewView()
        {
            // Loads the XAML that hosts the attachment control. AddAttachmentControl is null until
            // this runs.
            InitializeComponent();
        }
    }
}
