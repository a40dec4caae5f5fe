using System.Windows;
using System.Xaml;

using Unity;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.CreateVesselRequisition
{
    /// <summary>
    /// Interaction logic for AddNewPartGeneralTabView.xaml
    /// </summary>
    public partial class AddNewPartGeneralTabView
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="AddNewPartGeneralTabView"/> class.
        /// </summary>
        public AddNewPartGeneralTabView()
        {
            // InitializeComponent loads the XAML and assigns the named fields, such as the stock
            // grid and combo boxes. Any code touching those controls must run after this call, or
            // the fields are still null.
            this.InitializeComponent();
        }

        #endregion
    }
}
