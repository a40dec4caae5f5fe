/*
 * A WPF user control whose code-behind only loads its XAML, so its layout and any bindings live in
 * that markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.JobSafetyAnalysis.View.Start.JobSafetyAnalysis.JSASummaryTab
{
    /// <summary>
    /// Interaction logic for SummaryTabPermitsAndLinksDetailsView.xaml
    /// </summary>
    public partial class SummaryTabPermitsAndLinksDetailsView : UserControl
    {
        public SummaryTabPermitsAndLinksDetailsView()
        {
            // This builds the visual tree from XAML, so any code added to this constructor that
            // uses named elements must come after it.
            InitializeComponent();
        }
    }
}
