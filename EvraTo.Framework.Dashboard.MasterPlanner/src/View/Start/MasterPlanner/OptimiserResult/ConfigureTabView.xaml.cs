using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Dashboard.MasterPlanner.View.Start.MasterPlanner.OptimiserResult
{
    /// <summary>
    /// Interaction logic for ConfigureTabView.xaml
    /// </summary>
    public partial class ConfigureTabView
    {
        /// <summary>
        /// Constructor of the ConfigureTabView.
        /// </summary>
        public ConfigureTabView()
        {
            // Loads the XAML and assigns named elements. Code must not touch GridViewStockDetails
            // or VTreeListPlanningCells before this call.
            InitializeComponent();
        }
    }
}
