/*
 * Wraps an EntBudgetOrderDetail for binding and adds one computed display string. Each property
 * reads through to Entity, yielding null when Entity is null. A setter writes only when the value
 * differs, and only a real change calls AddConditionalIsDirty. RaisePropertyChanged is called on
 * every set while Entity exists.
 */
using System;

using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class EntBudgetOrderDetailViewModel : BaseEntityWrapper<EntBudgetOrderDetail>
    {
        public string AccountingCompanyId { get => Entity?.AccountingCompanyId; set { if (Entity != null) { if (Entity.AccountingCompanyId != value) { Entity.AccountingCompanyId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => AccountingCompanyId); } } }

        public string OrderNumber { get => Entity?.OrderNumber; set { if (Entity != null) { if (Entity.OrderNumber != value) { Entity.OrderNumber = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => OrderNumber); } } }

        public string OrderTitle { get => Entity?.OrderTitle; set { if (Entity != null) { if (Entity.OrderTitle != value) { Entity.OrderTitle = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => OrderTitle); } } }

        /// <summary>
        /// Nullable, so a missing Entity and an order with no date both read as null.
        /// </summary>
        public DateTime? OrderDate { get => Entity?.OrderDate; set { if (Entity != null) { if (Entity.OrderDate != value) { Entity.OrderDate = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => OrderDate); } } }
        
        public decimal? LocalCost { get => Entity?.LocalCost; set { if (Entity != null) { if (Entity.LocalCost != value) { Entity.LocalCost = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => LocalCost); } } }

        public string CurrencyId { get => Entity?.CurrencyId; set { if (Entity != null) { if (Entity.CurrencyId != value) { Entity.CurrencyId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CurrencyId); } } }

        public decimal? InvoicedAmt { get => Entity?.InvoicedAmt; set { if (Entity != null) { if (Entity.InvoicedAmt != value) { Entity.InvoicedAmt = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => InvoicedAmt); } } }

        /// <summary>
        /// Computed on each read. The AccountingCompanyId and OrderNumber setters raise only their
        /// own names, not this one. For example, "C1" and "123" give "C1 - 123", while a null
        /// Entity gives " - ", since interpolation turns nulls into empty text.
        /// </summary>
        public string OrderNumberWithCoy
        {
            get => $"{AccountingCompanyId} - {OrderNumber}";
        }
    }
}
