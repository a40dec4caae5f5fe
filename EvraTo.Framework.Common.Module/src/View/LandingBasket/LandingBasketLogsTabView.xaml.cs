/*
 * WPF user control defined by its XAML, with no code-behind logic.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.LandingBasket
{
  /// <summary>
  /// Interaction logic for LandingBasketLogsTabView.xaml
  /// </summary>
  public partial class LandingBasketLogsTabView : UserControl
  {
    public LandingBasketLogsTabView()
    {
      // Loads and connects the content declared in XAML.
      this.InitializeComponent();
    }
  }
}
