/*
 * Code-behind for a WPF user control that defines no fields or handlers; what it displays is set
 * up by its XAML.
 */
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource.Controls;
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditJob;
using EvraTo.Framework.Resource.Global;
using Telerik.Windows;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditJob.CBM
{
    /// <summary>
    /// Interaction logic for VibrationJobView.xaml
    /// </summary>
    public partial class VibrationJobView : UserControl
    {
        public VibrationJobView()
        {
            // Creates the elements declared in the XAML.
            InitializeComponent();
        }
    }
}
