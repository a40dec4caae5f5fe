using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.Documents
{
    /// <summary>
    /// Interaction logic for DocumentUploadView.xaml
    /// </summary>
    public partial class DocumentUploadView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentUploadView"/> class.
        /// </summary>
        public DocumentUploadView()
        {
            // Builds the item list from the XAML; upload behaviour lives outside this code-behind.
            this.InitializeComponent();
        }
    }
}
