/*
 * Loads and saves the free-text comment for one EU MRV report header. Refresh takes an
 * EumrvNavParameter and starts GetComments with its EvhId, which fills Remarks. Edits to Remarks
 * mark the page dirty and re-check SaveCommand. Save sends the header id and Remarks to the
 * service. If a response comes back, it clears the dirty flags, closes the page and broadcasts the
 * header id on the "RefreshEumrvComments" Messenger token. While a load is writing Remarks,
 * _isInitialised is true so the loaded text is not counted as a user edit.
 */
using System;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.VesselEUMRV;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV
{
    public class EUMRVEditCommentsNavigationViewModel : BaseNavigationViewModel
    {
        #region Constructors

        public EUMRVEditCommentsNavigationViewModel() : base("EU MRV Comments", "EU MRV Comments",
            new ResourceIcon("EnvironmentalManagementGeometry")) { }
        #endregion

        #region Variables
        private EumrvNavParameter _eumrvParameter;
        private bool _isInitialised;

        private string _remarks;
        public string Remarks
        {
            get
            {
                return _remarks;
            }
            set
            {
                // Set returns true only when the value actually changed, so assigning the same
                // text neither marks the page dirty nor re-evaluates the command.
                if (Set(() => Remarks, ref _remarks, value))
                {
                    // Skipped during GetComments, where _isInitialised is true, so loading stored
                    // text does not count as an unsaved change.
                    if (!IsDirty && !_isInitialised)
                    {
                        AddIsDirty();
                    }
                    RaiseCommandChange();
                }
            }
        }
        #endregion

        #region Commands

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            // The command is created lazily on first access; CanSave is re-queried whenever
            // RaiseCommandChange runs.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }
        #endregion

        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                // Passed in object for the filter from the Grid, or a predefined FilterDescriptor
                _eumrvParameter = parameter as EumrvNavParameter;

                if (_eumrvParameter != null)
                {
                    // The load is started without awaiting, so Refresh returns at once and Remarks
                    // fills in when the service answers.
                    Task task = GetComments(_eumrvParameter.EvhId);
                }
            }
        }

        private async Task GetComments(string evhId)
        {
            _isInitialised = true;
            string response = null;
            // Releasing the previous token before creating a new one supersedes any load still in
            // flight; that older load then sees cancellation and leaves Remarks alone.
            ReleaseCurrentCancelationToken();
            System.Threading.CancellationToken cancelToken = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                response = await this.VMService.DataService.VesselEUMRVService.GetEUMRVReportComment(evhId, cancelToken);

            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // An empty or blank comment clears Remarks, so the text from the last load does not
            // stay.
            if (!String.IsNullOrWhiteSpace(response))
            {
                Remarks = response;
            }
            else if (!cancelToken.IsCancellationRequested)
            {
                Remarks = String.Empty;
            }
            _isInitialised = false;
        }

        private bool CanSave()
        {
            // Enablement follows the navigation context's dirty flag, not this view model's own
            // IsDirty.
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        /// <summary>
        /// Save reads _eumrvParameter.EvhId, so Refresh must have received an EumrvNavParameter
        /// first.
        /// </summary>
        private async void Save()
        {
            UpdateResponse<bool> response = null;
            ReleaseCurrentCancelationToken();
            System.Threading.CancellationToken cancelToken = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                response = await this.VMService.DataService.VesselEUMRVService.SaveEUMRVReportComment(new SaveEUMRVReportCommentRequest { HeaderId = _eumrvParameter.EvhId, Comment = Remarks }, cancelToken);

            }
            catch (OperationCanceledException) { return; }
            catch (Exception ex)
            {
                VMService.DialogService.AlertOnUI(MessageType.Message, ex.Message);
                return;
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null response leaves both dirty flags set and the page open.
            if (response != null)
            {
                ClearIsDirty();
                if (NavigationContext != null)
                {
                    NavigationContext.ClearIsDirty();
                }
                CloseAfterSave();
                VMService.DialogService.AlertOnUI(MessageType.Message, "EU MRV comments saved successfully.");
                // Receivers registered on the "RefreshEumrvComments" token get the saved header id
                // and can reload their comment display.
                Messenger.Default.Send(_eumrvParameter.EvhId, "RefreshEumrvComments");
            }
        }

        private void RaiseCommandChange()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
        }

        public override void Cleanup()
        {
            _saveCommand = null;
            _eumrvParameter = null;

            base.Cleanup();
        }
    }
}
