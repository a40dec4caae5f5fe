using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.MobilisationOverview.View.Start
{
    /// <summary>
    /// Interaction logic for StartView.xaml
    /// </summary>
    public partial class StartView : UserControl
    {
        /// <summary>
        /// InitializeComponent loads the XAML layout and must run before any named element is used.
        /// </summary>
        public StartView()
        {
            InitializeComponent();
        }
    }
}
