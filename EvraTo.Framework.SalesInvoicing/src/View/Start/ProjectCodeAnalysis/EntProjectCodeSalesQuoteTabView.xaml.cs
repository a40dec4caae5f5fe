/*
 * Code-behind whose constructor only loads the XAML-defined layout, with no state or event
 * handling here.
 */
using System.Windows;

namespace EvraTo.Framework.SalesInvoicing.View.Start.ProjectCodeAnalysis
{
    public partial class EntProjectCodeSalesQuoteTabView
    {
        #region CONSTRUCTORS...

        /// <summary>
        /// Constructor
        /// </summary>
        public EntProjectCodeSalesQuoteTabView()
        {
            // Builds the element tree from the markup before the view is shown.
            InitializeComponent();
        }
        #endregion
    }
}
