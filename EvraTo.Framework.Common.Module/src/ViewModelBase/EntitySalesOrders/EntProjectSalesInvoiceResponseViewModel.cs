/*
 * Wraps a sales invoice response entity and forwards its amount and invoice date to the wrapped
 * Entity, with a date-only filter value. The extra constructor reads a list of table attributes
 * and sets DisplayAmount from Amount. When the credit invoice attribute is present, that amount is
 * shown as negative. Setters mark the wrapper dirty only on change and notify whenever an entity
 * is present.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders
{
    public partial class EntProjectSalesInvoiceResponseViewModel : BaseEntityWrapper<EntProjectSalesInvoiceResponse>
    {
        #region Class Variables
        /// <summary>
        /// Date-only copy of InvoiceDate for day-based filtering; null with no entity or no date.
        /// </summary>
        public DateTime? InvoiceDateFilter => Entity != null && Entity.InvoiceDate.HasValue ? Entity.InvoiceDate?.Date : null;
        public decimal Amount
        {
            // Reads 0 when there is no entity; writes without an entity are ignored and raise no
            // notification.
            get { return Entity == null ? 0M : Entity.Amount; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Amount, value))
                    {
                        Entity.Amount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Amount);
                }
            }
        }
        public DateTime? InvoiceDate
        {
            get { return Entity == null ? null : Entity.InvoiceDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvoiceDate, value))
                    {
                        Entity.InvoiceDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvoiceDate);
                }
            }
        }
        #endregion
        #region Constructors
        public EntProjectSalesInvoiceResponseViewModel(
            EntProjectSalesInvoiceResponse entity,
            INavigationContext context,
            List<TableAttribute> attributeList)
            : this(entity, context, true)
        {
            // The manager checks the supplied attributes against this wrapper's Attribute value;
            // it is used only to test for the credit invoice flag.
            AttributeManager<TemporaryInvoiceHeaderAttribute> attributeManagerForDisplay = new AttributeManager<TemporaryInvoiceHeaderAttribute>(attributeList, Attribute);

            // Default for non-credit invoices: the stored amount is shown unchanged.
            DisplayAmount = Amount;

            // Credit invoices are displayed as negative whatever the sign of the stored amount.
            // For example, 150 becomes -150, while -150 and 0 are left as they are.
            if (attributeManagerForDisplay.AttributeExists(TemporaryInvoiceHeaderAttribute.CreditInvoice))
            {
                if (Amount > 0M)
                {
                    DisplayAmount = Amount * -1;
                }
                else
                {
                    DisplayAmount = Amount;
                }
            }
        }
        #endregion
    }
}
