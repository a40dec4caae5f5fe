using System.Windows.Controls;

namespace EvraTo.Framework.PositionList.View.Start
{
    /// <summary>
    /// Interaction logic for StartDetailView.xaml
    /// </summary>
    public partial class StartDetailView : UserControl
    {
        /// <summary>
        /// Code-behind only loads the XAML content.
        /// </summary>
        public StartDetailView()
        {
            InitializeComponent();
        }
    }
}
