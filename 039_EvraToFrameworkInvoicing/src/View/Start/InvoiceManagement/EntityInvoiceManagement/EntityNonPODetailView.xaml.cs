using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Resource;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.EntityInvoiceManagement;
using EvraTo.Framework.Invoicing.ViewModel.Start.Entity;
using EvraTo.Framework.Invoicing.Service.Start.EntityInvoice.SubService.Data;
using System.ComponentModel.Composition;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Invoicing.Message.Start.InvoiceManagement.EntityInvoiceManagement.Messenger;
using EvraTo.Framework.Common.ViewModel.Common;
using EvraTo.Framework.Invoicing.Service.Start.InvoiceApproval.SubService.Data;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.Common.SubViewModels;
using EvraTo.DataServices.ShipSure.DAL.Dto;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.Framework.Common.View.Common;
using EvraTo.Framework.Common;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.DataServices.ShipSure.DAL.FactoryClasses;
using EvraTo.Framework.Invoicing.Infrastructure.Util;
using EvraTo.DataServices.Shared.Constants;
using Telerik.Windows.Data;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.InvoiceApproval;
using EvraTo.Framework.Common.Infrastructure.Startup.KeyboardShortcut;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.EntityInvoiceManagement
{
    public partial class EntityNonPODetailView : UserControl
    {
        /// <summary>
        /// Code-behind holds only construction; the invoice list's behaviour and actions are
        /// expected to live in the bound view model and the XAML, not here.
        /// </summary>
        public EntityNonPODetailView()
        {
            // InitializeComponent loads the XAML and creates the named elements, so no field from
            // the markup can be used before this call.
            InitializeComponent();
        }
    }
}
