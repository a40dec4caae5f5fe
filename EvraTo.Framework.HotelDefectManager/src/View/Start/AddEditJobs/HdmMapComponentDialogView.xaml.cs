using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.AddEditJobs
{
    /// <summary>
    /// Dialog that maps components to a job.
    /// </summary>
    public partial class HdmMapComponentDialogView : UserControl
    {
        /// <summary>
        /// Holds only the generated initialisation. The screen's behaviour lives in its view model.
        /// </summary>
        public HdmMapComponentDialogView()
        {
            this.InitializeComponent();
        }
    }
}
