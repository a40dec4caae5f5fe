/*
 * Code-behind for a WPF user control whose only logic is a constructor that builds the control
 * from its XAML markup.
 */
using System.Windows.Controls;
using Telerik.Windows.Data;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Common;
using EvraTo.Framework.HotelDefectManager.ViewModel.Start.Component;
using DAL = EvraTo.DataServices.ShipSure.DAL;
using Shared = EvraTo.DataServices.Shared;
using Telerik.Windows.Controls;
using CommonServiceLocator;

namespace EvraTo.Framework.HotelDefectManager.View.Start.Component
{
    /// <summary>
    /// Interaction logic for HotelDefectComponentView.xaml
    /// </summary>
    public partial class HotelDefectComponentView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Constructor for is ran when started
        /// </summary>
        public HotelDefectComponentView()
        {
            // Loads the compiled XAML and assigns its named elements to fields, so any code
            // touching those elements must run after this call.
            InitializeComponent();
        }              
        #endregion
    }
}
