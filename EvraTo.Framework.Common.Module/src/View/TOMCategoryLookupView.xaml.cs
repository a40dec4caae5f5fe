/*
 * Code-behind for a WPF user control; its layout and bindings are defined in XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for TOMCategoryLookupView.xaml
    /// </summary>
    public partial class TOMCategoryLookupView : UserControl
    {
        public TOMCategoryLookupView()
        {
            InitializeComponent();
        }
    }
}
