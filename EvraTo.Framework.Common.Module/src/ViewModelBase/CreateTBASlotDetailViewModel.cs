/*
 * Wraps a CreateTBASlotDetail entity so that a slot's berth, date range, identity, description,
 * LOC values and reliever crew and service ids can be bound and edited. Each property reads
 * through to Entity and writes back to it, calling AddConditionalIsDirty only when object.Equals
 * sees a difference. Notification is raised after every write while an entity exists. There are no
 * constructors, validations, save override or cleanup here, so creation, validation and
 * persistence all come from the base wrapper.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts;
using GalaSoft.MvvmLight.CommandWpf;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Without a declared constructor, only the implicit parameterless one exists. It calls the
    /// base parameterless constructor, so whether Entity is set depends on the base.
    /// </summary>
    public class CreateTBASlotDetailViewModel : BaseEntityWrapper<CreateTBASlotDetail>
    {
        #region Public Properties
        public string BerthId
        {
            get { return Entity != null ? Entity.BerthId : null; }
            set
            {
                if (Entity != null)
                {
                    // Ordinal, case-sensitive string comparison: a change in letter case alone
                    // marks the wrapper dirty, and so does going from null to "".
                    if (!object.Equals(Entity.BerthId, value))
                    {
                        Entity.BerthId = value;
                        AddConditionalIsDirty();
                    }
                    // Fires even for an identical value, but not at all when Entity is null,
                    // because the whole setter is skipped.
                    RaisePropertyChanged(() => BerthId);
                }
            }
        }
        public DateTime? SlotStartDate
        {
            // Null-conditional read: a missing entity and a missing start date both come back as
            // null.
            get { return Entity?.SlotStartDate; }
            set
            {
                if (Entity != null)
                {
                    // Nothing relates this value to SlotEndDate, so an end date before the start
                    // date is accepted and stored as given.
                    if (!object.Equals(Entity.SlotStartDate, value))
                    {
                        Entity.SlotStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SlotStartDate);
                }
            }
        }
        public DateTime? SlotEndDate
        {
            get { return Entity?.SlotEndDate; }
            set
            {
                if (Entity != null)
                {
                    // Boxed nullable comparison: null against null counts as equal, and two dates
                    // with the same ticks are equal regardless of Kind.
                    if (!object.Equals(Entity.SlotEndDate, value))
                    {
                        Entity.SlotEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SlotEndDate);
                }
            }
        }
        public string SlotId
        {
            get { return Entity != null ? Entity.SlotId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SlotId, value))
                    {
                        Entity.SlotId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SlotId);
                }
            }
        }
        public string SlotDescription
        {
            get { return Entity != null ? Entity.SlotDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SlotDescription, value))
                    {
                        Entity.SlotDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SlotDescription);
                }
            }
        }
        public int? LOC
        {
            get { return Entity?.LOC; }
            set
            {
                if (Entity != null)
                {
                    // Compared by numeric value after boxing, so reassigning the same number does
                    // not call AddConditionalIsDirty.
                    if (!object.Equals(Entity.LOC, value))
                    {
                        Entity.LOC = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LOC);
                }
            }
        }
        public string LOCUnit
        {
            get { return Entity != null ? Entity.LOCUnit : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LOCUnit, value))
                    {
                        Entity.LOCUnit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LOCUnit);
                }
            }
        }
        /// <summary>
        /// Stored exactly as given, with no trimming or blank check.
        /// </summary>
        public string RelieverCrewId
        {
            get { return Entity != null ? Entity.RelieverCrewId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RelieverCrewId, value))
                    {
                        Entity.RelieverCrewId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RelieverCrewId);
                }
            }
        }
        public string RelieverServiceId
        {
            get { return Entity != null ? Entity.RelieverServiceId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RelieverServiceId, value))
                    {
                        Entity.RelieverServiceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RelieverServiceId);
                }
            }
        }
        #endregion
    }
}
