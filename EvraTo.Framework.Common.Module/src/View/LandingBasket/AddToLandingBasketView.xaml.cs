/*
 * Code-behind of a WPF user control; all content comes from XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.LandingBasket
{
  /// <summary>
  /// Interaction logic for AddToLandingBasketView.xaml
  /// </summary>
  public partial class AddToLandingBasketView : UserControl
  {
    public AddToLandingBasketView()
    {
      // Builds the element tree declared in XAML.
      this.InitializeComponent();
    }
  }
}
