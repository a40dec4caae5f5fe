/*
 * Wraps a CrewServiceDetailRequest so that its DateOfBirth and IsSeafarer values can be bound. The
 * getters fall back to null when there is no entity, and the setters do nothing without one.
 */
#region Using Directives

using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.Framework.Common.ViewModel;
using System;
using EvraTo.Framework.Common.Model.Crew;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewServiceDetailRequestViewModel : BaseEntityWrapper<CrewServiceDetailRequest>
    {
        public DateTime? DateOfBirth
        {
            get
            {
                return Entity?.DateOfBirth ?? default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    // Equals on two nullable values treats null and null as equal. Clearing an
                    // already empty DateOfBirth therefore leaves the dirty state alone but still
                    // notifies.
                    if (!Equals(Entity.DateOfBirth, value))
                    {
                        Entity.DateOfBirth = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DateOfBirth);
                }
            }
        }

        public bool? IsSeafarer
        {
            get
            {
                // Returns null both when there is no entity and when the entity holds no answer,
                // so callers cannot tell these apart here.
                return Entity?.IsSeafarer ?? default(bool?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsSeafarer, value))
                    {
                        Entity.IsSeafarer = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsSeafarer);
                }
            }
        }
    }
}
