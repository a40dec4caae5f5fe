/*
 * Drives the tab that maps a client's payscale items to accounts and pay centres. It also shows
 * the vessel's crew profile, saves edited mappings, and can replace the current rows with another
 * client's mappings. Refresh builds a new mapping collection from the selected client setup and
 * passes RaiseCommandChanges to it as a callback. SaveData checks, tidies and submits the rows,
 * then reloads through RefreshPage. A string message on "ImportClientAccountToken" starts
 * CloneClient, which cancels the existing rows and adds the other client's rows as unsaved ones.
 * Cleanup drops the message registration and the child view models.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using EvraTo.Framework.Common.Model.Marine.VesselDetails;
using EvraTo.Framework.Common.Model;
using System.Collections.Generic;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start
{
    public class AccountMappedTabViewModel : TabItemViewModel<ClientSetUpResponseViewModel>
    {
        /// <summary>
        /// Set only by Refresh when its parameter is not null; CloneClientAccount passes it to each
        /// imported row.
        /// </summary>
        private string _chartHeaderId;

        private VesselCrewProfileResponseViewModel _crewProfileDetails;
        /// <summary>
        /// Visible setter  
        /// </summary>
        public VesselCrewProfileResponseViewModel CrewProfileDetails
        {
            get { return _crewProfileDetails; }
            set { Set(() => CrewProfileDetails, ref _crewProfileDetails, value); }
        }
        private AccountMappingCollectionViewModel _payscaleAccountMappingList;
        /// <summary>
        /// Visible setter  
        /// </summary>
        public AccountMappingCollectionViewModel PayscaleAccountMappingList
        {
            get { return _payscaleAccountMappingList; }
            set { Set(() => PayscaleAccountMappingList, ref _payscaleAccountMappingList, value); }
        }

        private string _clientId;
        /// <summary>
        /// Visible setter  
        /// </summary>
        public string ClientId { get { return _clientId; } set { Set(() => ClientId, ref _clientId, value); } }
        private RelayCommand _saveCommand;
        /// <summary>
        /// Command for SaveData.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                // Created on first access; Save is enabled only while the navigation context is
                // dirty, and RaiseCommandChanges makes the view ask again.
                return _saveCommand ?? (_saveCommand = new RelayCommand(SaveData, CanSaveData));
            }
        }

        private RelayCommand _cancelCommand;
        /// <summary>
        /// Command for Cancel.
        /// </summary>
        public RelayCommand CancelCommand
        {
            get
            {
                // With no can-execute check, Cancel is always enabled; it drops edits by clearing
                // the dirty flag and reloading.
                return _cancelCommand ?? (_cancelCommand = new RelayCommand(RefreshPage));
            }
        }

        private RelayCommand _importAccountsCommand;

        /// <summary>
        /// Command for ImportAccountsCommand.
        /// </summary>
        public RelayCommand ImportAccountsCommand
        {
            get
            {
                // Import is disabled until a mapping list exists and while that list is in edit
                // mode.
                return _importAccountsCommand ?? (_importAccountsCommand = new RelayCommand(ImportAccounts, CanImport));
            }
        }

        public AccountMappedTabViewModel(INavigationContext navigationContext) : 
            base(navigationContext, "MAP ACCOUNT & PAYCENTRE", false)
        {
            // Cleanup unregisters with the same token and handler, so both must change together.
            Messenger.Default.Register<string>(this, "ImportClientAccountToken", CloneClient);
            // Editing sets the dirty flag, and this handler re-evaluates the commands so Save
            // becomes enabled.
            NavigationContext.IsDirtyChanged += (sender, args) => RaiseCommandChanges();
        }

        /// <summary>
        /// Designer constructor: outside design mode it builds no mapping list, so every command
        /// whose check needs the list stays disabled.
        /// </summary>
        public AccountMappedTabViewModel() :
            base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "MAP ACCOUNT & PAYCENTRE", false)
        {
            if (IsInDesignMode)
            {
                PayscaleAccountMappingList = new AccountMappingCollectionViewModel(NavigationContext, null, null, null);
                PayscaleAccountMappingList.Refresh();
            }
        }

        /// <summary>
        /// The old list is cleaned up before it is replaced. With a null parameter the list stays
        /// null, and ClientId, the chart header id and the crew profile keep their previous values.
        /// </summary>
        public override async void Refresh(ClientSetUpResponseViewModel parameter)
        {
            if (PayscaleAccountMappingList != null)
            {
                PayscaleAccountMappingList.Cleanup();
                PayscaleAccountMappingList = null;
            }

            if (parameter != null)
            {
                PayscaleAccountMappingList = new AccountMappingCollectionViewModel(NavigationContext, () => RaiseCommandChanges(),
                    parameter.ClientIdentifier, parameter.ChartHeaderIdentifier);
                PayscaleAccountMappingList.Refresh();

                this._chartHeaderId = parameter.ChartHeaderIdentifier;
                ClientId = parameter.ClientIdentifier;

                // The crew profile is fetched only when both vessel ids are present; otherwise an
                // empty view model is set so the view still has an object.
                if (!string.IsNullOrWhiteSpace(parameter.VesselIdentifier) && !string.IsNullOrWhiteSpace(parameter.VesselManagmentId))
                {
                    await GetCrewProfileList(parameter.VesselIdentifier, parameter.VesselManagmentId);
                }
                else
                {
                    CrewProfileDetails = new VesselCrewProfileResponseViewModel();
                }
            }
        }

        /// <summary>
        /// If the list is null or empty, or the tab or any row fails validation, nothing is saved
        /// and no message is shown here.
        /// </summary>
        private async void SaveData()
        {
            if (PayscaleAccountMappingList != null && PayscaleAccountMappingList.Any())
            {
                // True as soon as one row's own Validate returns false.
                var invalidList = PayscaleAccountMappingList.ToList().Where(x => !x.Validate()).Any();

                if (Validate() && !invalidList)
                {
                    var token = this.CreateCurrentCancelationToken();
                    UpdateResponse<List<string>> result = null;
                    var entityList = PayscaleAccountMappingList.Select(x => x.Entity).ToList();
                    // Cancelled rows that were never saved (no mapping id) are dropped, while
                    // cancelled rows that have an id are still sent. For example, a new cancelled
                    // row, a saved cancelled row and a new active row give two entities.
                    entityList.RemoveAll(x => x.IsCancelled && string.IsNullOrWhiteSpace(x.PayScaleAccountMappingId));
                    entityList.ForEach(x =>
                    {
                        // A blank comment is left as it is, a blank accounting name becomes null,
                        // and a missing portage-comment flag becomes false.
                        x.Comment = !string.IsNullOrWhiteSpace(x.Comment) ? x.Comment.Trim() : x.Comment;
                        x.ClientPayscaleItemAccountingName = !string.IsNullOrWhiteSpace(x.ClientPayscaleItemAccountingName) ?
                        x.ClientPayscaleItemAccountingName.Trim() : null;
                        x.IsCommentRequiredInPortage = x.IsCommentRequiredInPortage ?? false;
                    });

                    // Reached empty only when every row was an unsaved cancelled one.
                    if (entityList.Any())
                    {
                        AddIsBusy();
                        try
                        {
                            // A cancelled request leaves result null, and that null is reported as
                            // a failure below.
                            result = await VMService.DataService.GrossPayrollServiceCoreAPI.SavePayscaleAccountMappingDetails(entityList, token);
                        }
                        catch (OperationCanceledException) { }
                        finally
                        {
                            RemoveIsBusy();
                        }

                        if (result != null)
                        {
                            // Any affected record counts as success and reloads the page.
                            // Otherwise, a non-empty Result holds the ids of payscale items that
                            // are already mapped.
                            if (result.RecordsAffected > 0)
                            {
                                VMService.DialogService.AlertOnUI(MessageType.Information, "Payscale account mapping saved successfully.");
                                RefreshPage();
                            }
                            else if (result.Result != null && result.Result.Any())
                            {
                                string payscaleName = string.Empty;
                                int count = 0;
                                List<string> payscaleItemIds = result.Result;
                                foreach (var item in payscaleItemIds)
                                {
                                    if (this.PayscaleAccountMappingList.PayscaleItemList != null)
                                    {
                                        // Ids are turned into names through PayscaleItemList, and
                                        // an unknown id adds an empty name. For example, ids whose
                                        // items are named Basic and Overtime give "Basic,
                                        // Overtime".
                                        var itemName = this.PayscaleAccountMappingList.PayscaleItemList.Any(z => z.PayScaleItemId == item) ?
                                            this.PayscaleAccountMappingList.PayscaleItemList.FirstOrDefault(z => z.PayScaleItemId == item).PayScaleItemName : string.Empty;
                                        if (count == 0)
                                        {
                                            payscaleName += itemName;
                                        }
                                        else
                                        {
                                            payscaleName += ", " + itemName;
                                        }
                                    }
                                    count++;
                                }
                                VMService.DialogService.Alert($"Following payscale(s) are already mapped: \n {payscaleName}");
                            }
                        }
                        else
                        {
                            // Covers both a null service response and a cancelled call.
                            VMService.DialogService.AlertOnUI(MessageType.Error, "Payscale account mapping failed.");
                        }
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Please map atleast one payscale.");
                    }
                }
            }
        }

        private bool CanSaveData()
        {
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        /// <summary>
        /// The dirty flag is cleared before reloading, so Save is disabled again once the rows are
        /// rebuilt from the last Parameter.
        /// </summary>
        private void RefreshPage()
        {
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }
            Refresh(Parameter);
        }

        private async Task GetCrewProfileList(string vesselId, string vesselManagmentId)
        {
            var request = new VesselCrewProfileRequest { VesselId = vesselId, VesselManagementId = vesselManagmentId };

            VesselCrewProfileResponse response = null;

            this.ReleaseCurrentCancelationToken();
            var token = this.GetCurrentCancellationToken();

            this.AddIsBusy();
            try
            {
                if (request != null)
                {
                    response = await VMService.DataService.SSMarineAPI.GetVesselManagementCrewProfileDetail(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }

            // A null response, for example after cancellation, leaves the previous crew profile in
            // place.
            if (response != null)
            {
                this.CrewProfileDetails = new VesselCrewProfileResponseViewModel(response, NavigationContext);
            }

        }

        /// <summary>
        /// Opens the import dialog for the current ClientId.
        /// </summary>
        private void ImportAccounts() => VMService.ModuleNavigationService.GrossPayroll.ImportAccountsDialogView(NavigationContext, ClientId);

        private bool CanImport() => this.PayscaleAccountMappingList != null && !this.PayscaleAccountMappingList.IsInEditMode;

        /// <summary>
        /// Message handler: blank client ids are ignored.
        /// </summary>
        private async void CloneClient(string clientId)
        {
            if (!string.IsNullOrWhiteSpace(clientId)) await CloneClientAccount(clientId);
        }

        private async Task CloneClientAccount(string clientId)
        {
            List<PayScaleAccountMappingDetail> result = null;
            AddIsBusy();
            try
            {
                result = await VMService.DataService.GrossPayrollServiceCoreAPI
                                  .GetPayscaleAccountMappingByClientId(clientId, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Nothing changes if the fetch was cancelled or no mapping list has been loaded yet.
            if (result != null && this.PayscaleAccountMappingList != null)
            {
                // Every existing row is marked cancelled, even when the other client has no
                // mappings. Importing an empty client therefore leaves all current rows cancelled.
                this.PayscaleAccountMappingList.ToList().ForEach(x => x.IsCancelled = true);

                if (result.Any())
                {
                    this.PayscaleAccountMappingList.AddRange(
                         result.Select(x => new PayScaleAccountMappingWrapperViewModel(
                        NavigationContext, x, _chartHeaderId, () => RaiseCommandChanges())));

                    // The old rows were all just cancelled, so this reaches only the imported rows
                    // that are not themselves cancelled. They take this client's id, and clearing
                    // the mapping id makes them save as new mappings.
                    this.PayscaleAccountMappingList.Where(x => !x.IsCancelled).ToList().ForEach(x =>
                    {
                        x.ClientIdentifier = ClientId;
                        x.PayScaleAccountMappingId = null;
                    });

                    // Runs only after the imported rows are in the list.
                    await this.PayscaleAccountMappingList.GetAdjustmentList();
                }
            }
        }

        /// <summary>
        /// The null checks are needed because the commands are created on first use and cleared by
        /// Cleanup. The property change named "RaiseCommandChanges" lets bindings that watch that
        /// name re-evaluate.
        /// </summary>
        public void RaiseCommandChanges()
        {
            _saveCommand?.RaiseCanExecuteChanged();
            _cancelCommand?.RaiseCanExecuteChanged();
            _importAccountsCommand?.RaiseCanExecuteChanged();
            base.RaisePropertyChanged("RaiseCommandChanges");
        }

        /// <summary>
        /// Works on the fields instead of the properties, so no PropertyChanged is raised while
        /// tearing down. Commands accessed again after this are created anew.
        /// </summary>
        public override void Cleanup()
        {
            if (_payscaleAccountMappingList != null)
            {
                _payscaleAccountMappingList.Cleanup();
                _payscaleAccountMappingList = null;
            }

            if (_crewProfileDetails != null)
            {
                _crewProfileDetails.Cleanup();
                _crewProfileDetails = null;
            }

            _cancelCommand = null;
            _saveCommand = null;
            _importAccountsCommand = null;
            Messenger.Default.Unregister<string>(this, "ImportClientAccountToken", CloneClient);
            base.Cleanup();
        }
    }
}
