/*
 * Exposes the vessel, VdiId and date-range fields of a DrydockDetailRequest as bindable properties
 * over the wrapped Entity. Each setter is ignored while no entity is wrapped. Otherwise it calls
 * AddConditionalIsDirty only when the stored value changes and raises a change notification on
 * every assignment.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Drydock;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class DrydockDetailRequestViewModel : BaseEntityWrapper<DrydockDetailRequest>
    {

        public string VesselId
        {
            get => Entity == null ? null : Entity.VesselId;
            set
            {
                if (Entity != null)
                {
                    // Assigning the same vessel id again leaves the dirty tracking alone but still
                    // notifies bindings.
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }


        public string VdiId
        {
            // Returns null both for an unset VdiId and for a wrapper with no entity.
            get => Entity == null ? null : Entity.VdiId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VdiId, value))
                    {
                        Entity.VdiId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VdiId);
                }
            }
        }


        public DateTime? FromDate
        {
            get => Entity == null ? null : Entity.FromDate;
            set
            {
                if (Entity != null)
                {
                    // Equals compares the boxed nullable dates by value, so replacing null with
                    // null or a date with the same date does not mark the wrapper dirty.
                    if (!Equals(Entity.FromDate, value))
                    {
                        Entity.FromDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FromDate);
                }
            }
        }


        /// <summary>
        /// No ordering against FromDate is enforced here; either date can be set on its own,
        /// including to null.
        /// </summary>
        public DateTime? ToDate
        {
            get => Entity == null ? null : Entity.ToDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ToDate, value))
                    {
                        Entity.ToDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToDate);
                }
            }
        }

    }
}
