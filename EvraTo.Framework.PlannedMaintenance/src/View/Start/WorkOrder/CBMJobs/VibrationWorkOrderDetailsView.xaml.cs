/*
 * Code-behind for a control showing office and vessel job descriptions in two Telerik rich text
 * boxes, configuring document import and the boxes' editing layers during construction.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkOrder.CBMJobs
{
    /// <summary>
    /// Interaction logic for VibrationWorkOrderDetailsView.xaml
    /// </summary>
    public partial class VibrationWorkOrderDetailsView : UserControl
    {
        public VibrationWorkOrderDetailsView()
        {
            // Switches off automatic provider discovery so the only document format registered
            // here is HTML, set up before the markup creates the rich text boxes.
            Telerik.Windows.Documents.FormatProviders.DocumentFormatProvidersManager.AutomaticallyLoadFormatProviders = false;
            Telerik.Windows.Documents.FormatProviders.DocumentFormatProvidersManager.RegisterFormatProvider(new Telerik.Windows.Documents.FormatProviders.Html.HtmlFormatProvider());
            this.InitializeComponent();
            // Each box is configured only if the markup produced it, so a missing element is
            // skipped rather than failing.
            if (this.RichTextBoxOfficeJobDescription != null)
            {
                // Gives the box its own fresh layer builder and turns spell checking off.
                RichTextBoxOfficeJobDescription.UILayersBuilder = new Telerik.Windows.Documents.UI.Layers.UILayersBuilder();
                RichTextBoxOfficeJobDescription.IsSpellCheckingEnabled = false;
            }
            if (this.RichTextBoxVesselJobDescription != null)
            {
                RichTextBoxVesselJobDescription.UILayersBuilder = new Telerik.Windows.Documents.UI.Layers.UILayersBuilder();
                RichTextBoxVesselJobDescription.IsSpellCheckingEnabled = false;
            }
        }

    }
}
