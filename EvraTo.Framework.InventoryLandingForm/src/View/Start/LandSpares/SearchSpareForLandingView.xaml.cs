using System.Windows.Controls;

namespace EvraTo.Framework.InventoryLandingForm.View.Start.LandSpares
{
    /// <summary>
    /// Interaction logic for SearchSpareForLandingView.xaml
    /// </summary>
    public partial class SearchSpareForLandingView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SearchSpareForLandingView"/> class.
        /// </summary>
        public SearchSpareForLandingView()
        {
            // InitializeComponent loads the XAML markup and wires named elements; it must run
            // first, since any constructor code touching those elements would find them null if
            // placed before this call.
            InitializeComponent();
        }
    }
}
