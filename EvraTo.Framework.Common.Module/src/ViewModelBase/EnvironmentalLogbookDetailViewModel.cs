/*
 * Exposes an environmental logbook's vessel, logbook type, status, lock date and annexure id as
 * bindable properties that read from and write to the wrapped entity. Getters return null when no
 * entity is wrapped, and setters then neither store nor notify. With an entity, a setter marks the
 * wrapper dirty through AddConditionalIsDirty only when the new value differs, and it always
 * raises the change notification.
 */
using System;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Adds no state or logic beyond pass-through properties, so validation and saving come
    /// entirely from BaseEntityWrapper.
    /// </summary>
    public class EnvironmentalLogbookDetailViewModel : BaseEntityWrapper<EnvironmentalLogbookDetail>
    {
        public string VesselId
        {
            get { return Entity?.VesselId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string LogbookTypeId
        {
            get { return Entity?.LogbookTypeId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LogbookTypeId, value))
                    {
                        Entity.LogbookTypeId = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LogbookTypeId);
                }
            }
        }

        public string StatusId
        {
            get { return Entity?.StatusId; }
            set
            {
                // A null entity makes this setter a silent no-op, so a binding writing a status
                // before an entity exists loses the value.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusId);
                }
            }
        }

        /// <summary>
        /// The only non-string property here; its nullable type lets the getter return null both
        /// for an unset date and for a missing entity.
        /// </summary>
        public DateTime? LogbookLockDate
        {
            get { return Entity?.LogbookLockDate; }
            set
            {
                if (Entity != null)
                {
                    // Both sides are boxed; null against null counts as equal, and two dates
                    // compare through DateTime's own equality, so re-entering the same date is not
                    // a change.
                    if (!object.Equals(Entity.LogbookLockDate, value))
                    {
                        Entity.LogbookLockDate = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LogbookLockDate);
                }
            }
        }

        public string EalIdAnnexure
        {
            get { return Entity?.EalIdAnnexure; }
            set
            {
                if (Entity != null)
                {
                    // Same compare-then-mark pattern as the other properties: the dirty call is
                    // skipped for an equal value, but the notification below still fires.
                    if (!object.Equals(Entity.EalIdAnnexure, value))
                    {
                        Entity.EalIdAnnexure = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EalIdAnnexure);
                }
            }
        }
    }
}
