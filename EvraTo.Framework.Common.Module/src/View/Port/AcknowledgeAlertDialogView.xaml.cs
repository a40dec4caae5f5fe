/*
 * Prepares the alert dialog's rich text description for HTML content by registering an HTML format
 * provider with automatic provider loading off, then loading the XAML and disabling spell
 * checking.
 */
namespace EvraTo.Framework.Common.Module.View.Port
{
    using Telerik.Windows.Documents.FormatProviders;
    using Telerik.Windows.Documents.FormatProviders.Html;
    using Telerik.Windows.Documents.UI.Layers;

    public partial class AcknowledgeAlertDialogView
    {
        public AcknowledgeAlertDialogView()
        {
            DocumentFormatProvidersManager.AutomaticallyLoadFormatProviders = false;
            DocumentFormatProvidersManager.RegisterFormatProvider(new HtmlFormatProvider());
            InitializeComponent();
            // The guard skips the box setup when the loaded XAML provides no
            // RichTextBoxDescription element.
            if (RichTextBoxDescription != null)
            {
                RichTextBoxDescription.UILayersBuilder = new UILayersBuilder();
                RichTextBoxDescription.IsSpellCheckingEnabled = false;
            }
        }
    }
}
