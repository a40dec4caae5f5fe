/*
 * Wraps one outstanding inspection finding record so a view can bind to it and open the inspection
 * it belongs to. Each public property reads and writes straight through to the wrapped entity. The
 * setter runs a Changing hook that may rewrite the value. It writes and marks the record dirty
 * only when the value differs, then runs a Changed hook. Whenever an entity is present, it raises
 * a change notification. The two lazily created commands build an InspectionsStartParameters from
 * the property values current when they run and hand it to the inspection navigation service.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.Marine.InspectionManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Marine.DaughterCraft
{
  public partial  class InspOutstandingFindingDetailResponseViewModel : BaseEntityWrapper<InspOutstandingFindingDetailResponse>
  {
    #region Constructors 

        /// <summary>
        /// Wraps an existing entity and forwards to the three-argument constructor with
        /// isStartMarkingDirty set to true.
        /// </summary>
        public InspOutstandingFindingDetailResponseViewModel(InspOutstandingFindingDetailResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps a supplied entity, passing false as the base's third argument where the creating
        /// constructor passes true; only OnInitialised runs here, not OnCreated.
        /// </summary>
        public InspOutstandingFindingDetailResponseViewModel(InspOutstandingFindingDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has received the entity, so a hook body can already
            // read the properties below.
            OnInitialised();
        }

        /// <summary>
        /// Builds a fresh, empty InspOutstandingFindingDetailResponse instead of taking one, and
        /// passes true as the base's third argument where the wrapping constructors pass false.
        /// </summary>
        public InspOutstandingFindingDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
          : base(new InspOutstandingFindingDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs only on this path and before OnInitialised; keep that order if either
            // hook relies on the other.
            OnCreated();
            OnInitialised();
        }
     
        #endregion  

    #region Properties 
    
    #region Public  Properties


    /// <summary>
    /// With no entity the getter yields null and the setter does nothing. The setter lets
    /// OnVesselIdChanging rewrite the value by ref before comparing. If the hook turns "A" into "B"
    /// and the entity already holds "B", nothing is written or marked dirty. Both navigation
    /// commands read this value for the vessel and for the menu item identifier.
    /// </summary>
    public string VesselId
    {
      get { return (base.Entity != null) ? base.Entity.VesselId : null; }
      set
      {
        if (base.Entity != null)
        {
          this.OnVesselIdChanging(ref value);
          // object.Equals compares strings by value and handles nulls, so setting the same text,
          // or null over null, neither writes nor dirties the record.
          if (!object.Equals((this.Entity.VesselId), value))
          {
            this.Entity.VesselId = value;
            // Dirty marking happens only on a real change, after the write and before the Changed
            // hook.
            this.AddConditionalIsDirty();
            this.OnVesselIdChanged();
          }
          // Raised even when the value was unchanged, so a binding whose input the Changing hook
          // rewrote is refreshed with the stored value.
          this.RaisePropertyChanged<string>(() => this.VesselId);
        }
      }
    }

    /// <summary>
    /// Sent twice to navigation: once through the parameters constructor and again by assignment to
    /// the parameters' InspectionId.
    /// </summary>
    public string InspectionId
    {
      get { return (base.Entity != null) ? base.Entity.InspectionId : null; }
      set
      {
        if (base.Entity != null)
        {
          this.OnInspectionIdChanging(ref value);
          if (!object.Equals((this.Entity.InspectionId), value))
          {
            this.Entity.InspectionId = value;
            this.AddConditionalIsDirty();
            this.OnInspectionIdChanged();
          }
          this.RaisePropertyChanged<string>(() => this.InspectionId);
        }
      }
    }

    /// <summary>
    /// Becomes the single entry of InspectionTypeList in NavigateToInspection; a null here still
    /// yields a one-item list holding null.
    /// </summary>
    public string InspectionTypeId
    {
      get { return (base.Entity != null) ? base.Entity.InspectionTypeId : null; }
      set
      {
        if (base.Entity != null)
        {
          this.OnInspectionTypeIdChanging(ref value);
          if (!object.Equals((this.Entity.InspectionTypeId), value))
          {
            this.Entity.InspectionTypeId = value;
            this.AddConditionalIsDirty();
            this.OnInspectionTypeIdChanged();
          }
          this.RaisePropertyChanged<string>(() => this.InspectionTypeId);
        }
      }
    }

    public string InspectionType
    {
      get { return (base.Entity != null) ? base.Entity.InspectionType : null; }
      set
      {
        if (base.Entity != null)
        {
          this.OnInspectionTypeChanging(ref value);
          if (!object.Equals((this.Entity.InspectionType), value))
          {
            this.Entity.InspectionType = value;
            this.AddConditionalIsDirty();
            this.OnInspectionTypeChanged();
          }
          this.RaisePropertyChanged<string>(() => this.InspectionType);
        }
      }
    }

    /// <summary>
    /// object.Equals on boxed DateTime? compares the values, so two nulls or two equal dates count
    /// as unchanged. Both navigation methods pass this same value as the first and second arguments
    /// of the parameters constructor.
    /// </summary>
    public DateTime? InspectionDoneDate
    {
      get { return (base.Entity != null) ? base.Entity.InspectionDoneDate : null; }
      set
      {
        if (base.Entity != null)
        {
          this.OnInspectionDoneDateChanging(ref value);
          if (!object.Equals((this.Entity.InspectionDoneDate), value))
          {
            this.Entity.InspectionDoneDate = value;
            this.AddConditionalIsDirty();
            this.OnInspectionDoneDateChanged();
          }
          this.RaisePropertyChanged<DateTime?>(() => this.InspectionDoneDate);
        }
      }
    }

    /// <summary>
    /// Drives finding navigation: NavigateToSelectedFinding forwards it and sets the finding-tab
    /// flag only when it holds non-blank text.
    /// </summary>
    public string FindingId
    {
      get { return (base.Entity != null) ? base.Entity.FindingId : null; }
      set
      {
        if (base.Entity != null)
        {
          this.OnFindingIdChanging(ref value);
          if (!object.Equals((this.Entity.FindingId), value))
          {
            this.Entity.FindingId = value;
            this.AddConditionalIsDirty();
            this.OnFindingIdChanged();
          }
          this.RaisePropertyChanged<string>(() => this.FindingId);
        }
      }
    }

    public string VesRefNo
    {
      get { return (base.Entity != null) ? base.Entity.VesRefNo : null; }
      set
      {
        if (base.Entity != null)
        {
          this.OnVesRefNoChanging(ref value);
          if (!object.Equals((this.Entity.VesRefNo), value))
          {
            this.Entity.VesRefNo = value;
            this.AddConditionalIsDirty();
            this.OnVesRefNoChanged();
          }
          this.RaisePropertyChanged<string>(() => this.VesRefNo);
        }
      }
    }

    public string ChapterInspRefNo
    {
      get { return (base.Entity != null) ? base.Entity.ChapterInspRefNo : null; }
      set
      {
        if (base.Entity != null)
        {
          this.OnChapterInspRefNoChanging(ref value);
          if (!object.Equals((this.Entity.ChapterInspRefNo), value))
          {
            this.Entity.ChapterInspRefNo = value;
            this.AddConditionalIsDirty();
            this.OnChapterInspRefNoChanged();
          }
          this.RaisePropertyChanged<string>(() => this.ChapterInspRefNo);
        }
      }
    }

    public DateTime? FindingDueDate
    {
      get { return (base.Entity != null) ? base.Entity.FindingDueDate : null; }
      set
      {
        if (base.Entity != null)
        {
          this.OnFindingDueDateChanging(ref value);
          if (!object.Equals((this.Entity.FindingDueDate), value))
          {
            this.Entity.FindingDueDate = value;
            this.AddConditionalIsDirty();
            this.OnFindingDueDateChanged();
          }
          this.RaisePropertyChanged<DateTime?>(() => this.FindingDueDate);
        }
      }
    }

    public string FindingDescription
    {
      get { return (base.Entity != null) ? base.Entity.FindingDescription : null; }
      set
      {
        if (base.Entity != null)
        {
          this.OnFindingDescriptionChanging(ref value);
          if (!object.Equals((this.Entity.FindingDescription), value))
          {
            this.Entity.FindingDescription = value;
            this.AddConditionalIsDirty();
            this.OnFindingDescriptionChanged();
          }
          this.RaisePropertyChanged<string>(() => this.FindingDescription);
        }
      }
    }

    public string CorrectionActionAssignedTo
    {
      get { return (base.Entity != null) ? base.Entity.CorrectionActionAssignedTo : null; }
      set
      {
        if (base.Entity != null)
        {
          this.OnCorrectionActionAssignedToChanging(ref value);
          if (!object.Equals((this.Entity.CorrectionActionAssignedTo), value))
          {
            this.Entity.CorrectionActionAssignedTo = value;
            this.AddConditionalIsDirty();
            this.OnCorrectionActionAssignedToChanged();
          }
          this.RaisePropertyChanged<string>(() => this.CorrectionActionAssignedTo);
        }
      }
    }

    public string ActionId
    {
      get { return (base.Entity != null) ? base.Entity.ActionId : null; }
      set
      {
        if (base.Entity != null)
        {
          this.OnActionIdChanging(ref value);
          if (!object.Equals((this.Entity.ActionId), value))
          {
            this.Entity.ActionId = value;
            this.AddConditionalIsDirty();
            this.OnActionIdChanged();
          }
          this.RaisePropertyChanged<string>(() => this.ActionId);
        }
      }
    }

    public DateTime? ActionDate
    {
      get { return (base.Entity != null) ? base.Entity.ActionDate : null; }
      set
      {
        if (base.Entity != null)
        {
          this.OnActionDateChanging(ref value);
          if (!object.Equals((this.Entity.ActionDate), value))
          {
            this.Entity.ActionDate = value;
            this.AddConditionalIsDirty();
            this.OnActionDateChanged();
          }
          this.RaisePropertyChanged<DateTime?>(() => this.ActionDate);
        }
      }
    }

    public string ActionDetail
    {
      get { return (base.Entity != null) ? base.Entity.ActionDetail : null; }
      set
      {
        if (base.Entity != null)
        {
          this.OnActionDetailChanging(ref value);
          if (!object.Equals((this.Entity.ActionDetail), value))
          {
            this.Entity.ActionDetail = value;
            this.AddConditionalIsDirty();
            this.OnActionDetailChanged();
          }
          this.RaisePropertyChanged<string>(() => this.ActionDetail);
        }
      }
    }

    public string ActionReportedBy
    {
      get { return (base.Entity != null) ? base.Entity.ActionReportedBy : null; }
      set
      {
        if (base.Entity != null)
        {
          this.OnActionReportedByChanging(ref value);
          if (!object.Equals((this.Entity.ActionReportedBy), value))
          {
            this.Entity.ActionReportedBy = value;
            this.AddConditionalIsDirty();
            this.OnActionReportedByChanged();
          }
          this.RaisePropertyChanged<string>(() => this.ActionReportedBy);
        }
      }
    }

    /// <summary>
    /// Non-nullable flag, so with no entity the getter yields false rather than null, and the
    /// setter still does nothing.
    /// </summary>
    public bool IsFindingOverDue
    {
      get { return (base.Entity != null) ? base.Entity.IsFindingOverDue : false; }
      set
      {
        if (base.Entity != null)
        {
          this.OnIsFindingOverDueChanging(ref value);
          // Booleans are boxed for object.Equals, which compares their values, so writing true
          // over true changes nothing except raising the notification.
          if (!object.Equals((this.Entity.IsFindingOverDue), value))
          {
            this.Entity.IsFindingOverDue = value;
            this.AddConditionalIsDirty();
            this.OnIsFindingOverDueChanged();
          }
          this.RaisePropertyChanged<bool>(() => this.IsFindingOverDue);
        }
      }
    }

    public bool IsFindingOutstanding
    {
      get { return (base.Entity != null) ? base.Entity.IsFindingOutstanding : false; }
      set
      {
        if (base.Entity != null)
        {
          this.OnIsFindingOutstandingChanging(ref value);
          if (!object.Equals((this.Entity.IsFindingOutstanding), value))
          {
            this.Entity.IsFindingOutstanding = value;
            this.AddConditionalIsDirty();
            this.OnIsFindingOutstandingChanged();
          }
          this.RaisePropertyChanged<bool>(() => this.IsFindingOutstanding);
        }
      }
    }
    /// <summary>
    /// Backing field for the lazily built command; it stays null until the property is first read.
    /// </summary>
    private RelayCommand _navigateToInspectionCommand;
    public RelayCommand NavigateToInspectionCommand
    {
        get
        {
            // Creates the command on first access and caches it, so every binding gets the same
            // instance. With no can-execute delegate, MvvmLight's RelayCommand always reports that
            // it can execute.
            return _navigateToInspectionCommand
                ?? (_navigateToInspectionCommand = new RelayCommand(NavigateToInspection));
        }
    }

    #endregion
    
    #region Protected Readonly Properties    

    #endregion
    
    #region Protected Read-Write Properties

    /// <summary>
    /// Cache for the finding command, filled on the first read of NavigateToFindingCommand.
    /// </summary>
    private RelayCommand _navigateToFindingCommand;

    public RelayCommand NavigateToFindingCommand
    {
      get
      {
        // Same lazy caching as the inspection command; this one runs NavigateToSelectedFinding.
        return _navigateToFindingCommand
              ?? (_navigateToFindingCommand = new RelayCommand(NavigateToSelectedFinding));
      }
    }


    #endregion
    
    #endregion
    #region Methods   
    /// <summary>
    /// Navigate to inspection and select Finding tab
    /// </summary>
    private void NavigateToInspection()
    {
      // below contract added to tackle inspection navigation from inspection outstanding finding
      InspectionsStartParameters currentInspectionsStartParameters =
               new InspectionsStartParameters(InspectionDoneDate, InspectionDoneDate, VesselId, InspectionId, InspectionsFilter.Me,
               new UserMenuItem() { UserMenuItemType = UserMenuItemType.Vessel, Identifier = VesselId });
      currentInspectionsStartParameters.InspectionId = InspectionId;
      // Restricts the type list to this record's type only. Unlike NavigateToSelectedFinding, this
      // method sets neither FindingId nor IsFindingTabSelected, so those keep whatever the
      // constructor leaves in them.
      currentInspectionsStartParameters.InspectionTypeList = new List<string>() { InspectionTypeId };

      // Navigates using the values read when the command executes, not when the command was
      // created.
      VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(currentInspectionsStartParameters);
    }
    /// <summary>
    /// Navigate to inspection and select finding tab 
    /// </summary>
    private void NavigateToSelectedFinding()
    {
      // below contract added to tackle inspection navigation from inspection outstanding finding
      InspectionsStartParameters currentInspectionsStartParameters =
        new InspectionsStartParameters(InspectionDoneDate, InspectionDoneDate, VesselId, InspectionId, InspectionsFilter.Me,
          new UserMenuItem() { UserMenuItemType = UserMenuItemType.Vessel, Identifier = VesselId });
      currentInspectionsStartParameters.InspectionId = InspectionId;
      currentInspectionsStartParameters.FindingId = FindingId;
      // Sets the tab flag only for non-blank ids: "F1" gives true, while null, "" or "   " give
      // false. The id itself is still passed unchanged on the line above.
      currentInspectionsStartParameters.IsFindingTabSelected = !string.IsNullOrWhiteSpace(FindingId);
      // Unlike NavigateToInspection, no InspectionTypeList is set before navigating.
      VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(currentInspectionsStartParameters);
    }

    #region  OnPropertyChange  Partial Methods

 
    /// <summary>
    /// Under C# rules, a partial hook without an implementing body is removed along with its calls.
    /// The ref value then passes through unchanged and the Changed call does nothing.
    /// </summary>
    partial void OnVesselIdChanging(ref string value);
    partial void OnVesselIdChanged();
 
    partial void OnInspectionIdChanging(ref string value);
    partial void OnInspectionIdChanged();
 
    partial void OnInspectionTypeIdChanging(ref string value);
    partial void OnInspectionTypeIdChanged();
 
    partial void OnInspectionTypeChanging(ref string value);
    partial void OnInspectionTypeChanged();
 
    partial void OnInspectionDoneDateChanging(ref DateTime? value);
    partial void OnInspectionDoneDateChanged();
 
    partial void OnFindingIdChanging(ref string value);
    partial void OnFindingIdChanged();
 
    partial void OnVesRefNoChanging(ref string value);
    partial void OnVesRefNoChanged();
 
    partial void OnChapterInspRefNoChanging(ref string value);
    partial void OnChapterInspRefNoChanged();
 
    partial void OnFindingDueDateChanging(ref DateTime? value);
    partial void OnFindingDueDateChanged();
 
    partial void OnFindingDescriptionChanging(ref string value);
    partial void OnFindingDescriptionChanged();
 
    partial void OnCorrectionActionAssignedToChanging(ref string value);
    partial void OnCorrectionActionAssignedToChanged();
 
    partial void OnActionIdChanging(ref string value);
    partial void OnActionIdChanged();
 
    partial void OnActionDateChanging(ref DateTime? value);
    partial void OnActionDateChanged();
 
    partial void OnActionDetailChanging(ref string value);
    partial void OnActionDetailChanged();
 
    partial void OnActionReportedByChanging(ref string value);
    partial void OnActionReportedByChanged();
 
    partial void OnIsFindingOverDueChanging(ref bool value);
    partial void OnIsFindingOverDueChanged();
 
    partial void OnIsFindingOutstandingChanging(ref bool value);
    partial void OnIsFindingOutstandingChanged();



    #endregion
    #endregion
  }
}
