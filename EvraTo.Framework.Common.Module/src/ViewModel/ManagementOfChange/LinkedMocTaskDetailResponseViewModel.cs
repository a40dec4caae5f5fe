/*
 * Wraps a LinkedMocTaskDetailResponse entity, exposing a linked task's fields for binding. Every
 * setter follows one pattern: it does nothing while Entity is null, and it lets a partial Changing
 * hook adjust the value. Only on a real change does it store the value, flag the wrapper through
 * AddConditionalIsDirty and call the Changed hook. StatusKPI is held on the wrapper itself, and
 * SetStatusKPI sets it from StatusId. NavigateManagementOfChangeDetailsCommand opens the details
 * screen focused on this task, passing VesselId, ModId and MtdId read through the same getters.
 */
#region Namespaces

using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.ManagementOfChange;
using EvraTo.Framework.Common.ViewModel;

using EvraTo.Framework.Common.Services;
#endregion Namespaces

namespace EvraTo.Framework.Common.Module.ViewModel.ManagementOfChange
{
    public partial class LinkedMocTaskDetailResponseViewModel : BaseEntityWrapper<LinkedMocTaskDetailResponse>
    {
        #region Properties

        public string MtdId
        {
            get
            {
                return Entity != null ? Entity.MtdId : null;
            }
            set
            {
                if (Entity == null)
                    return;
                // The hook may replace value before it is compared, so the value stored and
                // announced is the hook's result, not necessarily what the caller passed.
                OnMtdIdChanging(ref value);
                if (!object.Equals(Entity.MtdId, value))
                {
                    Entity.MtdId = value;
                    // Every setter in this wrapper calls AddConditionalIsDirty and none calls
                    // AddIsDirty, unlike the Comment and SsmId setters of the approval request
                    // wrapper.
                    AddConditionalIsDirty();
                    OnMtdIdChanged();
                }
                RaisePropertyChanged(() => MtdId);
            }
        }
        public string ModId
        {
            get
            {
                return Entity != null ? Entity.ModId : null;
            }
            set
            {
                if (Entity == null)
                    return;
                OnModIdChanging(ref value);
                if (!object.Equals(Entity.ModId, value))
                {
                    Entity.ModId = value;
                    AddConditionalIsDirty();
                    OnModIdChanged();
                }
                RaisePropertyChanged(() => ModId);
            }
        }
        public string VesselId
        {
            get
            {
                // Returns null while Entity is null, and that null is what the navigation command
                // then passes as VesselId.
                return Entity != null ? Entity.VesselId : null;
            }
            set
            {
                if (Entity == null)
                    return;
                OnVesselIdChanging(ref value);
                if (!object.Equals(Entity.VesselId, value))
                {
                    Entity.VesselId = value;
                    AddConditionalIsDirty();
                    OnVesselIdChanged();
                }
                RaisePropertyChanged(() => VesselId);
            }
        }
        public string MocName
        {
            get
            {
                return Entity != null ? Entity.MocName : null;
            }
            set
            {
                if (Entity == null)
                    return;
                OnMocNameChanging(ref value);
                // Strings compare by content and case, so changing "Pump" to "pump" counts as a
                // change, is stored and marks the wrapper dirty.
                if (!object.Equals(Entity.MocName, value))
                {
                    Entity.MocName = value;
                    AddConditionalIsDirty();
                    OnMocNameChanged();
                }
                RaisePropertyChanged(() => MocName);
            }
        }
        public string TaskDescription
        {
            get
            {
                return Entity != null ? Entity.TaskDescription : null;
            }
            set
            {
                if (Entity == null)
                    return;
                OnTaskDescriptionChanging(ref value);
                if (!object.Equals(Entity.TaskDescription, value))
                {
                    Entity.TaskDescription = value;
                    AddConditionalIsDirty();
                    OnTaskDescriptionChanged();
                }
                RaisePropertyChanged(() => TaskDescription);
            }
        }
        public Nullable<System.DateTime> TaskStartDate
        {
            get
            {
                return Entity == null ? default(Nullable<System.DateTime>) : Entity.TaskStartDate;
            }
            set
            {
                if (Entity == null)
                    return;
                OnTaskStartDateChanging(ref value);
                // Boxed DateTime values compare by ticks only, so a date with the same ticks but a
                // different Kind (Utc against Local) counts as unchanged and is not stored; two
                // nulls also count as equal.
                if (!object.Equals(Entity.TaskStartDate, value))
                {
                    Entity.TaskStartDate = value;
                    AddConditionalIsDirty();
                    OnTaskStartDateChanged();
                }
                RaisePropertyChanged(() => TaskStartDate);
            }
        }
        public Nullable<System.DateTime> TaskEndDate
        {
            get
            {
                // With no entity the getter returns null, not DateTime.MinValue, because the
                // default of a nullable date is null.
                return Entity == null ? default(Nullable<System.DateTime>) : Entity.TaskEndDate;
            }
            set
            {
                if (Entity == null)
                    return;
                OnTaskEndDateChanging(ref value);
                if (!object.Equals(Entity.TaskEndDate, value))
                {
                    Entity.TaskEndDate = value;
                    AddConditionalIsDirty();
                    OnTaskEndDateChanged();
                }
                RaisePropertyChanged(() => TaskEndDate);
            }
        }
        public string Originator
        {
            get
            {
                return Entity != null ? Entity.Originator : null;
            }
            set
            {
                if (Entity == null)
                    return;
                OnOriginatorChanging(ref value);
                if (!object.Equals(Entity.Originator, value))
                {
                    Entity.Originator = value;
                    AddConditionalIsDirty();
                    OnOriginatorChanged();
                }
                RaisePropertyChanged(() => Originator);
            }
        }
        public string ReferenceNo
        {
            get
            {
                return Entity != null ? Entity.ReferenceNo : null;
            }
            set
            {
                if (Entity == null)
                    return;
                OnReferenceNoChanging(ref value);
                // object.Equals keeps an empty string and null apart, so clearing "" to null is
                // stored and marks the wrapper dirty.
                if (!object.Equals(Entity.ReferenceNo, value))
                {
                    Entity.ReferenceNo = value;
                    AddConditionalIsDirty();
                    OnReferenceNoChanged();
                }
                RaisePropertyChanged(() => ReferenceNo);
            }
        }
        public string StatusId
        {
            get
            {
                return Entity != null ? Entity.StatusId : null;
            }
            set
            {
                if (Entity == null)
                    return;
                OnStatusIdChanging(ref value);
                if (!object.Equals(Entity.StatusId, value))
                {
                    Entity.StatusId = value;
                    AddConditionalIsDirty();
                    OnStatusIdChanged();
                }
                RaisePropertyChanged(() => StatusId);
            }
        }
        public string StatusName
        {
            get
            {
                return Entity != null ? Entity.StatusName : null;
            }
            set
            {
                if (Entity == null)
                    return;
                OnStatusNameChanging(ref value);
                if (!object.Equals(Entity.StatusName, value))
                {
                    Entity.StatusName = value;
                    AddConditionalIsDirty();
                    OnStatusNameChanged();
                }
                RaisePropertyChanged(() => StatusName);
            }
        }
        public string StatusColor
        {
            get
            {
                return Entity != null ? Entity.StatusColor : null;
            }
            set
            {
                if (Entity == null)
                    return;
                OnStatusColorChanging(ref value);
                if (!object.Equals(Entity.StatusColor, value))
                {
                    Entity.StatusColor = value;
                    AddConditionalIsDirty();
                    OnStatusColorChanged();
                }
                RaisePropertyChanged(() => StatusColor);
            }
        }

