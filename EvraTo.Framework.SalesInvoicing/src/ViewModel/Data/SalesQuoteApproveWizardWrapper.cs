/*
 * Plain container of the values a sales-quote approval wizard carries between steps: company,
 * order and currency identifiers, the three sales-order detail view models, and a free-text note.
 * It has no logic or validation, so callers set and read every property directly, and any property
 * may be null.
 */
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using EvraTo.Contracts;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Data;
using EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    public class SalesQuoteApproveWizardWrapper
    {
        public string AccountingCompanyId { get; set; }
        public string OrderNumber { get; set; }
        public string SloId { get; set; }
        public string ProjectDesc { get; set; }
        public string CoyCurrencyId { get; set; }

        public SalesOrderGeneralDetailViewModel GeneralDetail { get; set; }
        public SalesOrderCustomerDetailViewModel CustomerDetail { get; set; }
        public SalesOrderDeliveryDetailViewModel DeliveryDetail { get; set; }

        public string Note { get; set; }
    }
}
