/*
 * Exposes a CrewCRMemoDetails entity's fields as bindable properties, each one reading and writing
 * through the base class's Entity. Every property follows the same pattern. A read gives null when
 * there is no entity. A write is dropped when there is no entity. Otherwise a write that changes
 * the value stores it on the entity and calls AddConditionalIsDirty, and a change notification is
 * raised on any write. The class keeps no values of its own, so the entity is the only place data
 * lives.
 */
using System;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Adds only pass-through properties and a constructor to the base wrapper; nothing is cached
    /// here, so changes made directly to Entity show up on the next read.
    /// </summary>
    public class CrewCRMemoDetailsViewModel : BaseEntityWrapper<CrewCRMemoDetails>
    {
        /// <summary>
        /// The null check in the getter keeps bindings from throwing when no entity is attached;
        /// such a read yields null, just as an unset id would.
        /// </summary>
        public string CrqId
        {
            get { return Entity != null ? Entity.CrqId : null; }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals treats two nulls as equal and compares strings ordinally, so
                    // "a1" to "A1" is a change that calls AddConditionalIsDirty, while setting
                    // "a1" again is not.
                    if (!Object.Equals(Entity.CrqId, value))
                    {
                        Entity.CrqId = value;
                        AddConditionalIsDirty();
                    }

                    // Raised after any write while an entity exists, even an unchanged one, so
                    // bound controls refresh; with no entity the setter skips both storing and
                    // notifying.
                    RaisePropertyChanged(() => CrqId);
                }
            }
        }

        public string CrwId
        {
            get { return Entity != null ? Entity.CrwId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CrwId, value))
                    {
                        Entity.CrwId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwId);
                }
            }
        }

        public string CrqTypeDesc
        {
            get { return Entity != null ? Entity.CrqTypeDesc : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CrqTypeDesc, value))
                    {
                        Entity.CrqTypeDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrqTypeDesc);
                }
            }
        }

        public string RequirementDesc
        {
            get { return Entity != null ? Entity.RequirementDesc : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RequirementDesc, value))
                    {
                        Entity.RequirementDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RequirementDesc);
                }
            }
        }

        public string DocumentName
        {
            get { return Entity != null ? Entity.DocumentName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DocumentName, value))
                    {
                        Entity.DocumentName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DocumentName);
                }
            }
        }

        public string StatusDesc
        {
            get { return Entity != null ? Entity.StatusDesc : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.StatusDesc, value))
                    {
                        Entity.StatusDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StatusDesc);
                }
            }
        }

        /// <summary>
        /// StatusShortCode and StatusColorCode are stored exactly as given; nothing here keeps them
        /// in step with StatusDesc, so each must be set on its own.
        /// </summary>
        public string StatusShortCode
        {
            get { return Entity != null ? Entity.StatusShortCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.StatusShortCode, value))
                    {
                        Entity.StatusShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StatusShortCode);
                }
            }
        }

        public string StatusColorCode
        {
            get { return Entity != null ? Entity.StatusColorCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.StatusColorCode, value))
                    {
                        Entity.StatusColorCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StatusColorCode);
                }
            }
        }

        public int? TotalMemoCount
        {
            // new int?() is null, so without an entity the count reads as null rather than 0.
            get { return Entity != null ? Entity.TotalMemoCount : new int?(); }
            set
            {
                if (Entity != null)
                {
                    // Boxed nullable ints compare by value: writing 3 over 3 only notifies, while
                    // 3 to 4 or null to 0 stores the value and marks the wrapper dirty.
                    if (!Object.Equals(Entity.TotalMemoCount, value))
                    {
                        Entity.TotalMemoCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalMemoCount);
                }
            }
        }

        /// <summary>
        /// Stored independently of TotalMemoCount; a write to one never changes the other.
        /// </summary>
        public int? UnreadMemoCount
        {
            get { return Entity != null ? Entity.UnreadMemoCount : new int?(); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.UnreadMemoCount, value))
                    {
                        Entity.UnreadMemoCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UnreadMemoCount);
                }
            }
        }

        /// <summary>
        /// Hands the entity and context to the base unchanged; nothing here validates them, and
        /// whatever the base exposes as Entity is what every property reads and writes.
        /// </summary>
        public CrewCRMemoDetailsViewModel(CrewCRMemoDetails entity, INavigationContext context)
            : base(entity, context)
        {
        }
    }
}