        /// <summary>
        /// Derived from StatusId by SetStatusKPI and kept on the view model only, so it is not
        /// stored on the entity and does not mark it dirty.
        /// </summary>
        private KPI _statusKPI;
        public KPI StatusKPI
        {
            // Set stores the value and raises the change notice only when the new KPI differs from
            // the current one, so assigning the same colour twice raises nothing the second time.
            get { return _statusKPI; }
            set { Set(() => StatusKPI, ref _statusKPI, value); }
        }
        #endregion Properties

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="LinkedMocTaskDetailResponseViewModel"/> class.
        /// </summary>
        public LinkedMocTaskDetailResponseViewModel(Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new LinkedMocTaskDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            // This constructor wraps a new entity and runs both hooks; the constructor that takes
            // an existing entity, at the end of the class, runs neither.
            OnCreated();
            OnInitialised();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Maps the status to a colour: New and Implemented are green, Incomplete red,
        /// ExpiredPendingFurtherAction grey, and the other listed statuses yellow. A blank or
        /// unlisted status leaves the previous colour in place rather than clearing it.
        /// </summary>
        private void SetStatusKPI()
        {
            // The == comparisons below are ordinal and case sensitive, so a StatusId that matches
            // a key only when case is ignored falls through every branch.
            if (!string.IsNullOrWhiteSpace(StatusId))
            {
                // Branches are tested top to bottom and each calls GetKeyValue until one matches;
                // for example, Overdue is reached only after eleven lookups, and the first match
                // wins.
                if (StatusId == EnumsHelper.GetKeyValue(MOCStatus.VerifyTask))
                {
                    StatusKPI = KPI.Yellow;
                }
                else if (StatusId == EnumsHelper.GetKeyValue(MOCStatus.PendingApproval))
                {
                    StatusKPI = KPI.Yellow;
                }
                else if (StatusId == EnumsHelper.GetKeyValue(MOCStatus.Incomplete))
                {
                    // Incomplete is the only status that shows red.
                    StatusKPI = KPI.Red; ;
                }
                else if (StatusId == EnumsHelper.GetKeyValue(MOCStatus.Implemented))
                {
                    StatusKPI = KPI.Green;
                }
                else if (StatusId == EnumsHelper.GetKeyValue(MOCStatus.ApprovedWithChanges))
                {
                    StatusKPI = KPI.Yellow;
                }
                else if (StatusId == EnumsHelper.GetKeyValue(MOCStatus.Updated))
                {
                    StatusKPI = KPI.Yellow;
                }
                else if (StatusId == EnumsHelper.GetKeyValue(MOCStatus.CheckCompleted))
                {
                    StatusKPI = KPI.Yellow;
                }
                else if (StatusId == EnumsHelper.GetKeyValue(MOCStatus.InProgress))
                {
                    StatusKPI = KPI.Yellow;
                }
                else if (StatusId == EnumsHelper.GetKeyValue(MOCStatus.New))
                {
                    StatusKPI = KPI.Green;
                }
                else if (StatusId == EnumsHelper.GetKeyValue(MOCStatus.ExpiredPendingFurtherAction))
                {
                    StatusKPI = KPI.Grey;
                }
                else if (StatusId == EnumsHelper.GetKeyValue(MOCStatus.Overdue))
                {
                    StatusKPI = KPI.Yellow;
                }
            }
        }
        #endregion

        #region Commands

        private RelayCommand _navigateManagementOfChangeDetailsCommand;
        public RelayCommand NavigateManagementOfChangeDetailsCommand
        {
            get
            {
                // Created on first read and reused afterwards, so every binding shares one
                // instance; with no CanExecute delegate the command is always enabled.
                return _navigateManagementOfChangeDetailsCommand ?? (_navigateManagementOfChangeDetailsCommand = new RelayCommand(NavigateManagementOfChangeDetails));
            }
        }

        private void NavigateManagementOfChangeDetails()
        {
            // The details screen opens on its task tab with this task selected; VesselName is
            // passed as null.
            Dictionary<string, object> parameter = new Dictionary<string, object>();
            // Dictionary.Add throws on a repeated key; each of the six keys here is added exactly
            // once.
            parameter.Add("VesselId", this.VesselId);
            parameter.Add("VesselName", null);
            parameter.Add("IsMOCTaskTabSelected", true);
            // ModId and MtdId are read through the getters, so either one is passed as null when
            // Entity or that field is null.
            parameter.Add("ModId", this.ModId);
            parameter.Add("SelectedTaskId", this.MtdId);
            // Status filter for the details screen. It differs from the colour mapping: Incomplete
            // and ExpiredPendingFurtherAction are left out, and MoveToDraft, CancelVerfication and
            // DirectClose are added.
            List<string> List = new List<string>();
            // Twelve statuses are listed, and a new list is built on every call, so nothing the
            // receiving screen does to it carries over into the next navigation.
            List.Add(EnumsHelper.GetKeyValue(MOCStatus.VerifyTask));
            List.Add(EnumsHelper.GetKeyValue(MOCStatus.PendingApproval));
            List.Add(EnumsHelper.GetKeyValue(MOCStatus.Implemented));
            List.Add(EnumsHelper.GetKeyValue(MOCStatus.ApprovedWithChanges));
            List.Add(EnumsHelper.GetKeyValue(MOCStatus.Updated));
            List.Add(EnumsHelper.GetKeyValue(MOCStatus.CheckCompleted));
            List.Add(EnumsHelper.GetKeyValue(MOCStatus.InProgress));
            List.Add(EnumsHelper.GetKeyValue(MOCStatus.New));
            List.Add(EnumsHelper.GetKeyValue(MOCStatus.Overdue));
            List.Add(EnumsHelper.GetKeyValue(MOCStatus.MoveToDraft));
            List.Add(EnumsHelper.GetKeyValue(MOCStatus.CancelVerfication));
            List.Add(EnumsHelper.GetKeyValue(MOCStatus.DirectClose));
            // Stored as an object value whose runtime type is List<string>.
            parameter.Add("MocStatusIds", List);
            this.VMService.ModuleNavigationService.ManagementOfChange.ManagementOfChangeNavigationMOC(parameter);
        }

        #endregion
        /// <summary>
        /// Changing hooks receive the value by ref and run before the comparison; Changed hooks run
        /// only after a real change is stored. If no other part of the class implements one, calls
        /// to it do nothing and the value passes through untouched.
        /// </summary>
        partial void OnMtdIdChanging(ref string value);
        partial void OnMtdIdChanged();
        partial void OnModIdChanging(ref string value);
        partial void OnModIdChanged();
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnMocNameChanging(ref string value);
        partial void OnMocNameChanged();
        partial void OnTaskDescriptionChanging(ref string value);
        partial void OnTaskDescriptionChanged();
        partial void OnTaskStartDateChanging(ref Nullable<System.DateTime> value);
        partial void OnTaskStartDateChanged();
        partial void OnTaskEndDateChanging(ref Nullable<System.DateTime> value);
        partial void OnTaskEndDateChanged();
        partial void OnOriginatorChanging(ref string value);
        partial void OnOriginatorChanged();
        partial void OnReferenceNoChanging(ref string value);
        partial void OnReferenceNoChanged();
        partial void OnStatusIdChanging(ref string value);
        partial void OnStatusIdChanged();
        partial void OnStatusNameChanging(ref string value);
        partial void OnStatusNameChanged();
        partial void OnStatusColorChanging(ref string value);
        partial void OnStatusColorChanged();

        /// <summary>
        /// Wraps the given entity instead of creating one, and passes false where the other
        /// constructor passes true as the third base argument. It calls neither OnCreated nor
        /// OnInitialised, so no construction hooks run for an entity supplied this way.
        /// </summary>
        public LinkedMocTaskDetailResponseViewModel(LinkedMocTaskDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
    }
}
