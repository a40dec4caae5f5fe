using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start
{
    /// <summary>
    /// Dialog that reopens a closed work order.
    /// </summary>
    public partial class HMMReopenWOView : UserControl
    {
        /// <summary>
        /// Holds only the generated initialisation. The screen's behaviour lives in its view model.
        /// </summary>
        public HMMReopenWOView()
        {
            this.InitializeComponent();
        }
    }
}
