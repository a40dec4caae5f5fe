/*
 * Wraps a crew details record for binding, with each property reading from and writing to the
 * wrapped Entity and raising a change notification. Setters compare the incoming value with the
 * entity's value and call AddConditionalIsDirty only on a real change. CrewFullName is the one
 * value held outside the entity. SetDetails builds it from the three name parts, and setting those
 * parts does not update it. Each of the three constructors hands its entity to the base class
 * before calling OnInitialised.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Contracts.Custom.Crew;

    public partial class CrewMOMissingNOKCrewDetailsViewModel : BaseEntityWrapper<CrewMOMissingNOKCrewDetails>
    {
        /// <summary>
        /// Backing field for CrewFullName. It stays null until something assigns CrewFullName,
        /// because the name is never computed on read.
        /// </summary>
        private string _crewFullName;

        /// <summary>
        /// Formats the name as "SurName, ForeName MiddleName", for example "Smith, John Paul". A
        /// blank surname gives an empty string even when other names exist. A null forename or
        /// middle name becomes empty text, which leaves extra spaces.
        /// </summary>
        private void SetDetails()
        {
            // A surname made only of spaces also gives an empty result. With SurName "Smith",
            // ForeName "John" and MiddleName null, the result is "Smith, John " with a trailing
            // space. Assigning through CrewFullName raises its change notification.
            this.CrewFullName = string.IsNullOrWhiteSpace(this.SurName) ? string.Empty :
                this.SurName + ", " + this.ForeName + " " + this.MiddleName;
        }

        #region === Entity Properties ===

        /// <summary>
        /// Every entity property below follows this pattern. Without an entity, the getter returns
        /// null, or false for the bool flags, and the setter drops the value with no notification.
        /// </summary>
        public string CrewId
        {
            get
            {
                return Entity != null ? Entity.CrewId : null;
            }

            set
            {
                if (Entity != null)
                {
                    // The static Equals compares string contents, so assigning the same text again
                    // does not call AddConditionalIsDirty.
                    if (!Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value; AddConditionalIsDirty();
                    }
                    // This sits outside the change check, so setting an identical value still
                    // raises PropertyChanged; only the dirty mark is skipped.
                    RaisePropertyChanged(()=>CrewId);
                }
            }
        }

        /// <summary>
        /// Setting ForeName does not rebuild CrewFullName. SetDetails has to run again before the
        /// displayed full name changes.
        /// </summary>
        public string ForeName
        {
            get
            {
                return Entity != null ? Entity.ForeName : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ForeName, value))
                    {
                        Entity.ForeName = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>ForeName);
                }
            }
        }

        public string MiddleName
        {
            get
            {
                return Entity != null ? Entity.MiddleName : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MiddleName, value))
                    {
                        Entity.MiddleName = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>MiddleName);
                }
            }
        }

        /// <summary>
        /// SurName decides whether SetDetails produces any name at all, but changing it here leaves
        /// CrewFullName as it was.
        /// </summary>
        public string SurName
        {
            get
            {
                return Entity != null ? Entity.SurName : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SurName, value))
                    {
                        Entity.SurName = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>SurName);
                }
            }
        }


        public string PersonalCompanyNumber
        {
            get
            {
                return Entity != null ? Entity.PersonalCompanyNumber : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PersonalCompanyNumber, value))
                    {
                        Entity.PersonalCompanyNumber = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>PersonalCompanyNumber);
                }
            }
        }

        public string RankId
        {
            get
            {
                return Entity != null ? Entity.RankId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>RankId);
                }
            }
        }

        public string RankDescription
        {
            get
            {
                return Entity != null ? Entity.RankDescription : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>RankDescription);
                }
            }
        }

        public string CrewCurrentStatusId
        {
            get
            {
                return Entity != null ? Entity.CrewCurrentStatusId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewCurrentStatusId, value))
                    {
                        Entity.CrewCurrentStatusId = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>CrewCurrentStatusId);
                }
            }
        }

        public string CrewCurrentStatus
        {
            get
            {
                return Entity != null ? Entity.CrewCurrentStatus : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewCurrentStatus, value))
                    {
                        Entity.CrewCurrentStatus = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>CrewCurrentStatus);
                }
            }
        }

        public string VesselName
        {
            get
            {
                return Entity != null ? Entity.VesselName : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>VesselName);
                }
            }
        }

        /// <summary>
        /// Set when next-of-kin records exist but none of them is marked primary.
        /// </summary>
        public bool HasNOKButNoPrimaryNOK
        {
            get
            {
                // Without an entity, both next-of-kin flags read false, the same as a record where
                // neither condition holds.
                return Entity != null ? Entity.HasNOKButNoPrimaryNOK : false;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HasNOKButNoPrimaryNOK, value))
                    {
                        Entity.HasNOKButNoPrimaryNOK = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>HasNOKButNoPrimaryNOK);
                }
            }
        }

        /// <summary>
        /// Set when the crew member has no next-of-kin records at all.
        /// </summary>
        public bool HasNoNOK
        {
            get
            {
                return Entity != null ? Entity.HasNoNOK : false;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HasNoNOK, value))
                    {
                        Entity.HasNoNOK = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>HasNoNOK);
                }
            }
        }


        public bool IsCrewLock
        {
            get
            {
                return Entity != null ? Entity.IsCrewLock : false;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCrewLock, value))
                    {
                        Entity.IsCrewLock = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>IsCrewLock);
                }
            }
        }
        #endregion

        #region === Constructors ===

        /// <summary>
        /// Wraps a new, empty CrewMOMissingNOKCrewDetails, so any name fields are blank at
        /// construction time.
        /// </summary>
        public CrewMOMissingNOKCrewDetailsViewModel(INavigationContext context, bool isStartMarkingDirty) :
            base(new CrewMOMissingNOKCrewDetails(), context, true, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has received the new, empty entity, so OnInitialised
            // works on that entity.
            OnInitialised();
        }

        /// <summary>
        /// Uses the two-argument base constructor, so the flags that the other constructors pass
        /// explicitly are left to that constructor.
        /// </summary>
        public CrewMOMissingNOKCrewDetailsViewModel(CrewMOMissingNOKCrewDetails entity, INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        #endregion

        /// <summary>
        /// Unlike the entity properties, this value lives only in the view model. Setting it never
        /// touches the entity and never calls AddConditionalIsDirty.
        /// </summary>
        public string CrewFullName
        {
            get { return _crewFullName; }
            set
            {
                _crewFullName = value;
                // Raised on every assignment, because there is no equality check here.
                RaisePropertyChanged(() => CrewFullName);
            }
        }

        /// <summary>
        /// Same as the new-entity constructor, except that it wraps the given entity and passes
        /// false where that one passes true as the third base argument.
        /// </summary>
        public CrewMOMissingNOKCrewDetailsViewModel(CrewMOMissingNOKCrewDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
    }
}
