#pragma warning disable 1591

namespace EvraTo.Framework.Dashboard.HSEQManager.View.PortStateControl
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for PortStateControlView.xaml
    /// </summary>
    public partial class PortStateControlView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PortStateControlView"/> class.
        /// </summary>
        public PortStateControlView()
        {   
            // Unlike the region-hosting dashboard views, this view takes no region manager and
            // only loads its markup.
            this.InitializeComponent();
        }
    }
}
