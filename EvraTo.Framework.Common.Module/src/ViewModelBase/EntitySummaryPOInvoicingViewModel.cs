/*
 * Wraps an EntitySummaryPOInvoicing record for binding, exposing its reference, status, amount,
 * currency and invoice fields as change-notifying properties. Each property reads straight from
 * Entity. On set, it writes back only when the value differs, marks the wrapper dirty through
 * AddConditionalIsDirty, and then raises a change notification. AmountColor is derived from Amount
 * on every read, and SetStatus maps the status category to a KPI colour held in _statusKPI.
 */
using System;
using EvraTo.Framework.Common.ViewModel;

using SD.LLBLGen.Pro.ORMSupportClasses;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Resource.Model;
using EvraTo.Framework.Resource.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.PurchaserOrder;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class EntitySummaryPOInvoicingViewModel : BaseEntityWrapper<EntitySummaryPOInvoicing>
    {
        #region Fields

        /// <summary>
        /// Holds the colour chosen by SetStatus, the only method in this class that assigns it.
        /// </summary>
        private KPI _statusKPI;
        #endregion

        #region Properties

        /// <summary>
        /// Every property below follows this setter pattern. With no Entity, the getter returns
        /// null and the setter does nothing. With an Entity, an unequal value is written and marked
        /// dirty, and the change notification is raised even when the value was equal.
        /// </summary>
        public String Reference
        {
            get { return Entity == null ? null : Entity.Reference; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Reference, value))
                    {
                        Entity.Reference = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Reference);
                }
            }
        }

        /// <summary>
        /// Status and StatusCategory are stored independently, so setting either one leaves the
        /// other unchanged and does not re-run SetStatus.
        /// </summary>
        public String Status
        {
            get { return Entity == null ? null : Entity.Status; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Status);
                }
            }
        }

        public String StatusCategory
        {
            get { return Entity == null ? null : Entity.StatusCategory; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.StatusCategory, value))
                    {
                        Entity.StatusCategory = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusCategory);
                }
            }
        }

        /// <summary>
        /// Object.Equals on boxed decimals compares numeric value, so setting 10.0 over a stored
        /// 10.00 marks nothing dirty but still raises the notification.
        /// </summary>
        public decimal Amount
        {
            get { return Entity == null ? default(decimal) : Entity.Amount; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Amount, value))
                    {
                        Entity.Amount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Amount);
                }
            }
        }

        public String Currency
        {
            get { return Entity == null ? null : Entity.Currency; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Currency, value))
                    {
                        Entity.Currency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Currency);
                }
            }
        }

        public String InvoiceDocumentId
        {
            get { return Entity == null ? null : Entity.InvoiceDocumentId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvoiceDocumentId, value))
                    {
                        Entity.InvoiceDocumentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceDocumentId);
                }
            }
        }

        /// <summary>
        /// Null counts as a value here: setting null over a stored null is treated as equal, so
        /// nothing is marked dirty.
        /// </summary>
        public DateTime? InvoiceDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.InvoiceDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvoiceDate, value))
                    {
                        Entity.InvoiceDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceDate);
                }
            }
        }

        public DateTime? InvoicePaidDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.InvoicePaidDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvoicePaidDate, value))
                    {
                        Entity.InvoicePaidDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoicePaidDate);
                }
            }
        }

        public String InvoiceDocEttId
        {
            get { return Entity == null ? null : Entity.InvoiceDocEttId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvoiceDocEttId, value))
                    {
                        Entity.InvoiceDocEttId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceDocEttId);
                }
            }
        }

        /// <summary>
        /// Computed on each read rather than stored: an Amount below zero gives Red, and zero,
        /// positive or no Entity give Green. So -5 shows Red and 0 shows Green. The Amount setter
        /// raises a notification only for Amount, not for this property.
        /// </summary>
        public KPI AmountColor
        {
            get
            {
                if (Entity != null && Entity.Amount < 0)
                {
                    return KPI.Red;
                }
                return KPI.Green;
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Reads Entity without a null check, so Entity must be set before this is called. A
        /// StatusCategory equal to the key value of InvoiceStatusCategory.Posted selects Red, and
        /// any other value, including null, selects Orange.
        /// </summary>
        private void SetStatus()
        {
            if (Entity.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.Posted))
            {
                _statusKPI = KPI.Red;
            }
            else
            {
                _statusKPI = KPI.Orange;
            }
        }
        #endregion
    }
}
