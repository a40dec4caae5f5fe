using System;
using EvraTo.Framework.Common.ViewModel;
using VesselPerformanceTrialEngineParameterDetail = EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance.VesselPerformanceTrialEngineParameterDetail;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a trial engine parameter DTO; unlike the entity wrappers it has no changing or changed
    /// hooks, so values are stored exactly as given.
    /// </summary>
    public partial class VesselPerformanceTrialEngineParameterDetailViewModel : BaseEntityWrapper<VesselPerformanceTrialEngineParameterDetail>
    {
        public Nullable<bool> Deleted
        {
            // Null when there is no DTO, so a missing wrapper reads the same as an unset deleted
            // flag.
            get { return (Entity == null ? default(Nullable<bool>) : Entity.Deleted); }
            set
            {
                if (Entity != null)
                {
                    // Change the underlying property only when the new value is actually different from its current one.
                    if (!Object.Equals(Entity.Deleted, value))
                    {
                        // Object.Equals on boxed nullables treats null and null as equal, so
                        // clearing an already empty flag does not mark the row dirty.
                        Entity.Deleted = value;
                        AddIsDirty();
                    }
                    // Signal any change for the property, initially designated or not.
                    RaisePropertyChanged(() => Deleted);
                }
            }
        }

        public Nullable<int> ParameterCount
        {
            get { return (Entity == null ? default(Nullable<int>) : Entity.ParameterCount); }
            set
            {
                if (Entity != null)
                {
                    // Change the underlying property only when the new value is actually different from its current one.
                    if (!Object.Equals(Entity.ParameterCount, value))
                    {
                        // Only a different count marks the row dirty; re-entering the same number
                        // keeps it clean.
                        Entity.ParameterCount = value;
                        AddIsDirty();
                    }
                    // Signal any change for the property, initially designated or not.
                    RaisePropertyChanged(() => ParameterCount);
                }
            }
        }

        public Nullable<decimal> ParameterValue
        {
            get { return (Entity == null ? default(Nullable<decimal>) : Entity.ParameterValue); }
            set
            {
                if (Entity != null)
                {
                    // Change the underlying property only when the new value is actually different from its current one.
                    if (!Object.Equals(Entity.ParameterValue, value))
                    {
                        // Decimal equality ignores trailing zeros, so changing 1.0 to 1.00 does
                        // not count as an edit.
                        Entity.ParameterValue = value;
                        AddIsDirty();
                    }
                    // Signal any change for the property, initially designated or not.
                    RaisePropertyChanged(() => ParameterValue);
                }
            }
        }


    }
}
