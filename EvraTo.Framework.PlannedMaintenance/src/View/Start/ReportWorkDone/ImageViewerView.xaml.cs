using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ReportWorkDone
{
    /// <summary>
    /// Interaction logic for ImageViewerView.xaml
    /// </summary>
    public partial class ImageViewerView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ImageViewerView"/> class.
        /// </summary>
        public ImageViewerView()
        {
            // Builds the visual tree from ImageViewerView.xaml; named elements are usable only
            // after this call.
            InitializeComponent();
        }
    }

}
