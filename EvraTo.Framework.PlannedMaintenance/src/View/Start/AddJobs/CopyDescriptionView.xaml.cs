/*
 * Code-behind shell for a user control described wholly in XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddJobs
{
    /// <summary>
    /// Interaction logic for CopyDescriptionView.xaml
    /// </summary>
    public partial class CopyDescriptionView : UserControl
    {
        public CopyDescriptionView()
        {
            // Builds the visual tree from that markup.
            InitializeComponent();
        }
    }
}
