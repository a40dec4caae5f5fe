using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.SalesInvoiceTemplate
{
    /// <summary>
    /// Interaction logic for SalesInvoiceTemplateStartItemView.xaml
    /// </summary>
    public partial class SalesInvoiceTemplateStartItemView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SalesInvoiceTemplateStartItemView"/> class.
        /// </summary>
        public SalesInvoiceTemplateStartItemView()
        {
            // Loading the markup creates the busy indicator, template fields and lookup columns;
            // any code reaching the named controls must run after this call.
            this.InitializeComponent();
        }

        #endregion

    }
}
