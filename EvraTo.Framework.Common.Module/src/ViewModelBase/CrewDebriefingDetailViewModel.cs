/*
 * Exposes a crew debriefing record to bindable UI as a view model, with each property reading from
 * and writing through to the CrewDebriefingDetail entity held by BaseEntityWrapper. Setters mark
 * the wrapper dirty only when the stored value actually changes, but they raise a change
 * notification on every assignment while an entity is present. Two properties run hooks first:
 * StatusId reports the incoming value and the committed value to an optional callback, and CrcDate
 * normalises its value before comparing. Validation rules tie the contacted date to the status,
 * and Cleanup releases the selected contact item and the callback before the base cleanup runs.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase {
    public partial class CrewDebriefingDetailViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.Crew.CrewDebriefingDetail> {
        /// <summary>
        /// Optional status listener. It is called with the proposed value and false before a
        /// StatusId assignment, and with the stored value and true after an assignment that changed
        /// it. Cleanup clears it.
        /// </summary>
        private System.Action<System.Nullable<int>, bool> _onPropertiesChanged;
        /// <summary>
        /// Backing field for the contact picker selection. It lives only on the view model and is
        /// never copied into ContactedById.
        /// </summary>
        private EvraTo.Framework.Common.ViewModel.BaseScrollItem<EvraTo.DataServices.Shared.Contracts.Common.UserSearchResponse> _selectedContactedBy;
        /// <summary>
        /// Pattern shared by the plain properties: with no entity the getter yields null and the
        /// setter does nothing, not even notify. Otherwise an equal value leaves the dirty state
        /// alone but still raises PropertyChanged, so assigning the same value refreshes bindings
        /// without marking the record edited.
        /// </summary>
        public string CdbId { get { return base.Entity != null ? base.Entity.CdbId : null; } set { if (base.Entity != null) { if (!object.Equals(base.Entity.CdbId, value)) { base.Entity.CdbId = value; base.AddConditionalIsDirty(); } RaisePropertyChanged(() => CdbId); } } }
        public string CrewId { get { return base.Entity != null ? base.Entity.CrewId : null; } set { if (base.Entity != null) { if (!object.Equals(base.Entity.CrewId, value)) { base.Entity.CrewId = value; base.AddConditionalIsDirty(); } RaisePropertyChanged(() => CrewId); } } }
        public string SetId { get { return base.Entity != null ? base.Entity.SetId : null; } set { if (base.Entity != null) { if (!object.Equals(base.Entity.SetId, value)) { base.Entity.SetId = value; base.AddConditionalIsDirty(); } RaisePropertyChanged(() => SetId); } } }
        public string CrcId { get { return base.Entity != null ? base.Entity.CrcId : null; } set { if (base.Entity != null) { if (!object.Equals(base.Entity.CrcId, value)) { base.Entity.CrcId = value; base.AddConditionalIsDirty(); } RaisePropertyChanged(() => CrcId); } } }
        public string UserId { get { return base.Entity != null ? base.Entity.UserId : null; } set { if (base.Entity != null) { if (!object.Equals(base.Entity.UserId, value)) { base.Entity.UserId = value; base.AddConditionalIsDirty(); } RaisePropertyChanged(() => UserId); } } }
        public string TaskId { get { return base.Entity != null ? base.Entity.TaskId : null; } set { if (base.Entity != null) { if (!object.Equals(base.Entity.TaskId, value)) { base.Entity.TaskId = value; base.AddConditionalIsDirty(); } RaisePropertyChanged(() => TaskId); } } }
        public string CanId { get { return base.Entity != null ? base.Entity.CanId : null; } set { if (base.Entity != null) { if (!object.Equals(base.Entity.CanId, value)) { base.Entity.CanId = value; base.AddConditionalIsDirty(); } RaisePropertyChanged(() => CanId); } } }
        /// <summary>
        /// The changing hook runs before the equality test, so the callback sees (value, false)
        /// even for a no-op assignment. The (StatusId, true) call and the dirty mark happen only
        /// when the value differs.
        /// </summary>
        public System.Nullable<int> StatusId { get { return base.Entity != null ? base.Entity.StatusId : default(System.Nullable<int>); } set { if (base.Entity != null) { OnStatusIdChanging(ref value); if (!object.Equals(base.Entity.StatusId, value)) { base.Entity.StatusId = value; base.AddConditionalIsDirty(); OnStatusIdChanged(); } RaisePropertyChanged(() => StatusId); } } }
        public string Comments { get { return base.Entity != null ? base.Entity.Comments : null; } set { if (base.Entity != null) { if (!object.Equals(base.Entity.Comments, value)) { base.Entity.Comments = value; base.AddConditionalIsDirty(); } RaisePropertyChanged(() => Comments); } } }
        public string UserDisplayName { get { return base.Entity != null ? base.Entity.UserDisplayName : null; } set { if (base.Entity != null) { if (!object.Equals(base.Entity.UserDisplayName, value)) { base.Entity.UserDisplayName = value; base.AddConditionalIsDirty(); } RaisePropertyChanged(() => UserDisplayName); } } }
        /// <summary>
        /// The value is normalised before the comparison. DateTime equality ignores Kind, so a
        /// Local value later on the same stored day compares equal to the stored midnight and does
        /// not mark the record dirty.
        /// </summary>
        public System.Nullable<System.DateTime> CrcDate { get { return base.Entity != null ? base.Entity.CrcDate : default(System.Nullable<System.DateTime>); } set { if (base.Entity != null) { OnCrcDateChanging(ref value); if (!object.Equals(base.Entity.CrcDate, value)) { base.Entity.CrcDate = value; base.AddConditionalIsDirty(); } RaisePropertyChanged(() => CrcDate); } } }
        public System.Nullable<System.DateTime> AvailableFrom { get { return base.Entity != null ? base.Entity.AvailableFrom : default(System.Nullable<System.DateTime>); } set { if (base.Entity != null) { if (!object.Equals(base.Entity.AvailableFrom, value)) { base.Entity.AvailableFrom = value; base.AddConditionalIsDirty(); } RaisePropertyChanged(() => AvailableFrom); } } }
        public System.Nullable<System.DateTime> PreferredOnBoardDate { get { return base.Entity != null ? base.Entity.PreferredOnBoardDate : default(System.Nullable<System.DateTime>); } set { if (base.Entity != null) { if (!object.Equals(base.Entity.PreferredOnBoardDate, value)) { base.Entity.PreferredOnBoardDate = value; base.AddConditionalIsDirty(); } RaisePropertyChanged(() => PreferredOnBoardDate); } } }
        public System.Nullable<int> ContractLength { get { return base.Entity != null ? base.Entity.ContractLength : default(System.Nullable<int>); } set { if (base.Entity != null) { if (!object.Equals(base.Entity.ContractLength, value)) { base.Entity.ContractLength = value; base.AddConditionalIsDirty(); } RaisePropertyChanged(() => ContractLength); } } }
        public string ContractLengthUnit { get { return base.Entity != null ? base.Entity.ContractLengthUnit : null; } set { if (base.Entity != null) { if (!object.Equals(base.Entity.ContractLengthUnit, value)) { base.Entity.ContractLengthUnit = value; base.AddConditionalIsDirty(); } RaisePropertyChanged(() => ContractLengthUnit); } } }
        public EvraTo.Contracts.DtoClasses.CrewAvailabilityNotificationMain CrewAvailability { get { return base.Entity != null ? base.Entity.CrewAvailability : null; } set { if (base.Entity != null) { if (!object.Equals(base.Entity.CrewAvailability, value)) { base.Entity.CrewAvailability = value; base.AddConditionalIsDirty(); } RaisePropertyChanged(() => CrewAvailability); } } }
        public string ContactedById { get { return base.Entity != null ? base.Entity.ContactedById : null; } set { if (base.Entity != null) { if (!object.Equals(base.Entity.ContactedById, value)) { base.Entity.ContactedById = value; base.AddConditionalIsDirty(); } RaisePropertyChanged(() => ContactedById); } } }
        public System.Nullable<System.DateTime> ContactedOn { get { return base.Entity != null ? base.Entity.ContactedOn : default(System.Nullable<System.DateTime>); } set { if (base.Entity != null) { if (!object.Equals(base.Entity.ContactedOn, value)) { base.Entity.ContactedOn = value; base.AddConditionalIsDirty(); } RaisePropertyChanged(() => ContactedOn); } } }
        /// <summary>
        /// Wraps a newly created CrewDebriefingDetail and passes isStartMarkingDirty straight to
        /// the base. OnInitialised runs after the base constructor.
        /// </summary>
        public CrewDebriefingDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty) : base(new EvraTo.Contracts.Custom.Crew.CrewDebriefingDetail(), context, true, isStartMarkingDirty, true) { OnInitialised(); }
        private void OnStatusIdChanging(ref System.Nullable<int> value) { if (_onPropertiesChanged != null) { _onPropertiesChanged(value, false); } }
        private void OnStatusIdChanged() { if (_onPropertiesChanged != null) { _onPropertiesChanged(StatusId, true); } }
        /// <summary>
        /// Drops the time and sets Kind to Unspecified only when Kind is Local or Utc. A Local
        /// 14:30 value becomes midnight of that day, while an Unspecified value keeps its time of
        /// day. Null passes through unchanged.
        /// </summary>
        private void OnCrcDateChanging(ref System.Nullable<System.DateTime> value) { if (value.HasValue && value.Value.Kind != System.DateTimeKind.Unspecified) { value = System.DateTime.SpecifyKind(value.Value.Date, System.DateTimeKind.Unspecified); } }
        private void CreateValidations() {
            base.AddPropertyValidation(() => CrcDate, () => {
                // The date is not checked while the status is absent or equals 1, and any other
                // status requires a date.
                if (!StatusId.HasValue || StatusId.Value == 1) return string.Empty;
                if (!CrcDate.HasValue) return "Contacted date cannot be blank";
                // Compares calendar dates only, so any time today passes and tomorrow fails.
                return CrcDate.Value.Date > System.DateTime.Today ? "Contacted date cannot be greater than today's date" : string.Empty;
            });
            base.AddPropertyValidation(() => Comments, () => {
                if (string.IsNullOrWhiteSpace(Comments)) return "Remarks cannot be blank";
                // Both limits apply to the trimmed text: "  ab  " has length 2 and fails the
                // minimum. Whitespace-only input was already rejected above as blank.
                int length = Comments.Trim().Length;
                if (length < 3) return "Remarks should contain at least 3 characters";
                return length > 5000 ? "Remarks should not contain more than 5000 characters" : string.Empty;
            });
            base.AddPropertyValidation(() => SelectedContactedBy, () => {
                // A null selection fails, a selection whose Entity is null passes, and one whose
                // Entity has a blank UserId fails.
                bool isValid = SelectedContactedBy != null && (SelectedContactedBy.Entity == null || !string.IsNullOrWhiteSpace(SelectedContactedBy.Entity.UserId));
                return isValid ? string.Empty : "Contacted by cannot be blank";
            });
            base.AddPropertyValidation(() => StatusId, () => !StatusId.HasValue ? "status is missing." : string.Empty);
        }
        /// <summary>
        /// The selected item is cleaned up here as owned state, so it must not be shared with
        /// another holder that keeps using it.
        /// </summary>
        public override void Cleanup() {
            if (_selectedContactedBy != null) {
                _selectedContactedBy.Cleanup();
                _selectedContactedBy = null;
            }
            if (_onPropertiesChanged != null) {
                _onPropertiesChanged = null;
            }
            base.Cleanup();
        }

        public EvraTo.Framework.Common.ViewModel.BaseScrollItem<EvraTo.DataServices.Shared.Contracts.Common.UserSearchResponse> SelectedContactedBy
        {
            get { return _selectedContactedBy; }
            // Stores and notifies on every set, with no equality check and no dirty mark, and
            // never writes to Entity.
            set
            {
                _selectedContactedBy = value;
                RaisePropertyChanged(() => SelectedContactedBy);
            }
        }
    }
}
