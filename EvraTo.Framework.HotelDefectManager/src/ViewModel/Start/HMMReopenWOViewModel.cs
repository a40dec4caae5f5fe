/*
 * Gathers a reopen comment for a hotel work order and submits it through the work order status
 * update service. Refresh takes a prepared HotelWOStatusUpdateRequest from the navigation
 * parameters, and editing ReopenComment marks the view dirty and refreshes the save command. Save
 * runs the non-blank comment validation, copies the comment onto the request and starts
 * ReopenDefect. ReopenDefect keeps the view busy during the call and, on success, alerts the user,
 * broadcasts true on the "DeleteRejectDefect" token and closes.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start
{
    public class HMMReopenWOViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Supplied by the caller through Refresh; Save only fills in its ReopenComment before
        /// sending it.
        /// </summary>
        private HotelWOStatusUpdateRequest _request;

        private string _reopenComment;
        public string ReopenComment
        {
            get { return _reopenComment; }
            set
            {
                // Set returns true only when the value actually changes, so assigning the same
                // text neither marks dirty nor re-raises commands; AddIsDirty is called at most
                // once while IsDirty stays true.
                if (Set(() => ReopenComment, ref _reopenComment, value))
                {
                    if (!IsDirty)
                        AddIsDirty();

                    RaiseCommandChanges();
                }
            }
        }

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        public HMMReopenWOViewModel()
            : base("Reopen Comment", "Reopen Comment", null)
        {
            #region Validations
            CreateValidations();
            #endregion

            if (IsInDesignMode)
            {
                ReopenComment = "Reopen Comment";
            }
        }

        protected override void Refresh(object parameter)
        {
            Dictionary<string, object> dicParam = parameter as Dictionary<string, object>;
            // If the parameter is not a dictionary, _request keeps its previous value; a value of
            // another type becomes null through as, and Save then does nothing.
            if (dicParam != null)
            {
                _request = dicParam["WorkOrderRequest"] as HotelWOStatusUpdateRequest;
            }

        }

        #region Overrides

        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
                _saveCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }
        public override bool CanClose()
        {
            return !IsBusy;
        }
        #endregion

        #region Validations

        private void CreateValidations()
        {
            this.AddPropertyValidation(() => ReopenComment,
            () =>
            {
                // Null, empty or whitespace-only text returns the error message; any other text
                // returns an empty string.
                return string.IsNullOrWhiteSpace(ReopenComment) ? "Reopen comment cannot be blank" : string.Empty;
            });
        }
        #endregion

        private bool CanSave()
        {
            // Reads dirtiness from NavigationContext rather than the view model's IsDirty checked
            // in the ReopenComment setter, and is false while no context is set.
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        private void Save()
        {
            if (Validate())
            {
                if (_request != null)
                {
                    _request.ReopenComment = ReopenComment;
                    // Started without awaiting, so Save returns before the update finishes.
                    Task tskReopenDefect = ReopenDefect();
                }
            }
        }

        #region Methods

        private async Task ReopenDefect()
        {
            UpdateResponse<bool> response = null;

            // Releases any earlier cancellation token before creating the one passed to the
            // service call.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            AddIsBusy();

            // A cancelled call is swallowed and leaves response null; RemoveIsBusy runs in finally
            // either way.
            try
            {
                response = await VMService.DataService.VesselHDMService.UpdateHotelWOStatus(_request, true, token);

            }
            catch (System.OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Success here is judged by OperationSuccess, not by the response's Result value; a
            // null response skips the alert and close.
            if (response != null && response.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Information, "Defect reopened successfully.");
                Messenger.Default.Send(true, "DeleteRejectDefect");
                CloseAfterSave();
            }
        }

        #endregion

        #region Cleanup
        public override void Cleanup()
        {
            // Dropping the cached command means a later SaveCommand access builds a new one.
            _saveCommand = null;
            
            base.Cleanup();
        }
        #endregion
    }
}
