using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for HazOccLookupView.xaml
    /// </summary>
    public partial class HazOccLookupView : UserControl
    {
        /// <summary>
        /// Captions come from the markup; the constructor only loads the component.
        /// </summary>
        public HazOccLookupView()
        {
            InitializeComponent();
        }
    }
}
