using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start
{
    /// <summary>
    /// Maintenance history of the hotel defect manager.
    /// </summary>
    public partial class HotelDefectMaintenanceHistoryView : UserControl
    {
        /// <summary>
        /// Holds only the generated initialisation. The screen's behaviour lives in its view model.
        /// </summary>
        public HotelDefectMaintenanceHistoryView()
        {
            this.InitializeComponent();
        }
    }
}
