using System.Windows.Controls;

namespace EvraTo.Framework.HazOcs.View
{
    /// <summary>
    /// Interaction logic for StartItemsView.xaml
    /// </summary>
    public partial class StartItemsView : UserControl
    {
        /// <summary>
        /// Creates the header and report list; named elements exist only after this call.
        /// </summary>
        public StartItemsView()
        {
            this.InitializeComponent();
        }
    }
}
