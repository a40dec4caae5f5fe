/*
 * Code-behind for a WPF user control; its content comes from markup loaded at construction.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for RelatedCompanyLookupView.xaml
    /// </summary>
    public partial class RelatedCompanyLookupView : UserControl
    {
        public RelatedCompanyLookupView()
        {
            // Loads the markup; named elements exist only afterwards.
            InitializeComponent();            
        }
    }
}
