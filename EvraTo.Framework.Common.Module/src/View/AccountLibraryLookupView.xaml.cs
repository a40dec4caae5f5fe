/*
 * Code-behind for the account library lookup control; its constructor only calls
 * InitializeComponent to build the control from its markup.
 */
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for AccountLibraryLookupView.xaml
    /// </summary>
    public partial class AccountLibraryLookupView : UserControl
    {
        public AccountLibraryLookupView()
        {
            InitializeComponent();
        }
    }
}
