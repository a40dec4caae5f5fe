/*
 * Code-behind whose constructor only calls InitializeComponent to load the control's XAML content.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View
{
    /// <summary>
    /// Interaction logic for BrowsePageStartItemsView.xaml
    /// </summary>
    public partial class BrowsePageStartItemsView : UserControl
    {
        public BrowsePageStartItemsView()
        {
            InitializeComponent();
        }
    }
}
