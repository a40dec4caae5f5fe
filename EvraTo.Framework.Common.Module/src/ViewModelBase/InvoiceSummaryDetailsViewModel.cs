/*
 * Wraps an invoice summary entity for binding, exposing a company name, a company id and an
 * invoice count. Each property reads from and writes through to the wrapped Entity. With no
 * entity, writes are ignored, and reads return null or zero. A changed value calls
 * AddConditionalIsDirty, and every write accepted while an entity exists raises a change notice.
 */
using EvraTo.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class InvoiceSummaryDetailsViewModel : BaseEntityWrapper<InvoiceSummaryDetails>
    {
        #region Change tracking properties

        public string CompanyName
        {
            get { return Entity?.CompanyName; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares strings by value, so reassigning the same name does
                    // not trigger dirty marking.
                    if (!Equals(Entity.CompanyName, value))
                    {
                        Entity.CompanyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyName);
                }
            }
        }

        public string CmpId
        {
            get { return Entity?.CmpId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CmpId, value))
                    {
                        Entity.CmpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CmpId);
                }
            }
        }

        /// <summary>
        /// With no entity, the getter returns 0 through default(int), which looks the same as a
        /// real total of zero invoices.
        /// </summary>
        public int TotalInvoices
        {
            get { return Entity?.TotalInvoices ?? default(int); }
            set
            {
                if (Entity != null)
                {
                    // The int values are boxed and compared by value, so writing the current count
                    // again only raises the notice.
                    if (!Equals(Entity.TotalInvoices, value))
                    {
                        Entity.TotalInvoices = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalInvoices);
                }
            }
        }
        #endregion
    }
}
