/*
 * Drives a screen where the user picks a vessel's work orders, chooses how many days to push their
 * due dates out and gives a reason, then saves the postponement in batches. RefreshAsync reads the
 * navigation parameter, loads the vessel header and the work order collection, then registers
 * validations. Changing the day count or the selection recomputes each selected item's requested
 * due date from its original due date. Saving validates, stamps the reason on the selected items
 * and sends them 25 at a time, marking items from successful batches. The save callback runs and
 * the screen closes only when every selected item was confirmed.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.PostponeWO
{
    public class PostponeBulkWorkOrderViewModel : BaseNavigationViewModel
    {
        #region private fields
        /// <summary>
        /// Callback taken from the navigation parameter; invoked only after a save in which every
        /// selected work order was confirmed postponed.
        /// </summary>
        private Action OnSave = null;
        private string _vesselId = default;
        /// <summary>
        /// Reassigned to 25 at the start of every save, so its value before the first save is never
        /// used.
        /// </summary>
        private int _updateBulkPostponeWorkOrderBatchSize;
        private string _importantNote;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private bool _addToReactivationList;
        private string _postponementReason;
        private PostponeBulkWorkOrderEditableCollection _workOrdersToPostpone;
        private double _progressBarValue;
        private bool _showUpdateStatusColumn;
        private int? _postponeByDays;
        /// <summary>
        /// Set only from the navigation parameter; it is the default day count, the validation
        /// ceiling and a constructor argument of the collection.
        /// </summary>
        private int _maxAllowedPostoneDays;
        private RelayCommand _saveCommand;
        private RelayCommand _cancelCommand;
        #endregion

        #region public properties
        public string ImportantNote
        {
            get => _importantNote;
            set => Set(() => ImportantNote, ref _importantNote, value);
        }
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get => _vesselHeaderDetail;
            set => Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
        }
        public bool AddToReactivationList
        {
            get => _addToReactivationList;
            set
            {
                // Only a real change re-evaluates the save command.
                if (Set(() => AddToReactivationList, ref _addToReactivationList, value))
                {
                    RaiseCommandChanges();
                }
            }
        }
        public string PostponementReason
        {
            get => _postponementReason;
            set
            {
                if (Set(() => PostponementReason, ref _postponementReason, value))
                {
                    RaiseCommandChanges();
                }
            }
        }
        public PostponeBulkWorkOrderEditableCollection WorkOrdersToPostpone
        {
            get => _workOrdersToPostpone;
            set => Set(() => WorkOrdersToPostpone, ref _workOrdersToPostpone, value);
        }
        public double ProgressBarValue
        {
            get => _progressBarValue;
            set => Set(() => ProgressBarValue, ref _progressBarValue, value);
        }
        /// <summary>
        /// Read-only; the backing field is set when a batched save starts and its change is raised
        /// by hand.
        /// </summary>
        public bool ShowUpdateStatusColumn => _showUpdateStatusColumn;
        /// <summary>
        /// Null is allowed and clears the requested due date of every selected item instead of
        /// computing one.
        /// </summary>
        public int? PostponeByDays
        {
            get => _postponeByDays;
            set
            {
                if (Set(() => PostponeByDays, ref _postponeByDays, value))
                {
                    // The recompute is skipped while the collection is not loaded yet, which is
                    // the case during the first ExtractNavigationParameters call.
                    if (WorkOrdersToPostpone != null && WorkOrdersToPostpone.SelectedItems != null && WorkOrdersToPostpone.Any())
                    {
                        if (_postponeByDays.HasValue)
                        {
                            // Date drops the time part, so an original due date of 10 March 14:30
                            // with 30 days becomes 9 April at midnight.
                            WorkOrdersToPostpone.SelectedItems.ToList().ForEach(x => x.RequestedDueDate = x.OriginalDueDate.Date.AddDays(_postponeByDays ?? 0));
                        }
                        else
                        {
                            WorkOrdersToPostpone.SelectedItems.ToList().ForEach(x => x.RequestedDueDate = null);
                        }
                    }
                }
            }
        }
        public int MaxAllowedPostoneDays
        {
            get => _maxAllowedPostoneDays;
        }
        /// <summary>
        /// Created lazily; CanSave is re-run whenever RaiseCommandChanges calls
        /// RaiseCanExecuteChanged.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(SaveBulkPostponement, CanSave));
        public RelayCommand CancelCommand => _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel));
        #endregion

        #region constructor
        public PostponeBulkWorkOrderViewModel() : base("Bulk Postponement", "Bulk Postponement", new ResourceIcon("CalendarGeometry"))
        {
            if (IsInDesignMode)
            {
            }
        }
        #endregion

        #region RefreshAsync
        /// <summary>
        /// Parameters must be read first because the vessel id and maximum day count feed both
        /// loads; validations are added after the data is in place.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ExtractNavigationParameters(parameter);

            await GetVesselHeaderDetail();
            GetWorkOrdersToPostpone();

            CreateValidations();
        }

        #endregion

        #region raise property changed
        public override void RaiseCommandChanges()
        {
            // Checks the field, not the property, so no command is created merely to raise a
            // change.
            if (_saveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }
        #endregion

        #region Validation Methods
        /// <summary>
        /// Without a selection this shows an alert and fails. With one, the &amp;&amp;
        /// short-circuits, so once an item fails, later items' Validate is not called.
        /// base.Validate always runs.
        /// </summary>
        public override bool Validate()
        {
            bool isValid = true;

            if (WorkOrdersToPostpone != null)
            {
                if (!WorkOrdersToPostpone.Any(wo => wo.IsSelected))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Please select atleast one work order.");
                    isValid = false;
                }
                else
                {
                    WorkOrdersToPostpone.SelectedItems.ToList().ForEach(x =>
                    {
                        isValid = isValid && x.Validate();
                    });
                }
            }

            return base.Validate() && isValid;
        }
        #endregion

        #region private methods
        private void ExtractNavigationParameters(object parameter)
        {
            // If the parameter is of another type, the vessel id, maximum days and callback keep
            // their earlier values.
            if (parameter is PMSNavigationParameter navparam)
            {
                _vesselId = navparam.VesselId;
                _maxAllowedPostoneDays = navparam.ValidDays;
                RaisePropertyChanged(() => MaxAllowedPostoneDays);
                OnSave = navparam.SaveAction;
            }

            // Goes through the setter so the default day count, equal to the maximum, is applied
            // to any already loaded selection.
            PostponeByDays = _maxAllowedPostoneDays;

            // Written to the field and raised by hand, since ImportantNote has no other setter
            // logic.
            _importantNote = $"Below are the calendar work orders and round jobs. You may select the work orders to extend their due dates by up to {_maxAllowedPostoneDays} days."
                + " In case the non trading period is extended you can postpone the same again.";

            RaisePropertyChanged(() => ImportantNote);
        }
        private async Task GetVesselHeaderDetail()
        {
            // The header view model is created once and reused on later refreshes; only its vessel
            // id is reset.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = _vesselId;
            // Busy state is added before the await and removed in finally so the count stays
            // balanced even on cancellation or error.
            AddIsBusy();

            try
            {
                await VesselHeaderDetail.RefreshDetail();
            }
            catch (OperationCanceledException)
            {
                //ignore cancel exception
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private void GetWorkOrdersToPostpone()
        {
            // The collection is built only on the first refresh, so its vessel id and day limit
            // come from that call; ExternalChange makes item edits re-evaluate the save command.
            if (WorkOrdersToPostpone == null)
            {
                WorkOrdersToPostpone = new PostponeBulkWorkOrderEditableCollection(NavigationContext, _vesselId, _maxAllowedPostoneDays)
                {
                    ExternalChange = RaiseCommandChanges
                };
            }

            // The handler is reassigned before Refresh so selection changes during loading are
            // already handled.
            this.WorkOrdersToPostpone.OnSelectedItemsChanged = OnSelectedItemsChanged;
            this.WorkOrdersToPostpone.Refresh();
        }

        /// <summary>
        /// With items selected and a day count set, each selected item gets original date plus
        /// days; with a null day count, existing requested dates are left alone. The reactivation
        /// select-all state is updated in every case.
        /// </summary>
        private void OnSelectedItemsChanged()
        {
            if (WorkOrdersToPostpone != null)
            {
                if (WorkOrdersToPostpone.SelectedItemCount == 0)
                {
                    WorkOrdersToPostpone.SelectedItems.ToList().ForEach(x =>
                    {
                        x.RequestedDueDate = null;
                        x.SetAddToReactivationFlag(false);
                    });
                }
                else
                {
                    if (_postponeByDays.HasValue)
                    {
                        WorkOrdersToPostpone.SelectedItems.ToList().ForEach(x => x.RequestedDueDate = x.OriginalDueDate.Date.AddDays(_postponeByDays ?? 0));
                    }
                }
                WorkOrdersToPostpone.UpdateSelectAllWorkOrderToReactivation();
            }
        }

        /// <summary>
        /// Availability depends only on dirty state; validity is checked when the command runs.
        /// </summary>
        private bool CanSave()
        {
            return WorkOrdersToPostpone != null && (WorkOrdersToPostpone.IsDirty || WorkOrdersToPostpone.Any(x => x.IsDirty));
        }
        /// <summary>
        /// Runs validation synchronously, copies the shared reason onto each selected item, then
        /// starts the async save without awaiting it.
        /// </summary>
        private void SaveBulkPostponement()
        {
            if (Validate())
            {
                if (WorkOrdersToPostpone != null && WorkOrdersToPostpone.SelectedItems != null && WorkOrdersToPostpone.SelectedItems.Any())
                {
                    WorkOrdersToPostpone.SelectedItems.ToList().ForEach(x =>
                    {
                        x.Reason = this.PostponementReason;
                    });
                }
                SaveBulkPostponementAsync();
            }
        }

        private async Task SaveBulkPostponementAsync()
        {
            bool allWorkOrdersPostponed = false;

            try
            {
                if (WorkOrdersToPostpone != null && WorkOrdersToPostpone.SelectedItems != null && WorkOrdersToPostpone.SelectedItems.Any())
                {
                    int counter = 1;
                    // Numbers the selected items 1..n in selection order; the batch loop slices
                    // them by this index.
                    WorkOrdersToPostpone.SelectedItems.ToList().ForEach(x => x.Index = counter++);

                    AddIsBusy();

                    // Any earlier token is released before a new one is created; cancellation is
                    // checked between batches, not within one.
                    ReleaseCurrentCancelationToken();
                    CancellationToken token = CreateCurrentCancelationToken();
                    UpdateResponse<bool> response = null;
                    _updateBulkPostponeWorkOrderBatchSize = 25;

                    if (_updateBulkPostponeWorkOrderBatchSize > 0)
                    {
                        _showUpdateStatusColumn = true;
                        RaisePropertyChanged(() => ShowUpdateStatusColumn);

                        counter = 1;
                        int fromIndex = 0, toIndex = 0, totalWorkOrdersPostponed = 0;
                        // Ceiling division: 60 selected items with a batch size of 25 give (60 +
                        // 24) / 25 = 3 batches.
                        int batches = (WorkOrdersToPostpone.SelectedItemCount + (_updateBulkPostponeWorkOrderBatchSize - 1)) / _updateBulkPostponeWorkOrderBatchSize;

                        while (counter <= batches && !token.IsCancellationRequested)
                        {
                            // Batches cover indexes 1-25, 26-50, 51-75 and so on; the last one
                            // just contains fewer items.
                            fromIndex = toIndex + 1;
                            toIndex = (_updateBulkPostponeWorkOrderBatchSize * counter);
                            IEnumerable<PostponeWODetailViewModel> workOrdersToPostpone = WorkOrdersToPostpone.SelectedItems.Where(y => y.Index >= fromIndex && y.Index <= toIndex);

                            // An empty slice sends no request, and response is still null from the
                            // previous reset, so nothing is marked.
                            if (workOrdersToPostpone != null && workOrdersToPostpone.Any())
                            {
                                List<PostponeWODetail> request = workOrdersToPostpone.Select(x => x.Entity).ToList();
                                response = await VMService.DataService.VesselPMSService.PostponeBulkWorkOrder(request, token);
                            }

                            // A failed batch leaves its items unmarked, and the loop still goes on
                            // with later batches.
                            if (response != null && response.OperationSuccess)
                            {
                                workOrdersToPostpone.ToList().ForEach(x => x.IsWorkOrderPostponed = true);
                            }

                            // With 3 batches the bar shows 33, 66 and then 100, since the cast
                            // truncates 66.67.
                            ProgressBarValue = (int)((counter / (double)batches) * 100);
                            // Reset so the next batch cannot inherit this batch's success.
                            response = null;
                            counter++;
                        }
                        // This counts postponed items among the selected items and compares them
                        // with the selected count, so success means every selected item was
                        // confirmed by a successful batch.
                        totalWorkOrdersPostponed = WorkOrdersToPostpone.SelectedItems.Count(y => y.IsWorkOrderPostponed);
                        allWorkOrdersPostponed = WorkOrdersToPostpone.SelectedItemCount == totalWorkOrdersPostponed;
                    }
                }
            }
            catch (OperationCanceledException)
            {
                // Cancellation ends in the failure alert; stopping early via the token without an
                // exception also fails, because fewer items are marked.
                allWorkOrdersPostponed = false;
                //ignore cancel exception
            }
            finally
            {
                RemoveIsBusy();
            }

            // When nothing is selected the flag stays false, so the failure alert is shown.
            if (allWorkOrdersPostponed)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Work orders postponed successfully.");

                // Busy state is cleared and dirty flags reset before the callback runs and the
                // screen closes.
                ClearIsBusy();

                ClearViewIsDirty();

                OnSave?.Invoke();

                CloseAfterSave();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Work orders postponement failed.");
            }
        }

        /// <summary>
        /// Clears dirty state on this view model, the navigation context, the collection and each
        /// of its items.
        /// </summary>
        private void ClearViewIsDirty()
        {
            this.ClearIsDirty();

            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }

            if (WorkOrdersToPostpone != null)
            {
                WorkOrdersToPostpone.ClearIsDirty();
                WorkOrdersToPostpone.ToList().ForEach(x => x.ClearIsDirty());
            }
        }

        private void CreateValidations()
        {
            AddPropertyValidation(() => PostponementReason, () =>
            {
                if (string.IsNullOrEmpty(PostponementReason))
                {
                    return "Reason and Justification cannot be blank.";
                }

                return string.Empty;
            });

            // With a maximum of 30, a value of 45 yields "cannot be greater than 30"; null and 0
            // get their own messages.
            AddPropertyValidation(() => PostponeByDays, () =>
            {
                if (PostponeByDays == null)
                {
                    return "Select No. of days to postpone work orders.";
                }
                else
                {
                    if (PostponeByDays == 0 && PostponeByDays != null)
                    {
                        return "No. of days to postpone work orders should be greater than 0.";
                    }
                    else if (PostponeByDays.Value > _maxAllowedPostoneDays)
                    {
                        return $"Postpone by days cannot be greater than {_maxAllowedPostoneDays}";
                    }
                }

                return string.Empty;
            });
        }

        private bool CanCancel() => true;
        /// <summary>
        /// Discards edits by clearing dirty state and closes without saving anything.
        /// </summary>
        private void Cancel()
        {
            ClearViewIsDirty();
            CloseAfterSave();
        }
        #endregion
        /// <summary>
        /// Child view models are cleaned up and dropped; nulling the save command makes the
        /// property build a new one if accessed again.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_workOrdersToPostpone != null)
            {
                _workOrdersToPostpone.Cleanup();
                _workOrdersToPostpone = null;
            }

            _saveCommand = null;
            base.Cleanup();
        }
    }
}
