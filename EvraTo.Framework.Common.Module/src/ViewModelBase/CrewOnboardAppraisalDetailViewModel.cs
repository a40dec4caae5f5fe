/*
 * Exposes a crew onboard appraisal record to the UI as bindable properties, each forwarding to the
 * wrapped CrewOnboardAppraisalDetail held in Entity by the base wrapper. Each setter writes to the
 * entity only when the value differs, calls AddConditionalIsDirty, and then raises a change
 * notification. With no entity, getters return null or zero and setters do nothing. The
 * constructor wraps a newly created entity and then derives two display values, AppraiserFullName
 * and IsInDraftMode, from the entity's state at that moment. Selection is tracked through a
 * private flag and an IsSelectedChanged event, and Cleanup detaches every handler of that event
 * before the base cleanup runs.
 */
using System;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase {
  public partial class CrewOnboardAppraisalDetailViewModel : BaseEntityWrapper<CrewOnboardAppraisalDetail> {

    #region Properties
    /// <summary>
    /// The properties below share one pattern: the getter reads through Entity with null
    /// propagation, and when Entity is null the setter is skipped entirely, including the change
    /// notification. The values are stored in the entity rather than in fields, so the entity is
    /// the single place they are read back from.
    /// </summary>
    public string CrewOnboradAppraisalId {
      get { return Entity?.CrewOnboradAppraisalId; }
      set {
        if (Entity != null) {
          // This is object.Equals, so two nulls count as equal and two different string instances
          // with the same text also count as equal; assigning "A" when the entity already holds
          // "A" skips both the write and the dirty call.
          if (!Equals(Entity.CrewOnboradAppraisalId, value)) {
            Entity.CrewOnboradAppraisalId = value;
            // Reached only on an actual change, so assigning the same value again never reaches
            // the dirty tracking.
            AddConditionalIsDirty();
          }
          // Raised whenever an entity exists, even if the value was unchanged, so bindings refresh
          // on every assignment.
          RaisePropertyChanged(() => CrewOnboradAppraisalId);
        }
      }
    }
    public string VesselId {
      get { return Entity?.VesselId; }
      set {
        if (Entity != null) {
          if (!Equals(Entity.VesselId, value)) {
            Entity.VesselId = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => VesselId);
        }
      }
    }
    public string VesselName {
      get { return Entity?.VesselName; }
      set {
        if (Entity != null) {
          if (!Equals(Entity.VesselName, value)) {
            Entity.VesselName = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => VesselName);
        }
      }
    }
    public string AppraiserId {
      get { return Entity?.AppraiserId; }
      set {
        if (Entity != null) {
          if (!Equals(Entity.AppraiserId, value)) {
            Entity.AppraiserId = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => AppraiserId);
        }
      }
    }
    /// <summary>
    /// AppraiserFirstName, AppraiserMiddelName and AppraiserLastName feed AppraiserFullName only
    /// through SetAppraiserFullName, which runs once at construction; setting any of them
    /// afterwards does not update AppraiserFullName.
    /// </summary>
    public string AppraiserFirstName {
      get { return Entity?.AppraiserFirstName; }
      set {
        if (Entity != null) {
          if (!Equals(Entity.AppraiserFirstName, value)) {
            Entity.AppraiserFirstName = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => AppraiserFirstName);
        }
      }
    }
    public string AppraiserMiddelName {
      get { return Entity?.AppraiserMiddelName; }
      set {
        if (Entity != null) {
          if (!Equals(Entity.AppraiserMiddelName, value)) {
            Entity.AppraiserMiddelName = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => AppraiserMiddelName);
        }
      }
    }
    public string AppraiserLastName {
      get { return Entity?.AppraiserLastName; }
      set {
        if (Entity != null) {
          if (!Equals(Entity.AppraiserLastName, value)) {
            Entity.AppraiserLastName = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => AppraiserLastName);
        }
      }
    }
    public string AppraiserRankId {
      get { return Entity?.AppraiserRankId; }
      set {
        if (Entity != null) {
          if (!Equals(Entity.AppraiserRankId, value)) {
            Entity.AppraiserRankId = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => AppraiserRankId);
        }
      }
    }
    public string AppraiserRankDescription {
      get { return Entity?.AppraiserRankDescription; }
      set {
        if (Entity != null) {
          if (!Equals(Entity.AppraiserRankDescription, value)) {
            Entity.AppraiserRankDescription = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => AppraiserRankDescription);
        }
      }
    }
    public string AppraiserRankShortCode {
      get { return Entity?.AppraiserRankShortCode; }
      set {
        if (Entity != null) {
          if (!Equals(Entity.AppraiserRankShortCode, value)) {
            Entity.AppraiserRankShortCode = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => AppraiserRankShortCode);
        }
      }
    }
    public string AppraiseeRankId {
      get { return Entity?.AppraiseeRankId; }
      set {
        if (Entity != null) {
          if (!Equals(Entity.AppraiseeRankId, value)) {
            Entity.AppraiseeRankId = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => AppraiseeRankId);
        }
      }
    }
    public string AppraiseeRankDescription {
      get { return Entity?.AppraiseeRankDescription; }
      set {
        if (Entity != null) {
          if (!Equals(Entity.AppraiseeRankDescription, value)) {
            Entity.AppraiseeRankDescription = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => AppraiseeRankDescription);
        }
      }
    }
    public string AppraiseeRankShortCode {
      get { return Entity?.AppraiseeRankShortCode; }
      set {
        if (Entity != null) {
          if (!Equals(Entity.AppraiseeRankShortCode, value)) {
            Entity.AppraiseeRankShortCode = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => AppraiseeRankShortCode);
        }
      }
    }
    /// <summary>
    /// OnInitialised compares AppraisalStatusId against the Draft key to set IsInDraftMode;
    /// changing this property later leaves IsInDraftMode unchanged.
    /// </summary>
    public string AppraisalStatusId {
      get { return Entity?.AppraisalStatusId; }
      set {
        if (Entity != null) {
          if (!Equals(Entity.AppraisalStatusId, value)) {
            Entity.AppraisalStatusId = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => AppraisalStatusId);
        }
      }
    }
    public string AppraisalStatus {
      get { return Entity?.AppraisalStatus; }
      set {
        if (Entity != null) {
          if (!Equals(Entity.AppraisalStatus, value)) {
            Entity.AppraisalStatus = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => AppraisalStatus);
        }
      }
    }
    public string AppraisalStatusShortCode {
      get { return Entity?.AppraisalStatusShortCode; }
      set {
        if (Entity != null) {
          if (!Equals(Entity.AppraisalStatusShortCode, value)) {
            Entity.AppraisalStatusShortCode = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => AppraisalStatusShortCode);
        }
      }
    }
    public string AppraisalReasonDescription {
      get { return Entity?.AppraisalReasonDescription; }
      set {
        if (Entity != null) {
          if (!Equals(Entity.AppraisalReasonDescription, value)) {
            Entity.AppraisalReasonDescription = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => AppraisalReasonDescription);
        }
      }
    }
    public string AppraisalType {
      get { return Entity?.AppraisalType; }
      set {
        if (Entity != null) {
          if (!Equals(Entity.AppraisalType, value)) {
            Entity.AppraisalType = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => AppraisalType);
        }
      }
    }
    /// <summary>
    /// For DateTime? values, object.Equals treats two nulls as equal and compares two set dates by
    /// ticks only, ignoring Kind. Only a change of instant marks the wrapper dirty, and the stored
    /// Kind is then not replaced.
    /// </summary>
    public DateTime? StartDate {
      get { return Entity?.StartDate; }
      set {
        if (Entity != null) {
          if (!Equals(Entity.StartDate, value)) {
            Entity.StartDate = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => StartDate);
        }
      }
    }
    public DateTime? EndDate {
      get { return Entity?.EndDate; }
      set {
        if (Entity != null) {
          if (!Equals(Entity.EndDate, value)) {
            Entity.EndDate = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => EndDate);
        }
      }
    }
    public DateTime? ReportDate {
      get { return Entity?.ReportDate; }
      set {
        if (Entity != null) {
          if (!Equals(Entity.ReportDate, value)) {
            Entity.ReportDate = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => ReportDate);
        }
      }
    }
    public DateTime? ReviewedOnDate {
      get { return Entity?.ReviewedOnDate; }
      set {
        if (Entity != null) {
          if (!Equals(Entity.ReviewedOnDate, value)) {
            Entity.ReviewedOnDate = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => ReviewedOnDate);
        }
      }
    }
    public string ReviewedBy {
      get { return Entity?.ReviewedBy; }
      set {
        if (Entity != null) {
          if (!Equals(Entity.ReviewedBy, value)) {
            Entity.ReviewedBy = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => ReviewedBy);
        }
      }
    }
    public string ReviewerComments {
      get { return Entity?.ReviewerComments; }
      set {
        if (Entity != null) {
          if (!Equals(Entity.ReviewerComments, value)) {
            Entity.ReviewerComments = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => ReviewerComments);
        }
      }
    }
    public DateTime? SignOnDate {
      get { return Entity?.SignOnDate; }
      set {
        if (Entity != null) {
          if (!Equals(Entity.SignOnDate, value)) {
            Entity.SignOnDate = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => SignOnDate);
        }
      }
    }
    public DateTime? SignOffDate {
      get { return Entity?.SignOffDate; }
      set {
        if (Entity != null) {
          if (!Equals(Entity.SignOffDate, value)) {
            Entity.SignOffDate = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => SignOffDate);
        }
      }
    }
    public string SetId {
      get { return Entity?.SetId; }
      set {
        if (Entity != null) {
          if (!Equals(Entity.SetId, value)) {
            Entity.SetId = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => SetId);
        }
      }
    }
    /// <summary>
    /// Int properties like this one fall back to 0 with ?? 0 when there is no entity, so through
    /// this property a missing entity cannot be told apart from a stored 0.
    /// </summary>
    public int ServiceActiveStatusId {
      get { return Entity?.ServiceActiveStatusId ?? 0; }
      set {
        if (Entity != null) {
          if (!Equals(Entity.ServiceActiveStatusId, value)) {
            Entity.ServiceActiveStatusId = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => ServiceActiveStatusId);
        }
      }
    }
    /// <summary>
    /// Nullable enum; null passes through unchanged in both directions and counts as equal to a
    /// stored null.
    /// </summary>
    public ApparisalSourceType? ApparisalSourceType {
      get { return Entity?.ApparisalSourceType; }
      set {
        if (Entity != null) {
          if (!Equals(Entity.ApparisalSourceType, value)) {
            Entity.ApparisalSourceType = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => ApparisalSourceType);
        }
      }
    }
    /// <summary>
    /// bool? keeps three states, so in the setter's comparison null is distinct from false.
    /// </summary>
    public bool? IsPreferredForPromotion {
      get { return Entity?.IsPreferredForPromotion; }
      set {
        if (Entity != null) {
          if (!Equals(Entity.IsPreferredForPromotion, value)) {
            Entity.IsPreferredForPromotion = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => IsPreferredForPromotion);
        }
      }
    }
    public string CreatedBy {
      get { return Entity?.CreatedBy; }
      set {
        if (Entity != null) {
          if (!Equals(Entity.CreatedBy, value)) {
            Entity.CreatedBy = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => CreatedBy);
        }
      }
    }
    public string AppraisalTypeId {
      get { return Entity?.AppraisalTypeId; }
      set {
        if (Entity != null) {
          if (!Equals(Entity.AppraisalTypeId, value)) {
            Entity.AppraisalTypeId = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => AppraisalTypeId);
        }
      }
    }
    public string AppraisalTypeDesc {
      get { return Entity?.AppraisalTypeDesc; }
      set {
        if (Entity != null) {
          if (!Equals(Entity.AppraisalTypeDesc, value)) {
            Entity.AppraisalTypeDesc = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => AppraisalTypeDesc);
        }
      }
    }
    /// <summary>
    /// The rating counts from UnacceptableCount to OutstandingCount are independent integers here;
    /// nothing in this class sums or checks them, so negative or inconsistent values are kept as
    /// given.
    /// </summary>
    public int UnacceptableCount {
      get { return Entity?.UnacceptableCount ?? 0; }
      set {
        if (Entity != null) {
          if (!Equals(Entity.UnacceptableCount, value)) {
            Entity.UnacceptableCount = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => UnacceptableCount);
        }
      }
    }
    public int UnsatisfactoryCount {
      get { return Entity?.UnsatisfactoryCount ?? 0; }
      set {
        if (Entity != null) {
          if (!Equals(Entity.UnsatisfactoryCount, value)) {
            Entity.UnsatisfactoryCount = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => UnsatisfactoryCount);
        }
      }
    }
    public int CapableCount {
      get { return Entity?.CapableCount ?? 0; }
      set {
        if (Entity != null) {
          if (!Equals(Entity.CapableCount, value)) {
            Entity.CapableCount = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => CapableCount);
        }
      }
    }
    public int ProficientCount {
      get { return Entity?.ProficientCount ?? 0; }
      set {
        if (Entity != null) {
          if (!Equals(Entity.ProficientCount, value)) {
            Entity.ProficientCount = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => ProficientCount);
        }
      }
    }
    public int ExcellentCount {
      get { return Entity?.ExcellentCount ?? 0; }
      set {
        if (Entity != null) {
          if (!Equals(Entity.ExcellentCount, value)) {
            Entity.ExcellentCount = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => ExcellentCount);
        }
      }
    }
    public int OutstandingCount {
      get { return Entity?.OutstandingCount ?? 0; }
      set {
        if (Entity != null) {
          if (!Equals(Entity.OutstandingCount, value)) {
            Entity.OutstandingCount = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => OutstandingCount);
        }
      }
    }
    public string CommentsToAssessment {
      get { return Entity?.CommentsToAssessment; }
      set {
        if (Entity != null) {
          if (!Equals(Entity.CommentsToAssessment, value)) {
            Entity.CommentsToAssessment = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => CommentsToAssessment);
        }
      }
    }
    public string SuperintendentName {
      get { return Entity?.SuperintendentName; }
      set {
        if (Entity != null) {
          if (!Equals(Entity.SuperintendentName, value)) {
            Entity.SuperintendentName = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => SuperintendentName);
        }
      }
    }

    /// <summary>
    /// Backing field for AppraiserFullName; it lives on the wrapper, not in the entity, so none of
    /// the entity setters touch it.
    /// </summary>
    private string _appraiserFullName;

    /// <summary>
    /// Backing field for IsInDraftMode, also held only on the wrapper.
    /// </summary>
    private bool _isInDraftMode;

    #endregion


    #region Constructors
    /// <summary>
    /// Wraps a freshly constructed CrewOnboardAppraisalDetail. The third base argument is true, as
    /// in the new-entity constructors of CrewOptimiserRequestLogViewModel, and isStartMarkingDirty
    /// is passed straight through.
    /// </summary>
    public CrewOnboardAppraisalDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
      : base(new CrewOnboardAppraisalDetail(), context, true, isStartMarkingDirty, true) {
      // Runs after the base constructor, so Entity is already set when the derived values are
      // read.
      OnInitialised();
    }
    #endregion


    #region Methods
    /// <summary>
    /// Computes the two derived values once; they are not recomputed when the underlying properties
    /// change later.
    /// </summary>
    private void OnInitialised() {
      SetAppraiserFullName();

      // True only when AppraisalStatusId equals, by object.Equals, the key value EnumsHelper
      // returns for CrewAppraisalFormStatus.Draft; a null status id gives false unless that key is
      // null too.
      IsInDraftMode = Equals(AppraisalStatusId, EnumsHelper.GetKeyValue(CrewAppraisalFormStatus.Draft));
    }
    /// <summary>
    /// Builds "Last, First Middle" when a last name is present, otherwise "First Middle"; a blank
    /// first name leaves only the middle name. Example: last "X", first "Y", middle "Z" gives "X, Y
    /// Z"; with no last name the same values give "Y Z".
    /// </summary>
    private void SetAppraiserFullName() {
      if (string.IsNullOrWhiteSpace(AppraiserLastName)) {
        // A whitespace-only last name also takes this branch. Concatenation turns a null middle
        // name into nothing, so first "Y" with no middle name gives "Y " with a trailing space; if
        // first and last are both blank, the result is the middle name itself, which may be null.
        AppraiserFullName = !string.IsNullOrWhiteSpace(AppraiserFirstName) ? AppraiserFirstName + " " + AppraiserMiddelName : AppraiserMiddelName;
      } else {
        // With last "X", a blank first name and a null middle name, the parenthesised part is null
        // and the result is "X, ".
        AppraiserFullName = AppraiserLastName + ", " + (!string.IsNullOrWhiteSpace(AppraiserFirstName) ? AppraiserFirstName + " " + AppraiserMiddelName : AppraiserMiddelName);
      }
    }
    #endregion


    #region IsSelected

    /// <summary>
    /// Backing flag for IsSelected; UpdateIsSelectedInternally writes it directly.
    /// </summary>
    private bool _isSelected;


    /// <summary>
    /// Cleanup removes all subscribers, so handlers must be attached again if the wrapper is used
    /// after cleanup.
    /// </summary>
    public event EventHandler IsSelectedChanged;

    /// <summary>
    /// Update IsSelected property internally without firing IsSelectedChanged event
    /// </summary>
    public void UpdateIsSelectedInternally(bool value) {
      // There is no equality check and no dirty marking here: the flag is overwritten and the
      // notification raised even when the value is the same.
      _isSelected = value;
      RaisePropertyChanged(() => IsSelected);
    }
    #endregion


    /// <summary>
    /// Detaches the IsSelectedChanged handlers first and then hands over to base.Cleanup.
    /// </summary>
    public override void Cleanup() {
      if (IsSelectedChanged != null) {
        // GetInvocationList returns a snapshot array, so removing handlers while looping over it
        // is allowed.
        foreach (EventHandler eh in IsSelectedChanged.GetInvocationList())
          IsSelectedChanged -= eh;

        // Clears the event field so a later raise finds no handlers at all.
        IsSelectedChanged = null;
      }

      base.Cleanup();
    }


        /// <summary>
        /// In this code it is set only from SetAppraiserFullName. The setter raises a change
        /// notification on every assignment and never marks the wrapper dirty, since nothing is
        /// written to the entity.
        /// </summary>
        public string AppraiserFullName
        {
            get { return _appraiserFullName; }
            set
            {
                _appraiserFullName = value;
                RaisePropertyChanged(() => AppraiserFullName);
            }
        }

        /// <summary>
        /// Same pattern as AppraiserFullName: display state held on the wrapper, set in
        /// OnInitialised, with a notification on every assignment and no dirty marking.
        /// </summary>
        public bool IsInDraftMode
        {
            get { return _isInDraftMode; }
            set
            {
                _isInDraftMode = value;
                RaisePropertyChanged(() => IsInDraftMode);
            }
        }
  }
}
