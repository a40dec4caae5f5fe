/*
 * Wraps a linked work order record for data binding. Each entity field is exposed as a property
 * that reads through to the wrapped entity and writes back through the same steps: changing hook,
 * equality check, store, dirty call, changed hook and change notification. Two display values, an
 * interval text and a site-and-job reference, live on the wrapper rather than the entity.
 * OnInitialised composes them once, and only the constructor that creates its own empty entity
 * calls it. A lazily created command reads the work order, schedule task, component, vessel and
 * wrapper ids when it executes and hands them to the planned maintenance navigation service. The
 * two constructors that accept an existing entity pass it straight to the base wrapper and run no
 * hooks of their own.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.JSA
{
  using System;
  using System.Linq.Expressions;
  using EvraTo.DataServices.Shared.Contracts.Common;
  using EvraTo.Framework.Common.Services;
  using EvraTo.Framework.Common.Shared;
  using EvraTo.Framework.Common.ViewModel;
  using EvraTo.Framework.Common.Model.Marine.JSA;
  using Telerik.Windows.Controls;
  using Telerik.Windows.Controls.Navigation;
  using GalaSoft.MvvmLight.Command;
  using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
  using EvraTo.DataServices.Shared.Enumerations.Common;

  public partial class JsaLinkedWoDetailResponseViewModel : BaseEntityWrapper<JsaLinkedWoDetailResponse>
  {
    /// <summary>
    /// Display-only fields, not stored on the entity, so setting them never marks the wrapper
    /// dirty.
    /// </summary>
    private string _interval;
    /// <summary>
    /// Holds the reference text that OnInitialised composes from UpdatedSite and JobNumber. It
    /// stays null when the wrapper comes from a constructor that does not call OnInitialised.
    /// </summary>
    private string _jsaNumber;

    /// <summary>
    /// Plain stored text: an assigned value replaces the composed range as is. It is not
    /// reformatted, and IntervalValue, IntervalFromValue and FrequencyTypeShortCode are not read
    /// again.
    /// </summary>
    public string Interval
    {
      get
      {
        return _interval;
      }
      set
      {
        // Set raises the change notification only when the text actually differs.
        Set(() => Interval, ref _interval, value);
      }
    }

    /// <summary>
    /// Unlike the entity-backed properties, this one has no changing or changed hooks, so assigned
    /// text is kept exactly as given.
    /// </summary>
    public string JsaNumber
    {
      get
      {
        return _jsaNumber;
      }
      set
      {
        // Set uses the default string equality, which is ordinal and case-sensitive, so "s1 \ j7"
        // replacing "S1 \ J7" counts as a change and notifies.
        Set(() => JsaNumber, ref _jsaNumber, value);
      }
    }

    /// <summary>
    /// Used as the vessel identifier when opening the work order screen, so navigation targets this
    /// row's vessel.
    /// </summary>
    public string VesselId
    {
      // NavigateWorkOrderDetails reads this when the command executes. With no entity attached it
      // yields null, and that null becomes the vessel identifier in the navigation parameter.
      get
      {
        return this.Entity == null ? default(string) : this.Entity.VesselId;
      }

      set
      {
        // Without an entity the assignment is dropped silently, so callers must attach an entity
        // before setting values.
        if (this.Entity != null)
        {
          // The changing hook may rewrite the value by ref before it is compared and stored.
          this.OnVesselIdChanging(ref value);

          // Dirty marking and the changed hook happen only on a real change; the notification
          // below always fires.
          if (!object.Equals(this.Entity.VesselId, value))
          {
            // Writes into the wrapped entity object itself, so any other holder of the same entity
            // instance sees the new value at once.
            this.Entity.VesselId = value;

            // The dirty call comes after the store, so the entity already holds the new value when
            // the base class records the change.
            this.AddConditionalIsDirty();

            // Runs after both the store and the dirty call, so an implementation sees the new
            // value. It is skipped entirely when the value was unchanged.
            this.OnVesselIdChanged();
          }

          this.RaisePropertyChanged(() => this.VesselId);
        }
      }
    }

    /// <summary>
    /// Passed to the work order screen alongside the work order and component ids.
    /// </summary>
    public string ScheduleTaskId
    {
      get
      {
        // A null here, from a missing entity or an empty field, is copied unchanged into the
        // navigation parameter's ScheduleTaskId.
        return this.Entity == null ? default(string) : this.Entity.ScheduleTaskId;
      }

      set
      {
        if (this.Entity != null)
        {
          this.OnScheduleTaskIdChanging(ref value);

          if (!object.Equals(this.Entity.ScheduleTaskId, value))
          {
            this.Entity.ScheduleTaskId = value;

            this.AddConditionalIsDirty();

            this.OnScheduleTaskIdChanged();
          }

          this.RaisePropertyChanged(() => this.ScheduleTaskId);
        }
      }
    }

    public string WorkOrderId
    {
      get
      {
        // Copied into the navigation parameter's WorkOrderId each time the command executes, not
        // captured when the command is first created, so later edits are the ones sent.
        return this.Entity == null ? default(string) : this.Entity.WorkOrderId;
      }

      set
      {
        if (this.Entity != null)
        {
          this.OnWorkOrderIdChanging(ref value);

          // object.Equals treats an empty string and null as different, so replacing null with ""
          // counts as a change and makes the dirty call.
          if (!object.Equals(this.Entity.WorkOrderId, value))
          {
            this.Entity.WorkOrderId = value;

            this.AddConditionalIsDirty();

            this.OnWorkOrderIdChanged();
          }

          this.RaisePropertyChanged(() => this.WorkOrderId);
        }
      }
    }

    public string ComponentId
    {
      get
      {
        // Sent as the navigation parameter's ComponentId, read fresh on every execution of the
        // command.
        return this.Entity == null ? default(string) : this.Entity.ComponentId;
      }

      set
      {
        if (this.Entity != null)
        {
          this.OnComponentIdChanging(ref value);

          if (!object.Equals(this.Entity.ComponentId, value))
          {
            this.Entity.ComponentId = value;

            this.AddConditionalIsDirty();

            this.OnComponentIdChanged();
          }

          this.RaisePropertyChanged(() => this.ComponentId);
        }
      }
    }

    /// <summary>
    /// The navigation parameter carries only the component id, never this name.
    /// </summary>
    public string ComponentName
    {
      get
      {
        return this.Entity == null ? default(string) : this.Entity.ComponentName;
      }

      set
      {
        if (this.Entity != null)
        {
          this.OnComponentNameChanging(ref value);

          if (!object.Equals(this.Entity.ComponentName, value))
          {
            this.Entity.ComponentName = value;

            this.AddConditionalIsDirty();

            this.OnComponentNameChanged();
          }

          this.RaisePropertyChanged(() => this.ComponentName);
        }
      }
    }

    public string JobId
    {
      get
      {
        return this.Entity == null ? default(string) : this.Entity.JobId;
      }

      set
      {
        if (this.Entity != null)
        {
          this.OnJobIdChanging(ref value);

          if (!object.Equals(this.Entity.JobId, value))
          {
            this.Entity.JobId = value;

            this.AddConditionalIsDirty();

            this.OnJobIdChanged();
          }

          this.RaisePropertyChanged(() => this.JobId);
        }
      }
    }

    public string JobName
    {
      get
      {
        return this.Entity == null ? default(string) : this.Entity.JobName;
      }

      set
      {
        if (this.Entity != null)
        {
          this.OnJobNameChanging(ref value);

          if (!object.Equals(this.Entity.JobName, value))
          {
            this.Entity.JobName = value;

            this.AddConditionalIsDirty();

            this.OnJobNameChanged();
          }

          this.RaisePropertyChanged(() => this.JobName);
        }
      }
    }

    /// <summary>
    /// Status, WorkOrderStatusId and WorkOrderStatusDescription are separate entity fields; setting
    /// one here leaves the other two untouched.
    /// </summary>
    public string Status
    {
      get
      {
        return this.Entity == null ? default(string) : this.Entity.Status;
      }

      set
      {
        if (this.Entity != null)
        {
          this.OnStatusChanging(ref value);

          if (!object.Equals(this.Entity.Status, value))
          {
            this.Entity.Status = value;

            this.AddConditionalIsDirty();

            this.OnStatusChanged();
          }

          this.RaisePropertyChanged(() => this.Status);
        }
      }
    }

    public string WorkOrderStatusId
    {
      get
      {
        return this.Entity == null ? default(string) : this.Entity.WorkOrderStatusId;
      }

      set
      {
        if (this.Entity != null)
        {
          this.OnWorkOrderStatusIdChanging(ref value);

          // Strings compare by content here, so assigning an equal but separate string instance is
          // treated as unchanged and skips the store, dirty call and changed hook.
          if (!object.Equals(this.Entity.WorkOrderStatusId, value))
          {
            this.Entity.WorkOrderStatusId = value;

            this.AddConditionalIsDirty();

            this.OnWorkOrderStatusIdChanged();
          }

          this.RaisePropertyChanged(() => this.WorkOrderStatusId);
        }
      }
    }

    public string WorkOrderStatusDescription
    {
      get
      {
        return this.Entity == null ? default(string) : this.Entity.WorkOrderStatusDescription;
      }

      set
      {
        if (this.Entity != null)
        {
          this.OnWorkOrderStatusDescriptionChanging(ref value);

          if (!object.Equals(this.Entity.WorkOrderStatusDescription, value))
          {
            this.Entity.WorkOrderStatusDescription = value;

            this.AddConditionalIsDirty();

            this.OnWorkOrderStatusDescriptionChanged();
          }

          this.RaisePropertyChanged(() => this.WorkOrderStatusDescription);
        }
      }
    }

    public string JobTypeId
    {
      get
      {
        return this.Entity == null ? default(string) : this.Entity.JobTypeId;
      }

      set
      {
        if (this.Entity != null)
        {
          this.OnJobTypeIdChanging(ref value);

          if (!object.Equals(this.Entity.JobTypeId, value))
          {
            this.Entity.JobTypeId = value;

            this.AddConditionalIsDirty();

            this.OnJobTypeIdChanged();
          }

          this.RaisePropertyChanged(() => this.JobTypeId);
        }
      }
    }

    /// <summary>
    /// Stored independently of JobTypeId and JobTypeDescription; no setter derives one of these
    /// from another.
    /// </summary>
    public string Type
    {
      get
      {
        return this.Entity == null ? default(string) : this.Entity.Type;
      }

      set
      {
        if (this.Entity != null)
        {
          this.OnTypeChanging(ref value);

          if (!object.Equals(this.Entity.Type, value))
          {
            this.Entity.Type = value;

            this.AddConditionalIsDirty();

            this.OnTypeChanged();
          }

          this.RaisePropertyChanged(() => this.Type);
        }
      }
    }

    public string JobTypeDescription
    {
      get
      {
        return this.Entity == null ? default(string) : this.Entity.JobTypeDescription;
      }

      set
      {
        if (this.Entity != null)
        {
          this.OnJobTypeDescriptionChanging(ref value);

          if (!object.Equals(this.Entity.JobTypeDescription, value))
          {
            this.Entity.JobTypeDescription = value;

            this.AddConditionalIsDirty();

            this.OnJobTypeDescriptionChanged();
          }

          this.RaisePropertyChanged(() => this.JobTypeDescription);
        }
      }
    }

    /// <summary>
    /// Nullable dates compare by value through object.Equals, so re-assigning the same date is not
    /// a change.
    /// </summary>
    public DateTime? DueDate
    {
      get
      {
        // default(DateTime?) is null, so a wrapper without an entity reports no due date rather
        // than DateTime.MinValue.
        return this.Entity == null ? default(DateTime?) : this.Entity.DueDate;
      }

      set
      {
        if (this.Entity != null)
        {
          this.OnDueDateChanging(ref value);

          if (!object.Equals(this.Entity.DueDate, value))
          {
            this.Entity.DueDate = value;

            this.AddConditionalIsDirty();

            this.OnDueDateChanged();
          }

          this.RaisePropertyChanged(() => this.DueDate);
        }
      }
    }

    /// <summary>
    /// Upper bound of the interval text; a null value prints as an empty string there.
    /// </summary>
    public int? IntervalValue
    {
      get
      {
        return this.Entity == null ? default(int?) : this.Entity.IntervalValue;
      }

      set
      {
        if (this.Entity != null)
        {
          this.OnIntervalValueChanging(ref value);

          // Boxed int? values compare by number, so 6 replacing 6 is not a change, while 6
          // replacing null is and makes the dirty call.
          if (!object.Equals(this.Entity.IntervalValue, value))
          {
            this.Entity.IntervalValue = value;

            this.AddConditionalIsDirty();

            this.OnIntervalValueChanged();
          }

          this.RaisePropertyChanged(() => this.IntervalValue);
        }
      }
    }

    /// <summary>
    /// When present, the interval text is shown as a range starting at this value.
    /// </summary>
    public int? IntervalFromValue
    {
      get
      {
        // OnInitialised tests HasValue, not whether the number is positive, so a stored 0 still
        // produces a range: 0, 6 and "M" give "0 - 6 M".
        return this.Entity == null ? default(int?) : this.Entity.IntervalFromValue;
      }

      set
      {
        if (this.Entity != null)
        {
          this.OnIntervalFromValueChanging(ref value);

          if (!object.Equals(this.Entity.IntervalFromValue, value))
          {
            this.Entity.IntervalFromValue = value;

            this.AddConditionalIsDirty();

            this.OnIntervalFromValueChanged();
          }

          this.RaisePropertyChanged(() => this.IntervalFromValue);
        }
      }
    }

    public string FrequencyTypeId
    {
      get
      {
        // OnInitialised reads only the short code, so this id and FrequencyType play no part in
        // the interval text.
        return this.Entity == null ? default(string) : this.Entity.FrequencyTypeId;
      }

      set
      {
        if (this.Entity != null)
        {
          this.OnFrequencyTypeIdChanging(ref value);

          if (!object.Equals(this.Entity.FrequencyTypeId, value))
          {
            this.Entity.FrequencyTypeId = value;

            this.AddConditionalIsDirty();

            this.OnFrequencyTypeIdChanged();
          }

          this.RaisePropertyChanged(() => this.FrequencyTypeId);
        }
      }
    }

    public string FrequencyType
    {
      get
      {
        return this.Entity == null ? default(string) : this.Entity.FrequencyType;
      }

      set
      {
        if (this.Entity != null)
        {
          this.OnFrequencyTypeChanging(ref value);

          if (!object.Equals(this.Entity.FrequencyType, value))
          {
            this.Entity.FrequencyType = value;

            this.AddConditionalIsDirty();

            this.OnFrequencyTypeChanged();
          }

          this.RaisePropertyChanged(() => this.FrequencyType);
        }
      }
    }

    /// <summary>
    /// Suffix of the interval text, for example "M" in "3 - 6 M".
    /// </summary>
    public string FrequencyTypeShortCode
    {
      get
      {
        // A null short code leaves a trailing space in the interval text, so a value of 6 with no
        // lower bound gives "6 ".
        return this.Entity == null ? default(string) : this.Entity.FrequencyTypeShortCode;
      }

      set
      {
        if (this.Entity != null)
        {
          this.OnFrequencyTypeShortCodeChanging(ref value);

          if (!object.Equals(this.Entity.FrequencyTypeShortCode, value))
          {
            this.Entity.FrequencyTypeShortCode = value;

            this.AddConditionalIsDirty();

            this.OnFrequencyTypeShortCodeChanged();
          }

          this.RaisePropertyChanged(() => this.FrequencyTypeShortCode);
        }
      }
    }

    public string ResponsibleRankId
    {
      get
      {
        // The rank id, short code and description are three independent entity fields, and each
        // setter touches only its own.
        return this.Entity == null ? default(string) : this.Entity.ResponsibleRankId;
      }

      set
      {
        if (this.Entity != null)
        {
          this.OnResponsibleRankIdChanging(ref value);

          if (!object.Equals(this.Entity.ResponsibleRankId, value))
          {
            this.Entity.ResponsibleRankId = value;

            this.AddConditionalIsDirty();

            this.OnResponsibleRankIdChanged();
          }

          this.RaisePropertyChanged(() => this.ResponsibleRankId);
        }
      }
    }

    public string ResponsibleRankShortCode
    {
      get
      {
        return this.Entity == null ? default(string) : this.Entity.ResponsibleRankShortCode;
      }

      set
      {
        if (this.Entity != null)
        {
          this.OnResponsibleRankShortCodeChanging(ref value);

          if (!object.Equals(this.Entity.ResponsibleRankShortCode, value))
          {
            this.Entity.ResponsibleRankShortCode = value;

            this.AddConditionalIsDirty();

            this.OnResponsibleRankShortCodeChanged();
          }

          this.RaisePropertyChanged(() => this.ResponsibleRankShortCode);
        }
      }
    }

    public string ResponsibleRankDescription
    {
      get
      {
        return this.Entity == null ? default(string) : this.Entity.ResponsibleRankDescription;
      }

      set
      {
        if (this.Entity != null)
        {
          this.OnResponsibleRankDescriptionChanging(ref value);

          if (!object.Equals(this.Entity.ResponsibleRankDescription, value))
          {
            this.Entity.ResponsibleRankDescription = value;

            this.AddConditionalIsDirty();

            this.OnResponsibleRankDescriptionChanged();
          }

          this.RaisePropertyChanged(() => this.ResponsibleRankDescription);
        }
      }
    }

    public string JjdId
    {
      get
      {
        return this.Entity == null ? default(string) : this.Entity.JjdId;
      }

      set
      {
        if (this.Entity != null)
        {
          this.OnJjdIdChanging(ref value);

          if (!object.Equals(this.Entity.JjdId, value))
          {
            this.Entity.JjdId = value;

            this.AddConditionalIsDirty();

            this.OnJjdIdChanged();
          }

          this.RaisePropertyChanged(() => this.JjdId);
        }
      }
    }

    /// <summary>
    /// Second part of the JsaNumber reference, after the backslash.
    /// </summary>
    public string JobNumber
    {
      get
      {
        // With UpdatedSite "S1" and a null job number, the reference becomes "S1 \ " and keeps the
        // separator.
        return this.Entity == null ? default(string) : this.Entity.JobNumber;
      }

      set
      {
        if (this.Entity != null)
        {
          this.OnJobNumberChanging(ref value);

          if (!object.Equals(this.Entity.JobNumber, value))
          {
            this.Entity.JobNumber = value;

            this.AddConditionalIsDirty();

            this.OnJobNumberChanged();
          }

          this.RaisePropertyChanged(() => this.JobNumber);
        }
      }
    }

    public string PorId
    {
      get
      {
        return this.Entity == null ? default(string) : this.Entity.PorId;
      }

      set
      {
        if (this.Entity != null)
        {
          this.OnPorIdChanging(ref value);

          if (!object.Equals(this.Entity.PorId, value))
          {
            this.Entity.PorId = value;

            this.AddConditionalIsDirty();

            this.OnPorIdChanged();
          }

          this.RaisePropertyChanged(() => this.PorId);
        }
      }
    }

    public string RescheduleStatusId
    {
      get
      {
        return this.Entity == null ? default(string) : this.Entity.RescheduleStatusId;
      }

      set
      {
        if (this.Entity != null)
        {
          this.OnRescheduleStatusIdChanging(ref value);

          if (!object.Equals(this.Entity.RescheduleStatusId, value))
          {
            this.Entity.RescheduleStatusId = value;

            this.AddConditionalIsDirty();

            this.OnRescheduleStatusIdChanged();
          }

          this.RaisePropertyChanged(() => this.RescheduleStatusId);
        }
      }
    }

    public string DueDateIntervalTypeId
    {
      get
      {
        return this.Entity == null ? default(string) : this.Entity.DueDateIntervalTypeId;
      }

      set
      {
        if (this.Entity != null)
        {
          this.OnDueDateIntervalTypeIdChanging(ref value);

          if (!object.Equals(this.Entity.DueDateIntervalTypeId, value))
          {
            this.Entity.DueDateIntervalTypeId = value;

            this.AddConditionalIsDirty();

            this.OnDueDateIntervalTypeIdChanged();
          }

          this.RaisePropertyChanged(() => this.DueDateIntervalTypeId);
        }
      }
    }

    /// <summary>
    /// First part of the JsaNumber reference, before the backslash.
    /// </summary>
    public string UpdatedSite
    {
      get
      {
        // With a null site and job number "J7", the reference starts with the separator: " \ J7".
        return this.Entity == null ? default(string) : this.Entity.UpdatedSite;
      }

      set
      {
        if (this.Entity != null)
        {
          this.OnUpdatedSiteChanging(ref value);

          if (!object.Equals(this.Entity.UpdatedSite, value))
          {
            this.Entity.UpdatedSite = value;

            this.AddConditionalIsDirty();

            this.OnUpdatedSiteChanged();
          }

          this.RaisePropertyChanged(() => this.UpdatedSite);
        }
      }
    }

    public DateTime? JobEstimatedStartDate
    {
      get
      {
        // The estimated start and end dates are stored as given, and neither setter looks at the
        // other date.
        return this.Entity == null ? default(DateTime?) : this.Entity.JobEstimatedStartDate;
      }

      set
      {
        if (this.Entity != null)
        {
          this.OnJobEstimatedStartDateChanging(ref value);

          if (!object.Equals(this.Entity.JobEstimatedStartDate, value))
          {
            this.Entity.JobEstimatedStartDate = value;

            this.AddConditionalIsDirty();

            this.OnJobEstimatedStartDateChanged();
          }

          this.RaisePropertyChanged(() => this.JobEstimatedStartDate);
        }
      }
    }

    public DateTime? JobEstimatedEndDate
    {
      get
      {
        return this.Entity == null ? default(DateTime?) : this.Entity.JobEstimatedEndDate;
      }

      set
      {
        if (this.Entity != null)
        {
          this.OnJobEstimatedEndDateChanging(ref value);

          // DateTime equality compares ticks only, so a value with the same ticks but a different
          // DateTimeKind counts as unchanged and is not stored. Midnight and noon on the same day
          // differ.
          if (!object.Equals(this.Entity.JobEstimatedEndDate, value))
          {
            this.Entity.JobEstimatedEndDate = value;

            this.AddConditionalIsDirty();

            this.OnJobEstimatedEndDateChanged();
          }

          this.RaisePropertyChanged(() => this.JobEstimatedEndDate);
        }
      }
    }
    /// <summary>
    /// Created on first access and then reused, so bindings always see the same command instance.
    /// </summary>
    private RelayCommand _navigateWorkOrderDetailsCommand;
    /// <summary>
    /// Every bound control gets this same instance. Executing it calls NavigateWorkOrderDetails
    /// with no argument, which reads the row's ids at that moment.
    /// </summary>
    public RelayCommand NavigateWorkOrderDetailsCommand
    {
      get
      {
        // The command has no can-execute check, so it is always enabled.
        return _navigateWorkOrderDetailsCommand
            ?? (_navigateWorkOrderDetailsCommand = new RelayCommand(NavigateWorkOrderDetails));
      }
    }

    /// <summary>
    /// Starts from a fresh empty entity; OnInitialised reads its values right after the created
    /// hook runs.
    /// </summary>
    public JsaLinkedWoDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
        : base(new JsaLinkedWoDetailResponse(), context, true, isStartMarkingDirty, true)
    {
      // Because OnCreated runs first, the display text is built from whatever the fresh entity
      // holds once it returns.
      this.OnCreated();
      this.OnInitialised();
    }

    /// <summary>
    /// Builds the interval and reference text once. Later changes to the source properties do not
    /// refresh Interval or JsaNumber.
    /// </summary>
    private void OnInitialised()
    {
      // With a lower bound the text is a range. For example, 3, 6 and "M" give "3 - 6 M".
      if (IntervalFromValue.HasValue)
      {
        // Writing the backing field skips change notification, which is fine because nothing is
        // bound yet during construction.
        _interval = IntervalFromValue.ToString() + " - " + IntervalValue.ToString() + " " + FrequencyTypeShortCode;
      }
      else
      {
        // Without a lower bound only the single value is shown, so 6 and "M" give "6 M". A null
        // IntervalValue leaves just " M".
        _interval = IntervalValue.ToString() + " " + FrequencyTypeShortCode;
      }

      // A verbatim string keeps the backslash literal, so "S1" and "J7" give "S1 \ J7". Null parts
      // concatenate as empty text, leaving " \ ".
      _jsaNumber = UpdatedSite + @" \ " + JobNumber;
    }

    /// <summary>
    /// Opens the planned maintenance work order screen for this row, scoped to the row's vessel.
    /// </summary>
    private void NavigateWorkOrderDetails()
    {
      // ParentId is this wrapper's ID, which links the opened work order back to the
      // linked-work-order row.
      var parameter = new PMSNavigationParameter()
      {
        WorkOrderId = this.WorkOrderId,
        ScheduleTaskId = this.ScheduleTaskId,
        ComponentId = this.ComponentId,
        ParentId = this.ID,
        // Show blue ribbon actions for this view:
        ShowBlueRibbonActions = true,
        SelectedVessel = new UserMenuItem()

        {
          Identifier = this.VesselId,
          UserMenuItemType = UserMenuItemType.Vessel
        }
      };

      // The navigation service decides how the screen opens; this method only supplies the
      // parameter.
      this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkOrder(parameter);

    }
      /// <summary>
      /// If no part of the class implements a hook, each call to it is removed. The ref value then
      /// passes through unchanged, and the setter only compares, stores, makes the dirty call and
      /// notifies.
      /// </summary>
      partial void OnVesselIdChanging(ref string value);
      partial void OnVesselIdChanged();
      /// <summary>
      /// A changing hook that sets the value back to what the entity already holds leaves only the
      /// notification. There is no store, dirty call or changed hook.
      /// </summary>
      partial void OnScheduleTaskIdChanging(ref string value);
      partial void OnScheduleTaskIdChanged();
      partial void OnWorkOrderIdChanging(ref string value);
      partial void OnWorkOrderIdChanged();
      partial void OnComponentIdChanging(ref string value);
      partial void OnComponentIdChanged();
      partial void OnComponentNameChanging(ref string value);
      partial void OnComponentNameChanged();
      partial void OnJobIdChanging(ref string value);
      partial void OnJobIdChanged();
      partial void OnJobNameChanging(ref string value);
      partial void OnJobNameChanged();
      partial void OnStatusChanging(ref string value);
      partial void OnStatusChanged();
      partial void OnWorkOrderStatusIdChanging(ref string value);
      partial void OnWorkOrderStatusIdChanged();
      partial void OnWorkOrderStatusDescriptionChanging(ref string value);
      partial void OnWorkOrderStatusDescriptionChanged();
      partial void OnJobTypeIdChanging(ref string value);
      partial void OnJobTypeIdChanged();
      partial void OnTypeChanging(ref string value);
      partial void OnTypeChanged();
      partial void OnJobTypeDescriptionChanging(ref string value);
      partial void OnJobTypeDescriptionChanged();
      /// <summary>
      /// Because the value is passed by ref, a date hook may also set it to null, which then clears
      /// a stored date.
      /// </summary>
      partial void OnDueDateChanging(ref DateTime? value);
      partial void OnDueDateChanged();
      partial void OnIntervalValueChanging(ref int? value);
      partial void OnIntervalValueChanged();
      partial void OnIntervalFromValueChanging(ref int? value);
      partial void OnIntervalFromValueChanged();
      partial void OnFrequencyTypeIdChanging(ref string value);
      partial void OnFrequencyTypeIdChanged();
      partial void OnFrequencyTypeChanging(ref string value);
      partial void OnFrequencyTypeChanged();
      partial void OnFrequencyTypeShortCodeChanging(ref string value);
      partial void OnFrequencyTypeShortCodeChanged();
      partial void OnResponsibleRankIdChanging(ref string value);
      partial void OnResponsibleRankIdChanged();
      partial void OnResponsibleRankShortCodeChanging(ref string value);
      partial void OnResponsibleRankShortCodeChanged();
      partial void OnResponsibleRankDescriptionChanging(ref string value);
      partial void OnResponsibleRankDescriptionChanged();
      partial void OnJjdIdChanging(ref string value);
      partial void OnJjdIdChanged();
      partial void OnJobNumberChanging(ref string value);
      partial void OnJobNumberChanged();
      partial void OnPorIdChanging(ref string value);
      partial void OnPorIdChanged();
      partial void OnRescheduleStatusIdChanging(ref string value);
      partial void OnRescheduleStatusIdChanged();
      partial void OnDueDateIntervalTypeIdChanging(ref string value);
      partial void OnDueDateIntervalTypeIdChanged();
      partial void OnUpdatedSiteChanging(ref string value);
      partial void OnUpdatedSiteChanged();
      partial void OnJobEstimatedStartDateChanging(ref DateTime? value);
      partial void OnJobEstimatedStartDateChanged();
      partial void OnJobEstimatedEndDateChanging(ref DateTime? value);
      /// <summary>
      /// Partial methods like these are implicitly private and return void, so their
      /// implementations cannot be invoked from outside the class.
      /// </summary>
      partial void OnJobEstimatedEndDateChanged();

        /// <summary>
        /// Wraps a caller-supplied entity with the base wrapper's default options. It calls neither
        /// OnCreated nor OnInitialised itself, so Interval and JsaNumber stay null until assigned.
        /// </summary>
        public JsaLinkedWoDetailResponseViewModel(JsaLinkedWoDetailResponse entity, INavigationContext context)
            : base(entity, context)
        {
        }

        /// <summary>
        /// Passes false where the empty-entity constructor passes true as the first base option,
        /// and lets the caller choose dirty marking. Like the two-argument form, it leaves Interval
        /// and JsaNumber unset.
        /// </summary>
        public JsaLinkedWoDetailResponseViewModel(JsaLinkedWoDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
    }
}
