/*
 * Exposes the fields of a crew service preview entity as bindable properties. Each setter writes
 * to the wrapped Entity only when the value differs, and calls AddConditionalIsDirty only on a
 * real change. It raises a change notification whenever an Entity exists, even if the value was
 * equal. With no Entity, getters return null or a default DateTime, and setters do nothing.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Entity comes from the base wrapper, and this class keeps no state of its own.
    /// </summary>
    public class CrewServiceDetailPreviewViewModel : BaseEntityWrapper<CrewServiceDetailPreview>
    {
        public string VesselName
        {
            // Null-conditional access yields null rather than throwing while no entity is
            // attached.
            get => Entity?.VesselName;
            set
            {
                if (Entity != null)
                {
                    // Static object.Equals tolerates null on either side, so clearing a null name
                    // to null counts as no change.
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    // Raised outside the change check, so bound controls re-read the value even
                    // when the dirty state is left alone.
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        public DateTime StartDate
        {
            // With no entity this reports DateTime.MinValue, not null, so callers cannot tell
            // "unset" from that value.
            get => Entity?.StartDate ?? new DateTime();
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only, so assigning a value that differs
                    // just in Kind neither updates the entity nor marks it dirty.
                    if (!Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StartDate);
                }
            }
        }

        public DateTime EndDate
        {
            // Same MinValue fallback as StartDate.
            get => Entity?.EndDate ?? new DateTime();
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

        public string RankShortCode
        {
            get => Entity?.RankShortCode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }

        public string VesselType
        {
            get => Entity?.VesselType;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselType, value))
                    {
                        Entity.VesselType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselType);
                }
            }
        }

        /// <summary>
        /// Stored separately from PlanningStatus, so setting one does not update the other.
        /// </summary>
        public string PlanningStatusId
        {
            get => Entity?.PlanningStatusId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlanningStatusId, value))
                    {
                        Entity.PlanningStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlanningStatusId);
                }
            }
        }

        public string PlanningStatus
        {
            get => Entity?.PlanningStatus;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlanningStatus, value))
                    {
                        Entity.PlanningStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlanningStatus);
                }
            }
        }
    }
}
