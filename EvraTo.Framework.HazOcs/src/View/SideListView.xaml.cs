using System.Windows.Controls;

namespace EvraTo.Framework.HazOcs.View
{
    /// <summary>
    /// Interaction logic for SideListView.xaml
    /// </summary>
    public partial class SideListView : UserControl
    {
        /// <summary>
        /// Same layout and element names as StartItemsView, so both are wired the same way.
        /// </summary>
        public SideListView() 
        { 
            InitializeComponent(); 
        }
    }
}
