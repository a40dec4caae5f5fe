using Telerik.Windows.Data;
using Telerik.Windows.Controls;
using System.Windows.Controls;
using EvraTo.Framework.Common;
using EvraTo.Framework.HotelDefectManager.ViewModel.Start.Component;

namespace EvraTo.Framework.HotelDefectManager.View.Start.Component
{
    /// <summary>
    /// Interaction logic for HotelDefectRetrieveComponentView.xaml
    /// </summary>
    public partial class HotelDefectRetrieveComponentView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Constructor for is ran when started
        /// </summary>
        public HotelDefectRetrieveComponentView()
        {
            // InitializeComponent creates the grid of deleted components and the Retrieve and
            // Cancel buttons; any code added here must come after this call to see them.
            InitializeComponent();
        }              
        #endregion
    }
}
