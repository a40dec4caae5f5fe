using EvraTo.Framework.Resource.Controls;
using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start
{
    /// <summary>
    /// Interaction logic for HotelDefectMaintenanceHistoryDetailView.xaml
    /// </summary>
    public partial class HotelDefectMaintenanceHistoryDetailView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HotelDefectMaintenanceHistoryDetailView"/> class.
        /// </summary>
        public HotelDefectMaintenanceHistoryDetailView()
        {
            // InitializeComponent builds the XAML tree and assigns named fields such as
            // GridViewRequisitionDetails; access them only after this call, since before it they
            // are null.
            InitializeComponent();
        }
    }
}
