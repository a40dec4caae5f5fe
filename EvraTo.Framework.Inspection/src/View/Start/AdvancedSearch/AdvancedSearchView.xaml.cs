/*
 * Code-behind for the advanced search user control; its constructor builds the XAML-defined
 * content.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Inspection.View.Start.AdvancedSearch
{
    public partial class AdvancedSearchView : UserControl
    {
        public AdvancedSearchView()
        {
            InitializeComponent();
        }
    }
}
