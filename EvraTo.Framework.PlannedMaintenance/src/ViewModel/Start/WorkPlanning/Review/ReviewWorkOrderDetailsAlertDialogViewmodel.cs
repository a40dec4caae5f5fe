using System;
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.Review
{
    /// <summary>
    /// ReviewWorkOrderDetailsAlertDialogViewModel
    /// </summary>
    public class ReviewWorkOrderDetailsAlertDialogViewModel : Common.ViewModel.BaseNavigationViewModel
    {
        private List<WorkPlanningReviewDetailViewModel> _selectedWO;
        /// <summary>
        /// The ids of the work orders removed from the review.
        /// </summary>
        private List<string> _removeWorkOrderList;

        /// <summary>
        /// The on work order remove
        /// </summary>
        public Action<List<string>> OnWorkOrderRemove;
        /// <summary>
        /// The work orders.
        /// </summary>
        private SpecialisedObservableCollection<WorkPlanningReviewDetailViewModel> _workOrders;

        /// <summary>
        /// The is in edit mode
        /// </summary>
        private bool _isInEditMode;

        /// <summary>
        /// Gets or sets the work orders.
        /// </summary>
        /// <value>
        /// The work orders.
        /// </value>
        public SpecialisedObservableCollection<WorkPlanningReviewDetailViewModel> WorkOrders
        {
            get => _workOrders;
            set => Set(() => WorkOrders, ref _workOrders, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is in edit mode.
        /// </summary>
        /// <value><c>true</c> if this instance is in edit mode; otherwise, <c>false</c>.</value>
        public bool IsInEditMode
        {
            get => _isInEditMode;
            set => Set(() => IsInEditMode, ref _isInEditMode, value);
        }


        /// <summary>
        /// The ok command.
        /// </summary>
        private RelayCommand _okCommand;

        /// <summary>
        /// Gets the alert ok command.
        /// </summary>
        /// <value>
        /// The alert ok command.
        /// </value>
        public RelayCommand OkCommand => _okCommand ?? (_okCommand = new RelayCommand(AlertOk));

        /// <summary>
        /// The remove from review command
        /// </summary>
        private RelayCommand _removeFromReviewCommand;

        /// <summary>
        /// Gets the remove from review command.
        /// </summary>
        /// <value>The remove from review command.</value>
        public RelayCommand RemoveFromReviewCommand => _removeFromReviewCommand ?? (_removeFromReviewCommand = new RelayCommand(RemoveFromReview, CanRemoveFromReview));

        /// <summary>
        /// Initializes a new instance of the <see cref="ReviewWorkOrderDetailsAlertDialogViewModel" /> class.
        /// </summary>
        public ReviewWorkOrderDetailsAlertDialogViewModel() : base("Alert", "Alert", null)
        {
        }

        /// <summary>
        /// Refreshes the asynchronous.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>Task representing asynchronous operation.</returns>
        public override async Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);
            AddWorkOrders(_selectedWO);
        }
        /// <summary>
        /// Raises the command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Rows call this through OnSelectedItemChange, so each change of a row's selection
            // re-evaluates whether removal is allowed.
            RemoveFromReviewCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }
        private void ExtractParameters(object parameter)
        {
            if (parameter is PMSNavigationParameter navigationParameter)
            {
                // The cast yields null when SelectedWorkOrders is not a List of this type;
                // AddWorkOrders then leaves WorkOrders empty, and the dialog shows nothing.
                _selectedWO = navigationParameter.SelectedWorkOrders as List<WorkPlanningReviewDetailViewModel>;
                OnWorkOrderRemove = navigationParameter.OnWorkOrderRemove;
                IsInEditMode = navigationParameter.IsInEditMode;
            }
        }

        /// <summary>
        /// Adds the work orders.
        /// </summary>
        private void AddWorkOrders(List<WorkPlanningReviewDetailViewModel> selectedWO)
        {
            // A new collection is always created, even when there is nothing to copy, so
            // WorkOrders is never null after a refresh and a second refresh replaces the earlier
            // rows.
            WorkOrders = new SpecialisedObservableCollection<WorkPlanningReviewDetailViewModel>(NavigationContext);
            if (selectedWO != null && selectedWO.Any())
            {
                foreach(var workOrder in selectedWO)
                {
                    // Each row is a fresh copy rather than the caller's object, so selecting or
                    // removing rows here leaves the caller's list untouched; only the removed ids
                    // go back through OnWorkOrderRemove.
                    WorkPlanningReviewDetailViewModel details = new WorkPlanningReviewDetailViewModel(NavigationContext, false)
                    {
                        JobType = workOrder.JobType,
                        IsJobCritical = workOrder.IsJobCritical,
                        ComponentName = workOrder.ComponentName,
                        TaskName = workOrder.TaskName,
                        WorkOrderMaxRiskFactor = workOrder.WorkOrderMaxRiskFactor,
                        WorkOrderMaxRiskFactorRatId = workOrder.WorkOrderMaxRiskFactorRatId,
                        WorkOrderMaxRiskFactorDesc = workOrder.WorkOrderMaxRiskFactorDesc,
                        DueDate = workOrder.DueDate,
                        PlanDate = workOrder.PlanDate,
                        WorkOrderResponsibleRankShortCode = workOrder.WorkOrderResponsibleRankShortCode,
                        WorkOrderResponsibleRankId = workOrder.WorkOrderResponsibleRankId,
                        WorkOrderResponsibleRankDescription = workOrder.WorkOrderResponsibleRankDescription,
                        ComponentId = workOrder.ComponentId,
                        SystemAreaId = workOrder.SystemAreaId,
                        SourceId = workOrder.SourceId,
                        SourceTypeId = workOrder.SourceTypeId,
                        VesselId = workOrder.VesselId,
                        ScheduleTaskId = workOrder.ScheduleTaskId,
                        WorkOrderId = workOrder.WorkOrderId,
                        Title = workOrder.TaskName,
                        SafetyPrecautionsCount = Convert.ToInt32(workOrder.SafetyPrecautionsCount),
                        WorkOrderIndicationTypeId = workOrder.WorkOrderIndicationTypeId,
                        WorkerOrderStatusId = workOrder.WorkerOrderStatusId,
                        OnSelectedItemChange = (RaiseCommandChanges),
                        MlaIdRiskFactor = workOrder.MlaIdRiskFactor,//risk factor
						WorkOrderJsaRequired = workOrder.WorkOrderJsaRequired,
                        WorkOrderJsaPermitRequired = workOrder.WorkOrderJsaPermitRequired,
                        WorkOrderMappedJsaId = workOrder.WorkOrderMappedJsaId
                    };
                    // SetInitialDetails runs before RiskFactors is assigned and before the risk
                    // list is built, so anything it sets about risk is applied first and can be
                    // changed by the steps below.
                    details.SetInitialDetails();
                    details.RiskFactors = workOrder.RiskFactors;
                    // The risk factor list is only built and shown when a maximum risk rating id
                    // is present; rows without one keep IsShowRiskFactor at its default.
                    if (!string.IsNullOrWhiteSpace(details.WorkOrderMaxRiskFactorRatId))
                    {
                        details.IsShowRiskFactor = true;
                        details.SetRiskFactorsList();
                    }
                    details.SetPerformingAuthorityForWorkOrder();
                    WorkOrders.Add(details);
                }               
            }
        }

        /// <summary>
        /// Confirms the alert.
        /// </summary>
        private void AlertOk()
        {
            if (OnWorkOrderRemove != null)
            {
                // The callback receives null, not an empty list, when OK is pressed without any
                // removal.
                OnWorkOrderRemove?.Invoke(_removeWorkOrderList);
            }
            // The dirty flag is cleared before closing so the close is not treated as leaving
            // unsaved changes.
            ClearIsDirty();
            CloseAfterSave();
        }

        /// <summary>
        /// Determines whether the selected work orders can be removed from the review.
        /// </summary>
        /// <returns>The can method.</returns>
        private bool CanRemoveFromReview()
        {
            // Returns false while WorkOrders is still null, before the first refresh has filled
            // it.
            return WorkOrders?.Any(x => x.IsSelected) ?? false;
        }

        /// <summary>
        /// Removes the selected work orders from the review.
        /// </summary>
        private void RemoveFromReview()
        {
            // The list is created on first removal only and then grows across repeated removals,
            // so AlertOk reports every id removed since the dialog opened; it stays null if
            // nothing was removed.
            if (_removeWorkOrderList == null)
            {
                _removeWorkOrderList = new List<string>();
            }
            if (WorkOrders != null && WorkOrders.Any(x => x.IsSelected))
            {
                // Ids are collected before the rows are removed, because once removed the selected
                // rows can no longer be found to read their WorkOrderId.
                _removeWorkOrderList.AddRange(WorkOrders.Where(x => x.IsSelected).Select(x => x.WorkOrderId));
                WorkOrders.RemoveRange(WorkOrders.Where(x => x.IsSelected));

            }
            // Removal clears the selection, so the command state is refreshed to disable the
            // remove button again.
            RaiseCommandChanges();
            // Removing the last row confirms the dialog by itself, reporting the removed ids and
            // closing it, as there is nothing left to review.
            if (WorkOrders != null && !WorkOrders.Any())
            {
                AlertOk();
            }
        }

        /// <summary>
        /// Frees the resources (or at least prepares for garbage collection) for managed objects, that are referenced from this
        /// instance.
        /// </summary>
        /// <remarks>
        /// Failure to call this method can lead to memory not being timely freed. Especially with Telerik controls, as they often
        /// hold references to Content/ItemsSource from logical parents, if not cleaned up properly.
        /// </remarks>
        public override void Cleanup()
        {
            if (_okCommand != null)
            {
                _okCommand = null;
            }
            if (OnWorkOrderRemove != null)
            {
                OnWorkOrderRemove = null;
            }
            // Only the field is set to null, not the property, so no change notification is raised
            // during cleanup.
            if (WorkOrders != null)
            {
                _workOrders = null;
            }
            if (_removeFromReviewCommand != null)
            {
                _removeFromReviewCommand = null;
            }
            base.Cleanup();
        }
    }
}
