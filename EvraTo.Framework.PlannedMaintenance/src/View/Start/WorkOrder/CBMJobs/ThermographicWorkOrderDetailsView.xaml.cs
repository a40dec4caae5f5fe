using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Documents.FormatProviders;
using Telerik.Windows.Documents.FormatProviders.Html;
using Telerik.Windows.Documents.UI.Layers;
using System.Windows;
using System.Windows.Controls;
namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkOrder.CBMJobs
{
    /// <summary>
    /// Interaction logic for ThermographicWorkOrderDetailsView.xaml
    /// </summary>
    public partial class ThermographicWorkOrderDetailsView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ThermographicWorkOrderDetailsView"/> class.
        /// </summary>
        public ThermographicWorkOrderDetailsView()
        {
            //Only the HTML format provider is registered instead of loading all providers automatically
            DocumentFormatProvidersManager.AutomaticallyLoadFormatProviders = false;
            // The format provider manager is static, so these settings apply to the whole process,
            // not just this view. They must run before InitializeComponent so the HTML data
            // providers created from XAML find the HTML provider registered.
            DocumentFormatProvidersManager.RegisterFormatProvider(new HtmlFormatProvider());
          
            InitializeComponent();
            
            // Each rich text box gets its own UILayersBuilder. Spell checking is turned off for
            // the office description.
            if ((RichTextBoxOfficeJobDescription) != null)
            {
                ///Configures the UILayersBuilder for the concrete RadRichTextBox instance. 
                RichTextBoxOfficeJobDescription.UILayersBuilder = new UILayersBuilder();
                ///Disable the spell checking functionality
                RichTextBoxOfficeJobDescription.IsSpellCheckingEnabled = false;
            }

            // The vessel guidelines box gets the same setup as the office description box.
            if ((RichTextBoxVesselJobDescription) != null)
            {
                ///Configures the UILayersBuilder for the concrete RadRichTextBox instance.
                RichTextBoxVesselJobDescription.UILayersBuilder = new UILayersBuilder();

                ///Disable the spell checking functionality
                RichTextBoxVesselJobDescription.IsSpellCheckingEnabled = false;
            }
        }
    }
   
}
