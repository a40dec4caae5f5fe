/*
 * Code-behind for a WPF user control whose layout lives entirely in its paired XAML, so
 * construction is its only logic.
 */
using System.Windows.Controls;


using Unity;

using Telerik.Windows.Controls;

using EvraTo.Framework.Common;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent.SubTabViewModel;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditComponent.SubTabView.CBMJobs
{
    /// <summary>
    ///     Interaction logic for FuelOilDetailsView.xaml
    /// </summary>
    public partial class FuelOilDetailsView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public FuelOilDetailsView()
        {
            // Builds the visual tree from the paired XAML; any code that touches named elements
            // must run after this call.
            InitializeComponent();
        }

        #endregion Constructor
    }
}
