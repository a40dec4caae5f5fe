using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start
{
    /// <summary>
    /// Reschedule history of a work order.
    /// </summary>
    public partial class RescheduleHistoryView : UserControl
    {
        /// <summary>
        /// Holds only the generated initialisation. The screen's behaviour lives in its view model.
        /// </summary>
        public RescheduleHistoryView()
        {
            this.InitializeComponent();
        }
    }
}
