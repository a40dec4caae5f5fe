/*
 * Plain WPF user control whose constructor just loads the XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.LandingBasket
{
  /// <summary>
  /// Interaction logic for LandingBasketDialogView.xaml
  /// </summary>
  public partial class LandingBasketDialogView : UserControl
  {
    public LandingBasketDialogView()
    {
      // Creates the elements declared in XAML.
      this.InitializeComponent();
    }
  }
}
