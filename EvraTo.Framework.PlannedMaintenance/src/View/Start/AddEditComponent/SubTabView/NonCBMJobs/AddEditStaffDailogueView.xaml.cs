/*
 * Code-behind for a WPF view whose constructor does nothing except build the element tree declared
 * in its markup.
 */
using System.Windows;
using EvraTo.Framework.PlannedMaintenance.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditComponent.SubTabView.NonCBMJobs
{
    /// <summary>
    /// Interaction logic for AddEditStaffDailogueView.xaml
    /// </summary>
    public partial class AddEditStaffDailogueView
    {

        public AddEditStaffDailogueView()
        {
            // Elements named in the markup stay null until this call has run.
            InitializeComponent();
        }
    }
}
