using System.Windows.Controls;

namespace EvraTo.Framework.PositionList.View
{
    /// <summary>
    /// Interaction logic for StartView.xaml
    /// </summary>
    public partial class StartView : UserControl
    {
        /// <summary>
        /// Code-behind only loads the XAML content.
        /// </summary>
        public StartView()
        {
            InitializeComponent();
        }
    }
}
