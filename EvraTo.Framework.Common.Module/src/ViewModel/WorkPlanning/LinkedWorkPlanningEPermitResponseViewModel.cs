/*
 * Wraps a LinkedWorkPlanningEPermitResponse entity so a work-planning view can bind to a linked
 * e-permit. Each entity-backed property reads through to the entity and returns null when there is
 * none. Each setter runs a partial Changing hook, writes and marks dirty only on a real change,
 * runs the Changed hook, and then raises PropertyChanged. A few view-only properties keep their
 * state in private fields instead of the entity. SetStatusShortCode and SetStatusKPI turn the
 * MlaIdStatus key into a short code and a KPI colour, and ViewEpermitCommand opens the permit
 * detail screen in view mode.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.WorkPlanning
{
    public partial class LinkedWorkPlanningEPermitResponseViewModel : BaseEntityWrapper<LinkedWorkPlanningEPermitResponse>
    {
        #region Properties
        /// <summary>
        /// VmaId sets the setter pattern repeated by every entity-backed property below, so a
        /// change to the pattern must be made in each of them.
        /// </summary>
        public string VmaId
        {
            // With no entity attached, the getter yields null instead of throwing, so bindings can
            // read the wrapper before an entity is present.
            get { return Entity != null ? Entity.VmaId : null; }
            set
            {
                // A set while Entity is null is dropped without a trace: no hook runs, nothing is
                // marked dirty and no notification is raised.
                if (Entity != null)
                {
                    // The hook gets the value by ref, so an implementation can rewrite it before
                    // the comparison. Without an implementation the compiler removes the call.
                    OnVmaIdChanging(ref value);
                    // object.Equals accepts null on either side, so setting null over null counts
                    // as no change and leaves the dirty state alone.
                    if (!object.Equals(Entity.VmaId, value))
                    {
                        Entity.VmaId = value;
                        // Dirty marking happens only on a real change, and before the Changed
                        // hook, so the hook already sees the wrapper as dirty.
                        AddConditionalIsDirty();
                        OnVmaIdChanged();
                    }
                    // This is raised outside the equality check, so bindings refresh even when the
                    // value was unchanged or the hook rewrote it back to the current value.
                    this.RaisePropertyChanged(() => VmaId);
                }
            }
        }

        public string EphId
        {
            get { return Entity != null ? Entity.EphId : null; }
            set
            {
                if (Entity != null)
                {
                    OnEphIdChanging(ref value);
                    if (!object.Equals(Entity.EphId, value))
                    {
                        Entity.EphId = value;
                        AddConditionalIsDirty();
                        OnEphIdChanged();
                    }
                    this.RaisePropertyChanged(() => EphId);
                }
            }
        }

        public string EpmId
        {
            get { return Entity != null ? Entity.EpmId : null; }
            set
            {
                if (Entity != null)
                {
                    OnEpmIdChanging(ref value);
                    if (!object.Equals(Entity.EpmId, value))
                    {
                        Entity.EpmId = value;
                        AddConditionalIsDirty();
                        OnEpmIdChanged();
                    }
                    this.RaisePropertyChanged(() => EpmId);
                }
            }
        }

        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    OnVesselIdChanging(ref value);
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }
                    this.RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string FormName
        {
            get { return Entity != null ? Entity.FormName : null; }
            set
            {
                if (Entity != null)
                {
                    OnFormNameChanging(ref value);
                    if (!object.Equals(Entity.FormName, value))
                    {
                        Entity.FormName = value;
                        AddConditionalIsDirty();
                        OnFormNameChanged();
                    }
                    this.RaisePropertyChanged(() => FormName);
                }
            }
        }

        /// <summary>
        /// default(DateTime?) is null, so to a binding a missing entity looks the same as an unset
        /// date.
        /// </summary>
        public DateTime? ReportDate
        {
            get { return Entity != null ? Entity.ReportDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    OnReportDateChanging(ref value);
                    // Boxed DateTime values compare by ticks and ignore Kind. A value that differs
                    // only in Kind (for example Utc versus Local with the same ticks) counts as
                    // unchanged and is not written.
                    if (!object.Equals(Entity.ReportDate, value))
                    {
                        Entity.ReportDate = value;
                        AddConditionalIsDirty();
                        OnReportDateChanged();
                    }
                    this.RaisePropertyChanged(() => ReportDate);
                }
            }
        }

        public string ReportedBy
        {
            get { return Entity != null ? Entity.ReportedBy : null; }
            set
            {
                if (Entity != null)
                {
                    OnReportedByChanging(ref value);
                    if (!object.Equals(Entity.ReportedBy, value))
                    {
                        Entity.ReportedBy = value;
                        AddConditionalIsDirty();
                        OnReportedByChanged();
                    }
                    this.RaisePropertyChanged(() => ReportedBy);
                }
            }
        }

        public string WorkLocationName
        {
            get { return Entity != null ? Entity.WorkLocationName : null; }
            set
            {
                if (Entity != null)
                {
                    OnWorkLocationNameChanging(ref value);
                    if (!object.Equals(Entity.WorkLocationName, value))
                    {
                        Entity.WorkLocationName = value;
                        AddConditionalIsDirty();
                        OnWorkLocationNameChanged();
                    }
                    this.RaisePropertyChanged(() => WorkLocationName);
                }
            }
        }

        /// <summary>
        /// Each permit date is stored independently. Nothing here compares PermitFromDate with
        /// PermitToDate.
        /// </summary>
        public DateTime? PermitFromDate
        {
            get { return Entity != null ? Entity.PermitFromDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    OnPermitFromDateChanging(ref value);
                    if (!object.Equals(Entity.PermitFromDate, value))
                    {
                        Entity.PermitFromDate = value;
                        AddConditionalIsDirty();
                        OnPermitFromDateChanged();
                    }
                    this.RaisePropertyChanged(() => PermitFromDate);
                }
            }
        }

        public DateTime? PermitToDate
        {
            get { return Entity != null ? Entity.PermitToDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    OnPermitToDateChanging(ref value);
                    if (!object.Equals(Entity.PermitToDate, value))
                    {
                        Entity.PermitToDate = value;
                        AddConditionalIsDirty();
                        OnPermitToDateChanged();
                    }
                    this.RaisePropertyChanged(() => PermitToDate);
                }
            }
        }

        /// <summary>
        /// MlaIdStatus is the status key that SetStatusShortCode and SetStatusKPI compare against.
        /// This setter does not call either of them, so StatusShortCode and PermitStatusKPI change
        /// only when those methods run.
        /// </summary>
        public string MlaIdStatus
        {
            get { return Entity != null ? Entity.MlaIdStatus : null; }
            set
            {
                if (Entity != null)
                {
                    OnMlaIdStatusChanging(ref value);
                    if (!object.Equals(Entity.MlaIdStatus, value))
                    {
                        Entity.MlaIdStatus = value;
                        AddConditionalIsDirty();
                        OnMlaIdStatusChanged();
                    }
                    this.RaisePropertyChanged(() => MlaIdStatus);
                }
            }
        }

        /// <summary>
        /// StatusName and StatusColor are stored as given and are not derived from MlaIdStatus,
        /// unlike StatusShortCode and PermitStatusKPI.
        /// </summary>
        public string StatusName
        {
            get { return Entity != null ? Entity.StatusName : null; }
            set
            {
                if (Entity != null)
                {
                    OnStatusNameChanging(ref value);
                    if (!object.Equals(Entity.StatusName, value))
                    {
                        Entity.StatusName = value;
                        AddConditionalIsDirty();
                        OnStatusNameChanged();
                    }
                    this.RaisePropertyChanged(() => StatusName);
                }
            }
        }

        public string PermitNo
        {
            get { return Entity != null ? Entity.PermitNo : null; }
            set
            {
                if (Entity != null)
                {
                    OnPermitNoChanging(ref value);
                    if (!object.Equals(Entity.PermitNo, value))
                    {
                        Entity.PermitNo = value;
                        AddConditionalIsDirty();
                        OnPermitNoChanged();
                    }
                    this.RaisePropertyChanged(() => PermitNo);
                }
            }
        }

        public string StatusColor
        {
            get { return Entity != null ? Entity.StatusColor : null; }
            set
            {
                if (Entity != null)
                {
                    OnStatusColorChanging(ref value);
                    if (!object.Equals(Entity.StatusColor, value))
                    {
                        Entity.StatusColor = value;
                        AddConditionalIsDirty();
                        OnStatusColorChanged();
                    }
                    this.RaisePropertyChanged(() => StatusColor);
                }
            }
        }

        public string VlkIdAttribute
        {
            get { return Entity != null ? Entity.VlkIdAttribute : null; }
            set
            {
                if (Entity != null)
                {
                    OnVlkIdAttributeChanging(ref value);
                    if (!object.Equals(Entity.VlkIdAttribute, value))
                    {
                        Entity.VlkIdAttribute = value;
                        AddConditionalIsDirty();
                        OnVlkIdAttributeChanged();
                    }
                    this.RaisePropertyChanged(() => VlkIdAttribute);
                }
            }
        }

        public string Version
        {
            get { return Entity != null ? Entity.Version : null; }
            set
            {
                if (Entity != null)
                {
                    OnVersionChanging(ref value);
                    if (!object.Equals(Entity.Version, value))
                    {
                        Entity.Version = value;
                        AddConditionalIsDirty();
                        OnVersionChanged();
                    }
                    this.RaisePropertyChanged(() => Version);
                }
            }
        }

        public string ParentEpmId
        {
            get { return Entity != null ? Entity.ParentEpmId : null; }
            set
            {
                if (Entity != null)
                {
                    OnParentEpmIdChanging(ref value);
                    if (!object.Equals(Entity.ParentEpmId, value))
                    {
                        Entity.ParentEpmId = value;
                        AddConditionalIsDirty();
                        OnParentEpmIdChanged();
                    }
                    this.RaisePropertyChanged(() => ParentEpmId);
                }
            }
        }

        /// <summary>
        /// The value lives in the view model, not the entity. MvvmLight's Set raises
        /// PropertyChanged only when the value differs and never touches the dirty state.
        /// </summary>
        private string _workPlanningSharedSizeScope;
        public string WorkPlanningSharedSizeScope
        {
            get { return _workPlanningSharedSizeScope; }
            set { Set(() => WorkPlanningSharedSizeScope, ref _workPlanningSharedSizeScope, value); }
        }

        /// <summary>
        /// PermitStatusKPI has no setter. Only SetStatusKPI writes the field and raises the
        /// notification itself. Until that method runs, the field keeps the enum's default value.
        /// </summary>
        private KPI _permitStatusKPI;
        public KPI PermitStatusKPI
        {
            get { return _permitStatusKPI; }
        }

        /// <summary>
        /// StatusShortCode is public and settable, but it is not persisted to the entity and
        /// changing it does not mark the wrapper dirty.
        /// </summary>
        private string _statusShortCode;
        public string StatusShortCode
        {
            get { return _statusShortCode; }
            set
            {
                Set(() => StatusShortCode, ref _statusShortCode, value);
            }
        }
        #endregion

        #region Commands
        /// <summary>
        /// The command is created lazily on first read and then cached, so every binding gets the
        /// same instance. It has no CanExecute delegate, so it is always enabled.
        /// </summary>
        RelayCommand _viewEpermitCommand;
        public RelayCommand ViewEpermitCommand
        {
            get
            {
                return _viewEpermitCommand
                    ?? (_viewEpermitCommand = new RelayCommand(ViewVesselEpermit));
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Wraps an existing entity. Unlike the other constructor, this one does not run OnCreated
        /// or OnInitialised.
        /// </summary>
        public LinkedWorkPlanningEPermitResponseViewModel(LinkedWorkPlanningEPermitResponse entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
        }

        /// <summary>
        /// Creates a fresh empty entity and passes isStartMarkingDirty through to the base.
        /// OnCreated and OnInitialised run after the base constructor, so both hooks see the new
        /// entity in place.
        /// </summary>
        public LinkedWorkPlanningEPermitResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
                   : base(new LinkedWorkPlanningEPermitResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }
        #endregion

        #region Methods
        /// <summary>
        /// The key is compared against EnumsHelper.GetKeyValue of each status in turn, and the
        /// first match wins. For example, a key equal to the Rejected value yields "RJ". String ==
        /// is ordinal and case-sensitive. If nothing matches, including a null MlaIdStatus,
        /// StatusShortCode keeps its previous value and is not cleared.
        /// </summary>
        private void SetStatusShortCode()
        {
            if (MlaIdStatus == EnumsHelper.GetKeyValue(VesEPermitStatus.PendingforReview))
            {
                StatusShortCode = "PL";
            }
            else if (MlaIdStatus == EnumsHelper.GetKeyValue(VesEPermitStatus.Closed))
            {
                StatusShortCode = "C";
            }
            else if (MlaIdStatus == EnumsHelper.GetKeyValue(VesEPermitStatus.Rejected))
            {
                StatusShortCode = "RJ";
            }
            else if (MlaIdStatus == EnumsHelper.GetKeyValue(VesEPermitStatus.ApprovedwithComments))
            {
                StatusShortCode = "AP";
            }
            else if (MlaIdStatus == EnumsHelper.GetKeyValue(VesEPermitStatus.onHold))
            {
                StatusShortCode = "OP";
            }
            else if (MlaIdStatus == EnumsHelper.GetKeyValue(VesEPermitStatus.Approved))
            {
                StatusShortCode = "A";
            }
        }

        /// <summary>
        /// Approved and Closed both map to green and Rejected maps to red. Every other key maps to
        /// None, including PendingforReview, onHold, ApprovedwithComments and null. So Closed shows
        /// green even though its short code is "C".
        /// </summary>
        private void SetStatusKPI()
        {
            if (MlaIdStatus == EnumsHelper.GetKeyValue(VesEPermitStatus.Approved) ||
               MlaIdStatus == EnumsHelper.GetKeyValue(VesEPermitStatus.Closed))
            {
                _permitStatusKPI = KPI.GreenColor;
            }
            else if (MlaIdStatus == EnumsHelper.GetKeyValue(VesEPermitStatus.Rejected))
            {
                _permitStatusKPI = KPI.RedColor;
            }
            else
            {
                _permitStatusKPI = KPI.None;
            }
            // The notification is raised by hand because the field was assigned directly rather
            // than through Set. It fires on every call, even when the KPI did not change.
            RaisePropertyChanged(() => PermitStatusKPI);
        }

        /// <summary>
        /// Builds the navigation argument from the current properties. They return null when no
        /// entity is attached, so the target screen then receives null ids. The nested
        /// VesselEPermitResponse carries only EpmId and FormName, and EphId is passed as EPermitId.
        /// </summary>
        private void ViewVesselEpermit()
        {
            PMSNavigationParameter args = new PMSNavigationParameter()
            {
                ePermitResponse = new EvraTo.Framework.Common.Model.Marine.VesselEPermit.VesselEPermitResponse()
                {
                    EpmId = EpmId,
                    FormName = FormName
                },
                VesselId = VesselId,
                EPermitId = EphId,
                IsInViewMode = true
            };
            // Passes the argument to planned-maintenance navigation to open the add-detail screen.
            // The screen is read-only because IsInViewMode is true.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddVesselEPermitDetail(args);
        }
        #endregion
        /// <summary>
        /// Each entity-backed property above has one Changing/Changed pair declared here. Any pair
        /// without an implementation in another part of the class costs nothing, because its calls
        /// are removed at compile time.
        /// </summary>
        partial void OnVmaIdChanging(ref string value);
        partial void OnVmaIdChanged();
        partial void OnEphIdChanging(ref string value);
        partial void OnEphIdChanged();
        partial void OnEpmIdChanging(ref string value);
        partial void OnEpmIdChanged();
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnFormNameChanging(ref string value);
        partial void OnFormNameChanged();
        partial void OnReportDateChanging(ref DateTime? value);
        partial void OnReportDateChanged();
        partial void OnReportedByChanging(ref string value);
        partial void OnReportedByChanged();
        partial void OnWorkLocationNameChanging(ref string value);
        partial void OnWorkLocationNameChanged();
        partial void OnPermitFromDateChanging(ref DateTime? value);
        partial void OnPermitFromDateChanged();
        partial void OnPermitToDateChanging(ref DateTime? value);
        partial void OnPermitToDateChanged();
        partial void OnMlaIdStatusChanging(ref string value);
        partial void OnMlaIdStatusChanged();
        partial void OnStatusNameChanging(ref string value);
        partial void OnStatusNameChanged();
        partial void OnPermitNoChanging(ref string value);
        partial void OnPermitNoChanged();
        partial void OnStatusColorChanging(ref string value);
        partial void OnStatusColorChanged();
        partial void OnVlkIdAttributeChanging(ref string value);
        partial void OnVlkIdAttributeChanged();
        partial void OnVersionChanging(ref string value);
        partial void OnVersionChanged();
        partial void OnParentEpmIdChanging(ref string value);
        partial void OnParentEpmIdChanged();
    }
}
