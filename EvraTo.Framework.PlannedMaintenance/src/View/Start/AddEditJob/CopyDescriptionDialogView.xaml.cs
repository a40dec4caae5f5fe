/*
 * Code-behind for a WPF user control that hosts a Telerik rich text box. The constructor sets up
 * HTML format support before loading the XAML, then sets the box's UI layers and turns off spell
 * checking.
 */
using Telerik.Windows.Documents.FormatProviders;
using Telerik.Windows.Documents.FormatProviders.Html;
using Telerik.Windows.Documents.UI.Layers;
using System.Windows.Controls;
namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditJob
{
    /// <summary>
    /// Interaction logic for CopyDescriptionDialogView.xaml
    /// </summary>
    public partial class CopyDescriptionDialogView : UserControl
    {
        #region Constructor

        public CopyDescriptionDialogView()
        {
            // These settings are static and apply process-wide, and they run before
            // InitializeComponent creates the box.
            DocumentFormatProvidersManager.AutomaticallyLoadFormatProviders = false;
            DocumentFormatProvidersManager.RegisterFormatProvider(new HtmlFormatProvider());
            this.InitializeComponent();
            if (RichTextBoxDescription != null)
            {
                // Runs only once InitializeComponent has created the named box.
                RichTextBoxDescription.UILayersBuilder = new UILayersBuilder();
                RichTextBoxDescription.IsSpellCheckingEnabled = false;
            }
        }

        #endregion
    }
}
