/*
 * Code-behind for a user control whose constructor only loads its markup and writes debug log
 * lines before and after. Because no DataContext is set, its bindings rely on the context
 * inherited from the host.
 */
#region Namespaces
using System.Windows.Controls;
using EvraTo.Framework.Common.Module.Provider;
using EvraTo.Framework.Common.Module.ViewModel.ViewComparatorInvoice;
using SD.LLBLGen.Pro.ORMSupportClasses;
using EvraTo.Contracts;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Events;
using System.Diagnostics;
using System.Windows;
#endregion
namespace EvraTo.Framework.Common.Module.View.ViewComparatorInvoice
{
    public partial class InvoiceOrderDetailsView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="InvoiceOrderDetailsView" /> class.
        /// </summary>
        public InvoiceOrderDetailsView( )
        {
            ProviderFactory.Logging.Debug("Entered InvoiceOrderDetailsView()");
            InitializeComponent();


            // If loading the markup throws, this exit line is never written.
            ProviderFactory.Logging.Debug("Exited InvoiceOrderDetailsView()");
        }


        #endregion
    }
}
