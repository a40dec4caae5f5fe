namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using System.Linq.Expressions;
    using System.Threading;
    using System.Threading.Tasks;
    using GalaSoft.MvvmLight.Command;
    using EvraTo.Contracts.DtoClasses;
    using CrewMedicalHistoryMainTypes = EvraTo.Contracts.DtoClasses.CrewMedicalHistoryMainTypes;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    public partial class CrewMedicalHistoryMainViewModel : BaseEntityWrapper<CrewMedicalHistoryMain>
    {
        /// <summary>
        /// Checkbox flags kept only on the view model, not on Entity. SetCheckBoxes derives three
        /// of them from loaded data, and the conditional validators read these fields directly.
        /// </summary>
        private bool _isForceMedical;
        private bool _isMedicalRepatriation;
        private bool _isPiCase;
        private bool _isWithDisabilityClaim;
        /// <summary>
        /// Selected lookup items for the claim and work-status pickers. Their setters touch neither
        /// Entity nor the dirty state, so choosing one does not by itself mark the record changed.
        /// </summary>
        private TableAttribute _selectedMedicalClaimMade;
        private TableAttribute _selectedMedicalClaimStatus;
        private TableAttribute _selectedWorkStatus;
        /// <summary>
        /// Whole days from repatriation to estimated fitness, computed here rather than stored on
        /// the entity; stays null until both dates and the repatriation flag are present.
        /// </summary>
        private Nullable<int> _daysToSignOff;
        /// <summary>
        /// Every entity-backed property below follows one pattern. With no Entity the getter
        /// returns null or default and the setter does nothing at all. With an Entity, the value is
        /// written and AddConditionalIsDirty is called only when object.Equals reports a
        /// difference, but PropertyChanged is raised either way, so rebinding the same value still
        /// notifies without dirtying.
        /// </summary>
        public string Comments { get { return Entity != null ? Entity.Comments : null; } set { if (Entity != null) { if (!object.Equals(Entity.Comments, value)) { Entity.Comments = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.Comments); } } }
        public string CountryId { get { return Entity != null ? Entity.CountryId : null; } set { if (Entity != null) { if (!object.Equals(Entity.CountryId, value)) { Entity.CountryId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.CountryId); } } }
        public string CrewId { get { return Entity != null ? Entity.CrewId : null; } set { if (Entity != null) { if (!object.Equals(Entity.CrewId, value)) { Entity.CrewId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.CrewId); } } }
        public CrewMedicalHistoryMainTypes.CrewPersonalDetail CrewPersonalDetail { get { return Entity != null ? Entity.CrewPersonalDetail : null; } set { if (Entity != null) { if (!object.Equals(Entity.CrewPersonalDetail, value)) { Entity.CrewPersonalDetail = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.CrewPersonalDetail); } } }
        public CrewMedicalHistoryMainTypes.Department Department { get { return Entity != null ? Entity.Department : null; } set { if (Entity != null) { if (!object.Equals(Entity.Department, value)) { Entity.Department = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.Department); } } }
        /// <summary>
        /// Besides the usual write and dirty mark, a real change here recalculates DaysToSignOff
        /// through OnExpiryDateChanged; without Entity, or when the value is equal, no
        /// recalculation happens.
        /// </summary>
        public DateTime? ExpiryDate { get { return Entity != null ? Entity.ExpiryDate : default; } set { if (Entity != null) { if (!object.Equals(Entity.ExpiryDate, value)) { Entity.ExpiryDate = value; AddConditionalIsDirty(); OnExpiryDateChanged(); } RaisePropertyChanged(() => this.ExpiryDate); } } }
        public string ImrId { get { return Entity != null ? Entity.ImrId : null; } set { if (Entity != null) { if (!object.Equals(Entity.ImrId, value)) { Entity.ImrId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.ImrId); } } }
        public CrewMedicalHistoryMainTypes.IncManReport IncManReport { get { return Entity != null ? Entity.IncManReport : null; } set { if (Entity != null) { if (!object.Equals(Entity.IncManReport, value)) { Entity.IncManReport = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.IncManReport); } } }
        /// <summary>
        /// Byte flag rather than bool; the getter falls back to (byte)0 when there is no Entity,
        /// matching the other properties' empty defaults.
        /// </summary>
        public byte IsCancelled { get { return Entity != null ? Entity.IsCancelled : (byte)0; } set { if (Entity != null) { if (!object.Equals(Entity.IsCancelled, value)) { Entity.IsCancelled = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.IsCancelled); } } }
        public string MedAccidentType { get { return Entity != null ? Entity.MedAccidentType : null; } set { if (Entity != null) { if (!object.Equals(Entity.MedAccidentType, value)) { Entity.MedAccidentType = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.MedAccidentType); } } }
        public string MedBodyAreaAffected { get { return Entity != null ? Entity.MedBodyAreaAffected : null; } set { if (Entity != null) { if (!object.Equals(Entity.MedBodyAreaAffected, value)) { Entity.MedBodyAreaAffected = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.MedBodyAreaAffected); } } }
        public string MedClassificationId { get { return Entity != null ? Entity.MedClassificationId : null; } set { if (Entity != null) { if (!object.Equals(Entity.MedClassificationId, value)) { Entity.MedClassificationId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.MedClassificationId); } } }
        public string MedDepartmentId { get { return Entity != null ? Entity.MedDepartmentId : null; } set { if (Entity != null) { if (!object.Equals(Entity.MedDepartmentId, value)) { Entity.MedDepartmentId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.MedDepartmentId); } } }
        public string MedDiagnosis { get { return Entity != null ? Entity.MedDiagnosis : null; } set { if (Entity != null) { if (!object.Equals(Entity.MedDiagnosis, value)) { Entity.MedDiagnosis = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.MedDiagnosis); } } }
        public string MedDisabilityId { get { return Entity != null ? Entity.MedDisabilityId : null; } set { if (Entity != null) { if (!object.Equals(Entity.MedDisabilityId, value)) { Entity.MedDisabilityId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.MedDisabilityId); } } }
        public string MedDutyStatusId { get { return Entity != null ? Entity.MedDutyStatusId : null; } set { if (Entity != null) { if (!object.Equals(Entity.MedDutyStatusId, value)) { Entity.MedDutyStatusId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.MedDutyStatusId); } } }
        public string MedicalAssessment { get { return Entity != null ? Entity.MedicalAssessment : null; } set { if (Entity != null) { if (!object.Equals(Entity.MedicalAssessment, value)) { Entity.MedicalAssessment = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.MedicalAssessment); } } }
        /// <summary>
        /// Besides its own value, whether this has a value decides IsWithDisabilityClaim when
        /// SetCheckBoxes runs.
        /// </summary>
        public int? MedicalClaimMade { get { return Entity != null ? Entity.MedicalClaimMade : null; } set { if (Entity != null) { if (!object.Equals(Entity.MedicalClaimMade, value)) { Entity.MedicalClaimMade = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.MedicalClaimMade); } } }
        public int? MedicalClaimStatus { get { return Entity != null ? Entity.MedicalClaimStatus : null; } set { if (Entity != null) { if (!object.Equals(Entity.MedicalClaimStatus, value)) { Entity.MedicalClaimStatus = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.MedicalClaimStatus); } } }
        /// <summary>
        /// A real change calls the OnMedicalDeductibleChanged hook after the dirty mark, as
        /// MedicalPaidByClub and MedTotalExpenses do with their own hooks.
        /// </summary>
        public decimal? MedicalDeductible { get { return Entity != null ? Entity.MedicalDeductible : null; } set { if (Entity != null) { if (!object.Equals(Entity.MedicalDeductible, value)) { Entity.MedicalDeductible = value; AddConditionalIsDirty(); OnMedicalDeductibleChanged(); } RaisePropertyChanged(() => this.MedicalDeductible); } } }
        public DateTime? MedicalHistoryDate { get { return Entity != null ? Entity.MedicalHistoryDate : default; } set { if (Entity != null) { if (!object.Equals(Entity.MedicalHistoryDate, value)) { Entity.MedicalHistoryDate = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.MedicalHistoryDate); } } }
        public string MedicalHistoryEventTypeId { get { return Entity != null ? Entity.MedicalHistoryEventTypeId : null; } set { if (Entity != null) { if (!object.Equals(Entity.MedicalHistoryEventTypeId, value)) { Entity.MedicalHistoryEventTypeId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.MedicalHistoryEventTypeId); } } }
        public string MedicalHistoryId { get { return Entity != null ? Entity.MedicalHistoryId : null; } set { if (Entity != null) { if (!object.Equals(Entity.MedicalHistoryId, value)) { Entity.MedicalHistoryId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.MedicalHistoryId); } } }
        public string MedicalHistoryPlace { get { return Entity != null ? Entity.MedicalHistoryPlace : null; } set { if (Entity != null) { if (!object.Equals(Entity.MedicalHistoryPlace, value)) { Entity.MedicalHistoryPlace = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.MedicalHistoryPlace); } } }
        public decimal? MedicalPaidByClub { get { return Entity != null ? Entity.MedicalPaidByClub : null; } set { if (Entity != null) { if (!object.Equals(Entity.MedicalPaidByClub, value)) { Entity.MedicalPaidByClub = value; AddConditionalIsDirty(); OnMedicalPaidByClubChanged(); } RaisePropertyChanged(() => this.MedicalPaidByClub); } } }
        public string MedInjuryType { get { return Entity != null ? Entity.MedInjuryType : null; } set { if (Entity != null) { if (!object.Equals(Entity.MedInjuryType, value)) { Entity.MedInjuryType = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.MedInjuryType); } } }
        /// <summary>
        /// A non-blank port is what SetCheckBoxes treats as a medical repatriation case.
        /// </summary>
        public string MedPortRepatriation { get { return Entity != null ? Entity.MedPortRepatriation : null; } set { if (Entity != null) { if (!object.Equals(Entity.MedPortRepatriation, value)) { Entity.MedPortRepatriation = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.MedPortRepatriation); } } }
        public string MedRefStatus { get { return Entity != null ? Entity.MedRefStatus : null; } set { if (Entity != null) { if (!object.Equals(Entity.MedRefStatus, value)) { Entity.MedRefStatus = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.MedRefStatus); } } }
        /// <summary>
        /// Holds the result of CalculateRefund; because that method assigns through this setter, a
        /// changed refund marks the record dirty and notifies.
        /// </summary>
        public decimal? MedRefund { get { return Entity != null ? Entity.MedRefund : null; } set { if (Entity != null) { if (!object.Equals(Entity.MedRefund, value)) { Entity.MedRefund = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.MedRefund); } } }
        /// <summary>
        /// A real change recalculates DaysToSignOff, the same as a change to ExpiryDate does.
        /// </summary>
        public DateTime? MedRepatriationDate { get { return Entity != null ? Entity.MedRepatriationDate : default; } set { if (Entity != null) { if (!object.Equals(Entity.MedRepatriationDate, value)) { Entity.MedRepatriationDate = value; AddConditionalIsDirty(); OnMedRepatriationDateChanged(); } RaisePropertyChanged(() => this.MedRepatriationDate); } } }
        public string MedStatusId { get { return Entity != null ? Entity.MedStatusId : null; } set { if (Entity != null) { if (!object.Equals(Entity.MedStatusId, value)) { Entity.MedStatusId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.MedStatusId); } } }
        public decimal? MedTotalExpenses { get { return Entity != null ? Entity.MedTotalExpenses : null; } set { if (Entity != null) { if (!object.Equals(Entity.MedTotalExpenses, value)) { Entity.MedTotalExpenses = value; AddConditionalIsDirty(); OnMedTotalExpensesChanged(); } RaisePropertyChanged(() => this.MedTotalExpenses); } } }
        public int? MedWorkStatus { get { return Entity != null ? Entity.MedWorkStatus : null; } set { if (Entity != null) { if (!object.Equals(Entity.MedWorkStatus, value)) { Entity.MedWorkStatus = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.MedWorkStatus); } } }
        public string PerformedBy { get { return Entity != null ? Entity.PerformedBy : null; } set { if (Entity != null) { if (!object.Equals(Entity.PerformedBy, value)) { Entity.PerformedBy = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.PerformedBy); } } }
        public string ReferenceNumber { get { return Entity != null ? Entity.ReferenceNumber : null; } set { if (Entity != null) { if (!object.Equals(Entity.ReferenceNumber, value)) { Entity.ReferenceNumber = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.ReferenceNumber); } } }
        public DateTime? ServiceEndDate { get { return Entity != null ? Entity.ServiceEndDate : default; } set { if (Entity != null) { if (!object.Equals(Entity.ServiceEndDate, value)) { Entity.ServiceEndDate = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.ServiceEndDate); } } }
        public string ServiceId { get { return Entity != null ? Entity.ServiceId : null; } set { if (Entity != null) { if (!object.Equals(Entity.ServiceId, value)) { Entity.ServiceId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.ServiceId); } } }
        public DateTime? ServiceStartDate { get { return Entity != null ? Entity.ServiceStartDate : default; } set { if (Entity != null) { if (!object.Equals(Entity.ServiceStartDate, value)) { Entity.ServiceStartDate = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.ServiceStartDate); } } }
        public string ServiceVesId { get { return Entity != null ? Entity.ServiceVesId : null; } set { if (Entity != null) { if (!object.Equals(Entity.ServiceVesId, value)) { Entity.ServiceVesId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.ServiceVesId); } } }
        public string ServiceVesselName { get { return Entity != null ? Entity.ServiceVesselName : null; } set { if (Entity != null) { if (!object.Equals(Entity.ServiceVesselName, value)) { Entity.ServiceVesselName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.ServiceVesselName); } } }
        public string VesselId { get { return Entity != null ? Entity.VesselId : null; } set { if (Entity != null) { if (!object.Equals(Entity.VesselId, value)) { Entity.VesselId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.VesselId); } } }
        public string VesselName { get { return Entity != null ? Entity.VesselName : null; } set { if (Entity != null) { if (!object.Equals(Entity.VesselName, value)) { Entity.VesselName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.VesselName); } } }

        /// <summary>
        /// Starts from a new, empty CrewMedicalHistoryMain and passes isStartMarkingDirty through
        /// to the base wrapper, then runs the OnInitialised step once construction is done.
        /// </summary>
        public CrewMedicalHistoryMainViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewMedicalHistoryMain(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Recomputes DaysToSignOff only when ExpiryDate and MedRepatriationDate both have values
        /// and IsMedicalRepatriation is set; otherwise the previous count is left as it was.
        /// </summary>
        private void OnExpiryDateChanged()
        {
            if (ExpiryDate.HasValue && IsMedicalRepatriation && MedRepatriationDate.HasValue)
            {
                // TimeSpan.Days gives whole days and truncates the remainder. For example, expiry
                // on the 20th and repatriation on the 5th, both at midnight, gives 15. An expiry
                // before the repatriation date gives a negative count.
                DaysToSignOff = (ExpiryDate.Value - MedRepatriationDate.Value).Days;
            }
        }

        /// <summary>
        /// Mirrors OnExpiryDateChanged, so whichever date is set second completes the calculation.
        /// </summary>
        private void OnMedRepatriationDateChanged()
        {
            if (ExpiryDate.HasValue && IsMedicalRepatriation && MedRepatriationDate.HasValue)
            {
                DaysToSignOff = (ExpiryDate.Value - MedRepatriationDate.Value).Days;
            }
        }

        /// <summary>
        /// Identity is the MedicalHistoryId alone, so two wrappers with different field values but
        /// the same ID compare equal, and two with null IDs also compare equal. A null vm throws
        /// NullReferenceException because its property is read.
        /// </summary>
        public bool Equals(CrewMedicalHistoryMainViewModel vm)
        {
            return object.Equals(vm.MedicalHistoryId, MedicalHistoryId);
        }

        /// <summary>
        /// Derives the three case flags from the data already on Entity. It writes the backing
        /// fields directly rather than through the setters, then raises notification for each so
        /// bound checkboxes refresh.
        /// </summary>
        private void SetCheckBoxes()
        {
            _isMedicalRepatriation = !string.IsNullOrWhiteSpace(MedPortRepatriation);
            _isPiCase = !string.IsNullOrWhiteSpace(ReferenceNumber);
            _isWithDisabilityClaim = MedicalClaimMade.HasValue;

            this.RaisePropertyChanged(() => this.IsMedicalRepatriation);
            this.RaisePropertyChanged(() => this.IsPiCase);
            this.RaisePropertyChanged(() => this.IsWithDisabilityClaim);
        }

        /// <summary>
        /// Stores the flag, notifies, then copies it onto CrewPersonalDetail.CrwMedHistory. The
        /// plain IsForceMedical setter only stores and notifies, so this is the path that reaches
        /// the entity.
        /// </summary>
        public void SetIsForcedMedical(bool isForcedMedical)
        {
            _isForceMedical = isForcedMedical;
            this.RaisePropertyChanged(() => this.IsForceMedical);
            ChangeCrewMedHistoryFlag();
        }

        /// <summary>
        /// Ensures the nested personal-detail object exists so ChangeCrewMedHistoryFlag has
        /// somewhere to write. It assigns Entity directly, so neither the dirty state nor
        /// notification is affected.
        /// </summary>
        private void InitialiseCrewPersonalDetails()
        {
            if (Entity != null && Entity.CrewPersonalDetail == null)
            {
                Entity.CrewPersonalDetail = new CrewMedicalHistoryMainTypes.CrewPersonalDetail();
            }
        }
        /// <summary>
        /// Registers one validator per property. The mandatory rules return null when valid, while
        /// the conditional rules return string.Empty and only report an error while their case flag
        /// is set.
        /// </summary>
        private void AddValidations()
        {
            // Mandatory
            AddPropertyValidation(() => this.MedicalHistoryEventTypeId, () =>
            {
                if (string.IsNullOrWhiteSpace(MedicalHistoryEventTypeId))
                {
                    return "Event cannot be blank.";
                }

                return null;
            });

            AddPropertyValidation(() => this.MedicalHistoryDate, () =>
            {
                if (!MedicalHistoryDate.HasValue)
                {
                    return "Date of occurence cannot be blank.";
                }

                return null;
            });

            AddPropertyValidation(() => this.MedicalHistoryPlace, () =>
            {
                if (string.IsNullOrWhiteSpace(MedicalHistoryPlace))
                {
                    return "Place of occurence cannot be blank.";
                }

                return null;
            });

            // Checks the selected lookup item rather than the MedWorkStatus number, so a record
            // with a stored status but no selection still fails this rule.
            AddPropertyValidation(() => this.SelectedWorkStatus, () =>
            {
                if (SelectedWorkStatus == null)
                {
                    return "Work Status cannot be blank.";
                }

                return null;
            });

            AddPropertyValidation(() => this.MedDiagnosis, () =>
            {
                if (string.IsNullOrWhiteSpace(MedDiagnosis))
                {
                    return "Diagnosis cannot be blank.";
                }

                return null;
            });

            // Expiry date has two rules, blank and earlier than the occurrence date, so it is
            // delegated to ValidateExpiryDate.
            AddPropertyValidation(() => this.ExpiryDate, ValidateExpiryDate);

            // These rules read the backing flag fields, so a flag changed by SetCheckBoxes is
            // already in effect for validation.
            AddPropertyValidation(() => this.MedPortRepatriation, () => _isMedicalRepatriation && string.IsNullOrWhiteSpace(MedPortRepatriation) ? "Port of Repatriation cannot be blank." : string.Empty);

            AddPropertyValidation(() => this.MedRepatriationDate, () => _isMedicalRepatriation && !MedRepatriationDate.HasValue ? "Date of Repatriation cannot be blank." : string.Empty);

            AddPropertyValidation(() => this.ReferenceNumber, () => _isPiCase && string.IsNullOrWhiteSpace(ReferenceNumber) ? "P & I Case No. cannot be blank." : string.Empty);

            AddPropertyValidation(() => this.MedRefStatus, () => _isPiCase && string.IsNullOrWhiteSpace(MedRefStatus) ? "P & I Status cannot be blank." : string.Empty);

            // The disability-claim rules use message constants from Messages instead of inline
            // text.
            AddPropertyValidation(() => this.SelectedMedicalClaimMade, () => _isWithDisabilityClaim && SelectedMedicalClaimMade == null ? Messages.MedicalClaimBlankMessage : string.Empty);

            AddPropertyValidation(() => this.SelectedMedicalClaimStatus, () => _isWithDisabilityClaim && SelectedMedicalClaimStatus == null ? Messages.MedicalClaimStatusBlankMessage : string.Empty);

            AddPropertyValidation(() => this.MedicalAssessment, () => _isWithDisabilityClaim && string.IsNullOrWhiteSpace(MedicalAssessment) ? Messages.CDPAssessmentBlankMessage : string.Empty);
        }

        /// <summary>
        /// Returns the first failing rule only: blank comes before ordering.
        /// </summary>
        private string ValidateExpiryDate()
        {
            if (!ExpiryDate.HasValue)
            {
                return "Est fitness date cannot be blank.";
            }
            else if (ExpiryDate.HasValue && MedicalHistoryDate.HasValue && ExpiryDate.Value.Date < MedicalHistoryDate.Value.Date)
            {
                return "Est fitness date cannot be less than date of occurrence.";
            }

            return string.Empty;
        }

        /// <summary>
        /// Does nothing until both Entity and its CrewPersonalDetail exist;
        /// InitialiseCrewPersonalDetails provides the latter.
        /// </summary>
        private void ChangeCrewMedHistoryFlag()
        {
            if (Entity != null && Entity.CrewPersonalDetail != null)
            {
                Entity.CrewPersonalDetail.CrwMedHistory = IsForceMedical;
            }
        }

        /// <summary>
        /// Marks dirty whether the flag was turned on or off. On turning off, it clears the
        /// repatriation fields through their setters, so the entity changes are dirty-marked and
        /// notified. Clearing MedRepatriationDate calls OnMedRepatriationDateChanged, which then
        /// finds no date and leaves DaysToSignOff for the next line to reset.
        /// </summary>
        private void OnIsMedicalRepatriationChanged()
        {
            AddIsDirty();
            if (!_isMedicalRepatriation)
            {
                MedPortRepatriation = default;
                MedRepatriationDate = default;
                DaysToSignOff = default;
            }
        }

        private void OnIsPiCaseChanged()
        {
            AddIsDirty();
            if (!_isPiCase)
            {
                ReferenceNumber = default;
                MedRefStatus = default;
            }
        }

        /// <summary>
        /// On turning the claim off, it resets the two selected lookup items, which live only on
        /// the view model, and MedicalAssessment, which is written to Entity.
        /// </summary>
        private void OnIsWithDisabilityClaimChanged()
        {
            AddIsDirty();
            if (!_isWithDisabilityClaim)
            {
                SelectedMedicalClaimMade = default;
                SelectedMedicalClaimStatus = default;
                MedicalAssessment = default;
            }
        }

        /// <summary>
        /// Missing amounts count as zero, and refund = total expenses − deductible − paid by club.
        /// For example, 1000, 200 and 300 give 500, while 100, 200 and nothing give −100, since no
        /// lower bound is applied.
        /// </summary>
        private void CalculateRefund()
        {
            decimal totalExpenses = MedTotalExpenses.HasValue ? MedTotalExpenses.Value : Convert.ToDecimal(0),
            deductible = MedicalDeductible.HasValue ? MedicalDeductible.Value : Convert.ToDecimal(0),
            paidByClub = MedicalPaidByClub.HasValue ? MedicalPaidByClub.Value : Convert.ToDecimal(0);

            MedRefund = totalExpenses - deductible - paidByClub;
        }
        /// <summary>
        /// Awaits the crewing data service save with the caller's token. A null result, or one
        /// whose OperationSuccess is false, is returned as null, so callers see every unsuccessful
        /// save the same way; exceptions from the call propagate.
        /// </summary>
        protected override async Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<CrewMedicalHistoryMain>> ExecuteSave(CrewMedicalHistoryMain entity, CancellationToken token)
        {
            var result = await VMService.DataService.CrewingDataserviceAPI.SaveCrewMedicalHistoryDetail(entity, token);
            return (result != null && result.OperationSuccess) ? result : null;
        }
        /// <summary>
        /// Hooks invoked by the MedicalDeductible, MedicalPaidByClub and MedTotalExpenses setters
        /// after a real change. As private void partial methods they may have no body, in which
        /// case those calls do nothing.
        /// </summary>
        partial void OnMedicalDeductibleChanged();
        partial void OnMedicalPaidByClubChanged();
        partial void OnMedTotalExpensesChanged();

        /// <summary>
        /// Setting this only stores and notifies; SetIsForcedMedical is the path that also copies
        /// the value onto the personal-detail record.
        /// </summary>
        public bool IsForceMedical
        {
            get { return _isForceMedical; }
            set
            {
                _isForceMedical = value;
                RaisePropertyChanged(() => IsForceMedical);
            }
        }

        /// <summary>
        /// The setter stores and notifies without marking dirty or clearing the repatriation
        /// fields; that work lives in OnIsMedicalRepatriationChanged.
        /// </summary>
        public bool IsMedicalRepatriation
        {
            get { return _isMedicalRepatriation; }
            set
            {
                _isMedicalRepatriation = value;
                RaisePropertyChanged(() => IsMedicalRepatriation);
            }
        }

        /// <summary>
        /// Like IsMedicalRepatriation, the setter only stores and notifies; clearing and dirty
        /// marking are in OnIsPiCaseChanged.
        /// </summary>
        public bool IsPiCase
        {
            get { return _isPiCase; }
            set
            {
                _isPiCase = value;
                RaisePropertyChanged(() => IsPiCase);
            }
        }

        /// <summary>
        /// Only stores and notifies; OnIsWithDisabilityClaimChanged holds the clearing and dirty
        /// marking for the claim fields.
        /// </summary>
        public bool IsWithDisabilityClaim
        {
            get { return _isWithDisabilityClaim; }
            set
            {
                _isWithDisabilityClaim = value;
                RaisePropertyChanged(() => IsWithDisabilityClaim);
            }
        }

        /// <summary>
        /// Notifies on every set, even with the same item, which lets the claim validator re-run.
        /// </summary>
        public TableAttribute SelectedMedicalClaimMade
        {
            get { return _selectedMedicalClaimMade; }
            set
            {
                _selectedMedicalClaimMade = value;
                RaisePropertyChanged(() => SelectedMedicalClaimMade);
            }
        }

        public TableAttribute SelectedMedicalClaimStatus
        {
            get { return _selectedMedicalClaimStatus; }
            set
            {
                _selectedMedicalClaimStatus = value;
                RaisePropertyChanged(() => SelectedMedicalClaimStatus);
            }
        }

        /// <summary>
        /// This selection, not MedWorkStatus, is what the mandatory work-status rule checks.
        /// </summary>
        public TableAttribute SelectedWorkStatus
        {
            get { return _selectedWorkStatus; }
            set
            {
                _selectedWorkStatus = value;
                RaisePropertyChanged(() => SelectedWorkStatus);
            }
        }

        /// <summary>
        /// Set by the two date-change handlers and reset to null when repatriation is switched off;
        /// the setter notifies but does not touch Entity or the dirty state.
        /// </summary>
        public Nullable<int> DaysToSignOff
        {
            get { return _daysToSignOff; }
            set
            {
                _daysToSignOff = value;
                RaisePropertyChanged(() => DaysToSignOff);
            }
        }
    }
}
