using Unity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace EvraTo.Framework.Invoicing.View.Start.EntityInvoiceComparator
{
    /// <summary>
    /// Interaction logic for EntityUnmatchedInvListView.xaml
    /// </summary>
    public partial class EntityUnmatchedInvListView : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public EntityUnmatchedInvListView()
        {
            // Builds the toolbar buttons and invoice grid; the key handler above depends on
            // controls created here.
            InitializeComponent();
        }

        /// <summary>
        /// For preventing the backspace key from working
        /// in a textbox 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PreventBackSpace_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only Backspace is swallowed; every other key, Delete included, still reaches the
            // text box, so removing text stays possible by other keys.
            if (e.Key == Key.Back)
            {
                // Marking the preview event handled stops the key before the text box sees it, so
                // the text cannot be erased with Backspace.
                e.Handled = true;
            }
        }

    }
}
