/*
 * Code-behind for a user control whose constructor only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource.ViewModel.Helpers;
namespace EvraTo.Framework.Common.Module.View.Spares
{
    public partial class ViewSpareImageView : UserControl
    {
        public ViewSpareImageView()
        {
            // Builds the named elements declared in the XAML.
            this.InitializeComponent();
        }
    }
}
