/*
 * Code-behind for a WPF user control that registers an HTML format provider for the whole process
 * before loading its markup.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportWorkDone;
using Telerik.Windows.Documents.FormatProviders;
using Telerik.Windows.Documents.FormatProviders.Html;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ReportWorkDone
{
    /// <summary>
    /// Interaction logic for RelatedJobsWizardStepView.xaml
    /// </summary>
    public partial class RelatedJobsWizardStepView : UserControl
    {
        public RelatedJobsWizardStepView()
        {
            // This is a static setting, so it affects the whole process: only providers registered
            // explicitly are used.
            DocumentFormatProvidersManager.AutomaticallyLoadFormatProviders = false;

            // Registered before InitializeComponent so the provider already exists when the
            // controls in the markup are created.
            DocumentFormatProvidersManager.RegisterFormatProvider(new HtmlFormatProvider());
            InitializeComponent();
        }
    }
}
