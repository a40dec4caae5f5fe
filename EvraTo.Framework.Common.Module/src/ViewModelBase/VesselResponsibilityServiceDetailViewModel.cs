using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselResponsibilityServiceDetailViewModel : BaseEntityWrapper<VesselResponsibilityServiceDetail>
    {
        // Property ValidFromDate of type Nullable<DateTime>.
        public Nullable<DateTime> ValidFromDate
        {
            get { return (Entity == null ? default(Nullable<DateTime>) : Entity.ValidFromDate); }
            set
            {
                if (Entity != null)
                {
                    OnValidFromDateChanging(ref value);
                    // Change the underlying property only when the new value is actually different from its current one.
                    if (!Object.Equals(Entity.ValidFromDate, value))
                    {
                        Entity.ValidFromDate = value;
                        // Date edits use conditional dirty tracking, so setting a value does not
                        // always mark the record for save.
                        AddConditionalIsDirty();
                        OnValidFromDateChanged();
                    }
                    // Signal any change for the property, initially designated or not.
                    RaisePropertyChanged(() => ValidFromDate);
                }
            }
        }

        // Property ValidToDate of type Nullable<DateTime>.
        public Nullable<DateTime> ValidToDate
        {
            get { return (Entity == null ? default(Nullable<DateTime>) : Entity.ValidToDate); }
            set
            {
                if (Entity != null)
                {
                    // The changing hook may replace the value by ref before the comparison, so the
                    // stored date can differ from what the caller passed.
                    OnValidToDateChanging(ref value);
                    // Change the underlying property only when the new value is actually different from its current one.
                    if (!Object.Equals(Entity.ValidToDate, value))
                    {
                        Entity.ValidToDate = value;
                        AddConditionalIsDirty();
                        OnValidToDateChanged();
                    }
                    // Signal any change for the property, initially designated or not.
                    RaisePropertyChanged(() => ValidToDate);
                }
            }
        }


    }
}
