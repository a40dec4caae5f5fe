/*
 * Wraps an EntitySalesInvoiceResponse entity, exposing its voucher number, invoice document id and
 * invoice header id as bindable strings. Reads yield null and writes are dropped while Entity is
 * null. When an entity exists, a write stores the value and calls AddConditionalIsDirty only if it
 * differs by object.Equals, then raises PropertyChanged regardless. Constructors taking an entity
 * pass false to the base's third parameter, and the entity-less ones supply a new
 * EntitySalesInvoiceResponse and pass true.
 */
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using System;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class EntitySalesInvoiceResponseViewModel : BaseEntityWrapper<EntitySalesInvoiceResponse>
    {
        #region "Standard Properties"
        public string VoucherNumber
        {
            get { return Entity != null ? Entity.VoucherNumber : null; }
            set
            {
                if (Entity != null)
                {
                    // String comparison here is ordinal and case-sensitive: replacing "ab1" with
                    // "AB1" counts as a change, and so does replacing null with any string.
                    if (!object.Equals(Entity.VoucherNumber, value))
                    {
                        Entity.VoucherNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VoucherNumber);
                }
            }
        }
        public string InvoiceDocumentId
        {
            get { return Entity != null ? Entity.InvoiceDocumentId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceDocumentId, value))
                    {
                        Entity.InvoiceDocumentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InvoiceDocumentId);
                }
            }
        }
        public string InvoiceHeaderId
        {
            get { return Entity != null ? Entity.InvoiceHeaderId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceHeaderId, value))
                    {
                        Entity.InvoiceHeaderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InvoiceHeaderId);
                }
            }
        }
        #endregion

        #region Constructors
        public EntitySalesInvoiceResponseViewModel(EntitySalesInvoiceResponse entity, INavigationContext context) : this(entity, context, true) { }

        /// <summary>
        /// isStartMarkingDirty is handed to the base class as is; the two-argument overload fixes
        /// it at true.
        /// </summary>
        public EntitySalesInvoiceResponseViewModel(EntitySalesInvoiceResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) { }

        public EntitySalesInvoiceResponseViewModel(INavigationContext context) : this(context, true) { }

        public EntitySalesInvoiceResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new EntitySalesInvoiceResponse(), context, true, isStartMarkingDirty, true) { }

        /// <summary>
        /// Creates no entity of its own; Entity is whatever the base parameterless constructor
        /// leaves.
        /// </summary>
        public EntitySalesInvoiceResponseViewModel() { }

        #endregion
    }
}
