/*
 * Code-behind for a WPF user control whose content is defined in its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for TOMSystemAreaLookupView.xaml
    /// </summary>
    public partial class TOMSystemAreaLookupView : UserControl
    {
        public TOMSystemAreaLookupView()
        {
            // Builds the markup-defined content.
            InitializeComponent();
        }
    }
}
