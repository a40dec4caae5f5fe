/*
 * Wraps one work-basket order for the planning screen and adds a due-date colour, an overdue flag,
 * a selection flag and a drag title. Both the colour and the overdue flag are computed once, in
 * the constructor. The view command opens one of three screens, chosen by which identifiers the
 * order carries: the planned work order, the defect form, or the unplanned work order.
 */
using System;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.VesselDashboard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Common;
using System.Collections.Generic;
using static EvraTo.DataServices.Shared.Enumerations.EnumsHelper;
using VesselPreview = EvraTo.DataServices.Shared.Contracts.Vessel.VesselPreview;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class WorkOrderPlanningDetailViewModel : WorkBasketDetailResponseViewModel, IDragData
    {
        /// <summary>
        /// Set only in the constructor; keeps its default value when DueDate is null.
        /// </summary>
        private KPI _statusColor;
        private VesselPreview _vesselPreview;
        private bool _isOverdue;
        private bool _isSelected;
        private RelayCommand _viewWorkOrderCommand;

        public KPI StatusColor => _statusColor;

        public string DragTitle => "Selected Work Orders";

        public bool IsOverdue => _isOverdue;

        public bool IsSelected
        {
            get => _isSelected;
            set => this.Set(() => IsSelected, ref _isSelected, value);
        }

        /// <summary>
        /// Created on first use; Cleanup nulls it, so a later read creates a new command.
        /// </summary>
        public RelayCommand ViewWorkOrderCommand => _viewWorkOrderCommand ?? (_viewWorkOrderCommand = new RelayCommand(NavigateViewWorkOrder));

        public WorkOrderPlanningDetailViewModel(INavigationContext context, VesselPreview vesselPreview, WorkBasketDetailResponse entity) : base(entity, context)
        {
            _vesselPreview = vesselPreview;

            if (entity != null && entity.DueDate != null)
            {
                SetupStatusColor((DateTime)entity.DueDate);
                // Only the dates are compared, so an order due today is not overdue.
                _isOverdue = entity.DueDate.Value.Date < DateTime.Now.Date;
            }

            // Raised even when DueDate is null, in which case IsOverdue stays false.
            this.RaisePropertyChanged(() => IsOverdue);
        }

        public WorkOrderPlanningDetailViewModel()
        {
        }

        private void NavigateViewWorkOrder()
        {
            // An order with a schedule task opens as a planned work order; a breakdown defect with
            // a DwoId opens the defect form; anything else opens the unplanned work order screen.
            if (!string.IsNullOrWhiteSpace(ScheduleTaskId))
            {
                var parameter = new PMSNavigationParameter
                {
                    WorkOrderId = WorkOrderId,
                    ScheduleTaskId = ScheduleTaskId,
                    ComponentId = ComponentId,
                    ParentId = ID,
                    ShowBlueRibbonActions = true,
                    SelectedVessel = new UserMenuItem
                    {
                        DisplayText = _vesselPreview != null ? _vesselPreview.Name : string.Empty,
                        Identifier = _vesselPreview != null ? _vesselPreview.Id : null,
                        UserMenuItemType = UserMenuItemType.Vessel
                    }
                };

                VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkOrder(parameter);
            }
            else if (!string.IsNullOrWhiteSpace(DwoId) && !string.IsNullOrWhiteSpace(WorkOrderIndicationTypeId) &&
                WorkOrderIndicationTypeId == WorkOrderIndicationType.BreakdownDefect.GetKeyValue())
            {
                VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefect(NavigationContext, ID, SystemAreaId, 
                    ComponentId, null, null, DwoId, VMService.ModuleService.GlobalSettings.DefectFormName, ParentPtrId, false, true);
            }
            else
            {
                // The unplanned work order screen reads these keys; AddSWO false with ViewSWO true
                // selects viewing rather than adding.
                var parameterDictionary = new Dictionary<string, object>
                {
                    { "VesselId", _vesselPreview != null ? _vesselPreview.Id : null },
                    { "ComponentId", ComponentId },
                    { "CategoryId", SystemAreaId },
                    { "AddSWO", false },
                    { "ViewSWO", true },
                    { "WorkOrderId", WorkOrderId },
                    { "VesselName", _vesselPreview != null ? _vesselPreview.Name : string.Empty },
                    { "ComponentListKey", null }
                };

                VMService.ModuleNavigationService.PlannedMaintenance.NavigateUnplannedWorkOrder(NavigationContext, parameterDictionary);
            }
        }

        /// <summary>
        /// Dates before the current month are Grey, earlier days of the current month are Red, and
        /// today or later is Green; for example, if today is the 15th, a due date of the 3rd gives
        /// Red, any day last month gives Grey, and the 15th or later gives Green.
        /// </summary>
        private void SetupStatusColor(DateTime dueDate)
        {
            var firstMonthDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);

            if (dueDate.Date >= firstMonthDate.Date && dueDate.Date < DateTime.Now.Date)
            {
                _statusColor = KPI.Red;
            }
            else if (dueDate.Date < firstMonthDate)
            {
                _statusColor = KPI.Grey;
            }
            else
            {
                _statusColor = KPI.Green;
            }
        }

        public override void Cleanup()
        {
            if (_viewWorkOrderCommand != null)
            {
                _viewWorkOrderCommand = null;
            }

            base.Cleanup();
        }
    }
}
