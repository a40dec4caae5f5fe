using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View
{
    /// <summary>
    /// Start view of the hotel defect manager: the view model's content in one region.
    /// </summary>
    public partial class HotelDefectManagerStartView : UserControl
    {
        /// <summary>
        /// Holds only the generated initialisation. The screen's behaviour lives in its view model.
        /// </summary>
        public HotelDefectManagerStartView()
        {
            this.InitializeComponent();
        }
    }
}
