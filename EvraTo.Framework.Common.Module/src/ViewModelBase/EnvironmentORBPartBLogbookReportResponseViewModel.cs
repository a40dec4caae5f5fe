/*
 * Presents one logbook report response record as a bindable view model. Each entity-backed
 * property reads from and writes through to the Entity held by the base wrapper; it marks the
 * wrapper dirty only on a real change, but raises a change notification on every set while an
 * entity exists. The constructor hands the entity to the base and then runs OnInitialised, which
 * derives the display-only status text, description and KPI colour once from the record's status
 * and deletion flag. Three checkbox properties pass their changes to caller-assigned callbacks, so
 * an owner can react to selection, approve or reopen toggles. Read-only properties combine status,
 * report date and deletion state into checkbox enablement and a deletion remark.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Languages;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
  public partial class EnvironmentORBPartBLogbookReportResponseViewModel : BaseEntityWrapper<EnvironmentORBPartBLogbookReportResponse>
  {
    /// <summary>
    /// Callbacks are assigned by the owner. Each fires only when its checkbox property actually
    /// changes value: after the entity is updated and marked dirty, and before the change
    /// notification. It receives this instance, and an unassigned callback is skipped by the
    /// null-conditional invoke.
    /// </summary>
    public Action<EnvironmentORBPartBLogbookReportResponseViewModel> IsSelectionChanged;
    public Action<EnvironmentORBPartBLogbookReportResponseViewModel> IsApproveChanged;
    public Action<EnvironmentORBPartBLogbookReportResponseViewModel> IsReopenChanged;
    /// <summary>
    /// This field and the next two hold display-only state that is never written to the entity, so
    /// changing them does not mark the record dirty.
    /// </summary>
    private KPI _dischargeStatusColor;
    private string _dischargeStatus;
    private string _dischargeStatusDescription;
    private string _approverFullName;
    private string _verifierFullName;
    private bool _isEventSelected;
    private bool _isApproveSelected;
    private bool _isReopenSelected;

    public bool IsApproveCheckBoxEnable
    {
      get
      {
        // True only when a report date is present, the status key equals Pending or Reopened, and
        // DeletedRecord is explicitly false. A null DeletedRecord disables the checkbox just as a
        // deleted record does: a Pending row with a date and a null DeletedRecord gives false.
        return this.LogbookDateForReport.HasValue && !string.IsNullOrWhiteSpace(this.StatusId) && (this.StatusId == EnumsHelper.GetKeyValue<EnvironmentalStatus>(EnvironmentalStatus.Pending) || this.StatusId == EnumsHelper.GetKeyValue<EnvironmentalStatus>(EnvironmentalStatus.Reopened)) && this.DeletedRecord.HasValue && !this.DeletedRecord.Value;
      }
    }

    public string DeletedRemark
    {
      get
      {
        // Adds the comma separator only when the reason has non-whitespace text. A reason of
        // "Duplicate" with a null DeletedBy gives "Duplicate, ", and a blank reason with a null
        // DeletedBy gives an empty string, because string concatenation treats null as empty.
        return (!string.IsNullOrWhiteSpace(this.DeleteReason) ? this.DeleteReason + ", " : string.Empty) + this.DeletedBy;
      }
    }

    public bool IsPendingOrReopened
    {
      get
      {
        // True only when StatusId equals the Approved or Rejected key. A blank StatusId, or any
        // other status including Pending and Reopened, gives false.
        return !string.IsNullOrWhiteSpace(this.StatusId) && (this.StatusId == EnumsHelper.GetKeyValue<EnvironmentalStatus>(EnvironmentalStatus.Approved) || this.StatusId == EnumsHelper.GetKeyValue<EnvironmentalStatus>(EnvironmentalStatus.Rejected));
      }
    }

    /// <summary>
    /// Entity-backed properties from here on share one pattern. The getter returns the type's
    /// default (null, 0, false or an empty nullable) when no entity is wrapped, and the setter is
    /// ignored entirely in that case.
    /// </summary>
    public string RecordId
    {
      get
      {
        if (this.Entity == null)
          return null;
        return this.Entity.RecordId;
      }
      set
      {
        if (this.Entity != null)
        {
          // object.Equals compares by value, so assigning the current value skips the write and
          // leaves the dirty state untouched.
          if (!object.Equals(this.Entity.RecordId, value))
          {
            this.Entity.RecordId = value;
            this.AddConditionalIsDirty();
          }
          // Raised even when the value was unchanged, so bindings refresh on every assignment as
          // long as an entity exists.
          this.RaisePropertyChanged<string>(() => this.RecordId);
        }
      }
    }

    public DateTime? LogbookDate
    {
      get
      {
        if (this.Entity == null)
          return new DateTime?();
        return this.Entity.LogbookDate;
      }
      set
      {
        if (this.Entity != null)
        {
          DateTime? newValue = value;
          // object.Equals treats two nulls as equal, so clearing an already-null date neither
          // writes nor marks the record dirty.
          if (!object.Equals(this.Entity.LogbookDate, newValue))
          {
            this.Entity.LogbookDate = newValue;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged<DateTime?>(() => this.LogbookDate);
        }
      }
    }

    public DateTime? LogbookDateForReport
    {
      get
      {
        if (this.Entity == null)
          return new DateTime?();
        return this.Entity.LogbookDateForReport;
      }
      set
      {
        if (this.Entity != null)
        {
          DateTime? newValue = value;
          if (!object.Equals(this.Entity.LogbookDateForReport, newValue))
          {
            this.Entity.LogbookDateForReport = newValue;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged<DateTime?>(() => this.LogbookDateForReport);
        }
      }
    }

    public string Code
    {
      get
      {
        if (this.Entity == null)
          return null;
        return this.Entity.Code;
      }
      set
      {
        if (this.Entity != null)
        {
          if (!object.Equals(this.Entity.Code, value))
          {
            this.Entity.Code = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged<string>(() => this.Code);
        }
      }
    }

    public string ItemCode
    {
      get
      {
        if (this.Entity == null)
          return null;
        return this.Entity.ItemCode;
      }
      set
      {
        if (this.Entity != null)
        {
          if (!object.Equals(this.Entity.ItemCode, value))
          {
            this.Entity.ItemCode = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged<string>(() => this.ItemCode);
        }
      }
    }

    public string ResultData
    {
      get
      {
        if (this.Entity == null)
          return null;
        return this.Entity.ResultData;
      }
      set
      {
        if (this.Entity != null)
        {
          if (!object.Equals(this.Entity.ResultData, value))
          {
            this.Entity.ResultData = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged<string>(() => this.ResultData);
        }
      }
    }

    public string StatusId
    {
      get
      {
        if (this.Entity == null)
          return null;
        return this.Entity.StatusId;
      }
      set
      {
        if (this.Entity != null)
        {
          if (!object.Equals(this.Entity.StatusId, value))
          {
            this.Entity.StatusId = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged<string>(() => this.StatusId);
        }
      }
    }

    public string StatusDescription
    {
      get
      {
        if (this.Entity == null)
          return null;
        return this.Entity.StatusDescription;
      }
      set
      {
        if (this.Entity != null)
        {
          if (!object.Equals(this.Entity.StatusDescription, value))
          {
            this.Entity.StatusDescription = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged<string>(() => this.StatusDescription);
        }
      }
    }

    public int Alignment
    {
      get
      {
        // Returns 0 without an entity, which callers cannot tell apart from an entity whose
        // Alignment is 0.
        if (this.Entity == null)
          return 0;
        return this.Entity.Alignment;
      }
      set
      {
        if (this.Entity != null)
        {
          if (!object.Equals(this.Entity.Alignment, value))
          {
            this.Entity.Alignment = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged<int>(() => this.Alignment);
        }
      }
    }

    public bool IsHeader
    {
      get
      {
        if (this.Entity == null)
          return false;
        return this.Entity.IsHeader;
      }
      set
      {
        if (this.Entity != null)
        {
          if (!object.Equals(this.Entity.IsHeader, value))
          {
            this.Entity.IsHeader = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged<bool>(() => this.IsHeader);
        }
      }
    }

    public bool GroupDataVisible
    {
      get
      {
        if (this.Entity == null)
          return false;
        return this.Entity.GroupDataVisible;
      }
      set
      {
        if (this.Entity != null)
        {
          if (!object.Equals(this.Entity.GroupDataVisible, value))
          {
            this.Entity.GroupDataVisible = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged<bool>(() => this.GroupDataVisible);
        }
      }
    }

    public string ReopenComment
    {
      get
      {
        if (this.Entity == null)
          return null;
        return this.Entity.ReopenComment;
      }
      set
      {
        if (this.Entity != null)
        {
          if (!object.Equals(this.Entity.ReopenComment, value))
          {
            this.Entity.ReopenComment = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged<string>(() => this.ReopenComment);
        }
      }
    }

    public int? RecordTypeCode
    {
      get
      {
        if (this.Entity == null)
          return new int?();
        return this.Entity.RecordTypeCode;
      }
      set
      {
        if (this.Entity != null)
        {
          int? newValue = value;
          if (!object.Equals(this.Entity.RecordTypeCode, newValue))
          {
            this.Entity.RecordTypeCode = newValue;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged<int?>(() => this.RecordTypeCode);
        }
      }
    }

    public DischargeType? DischargeType
    {
      get
      {
        if (this.Entity == null)
          return new DischargeType?();
        return this.Entity.DischargeType;
      }
      set
      {
        if (this.Entity != null)
        {
          DischargeType? newValue = value;
          if (!object.Equals(this.Entity.DischargeType, newValue))
          {
            this.Entity.DischargeType = newValue;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged<DischargeType?>(() => this.DischargeType);
        }
      }
    }

    public string Approver
    {
      get
      {
        if (this.Entity == null)
          return null;
        return this.Entity.Approver;
      }
      set
      {
        if (this.Entity != null)
        {
          if (!object.Equals(this.Entity.Approver, value))
          {
            this.Entity.Approver = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged<string>(() => this.Approver);
        }
      }
    }

    public string Verifier
    {
      get
      {
        if (this.Entity == null)
          return null;
        return this.Entity.Verifier;
      }
      set
      {
        if (this.Entity != null)
        {
          if (!object.Equals(this.Entity.Verifier, value))
          {
            this.Entity.Verifier = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged<string>(() => this.Verifier);
        }
      }
    }

    /// <summary>
    /// Three states matter here. True makes OnInitialised clear the displayed status, false is
    /// required for approve enablement, and null counts as neither deleted nor enabled.
    /// </summary>
    public bool? DeletedRecord
    {
      get
      {
        if (this.Entity == null)
          return new bool?();
        return this.Entity.DeletedRecord;
      }
      set
      {
        if (this.Entity != null)
        {
          bool? newValue = value;
          if (!object.Equals(this.Entity.DeletedRecord, newValue))
          {
            this.Entity.DeletedRecord = newValue;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged<bool?>(() => this.DeletedRecord);
        }
      }
    }

    public string DeleteReason
    {
      get
      {
        if (this.Entity == null)
          return null;
        return this.Entity.DeleteReason;
      }
      set
      {
        if (this.Entity != null)
        {
          if (!object.Equals(this.Entity.DeleteReason, value))
          {
            this.Entity.DeleteReason = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged<string>(() => this.DeleteReason);
        }
      }
    }

    public string DeletedBy
    {
      get
      {
        if (this.Entity == null)
          return null;
        return this.Entity.DeletedBy;
      }
      set
      {
        if (this.Entity != null)
        {
          if (!object.Equals(this.Entity.DeletedBy, value))
          {
            this.Entity.DeletedBy = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged<string>(() => this.DeletedBy);
        }
      }
    }

    public bool IsValidated
    {
      get
      {
        if (this.Entity == null)
          return false;
        return this.Entity.IsValidated;
      }
      set
      {
        if (this.Entity != null)
        {
          if (!object.Equals(this.Entity.IsValidated, value))
          {
            this.Entity.IsValidated = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged<bool>(() => this.IsValidated);
        }
      }
    }

    /// <summary>
    /// Copied into DischargeStatus only at construction, so later sets here do not change the
    /// displayed status text.
    /// </summary>
    public string StatusShortCode
    {
      get
      {
        if (this.Entity == null)
          return null;
        return this.Entity.StatusShortCode;
      }
      set
      {
        if (this.Entity != null)
        {
          if (!object.Equals(this.Entity.StatusShortCode, value))
          {
            this.Entity.StatusShortCode = value;
            this.AddConditionalIsDirty();
          }
          this.RaisePropertyChanged<string>(() => this.StatusShortCode);
        }
      }
    }

    /// <summary>
    /// Called only from the constructor. Later changes to StatusId, StatusShortCode,
    /// StatusDescription or DeletedRecord therefore leave the derived status text, description and
    /// colour as they were.
    /// </summary>
    private void OnInitialised()
    {
      this.DischargeStatus = this.StatusShortCode;
      this.DischargeStatusDescription = this.StatusDescription;
      // White is kept for a blank StatusId and for any status key that matches none of the
      // branches below.
      this.DischargeStatusColor = KPI.White;
      // Only Executed and Reopened turn the colour Red; Approved, Rejected and Pending stay White.
      // For example, a Reopened row whose DeletedRecord is false ends with Red and its short code
      // shown.
      if (!string.IsNullOrWhiteSpace(this.StatusId))
      {
        if (this.StatusId == EnumsHelper.GetKeyValue<EnvironmentalStatus>(EnvironmentalStatus.Approved))
          this.DischargeStatusColor = KPI.White;
        else if (this.StatusId == EnumsHelper.GetKeyValue<EnvironmentalStatus>(EnvironmentalStatus.Rejected))
          this.DischargeStatusColor = KPI.White;
        else if (this.StatusId == EnumsHelper.GetKeyValue<EnvironmentalStatus>(EnvironmentalStatus.Pending))
          this.DischargeStatusColor = KPI.White;
        else if (this.StatusId == EnumsHelper.GetKeyValue<EnvironmentalStatus>(EnvironmentalStatus.Executed))
          this.DischargeStatusColor = KPI.Red;
        else if (this.StatusId == EnumsHelper.GetKeyValue<EnvironmentalStatus>(EnvironmentalStatus.Reopened))
          this.DischargeStatusColor = KPI.Red;
      }
      // A null or false DeletedRecord returns here and keeps the derived values; only an explicit
      // true goes on to clear them.
      if (!this.DeletedRecord.HasValue || !this.DeletedRecord.Value)
        return;
      // Deleted rows show no status text and take the Default colour, which overrides whatever the
      // status branch chose, even Red.
      this.DischargeStatus = null;
      this.DischargeStatusDescription = null;
      this.DischargeStatusColor = KPI.Default;
    }

        /// <summary>
        /// Display-only property: every set raises a notification, even for the same value, and
        /// never touches the entity or the dirty state.
        /// </summary>
        public KPI DischargeStatusColor
        {
            get { return _dischargeStatusColor; }
            set
            {
                _dischargeStatusColor = value;
                RaisePropertyChanged(() => DischargeStatusColor);
            }
        }

        public string DischargeStatus
        {
            get { return _dischargeStatus; }
            set
            {
                _dischargeStatus = value;
                RaisePropertyChanged(() => DischargeStatus);
            }
        }

        public string DischargeStatusDescription
        {
            get { return _dischargeStatusDescription; }
            set
            {
                _dischargeStatusDescription = value;
                RaisePropertyChanged(() => DischargeStatusDescription);
            }
        }
      public bool IsApproveSelected
      {
          // The approve checkbox value is stored on the entity, so it is saved with the record and
          // counts toward its dirty state.
          get { return Entity == null ? default(bool) : Entity.IsApproveSelected; }
          set
          {
              if (Entity != null)
              {
                  if (!Equals(Entity.IsApproveSelected, value))
                  {
                      Entity.IsApproveSelected = value;
                      AddConditionalIsDirty();
                      // The callback sees the entity already updated, so a handler that reads
                      // IsApproveSelected gets the new value; this property's change notification
                      // comes after the callback.
                      IsApproveChanged?.Invoke(this);
                  }
                  RaisePropertyChanged(() => IsApproveSelected);
              }
          }
      }

      /// <summary>
      /// Unlike the three selection properties, a change here only marks the record dirty and
      /// raises a notification; no callback fires.
      /// </summary>
      public bool IsCheckBoxVisible
      {
          get { return Entity == null ? default(bool) : Entity.IsCheckBoxVisible; }
          set
          {
              if (Entity != null)
              {
                  if (!Equals(Entity.IsCheckBoxVisible, value))
                  {
                      Entity.IsCheckBoxVisible = value;
                      AddConditionalIsDirty();
                  }
                  RaisePropertyChanged(() => IsCheckBoxVisible);
              }
          }
      }

      public bool IsEventSelected
      {
          get { return Entity == null ? default(bool) : Entity.IsEventSelected; }
          set
          {
              if (Entity != null)
              {
                  if (!Equals(Entity.IsEventSelected, value))
                  {
                      Entity.IsEventSelected = value;
                      AddConditionalIsDirty();
                      // The callback runs only on an actual change, so a handler that writes back
                      // the current value does not trigger it again.
                      IsSelectionChanged?.Invoke(this);
                  }
                  RaisePropertyChanged(() => IsEventSelected);
              }
          }
      }

      public bool IsReopenSelected
      {
          get { return Entity == null ? default(bool) : Entity.IsReopenSelected; }
          set
          {
              if (Entity != null)
              {
                  if (!Equals(Entity.IsReopenSelected, value))
                  {
                      Entity.IsReopenSelected = value;
                      AddConditionalIsDirty();
                      // Follows the same order as the approve checkbox: entity write, dirty mark,
                      // IsReopenChanged, then the notification.
                      IsReopenChanged?.Invoke(this);
                  }
                  RaisePropertyChanged(() => IsReopenSelected);
              }
          }
      }

      /// <summary>
      /// The context and the isNew flag go straight to the base wrapper. OnInitialised has to run
      /// after the base constructor because it reads status and deletion values through Entity.
      /// </summary>
      public EnvironmentORBPartBLogbookReportResponseViewModel(EnvironmentORBPartBLogbookReportResponse entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isNew)
          : base(entity, context, isNew)
      {
          // With a null entity every read returns a default, so this leaves null status text and
          // description with a White colour, because StatusId is blank and DeletedRecord is null.
          OnInitialised();
      }
  }
}
