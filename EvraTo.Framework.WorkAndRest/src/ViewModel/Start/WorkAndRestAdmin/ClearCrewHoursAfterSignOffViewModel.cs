/*
 * Lets the user clear a crew member's work-and-rest hours after sign-off. RefreshAsync takes the
 * start parameters, pulls out the clear-hours request and the crew member, and loads the clearable
 * date range from the vessel service. That result is wrapped in ClearHoursResponse, which the view
 * binds to. SaveCommand validates, sends ClearHoursResponse.Entity to ClearCrewHoursAfterSignOff,
 * reports the outcome and closes the view. RefreshAsync must have run first, because only it
 * creates ClearHoursResponse.
 */
using System;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Controls.Navigation;
using  EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Icons;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using System.Runtime.CompilerServices;
using System.Threading;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ModuleNavigation.WorkAndRest;
using EvraTo.Contracts;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.WorkAndRest;
using  EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
    /// <summary>
    ///     Lets the user clear a crew member's hours after sign-off.
    /// </summary>
    public class ClearCrewHoursAfterSignOffViewModel : BaseNavigationViewModel
    {
        #region Variable

        private RestAndWorkStartParameters _parameter;
        private VesselCrewMember _crewMemberDetail;
        private ClearCrewHoursRequest _crewClearHoursRequest;
        private ClearCrewHoursResponseViewModel _clearHoursResponse;
        /// <summary>
        /// Copied from the loaded response's StartDate so the view can limit the earliest date the
        /// user may pick.
        /// </summary>
        private DateTime? _selectableStartDate;
        /// <summary>
        /// Only RefreshAsync sets this, and always to the same value as _isTemporaryCrew.
        /// </summary>
        private bool _isToDateMadatory;
        private bool _isTemporaryCrew;

        private RelayCommand _saveCommand;

        #endregion

        #region Property

        public ClearCrewHoursRequest CrewClearHoursRequest
        {
            get
            {
                return _crewClearHoursRequest;
            }
            set
            {
                Set(() => CrewClearHoursRequest, ref _crewClearHoursRequest, value);
            }
        }

        public ClearCrewHoursResponseViewModel ClearHoursResponse
        {
            get
            {
                return _clearHoursResponse;
            }
            set
            {
                Set(() => ClearHoursResponse, ref _clearHoursResponse, value);
            }
        }

        public DateTime? SelectableStartDate
        {
            get
            {
                return _selectableStartDate;
            }
            set
            {
                Set(() => SelectableStartDate, ref _selectableStartDate, value);
            }
        }

        public bool IsToDateMadatory
        {
            get
            {
                return _isToDateMadatory;
            }
            set
            {
                Set(() => IsToDateMadatory, ref _isToDateMadatory, value);
            }
        }

        public bool IsTemporaryCrew
        {
            get
            {
                return _isTemporaryCrew;
            }
            set
            {
                Set(() => IsTemporaryCrew, ref _isTemporaryCrew, value);
            }
        }

        /// <summary>
        ///     Clears the crew hours.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                // Created on first access; Cleanup sets the field to null, so a later access
                // builds a new command.
                return _saveCommand ?? (_saveCommand = new RelayCommand(ClearHours));
            }
        }

        #endregion

        #region Constructor

        public ClearCrewHoursAfterSignOffViewModel() : base("Clear Hours", "Clear Hours", null)
        {
            // At design time the field is set directly, and the change is then raised by hand so
            // the designer updates.
            if (IsInDesignMode)
            {
                _isToDateMadatory = false;
                RaisePropertyChanged(() => IsToDateMadatory);
            }
        }

        #endregion

        #region Override Method

        /// <summary>
        /// Does nothing when the parameter is null or not a RestAndWorkStartParameters. If
        /// SharedObject is not a ClearCrewHoursRequest, no dates are loaded and ClearHoursResponse
        /// stays unset.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                _parameter = parameter as RestAndWorkStartParameters;

                if (_parameter != null)
                {
                    CrewClearHoursRequest = _parameter.SharedObject as ClearCrewHoursRequest;
                    _crewMemberDetail = _parameter.CrewMemberDetail;

                    if (CrewClearHoursRequest != null)
                    {
                        // For example, a CrewIdTemp of "  " makes both flags false, while any
                        // non-blank value makes both true.
                        IsToDateMadatory = IsTemporaryCrew = !string.IsNullOrWhiteSpace(CrewClearHoursRequest.CrewIdTemp);
                        // Puts a fresh cancellation token in place of the current one before the
                        // load starts.
                        ReleaseCurrentCancelationToken();
                        var token = CreateCurrentCancelationToken();
                        await GetCrewClearHoursDateDetail(token);
                    }
                }
            }
        }

        #endregion

        #region Private Method

        /// <summary>
        /// A cancelled request is swallowed and leaves response null. The busy counter is always
        /// lowered in finally, matching the AddIsBusy call.
        /// </summary>
        private async Task GetCrewClearHoursDateDetail(CancellationToken token)
        {
            ClearCrewHoursResponse response = null;
            AddIsBusy();

            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetCrewClearHoursDate(CrewClearHoursRequest, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null)
            {
                // Wraps the server result and gives it the request's WrkId, because the save
                // payload comes from this view model's Entity.
                ClearHoursResponse = new ClearCrewHoursResponseViewModel(response, NavigationContext, false);
                ClearHoursResponse.WrkId = CrewClearHoursRequest.WrkId;
                SelectableStartDate = ClearHoursResponse.StartDate;
            }
            else
            {
                // On no result or cancellation, an empty view model is still created, so bindings
                // and SaveCommand always have an object to work with.
                ClearHoursResponse = new ClearCrewHoursResponseViewModel(NavigationContext, false);
            }

            // Runs on both branches, after ClearHoursResponse has been assigned.
            ClearHoursResponse.SetStartMarkDirty();
        }


        private void ClearHours()
        {
            // The task is not awaited, so the command returns at once and the save finishes
            // asynchronously.
            var response = ClearCrewHours();
        }

        private async Task ClearCrewHours()
        {
            // If either validation fails, nothing is sent, no alert is shown and the view stays
            // open.
            if (Validate() && ClearHoursResponse.Validate())
            {
                UpdateResponse<bool> response = null;
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                AddIsBusy();
                try
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.ClearCrewHoursAfterSignOff(ClearHoursResponse.Entity, token);
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }

                // Dirty flags are cleared whatever the service result was, before any alert is
                // shown.
                ClearAllIsDirty();

                // Success needs at least one affected record. A null response from cancellation,
                // or zero records, shows the error alert instead.
                if (response != null && response.RecordsAffected > 0)
                {
                    // Broadcasts the crew member under the "CrewUpdated" token so registered
                    // listeners can refresh.
                    Messenger.Default.Send(_crewMemberDetail, "CrewUpdated");
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Clear hours successfully.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Transaction hours not exists for the selected period.");
                }

                // Closes the view after both the success and the error alert.
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Clears dirty state on the response view model, then the parent navigation context, then
        /// this context, skipping any that are null.
        /// </summary>
        private void ClearAllIsDirty()
        {
            if (ClearHoursResponse != null)
            {
                ClearHoursResponse.ClearIsDirty();
            }

            if (NavigationContext != null)
            {
                if ((NavigationContext.ParentNavigationContext != null))
                {
                    NavigationContext.ParentNavigationContext.ClearIsDirty();
                }
                NavigationContext.ClearIsDirty();
            }
        }

        /// <summary>
        /// Drops all references, cleaning up the response view model before letting it go, and
        /// calls base.Cleanup last.
        /// </summary>
        public override void Cleanup()
        {
            if (_parameter != null)
            {
                _parameter = null;
            }

            if (_crewClearHoursRequest != null)
            {
                _crewClearHoursRequest = null;
            }

            if (_clearHoursResponse != null)
            {
                _clearHoursResponse.Cleanup();
                _clearHoursResponse = null;
            }

            if (_crewMemberDetail != null)
            {
                _crewMemberDetail = null;
            }

            _saveCommand = null;

            base.Cleanup();
        }

        #endregion
    }
}
