using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.TechnicalManager.View
{
    /// <summary>
    /// Interaction logic for HazocMaxView.xaml
    /// </summary>
    public partial class HazocMaxView : UserControl
    {
        /// <summary>
        /// Builds the hazardous occurrence grid with its incident and report columns from the
        /// HazocMaxView.xaml markup.
        /// </summary>
        public HazocMaxView()
        {
            InitializeComponent();
        }
    }
}
