/*
 * Exposes one InvalidCrewContractResponse record to a view as bindable properties: identifiers,
 * crew names, vessel, status, rank and a contract count. Each getter reads through to the wrapped
 * entity and falls back to null, or 0 for the count, when no entity is attached. Each setter
 * writes to the entity only when the value differs, marks the wrapper dirty through
 * AddConditionalIsDirty for that case, and then raises a change notification for the property.
 * When no entity is attached, a setter neither writes, marks dirty nor notifies. The constructors
 * either wrap a supplied entity or create an empty one, and they pass different flags to the base
 * class for those two cases.
 */
using System;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class InvalidCrewContractResponseViewModel : BaseEntityWrapper<InvalidCrewContractResponse>
    {
        #region Public Properties

        /// <summary>
        /// Every property below follows the same read-through pattern, so a new field added to the
        /// entity should copy this shape to keep dirty tracking and notification consistent.
        /// </summary>
        public string SetId
        {
            get
            {
                if (this.Entity != null)
                {
                    return this.Entity.SetId;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                // Guarding on Entity lets the wrapper be bound before an entity exists; such
                // assignments are silently dropped.
                if (this.Entity != null)
                {
                    // The write and the dirty mark happen only on a real change; for example,
                    // assigning the same SetId string again leaves the wrapper's dirty state
                    // untouched.
                    if (!object.Equals(this.Entity.SetId, value))
                    {
                        this.Entity.SetId = value;
                        AddConditionalIsDirty();
                    }
                    // Notification fires even for an unchanged value, so listeners must tolerate
                    // repeated events with the same value.
                    this.RaisePropertyChanged(() => this.SetId);
                }
            }
        }

        public string PayId
        {
            get
            {
                if (this.Entity != null)
                {
                    return this.Entity.PayId;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PayId, value))
                    {
                        this.Entity.PayId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PayId);
                }
            }
        }

        /// <summary>
        /// Same pattern as above; CrewId is only copied here and is not checked against the other
        /// identifiers.
        /// </summary>
        public string CrewId
        {
            get
            {
                if (this.Entity != null)
                {
                    return this.Entity.CrewId;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewId, value))
                    {
                        this.Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewId);
                }
            }
        }

        public string VesselName
        {
            get
            {
                if (this.Entity != null)
                {
                    return this.Entity.VesselName;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselName, value))
                    {
                        this.Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselName);
                }
            }
        }

        /// <summary>
        /// The three name parts are kept separately. No combined display name is built in this
        /// class, so a view must join them itself.
        /// </summary>
        public string CrewForeName
        {
            get
            {
                if (this.Entity != null)
                {
                    return this.Entity.CrewForeName;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewForeName, value))
                    {
                        this.Entity.CrewForeName = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewForeName);
                }
            }
        }

        public string CrewMiddleName
        {
            get
            {
                if (this.Entity != null)
                {
                    return this.Entity.CrewMiddleName;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewMiddleName, value))
                    {
                        this.Entity.CrewMiddleName = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewMiddleName);
                }
            }
        }

        public string CrewLastName
        {
            get
            {
                if (this.Entity != null)
                {
                    return this.Entity.CrewLastName;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewLastName, value))
                    {
                        this.Entity.CrewLastName = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewLastName);
                }
            }
        }

        /// <summary>
        /// CrewStatus is a free string passed through unchanged; no allowed values are enforced
        /// here.
        /// </summary>
        public string CrewStatus
        {
            get
            {
                if (this.Entity != null)
                {
                    return this.Entity.CrewStatus;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewStatus, value))
                    {
                        this.Entity.CrewStatus = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewStatus);
                }
            }
        }

        /// <summary>
        /// The only non-string property, so its fallback differs from the others.
        /// </summary>
        public int ContractCount
        {
            get
            {
                if (this.Entity != null)
                {
                    return this.Entity.ContractCount;
                }
                else
                {
                    // Returning 0 when no entity is attached means a missing record and a record
                    // with zero contracts look the same to a binding.
                    return 0;
                }
            }
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals boxes both ints and compares by value, so for example writing
                    // 3 over 3 is treated as no change and does not mark the wrapper dirty.
                    if (!object.Equals(this.Entity.ContractCount, value))
                    {
                        this.Entity.ContractCount = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ContractCount);
                }
            }
        }

        public string RankDescription
        {
            get
            {
                if (this.Entity != null)
                {
                    return this.Entity.RankDescription;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RankDescription, value))
                    {
                        this.Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RankDescription);
                }
            }
        }

        #endregion Public Properties

        #region Constructor
        /// <summary>
        /// The convenience overload turns dirty marking on from the start, the same as the other
        /// context-only overload.
        /// </summary>
        public InvalidCrewContractResponseViewModel(InvalidCrewContractResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// The supplied entity is passed to the base class as is, with false as the third argument,
        /// which is the flag the context-only path sets to true.
        /// </summary>
        public InvalidCrewContractResponseViewModel(InvalidCrewContractResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        { 
        }

        public InvalidCrewContractResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// A new, empty InvalidCrewContractResponse is created here, so every string property reads
        /// null and ContractCount reads 0 until it is filled in.
        /// </summary>
        public InvalidCrewContractResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new InvalidCrewContractResponse(), context, true, isStartMarkingDirty)
        {
        }

        /// <summary>
        /// Runs the base parameterless constructor and passes no entity or navigation context from
        /// here.
        /// </summary>
        public InvalidCrewContractResponseViewModel()
        {
        }
        #endregion
    }
}
