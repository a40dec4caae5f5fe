/*
 * Code-behind for a WPF user control that only loads its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.LandingBasket
{
  /// <summary>
  /// Interaction logic for LandingBasketNavigationView.xaml
  /// </summary>
  public partial class LandingBasketNavigationView : UserControl
  {
    public LandingBasketNavigationView()
    {
      // Skipping this would leave the control empty.
      this.InitializeComponent();
    }
  }
}
