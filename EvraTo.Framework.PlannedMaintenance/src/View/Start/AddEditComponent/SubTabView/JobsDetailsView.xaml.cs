/*
 * Code-behind for a XAML view that only builds its markup and adds no behaviour of its own.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditComponent.SubTabView
{
    /// <summary>
    /// Interaction logic for JobsDetailsView.xaml
    /// </summary>
    public partial class JobsDetailsView
    {
        public JobsDetailsView()
        {
            // Builds the element tree declared in the matching XAML.
            InitializeComponent();
        }
    }
}
