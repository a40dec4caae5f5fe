/*
 * Exposes the date range, MenuType, FleetId and VesselId of a DrydockSearchRequest as bindable
 * properties that read and write the wrapped Entity. Setters do nothing without an entity and mark
 * the wrapper dirty only on an actual change. While an entity is present, every assignment raises
 * a change notification.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Drydock;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class DrydockSearchRequestViewModel : BaseEntityWrapper<DrydockSearchRequest>
    {

        /// <summary>
        /// StartDate is not nullable, so with no entity the getter returns default(DateTime), which
        /// is DateTime.MinValue, rather than null.
        /// </summary>
        public DateTime StartDate
        {
            get => Entity == null ? default(DateTime) : Entity.StartDate;
            set
            {
                if (Entity != null)
                {
                    // DateTime values are compared by ticks, so two values that differ only in
                    // DateTimeKind count as equal and do not mark the wrapper dirty.
                    if (!Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StartDate);
                }
            }
        }


        /// <summary>
        /// Like StartDate, returns DateTime.MinValue when no entity is wrapped; nothing here checks
        /// that EndDate falls after StartDate.
        /// </summary>
        public DateTime EndDate
        {
            get => Entity == null ? default(DateTime) : Entity.EndDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EndDate);
                }
            }
        }


        public string MenuType
        {
            // Returns null both for an unset MenuType and when no entity is wrapped.
            get => Entity == null ? null : Entity.MenuType;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MenuType, value))
                    {
                        Entity.MenuType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MenuType);
                }
            }
        }


        /// <summary>
        /// Stored independently of VesselId; setting one filter never changes the other.
        /// </summary>
        public string FleetId
        {
            get => Entity == null ? null : Entity.FleetId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FleetId, value))
                    {
                        Entity.FleetId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FleetId);
                }
            }
        }


        public string VesselId
        {
            get => Entity == null ? null : Entity.VesselId;
            set
            {
                if (Entity != null)
                {
                    // As with every setter here, the dirty mark depends on the value changing, but
                    // the notification below fires on each assignment made while an entity exists.
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

    }
}
