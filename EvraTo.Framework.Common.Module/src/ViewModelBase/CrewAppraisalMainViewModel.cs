/*
 * Wraps a CrewAppraisalMain entity so an appraisal can be bound to a view, edited and validated.
 * Each entity-backed property passes reads and writes through to the entity, marks the wrapper
 * dirty only on a real change, and raises change notifications; some setters first reduce dates to
 * date-only or start a lookup when the rank, vessel or actual appraisal type changes. Construction
 * builds question view models from the stored results, registers validation rules, and then starts
 * loading the appraiser list, the master crew list and the edit-lock state in parallel without
 * waiting for them. Cleanup releases the question collection and both lookup lists before the base
 * cleanup runs.
 */
using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.CrewAppraisalMainTypes;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Crew;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewAppraisalMainViewModel : BaseEntityWrapper<CrewAppraisalMain>
    {
        #region Properties

        /// <summary>
        /// Every entity-backed property follows this pattern. The getter returns null when there is
        /// no entity, and the setter does nothing at all in that case. The entity is written and
        /// AddConditionalIsDirty is called only when object.Equals reports a difference, but
        /// RaisePropertyChanged runs either way. For example, setting AppraisalId to the value it
        /// already holds refreshes bindings without marking the wrapper dirty.
        /// </summary>
        public string AppraisalId { get { return Entity?.AppraisalId; } set { if (Entity != null) { if (!object.Equals(Entity.AppraisalId, value)) { Entity.AppraisalId = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => AppraisalId); } } }
        public string AppraisalReasonId { get { return Entity?.AppraisalReasonId; } set { if (Entity != null) { if (!object.Equals(Entity.AppraisalReasonId, value)) { Entity.AppraisalReasonId = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => AppraisalReasonId); } } }
        public string AppraisalStatus { get { return Entity?.AppraisalStatus; } set { if (Entity != null) { if (!object.Equals(Entity.AppraisalStatus, value)) { Entity.AppraisalStatus = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => AppraisalStatus); } } }
        public string AppraisalTemplateId { get { return Entity?.AppraisalTemplateId; } set { if (Entity != null) { if (!object.Equals(Entity.AppraisalTemplateId, value)) { Entity.AppraisalTemplateId = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => AppraisalTemplateId); } } }
        public string AppraisalType { get { return Entity?.AppraisalType; } set { if (Entity != null) { if (!object.Equals(Entity.AppraisalType, value)) { Entity.AppraisalType = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => AppraisalType); } } }
        public string AppReviewerComment { get { return Entity?.AppReviewerComment; } set { if (Entity != null) { if (!object.Equals(Entity.AppReviewerComment, value)) { Entity.AppReviewerComment = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => AppReviewerComment); } } }
        public string CreatedBy { get { return Entity?.CreatedBy; } set { if (Entity != null) { if (!object.Equals(Entity.CreatedBy, value)) { Entity.CreatedBy = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => CreatedBy); } } }
        public DateTime? CreatedOn { get { return Entity?.CreatedOn; } set { if (Entity != null) { if (!object.Equals(Entity.CreatedOn, value)) { Entity.CreatedOn = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => CreatedOn); } } }
        public string CrewManagerId { get { return Entity?.CrewManagerId; } set { if (Entity != null) { if (!object.Equals(Entity.CrewManagerId, value)) { Entity.CrewManagerId = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => CrewManagerId); } } }
        public string CrwId { get { return Entity?.CrwId; } set { if (Entity != null) { if (!object.Equals(Entity.CrwId, value)) { Entity.CrwId = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => CrwId); } } }
        public bool? IsCancelled { get { return Entity?.IsCancelled; } set { if (Entity != null) { if (!object.Equals(Entity.IsCancelled, value)) { Entity.IsCancelled = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => IsCancelled); } } }
        public bool? IsLocked { get { return Entity?.IsLocked; } set { if (Entity != null) { if (!object.Equals(Entity.IsLocked, value)) { Entity.IsLocked = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => IsLocked); } } }
        public bool? IsTrainingLinked { get { return Entity?.IsTrainingLinked; } set { if (Entity != null) { if (!object.Equals(Entity.IsTrainingLinked, value)) { Entity.IsTrainingLinked = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => IsTrainingLinked); } } }
        public DateTime? LockedDate { get { return Entity?.LockedDate; } set { if (Entity != null) { if (!object.Equals(Entity.LockedDate, value)) { Entity.LockedDate = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => LockedDate); } } }
        /// <summary>
        /// The hook runs before the comparison, so the value is reduced to a date first. Assigning
        /// the same day with a different time of day therefore counts as no change and does not
        /// mark the wrapper dirty.
        /// </summary>
        public DateTime? ManagerReviewDate { get { return Entity?.ManagerReviewDate; } set { if (Entity != null) { OnManagerReviewDateChanging(ref value); if (!object.Equals(Entity.ManagerReviewDate, value)) { Entity.ManagerReviewDate = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => ManagerReviewDate); } } }
        public string MasterComments { get { return Entity?.MasterComments; } set { if (Entity != null) { if (!object.Equals(Entity.MasterComments, value)) { Entity.MasterComments = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => MasterComments); } } }
        public string MasterCrewId { get { return Entity?.MasterCrewId; } set { if (Entity != null) { if (!object.Equals(Entity.MasterCrewId, value)) { Entity.MasterCrewId = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => MasterCrewId); } } }
        public string MasterName { get { return Entity?.MasterName; } set { if (Entity != null) { if (!object.Equals(Entity.MasterName, value)) { Entity.MasterName = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => MasterName); } } }
        public string OfficerComments { get { return Entity?.OfficerComments; } set { if (Entity != null) { if (!object.Equals(Entity.OfficerComments, value)) { Entity.OfficerComments = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => OfficerComments); } } }
        public string OfficerCrewId { get { return Entity?.OfficerCrewId; } set { if (Entity != null) { if (!object.Equals(Entity.OfficerCrewId, value)) { Entity.OfficerCrewId = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => OfficerCrewId); } } }
        public string OfficerName { get { return Entity?.OfficerName; } set { if (Entity != null) { if (!object.Equals(Entity.OfficerName, value)) { Entity.OfficerName = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => OfficerName); } } }
        public string PromoteId { get { return Entity?.PromoteId; } set { if (Entity != null) { if (!object.Equals(Entity.PromoteId, value)) { Entity.PromoteId = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => PromoteId); } } }
        /// <summary>
        /// OnRankIdChanged runs only after a real change has been stored, and before the
        /// notification, so the question lookup always sees the new RankId.
        /// </summary>
        public string RankId { get { return Entity?.RankId; } set { if (Entity != null) { if (!object.Equals(Entity.RankId, value)) { Entity.RankId = value; this.AddConditionalIsDirty(); OnRankIdChanged(); } RaisePropertyChanged(() => RankId); } } }
        /// <summary>
        /// Unlike the nullable dates, this getter returns default(DateTime) when there is no
        /// entity. OnReportDateChanging is a partial hook that another part of the class may
        /// implement to adjust the value before it is compared.
        /// </summary>
        public DateTime ReportDate { get { return Entity?.ReportDate ?? default(DateTime); } set { if (Entity != null) { OnReportDateChanging(ref value); if (!object.Equals(Entity.ReportDate, value)) { Entity.ReportDate = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => ReportDate); } } }
        public DateTime? ReviewedOn { get { return Entity?.ReviewedOn; } set { if (Entity != null) { if (!object.Equals(Entity.ReviewedOn, value)) { Entity.ReviewedOn = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => ReviewedOn); } } }
        public string ReviewerUserId { get { return Entity?.ReviewerUserId; } set { if (Entity != null) { if (!object.Equals(Entity.ReviewerUserId, value)) { Entity.ReviewerUserId = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => ReviewerUserId); } } }
        /// <summary>
        /// Non-nullable like ReportDate, and it passes through its own partial hook,
        /// OnReviewFromChanging, before the comparison.
        /// </summary>
        public DateTime ReviewFrom { get { return Entity?.ReviewFrom ?? default(DateTime); } set { if (Entity != null) { OnReviewFromChanging(ref value); if (!object.Equals(Entity.ReviewFrom, value)) { Entity.ReviewFrom = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => ReviewFrom); } } }
        /// <summary>
        /// Normalised to a date-only Unspecified value before comparison. The ReviewTo validation
        /// rule compares this value against ReportDate and ReviewFrom.
        /// </summary>
        public DateTime? ReviewTo { get { return Entity?.ReviewTo; } set { if (Entity != null) { OnReviewToChanging(ref value); if (!object.Equals(Entity.ReviewTo, value)) { Entity.ReviewTo = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => ReviewTo); } } }
        public string SeafarerComments { get { return Entity?.SeafarerComments; } set { if (Entity != null) { if (!object.Equals(Entity.SeafarerComments, value)) { Entity.SeafarerComments = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => SeafarerComments); } } }
        public string ServiceId { get { return Entity?.ServiceId; } set { if (Entity != null) { if (!object.Equals(Entity.ServiceId, value)) { Entity.ServiceId = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => ServiceId); } } }
        public string SuperintendentComments { get { return Entity?.SuperintendentComments; } set { if (Entity != null) { if (!object.Equals(Entity.SuperintendentComments, value)) { Entity.SuperintendentComments = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => SuperintendentComments); } } }
        public string SuperintendentCrewId { get { return Entity?.SuperintendentCrewId; } set { if (Entity != null) { if (!object.Equals(Entity.SuperintendentCrewId, value)) { Entity.SuperintendentCrewId = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => SuperintendentCrewId); } } }
        public string SuperintendentCrewName { get { return Entity?.SuperintendentCrewName; } set { if (Entity != null) { if (!object.Equals(Entity.SuperintendentCrewName, value)) { Entity.SuperintendentCrewName = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => SuperintendentCrewName); } } }
        public string TrainingActionComments { get { return Entity?.TrainingActionComments; } set { if (Entity != null) { if (!object.Equals(Entity.TrainingActionComments, value)) { Entity.TrainingActionComments = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => TrainingActionComments); } } }
        /// <summary>
        /// A real change reloads the master crew list for the new vessel through OnVesselIdChanged.
        /// </summary>
        public string VesselId { get { return Entity?.VesselId; } set { if (Entity != null) { if (!object.Equals(Entity.VesselId, value)) { Entity.VesselId = value; this.AddConditionalIsDirty(); OnVesselIdChanged(); } RaisePropertyChanged(() => VesselId); } } }
        public string RankDescription { get { return Entity?.RankDescription; } set { if (Entity != null) { if (!object.Equals(Entity.RankDescription, value)) { Entity.RankDescription = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => RankDescription); } } }
        public string VesselName { get { return Entity?.VesselName; } set { if (Entity != null) { if (!object.Equals(Entity.VesselName, value)) { Entity.VesselName = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => VesselName); } } }
        /// <summary>
        /// Sign-on and sign-off dates become the date window used by both the appraiser lookup and
        /// the master crew search, so they are reduced to dates before they are stored.
        /// </summary>
        public DateTime? SignOnDate { get { return Entity?.SignOnDate; } set { if (Entity != null) { OnSignOnDateChanging(ref value); if (!object.Equals(Entity.SignOnDate, value)) { Entity.SignOnDate = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => SignOnDate); } } }
        public DateTime? SignOffDate { get { return Entity?.SignOffDate; } set { if (Entity != null) { OnSignOffDateChanging(ref value); if (!object.Equals(Entity.SignOffDate, value)) { Entity.SignOffDate = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => SignOffDate); } } }
        public string ReviewedByUser { get { return Entity?.ReviewedByUser; } set { if (Entity != null) { if (!object.Equals(Entity.ReviewedByUser, value)) { Entity.ReviewedByUser = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => ReviewedByUser); } } }
        public string CreatedByUser { get { return Entity?.CreatedByUser; } set { if (Entity != null) { if (!object.Equals(Entity.CreatedByUser, value)) { Entity.CreatedByUser = value; this.AddConditionalIsDirty(); } RaisePropertyChanged(() => CreatedByUser); } } }
        /// <summary>
        /// A real change resets the appraiser lookup and, for the OPA type only, reloads it through
        /// OnActualAppraisalTypeChanged.
        /// </summary>
        public string ActualAppraisalType { get { return Entity?.ActualAppraisalType; } set { if (Entity != null) { if (!object.Equals(Entity.ActualAppraisalType, value)) { Entity.ActualAppraisalType = value; this.AddConditionalIsDirty(); OnActualAppraisalTypeChanged(); } RaisePropertyChanged(() => ActualAppraisalType); } } }

        /// <summary>
        /// Starts as true and is overwritten once a template id is known, either in OnInit or when
        /// questions are loaded for a rank.
        /// </summary>
        private bool _isNewTemplate = true;

        /// <summary>
        /// This value is computed by SetAppraisalLock and is never written to the entity, so
        /// setting it neither marks the wrapper dirty nor checks whether the value changed.
        /// </summary>
        public DateTime? DisplayLockDate
        {
            get
            {
                return _displayLockDate;
            }
            set
            {
                _displayLockDate = value;
                RaisePropertyChanged(() => DisplayLockDate);
            }
        }

        #endregion

        #region ActualProperties
        /// <summary>
        /// Lookup items that feed the appraiser choice; set to null whenever the actual appraisal
        /// type changes.
        /// </summary>
        private List<Lookup> _vesselAppraisersForRankList;

        /// <summary>
        /// Deduplicated master crew found on the vessel in the sign-on to sign-off window; null
        /// when the last search returned nothing or was cancelled.
        /// </summary>
        private List<Lookup> _masterCrewList;

        /// <summary>
        /// Question view models, built either from stored results or from the template questions
        /// for the current rank.
        /// </summary>
        private SpecialisedObservableCollection<CrewAppraisalQuestionDetailsViewModel> _crewAppraisalQuestionsList;
        #endregion

        #region Custom Properties

        /// <summary>
        /// The lock and dropdown flags below are set by SetAppraisalLock and OnVesselIdChanged, not
        /// by the entity.
        /// </summary>
        private bool _isLockedForEdit;
        private string _lockStatus;
        private DateTime? _displayLockDate;
        private bool _enableVesselAndMasterDropDown;
        private bool _enableDropDowns;
        #endregion

        #region Constructors

        /// <summary>
        /// Wraps an existing entity and passes false as the third base argument. The other
        /// constructor creates a fresh CrewAppraisalMain and passes true there instead.
        /// </summary>
        public CrewAppraisalMainViewModel(CrewAppraisalMain entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public CrewAppraisalMainViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewAppraisalMain(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Order matters here: the question collection must exist before
        /// ConvertQuestionsContractToCustom adds to it. OnInit is async void, so the constructor
        /// returns before the lookups and the lock state have finished loading.
        /// </summary>
        private void OnInitialised()
        {
            CrewAppraisalQuestionsList = new SpecialisedObservableCollection<CrewAppraisalQuestionDetailsViewModel>();
            ConvertQuestionsContractToCustom();
            CreateValidations();
            OnInit();
        }

        #endregion


        #region Methods

        /// <summary>
        /// Keeps only the date part and marks it Unspecified, so a value picked in local time with
        /// a time of day is stored as a plain calendar date.
        /// </summary>
        private void OnManagerReviewDateChanging(ref DateTime? value)
        {
            if (value != null)
            {
                value = DateTime.SpecifyKind(value.Value.Date, DateTimeKind.Unspecified);
            }
        }

        /// <summary>
        /// Starts the question load without awaiting it. A blank or whitespace rank starts no load.
        /// </summary>
        private void OnRankIdChanged()
        {
            if (!string.IsNullOrWhiteSpace(RankId))
            {
                _ = GetQuestionsListByRankId();
            }
        }

        private void OnReviewToChanging(ref DateTime? value)
        {
            if (value != null)
            {
                value = DateTime.SpecifyKind(value.Value.Date, DateTimeKind.Unspecified);
            }
        }

        /// <summary>
        /// The master crew list is reloaded for every vessel change. When no service is linked, the
        /// vessel and master dropdown is enabled only while the appraisal is not locked for edit.
        /// </summary>
        private void OnVesselIdChanged()
        {
            _ = GetMasterCrewList(GetCurrentCancellationToken());
            if (string.IsNullOrWhiteSpace(ServiceId))
            {
                EnableVesselAndMasterDropDown = !IsLockedForEdit;
            }
        }

        /// <summary>
        /// Same date-only normalisation as ManagerReviewDate, applied before the change check.
        /// </summary>
        private void OnSignOnDateChanging(ref DateTime? value)
        {
            if (value != null)
            {
                value = DateTime.SpecifyKind(value.Value.Date, DateTimeKind.Unspecified);
            }
        }

        /// <summary>
        /// Same normalisation for the end of the date window.
        /// </summary>
        private void OnSignOffDateChanging(ref DateTime? value)
        {
            if (value != null)
            {
                value = DateTime.SpecifyKind(value.Value.Date, DateTimeKind.Unspecified);
                
            }
        }
        /// <summary>
        /// The old appraiser list is cleared and then set to null, so the view never shows
        /// appraisers chosen for the previous type. Only OPA triggers a reload, which means every
        /// other type leaves the list null.
        /// </summary>
        private void OnActualAppraisalTypeChanged()
        {
            if (VesselAppraisersForRankList != null)
            {
                VesselAppraisersForRankList.Clear();
                VesselAppraisersForRankList = null;
            }
            if (ActualAppraisalType != null)
            {
                if (ActualAppraisalType == CrewAppraisalType.OPA.GetKeyValue())
                {
                    _ = GetVesselAppraisersList(GetCurrentCancellationToken());
                }
            }
        }
        #endregion

        /// <summary>
        /// Two view models are equal when their AppraisalIds match under object.Equals, so two
        /// wrappers whose AppraisalId is null also compare equal. This is an overload, not an
        /// override of object.Equals.
        /// </summary>
        public bool Equals(CrewAppraisalMainViewModel vm)
        {
            return object.Equals(vm.AppraisalId, this.AppraisalId);
        }

        #region ValidationRules
        /// <summary>
        /// Each rule returns an empty string when the property is valid and a message otherwise,
        /// keyed to the property that the first lambda names.
        /// </summary>
        private void CreateValidations()
        {
            // The message is shown on VesselName but checks VesselId, because the display name is
            // the field that is bound while the id drives the rule.
            AddPropertyValidation(() => VesselName, () =>
            {
                var message = string.Empty;

                if (VesselId == null)
                {
                    message = "Vessel cannot be blank. Please link a service to the appraisal.";
                }
                return message;
            });

            // In the same way, the rank rule is attached to RankDescription but tests RankId.
            AddPropertyValidation(() => RankDescription, () =>
            {
                var message = string.Empty;

                if (RankId == null)
                {
                    message = "Rank cannot be blank. Please link a service to the appraisal.";
                }
                return message;
            });

            AddPropertyValidation(() => ReportDate, () =>
            {
                var message = string.Empty;

                var defaultTime = ReportDate;

                return message;
            });

            AddPropertyValidation(() => ReviewFrom, () =>
            {
                
                var defaultTime = ReviewFrom;

                return string.Empty;
            });

            // The checks run in order and only the first failure is reported. If ReviewTo is both
            // after ReportDate and before ReviewFrom, only the report-date message appears. A
            // ReviewTo equal to ReportDate or to ReviewFrom passes.
            AddPropertyValidation(() => ReviewTo, () =>
            {
                var message = string.Empty;

                if (ReviewTo == null)
                {
                    message = "Review End date cannot be blank.";
                }
                else if (ReportDate < ReviewTo)
                {
                    message = "Review End date cannot be greater than Report Date.";
                }
                else if (ReviewTo < ReviewFrom)
                {
                    message = "Review End date cannot be smaller than Review Start date.";
                }



                return message;
            });


            AddPropertyValidation(() => AppraisalType, () =>
            {
                return string.IsNullOrWhiteSpace(AppraisalType) ? "Appraisal Type cannot be blank." : string.Empty;
            });

            AddPropertyValidation(() => AppraisalReasonId, () =>
            {
                return string.IsNullOrWhiteSpace(AppraisalReasonId) ? "Appraisal Reason cannot be blank." : string.Empty;
            });

            // The superintendent appraiser is required only when AppraisalType is MSO; for every
            // other type this rule passes.
            AddPropertyValidation(() => SuperintendentCrewId, () =>
            {
                return (AppraisalType == CrewAppraisalType.MSO.GetKeyValue() && string.IsNullOrWhiteSpace(SuperintendentCrewId)) ? "Appraiser cannot be blank." : string.Empty;
            });

            // The officer appraiser is required only when AppraisalType is OPA.
            AddPropertyValidation(() => OfficerCrewId, () =>
            {
                var message = string.Empty;
                if ((AppraisalType == CrewAppraisalType.OPA.GetKeyValue()) && string.IsNullOrWhiteSpace(OfficerCrewId))
                {
                    message = "Appraiser cannot be blank.";
                }
                return message;
            });
            // Required for every appraisal type.
            AddPropertyValidation(() => PromoteId, () =>
            {
                return string.IsNullOrWhiteSpace(PromoteId) ? "Consider for Promotion cannot be blank." : string.Empty;
            });

            // Required for every appraisal type, not only MSO.
            AddPropertyValidation(() => ManagerReviewDate, () =>
            {
                return ManagerReviewDate == null ? "MSO CM Review Date cannot be blank." : string.Empty;
            });
        }
        #endregion
        #region Methods

        /// <summary>
        /// The service is called only when both sign-on and sign-off dates are set and within the
        /// range SQL Server datetime accepts, and both vessel and rank are set. A null or empty
        /// result keeps whatever list was there before.
        /// </summary>
        public async Task GetVesselAppraisersList(CancellationToken token)
        {
            if (SignOnDate != null && SignOnDate >= (DateTime)SqlDateTime.MinValue && SignOnDate <= (DateTime)SqlDateTime.MaxValue &&
                !string.IsNullOrWhiteSpace(VesselId) && !string.IsNullOrWhiteSpace(RankId)
                && SignOffDate != null && SignOffDate >= (DateTime)SqlDateTime.MinValue && SignOnDate <= (DateTime)SqlDateTime.MaxValue)
            {
                // Both dates have already been checked as non-null, so Convert.ToDateTime simply
                // unwraps the boxed values.
                var date = Convert.ToDateTime(SignOnDate);
                var endDate = Convert.ToDateTime(SignOffDate);
                var tempVesselAppraisersForRank = await VMService.DataService.CrewingDataserviceAPI.GetVesselAppraisersForRank(new GetVesselAppraisersForRankRequest { VesselId = VesselId, RankId = RankId, StartDate = date, EndDate = endDate }, token);

                if (tempVesselAppraisersForRank != null && tempVesselAppraisersForRank.Any())
                {
                    VesselAppraisersForRankList = tempVesselAppraisersForRank;
                }
            }
            else
            {
                // Without the inputs for a search, the list holds just the currently stored
                // officer, so an existing appraiser still shows in the dropdown.
                var crewList = new List<Lookup> { new Lookup { Identifier = OfficerCrewId, Description = OfficerName } };
                VesselAppraisersForRankList = crewList;
            }
        }

        /// <summary>
        /// Searches the vessel's onboard and historical crew, filtered by the sign-on to sign-off
        /// dates and limited to the rank key taken from OnBoardCrewRank.MAS. A blank vessel returns
        /// at once and leaves MasterCrewList unchanged.
        /// </summary>
        public async Task GetMasterCrewList(CancellationToken token)
        {
            if (string.IsNullOrWhiteSpace(VesselId))
            {
                return;
            }

            var crewSearchRequest = new CrewSearchRequest {
                IsCrewLookup = false,
                IsCrewAdvancedLookup = false,
                IsFetchOnboard = true,
                IsFetchHistorical = true,
                IsFetchPlanning = false,
                IsDateFilterRequired = true,
                VesselId = VesselId
            };

            var SelectedRankId = OnBoardCrewRank.MAS.GetKeyValue();
            // The rank filter is added only when the enumeration yields a key; otherwise the
            // search is not limited to any rank.
            if (SelectedRankId != null)
            {
                crewSearchRequest.RankIdList = new List<string> { SelectedRankId };
            }
           
            crewSearchRequest.StartDate = SignOnDate;
            crewSearchRequest.EndDate = SignOffDate;

            PagedResponse<List<CrewSearchResult>> response = null;
            // Only the first page is requested, so any results on later pages never reach the
            // lookup.
            var pageRequest = new PagedRequest
            {
                PageNumber = 1
            };

            // The busy indicator is raised around the service call. If the call is cancelled,
            // response stays null and the list is set to null below.
            AddIsBusy();
            try
            {
                response = await VMService.DataService.CrewingDataserviceAPI.SearchCrewByVesselPaged(new EvraTo.Framework.Common.Model.Common.CorePagedRequest<CrewSearchRequest>(pageRequest, crewSearchRequest), token);
            }
            catch (OperationCanceledException) { }

            RemoveIsBusy();

            if (response != null && response.Result != null)
            {
                // Results are grouped by crew id and name, so a master with several service
                // records in the window appears once. For example, two rows for one crew id with
                // the same names give a single lookup whose description is the first name, a
                // space, and the last name.
                var MasterCrewLookupList = response.Result
                .GroupBy(x => new { x.CrewId, x.FirstName, x.LastName })
                .Select(g => new Lookup { Identifier = g.Key.CrewId, Description = g.Key.FirstName + " " + g.Key.LastName })
                .ToList();
                MasterCrewList = MasterCrewLookupList;
            }
            else
            {
                MasterCrewList = null;
            }
        }

        /// <summary>
        /// The first question's template decides IsNewTemplate for the whole batch: it is true only
        /// for MSOC or VSOC. The flag is then copied into each new question view model as it is
        /// created.
        /// </summary>
        private async Task GetQuestionsListByRankId()
        {
            var AppraisalQuestions = await VMService.DataService.CrewingDataserviceAPI.GetCrewAppraisalQuestionsByRnk(RankId, GetCurrentCancellationToken());
            if (AppraisalQuestions != null && AppraisalQuestions.Any())
            {
                var appraisalTemplateId = AppraisalQuestions.First().AppraisalTemplateId;
                IsNewTemplate = appraisalTemplateId == CrewAppraisalTemplate.MSOC.GetKeyValue() || appraisalTemplateId == CrewAppraisalTemplate.VSOC.GetKeyValue();
                CrewAppraisalQuestionsList.AddRange(AppraisalQuestions.Select(x => new CrewAppraisalQuestionDetailsViewModel(x, NavigationContext)
                {
                    IsNewTemplate = IsNewTemplate

                }).ToList());
            }
        }

        /// <summary>
        /// Each stored result becomes a question view model that carries the question text, the
        /// comments, the training and cancelled flags, the result id, the template id and the
        /// chosen answer. An entity with null or empty results leaves the collection empty.
        /// </summary>
        private void ConvertQuestionsContractToCustom()
        {

            if (Entity.CrewAppraisalResults != null && Entity.CrewAppraisalResults.Any())
            {
                var allResults = Entity.CrewAppraisalResults.Select(x => new CrewAppraisalQuestionDetailsViewModel(new CrewAppraisalQuestionDetails
                {
                    QuestionId = x.QuestionId,
                    AppraisalQuestionDescription = x.QuestionDescription,
                    QuestionComments = x.QuestionComments,
                    IsTraining = x.IsTraining,
                    IsCancelled = x.IsCancelled,
                    AppraisalResultId = x.AppraisalResultId,
                    AppraisalTemplateId = x.AppraisalTemplateId,
                    AnswerId = x.AnswerId

                }, NavigationContext, false));

                CrewAppraisalQuestionsList.AddRange(allResults);
            }
        }

        /// <summary>
        /// The number of lock days is read from the BitValue of the first attribute of the
        /// lock-days table and cast to int.
        /// </summary>
        private async Task SetAppraisalLock(CancellationToken token)
        {

            var Days = await VMService.DataService.SSSharedAPI.GetTableAttributesByName(CrewMasterDataTables.Crw_CrewAppraisalLockDays.GetKeyValue(), token);
            int lockInDays = (int)(Days.FirstOrDefault().BitValue);

            // A stored LockedDate takes precedence. Otherwise the lock date is CreatedOn plus the
            // lock days, or today plus the lock days for an appraisal that has not been saved yet.
            DisplayLockDate = LockedDate;
            if (DisplayLockDate == null)
            {
                if (CreatedOn != null)
                {
                    var createdDate = Convert.ToDateTime(CreatedOn);
                    DisplayLockDate = createdDate.AddDays(lockInDays);
                }
                else
                {
                    DisplayLockDate = DateTime.Today.AddDays(lockInDays);
                }
            }

            // The appraisal is locked only once today is strictly after the lock date. With 7 lock
            // days and a CreatedOn of 10:00 on some day, the lock date is 10:00 seven days later.
            // Today's midnight is earlier than that, so the appraisal is still open on that
            // seventh day and locked from the eighth.
            IsLockedForEdit = DateTime.Today > DisplayLockDate;

            LockStatus = IsLockedForEdit ? CrewAppraisalLockStatus.Locked.GetKeyValue() : CrewAppraisalLockStatus.Open.GetKeyValue();


            // With a linked service, the vessel and master dropdown is always enabled, and
            // EnableDropDowns is true only while the appraisal is unlocked. Without a service
            // these two flags are not changed here.
            if (!string.IsNullOrWhiteSpace(ServiceId))
            {
                EnableVesselAndMasterDropDown = true;
                EnableDropDowns = EnableVesselAndMasterDropDown && !IsLockedForEdit;
            }
        }

        /// <summary>
        /// The three loads share one cancellation token and run at the same time. The appraiser
        /// load here runs whatever the ActualAppraisalType is. IsNewTemplate is updated only when
        /// the entity already has a template id; otherwise it keeps its current value.
        /// </summary>
        private async void OnInit()
        {
            CancellationToken token = GetCurrentCancellationToken();
            await Task.WhenAll(GetVesselAppraisersList(token),
                            GetMasterCrewList(token), SetAppraisalLock(token));

            if (AppraisalTemplateId != null)
            {
                IsNewTemplate = (AppraisalTemplateId == CrewAppraisalTemplate.MSOC.GetKeyValue() || AppraisalTemplateId == CrewAppraisalTemplate.VSOC.GetKeyValue());
            }
        }

        /// <summary>
        /// The question collection gets its own Cleanup before the reference is dropped, while the
        /// lookup lists are simply released. The base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_crewAppraisalQuestionsList != null)
            {
                _crewAppraisalQuestionsList.Cleanup();
                _crewAppraisalQuestionsList = null;
            }

            if (_vesselAppraisersForRankList != null)
            {
                _vesselAppraisersForRankList = null;
            }

            if (_masterCrewList != null)
            {
                _masterCrewList = null;
            }

            base.Cleanup();
        }

        #endregion
        /// <summary>
        /// Partial hooks called by the ReportDate and ReviewFrom setters before their change
        /// checks.
        /// </summary>
        partial void OnReportDateChanging(ref DateTime value);
        partial void OnReviewFromChanging(ref DateTime value);

        /// <summary>
        /// The value is passed to question view models only when they are created; changing it
        /// later does not update questions that already exist.
        /// </summary>
        public bool IsNewTemplate
        {
            get { return _isNewTemplate; }
            set
            {
                _isNewTemplate = value;
                RaisePropertyChanged(() => IsNewTemplate);
            }
        }

        /// <summary>
        /// These wrapper-only properties store the value and raise a notification on every set,
        /// with no change check and no dirty marking.
        /// </summary>
        public List<Lookup> VesselAppraisersForRankList
        {
            get { return _vesselAppraisersForRankList; }
            set
            {
                _vesselAppraisersForRankList = value;
                RaisePropertyChanged(() => VesselAppraisersForRankList);
            }
        }

        public List<Lookup> MasterCrewList
        {
            get { return _masterCrewList; }
            set
            {
                _masterCrewList = value;
                RaisePropertyChanged(() => MasterCrewList);
            }
        }

        public SpecialisedObservableCollection<CrewAppraisalQuestionDetailsViewModel> CrewAppraisalQuestionsList
        {
            get { return _crewAppraisalQuestionsList; }
            set
            {
                _crewAppraisalQuestionsList = value;
                RaisePropertyChanged(() => CrewAppraisalQuestionsList);
            }
        }

        /// <summary>
        /// True once today is past DisplayLockDate. It also decides whether a vessel change without
        /// a service enables the vessel dropdown.
        /// </summary>
        public bool IsLockedForEdit
        {
            get { return _isLockedForEdit; }
            set
            {
                _isLockedForEdit = value;
                RaisePropertyChanged(() => IsLockedForEdit);
            }
        }

        /// <summary>
        /// Holds the key value of CrewAppraisalLockStatus.Locked or Open, set together with
        /// IsLockedForEdit.
        /// </summary>
        public string LockStatus
        {
            get { return _lockStatus; }
            set
            {
                _lockStatus = value;
                RaisePropertyChanged(() => LockStatus);
            }
        }

        /// <summary>
        /// Set to true when a service is linked, or otherwise to the inverse of IsLockedForEdit
        /// after a vessel change.
        /// </summary>
        public bool EnableVesselAndMasterDropDown
        {
            get { return _enableVesselAndMasterDropDown; }
            set
            {
                _enableVesselAndMasterDropDown = value;
                RaisePropertyChanged(() => EnableVesselAndMasterDropDown);
            }
        }

        /// <summary>
        /// Set only by SetAppraisalLock when a service is linked, as that dropdown flag combined
        /// with not being locked.
        /// </summary>
        public bool EnableDropDowns
        {
            get { return _enableDropDowns; }
            set
            {
                _enableDropDowns = value;
                RaisePropertyChanged(() => EnableDropDowns);
            }
        }
    }
}
