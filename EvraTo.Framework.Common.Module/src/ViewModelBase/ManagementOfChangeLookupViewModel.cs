/*
 * Exposes the wrapped entity's nullable start and end dates as bindable properties. Setters write
 * through only when the value really changes, then mark the wrapper dirty; with no entity, getters
 * return null and setters do nothing.
 */
using System;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ManagementOfChangeLookupViewModel : BaseEntityWrapper<ManagementOfChangeLookup>
    {
        public DateTime? StartDate
        {
            get { return Entity?.StartDate; }
            set
            {
                if (Entity != null)
                {
                    // Null-to-null counts as unchanged, so the dirty state is left as it is.
                    if (!object.Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }

                    // Raised even when the value is unchanged, so bindings refresh on every
                    // assignment.
                    RaisePropertyChanged(() => StartDate);
                }
            }
        }

        public DateTime? EndDate
        {
            get { return Entity?.EndDate; }
            set
            {
                if (Entity != null)
                {
                    // As with StartDate, only a differing value marks the wrapper dirty.
                    if (!object.Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EndDate);
                }
            }
        }
    }
}
