using Unity;
using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.EntityInvoiceComparator
{
    /// <summary>
    /// Interaction logic for EntityUnmatchedInvSummaryView.xaml
    /// </summary>
    public partial class EntityUnmatchedInvSummaryView : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public EntityUnmatchedInvSummaryView()
        {
            // Builds the summary grid whose columns are grouped under the vessel and invoice
            // column groups declared in XAML.
            InitializeComponent();
        }
    }
}
