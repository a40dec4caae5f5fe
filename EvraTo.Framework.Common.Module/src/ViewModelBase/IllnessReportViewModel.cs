/*
 * Wraps an IllnessReport entity for editing in a WPF view. Each entity-backed property reads
 * through to the entity, marks the report dirty only on a real change, and raises change
 * notification. Initialisation builds vessel, crew and rank lookups whose selection callbacks
 * write back into the entity. Choosing a vessel checks its management dates and then its
 * IsMedicalManager attribute. Choosing a crew member loads that member's details into the crew
 * fields. Changes to report type, classification and illness date reset or derive dependent
 * fields; validation rules are registered once at start-up, and saving goes to the vessel hazocc
 * data service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Contracts.HazardousOccurrences;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

using VesselSpecificAttributeType = EvraTo.DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class IllnessReportViewModel: BaseEntityWrapper<IllnessReport>
    {
        #region Constructor

        /// <summary>
        /// Builds the view model for a new report around a fresh IllnessReport, passing true as the
        /// base's third argument where the other constructor passes false. SetDefaultValues then
        /// fills both dates with the current time.
        /// </summary>
        public IllnessReportViewModel(INavigationContext context, bool isStartMarkingDirty = true)
            : base(new IllnessReport(), context, true, isStartMarkingDirty)
        {
            OnInitialised();
        }

        /// <summary>
        /// Wraps an existing report with the same initialisation; SetDefaultValues keeps any
        /// ReportDate or IllnessDateTime the entity already holds and fills only the missing ones.
        /// </summary>
        public IllnessReportViewModel(IllnessReport entity, INavigationContext context, bool isStartMarkingDirty = true)
            : base(entity, context, false, isStartMarkingDirty)
        {
            OnInitialised();
        }

        #endregion

        #region Fields
        /// <summary>
        /// Set by GetVesselAccessList from the vessel's IsMedicalManager attribute; false until
        /// that request has completed with a true value.
        /// </summary>
        private bool _hasAccessToMedicalManager;
        /// <summary>
        /// Backing field for RankLookup; the lookup is created in OnInitialised and cleaned up and
        /// nulled in Cleanup.
        /// </summary>
        private RankLookupControlViewModel _rankLookup;
        #endregion

        #region Properties
        
        /// <summary>
        /// Every entity-backed property below follows this pattern. With no Entity, get returns
        /// null (or false) and set does nothing. Otherwise set writes the value and marks dirty
        /// only when object.Equals sees a difference, but raises PropertyChanged on every
        /// assignment, even an equal one.
        /// </summary>
        public string ImrId
        {
            get => Entity?.ImrId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ImrId, value))
                    {
                        Entity.ImrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ImrId);
                }
            }
        }

        public string VesselId
        {
            get => Entity?.VesselId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// After a real change, OnReportTypeIdChanged resets classification, injury type, severity
        /// and every crew field, so reassigning the same id leaves them intact.
        /// </summary>
        public string ReportTypeId
        {
            get => Entity?.ReportTypeId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReportTypeId, value))
                    {
                        Entity.ReportTypeId = value;
                        AddConditionalIsDirty();
                        // Runs after the entity has been written, because OnReportTypeIdChanged
                        // reads ReportTypeId back to decide whether this is a crew illness report.
                        OnReportTypeIdChanged();
                    }
                    RaisePropertyChanged(() => ReportTypeId);
                }
            }
        }

        /// <summary>
        /// A real change copies the severity from SelectedClassification, not from anything looked
        /// up by this id.
        /// </summary>
        public string ClassificationId
        {
            get => Entity?.ClassificationId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ClassificationId, value))
                    {
                        Entity.ClassificationId = value;
                        AddConditionalIsDirty();
                        // OnClassificationIdChanged reads SelectedClassification as it stands at
                        // this moment, so that object has to be set before the id for its severity
                        // to be copied.
                        OnClassificationIdChanged();
                    }
                    RaisePropertyChanged(() => ClassificationId);
                }
            }
        }

        public string InjuryTypeId
        {
            get => Entity?.InjuryTypeId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InjuryTypeId, value))
                    {
                        Entity.InjuryTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InjuryTypeId);
                }
            }
        }

        public string BodyAreaAffectedId
        {
            get => Entity?.BodyAreaAffectedId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BodyAreaAffectedId, value))
                    {
                        Entity.BodyAreaAffectedId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BodyAreaAffectedId);
                }
            }
        }

        /// <summary>
        /// Paired with CrewIdTp; SelectedCrewChanged compares both to decide whether the chosen
        /// crew member differs from the loaded one.
        /// </summary>
        public string CrewId
        {
            get => Entity?.CrewId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        /// <summary>
        /// Required by CreateValidations for every report type, as is LastName.
        /// </summary>
        public string FirstName
        {
            get => Entity?.FirstName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FirstName, value))
                    {
                        Entity.FirstName = value;
                       AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FirstName);
                }
            }
        }

        public string LastName
        {
            get => Entity?.LastName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastName, value))
                    {
                        Entity.LastName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastName);
                }
            }
        }

        /// <summary>
        /// The getter yields false when there is no entity. The value decides both whether the crew
        /// lookup or hand-typed fields identify the party, and which of the NewCrewId or RankId
        /// rules applies.
        /// </summary>
        public bool NotInCrewList
        {
            get => Entity?.NotInCrewList ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NotInCrewList, value))
                    {
                        Entity.NotInCrewList = value;
                        AddConditionalIsDirty();
                        // The hook runs only after a real change. OnReportTypeIdChanged writes
                        // Entity.NotInCrewList directly, so there the hook, dirty marking and
                        // notification all skip.
                        OnNotInCrewListChanged();
                    }
                    RaisePropertyChanged(() => NotInCrewList);
                }
            }
        }


        /// <summary>
        /// Filled with the current time by SetDefaultValues when missing, and required by
        /// validation.
        /// </summary>
        public DateTime? ReportDate
        {
            get => Entity?.ReportDate;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReportDate, value))
                    {
                        Entity.ReportDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportDate);
                }
            }
        }

        public string Description
        {
            get => Entity?.Description;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }

        public string RankId
        {
            get => Entity?.RankId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankId);
                }
            }
        }

        public DateTime? DateOfBirth
        {
            get => Entity?.DateOfBirth;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DateOfBirth, value))
                    {
                        Entity.DateOfBirth = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DateOfBirth);
                }
            }
        }

        /// <summary>
        /// Filled from the crew detail's CrwIdTp. When CrewId is blank, this id is used in
        /// NewCrewId and picks the temporary-crew document scheme.
        /// </summary>
        public string CrewIdTp
        {
            get => Entity?.CrewIdTp;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewIdTp, value))
                    {
                        Entity.CrewIdTp = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewIdTp);
                }
            }
        }

        /// <summary>
        /// Can be set by hand or copied from SelectedClassification when ClassificationId changes;
        /// cleared on a report type change.
        /// </summary>
        public string SeverityId
        {
            get => Entity?.SeverityId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SeverityId, value))
                    {
                        Entity.SeverityId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SeverityId);
                }
            }
        }

        /// <summary>
        /// After a real change, OnIllnessDateTimeChanged may clear the crew party and passes the
        /// new day to the crew lookup.
        /// </summary>
        public DateTime? IllnessDateTime
        {
            get => Entity?.IllnessDateTime;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IllnessDateTime, value))
                    {
                        Entity.IllnessDateTime = value;
                        AddConditionalIsDirty();
                        // Runs after the entity write so the handler sees the new date when
                        // pushing it to CrewLookup.
                        OnIllnessDateTimeChanged();
                    }
                    RaisePropertyChanged(() => IllnessDateTime);
                }
            }
        }

        public string Nationality
        {
            get => Entity?.Nationality;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Nationality, value))
                    {
                        Entity.Nationality = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Nationality);
                }
            }
        }
        public string MaritalStatus
        {
            get => Entity?.MaritalStatus;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MaritalStatus, value))
                    {
                        Entity.MaritalStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MaritalStatus);
                }
            }
        }

        /// <summary>
        /// Holds a GenderList Identifier when filled from crew details; GetCrewDetail converts
        /// either form of the crew member's gender to that identifier.
        /// </summary>
        public string Gender
        {
            get => Entity?.Gender;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Gender, value))
                    {
                        Entity.Gender = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Gender);
                }
            }
        }

        /// <summary>
        /// Filled from the crew member's seaman's book document in GetCrewDetail, and reset to null
        /// first so an earlier member's number does not remain.
        /// </summary>
        public string BookNumber
        {
            get => Entity?.BookNumber;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BookNumber, value))
                    {
                        Entity.BookNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BookNumber);
                }
            }
        }

        public string PCN
        {
            get => Entity?.PCN;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PCN, value))
                    {
                        Entity.PCN = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PCN);
                }
            }
        }

        /// <summary>
        /// Filled from the crew member's passport document, and reset to null before each load like
        /// BookNumber.
        /// </summary>
        public string PassportNumber
        {
            get => Entity?.PassportNumber;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PassportNumber, value))
                    {
                        Entity.PassportNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PassportNumber);
                }
            }
        }

        public string Address
        {
            get => Entity?.Address;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Address, value))
                    {
                        Entity.Address = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Address);
                }
            }
        }

        /// <summary>
        /// Copied from the crew detail together with RankId. The rank lookup callback sets only
        /// RankId, never this description.
        /// </summary>
        public string RankDescription
        {

            get => Entity?.RankDescription;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }

        /// <summary>
        /// Required by validation for every report type.
        /// </summary>
        public string ReportTitle
        {

            get => Entity?.ReportTitle;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReportTitle, value))
                    {
                        Entity.ReportTitle = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportTitle);
                }
            }
        }
        /// <summary>
        /// Recomputed from ReportTypeId in OnInitialised and OnReportTypeIdChanged. It feeds the
        /// NewCrewId rule, rank enablement and party editability.
        /// </summary>
        private bool _isCrewIllnessReport;
        /// <summary>
        /// True only for a crew illness report whose party is chosen from the crew list; recomputed
        /// by UpdateCrewRankEnability.
        /// </summary>
        private bool _isCrewRankEnabled;
        /// <summary>
        /// Source of the severity copied in OnClassificationIdChanged; not set anywhere in this
        /// class except through its property, and nulled in Cleanup.
        /// </summary>
        private IncidentClassifications _selectedClassification;
        private OnBoardCrewLookupControlViewModel _crewLookup;
        private VesselLookupControlViewModel _vesselLookup;
        /// <summary>
        /// Kept outside the entity, so changing it never marks the report dirty; holds the id shown
        /// for the chosen crew member.
        /// </summary>
        private string _newCrewId;
        /// <summary>
        /// Recomputed by UpdateIllnessPartyEnability whenever the report type,
        /// NotInCrewList-related state or illness date changes.
        /// </summary>
        private bool _isIllnessPartyEditable;
        private List<Lookup> _genderList;
        /// <summary>
        /// False when the selected vessel's management period does not cover the current time; also
        /// settable from outside through SetVesselInManagementFlag.
        /// </summary>
        private bool _vesselInManagement;
        #endregion

        #region Overrides
        /// <summary>
        /// Order matters here. The crew-report flag is computed before the enablement that reads
        /// it. The lookups exist before SetDefaultValues pushes the illness date into CrewLookup.
        /// GenderList exists before any crew detail is matched against it.
        /// </summary>
        private void OnInitialised()
        {
            // Written to the field rather than through IsCrewIllnessReport, so the notification is
            // raised by hand on the next line.
            _isCrewIllnessReport = ReportTypeId == EnumsHelper.GetKeyValue(HazOccTypeCodes.IllnessInjuryCrew);
            RaisePropertyChanged(() => IsCrewIllnessReport);

            // Each lookup gets the callback it invokes on selection: vessel to
            // SelectedVesselChanged, crew to SelectedCrewChanged, rank to OnSelectedRankChanged.
            VesselLookup = new VesselLookupControlViewModel(NavigationContext, SelectedVesselChanged, true);

            CrewLookup = new OnBoardCrewLookupControlViewModel(NavigationContext, SelectedCrewChanged, true);
           
            RankLookup = new RankLookupControlViewModel(NavigationContext, OnSelectedRankChanged);

            GetGenderList();

            UpdateIllnessPartyEnability();

            SetDefaultValues();

            CreateValidations();

        }
        /// <summary>
        /// Recomputes the crew-report flag and party editability, then wipes every field that
        /// depends on the report type.
        /// </summary>
        private void OnReportTypeIdChanged()
        {
            _isCrewIllnessReport = ReportTypeId == EnumsHelper.GetKeyValue(HazOccTypeCodes.IllnessInjuryCrew);
            RaisePropertyChanged(() => IsCrewIllnessReport);

            if(!_isCrewIllnessReport)
            {
                // Written to the entity directly, so no dirty marking, hook or NotInCrewList
                // notification happens here; only a crew illness report keeps a true value.
                Entity.NotInCrewList = false;
            }

            UpdateIllnessPartyEnability();

            // Cleared through the setters, so each field that held a value marks the report dirty.
            InjuryTypeId = null;
            ClassificationId = null;
            // Cleared last on purpose. Nulling ClassificationId just above can copy a severity
            // back from SelectedClassification, and this line wipes it again.
            SeverityId = null;

            // Also recomputes rank enablement, which depends on the crew-report flag updated
            // above.
            ClearIllnessPartyValues();
        }

        /// <summary>
        /// With no SelectedClassification, severity keeps whatever value it had.
        /// </summary>
        private void OnClassificationIdChanged()
        {
            if(SelectedClassification != null)
            {
                SeverityId = SelectedClassification.SeverityId;
            }
        }

        /// <summary>
        /// When the party comes from the crew list, a new date drops the chosen member and all crew
        /// fields. A hand-typed party (NotInCrewList true) is kept.
        /// </summary>
        private void OnIllnessDateTimeChanged()
        {
            if (!NotInCrewList)
            {
                UpdateIllnessPartyEnability();
                ClearIllnessPartyValues();
            }

            if (CrewLookup != null && IllnessDateTime.HasValue)
            {
                // Only the date part is passed on; for example an illness at 14:30 gives the crew
                // lookup midnight of that same day.
                CrewLookup.SelectedTransactionDate = IllnessDateTime.Value.Date;
            }
        }

        /// <summary>
        /// Hands the entity and token straight to the hazocc service and returns its response
        /// unchanged.
        /// </summary>
        protected override async Task<UpdateResponse<IllnessReport>> ExecuteSave(IllnessReport entity, CancellationToken token)
        {
            return await VMService.DataService.VesselHazoccService.SaveIllnessReport(entity, token);
        }
        /// <summary>
        /// Builds the list once. Its Identifier values are what Gender stores, and both Identifier
        /// and Description are matched in GetCrewDetail.
        /// </summary>
        private void GetGenderList()
        {

            if(GenderList == null)
            {
                GenderList = new List<Lookup>()
                {
                    new Lookup()
                    {
                        Description = "Male",
                        Identifier = "M"
                    },
                    new Lookup()
                    {
                        Description = "Female",
                        Identifier = "F"
                    },
                };
            }

        }

        /// <summary>
        /// A null selection or null entity clears RankId. RankDescription is left untouched either
        /// way.
        /// </summary>
        private void OnSelectedRankChanged(BaseScrollItem<SearchCrewRankResponse> selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null)
            {
                RankId = selectedItem.Entity.RankId;
            }
            else
            {
                RankId = null;
            }
        }

        private void SetDefaultValues()
        {
            if (Entity != null)
            {
                // Missing dates default to the current local time with the kind set to Unspecified.
                // This is written to the entity directly, so a new report does not start out
                // dirty.
                Entity.ReportDate = Entity.ReportDate ?? DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Unspecified);
                // Both dates are filled together, so a report whose ReportDate is missing but
                // IllnessDateTime is set keeps its illness date.
                Entity.IllnessDateTime = Entity.IllnessDateTime ?? DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Unspecified);
            }

            // Same date-only hand-off as OnIllnessDateTimeChanged, so the crew lookup searches on
            // the illness day from the start.
            if(CrewLookup != null && IllnessDateTime.HasValue)
            {
                CrewLookup.SelectedTransactionDate = IllnessDateTime.Value.Date;
            }

            // Needed because the dates were written to the entity directly rather than through the
            // properties.
            RaisePropertyChanged(() => ReportDate);
            RaisePropertyChanged(() => IllnessDateTime);
        }

        /// <summary>
        /// Each rule is a closure over the current property values, so it reflects the state at
        /// whatever time it is evaluated rather than at registration.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => NewCrewId, () =>
            {
                // Applies only to a crew illness report whose party comes from the crew list; a
                // hand-typed party needs no crew id.
                if (string.IsNullOrWhiteSpace(NewCrewId) && !NotInCrewList && IsCrewIllnessReport)
                {
                    return "Crew cannot be blank";
                }


                return string.Empty;
            });

            AddPropertyValidation(() => FirstName, () =>
            {
                if (string.IsNullOrWhiteSpace(FirstName))
                {
                    return "First name cannot be blank.";
                }

                return string.Empty;
            });

            AddPropertyValidation(() => LastName, () =>
            {
                if (string.IsNullOrWhiteSpace(LastName))
                {
                    return "Last name cannot be blank.";
                }

                return string.Empty;
            });

            AddPropertyValidation(() => ReportDate, () =>
            {
                if (!ReportDate.HasValue)
                {
                    return "Reported date cannnot be blank.";
                }
                return string.Empty;
            });

            AddPropertyValidation(() => DateOfBirth, () =>
            {
                if (!DateOfBirth.HasValue)
                {
                    return "Date of birth cannot be blank.";
                }
                return string.Empty;
            });

            AddPropertyValidation(() => Description, () =>
            {
                if (string.IsNullOrWhiteSpace(Description))
                {
                    return "Description cannot be blank.";
                }
                return string.Empty;
            });

            AddPropertyValidation(() => RankId, () =>
            {
                // The counterpart of the NewCrewId rule: for a crew illness report a hand-typed
                // party (NotInCrewList true) must have a rank, while a listed member gets its rank
                // from the crew detail.
                if (!string.IsNullOrWhiteSpace(ReportTypeId) && ReportTypeId == EnumsHelper.GetKeyValue(HazOccTypeCodes.IllnessInjuryCrew) && string.IsNullOrWhiteSpace(RankId)&& NotInCrewList)
                {
                    return "Rank cannot be blank.";
                }
                return string.Empty;
            });

            AddPropertyValidation(() => VesselId, () =>
            {
                if (string.IsNullOrWhiteSpace(VesselId))
                {
                    return "Vessel cannot be blank.";
                }
                return string.Empty;
            });

            AddPropertyValidation(() => ReportTypeId, () =>
            {
                if (string.IsNullOrWhiteSpace(ReportTypeId))
                {
                    return "Report Type must be selected.";
                }
                return string.Empty;
            });

            AddPropertyValidation(() => InjuryTypeId, () =>
            {
                if (string.IsNullOrWhiteSpace(InjuryTypeId))
                {
                    return "Nature of illness cannot be blank.";
                }

                return string.Empty;
            });

            AddPropertyValidation(() => ClassificationId, () =>
            {
                if (string.IsNullOrWhiteSpace(ClassificationId))
                {
                    return "Classification cannot be blank.";
                }

                return string.Empty;
            });

            AddPropertyValidation(() => SeverityId, () =>
            {
                if (string.IsNullOrWhiteSpace(SeverityId))
                {
                    return "Report Severity must be selected.";
                }

                return string.Empty;
            });

            AddPropertyValidation(() => IllnessDateTime, () =>
            {
                if (!IllnessDateTime.HasValue)
                {
                    return "Illness date cannnot be blank.";
                }

                return string.Empty;
            });

            AddPropertyValidation(() => ReportTitle, () =>
            {
                if (string.IsNullOrWhiteSpace(ReportTitle))
                {
                    return "Hazocc Report Title cannot be blank.";
                }

                return string.Empty;
            });
        }

        /// <summary>
        /// For example, a crew illness report with NotInCrewList false gives true; any other report
        /// type, or NotInCrewList true, gives false.
        /// </summary>
        private void UpdateCrewRankEnability()
        {
            _isCrewRankEnabled = _isCrewIllnessReport && !NotInCrewList;
            RaisePropertyChanged(() => IsCrewRankEnabled);
        }

        /// <summary>
        /// Clears every crew field through its property, so each one that changes marks the report
        /// dirty and refreshes the view.
        /// </summary>
        private void UpdateIllnessPartyDetails()
        {
            CrewId = null;
            CrewIdTp = null;
            // NewCrewId is not on the entity, so clearing it changes no dirty state, unlike the
            // other fields in this list.
            NewCrewId = null;
            RankId = null;
            FirstName = null;
            LastName = null;
            DateOfBirth = null;
            Gender = null;
            Nationality = null;
            Address = null;
            PCN = null;
            RankDescription = null;
            PassportNumber = null;
            BookNumber = null;
            MaritalStatus = null;
        }

        /// <summary>
        /// A selection counts only when it carries a CrewId or a CrewTempId; anything else clears
        /// the crew fields.
        /// </summary>
        private void SelectedCrewChanged(BaseScrollItem<OnboardCrewSearchResponseViewModel> selectedCrew)
        {
            bool isCrewDetailEmpty = false;

            if (selectedCrew != null && selectedCrew.Entity != null && (!string.IsNullOrWhiteSpace(selectedCrew.Entity.CrewId) || !string.IsNullOrWhiteSpace(selectedCrew.Entity.CrewTempId)))
            {
                // Details reload only when either id differs from the loaded one. Reselecting the
                // member whose CrewId and CrewIdTp already match does nothing.
                isCrewDetailEmpty =  CrewId != selectedCrew.Entity.CrewId || CrewIdTp != selectedCrew.Entity.CrewTempId;

                if (isCrewDetailEmpty)
                {
                    // The task is not awaited, so this callback returns at once and the crew
                    // fields change when the request completes.
                    var task = GetCrewDetail(selectedCrew.Entity.CrewId, selectedCrew.Entity.CrewTempId);
                }
            }
            else
            {
                UpdateIllnessPartyDetails();
            }
        }

        /// <summary>
        /// Loads one crew member by vessel and permanent or temporary id, then copies the result
        /// into the crew fields. A null result or blank ids clear those fields instead.
        /// </summary>
        private async Task GetCrewDetail(string crewId, string crewTempId)
        {
            if (!string.IsNullOrWhiteSpace(crewId) || !string.IsNullOrWhiteSpace(crewTempId))
            {
                AddIsBusy();
                // Replaces the current cancellation token before the call. GetVesselAccessList
                // uses the same token pair, so the two requests draw on one shared current token.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                VesselCrewMember crewMemberDetails = null;

                try
                {
                    crewMemberDetails = await VMService.DataService.VesselServiceCoreAPI.GetOnboardCrewDetailById(new GetOnboardCrewDetailByIdRequest()
                    {
                        VesselId = VesselId,
                        CrewId = crewId,
                        CrewTempId = crewTempId
                    }, token);
                }
                catch(OperationCanceledException) { }
                finally
                {
                    // Runs on success, cancellation or failure, so each AddIsBusy above is
                    // matched.
                    RemoveIsBusy();
                }

                if (crewMemberDetails != null)
                {
                    CrewId = crewMemberDetails.CrewId;
                    CrewIdTp = crewMemberDetails.CrwIdTp;
                    // Null when the party is hand-typed. Otherwise it is the permanent CrewId, or
                    // CrwIdTp when CrewId is blank; for example CrewId blank and CrwIdTp "T1"
                    // gives "T1".
                    NewCrewId = !NotInCrewList ? !string.IsNullOrWhiteSpace(crewMemberDetails.CrewId) ? crewMemberDetails.CrewId : crewMemberDetails.CrwIdTp : null;
                    LastName = crewMemberDetails.Surname;
                    FirstName = crewMemberDetails.FirstName;
                    DateOfBirth = crewMemberDetails.DateOfBirth;
                    RankId = crewMemberDetails.RnkId;
                    RankDescription = crewMemberDetails.RankDescription;
                    PCN = crewMemberDetails.PCNNumber;
                    Address = crewMemberDetails.Address;
                    Nationality = crewMemberDetails.NatId;

                    if(GenderList != null)
                    {
                        // Matches on either field, so "F" or "Female" from the service both store
                        // "F". With no match, Gender keeps its previous value.
                        var gender = GenderList.FirstOrDefault(x => x.Identifier == crewMemberDetails.Gender || x.Description == crewMemberDetails.Gender);
                        if(gender != null)
                        {
                            Gender = gender.Identifier;
                        }
                    }

                    MaritalStatus = crewMemberDetails.MaritalStatus;
                    // Reset before the document scan so numbers from a previously loaded member do
                    // not survive when this member has none.
                    PassportNumber = null;
                    BookNumber = null;

                    if (crewMemberDetails.Documents != null && crewMemberDetails.Documents.Any())
                    {
                        // CrewId was just set from the detail. A permanent id matches documents by
                        // DocId against CrewDocumentType. Only a temporary id matches by DocTypeId
                        // against COBDocumentTypeEnum. In both cases the first matching document
                        // wins.
                        if (!string.IsNullOrWhiteSpace(CrewId))
                        {
                            VesselCrewDocDetail passportNumber = crewMemberDetails.Documents.FirstOrDefault(doc => doc.DocId == EnumsHelper.GetKeyValue(CrewDocumentType.Passport));
                            if (passportNumber != null)
                            {
                                PassportNumber = passportNumber.Number;
                            }

                            VesselCrewDocDetail seamanBookNumber = crewMemberDetails.Documents.FirstOrDefault(doc => doc.DocId == EnumsHelper.GetKeyValue(CrewDocumentType.SeamansBook));
                            if (seamanBookNumber != null)
                            {
                                BookNumber = seamanBookNumber.Number;
                            }
                        }
                        else if (!string.IsNullOrWhiteSpace(CrewIdTp))
                        {
                            VesselCrewDocDetail passportNumber = crewMemberDetails.Documents.FirstOrDefault(doc => doc.DocTypeId == EnumsHelper.GetKeyValue(COBDocumentTypeEnum.Passport));
                            if (passportNumber != null)
                            {
                                PassportNumber = passportNumber.Number;
                            }

                            VesselCrewDocDetail seamanBookNumber = crewMemberDetails.Documents.FirstOrDefault(doc => doc.DocTypeId == EnumsHelper.GetKeyValue(COBDocumentTypeEnum.SeamansBook));
                            if (seamanBookNumber != null)
                            {
                                BookNumber = seamanBookNumber.Number;
                            }
                        }
                    }

                    if (RankLookup != null)
                    {
                        // Shows the loaded rank in the rank lookup, built from the same RnkId and
                        // RankDescription already copied into the fields above.
                        RankLookup.SelectedItem = new BaseScrollItem<SearchCrewRankResponse>()
                        {
                            Entity = new SearchCrewRankResponse()
                            {
                                RankId = crewMemberDetails.RnkId,
                                RankDescription = crewMemberDetails.RankDescription,
                            }
                        };
                    }
                }
                else
                {
                    // Reached when the service returned nothing or the request was cancelled.
                    UpdateIllnessPartyDetails();
                }
            }
            else
            {
                UpdateIllnessPartyDetails();
            }
        }

        /// <summary>
        /// Blocks vessels whose management has ended or not yet started. For example, an end date
        /// earlier than now sets the flag false, shows the alert and leaves VesselId unchanged.
        /// </summary>
        private void SelectedVesselChanged(BaseScrollItem<VesselLookupWrapper> selectedVessel)
        {
            if (selectedVessel != null && selectedVessel.Entity != null && ((selectedVessel.Entity.ManagementEndDate.HasValue && selectedVessel.Entity.ManagementEndDate < DateTime.Now) || selectedVessel.Entity.ManagementStartDate > DateTime.Now))
            {
                _vesselInManagement = false;
                VMService.DialogService.Alert("To add Hazocc report, vessel management should be full management or technical management, and in active state.");
            }
            else
            {
                // A null selection also lands here: the flag becomes true but no vessel fields
                // change.
                _vesselInManagement = true;

                if (selectedVessel != null && selectedVessel.Entity != null)
                {
                    VesselId = selectedVessel.Entity.VesselId;

                    if(CrewLookup != null)
                    {
                        // Scopes crew searches to the newly chosen vessel before any crew is
                        // picked.
                        CrewLookup.VesselId = VesselId;
                    }

                    // Not awaited; the access check may later clear VesselId and the vessel
                    // selection again.
                    var task = GetVesselAccessList();
                }
            }

            // Raised on every path because the flag is written to the field directly in both
            // branches.
            RaisePropertyChanged(() => VesselInManagement);
        }

        /// <summary>
        /// Drops both lookup selections, recomputes rank enablement, then empties every crew field
        /// through its setter.
        /// </summary>
        private void ClearIllnessPartyValues()
        {
            if(CrewLookup != null)
            {
                CrewLookup.SelectedItem = null;
            }

            if(RankLookup != null)
            {
                RankLookup.SelectedItem = null;
            }

            UpdateCrewRankEnability();
            UpdateIllnessPartyDetails();
        }

        /// <summary>
        /// For example, an alcohol testing type gives true whatever NotInCrewList is, while a crew
        /// illness report gives true only when NotInCrewList is true.
        /// </summary>
        private void UpdateIllnessPartyEnability()
        {
            _isIllnessPartyEditable = (ReportTypeId == EnumsHelper.GetKeyValue(HazOccTypeCodes.AlcoholTestingUnauthorized) ||
                ReportTypeId == EnumsHelper.GetKeyValue(HazOccTypeCodes.AlcoholTestingRefusal)) ||
              (_isCrewIllnessReport && NotInCrewList);

            RaisePropertyChanged(() => IsIllnessPartyEditable);
        }

        /// <summary>
        /// Asks only for the IsMedicalManager attribute of the current vessel. Access is granted
        /// only when that attribute comes back with a true boolean value. Any missing attribute,
        /// missing detail or empty VesselId counts as no access; a cancelled request changes nothing.
        /// </summary>
        private async Task GetVesselAccessList()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            List<VesselSpecificAttributeType> permissionList = new List<VesselSpecificAttributeType>() { VesselSpecificAttributeType.IsMedicalManager };
            List<VesselSpecificAttribute> attributeList = null;

            try
            {
                // A blank VesselId skips the request, leaving attributeList null, which counts as
                // no access below.
                if (!string.IsNullOrWhiteSpace(VesselId))
                {
                    attributeList = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest()
                    {
                        VesselId = VesselId,
                        AttributeType = permissionList
                    }, token);
                }
            }
            catch (OperationCanceledException) { return; }
            finally
            {
                RemoveIsBusy();
            }

            if (attributeList != null && attributeList.Any(attribute => attribute.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.IsMedicalManager)))
            {
                VesselSpecificAttribute medicalManager = attributeList.FirstOrDefault(attribute => attribute.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.IsMedicalManager));
                // Access comes only from the attribute detail's boolean; a matching attribute with
                // no detail gives false.
                _hasAccessToMedicalManager = medicalManager != null && medicalManager.AttributeDetail != null ? medicalManager.AttributeDetail.AttributeBoolValue : false;
            }
            else
            {
                _hasAccessToMedicalManager = false;
            }

            if (!_hasAccessToMedicalManager)
            {
                VMService.DialogService.Alert("");

                // Cleared through the setter, so a previously set vessel marks the report dirty,
                // and the vessel lookup selection is dropped with it.
                VesselId = null;

                if (VesselLookup != null)
                {
                    VesselLookup.SelectedItem = null;
                }
            }
        }

        /// <summary>
        /// Sets the flag without any date check, for callers that already know the vessel's
        /// management state.
        /// </summary>
        public void SetVesselInManagementFlag(bool isVesselInManagement)
        {
            _vesselInManagement = isVesselInManagement;
            RaisePropertyChanged(() => VesselInManagement);
        }
        #endregion

        /// <summary>
        /// Cleans up and releases the three lookups this view model created. It also drops the
        /// selected classification and empties the gender list before the base cleanup runs. Fields
        /// are nulled directly, so no notifications are raised.
        /// </summary>
        public override void Cleanup()
        {
            if (_rankLookup != null)
            {
                _rankLookup.Cleanup();
                _rankLookup = null;
            }

            if (_crewLookup != null)
            {
                _crewLookup.Cleanup();
                _crewLookup = null;
            }

            if (_vesselLookup != null)
            {
                _vesselLookup.Cleanup();
                _vesselLookup = null;
            }



            if (_selectedClassification != null)
            {
                _selectedClassification = null;
            }

            if (_genderList != null)
            {
                _genderList.Clear();
                _genderList = null;
            }

            base.Cleanup();
        }
        /// <summary>
        /// Invoked by the NotInCrewList setter only after the value really changes.
        /// </summary>
        partial void OnNotInCrewListChanged();

        public RankLookupControlViewModel RankLookup
        {
            get { return _rankLookup; }
            set
            {
                _rankLookup = value;
                RaisePropertyChanged(() => RankLookup);
            }
        }

        /// <summary>
        /// The setter only stores and notifies. It does not recompute rank enablement or party
        /// editability, which read the field elsewhere.
        /// </summary>
        public bool IsCrewIllnessReport
        {
            get { return _isCrewIllnessReport; }
            set
            {
                _isCrewIllnessReport = value;
                RaisePropertyChanged(() => IsCrewIllnessReport);
            }
        }

        public bool IsCrewRankEnabled
        {
            get { return _isCrewRankEnabled; }
            set
            {
                _isCrewRankEnabled = value;
                RaisePropertyChanged(() => IsCrewRankEnabled);
            }
        }

        public IncidentClassifications SelectedClassification
        {
            get { return _selectedClassification; }
            set
            {
                _selectedClassification = value;
                RaisePropertyChanged(() => SelectedClassification);
            }
        }

        public OnBoardCrewLookupControlViewModel CrewLookup
        {
            get { return _crewLookup; }
            set
            {
                _crewLookup = value;
                RaisePropertyChanged(() => CrewLookup);
            }
        }

        public VesselLookupControlViewModel VesselLookup
        {
            get { return _vesselLookup; }
            set
            {
                _vesselLookup = value;
                RaisePropertyChanged(() => VesselLookup);
            }
        }

        public string NewCrewId
        {
            get { return _newCrewId; }
            set
            {
                _newCrewId = value;
                RaisePropertyChanged(() => NewCrewId);
            }
        }

        /// <summary>
        /// A value set here lasts until UpdateIllnessPartyEnability next recomputes it from the
        /// report type and NotInCrewList.
        /// </summary>
        public bool IsIllnessPartyEditable
        {
            get { return _isIllnessPartyEditable; }
            set
            {
                _isIllnessPartyEditable = value;
                RaisePropertyChanged(() => IsIllnessPartyEditable);
            }
        }

        /// <summary>
        /// Setting a new list replaces the one built by GetGenderList. Gender matching in
        /// GetCrewDetail uses whichever list is current and skips matching when it is null.
        /// </summary>
        public List<Lookup> GenderList
        {
            get { return _genderList; }
            set
            {
                _genderList = value;
                RaisePropertyChanged(() => GenderList);
            }
        }

        /// <summary>
        /// Also written by SelectedVesselChanged and SetVesselInManagementFlag, which bypass this
        /// setter but raise the same notification.
        /// </summary>
        public bool VesselInManagement
        {
            get { return _vesselInManagement; }
            set
            {
                _vesselInManagement = value;
                RaisePropertyChanged(() => VesselInManagement);
            }
        }
    }
}
