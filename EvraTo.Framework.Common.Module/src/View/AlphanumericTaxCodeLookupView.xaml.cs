/*
 * Code-behind for the alphanumeric tax code lookup control; its constructor only calls
 * InitializeComponent to build the control from markup.
 */
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for AlphanumericTaxCodeLookupView.xaml
    /// </summary>
    public partial class AlphanumericTaxCodeLookupView : UserControl
    {
        public AlphanumericTaxCodeLookupView()
        {
            InitializeComponent();
        }
    }
}
