/*
 * Code-behind for a WPF user control that adds no logic of its own and only loads its XAML-defined
 * layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.VesAccComConsolidatedList
{
    /// <summary>
    /// Interaction logic for VesAccComConsolidatedStartItemsView.xaml
    /// </summary>
    public partial class VesAccComConsolidatedStartItemsView : UserControl
    {
        
        public VesAccComConsolidatedStartItemsView()
        {
            // Named elements declared in the XAML stay null until this call has run.
            InitializeComponent();            
        }      
    }
}
