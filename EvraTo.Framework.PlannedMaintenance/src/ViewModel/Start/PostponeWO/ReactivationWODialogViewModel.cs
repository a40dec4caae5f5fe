/*
 * Lists a vessel's postponed work orders that can be reactivated and sends the selected ones, with
 * one shared reactivation date, to the data service. RefreshAsync reads VesselId and ParentId from
 * a dictionary parameter, then loads the vessel header and the candidate list at the same time.
 * Setting WorkDoneDate or toggling an item copies the date into the next due date of the affected
 * items and re-evaluates the Save command. Save validates the date and each selected item, then
 * posts the request asynchronously. On success the parent is told to refresh through the
 * messenger, keyed by ParentId, and the dialog closes.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.PostponeWO
{
    public class ReactivationWODialogViewModel : BaseNavigationViewModel
    {
        #region Private Variables
        /// <summary>
        /// Read by GetRequest and GetReactivationRequest; a blank value makes GetRequest return
        /// null, so no list is fetched.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Used only as the messenger token on success, so only recipients registered with that
        /// token receive the refresh message.
        /// </summary>
        private string _parentId;

        /// <summary>
        /// Shared reactivation date: copied into each selected item's next due date and sent as
        /// ReactivationDate on save; null fails validation.
        /// </summary>
        private DateTime? _workDoneDate;
        public DateTime? WorkDoneDate
        {
            get { return _workDoneDate; }
            set
            {
                // Set returns false when the value is unchanged, so assigning the same date again
                // neither marks the dialog dirty nor recalculates due dates.
                if (Set(() => WorkDoneDate, ref _workDoneDate, value))
                {
                    OnWorkDoneDateChanged();
                }
            }
        }

        /// <summary>
        /// Replaced as a whole on each list load; its items call back OnSelectionChanged when they
        /// are ticked or unticked.
        /// </summary>
        private SpecialisedObservableCollection<PostponementDetailViewModel> _reactivationList;
        public SpecialisedObservableCollection<PostponementDetailViewModel> ReactivationList
        {
            get { return _reactivationList; }
            set { Set(() => ReactivationList, ref _reactivationList, value); }
        }



        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }
        #endregion

        #region Commands
        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            // Created on first access; CanSave is queried again whenever RaiseCommandChanges runs.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }
        #endregion

        #region Constructor
        public ReactivationWODialogViewModel()
            : base("Reactivation WO", "Reactivation WO", null)
        {
            // Registered once here; the rule reports an error while WorkDoneDate is null, and
            // base.Validate in Validate picks it up.
            CreateValidation();

            if (IsInDesignMode)
            {
            }
        }
        #endregion

        #region Base Overrides
        public async override Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);
            // The current token is replaced before loading, and only the list request receives it;
            // the header refresh takes no token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();


            // The two loads run concurrently, and each brackets its own work with AddIsBusy and
            // RemoveIsBusy.
            await Task.WhenAll(new List<Task>()
                                                        {
                                                            GetVesselHeaderDetail(),
                                                            GetReactivationList(token)
                                                        });
        }

        public override bool Validate()
        {
            bool isValid = true;
            if (_reactivationList != null && _reactivationList.Any(wo => wo.IsSelected))
            {
                // The non-short-circuit & makes every selected item run its own Validate even
                // after one has failed, so all of them can show their errors; with nothing
                // selected only the base rules decide.
                _reactivationList
                    .Where(wo => wo.IsSelected)
                    .ToList()
                    .ForEach(wo => isValid = wo.Validate() & isValid);
            }

            return base.Validate() & isValid;
        }

        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }
        #endregion

        #region Methods
        private void OnWorkDoneDateChanged()
        {
            // In this class only this path calls AddIsDirty, so CanSave stays false until a date
            // has been set, whatever items are ticked.
            AddIsDirty();
            SetNextDueDate();
            RaiseCommandChanges();
        }

        private void SetNextDueDate()
        {
            if (_reactivationList != null && _reactivationList.Any(wo => wo.IsSelected))
            {
                _reactivationList
                    .Where(wo => wo.IsSelected)
                    .ToList()
                    .ForEach(wo => wo.SetNextDueDate(_workDoneDate));
            }
        }

        private void CreateValidation()
        {
            // An empty string means valid; the message is returned only while no date is chosen.
            AddPropertyValidation(() => WorkDoneDate, () => !WorkDoneDate.HasValue ? "New due date cannot be blank." : string.Empty);
        }

        private void ExtractParameters(object parameter)
        {
            // A parameter of any other type leaves the ids from the previous refresh in place.
            if (parameter is Dictionary<string, object>)
            {
                var param = parameter as Dictionary<string, object>;
                if (param != null)
                {
                    // Both keys must be present, since the dictionary indexer throws
                    // KeyNotFoundException for a missing key; a null value converts to an empty
                    // string.
                    _vesselId = Convert.ToString(param["VesselId"]);
                    _parentId = Convert.ToString(param["ParentId"]);
                }
            }
        }

        private async Task GetVesselHeaderDetail()
        {
            // The header view model is created once and reused across refreshes; only its VesselId
            // is updated.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;

            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        private async Task GetReactivationList(CancellationToken token)
        {
            AddIsBusy();

            PostponementRequest request = GetRequest();

            List<PostponementDetail> result = null;
            try
            {
                if (request != null)
                {
                    // A cancelled request is swallowed and leaves result null, so the code below
                    // falls into the empty-list branch.
                    result = await VMService.DataService.VesselServiceCoreAPI.GetReactivationWorkOrders(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Each loaded item gets OnSelectionChanged as its SelectionChanged callback; an empty,
            // missing or cancelled result yields an empty collection rather than null.
            if (result != null && result.Any())
            {
                ReactivationList = new SpecialisedObservableCollection<PostponementDetailViewModel>(NavigationContext, result.Select(workorder => new PostponementDetailViewModel(workorder, NavigationContext)
                {
                    SelectionChanged = new Action<string>(OnSelectionChanged),
                }));
            }
            else
            {
                ReactivationList = new SpecialisedObservableCollection<PostponementDetailViewModel>(NavigationContext);
            }
        }

        private void OnSelectionChanged(string pwoId)
        {
            if (_reactivationList != null && _reactivationList.Any(wo => wo.PwoId == pwoId))
            {
                // The item found here is the one whose selection just changed, so it receives the
                // current date whether it was ticked or unticked; Save's enabled state is then
                // recalculated.
                _reactivationList.FirstOrDefault(wo => wo.PwoId == pwoId).SetNextDueDate(_workDoneDate);
            }

            RaiseCommandChanges();
        }

        private PostponementRequest GetRequest()
        {
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                PostponementRequest request = new PostponementRequest()
                {
                    VesselId = _vesselId,
                };
                return request;
            }
            return null;
        }

        private bool CanSave()
        {
            // All three must hold: a changed date, a loaded list and at least one ticked item.
            return IsDirty && _reactivationList != null && _reactivationList.Any(wo => wo.IsSelected);
        }

        private void Save()
        {
            if (Validate())
            {
                // The save runs fire-and-forget; its outcome is reported through dialog alerts,
                // not to the caller.
                _ = SaveAsync();
            }
        }

        private async Task SaveAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            UpdateResponse<bool> response = null;

            ReactivationDetailRequest request = GetReactivationRequest();

            try
            {
                if (request != null)
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.ReactivatePostponedWorkOrders(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null response, from no selected items or a cancelled call, is handled like a false
            // Result and shows the failure alert with the dialog left open.
            if (response != null && response.Result)
            {
                //send message to parent to refresh data
                Messenger.Default.Send<bool>(true, _parentId);

                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Information, "Work orders reactivated successfully.");

                // Closing comes last, after the parent has been notified and the success alert
                // shown.
                CloseAfterSave();
            }
            else
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "Work orders reactivation failed.");
            }
        }

        private ReactivationDetailRequest GetReactivationRequest()
        {
            if (_reactivationList != null && _reactivationList.Any(wo => wo.IsSelected))
            {
                // Only the Entity of each selected item is sent, in list order, together with the
                // shared date.
                ReactivationDetailRequest request = new ReactivationDetailRequest()
                {
                    VesselId = _vesselId,
                    ReactivationDate = _workDoneDate,
                    ReactivateWorkOrders = _reactivationList.Where(wo => wo.IsSelected).Select(wo => wo.Entity).ToList(),
                };
                return request;
            }
            return null;
        }
        #endregion

        #region Clean Up

        /// <summary>
        /// Each child view model is cleaned up before its field is cleared; the command field is
        /// reset so a later access builds a new one.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_reactivationList != null)
            {
                _reactivationList.Cleanup();
                _reactivationList = null;
            }

            _saveCommand = null;

            base.Cleanup();
        }

        #endregion
    }
}
