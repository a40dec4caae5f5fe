/*
 * Code-behind for a report tab that stops automatic format-provider loading and registers only an
 * HTML provider, then builds its XAML and gives the description rich text box a new UI layers
 * builder with spell checking off.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Documents.FormatProviders;
using Telerik.Windows.Documents.FormatProviders.Html;
using Telerik.Windows.Documents.UI.Layers;

namespace EvraTo.Framework.Inspection.View.Start.Reports.SubTabs
{
    /// <summary>
    /// Reports Tab View Interaction logic.
    /// </summary>
    public partial class ExecutiveSummaryTabView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the ExecutiveSummaryTabView class.
        /// </summary>
        public ExecutiveSummaryTabView()
        {
            // Runs before InitializeComponent, so the provider setup is done before the XAML
            // controls are created.
            DocumentFormatProvidersManager.AutomaticallyLoadFormatProviders = false;
            DocumentFormatProvidersManager.RegisterFormatProvider(new HtmlFormatProvider());
            this.InitializeComponent();

            if (this.RichTextBoxDescription != null)
            {
                this.RichTextBoxDescription.UILayersBuilder = new UILayersBuilder();
                this.RichTextBoxDescription.IsSpellCheckingEnabled = false;
            }
        }
    }
}
