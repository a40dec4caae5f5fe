/*
 * Exposes the CoyId and InvoiceAccrualDate of a wrapped AccSourceTypeSearchRequest as properties a
 * view can bind to. Each getter reads through Entity. Each setter writes to Entity, calls
 * AddConditionalIsDirty only when the value differs, and then raises a change notification. With
 * no Entity, setters do nothing.
 */
using System;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class AccSourceTypeSearchRequestViewModel : BaseEntityWrapper<AccSourceTypeSearchRequest>
    {
        #region members

        public string CoyId
        {
            get { return Entity?.CoyId; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares strings ordinally, so going from null to an empty id
                    // counts as a change.
                    if (!object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        public DateTime InvoiceAccrualDate
        {
            // With no Entity the getter returns default(DateTime), which is DateTime.MinValue,
            // rather than null, so a binding never sees an empty value here.
            get { return Entity == null ? default(DateTime) : Entity?.InvoiceAccrualDate ?? default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceAccrualDate, value))
                    {
                        Entity.InvoiceAccrualDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceAccrualDate);
                }
            }
        }
        #endregion
    }
}
