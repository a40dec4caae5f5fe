/*
 * Code-behind for a WPF user control that only loads its XAML; any logic must live in that markup
 * or elsewhere.
 */
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.DataEntry
{
    /// <summary>
    /// Interaction logic for AddVoucherHeaderDocumentDialogView.xaml
    /// </summary>
    public partial class AddVoucherHeaderDocumentDialogView : UserControl
    {
        public AddVoucherHeaderDocumentDialogView()
        {
            // Builds the visual tree from the XAML markup.
            InitializeComponent();
        }       
    }
}
