using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PCInventory.View.Start.AddPcInventory
{
  /// <summary>
  /// Interaction logic for AddEditPcInventoryDialogView.xaml
  /// </summary>
  public partial class AddEditPcInventoryDialogView : UserControl
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="AddEditPcInventoryDialogView"/> class.
    /// </summary>
    public AddEditPcInventoryDialogView()
    {
      // Loads the XAML only. Scanning, saving and cancelling all go through bound commands, so the
      // view itself holds no logic for them.
      this.InitializeComponent();
    }
  }
}
