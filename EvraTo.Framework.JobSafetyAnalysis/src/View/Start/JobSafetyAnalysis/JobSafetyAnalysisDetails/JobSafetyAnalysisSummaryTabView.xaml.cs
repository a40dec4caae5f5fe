/*
 * Code-behind for a user control holding a Telerik rich text box. Before loading its XAML, it sets
 * the shared static format providers to HTML and plain text, then turns off spell checking on the
 * meeting guidelines box.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Resx;
using Telerik.Windows.Documents.FormatProviders.Html;
using Telerik.Windows.Documents.FormatProviders;
using Telerik.Windows.Documents.UI.Layers;

namespace EvraTo.Framework.JobSafetyAnalysis.View.Start.JobSafetyAnalysis.JobSafetyAnalysisDetails
{
    /// <summary>
    /// Interaction logic for JobSafetyAnalysisSummaryTabView.xaml
    /// </summary>
    public partial class JobSafetyAnalysisSummaryTabView : UserControl
    {
        public JobSafetyAnalysisSummaryTabView()
        {
        	// This is a static setting, so it affects every Telerik document in the process. With
        	// discovery off, only the two providers registered below are available.
        	DocumentFormatProvidersManager.AutomaticallyLoadFormatProviders = false;
			
			DocumentFormatProvidersManager.RegisterFormatProvider(new HtmlFormatProvider());
			DocumentFormatProvidersManager.RegisterFormatProvider(new Telerik.Windows.Documents.FormatProviders.Txt.TxtFormatProvider());
            InitializeComponent();
            // Skips setup if the markup provides no element with this name.
            if (RichTextBoxMeetingGuidelines != null)
            {
                RichTextBoxMeetingGuidelines.UILayersBuilder = new UILayersBuilder();
                RichTextBoxMeetingGuidelines.IsSpellCheckingEnabled = false;
            }
        }
    }
}
