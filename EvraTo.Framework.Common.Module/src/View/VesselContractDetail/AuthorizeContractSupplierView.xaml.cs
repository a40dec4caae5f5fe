/*
 * WPF code-behind for a user control that only builds the layout declared in its XAML markup and
 * adds no state or behaviour.
 */
using System.Windows.Controls;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Utils;

namespace EvraTo.Framework.Common.Module.View.VesselContractDetail
{
    /// <summary>
    /// Interaction logic for AuthorizeContractSupplierView.xaml
    /// </summary>
    public partial class AuthorizeContractSupplierView : UserControl
    {
        public AuthorizeContractSupplierView()
        {
            // Loads the markup and creates the named elements; nothing else runs when the control
            // is constructed.
            InitializeComponent();

        }
    }
}
