/*
 * WPF user control with no logic beyond loading its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.LandingBasket
{
  /// <summary>
  /// Interaction logic for LandingBasketDetailsTabView.xaml
  /// </summary>
  public partial class LandingBasketDetailsTabView : UserControl
  {
    public LandingBasketDetailsTabView()
    {
      // Named XAML elements exist only after this call.
      this.InitializeComponent();
    }
  }
}
