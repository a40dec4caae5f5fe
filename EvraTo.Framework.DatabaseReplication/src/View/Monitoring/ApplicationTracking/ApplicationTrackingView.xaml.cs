using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Resource.Common;
using EvraTo.Framework.Resource.Resources.Language;

namespace EvraTo.Framework.DatabaseReplication.View.Monitoring.ApplicationTracking
{
    /// <summary>
    /// Interaction logic for ApplicationTrackingView.xaml
    /// </summary>
    public partial class ApplicationTrackingView : UserControl
    {
        /// <summary>
        /// Creates an instance of ApplicationTrackingView view. 
        /// Initializes component.
        /// </summary>
        public ApplicationTrackingView()
        {
            // Builds the search panel and tracking grid from the XAML; the combo box, date pickers
            // and buttons stay null until this runs, so wiring or defaults must come after it.
            InitializeComponent();
        }
    }
}
