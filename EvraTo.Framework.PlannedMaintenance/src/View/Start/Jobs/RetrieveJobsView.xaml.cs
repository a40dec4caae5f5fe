/*
 * Code-behind for a WPF user control that adds no logic beyond loading its markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Jobs
{
    /// <summary>
    /// Interaction logic for RetrieveJobsView.xaml
    /// </summary>
    public partial class RetrieveJobsView : UserControl
    {
        public RetrieveJobsView()
        {
            // Creates the elements and bindings declared in the matching XAML file.
            InitializeComponent();
        }
    }
}
