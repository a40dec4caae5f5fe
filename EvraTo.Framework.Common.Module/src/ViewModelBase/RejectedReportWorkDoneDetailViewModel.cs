/*
 * Wraps a rejected report work done detail record for data binding. Each record field is exposed
 * as a property that writes through to the wrapped entity, marks the wrapper dirty only on a real
 * change, and raises change notification. The view-work-order command builds a navigation
 * parameter from those same properties, plus the vessel id captured at construction, and passes it
 * to the planned maintenance navigation service. Only the three-argument constructor stores a
 * vessel id; wrappers built any other way navigate with a null vessel identifier.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// The typed base supplies Entity, ID, dirty tracking and VMService; this class adds only field
    /// pass-throughs and one navigation command.
    /// </summary>
    public class RejectedReportWorkDoneDetailViewModel : BaseEntityWrapper<RejectedReportWorkDoneDetail>
    {
        /// <summary>
        /// Runs no code of its own. If Entity ends up null, every getter here returns null
        /// (IsCritical returns false), and every setter returns without changing anything or
        /// raising notification.
        /// </summary>
        public RejectedReportWorkDoneDetailViewModel()
        {
        }

        /// <summary>
        /// Leaves _vesselId null, so navigation from a wrapper built this way sends a vessel item
        /// with no identifier.
        /// </summary>
        public RejectedReportWorkDoneDetailViewModel(RejectedReportWorkDoneDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }

        /// <summary>
        /// Chains to the two-argument constructor first, so the base has wrapped the entity before
        /// the vessel id is stored.
        /// </summary>
        public RejectedReportWorkDoneDetailViewModel(RejectedReportWorkDoneDetail entity, EvraTo.Framework.Common.Services.INavigationContext context, string vesselId)
            : this(entity, context)
        {
            _vesselId = vesselId;
        }

        /// <summary>
        /// Every property below follows this pattern. The getter reads through Entity with a
        /// null-conditional. The setter compares old and new values with Object.Equals and calls
        /// AddConditionalIsDirty only when they differ. It still raises PropertyChanged on an equal
        /// value. For example, setting "A" over "A" notifies but does not mark the wrapper dirty.
        /// </summary>
        public string WorkOrderId { get => Entity?.WorkOrderId; set { if (Entity != null) { if (!Object.Equals(Entity.WorkOrderId, value)) { Entity.WorkOrderId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => WorkOrderId); } } }

        public string WOHistoryId { get => Entity?.WOHistoryId; set { if (Entity != null) { if (!Object.Equals(Entity.WOHistoryId, value)) { Entity.WOHistoryId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => WOHistoryId); } } }

        public string ScheduleTaskId { get => Entity?.ScheduleTaskId; set { if (Entity != null) { if (!Object.Equals(Entity.ScheduleTaskId, value)) { Entity.ScheduleTaskId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ScheduleTaskId); } } }

        public string RejectedByUserId { get => Entity?.RejectedByUserId; set { if (Entity != null) { if (!Object.Equals(Entity.RejectedByUserId, value)) { Entity.RejectedByUserId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => RejectedByUserId); } } }

        public string RejectedByUserName { get => Entity?.RejectedByUserName; set { if (Entity != null) { if (!Object.Equals(Entity.RejectedByUserName, value)) { Entity.RejectedByUserName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => RejectedByUserName); } } }

        public string RejectedByRoleId { get => Entity?.RejectedByRoleId; set { if (Entity != null) { if (!Object.Equals(Entity.RejectedByRoleId, value)) { Entity.RejectedByRoleId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => RejectedByRoleId); } } }

        public string RejectedByRole { get => Entity?.RejectedByRole; set { if (Entity != null) { if (!Object.Equals(Entity.RejectedByRole, value)) { Entity.RejectedByRole = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => RejectedByRole); } } }

        public string RejectedReason { get => Entity?.RejectedReason; set { if (Entity != null) { if (!Object.Equals(Entity.RejectedReason, value)) { Entity.RejectedReason = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => RejectedReason); } } }

        /// <summary>
        /// Object.Equals compares the boxed nullable dates by value, so null over null and the same
        /// instant over itself count as no change.
        /// </summary>
        public DateTime? RWDDate { get => Entity?.RWDDate; set { if (Entity != null) { if (!Object.Equals(Entity.RWDDate, value)) { Entity.RWDDate = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => RWDDate); } } }

        public DateTime? RejectDate { get => Entity?.RejectDate; set { if (Entity != null) { if (!Object.Equals(Entity.RejectDate, value)) { Entity.RejectDate = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => RejectDate); } } }

        public string ComponentId { get => Entity?.ComponentId; set { if (Entity != null) { if (!Object.Equals(Entity.ComponentId, value)) { Entity.ComponentId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ComponentId); } } }

        public string ComponentName { get => Entity?.ComponentName; set { if (Entity != null) { if (!Object.Equals(Entity.ComponentName, value)) { Entity.ComponentName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ComponentName); } } }

        public string ClassCode { get => Entity?.ClassCode; set { if (Entity != null) { if (!Object.Equals(Entity.ClassCode, value)) { Entity.ClassCode = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ClassCode); } } }

        public string JobId { get => Entity?.JobId; set { if (Entity != null) { if (!Object.Equals(Entity.JobId, value)) { Entity.JobId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => JobId); } } }

        public string JobName { get => Entity?.JobName; set { if (Entity != null) { if (!Object.Equals(Entity.JobName, value)) { Entity.JobName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => JobName); } } }

        public string JobTypeID { get => Entity?.JobTypeID; set { if (Entity != null) { if (!Object.Equals(Entity.JobTypeID, value)) { Entity.JobTypeID = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => JobTypeID); } } }

        public string JobTypeShortCode { get => Entity?.JobTypeShortCode; set { if (Entity != null) { if (!Object.Equals(Entity.JobTypeShortCode, value)) { Entity.JobTypeShortCode = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => JobTypeShortCode); } } }

        public string JobTypeDescription { get => Entity?.JobTypeDescription; set { if (Entity != null) { if (!Object.Equals(Entity.JobTypeDescription, value)) { Entity.JobTypeDescription = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => JobTypeDescription); } } }

        public string ResponsibleDepartmentID { get => Entity?.ResponsibleDepartmentID; set { if (Entity != null) { if (!Object.Equals(Entity.ResponsibleDepartmentID, value)) { Entity.ResponsibleDepartmentID = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ResponsibleDepartmentID); } } }

        public string DepartmentShortCode { get => Entity?.DepartmentShortCode; set { if (Entity != null) { if (!Object.Equals(Entity.DepartmentShortCode, value)) { Entity.DepartmentShortCode = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => DepartmentShortCode); } } }

        public string DepartmentDescription { get => Entity?.DepartmentDescription; set { if (Entity != null) { if (!Object.Equals(Entity.DepartmentDescription, value)) { Entity.DepartmentDescription = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => DepartmentDescription); } } }

        public string ResponsibleRankID { get => Entity?.ResponsibleRankID; set { if (Entity != null) { if (!Object.Equals(Entity.ResponsibleRankID, value)) { Entity.ResponsibleRankID = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ResponsibleRankID); } } }

        public string ResponsibleRankShortCode { get => Entity?.ResponsibleRankShortCode; set { if (Entity != null) { if (!Object.Equals(Entity.ResponsibleRankShortCode, value)) { Entity.ResponsibleRankShortCode = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ResponsibleRankShortCode); } } }

        public string ResponsibleRankDescription { get => Entity?.ResponsibleRankDescription; set { if (Entity != null) { if (!Object.Equals(Entity.ResponsibleRankDescription, value)) { Entity.ResponsibleRankDescription = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ResponsibleRankDescription); } } }

        /// <summary>
        /// Decimal equality is numeric, so setting 1.00 over a stored 1.0 counts as equal and does
        /// not mark the wrapper dirty, even though the scale differs.
        /// </summary>
        public decimal? TotalHours { get => Entity?.TotalHours; set { if (Entity != null) { if (!Object.Equals(Entity.TotalHours, value)) { Entity.TotalHours = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => TotalHours); } } }

        /// <summary>
        /// Nullable, so a null here can mean either no entity or an entity whose flag is unset.
        /// </summary>
        public bool? IsAcknowledeged { get => Entity?.IsAcknowledeged; set { if (Entity != null) { if (!Object.Equals(Entity.IsAcknowledeged, value)) { Entity.IsAcknowledeged = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => IsAcknowledeged); } } }

        /// <summary>
        /// Unlike the others, this property is non-nullable and falls back to false when there is
        /// no entity. A bound control therefore shows an unchecked box rather than an indeterminate
        /// state.
        /// </summary>
        public bool IsCritical { get => Entity?.IsCritical ?? false; set { if (Entity != null) { if (!Object.Equals(Entity.IsCritical, value)) { Entity.IsCritical = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => IsCritical); } } }

        /// <summary>
        /// Read only when building the navigation parameter, where it becomes the selected vessel's
        /// Identifier.
        /// </summary>
        private string _vesselId;
        public Action OnIsSelected;
        private bool _isSelected;
        /// <summary>
        /// Backing cache for the lazily created command.
        /// </summary>
        private RelayCommand _viewWorkOrderCommand;

        public RelayCommand ViewWorkOrderCommand
        {
            get
            {
                // The command is created on first read and reused afterwards, so every binding
                // shares one instance. No can-execute predicate is given, so it is always enabled.
                return _viewWorkOrderCommand ?? (_viewWorkOrderCommand = new RelayCommand(NavigateViewWorkOrder));
            }
        }

        /// <summary>
        /// Reads the current property values when the command runs, so edits made in the view
        /// before clicking are the values that are sent.
        /// </summary>
        private void NavigateViewWorkOrder()
        {
            // ParentId comes from the base ID. The vessel is passed as a user menu item typed as
            // Vessel, so the target view receives the vessel context that was supplied at
            // construction.
            var modelParameter = new PMSNavigationParameter
            {
                WorkOrderId = WorkOrderId,
                ScheduleTaskId = ScheduleTaskId,
                ComponentId = ComponentId,
                ParentId = this.ID,
                ShowBlueRibbonActions = true,
                SelectedVessel = new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem
                {
                    Identifier = _vesselId,
                    UserMenuItemType = EvraTo.DataServices.Shared.Enumerations.Common.UserMenuItemType.Vessel
                }
            };
            // Navigation is delegated entirely to the planned maintenance navigation service
            // reached through VMService, and nothing is returned or checked afterwards.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkOrder(modelParameter);
        }
    }
}
