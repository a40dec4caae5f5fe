using System.Windows.Controls;

namespace EvraTo.Framework.Insurance.View.Start
{
    /// <summary>
    /// Interaction logic for StartItemsView.xaml
    /// </summary>
    public partial class StartItemsView : UserControl
    {
        /// <summary>
        /// Code-behind only; the item list is bound in XAML.
        /// </summary>
        public StartItemsView()
        {
            InitializeComponent();
        }
    }
}
