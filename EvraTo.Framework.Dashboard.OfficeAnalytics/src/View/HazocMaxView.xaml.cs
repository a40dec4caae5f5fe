using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.OfficeAnalytics.View
{
    /// <summary>
    /// Interaction logic for HazocMaxView.xaml
    /// </summary>
    public partial class HazocMaxView : UserControl
    {
        /// <summary>
        /// InitializeComponent builds the named grid and columns; access them only after this call.
        /// </summary>
        public HazocMaxView()
        {
            InitializeComponent();
        }
    }
}
