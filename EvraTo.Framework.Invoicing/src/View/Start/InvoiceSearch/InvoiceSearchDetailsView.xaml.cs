/*
 * Code-behind for a WPF user control that loads its XAML layout and passes hyperlink navigation
 * requests to a shared helper.
 */
using System.Windows.Controls;
using System.Windows.Documents;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceSearch
{
  /// <summary>
  /// Interaction logic for InvoiceSearchDetailsView.xaml
  /// </summary>
  public partial class InvoiceSearchDetailsView : UserControl
  {
    public InvoiceSearchDetailsView()
    {
      InitializeComponent();
    }

    private void Hyperlink_OnRequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
    {
      // The helper gets only the sender, not the event args; the "as" cast gives null if the
      // sender is not a Hyperlink.
      HyperlinkHelper.ProcessHyperlink(sender as Hyperlink);
    }
  }
}
