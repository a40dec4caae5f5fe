/*
 * Exposes a CrewRequirementDetail record to data binding: nearly every public property reads and
 * writes the wrapped Entity, marks the wrapper dirty only when the value really changes, and
 * raises PropertyChanged on each set while an entity is present. The constructor hands the base
 * class a new CrewRequirementDetail and then derives view-only state from it: a status
 * description, a default contract length unit and a nationality flag. Two lazily built commands
 * act on the record. One loads crew planning previews for the berth asynchronously into
 * CrewPlanningDetailList; the other opens the vessel's crew list. Busy state and cancellation
 * tokens come from the base class and bracket each load, and Cleanup releases the loaded previews
 * and the cached commands before the base cleanup runs.
 */
#region Using
#region System
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
#endregion

#region System.Net

#endregion

#region System.Windows

#endregion

#region GalaSoft.MvvmLight
using GalaSoft.MvvmLight.Command; 
#endregion

#region Telerik.Windows.Controls.Navigation
 
#endregion

#region EvraTo (External References)
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Contracts;
using EvraTo.Framework.Resource.Shared;
using EvraTo.Framework.Resource.Crew;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.DataServices.Shared.Enumerations;
#endregion

#region EvraTo.Framework.Common (External References)
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
#endregion

#endregion End of Using

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewRequirementDetailViewModel : BaseEntityWrapper<CrewRequirementDetail>
    {
        /// <summary>
        /// Holds the loaded planning previews. This view model owns the collection, so
        /// CleanupCrewPlanningDetails calls the collection's Cleanup before dropping the reference.
        /// </summary>
        private SpecialisedObservableCollection<CrewPlanningPreviewViewModel> _crewPlanningDetailList;
        /// <summary>
        /// Written by CheckHasNationality from Entity.CrewNationalities, which sets the field
        /// directly rather than going through the HasNationality setter.
        /// </summary>
        private bool _hasNationality;
        /// <summary>
        /// Backing value for Nationalities. It is not stored on the entity, so changing it never
        /// marks the wrapper dirty.
        /// </summary>
        private string _nationalities;
        /// <summary>
        /// Filled in OnInitialised from RequirementStatusId. It is view-only and never written back
        /// to Entity.
        /// </summary>
        private string _requirementStatusDescription;
        private int _serialNumber;
        private List<string> _secondarySRMsList;
        #region Properties

        #region For Binding
        /// <summary>
        /// Every entity-backed property below has this shape. The getter returns the type's default
        /// when Entity is null. In that case the setter does nothing at all and raises no
        /// notification. With an entity present, the value is written and AddConditionalIsDirty is
        /// called only when Object.Equals reports a difference. PropertyChanged is still raised on
        /// every set, so assigning the same value refreshes bindings without dirtying the record.
        /// </summary>
        public string CrewPoolId
        {
            get
            {
                return Entity == null ? default(string) : Entity.CrewPoolId;
            }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals compares by value and treats two nulls as equal. Setting null
                    // over null, or "A" over "A", therefore skips both the write and the dirty
                    // mark.
                    if (!Object.Equals(Entity.CrewPoolId, value))
                    {
                        Entity.CrewPoolId = value;
                        AddConditionalIsDirty();
                    }

                    // Raised even when the value did not change. The lambda form keeps the
                    // notification name in step with the property name if the property is renamed.
                    RaisePropertyChanged(() => CrewPoolId);
                }
            }
        }

        public string PlanningCell
        {
            get
            {
                return Entity == null ? default(string) : Entity.PlanningCell;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PlanningCell, value))
                    {
                        Entity.PlanningCell = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PlanningCell);
                }
            }
        }

        /// <summary>
        /// Plain pass-through to the entity. Nothing in this class derives other values from it.
        /// </summary>
        public string RequirementId
        {
            get
            {
                return Entity == null ? default(string) : Entity.RequirementId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RequirementId, value))
                    {
                        Entity.RequirementId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RequirementId);
                }
            }
        }

        /// <summary>
        /// Stored separately from RankDescription. Setting one leaves the other as it was, so
        /// callers keep the pair consistent themselves.
        /// </summary>
        public string RankId
        {
            get
            {
                return Entity == null ? default(string) : Entity.RankId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankId);
                }
            }
        }

        /// <summary>
        /// Description text held alongside RankId. It is not looked up from the id here.
        /// </summary>
        public string RankDescription
        {
            get
            {
                return Entity == null ? default(string) : Entity.RankDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }

        /// <summary>
        /// Independent of NationalityDescription and of CrewNationalities. Changing it does not
        /// affect HasNationality.
        /// </summary>
        public string NationalityId
        {
            get
            {
                return Entity == null ? default(string) : Entity.NationalityId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.NationalityId, value))
                    {
                        Entity.NationalityId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NationalityId);
                }
            }
        }

        /// <summary>
        /// Paired with NationalityId in the same way RankDescription is paired with RankId. Both
        /// are stored as given.
        /// </summary>
        public string NationalityDescription
        {
            get
            {
                return Entity == null ? default(string) : Entity.NationalityDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.NationalityDescription, value))
                    {
                        Entity.NationalityDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NationalityDescription);
                }
            }
        }

        /// <summary>
        /// Read by CanOpenCrewList and OpenCrewList, and copied onto each loaded planning preview.
        /// A null, empty or whitespace id makes OpenCrewListCommand unable to execute.
        /// </summary>
        public string VesselId
        {
            get
            {
                return Entity == null ? default(string) : Entity.VesselId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// Passed with VesselId to the crew list navigation and stamped onto every planning preview
        /// returned by the load.
        /// </summary>
        public string VesselName
        {
            get
            {
                return Entity == null ? default(string) : Entity.VesselName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        /// <summary>
        /// Nullable. RequirementStatusDescription is derived from it only in OnInitialised, so this
        /// setter leaves the description unchanged.
        /// </summary>
        public int? RequirementStatusId
        {
            get
            {
                return Entity == null ? default(int?) : Entity.RequirementStatusId;
            }
            set
            {
                if (Entity != null)
                {
                    // For int? the boxed values are compared. For example, null to 5 counts as a
                    // change and marks dirty, while 5 to 5 does not.
                    if (!Object.Equals(Entity.RequirementStatusId, value))
                    {
                        Entity.RequirementStatusId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RequirementStatusId);
                }
            }
        }
         
        /// <summary>
        /// Sent as SvlId when planning previews are loaded. When it is null or whitespace, no
        /// request is made and CrewPlanningDetailList is not assigned.
        /// </summary>
        public string BerthId
        {
            get
            {
                return Entity == null ? default(string) : Entity.BerthId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.BerthId, value))
                    {
                        Entity.BerthId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BerthId);
                }
            }
        }

        /// <summary>
        /// Non-nullable, so without an entity it reads as 0 rather than null.
        /// </summary>
        public int NumberOfBerths
        {
            get
            {
                return Entity == null ? default(int) : Entity.NumberOfBerths;
            }
            set
            {
                if (Entity != null)
                {
                    // Both ints are boxed for Object.Equals. For example, writing 3 over 3 finds
                    // them equal, so only the notification fires.
                    if (!Object.Equals(Entity.NumberOfBerths, value))
                    {
                        Entity.NumberOfBerths = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NumberOfBerths);
                }
            }
        }

        /// <summary>
        /// Stored independently of ContractLengthUnit. Nothing here checks that the number and unit
        /// agree.
        /// </summary>
        public int ContractLengthValue
        {
            get
            {
                return Entity == null ? default(int) : Entity.ContractLengthValue;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ContractLengthValue, value))
                    {
                        Entity.ContractLengthValue = value; 
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ContractLengthValue);
                }
            }
        }
        /// <summary>
        /// Holds the unit as description text rather than an enum value. OnInitialised fills it
        /// with the Days description when it is blank.
        /// </summary>
        public string ContractLengthUnit
        {
            get
            {
                return Entity == null ? default(string) : Entity.ContractLengthUnit;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ContractLengthUnit, value))
                    {
                        Entity.ContractLengthUnit = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ContractLengthUnit);
                }
            }
        }

        /// <summary>
        /// Free text passed straight through. No trimming or length check happens here.
        /// </summary>
        public string Notes
        {
            get
            {
                return Entity == null ? default(string) : Entity.Notes;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Notes, value))
                    {
                        Entity.Notes = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Notes);
                }
            }
        }

        /// <summary>
        /// DateTime equality compares ticks only. Two values with the same ticks but a different
        /// Kind count as equal and do not mark the wrapper dirty.
        /// </summary>
        public DateTime? DateReceived
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.DateReceived;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DateReceived, value))
                    {
                        Entity.DateReceived = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DateReceived);
                }
            }
        }

        /// <summary>
        /// Compared the same way as DateReceived. Null to a date counts as a change; a date to the
        /// same date does not.
        /// </summary>
        public DateTime? JoiningDate
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.JoiningDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.JoiningDate, value))
                    {
                        Entity.JoiningDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JoiningDate);
                }
            }
        }

        /// <summary>
        /// A string, not a date. It is stored as given, and nothing here parses it or checks it
        /// against JoiningDate.
        /// </summary>
        public string ExactDateNeeded
        {
            get
            {
                return Entity == null ? default(string) : Entity.ExactDateNeeded;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ExactDateNeeded, value))
                    {
                        Entity.ExactDateNeeded = value;
                        AddConditionalIsDirty(); 
                    }

                    RaisePropertyChanged(() => ExactDateNeeded);
                }
            } 
        }

        /// <summary>
        /// Nullable id kept apart from ContractTypeDescription. Changing it does not refresh the
        /// description.
        /// </summary>
        public int? ContractTypeId
        {
            get
            {
                return Entity == null ? default(int?) : Entity.ContractTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ContractTypeId, value))
                    {
                        Entity.ContractTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ContractTypeId);
                }
            }
        }
        /// <summary>
        /// Description text paired with ContractTypeId and set independently of it.
        /// </summary>
        public string ContractTypeDescription
        {
            get
            {
                return Entity == null ? default(string) : Entity.ContractTypeDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ContractTypeDescription, value))
                    {
                        Entity.ContractTypeDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ContractTypeDescription);
                }
            }
        }

        /// <summary>
        /// Three states: null, true and false. Without an entity it reads as null. Changing between
        /// null and false counts as a change.
        /// </summary>
        public bool? CriticalRequirement
        {
            get
            {
                return Entity == null ? default(bool?) : Entity.CriticalRequirement;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CriticalRequirement, value))
                    {
                        Entity.CriticalRequirement = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CriticalRequirement);
                }
            } 
        }

        /// <summary>
        /// Non-nullable, so it reads as false when there is no entity.
        /// </summary>
        public bool USVisaRequired
        {
            get
            {
                return Entity == null ? default(bool) : Entity.USVisaRequired;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.USVisaRequired, value))
                    {
                        Entity.USVisaRequired = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => USVisaRequired);
                }
            } 
        }

        /// <summary>
        /// Held as text. No numeric parsing or formatting is applied in this class.
        /// </summary>
        public string Salary
        {
            get
            {
                return Entity == null ? default(string) : Entity.Salary;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Salary, value))
                    {
                        Entity.Salary = value; 
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Salary);
                }
            }
        }

        /// <summary>
        /// Plain pass-through. Like every other entity setter here, an actual change marks the
        /// wrapper dirty.
        /// </summary>
        public string AssignedRecruiter
        {
            get
            {
                return Entity == null ? default(string) : Entity.AssignedRecruiter;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AssignedRecruiter, value))
                    {
                        Entity.AssignedRecruiter = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AssignedRecruiter);
                }
            } 
        }

        /// <summary>
        /// Plain pass-through id with the same null-entity and dirty rules as CrewPoolId.
        /// </summary>
        public string SitId
        {
            get
            {
                return Entity == null ? default(string) : Entity.SitId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SitId, value))
                    {
                        Entity.SitId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SitId);
                }
            } 
        }

        public string CompanyName
        {
            get
            {
                return Entity == null ? default(string) : Entity.CompanyName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CompanyName, value))
                    {
                        Entity.CompanyName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CompanyName);
                }
            }
        }

        /// <summary>
        /// Free text stored as given.
        /// </summary>
        public string AdditionalLanguageRequirement
        {
            get
            {
                return Entity == null ? default(string) : Entity.AdditionalLanguageRequirement;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AdditionalLanguageRequirement, value))
                    {
                        Entity.AdditionalLanguageRequirement = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AdditionalLanguageRequirement);
                }
            } 
        }

        public string AdditionalBenefits
        {
            get
            {
                return Entity == null ? default(string) : Entity.AdditionalBenefits;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AdditionalBenefits, value))
                    {
                        Entity.AdditionalBenefits = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AdditionalBenefits);
                }
            } 
        }

        /// <summary>
        /// Drives IsPlanningDetailsCalloutVisible, which is true for any count above zero.
        /// </summary>
        public int BerthPlannedRecords
        {
            get
            {
                return Entity == null ? default(int) : Entity.BerthPlannedRecords;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.BerthPlannedRecords, value))
                    {
                        Entity.BerthPlannedRecords = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BerthPlannedRecords);
                }
            } 
        }

        /// <summary>
        /// Pass-through count. Without an entity it reads as 0.
        /// </summary>
        public int CrewRequirementCount
        {
            get
            {
                return Entity == null ? default(int) : Entity.CrewRequirementCount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CrewRequirementCount, value))
                    {
                        Entity.CrewRequirementCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewRequirementCount);
                }
            } 
        }

        /// <summary>
        /// Goes through the same dirty-marking path as the editable fields, so assigning a
        /// different value marks the record dirty.
        /// </summary>
        public string CreatedBy
        {
            get
            {
                return Entity == null ? default(string) : Entity.CreatedBy;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CreatedBy, value))
                    {
                        Entity.CreatedBy = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CreatedBy);
                }
            } 
        }

        public string RequirmentCancelNotes
        {
            get
            {
                return Entity == null ? default(string) : Entity.RequirmentCancelNotes;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RequirmentCancelNotes, value))
                    {
                        Entity.RequirmentCancelNotes = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RequirmentCancelNotes);
                }
            } 
        }

        /// <summary>
        /// Nullable id stored separately from RequirementSubStatusDescription. The description is
        /// not derived from it here.
        /// </summary>
        public int? RequirementSubStatusId
        {
            get
            {
                return Entity == null ? default(int?) : Entity.RequirementSubStatusId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RequirementSubStatusId, value))
                    {
                        Entity.RequirementSubStatusId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RequirementSubStatusId);
                }
            }
        }

        public string RequirementSubStatusDescription
        {
            get
            {
                return Entity == null ? default(string) : Entity.RequirementSubStatusDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RequirementSubStatusDescription, value))
                    {
                        Entity.RequirementSubStatusDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RequirementSubStatusDescription);
                }
            }
        }

        public string VesselTypeDescription
        {
            get
            {
                return Entity == null ? default(string) : Entity.VesselTypeDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselTypeDescription, value))
                    {
                        Entity.VesselTypeDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselTypeDescription);
                }
            }
        }

        public string VesselTypeShortDescription
        {
            get
            {
                return Entity == null ? default(string) : Entity.VesselTypeShortDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselTypeShortDescription, value))
                    {
                        Entity.VesselTypeShortDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselTypeShortDescription);
                }
            }
        }

        /// <summary>
        /// HasNationality is computed from this text once, in OnInitialised. Assigning it
        /// afterwards does not recompute HasNationality.
        /// </summary>
        public string CrewNationalities
        {
            get
            {
                return Entity == null ? default(string) : Entity.CrewNationalities; 
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CrewNationalities, value))
                    {
                        Entity.CrewNationalities = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewNationalities);
                }
            } 
        }

        public string ClientName
        {
            get
            {
                return Entity == null ? default(string) : Entity.ClientName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ClientName, value))
                    {
                        Entity.ClientName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ClientName);
                }
            } 
        }

        public string ReqCellDesc
        {
            get
            {
                return Entity == null ? default(string) : Entity.ReqCellDesc;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ReqCellDesc, value))
                    {
                        Entity.ReqCellDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReqCellDesc);
                }
            } 
        }

        public string CMPCellDesc
        {
            get
            {
                return Entity == null ? default(string) : Entity.CMPCellDesc;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CMPCellDesc, value))
                    {
                        Entity.CMPCellDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CMPCellDesc);
                }
            } 
        }

        /// <summary>
        /// Nullable count. Null and 0 are different values, so changing between them marks the
        /// wrapper dirty.
        /// </summary>
        public int? RecruitmentMemoCount
        {
            get
            {
                return Entity == null ? default(int?) : Entity.RecruitmentMemoCount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RecruitmentMemoCount, value))
                    {
                        Entity.RecruitmentMemoCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RecruitmentMemoCount);
                }
            }
        }

        public string LastRecruitmentMemoDesc
        {
            get
            {
                return Entity == null ? default(string) : Entity.LastRecruitmentMemoDesc;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LastRecruitmentMemoDesc, value))
                    {
                        Entity.LastRecruitmentMemoDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastRecruitmentMemoDesc);
                }
            }
        }

        public string PrimarySRMDescription
        {
            get
            {
                return Entity == null ? default(string) : Entity.PrimarySRMDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PrimarySRMDescription, value))
                    {
                        Entity.PrimarySRMDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PrimarySRMDescription);
                }
            } 
        }

        /// <summary>
        /// Semicolon-separated text that SecondarySRMsList splits into trimmed entries on each
        /// read.
        /// </summary>
        public string SecondarySRMDescription
        {
            get
            {
                return Entity == null ? default(string) : Entity.SecondarySRMDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SecondarySRMDescription, value))
                    {
                        Entity.SecondarySRMDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SecondarySRMDescription);
                }
            } 
        }

        /// <summary>
        /// Passed through as stored text. No colour parsing is done here.
        /// </summary>
        public string BackgroundColorCode
        {
            get
            {
                return Entity == null ? default(string) : Entity.BackgroundColorCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.BackgroundColorCode, value))
                    {
                        Entity.BackgroundColorCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BackgroundColorCode);
                }
            } 
        }

        /// <summary>
        /// Nullable timestamp stored as given. Setting it does not touch CreatedBy or any other
        /// field.
        /// </summary>
        public DateTime? UpdatedOn
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.UpdatedOn;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UpdatedOn);
                }
            }
        }

        public string RankCategory
        {
            get
            {
                return Entity == null ? default(string) : Entity.RankCategory;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RankCategory, value))
                    {
                        Entity.RankCategory = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankCategory);
                }
            }
        }

        public string GenTypeDesc
        {
            get
            {
                return Entity == null ? default(string) : Entity.GenTypeDesc;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GenTypeDesc, value))
                    {
                        Entity.GenTypeDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GenTypeDesc);
                }
            }
        }

        /// <summary>
        /// Nullable date with the same tick-based comparison as DateReceived.
        /// </summary>
        public DateTime? LastEndorsedDate
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.LastEndorsedDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LastEndorsedDate, value))
                    {
                        Entity.LastEndorsedDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastEndorsedDate);
                }
            }
        }
        #endregion For Binding
        #endregion

        #region Constructor
        /// <summary>
        /// Always starts from a new CrewRequirementDetail. isStartMarkingDirty and the two true
        /// literals are passed to the base constructor, which defines what they mean.
        /// </summary>
        public CrewRequirementDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewRequirementDetail(), context, true, isStartMarkingDirty, true)
        {
            // Runs only after the base constructor has finished, so the derived values are read
            // from whatever entity the base set up.
            OnInitialised();
        }
        #endregion Constructors

        #region Methods 
        /// <summary>
        /// Derives view-only state from the entity: the status description, a default contract
        /// length unit and the nationality flag. Only the unit default is written back to the
        /// entity.
        /// </summary>
        private void OnInitialised()
        {
            // The nullable id is turned into its string form and looked up as a key of the
            // RecruitmentStatus enum. Assigning through the property raises PropertyChanged but
            // never marks the wrapper dirty.
            RequirementStatusDescription = EnumsHelper.GetEnumNameFromKeyValue(typeof(RecruitmentStatus), RequirementStatusId.ToString());

            // Defaults the unit to the description of ContractLengthUnit.Days only when none is
            // set. Because this goes through the property setter, it can mark the wrapper dirty if
            // dirty-marking is already active (isStartMarkingDirty).
            if (string.IsNullOrWhiteSpace(ContractLengthUnit))
            {
                // The enum is named with its full namespace because the ContractLengthUnit
                // property of this class would otherwise hide the enum type's name.
                ContractLengthUnit = EnumsHelper.GetDescription(EvraTo.DataServices.Shared.Enumerations.Crew.ContractLengthUnit.Days);
            }

            // Writes _hasNationality directly and raises the HasNationality notification itself.
            CheckHasNationality();
        }
        #endregion Methods


        #region


        /// <summary>
        /// Computed on every read from BerthPlannedRecords and has no backing field. For example, 0
        /// gives false and 2 gives true.
        /// </summary>
        public bool IsPlanningDetailsCalloutVisible
        {
            get
            {
                return BerthPlannedRecords > 0;
            }
        }


        /// <summary>
        /// Builds a new list on every read rather than caching one. For example, "A; B ;C" gives
        /// "A", "B" and "C". A null or whitespace description gives null instead of an empty list.
        /// </summary>
        public List<string> SecondarySRMsList
        {
            get
            {
                return !string.IsNullOrWhiteSpace(SecondarySRMDescription) ? SecondarySRMDescription.Split(';').Select(item => item.Trim()).ToList() : default(List<string>);
            }
        }

        /// <summary>
        /// Cached once built; Cleanup sets it back to null, so the next read of
        /// ShowPlannedRecordsCommand creates a new command.
        /// </summary>
        private RelayCommand _showPlannedRecordsCommand;
        /// <summary>
        /// Has no can-execute check, so it can run even when BerthId is blank. The load then simply
        /// sends no request.
        /// </summary>
        public RelayCommand ShowPlannedRecordsCommand
        {
            get
            {
                return _showPlannedRecordsCommand ?? (_showPlannedRecordsCommand = new RelayCommand(ShowPlannedRecords));
            }
        }

        private RelayCommand _openCrewListCommand;
        /// <summary>
        /// Lazily created with CanOpenCrewList as its can-execute check, and cached until Cleanup
        /// clears it.
        /// </summary>
        public RelayCommand OpenCrewListCommand
        {
            get
            {
                return _openCrewListCommand ?? (_openCrewListCommand = new RelayCommand(OpenCrewList, CanOpenCrewList));
            }
        }

        /// <summary>
        /// Clears any previously loaded previews first, then starts the load without awaiting it,
        /// because RelayCommand takes a synchronous action. The command returns at once, and the
        /// collection is assigned when the task completes.
        /// </summary>
        private void ShowPlannedRecords()
        {
            CleanupCrewPlanningDetails();

            Task showPlannedRecordsTask = ShowPlannedRecordsAsync();
        }

        /// <summary>
        /// Loads planning previews for BerthId under the busy indicator and a fresh cancellation
        /// token, then wraps them for binding. Cancellation leaves the list unassigned without an
        /// error.
        /// </summary>
        private async Task ShowPlannedRecordsAsync()
        {
            // Paired with RemoveIsBusy in the finally block, so the busy state is released whether
            // the request completes, is cancelled or throws.
            AddIsBusy();

            // The current token is released before a new one is created, so this request runs
            // under a token of its own.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            // Starts as an empty list. A blank BerthId or a cancelled call therefore reaches the
            // check below with nothing to show.
            List<CrewPlanningPreview> crewPlanningDetailsList = new List<CrewPlanningPreview>();

            try
            {
                if (!string.IsNullOrWhiteSpace(BerthId))
                {
                    // Requests the short planning details for the berth with both fetch flags set
                    // to true. The token lets a later release stop this call.
                    crewPlanningDetailsList = await    VMService.DataService.CrewingDataserviceAPI.GetCrewPlanningShortDetails(new GetCrewPlanningShortDetailsRequest
                    {
                        SvlId = BerthId,
                        FetchTBASlots = true,
                        FetchMinimumDatedRecordsOnly = true
                    }, token);
                }
            }
            catch (OperationCanceledException)
            {
                // No need to do anything, this is expected behavior when we cancel an async operation, simply exit gracefully instead of throwing an exception
            }
            finally
            {
                // Runs before the results are processed, so the busy state clears even while the
                // previews are still being wrapped.
                RemoveIsBusy();
            }

           
            // Guards against both a null result from the service and an empty one. In either case
            // CrewPlanningDetailList is not assigned and stays null after ShowPlannedRecords
            // cleared it.
            if (crewPlanningDetailsList != null && crewPlanningDetailsList.Any())
            {
                // Changes the returned items in place, so each preview carries this requirement's
                // vessel before it is wrapped.
                crewPlanningDetailsList.ForEach(detail =>
                                            {
                                                detail.VesselId = VesselId;
                                                detail.VesselName = VesselName;
                                            });

                // Each item gets its own CrewPlanningPreviewViewModel sharing this
                // NavigationContext. Assigning through the property raises one PropertyChanged for
                // the whole new collection.
                CrewPlanningDetailList = new SpecialisedObservableCollection<CrewPlanningPreviewViewModel>(NavigationContext,
                                                                             crewPlanningDetailsList.Select(
                                                                                 planningDetail =>
                                                                                 new CrewPlanningPreviewViewModel(
                                                                                     planningDetail,
                                                                                     NavigationContext)));
            }
        }

        /// <summary>
        /// Opens the crew list for this requirement's vessel, passing false as the third argument.
        /// It runs only when CanOpenCrewList allows it.
        /// </summary>
        private void OpenCrewList()
        {
            VMService.ModuleNavigationService.Crew.CrewListStartView(VesselId, VesselName, false);
        }

        /// <summary>
        /// True only when VesselId has non-whitespace content. Null, empty and blank ids all
        /// disable the command.
        /// </summary>
        private bool CanOpenCrewList()
        {
            return !string.IsNullOrWhiteSpace(VesselId);
        }

        private void SetNationalities()
        {
            if (Entity != null && Entity.Nationalities != null && Entity.Nationalities.Any())
            {
                _nationalities = string.Join(", ", Entity.Nationalities.Select(nationality => nationality).ToList());
                RaisePropertyChanged(()=> Nationalities);
            }
        }
        /// <summary>
        /// Bases the flag on the CrewNationalities text, not on Entity.Nationalities. For example,
        /// "   " gives false and "IN, PH" gives true. A missing entity also gives false.
        /// </summary>
        private void CheckHasNationality()
        {
            _hasNationality = Entity != null && !string.IsNullOrWhiteSpace(Entity.CrewNationalities);
            RaisePropertyChanged(() => HasNationality);
        }

        /// <summary>
        /// Releases the loaded previews and drops both cached commands before the base class cleans
        /// up.
        /// </summary>
        public override void Cleanup()
        {
            CleanupCrewPlanningDetails();
            _showPlannedRecordsCommand = null;
            _openCrewListCommand = null;
            // Runs last, after this class has released the references it owns.
            base.Cleanup();
        }

        /// <summary>
        /// Used both before each new load and during final Cleanup. The field is cleared directly
        /// rather than through the CrewPlanningDetailList setter, so no PropertyChanged is raised
        /// for the removal.
        /// </summary>
        private void CleanupCrewPlanningDetails()
        {
            if (_crewPlanningDetailList != null)
            {
                // The collection's own Cleanup runs before the reference is dropped.
                _crewPlanningDetailList.Cleanup();
                _crewPlanningDetailList = null;
            }

            if (_secondarySRMsList != null)
            {
                _secondarySRMsList.Clear();
                _secondarySRMsList = null;
            }
        }
        #endregion

        /// <summary>
        /// The setter raises PropertyChanged on every assignment, including null. It never marks
        /// the wrapper dirty, because the previews are not stored on the entity.
        /// </summary>
        public SpecialisedObservableCollection<CrewPlanningPreviewViewModel> CrewPlanningDetailList
        {
            get { return _crewPlanningDetailList; }
            set
            {
                _crewPlanningDetailList = value;
                RaisePropertyChanged(() => CrewPlanningDetailList);
            }
        }

        /// <summary>
        /// View-only flag. The public setter raises PropertyChanged without marking dirty;
        /// CheckHasNationality bypasses this setter and writes the field directly.
        /// </summary>
        public bool HasNationality
        {
            get { return _hasNationality; }
            set
            {
                _hasNationality = value;
                RaisePropertyChanged(() => HasNationality);
            }
        }

        /// <summary>
        /// View-only text that is not written to the entity. Setting it raises PropertyChanged
        /// every time, even when the value is the same.
        /// </summary>
        public string Nationalities
        {
            get { return _nationalities; }
            set
            {
                _nationalities = value;
                RaisePropertyChanged(() => Nationalities);
            }
        }

        /// <summary>
        /// Set once by OnInitialised from RequirementStatusId. Later assignments only raise
        /// PropertyChanged and never reach the entity.
        /// </summary>
        public string RequirementStatusDescription
        {
            get { return _requirementStatusDescription; }
            set
            {
                _requirementStatusDescription = value;
                RaisePropertyChanged(() => RequirementStatusDescription);
            }
        }
    }
}
