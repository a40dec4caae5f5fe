using System.Windows.Controls;

namespace EvraTo.Framework.PositionList.View.Start
{
    /// <summary>
    /// Interaction logic for StartItemsView.xaml
    /// </summary>
    public partial class StartItemsView : UserControl
    {
        /// <summary>
        /// Code-behind only loads the XAML content.
        /// </summary>
        public StartItemsView()
        {
            InitializeComponent();
        }
    }
}
