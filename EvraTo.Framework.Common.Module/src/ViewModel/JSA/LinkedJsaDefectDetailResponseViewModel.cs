/*
 * Wraps a linked JSA defect detail response for binding. Each of its twelve properties reads from
 * the entity, returning null when there is none, and writes back through one shared pattern. A
 * setter does nothing without an entity; otherwise it passes the value to a Changing hook that may
 * replace it. Only if the result differs from the stored value does it write it, mark the wrapper
 * dirty and call the Changed hook, while the property change is raised on every set that has an
 * entity. A command opens the linked defect in the defect editor.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Marine.JSA;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.JSA
{
    public partial class LinkedJsaDefectDetailResponseViewModel : BaseEntityWrapper<LinkedJsaDefectDetailResponse>
    {
        #region Declarations
        #endregion

        #region public properties (wrapper)
        /// <summary>
        /// Example: with no entity, reads return null and writes are dropped without any
        /// notification.
        /// </summary>
        public string DefectNo
        {
            get
            {
                return Entity != null ? Entity.DefectNo : null;
            }
            set
            {
                if (Entity != null)
                {
                    // The hook runs before the comparison, so a hook that rewrites the value to
                    // the stored one prevents both the write and the dirty mark.
                    OnDefectNoChanging(ref value);
                    // Object.Equals treats two nulls as equal and compares strings by value,
                    // case-sensitively.
                    if (!Object.Equals(Entity.DefectNo, value))
                    {
                        Entity.DefectNo = value;
                        // AddConditionalIsDirty is reached only on a real change.
                        AddConditionalIsDirty();
                        OnDefectNoChanged();
                    }
                    // Sits outside the change check, so bindings refresh even when the same value
                    // is set again.
                    RaisePropertyChanged(() => DefectNo);
                }
            }
        }
        public string DefectTitle
        {
            get
            {
                return Entity != null ? Entity.DefectTitle : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnDefectTitleChanging(ref value);
                    if (!Object.Equals(Entity.DefectTitle, value))
                    {
                        Entity.DefectTitle = value;
                        AddConditionalIsDirty();
                        OnDefectTitleChanged();
                    }
                    RaisePropertyChanged(() => DefectTitle);
                }
            }
        }
        /// <summary>
        /// Nullable date: null when there is no entity or no date stored.
        /// </summary>
        public DateTime? CurrentDueDate
        {
            get
            {
                return Entity == null ? null : Entity.CurrentDueDate;
            }
            set
            {
                if (Entity != null)
                {
                    OnCurrentDueDateChanging(ref value);
                    // Nullable dates compare by value, so setting the same date and time again is
                    // not a change, while moving it by one second is.
                    if (!Object.Equals(Entity.CurrentDueDate, value))
                    {
                        Entity.CurrentDueDate = value;
                        AddConditionalIsDirty();
                        OnCurrentDueDateChanged();
                    }
                    RaisePropertyChanged(() => CurrentDueDate);
                }
            }
        }
        public DateTime? DateCompleted
        {
            get
            {
                return Entity == null ? null : Entity.DateCompleted;
            }
            set
            {
                if (Entity != null)
                {
                    OnDateCompletedChanging(ref value);
                    // Clearing a set date to null counts as a change and marks the wrapper dirty.
                    if (!Object.Equals(Entity.DateCompleted, value))
                    {
                        Entity.DateCompleted = value;
                        AddConditionalIsDirty();
                        OnDateCompletedChanged();
                    }
                    RaisePropertyChanged(() => DateCompleted);
                }
            }
        }
        public string PlannedFor
        {
            get
            {
                return Entity != null ? Entity.PlannedFor : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnPlannedForChanging(ref value);
                    if (!Object.Equals(Entity.PlannedFor, value))
                    {
                        Entity.PlannedFor = value;
                        AddConditionalIsDirty();
                        OnPlannedForChanged();
                    }
                    RaisePropertyChanged(() => PlannedFor);
                }
            }
        }
        public string DefectStatus
        {
            get
            {
                return Entity != null ? Entity.DefectStatus : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnDefectStatusChanging(ref value);
                    if (!Object.Equals(Entity.DefectStatus, value))
                    {
                        Entity.DefectStatus = value;
                        AddConditionalIsDirty();
                        OnDefectStatusChanged();
                    }
                    RaisePropertyChanged(() => DefectStatus);
                }
            }
        }
        public string DefectId
        {
            get
            {
                return Entity != null ? Entity.DefectId : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnDefectIdChanging(ref value);
                    // DefectId is one of the values the view command passes on, so changing it
                    // changes which defect opens.
                    if (!Object.Equals(Entity.DefectId, value))
                    {
                        Entity.DefectId = value;
                        AddConditionalIsDirty();
                        OnDefectIdChanged();
                    }
                    RaisePropertyChanged(() => DefectId);
                }
            }
        }
        /// <summary>
        /// Nullable count, so null and 0 are different values.
        /// </summary>
        public int? RequisitionCount
        {
            get
            {
                return Entity == null ? null : Entity.RequisitionCount;
            }
            set
            {
                if (Entity != null)
                {
                    OnRequisitionCountChanging(ref value);
                    // Example: changing null to 0 writes the value, marks the wrapper dirty and
                    // calls the Changed hook, while setting 0 over 0 only raises the property
                    // change.
                    if (!Object.Equals(Entity.RequisitionCount, value))
                    {
                        Entity.RequisitionCount = value;
                        AddConditionalIsDirty();
                        OnRequisitionCountChanged();
                    }
                    RaisePropertyChanged(() => RequisitionCount);
                }
            }
        }
        public string AccCode
        {
            get
            {
                return Entity != null ? Entity.AccCode : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnAccCodeChanging(ref value);
                    if (!Object.Equals(Entity.AccCode, value))
                    {
                        Entity.AccCode = value;
                        AddConditionalIsDirty();
                        OnAccCodeChanged();
                    }
                    RaisePropertyChanged(() => AccCode);
                }
            }
        }
        public string Priority
        {
            get
            {
                return Entity != null ? Entity.Priority : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnPriorityChanging(ref value);
                    if (!Object.Equals(Entity.Priority, value))
                    {
                        Entity.Priority = value;
                        AddConditionalIsDirty();
                        OnPriorityChanged();
                    }
                    RaisePropertyChanged(() => Priority);
                }
            }
        }
        /// <summary>
        /// Stored as text on the entity and passed through unchanged.
        /// </summary>
        public string StatusColor
        {
            get
            {
                return Entity != null ? Entity.StatusColor : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnStatusColorChanging(ref value);
                    if (!Object.Equals(Entity.StatusColor, value))
                    {
                        Entity.StatusColor = value;
                        AddConditionalIsDirty();
                        OnStatusColorChanged();
                    }
                    RaisePropertyChanged(() => StatusColor);
                }
            }
        }
        /// <summary>
        /// Also passed to the defect editor when the command runs.
        /// </summary>
        public string VesselId
        {
            get
            {
                return Entity != null ? Entity.VesselId : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnVesselIdChanging(ref value);
                    if (!Object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        #endregion

        #region public properties (OTHER)
        /// <summary>
        /// Created on first read with no can-execute check, so it is always enabled.
        /// </summary>
        private GalaSoft.MvvmLight.Command.RelayCommand _viewDefectDetailsCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand ViewDefectDetailsCommand
        {
            get { return _viewDefectDetailsCommand ?? (_viewDefectDetailsCommand = new GalaSoft.MvvmLight.Command.RelayCommand(ViewDefectDetails)); }
        }
        #endregion

        #region constructors
        /// <summary>
        /// Starts with a new empty entity, then calls OnCreated and OnInitialised in that order.
        /// </summary>
        public LinkedJsaDefectDetailResponseViewModel(INavigationContext context, Boolean isStartMarkingDirty)
            : base(new LinkedJsaDefectDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();

            OnInitialised();
        }
        #endregion

        /// <summary>
        /// Opens the add/edit defect view for this row's ID, VesselId and DefectId. The form name
        /// is the global DefectFormName, or Constant.Tec01 when the settings are missing or that
        /// name is blank.
        /// </summary>
        private void ViewDefectDetails()
        {
            VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefect(NavigationContext, ID, null, null, VesselId, null, DefectId, VMService.ModuleService.GlobalSettings == null || string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.DefectFormName) ? Constant.Tec01 : VMService.ModuleService.GlobalSettings.DefectFormName);
        }


        /// <summary>
        /// Hooks called by the setters above; a hook with no implementing part in this class does
        /// nothing.
        /// </summary>
        partial void OnDefectNoChanging(ref string value);
        partial void OnDefectNoChanged();
        partial void OnDefectTitleChanging(ref string value);
        partial void OnDefectTitleChanged();
        partial void OnCurrentDueDateChanging(ref DateTime? value);
        partial void OnCurrentDueDateChanged();
        partial void OnDateCompletedChanging(ref DateTime? value);
        partial void OnDateCompletedChanged();
        partial void OnPlannedForChanging(ref string value);
        partial void OnPlannedForChanged();
        partial void OnDefectStatusChanging(ref string value);
        partial void OnDefectStatusChanged();
        partial void OnDefectIdChanging(ref string value);
        partial void OnDefectIdChanged();
        partial void OnRequisitionCountChanging(ref int? value);
        partial void OnRequisitionCountChanged();
        partial void OnAccCodeChanging(ref string value);
        partial void OnAccCodeChanged();
        partial void OnPriorityChanging(ref string value);
        partial void OnPriorityChanged();
        partial void OnStatusColorChanging(ref string value);
        partial void OnStatusColorChanged();
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();

        /// <summary>
        /// Wraps an existing entity and calls neither OnCreated nor OnInitialised; it differs from
        /// the other constructor in the third base argument.
        /// </summary>
        public LinkedJsaDefectDetailResponseViewModel(LinkedJsaDefectDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
    }
}
