/*
 * Runs a dialog that lists the drill-hour entries for one crew work record on a chosen date, and
 * removes the entries the user ticks, which requires a reason. Refresh reads its inputs from a
 * RestAndWorkStartParameters object. It then loads the vessel header and the drill list at the
 * same time, and only the drill list load takes a fresh cancellation token. Rows are toggled
 * through SelectedDrillCommand. Save is enabled once the navigation context is dirty, which
 * editing Reason causes, and it proceeds only when validation passes. SaveAsync sends one request
 * per ticked row; on success it alerts, closes the dialog and broadcasts a "DrillsRemoved"
 * message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Marine.WorkAndRestHours;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.WorkAndRest;
using EvraTo.Framework.Common.ModuleNavigation.WorkAndRest;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start
{
#pragma warning disable CS1591

    public class RemoveDrillsDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Work record id taken from the parameters; it goes into the load request and into every
        /// save request.
        /// </summary>
        private string _wrkId;
        /// <summary>
        /// Kept between refreshes, so a later Refresh(null) reuses the last parameters; it is
        /// released in Cleanup.
        /// </summary>
        private RestAndWorkStartParameters _parameter;
        private string _vesselId;
        private DateTime? _selectedDate;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private VesselCrewMember _crewDetails;
        private SpecialisedObservableCollection<RemoveDrillHoursResponseViewModel> _drillHoursList;
        private string _reason;

        #region Bindable Properties

        public DateTime? SelectedDate
        {
            get { return _selectedDate; }
            set { Set(() => SelectedDate, ref _selectedDate, value); }
        }
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }
        public VesselCrewMember CrewDetails
        {
            get { return _crewDetails; }
            set { Set(() => CrewDetails, ref _crewDetails, value); }
        }
        public SpecialisedObservableCollection<RemoveDrillHoursResponseViewModel> DrillHoursList
        {
            get { return _drillHoursList; }
            set { Set(() => DrillHoursList, ref _drillHoursList, value); }
        }

        public string Reason
        {
            get { return _reason; }
            set 
            { 
                // Set returns true only when the text actually changes, so assigning the same
                // value again neither marks the context dirty nor re-queries the commands.
                if (Set(() => Reason, ref _reason, value))
                {
                     // Marking the context dirty is what makes CanSave return true;
                     // RaiseCommandChanges then tells the bound Save button to re-check it.
                     AddIsDirty();
                     RaiseCommandChanges();
                }
            }
        }

        #endregion

        private RelayCommand<RemoveDrillHoursResponseViewModel> _selectedDrillCommand;
        public RelayCommand<RemoveDrillHoursResponseViewModel> SelectedDrillCommand
        {
            get
            {
                // Created on first access and cached, so every binding shares one command
                // instance.
                return _selectedDrillCommand ?? (_selectedDrillCommand = new RelayCommand<RemoveDrillHoursResponseViewModel>(SelectedDrill));
            }
        }

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                // CanSave is the enable predicate; it is re-evaluated only when
                // RaiseCommandChanges calls RaiseCanExecuteChanged.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        public RemoveDrillsDialogViewModel() : base("Remove Drills", "Remove Drills")
        {
            // Registering the Reason rule here lets Validate() in Save reject a blank reason.
            AddValidation();
        }

        protected async override void Refresh(object parameter)
        {
            // A null argument keeps the previous parameters; an argument of another type becomes
            // null through the as-cast, and the fields below are then left unchanged.
            if (parameter != null)
            {
                _parameter = parameter as RestAndWorkStartParameters;
            }

            // Without parameters, the id, date, vessel and crew keep their earlier values, or stay
            // null on the first call, and both loads still run with them.
            if (_parameter != null)
            {
                _wrkId = _parameter.WrkId;
                SelectedDate = _parameter.SelectedDate;
                _vesselId = _parameter.VesselId;
                CrewDetails = _parameter.CrewMemberDetail;
            }

            //Releases any current Cancellation Token
            ReleaseCurrentCancelationToken();

            //Create a new cancellation source
            var token = GetCurrentCancellationToken();

            // Both loads run at the same time and Refresh resumes only after both finish; only the
            // drill load can be canceled by the token.
            await Task.WhenAll(GetVesselHeaderDetail(_vesselId),
                               GetDrillHoursWithinDateRange(token));
        }

        public override void RaiseCommandChanges()
        {
            // The command is created lazily, so before the view first binds it there is nothing to
            // notify.
            if(_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        #region Properties Validation

        private void AddValidation()
        {
            // An empty message means valid; null, empty or whitespace-only text such as "   "
            // yields the error.
            AddPropertyValidation(() => Reason,
            () => String.IsNullOrWhiteSpace(Reason) ?
            "Reason cannot be blank." : string.Empty);
        }

        /// <summary>
        /// Method gets invoked when selected item is changed.
        /// </summary>
        /// <param name="selectedItem"></param>
        private void SelectedDrill(RemoveDrillHoursResponseViewModel selectedItem)
        {
            if(selectedItem != null)
            {
                // Toggles the flag, so activating the same row twice leaves it unselected; a null
                // item is ignored.
                selectedItem.IsSelected = !selectedItem.IsSelected;
            }            
        }
        #endregion

        private async Task GetVesselHeaderDetail(string vesselId)
        {
            // The header view model is built once and reused, and later refreshes only change its
            // VesselId before reloading.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        private async Task GetDrillHoursWithinDateRange(CancellationToken token)
        {
            // The old rows are cleared and the list is set to null first, so a canceled or empty
            // load leaves no stale rows on screen.
            if (DrillHoursList != null) 
            {
                DrillHoursList.Clear();
                DrillHoursList = null;
            }

            RemoveDrillHoursRequest request = new RemoveDrillHoursRequest()
            {
                WrkId = _wrkId,
                SelectedDate = SelectedDate,
            };

            List<RemoveDrillHoursResponse> response = null;
            AddIsBusy();
            try
            {
                // If the call is canceled, response stays null and DrillHoursList stays null;
                // other exceptions propagate after the finally block releases the busy count.
                response = await VMService.DataService.SSMarineWorkAndRestAPI.GetDrillHoursBetweenDateRange(request, token);
            }
            catch (OperationCanceledException oex)
            {
                //We don't need to log or alert when Task was simply canceled
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null)
            {
                DrillHoursList = new SpecialisedObservableCollection<RemoveDrillHoursResponseViewModel>();
                // Each response row is wrapped with the navigation context and sorted by StartDate
                // ascending, so the earliest drill appears first.
                DrillHoursList.AddRange(response.Select(x => new RemoveDrillHoursResponseViewModel(x,NavigationContext)).OrderBy(x => x.StartDate));
            }
        }

        private bool CanSave()
        {
            // False when there is no context, so Save stays disabled until a context exists and
            // something has marked it dirty.
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        private void Save()
        {
            // Validation fails when Reason is blank, and then no request is built or sent.
            if (Validate())
            {
                SaveAsync();
            }
        }

        private async Task SaveAsync()
        {
            List<SaveRemovedDrillHoursRequest> requests = new List<SaveRemovedDrillHoursRequest>();
            // One request per selected row, each carrying this dialog's work id and the shared
            // reason; for example, 3 rows with 2 ticked give 2 requests.
            DrillHoursList?.ForEach(x =>
            {
                if (x.IsSelected)
                {
                    requests.Add(new SaveRemovedDrillHoursRequest()
                    {
                        StartDate = x.StartDate,
                        EndDate = x.EndDate,
                        VdcId = x.VdcId,
                        VdhId = x.VdhId,
                        WrkId = _wrkId,
                        WorkTransactions = x.WorkTransactionDetails,
                        Reason = Reason
                    });
                }
            });


            UpdateResponse<bool> result = null;

            //Releases any current Cancellation Token
            ReleaseCurrentCancelationToken();

            //Create a new cancellation source
            CancellationToken token = CreateCurrentCancelationToken();

            AddIsBusy();
            try
            {
                // The list is never null; with no ticked rows no call is made, result stays null,
                // and the error alert below is shown.
                if(requests != null && requests.Any())
                {
                    result = await VMService.DataService.SSMarineWorkAndRestAPI.SaveRemovedDrillHoursWithReason(requests, token);
                }
            }
            catch (OperationCanceledException oex)
            {
                //We don't need to log or alert when Task was simply canceled
            }
            finally
            {
                RemoveIsBusy();
            }

            // Success requires a response whose Result is true; a null result from cancellation or
            // an empty selection takes the error branch.
            if(result != null && result.Result)
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Success, "Drill Hours removed successfully.");

                // The dialog closes first, then true is sent under the "DrillsRemoved" token so
                // that registered listeners can react to the removal.
                CloseAfterSave();
                Messenger.Default.Send(true, "DrillsRemoved");
            }
            else
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "Failed to remove drill hours.");
            }
        }

        public override void Cleanup()
        {
            // Releases the parameter object, drops the crew reference, cleans and drops the row
            // list, and discards the save command before the base cleanup runs.
            if (_parameter != null)
            {
                _parameter.Cleanup();
            }

            if (_crewDetails != null)
            {
                _crewDetails = null;
            }

            if (_drillHoursList != null) 
            {
                _drillHoursList.Cleanup();
                _drillHoursList = null;
            }

            _saveCommand = null;

            base.Cleanup();
        }
    }
}
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
