using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.EntityInvoiceManagement;
using EvraTo.Framework.Invoicing.ViewModel.Start.Entity;
using EvraTo.Framework.Invoicing.Service.Start.EntityInvoice.SubService.Data;
using System.ComponentModel.Composition;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Invoicing.Message.Start.InvoiceManagement.EntityInvoiceManagement.Messenger;
using EvraTo.Framework.Resource;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Common.ViewModel.Common;
using GalaSoft.MvvmLight.CommandWpf;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.EntityInvoiceManagement
{
    public partial class EntityNonPOInvoiceSideView : UserControl
    {
        /// <summary>
        /// Side panel for filtering by company; like the other views, it has no logic in
        /// code-behind.
        /// </summary>
        public EntityNonPOInvoiceSideView()
        {
            // Must run first in the constructor, since the markup-defined controls do not exist
            // until it returns.
            InitializeComponent();
        }
    }
}
