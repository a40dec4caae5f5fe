/*
 * Sets up a Telerik rich text box view that works with HTML as its only registered format and has
 * spell checking turned off.
 */
using System.Windows.Controls;
using Telerik.Windows.Documents.FormatProviders;
using Telerik.Windows.Documents.FormatProviders.Html;
using Telerik.Windows.Documents.UI.Layers;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditComponent.SubTabView
{
    /// <summary>
    /// Interaction logic for OfficeJobDescriptionView.xaml
    /// </summary>
    public partial class OfficeJobDescriptionView
    {
        public OfficeJobDescriptionView()
        {
            // This is a static, process-wide setting, so it affects every Telerik rich text box,
            // not just this one.
            DocumentFormatProvidersManager.AutomaticallyLoadFormatProviders = false;
            DocumentFormatProvidersManager.RegisterFormatProvider(new HtmlFormatProvider());

            // Runs after the provider setup so the setup is already in place when the XAML creates
            // the box.
            InitializeComponent();

            // Skips the extra setup if the XAML produced no element under this name.
            if (RichTextBoxOfficeJobDescription != null)
            {
                RichTextBoxOfficeJobDescription.UILayersBuilder = new UILayersBuilder();
                RichTextBoxOfficeJobDescription.IsSpellCheckingEnabled = false;
            }
        }
    }
}
