/*
 * Code-behind that only loads this control's XAML layout and adds no behavior.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceSearch
{
  public partial class HeaderSearchListView : UserControl
  {
    public HeaderSearchListView()
    {
      InitializeComponent();
    }
  }
}
