/*
 * Exposes one status-history record to data binding by reading and writing straight through to the
 * wrapped Entity, with no copy of the values kept here. Getters tolerate a missing Entity by
 * returning a fixed fallback for each type. Setters need Entity to be assigned first: before that
 * they neither store the value nor raise PropertyChanged. With Entity present, every setter raises
 * PropertyChanged, but only a real change updates Entity and calls AddConditionalIsDirty, so
 * assigning the current value again refreshes bindings without marking anything dirty.
 */
using System;
using EvraTo.Contracts.Custom.OfficeManagementOfChange;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ViewModel;
using OfficeMocStatusDetail = EvraTo.Framework.Common.Model.Marine.OfficeMoc.OfficeMocStatusDetail;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one entry in the change status history: who changed the status, their role, when, and
    /// whether it was escalated. The setters do nothing when Entity is null, and mark dirty only
    /// when the value actually changes.
    /// </summary>
    public class OfficeMocStatusDetailViewModel : BaseEntityWrapper<OfficeMocStatusDetail>
    {
        public string StatusDescription
        {
            get
            {
                // A null Entity and a null StatusDescription both come back as null, so a bound
                // view cannot tell them apart.
                return Entity == null ? null : Entity.StatusDescription;
            }
            set
            {
                if (Entity != null)
                {
                    // The static Equals copes with nulls: assigning null over null counts as
                    // unchanged. Assigning "Open" over "open" counts as a change, because string
                    // comparison here is ordinal and case-sensitive.
                    if (!Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => StatusDescription);
                }
            }
        }
        public MOCStatus MOCStatus
        {
            get
            {
                // With no Entity this returns MOCStatus.Open explicitly, not the enum default.
                return Entity == null ? MOCStatus.Open : Entity.MOCStatus;
            }
            set
            {
                if (Entity != null)
                {
                    // Enum Equals compares the underlying value, so selecting the same status
                    // again only raises PropertyChanged and leaves the dirty state alone.
                    if (!Entity.MOCStatus.Equals(value))
                    {
                        Entity.MOCStatus = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => MOCStatus);
                }
            }
        }
        public string UserDisplayName
        {
            get
            {
                return Entity == null ? null : Entity.UserDisplayName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UserDisplayName, value))
                    {
                        Entity.UserDisplayName = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => UserDisplayName);
                }
            }
        }
        public string Role
        {
            get
            {
                return Entity == null ? null : Entity.Role;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Role, value))
                    {
                        Entity.Role = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Role);
                }
            }
        }
        public DateTime UpdatedDate
        {
            get
            {
                // With no Entity this returns DateTime.MinValue, because the property is not
                // nullable.
                return Entity == null ? new DateTime() : Entity.UpdatedDate;
            }
            set
            {
                if (Entity != null)
                {
                    // Uses DateTime equality, which compares ticks only and ignores DateTimeKind,
                    // so the same instant in a different kind does not mark the wrapper dirty.
                    if (!Entity.UpdatedDate.Equals(value))
                    {
                        // A value that differs in ticks is stored exactly as given, including its
                        // Kind.
                        Entity.UpdatedDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => UpdatedDate);
                }
            }
        }
        public bool IsMocEscalated
        {
            get
            {
                // Without an Entity the record reads as not escalated, which a bound view cannot
                // tell apart from a real false.
                return Entity == null ? false : Entity.IsMocEscalated;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.IsMocEscalated.Equals(value))
                    {
                        Entity.IsMocEscalated = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsMocEscalated);
                }
            }
        }
        /// <summary>
        /// The four id properties below share one string pattern, and none of them checks format or
        /// emptiness. An empty string replacing null is stored and counted as a change.
        /// </summary>
        public string MelId
        {
            get
            {
                return Entity == null ? null : Entity.MelId;
            }
            set
            {
                if (Entity != null)
                {
                    // Example: with Entity.MelId "A1", assigning "A1" gives one PropertyChanged
                    // and no dirty mark. Assigning "A2" updates Entity, calls
                    // AddConditionalIsDirty, then raises PropertyChanged.
                    if (!Equals(Entity.MelId, value))
                    {
                        Entity.MelId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => MelId);
                }
            }
        }
        public string MoaId
        {
            get
            {
                return Entity == null ? null : Entity.MoaId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MoaId, value))
                    {
                        Entity.MoaId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => MoaId);
                }
            }
        }
        public string MaeId
        {
            get
            {
                return Entity == null ? null : Entity.MaeId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MaeId, value))
                    {
                        Entity.MaeId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => MaeId);
                }
            }
        }
        /// <summary>
        /// As with the other ids, a null Entity makes this setter a no-op. A value assigned before
        /// Entity is set is dropped, not held and applied later.
        /// </summary>
        public string ModId
        {
            get
            {
                return Entity == null ? null : Entity.ModId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ModId, value))
                    {
                        Entity.ModId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ModId);
                }
            }
        }
    }
}
