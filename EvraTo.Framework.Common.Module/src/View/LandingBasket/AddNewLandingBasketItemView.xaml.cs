/*
 * WPF user control whose code-behind just loads its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.LandingBasket
{
  /// <summary>
  /// Interaction logic for AddNewLandingBasketItemView.xaml
  /// </summary>
  public partial class AddNewLandingBasketItemView : UserControl
  {
    public AddNewLandingBasketItemView()
    {
      // Without this call the control shows nothing.
      this.InitializeComponent();
    }
  }
}
