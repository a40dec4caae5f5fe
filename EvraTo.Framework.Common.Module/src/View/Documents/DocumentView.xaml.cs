using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.Documents
{
    /// <summary>
    /// Interaction logic for DocumentView.xaml
    /// </summary>
    public partial class DocumentView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentView"/> class.
        /// </summary>
        public DocumentView()
        {
            // Builds the title label, text box and save button from the XAML.
            this.InitializeComponent();
        }
    }
}
