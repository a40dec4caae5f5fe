/*
 * Wraps an on-board crew personal detail entity for data binding, passing each property straight
 * through to the wrapped Entity and adding two values used only for display. While no Entity is
 * attached, every pass-through getter returns its type's empty value (null, false or 0), and every
 * setter ignores the assignment. A setter that gets a new value writes it to the entity and calls
 * AddConditionalIsDirty before RaisePropertyChanged. A setter that gets an unchanged value still
 * raises the notification. OnInitialised derives Age from DateOfBirth and CrewFullName from the
 * three name parts, and keeps both in the view model's own fields rather than on the entity.
 */
using System;
using EvraTo.Contracts.Custom.CrewOnBoard;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Class to wrap entity with additional properties for UI usage.
    /// </summary>
    public class OBCrewPersonalDetailViewModel : BaseEntityWrapper<OBCrewPersonalDetail>
    {

        #region Properties
        /// <summary>
        /// Field CrewId.
        /// </summary>
        public string CrewId
        {
            // Returns null instead of throwing while no entity is wrapped, so a bound field shows
            // empty until Entity is set.
            get { return Entity == null ? null : Entity.CrewId; }
            set
            {
                // Without an entity there is nowhere to store the value, so the assignment is
                // dropped and no change notification is raised either.
                if (Entity == null)
                    return;

                // object.Equals treats two nulls as equal and compares strings by content, so
                // entering the same text again neither rewrites the entity nor touches dirty
                // tracking.
                if (!object.Equals(Entity.CrewId, value))
                {
                    Entity.CrewId = value;
                    // Only a value that differs from the entity's reaches the inherited
                    // AddConditionalIsDirty, so assigning the value already stored has no effect
                    // on dirty tracking.
                    AddConditionalIsDirty();
                }

                // This sits outside the change check, so listeners are notified even when the
                // value was equal and nothing was written. The same order (write, mark dirty,
                // notify) repeats in every entity-backed property below.
                RaisePropertyChanged(() => CrewId);
            }
        }
        /// <summary>
        /// Field Rank.
        /// </summary>
        public string Rank
        {
            get { return Entity == null ? null : Entity.Rank; }
            set
            {
                if (Entity == null)
                    return;

                if (!object.Equals(Entity.Rank, value))
                {
                    Entity.Rank = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => Rank);
            }
        }
        /// <summary>
        /// Field DateOfBirth.
        /// </summary>
        public DateTime? DateOfBirth
        {
            // DateOfBirth is the only input to the Age calculation in OnInitialised, but changing
            // it through this setter does not recompute Age.
            get { return Entity == null ? null : Entity.DateOfBirth; }
            set
            {
                if (Entity == null)
                    return;

                // For a nullable DateTime, object.Equals compares the boxed values, so two nulls
                // are equal and two dates match only when their ticks are identical, time of day
                // included.
                if (!object.Equals(Entity.DateOfBirth, value))
                {
                    Entity.DateOfBirth = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => DateOfBirth);
            }
        }
        /// <summary>
        /// Field Nationality.
        /// </summary>
        public string Nationality
        {
            get { return Entity == null ? null : Entity.Nationality; }
            set
            {
                if (Entity == null)
                    return;

                if (!object.Equals(Entity.Nationality, value))
                {
                    Entity.Nationality = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => Nationality);
            }
        }
        /// <summary>
        /// Field PCN.
        /// </summary>
        public string PCN
        {
            get { return Entity == null ? null : Entity.PCN; }
            set
            {
                if (Entity == null)
                    return;

                if (!object.Equals(Entity.PCN, value))
                {
                    Entity.PCN = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => PCN);
            }
        }
        /// <summary>
        /// Field CrewStatus.
        /// </summary>
        public string CrewStatus
        {
            get { return Entity == null ? null : Entity.CrewStatus; }
            set
            {
                if (Entity == null)
                    return;

                if (!object.Equals(Entity.CrewStatus, value))
                {
                    Entity.CrewStatus = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CrewStatus);
            }
        }
        /// <summary>
        /// Field FirstName.
        /// </summary>
        public string FirstName
        {
            // FirstName, LastName and MiddleName are the parts that OnInitialised joins into
            // CrewFullName. A later edit through these setters leaves CrewFullName as it was.
            get { return Entity == null ? null : Entity.FirstName; }
            set
            {
                if (Entity == null)
                    return;

                if (!object.Equals(Entity.FirstName, value))
                {
                    Entity.FirstName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => FirstName);
            }
        }
        /// <summary>
        /// Field LastName.
        /// </summary>
        public string LastName
        {
            get { return Entity == null ? null : Entity.LastName; }
            set
            {
                if (Entity == null)
                    return;

                if (!object.Equals(Entity.LastName, value))
                {
                    Entity.LastName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => LastName);
            }
        }
        /// <summary>
        /// Field MiddleName.
        /// </summary>
        public string MiddleName
        {
            get { return Entity == null ? null : Entity.MiddleName; }
            set
            {
                if (Entity == null)
                    return;

                if (!object.Equals(Entity.MiddleName, value))
                {
                    Entity.MiddleName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => MiddleName);
            }
        }
        /// <summary>
        /// Field Title.
        /// </summary>
        public string Title
        {
            get { return Entity == null ? null : Entity.Title; }
            set
            {
                if (Entity == null)
                    return;

                if (!object.Equals(Entity.Title, value))
                {
                    Entity.Title = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => Title);
            }
        }
        /// <summary>
        /// Field PlaceOfBirth.
        /// </summary>
        public string PlaceOfBirth
        {
            get { return Entity == null ? null : Entity.PlaceOfBirth; }
            set
            {
                if (Entity == null)
                    return;

                if (!object.Equals(Entity.PlaceOfBirth, value))
                {
                    Entity.PlaceOfBirth = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => PlaceOfBirth);
            }
        }
        /// <summary>
        /// Field CountryOfOrigin.
        /// </summary>
        public string CountryOfOrigin
        {
            get { return Entity == null ? null : Entity.CountryOfOrigin; }
            set
            {
                if (Entity == null)
                    return;

                if (!object.Equals(Entity.CountryOfOrigin, value))
                {
                    Entity.CountryOfOrigin = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CountryOfOrigin);
            }
        }
        /// <summary>
        /// Field Gender.
        /// </summary>
        public string Gender
        {
            get { return Entity == null ? null : Entity.Gender; }
            set
            {
                if (Entity == null)
                    return;

                if (!object.Equals(Entity.Gender, value))
                {
                    Entity.Gender = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => Gender);
            }
        }
        /// <summary>
        /// Field NearestAirport.
        /// </summary>
        public string NearestAirport
        {
            get { return Entity == null ? null : Entity.NearestAirport; }
            set
            {
                if (Entity == null)
                    return;

                if (!object.Equals(Entity.NearestAirport, value))
                {
                    Entity.NearestAirport = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => NearestAirport);
            }
        }
        /// <summary>
        /// Field CompanyJoined.
        /// </summary>
        public DateTime? CompanyJoined
        {
            get { return Entity == null ? null : Entity.CompanyJoined; }
            set
            {
                if (Entity == null)
                    return;

                if (!object.Equals(Entity.CompanyJoined, value))
                {
                    Entity.CompanyJoined = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CompanyJoined);
            }
        }
        /// <summary>
        /// Field CrewingOffice.
        /// </summary>
        public string CrewingOffice
        {
            get { return Entity == null ? null : Entity.CrewingOffice; }
            set
            {
                if (Entity == null)
                    return;

                if (!object.Equals(Entity.CrewingOffice, value))
                {
                    Entity.CrewingOffice = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CrewingOffice);
            }
        }
        /// <summary>
        /// Field Height.
        /// </summary>
        public int? Height
        {
            // No range check is made, so any int, including 0 or a negative number, is passed to
            // the entity exactly as entered, and null clears it.
            get { return Entity == null ? null : Entity.Height; }
            set
            {
                if (Entity == null)
                    return;

                if (!object.Equals(Entity.Height, value))
                {
                    Entity.Height = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => Height);
            }
        }
        /// <summary>
        /// Field Weight.
        /// </summary>
        public int? Weight
        {
            get { return Entity == null ? null : Entity.Weight; }
            set
            {
                if (Entity == null)
                    return;

                if (!object.Equals(Entity.Weight, value))
                {
                    Entity.Weight = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => Weight);
            }
        }
        /// <summary>
        /// Field ShoeSize.
        /// </summary>
        public int? ShoeSize
        {
            get { return Entity == null ? null : Entity.ShoeSize; }
            set
            {
                if (Entity == null)
                    return;

                if (!object.Equals(Entity.ShoeSize, value))
                {
                    Entity.ShoeSize = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ShoeSize);
            }
        }
        /// <summary>
        /// Field BoilerSuit.
        /// </summary>
        public EvraTo.DataServices.Shared.Enumerations.Crew.ClothingSize? BoilerSuit
        {
            get { return Entity == null ? null : Entity.BoilerSuit; }
            set
            {
                if (Entity == null)
                    return;

                // The nullable enum is boxed for object.Equals, so going from null to any size,
                // from a size to null, or between two sizes all count as changes.
                if (!object.Equals(Entity.BoilerSuit, value))
                {
                    Entity.BoilerSuit = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => BoilerSuit);
            }
        }
        /// <summary>
        /// Field VesselId.
        /// </summary>
        public string VesselId
        {
            get { return Entity == null ? null : Entity.VesselId; }
            set
            {
                if (Entity == null)
                    return;

                if (!object.Equals(Entity.VesselId, value))
                {
                    Entity.VesselId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => VesselId);
            }
        }
        /// <summary>
        /// Field NatId.
        /// </summary>
        public string NatId
        {
            get { return Entity == null ? null : Entity.NatId; }
            set
            {
                if (Entity == null)
                    return;

                if (!object.Equals(Entity.NatId, value))
                {
                    Entity.NatId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => NatId);
            }
        }
        /// <summary>
        /// Field Active.
        /// </summary>
        public bool Active
        {
            // Unlike the nullable properties, a missing entity reads as false here, which a
            // binding cannot tell apart from an entity whose Active is false.
            get { return Entity == null ? false : Entity.Active; }
            set
            {
                if (Entity == null)
                    return;

                if (!object.Equals(Entity.Active, value))
                {
                    Entity.Active = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => Active);
            }
        }
        /// <summary>
        /// Field SasId.
        /// </summary>
        public Int32 SasId
        {
            // A missing entity reads as 0, which looks the same as an entity whose SasId is 0.
            get { return Entity == null ? 0 : Entity.SasId; }
            set
            {
                if (Entity == null)
                    return;

                if (!object.Equals(Entity.SasId, value))
                {
                    Entity.SasId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => SasId);
            }
        }
        /// <summary>
        /// Field ContractId.
        /// </summary>
        public string ContractId
        {
            get { return Entity == null ? null : Entity.ContractId; }
            set
            {
                if (Entity == null)
                    return;

                if (!object.Equals(Entity.ContractId, value))
                {
                    Entity.ContractId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ContractId);
            }
        }

        /// <summary>
        /// Field PayCentreId.
        /// </summary>
        public string PayCentreId
        {
            // PayCentreId and PayCentre are separate entity fields, and setting one does not
            // update the other.
            get { return Entity == null ? null : Entity.PayCentreId; }
            set
            {
                if (Entity == null)
                    return;

                if (!object.Equals(Entity.PayCentreId, value))
                {
                    Entity.PayCentreId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => PayCentreId);
            }
        }

        /// <summary>
        /// Field IsInAPS.
        /// </summary>
        public Nullable<bool> IsInAPS
        {
            // IsInAPS has three states: true, false, and null, where null comes either from a
            // missing entity or from an entity value that was never set.
            get { return Entity == null ? null : Entity.IsInAPS; }
            set
            {
                if (Entity == null)
                    return;

                if (!object.Equals(Entity.IsInAPS, value))
                {
                    Entity.IsInAPS = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => IsInAPS);
            }
        }

        /// <summary>
        /// Field PayCentre.
        /// </summary>
        public string PayCentre
        {
            get { return Entity == null ? null : Entity.PayCentre; }
            set
            {
                if (Entity == null)
                    return;

                if (!object.Equals(Entity.PayCentre, value))
                {
                    Entity.PayCentre = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => PayCentre);
            }
        }

        #endregion

        #region Member Variable
        /// <summary>
        /// Backing field for a derived value held only in the view model. It starts at 0 and keeps
        /// its value when OnInitialised finds no DateOfBirth.
        /// </summary>
        private int _age;
        public int Age
        {
            get { return _age; }
            // Set stores the value and notifies through the inherited helper. Age is never written
            // to the entity, and the AddConditionalIsDirty call made by the entity-backed setters
            // is not made here.
            set { Set(()=>Age,ref _age, value); }
        }

        /// <summary>
        /// Display name built by OnInitialised. Like Age, it is kept only in this view model and
        /// never written to the entity.
        /// </summary>
        private string _crewFullName;
        public string CrewFullName
        {
            get { return _crewFullName; }
            set { Set(()=>CrewFullName,ref _crewFullName, value); }
        }

        #endregion

        #region VM Helping Methods

        /// <summary>
        /// Computes both derived values from the entity-backed properties as they are at the time
        /// of the call, so it has to run after Entity is attached. With no entity, DateOfBirth and
        /// all three name parts read as null.
        /// </summary>
        private void OnInitialised(){
            // Without a birth date, Age is left untouched rather than reset, so it keeps 0 or
            // whatever an earlier call stored.
            if (DateOfBirth.HasValue)
            {
                // Now includes the time of day while the birth date is cut to midnight, so the day
                // count carries a fraction that Truncate later drops.
                var currentDate = DateTime.Now;

                // Divides the elapsed days by 365.242199 and truncates to whole years. For
                // example, 8765 days gives about 23.998, so 23, while 8766 days gives about
                // 24.0005, so 24.
                this.Age = Convert.ToInt32(Math.Truncate(currentDate.Subtract(DateOfBirth.Value.Date).TotalDays / 365.242199));
            }
            // Produces "LastName, FirstName MiddleName". String concatenation turns null parts
            // into empty text, so a missing middle name leaves a trailing space, and a record with
            // no names at all gives a comma followed by two spaces.
            this.CrewFullName = this.LastName + ", " + this.FirstName + " " + this.MiddleName;
        }

        #endregion
    }
}
