namespace EvraTo.Framework.Common.Module.View.EntityARInvoiceDetails
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for EntityARInvoiceMainDialogView.xaml
    /// </summary>
    public partial class EntityARInvoiceMainDialogView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EntityARInvoiceMainDialogView"/> class.
        /// </summary>
        public EntityARInvoiceMainDialogView()
        {
            // Loads the XAML so the tab control and cancel button exist. Named fields stay null
            // until this runs.
            InitializeComponent();
        }
    }
}
