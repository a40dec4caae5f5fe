/*
 * Wraps a MODigitalPresenceDetail entity so WPF bindings can read and edit a crew member's digital
 * presence record, with each bindable property forwarding to the matching entity field. A setter
 * only writes when an entity is present. It calls AddConditionalIsDirty only when the value
 * actually changes, and then raises a change notification. CrewFullName is the exception: it is
 * kept in its own field, is computed once by OnInitialised at the end of each constructor, and is
 * not recalculated when the name properties change later.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model;
using EvraTo.Contracts.Custom.Crew;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class MODigitalPresenceDetailViewModel : BaseEntityWrapper<MODigitalPresenceDetail>
    {
        #region Properties
        /// <summary>
        /// The getter returns null instead of throwing when no entity is wrapped; the string and
        /// date properties below all use the same null-conditional read.
        /// </summary>
        public string CrewId
        {
            get
            {
                return this.Entity?.CrewId;
            }
            set
            {
                // With no entity, the assignment is dropped silently and no notification is
                // raised, so the property keeps reading null.
                if (this.Entity != null)
                {
                    // object.Equals treats two nulls as equal and compares strings by value, so
                    // re-entering the same text does not mark the wrapper dirty.
                    if (!object.Equals(this.Entity.CrewId, value))
                    {
                        this.Entity.CrewId = value;
                        this.AddConditionalIsDirty();
                    }
                    // This is raised on every assignment while an entity exists, including
                    // unchanged values; only the dirty marking is skipped for those.
                    RaisePropertyChanged(() => this.CrewId);
                }
            }
        }

        public string PCN
        {
            get
            {
                return this.Entity?.PCN;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PCN, value))
                    {
                        this.Entity.PCN = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PCN);
                }
            }
        }

        /// <summary>
        /// Changing this, CrewMiddleName or CrewLastName does not update CrewFullName, which keeps
        /// the text built in OnInitialised.
        /// </summary>
        public string CrewFirstName
        {
            get
            {
                return this.Entity?.CrewFirstName;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewFirstName, value))
                    {
                        this.Entity.CrewFirstName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CrewFirstName);
                }
            }
        }

        public string CrewMiddleName
        {
            get
            {
                return this.Entity?.CrewMiddleName;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewMiddleName, value))
                    {
                        this.Entity.CrewMiddleName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CrewMiddleName);
                }
            }
        }

        public string CrewLastName
        {
            get
            {
                return this.Entity?.CrewLastName;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewLastName, value))
                    {
                        this.Entity.CrewLastName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CrewLastName);
                }
            }
        }

        public string RankDescription
        {
            get
            {
                return this.Entity?.RankDescription;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RankDescription, value))
                    {
                        this.Entity.RankDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RankDescription);
                }
            }
        }

        public string CurrentStatus
        {
            get
            {
                return this.Entity?.CurrentStatus;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CurrentStatus, value))
                    {
                        this.Entity.CurrentStatus = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CurrentStatus);
                }
            }
        }

        public string VesselId
        {
            get
            {
                return this.Entity?.VesselId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        public string VesselName
        {
            get
            {
                return this.Entity?.VesselName;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselName, value))
                    {
                        this.Entity.VesselName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselName);
                }
            }
        }

        /// <summary>
        /// For nullable dates, object.Equals boxes both sides, so null equals null and two values
        /// compare by DateTime equality, which looks at ticks only and ignores Kind.
        /// </summary>
        public DateTime? RegisteredOn
        {
            get
            {
                return this.Entity?.RegisteredOn;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RegisteredOn, value))
                    {
                        this.Entity.RegisteredOn = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RegisteredOn);
                }
            }
        }

        public DateTime? UpdatedOn
        {
            get
            {
                return this.Entity?.UpdatedOn;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.UpdatedOn, value))
                    {
                        this.Entity.UpdatedOn = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.UpdatedOn);
                }
            }
        }

        public bool IsCrewLock
        {
            get
            {
                // Falls back to false when there is no entity, so this non-nullable flag never
                // surfaces a null.
                return this.Entity?.IsCrewLock ?? false;
            }
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals boxes both bools here but still compares them by value, so the
                    // dirty rule matches the other properties.
                    if (!object.Equals(this.Entity.IsCrewLock, value))
                    {
                        this.Entity.IsCrewLock = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsCrewLock);
                }
            }
        }

        /// <summary>
        /// Backing store for CrewFullName. It lives on the view model rather than the entity, so
        /// the value is never written into the entity.
        /// </summary>
        private string _crewFullName;

        #endregion

        #region Constructor(s)

        /// <summary>
        /// Creates a new MODigitalPresenceDetail to wrap and passes isStartMarkingDirty plus fixed
        /// true flags to the base. CrewFullName is then built from whatever names the new entity
        /// holds.
        /// </summary>
        public MODigitalPresenceDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new MODigitalPresenceDetail(), context, true, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }

        /// <summary>
        /// Wraps an existing entity using the base constructor's default options, then derives
        /// CrewFullName from the names already stored on it.
        /// </summary>
        public MODigitalPresenceDetailViewModel(MODigitalPresenceDetail entity, INavigationContext context)
            : base(entity, context)
        {
            this.OnInitialised();
        }
        #endregion

        #region Method(s)
        /// <summary>
        /// Must run after the base constructor has set Entity, because it reads the name properties
        /// through it; both constructors call it as their last step.
        /// </summary>
        private void OnInitialised()
        {
            // Needs non-blank last and first names, otherwise the result is an empty string. The
            // format is last name, comma, middle name, space, first name: last Smith, middle Lee,
            // first John gives "Smith, Lee John". A null middle name concatenates as empty and
            // leaves a double space, giving "Smith,  John".
            CrewFullName = !(string.IsNullOrWhiteSpace(CrewLastName) || string.IsNullOrWhiteSpace(CrewFirstName)) ? CrewLastName + ", " + CrewMiddleName + " " + CrewFirstName : "";
            
        }
        #endregion

        public string CrewFullName
        {
            get { return _crewFullName; }
            // This setter has no equality check, so it raises the notification on every
            // assignment, and it never calls AddConditionalIsDirty.
            set
            {
                _crewFullName = value;
                RaisePropertyChanged(() => CrewFullName);
            }
        }
    }
}
