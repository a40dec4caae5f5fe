/*
 * Code-behind for a user control whose constructor only loads its XAML layout and adds no logic of
 * its own.
 */
using System.Windows.Controls;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource.ViewModel;
using EvraTo.Framework.Resource.ViewModel.Helpers;
namespace EvraTo.Framework.Common.Module.View.Spares
{
    public partial class SearchInventoryWithSerialNumberView : UserControl
    {
        public SearchInventoryWithSerialNumberView()
        {
            // Builds the named elements declared in the XAML.
            this.InitializeComponent();
        }
    }
}
