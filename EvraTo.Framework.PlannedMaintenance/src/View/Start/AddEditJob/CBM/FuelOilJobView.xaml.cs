using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditJob.CBM
{
    /// <summary>
    /// Interaction logic for FuelOilJobView.xaml
    /// </summary>
    public partial class FuelOilJobView : UserControl
    {
        /// <summary>
        /// This instance used to initialize the FuelOilJobView class
        /// </summary>
        public FuelOilJobView()
        {
            // Builds the layout from the XAML. Named fields such as GridViewFuelOilParametersList
            // stay null until this call returns.
            this.InitializeComponent();
        }
    }
}
