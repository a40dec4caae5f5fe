using System.Windows;
using System.Xaml;

using Unity;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Navigation;

using Newtonsoft.Json;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.CreateVesselRequisition
{
    /// <summary>
    /// Interaction logic for AddOrderLineFromCatalogView.xaml
    /// </summary>
    public partial class AddOrderLineFromCatalogView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddOrderLineFromCatalogView"/> class.
        /// </summary>
        public AddOrderLineFromCatalogView()
        {
            // InitializeComponent builds the catalogue search panel, item grid and image panes
            // from the XAML. Named controls stay null until this call returns, so later setup code
            // must follow it.
            this.InitializeComponent();
        }
    }
}
