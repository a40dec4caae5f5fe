/*
 * Wraps a VesselSummary entity for binding. Each entity-backed property reads through to Entity,
 * and on a real change it writes back and conditionally marks the wrapper dirty. It raises a
 * change notification whenever an entity is present. VesselAge is the one value held in the
 * wrapper itself, in a backing field, and OnInitialised computes it from VesselBuildYear rather
 * than storing it in the entity. Changing VesselBuildYear through its setter does not recompute
 * the age; only OnInitialised does, so the two can differ until it runs again.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using GalaSoft.MvvmLight.Command;
    using System;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.DataServices.Shared.Contracts.Vessel;
    using EvraTo.Contracts;

    // Wrapper classes are placed in all BaseEntityWrapper classes which edits the Entity.
    // Wrappers are the extensions of the entities which will update values of entity.
    public partial class VesselSummaryViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.DataServices.Shared.Contracts.Vessel.VesselSummary>
    {
        #region Constructors



        #endregion

        #region Backup Fields       

        /// <summary>
        /// Held outside the entity, so setting VesselAge neither changes the VesselSummary nor
        /// marks anything dirty.
        /// </summary>
        private int _vesselAge;

        #endregion

        #region Properties
        public string VesselId
        {
            // Returns null when there is no entity, the same as an entity whose VesselId is null,
            // so a view cannot tell the two apart.
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                 // Writes to a wrapper without an entity are dropped and raise no notification.
                 if (Entity != null)
                {
                    // Value comparison through object.Equals: setting the same id string again
                    // skips both the write and the dirty mark.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        // The entity itself is changed; the wrapper keeps no copy of the value.
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised on every assignment while an entity exists, changed or not, so bound
                    // controls refresh.
                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        public string VesselName
        {
            get { return Entity != null ? Entity.VesselName : null; }
            set
            {
                 if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselName);
                }
            }
        }

        public string InternationalMaritimeOrganizationNumber
        {
            get { return Entity != null ? Entity.InternationalMaritimeOrganizationNumber : null; }
            set
            {
                 if (Entity != null)
                {
                    if (!object.Equals(Entity.InternationalMaritimeOrganizationNumber, value))
                    {
                        Entity.InternationalMaritimeOrganizationNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InternationalMaritimeOrganizationNumber);
                }
            }
        }

        public string VesselType
        {
            get { return Entity != null ? Entity.VesselType : null; }
            set
            {
                 if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselType, value))
                    {
                        Entity.VesselType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselType);
                }
            }
        }

        /// <summary>
        /// VesselTypeId and VesselType are separate entity fields; setting one here does not update
        /// the other.
        /// </summary>
        public string VesselTypeId
        {
            get { return Entity != null ? Entity.VesselTypeId : null; }
            set
            {
                 if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselTypeId, value))
                    {
                        Entity.VesselTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselTypeId);
                }
            }
        }

        /// <summary>
        /// As with the vessel type pair, CountryId and CountryName are set independently of each
        /// other.
        /// </summary>
        public string CountryId
        {
            get { return Entity != null ? Entity.CountryId : null; }
            set
            {
                 if (Entity != null)
                {
                    if (!object.Equals(Entity.CountryId, value))
                    {
                        Entity.CountryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CountryId);
                }
            }
        }

        public string CountryName
        {
            get { return Entity != null ? Entity.CountryName : null; }
            set
            {
                 if (Entity != null)
                {
                    if (!object.Equals(Entity.CountryName, value))
                    {
                        Entity.CountryName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CountryName);
                }
            }
        }

        /// <summary>
        /// Nullable tonnage: both a missing entity and an unset value read as null rather than 0.
        /// </summary>
        public int? VesselDeadWeightTonnage
        {
            get { return Entity != null ? Entity.VesselDeadWeightTonnage : default(int?); }
            set
            {
                 if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselDeadWeightTonnage, value))
                    {
                        Entity.VesselDeadWeightTonnage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselDeadWeightTonnage);
                }
            }
        }

        /// <summary>
        /// object.Equals on the boxed floats compares exact values with no tolerance, so any
        /// difference, however small, counts as a change. NaN assigned over NaN counts as equal and
        /// is not written.
        /// </summary>
        public float? GrossTon
        {
            get { return Entity != null ? Entity.GrossTon : default(float?); }
            set
            {
                 if (Entity != null)
                {
                    if (!object.Equals(Entity.GrossTon, value))
                    {
                        Entity.GrossTon = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.GrossTon);
                }
            }
        }


        public string ManagementOfficeType
        {
            get { return Entity != null ? Entity.ManagementOfficeType : null; }
            set
            {
                 if (Entity != null)
                {
                    if (!object.Equals(Entity.ManagementOfficeType, value))
                    {
                        Entity.ManagementOfficeType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ManagementOfficeType);
                }
            }
        }

        /// <summary>
        /// Crew count as a nullable int; with no entity it reads null and writes are ignored.
        /// </summary>
        public int? NumberOfCrewOnBoard
        {
            get { return Entity != null ? Entity.NumberOfCrewOnBoard : default(int?); }
            set
            {
                 if (Entity != null)
                {
                    if (!object.Equals(Entity.NumberOfCrewOnBoard, value))
                    {
                        Entity.NumberOfCrewOnBoard = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.NumberOfCrewOnBoard);
                }
            }
        }


        /// <summary>
        /// Holds a full date, not just a year; OnInitialised subtracts it from the current time to
        /// get VesselAge, but this setter does not trigger that calculation.
        /// </summary>
        public DateTime? VesselBuildYear
        {
            get { return Entity != null ? Entity.VesselBuildYear : default(DateTime?); }
            set
            {
                 if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselBuildYear, value))
                    {
                        Entity.VesselBuildYear = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselBuildYear);
                }
            }
        }

        public string FleetPersonnelManager
        {
            get { return Entity != null ? Entity.FleetPersonnelManager : null; }
            set
            {
                 if (Entity != null)
                {
                    if (!object.Equals(Entity.FleetPersonnelManager, value))
                    {
                        Entity.FleetPersonnelManager = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FleetPersonnelManager);
                }
            }
        }


        public string TechnicalOfficeName
        {
            get { return Entity != null ? Entity.TechnicalOfficeName : null; }
            set
            {
                 if (Entity != null)
                {
                    if (!object.Equals(Entity.TechnicalOfficeName, value))
                    {
                        Entity.TechnicalOfficeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TechnicalOfficeName);
                }
            }
        }

        public string CrewingOfficeName
        {
            get { return Entity != null ? Entity.CrewingOfficeName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewingOfficeName, value))
                    {
                        Entity.CrewingOfficeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CrewingOfficeName);
                }
            }
        }

        public string VesselClientName
        {
            get { return Entity != null ? Entity.VesselClientName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselClientName, value))
                    {
                        Entity.VesselClientName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselClientName);
                }
            }
        }

        public string VesselSuperintendent
        {
            get { return Entity != null ? Entity.VesselSuperintendent : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselSuperintendent, value))
                    {
                        Entity.VesselSuperintendent = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselSuperintendent);
                }
            }
        }

        public string VesselCrewManager
        {
            get { return Entity != null ? Entity.VesselCrewManager : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselCrewManager, value))
                    {
                        Entity.VesselCrewManager = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselCrewManager);
                }
            }
        }

        /// <summary>
        /// A plain bool: with no entity it reads false, the same as a stored false, and a write is
        /// dropped.
        /// </summary>
        public bool IsAlcoholProhibited
        {
            get { return Entity != null ? Entity.IsAlcoholProhibited : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsAlcoholProhibited, value))
                    {
                        Entity.IsAlcoholProhibited = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsAlcoholProhibited);
                }
            }
        }


        /// <summary>
        /// Compared with value equality like the other string fields; null and empty string count
        /// as different values, so switching between them marks dirty.
        /// </summary>
        public string WageGroupTypeId
        {
            get { return Entity != null ? Entity.WageGroupTypeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WageGroupTypeId, value))
                    {
                        Entity.WageGroupTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.WageGroupTypeId);
                }
            }
        }


        public string ECDISModel
        {
            get { return Entity != null ? Entity.ECDISModel : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ECDISModel, value))
                    {
                        Entity.ECDISModel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ECDISModel);
                }
            }
        }

        public string ConfigurationType
        {
            get { return Entity != null ? Entity.ConfigurationType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ConfigurationType, value))
                    {
                        Entity.ConfigurationType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ConfigurationType);
                }
            }
        }


        /// <summary>
        /// Returns false with no entity; assigning the current value does not write it but still
        /// raises the notification.
        /// </summary>
        public bool IsForwardPlanningApplicable
        {
            get { return Entity != null ? Entity.IsForwardPlanningApplicable : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsForwardPlanningApplicable, value))
                    {
                        Entity.IsForwardPlanningApplicable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsForwardPlanningApplicable);
                }
            }
        }


        public bool IsOptimiserEnabled
        {
            get { return Entity != null ? Entity.IsOptimiserEnabled : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsOptimiserEnabled, value))
                    {
                        Entity.IsOptimiserEnabled = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsOptimiserEnabled);
                }
            }
        }

        public string VesselGenType
        {
            get { return Entity != null ? Entity.VesselGenType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselGenType, value))
                    {
                        Entity.VesselGenType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselGenType);
                }
            }
        }



        #endregion

        #region Command Methods      

        /// <summary>
        /// Days is the whole-day count of the difference, and dividing by 365.25 averages in leap
        /// years. A build date in the future gives a negative span: 100 days ahead is -100 / 365.25
        /// = -0.27, which floors to -1, not 0. The result passes through Convert.ToInt16 before
        /// being stored as an int. DateTime.Now is local time, so the age follows the machine's
        /// clock.
        /// </summary>
        private void OnInitialised() 
        {
            // Example: 3,653 days / 365.25 = 10.001, which is floored to 10; 3,835 days / 365.25
            // = 10.5, which is also floored to 10, the whole years completed. A missing
            // build date gives age 0, not null.
            VesselAge = !VesselBuildYear.HasValue ? 0 : Convert.ToInt16(Math.Floor((DateTime.Now - Convert.ToDateTime(VesselBuildYear)).Days / 365.25));
        }

        #endregion

        #region Other Methods    

        #endregion

        /// <summary>
        /// Unlike the entity-backed properties, this setter has no equality check, so every
        /// assignment, even of the same age, raises a notification.
        /// </summary>
        public int VesselAge
        {
            // Reads only the backing field, which stays 0 until OnInitialised or a caller assigns
            // it.
            get { return _vesselAge; }
            set
            {
                _vesselAge = value;
                // The lambda form takes the name from the property itself, so renaming the
                // property keeps the raised name in step.
                RaisePropertyChanged(() => VesselAge);
            }
        }
    }

}
