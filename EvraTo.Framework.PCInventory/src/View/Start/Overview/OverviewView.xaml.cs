using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.PCInventory.View.Start.Overview
{
  /// <summary>
  /// Interaction logic for OverviewView.xaml
  /// </summary>
  public partial class OverviewView : UserControl
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="OverviewView"/> class.
    /// </summary>
    public OverviewView()
    {
      // Builds both the desktop and the phone/tablet layouts; the IsMobileOrTablet binding decides
      // which one is shown, so nothing here picks a layout.
      this.InitializeComponent();
    }
  }
}
