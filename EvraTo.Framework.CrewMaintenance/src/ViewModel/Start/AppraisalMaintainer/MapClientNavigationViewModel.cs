/*
 * Lets a user tick which clients are mapped to an appraisal form, and saves that mapping. Refresh
 * reads the form id and the view-mode flag, loads the form's current mapping, and then loads the
 * full client list. The loaded mapping decides which client rows start ticked, so the order of the
 * two loads matters. Ticking or unticking a row rewrites the shared _mappedClientList, can mark
 * the screen dirty, and reloads vessels for the ticked clients. The side-list filter rebuilds the
 * rows from the cached full list, and Save sends _mappedClientList to the service and closes the
 * screen on success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.AppraisalManagement;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.Data;
using EvraTo.Framework.Resource;
namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.AppraisalMaintainer
{
    public class MapClientNavigationViewModel : BaseNavigationViewModel
    {
        private string _formId;
        /// <summary>
        /// Working copy of the form's client mapping, and the list that gets saved. Rebuilt rows
        /// take their ticks from it. Unticked entries that have a CfcId are flagged IsDeleted
        /// instead of being removed.
        /// </summary>
        private List<CrewAppraisalFormMaappedClient> _mappedClientList;
        /// <summary>
        /// Every client from the last load, kept so filtering can rebuild the rows without another
        /// service call.
        /// </summary>
        private List<UserMenuItem> _clientAllList;
        private bool _isViewMode;
        private MapClientsCollectionViewModel _clientList;
        private MapClientSideListFilterViewModel _sideListFilter;
        private MappedVesselCollectionViewModel _vesselCollection;
        private RelayCommand _saveCommand;

        public bool IsViewMode
        {
            get
            {
                return _isViewMode;
            }

            set
            {
                Set(() => IsViewMode, ref _isViewMode, value);
            }
        }

        public MapClientsCollectionViewModel ClientList
        {
            get
            {
                return _clientList;
            }

            set
            {
                Set(() => ClientList, ref _clientList, value);
            }
        }

        /// <summary>
        /// Gets or sets the FilterViewModel.
        /// </summary>
        public MapClientSideListFilterViewModel SideListFilter
        {
            get
            {
                return _sideListFilter;
            }

            set
            {
                Set(() => SideListFilter, ref _sideListFilter, value);
            }
        }

        /// <summary>
        /// Gets or sets the vessel collection based on the selected clients.
        /// </summary>
        public MappedVesselCollectionViewModel VesselCollection
        {
            get
            {
                return _vesselCollection;
            }

            set
            {
                Set(() => VesselCollection, ref _vesselCollection, value);
            }
        }

        public RelayCommand SaveCommand
        {
            get
            {
                // Created once on first read. CanSave is re-evaluated only when
                // RaiseCommandChanges is called.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        public MapClientNavigationViewModel()
            : base("Map Client")
        {
            // The filter calls back into FilterSideList on search or clear. ClientList is not
            // created here; GetClientsAsync creates it on the first load.
            SideListFilter = new MapClientSideListFilterViewModel(NavigationContext);
            SideListFilter.ApplyFilterAction += FilterSideList;
            VesselCollection = new MappedVesselCollectionViewModel(NavigationContext);
        }

        protected override async void Refresh(object parameter)
        {
            // A null parameter does nothing. The expected value is a dictionary with optional
            // "FormId" and "IsViewAppraisal" keys.
            if (parameter != null)
            {
                Dictionary<string, object> parameters = parameter as Dictionary<string, object>;

                if (parameters.ContainsKey("FormId"))
                {
                    _formId = parameters["FormId"] as string;
                }

                // Set View mode.
                if (parameters.ContainsKey("IsViewAppraisal"))
                {
                    IsViewMode = (bool)parameters["IsViewAppraisal"];
                }

                ReleaseCurrentCancelationToken();
                // One fresh token from the base class is shared by both loads below.
                CancellationToken token = CreateCurrentCancelationToken();

                // The mapping must load first, because GetClientsAsync ends in
                // RaiseClientListChanges, which ticks rows from _mappedClientList.
                await GetMappedClientsAsync(token);
                await GetClientsAsync(token);
            }
        }

        private async Task GetMappedClientsAsync(CancellationToken token)
        {
            AddIsBusy();

            try
            {
                // If the call is cancelled, the exception is swallowed and _mappedClientList keeps
                // its earlier value, which is null on the first load.
                this._mappedClientList = await VMService.DataService.VesselOnboardCrewService.GetAppraisalFormMappedClient(_formId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
        }

        private bool CanSave()
        {
            // Save is enabled only after a change has marked the context dirty and at least one
            // client row exists. View mode is not checked here.
            return NavigationContext != null &&
                NavigationContext.IsDirty &&
                ClientList != null &&
                ClientList.Any();
        }

        private void Save()
        {
            // An empty or never-loaded mapping is not sent; the user gets an information alert
            // instead. The save task is started but not awaited, so Save returns before the
            // service call ends.
            if (_mappedClientList != null && _mappedClientList.Any())
            {
                Task saveTask = SaveClientsListAsync();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Do not have records to save.");
            }
        }

        private async Task SaveClientsListAsync()
        {
            UpdateResponse<List<CrewAppraisalFormMaappedClient>> response = null;
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            AddIsBusy();

            try
            {
                // Sends the whole list, including entries flagged IsDeleted.
                response = await VMService.DataService.VesselOnboardCrewService.MapClientToAppraisalForm(_mappedClientList, true, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled call leaves response null, and a failed one reports OperationSuccess
            // false. Both cases end silently and leave the screen open.
            if (response != null && response.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Template and Client mapping updated successfully.");
                // Broadcasts true to any recipient registered for the "RefreshToken" token before
                // this screen closes.
                Messenger.Default.Send<bool>(true, "RefreshToken");
                CloseAfterSave();
            }
        }

        /// <summary>
        /// This filters the lookup list as per the search criteria for left hand side list box
        /// </summary>
        private void FilterSideList()
        {
            // Existing rows and vessels are thrown away because the rows are rebuilt as new view
            // models. Their ticks are restored from _mappedClientList in RaiseClientListChanges.
            if (ClientList != null && ClientList.Any())
            {
                ClientList.CleanupItems();
                ClientList.Clear();
            }

            if (VesselCollection != null && VesselCollection.Any())
            {
                VesselCollection.CleanupItems();
                VesselCollection.Clear();
            }

            // Matching is a case-insensitive substring test on DisplayText; for example, the
            // search "ma" matches "Marlow". If the text is not blank but nothing matches, neither
            // branch runs and the list stays empty. Blank text restores every client.
            if (SideListFilter != null && this._clientAllList != null && !string.IsNullOrWhiteSpace(SideListFilter.SearchText) && this._clientAllList.Any(x => x.DisplayText.ToLower().Contains(SideListFilter.SearchText.ToLower())))
            {
                ClientList.AddRange(_clientAllList.Where(y => y.DisplayText.ToLower().Contains(SideListFilter.SearchText.ToLower())).Select(x => new CrewAppraisalFormMaappedClientViewModel(new CrewAppraisalFormMaappedClient() { CmpId = x.Identifier, ClientName = x.DisplayText }, NavigationContext, false)));
            }
            else if (SideListFilter != null && this._clientAllList != null && string.IsNullOrWhiteSpace(SideListFilter.SearchText))
            {
                ClientList.AddRange(_clientAllList.Select(x => new CrewAppraisalFormMaappedClientViewModel(new CrewAppraisalFormMaappedClient() { CmpId = x.Identifier, ClientName = x.DisplayText }, NavigationContext, false)));
            }

            RaiseClientListChanges();
        }

        private void RaiseClientListChanges()
        {
            if (ClientList != null && ClientList.Any())
            {
                ClientList.ToList().ForEach(x =>
                {
                    // Only mapping entries not flagged IsDeleted tick a row, so a client unticked
                    // earlier stays unticked after filtering. A ticked row also takes that entry's
                    // CfcId.
                    if (this._mappedClientList != null && this._mappedClientList.Any(client => client.CmpId == x.CmpId && !client.IsDeleted))
                    {
                        x.CfcId = this._mappedClientList.Where(client => (client.CmpId == x.CmpId && client.IsDeleted == false)).FirstOrDefault().CfcId;
                        x.IsChecked = true;
                    }

                    x.AfmId = this._formId;
                    // The handler is attached after IsChecked is set above, so the initial tick
                    // does not reach ClientCheckChanged through it. Rebuilt rows are new objects,
                    // so each one gets a single subscription.
                    x.IsCheckedChanged += ClientCheckChanged;
                    x.SetStartMarkDirty();
                });

                // Vessels load only when some mapping exists. A form with no mapped clients shows
                // no vessels until a row is ticked.
                if (this._mappedClientList != null && this._mappedClientList.Any())
                {
                    GetVesselListing();
                }
            }

            RaiseCommandChanges();
        }

        private void GetVesselListing()
        {
            if (VesselCollection != null && VesselCollection.Any())
            {
                VesselCollection.CleanupItems();
                VesselCollection.Clear();
            }

            // Vessels are requested only for ticked rows. With none ticked, the collection is left
            // empty.
            if (ClientList != null && ClientList.Any(x => x.IsChecked))
            {
                VesselCollection.XmlRequest = GetXmlStringForVesselMappingRequest(ClientList.Where(x => x.IsChecked).ToList());
                VesselCollection.Refresh();
            }
        }

        private void ClientCheckChanged()
        {
            // Recomputes _mappedClientList from the rows in the current, possibly filtered,
            // ClientList. Mapping entries for clients hidden by the filter are left as they are.
            if (ClientList.Any() && this._mappedClientList != null)
            {
                List<CrewAppraisalFormMaappedClient> entitiesToRemove = new List<CrewAppraisalFormMaappedClient>();
                IEnumerable<CrewAppraisalFormMaappedClientViewModel> checkedtems = ClientList.Where(client => client.IsChecked);
                IEnumerable<CrewAppraisalFormMaappedClientViewModel> uncheckedItems = ClientList.Where(client => !client.IsChecked);
                int masterCount = _mappedClientList.Count();
                // A ticked client is added only if its CmpId is not already in the list. A client
                // that was previously soft-deleted is matched here, so it is not added again and
                // its IsDeleted flag is cleared below.
                _mappedClientList.AddRange(checkedtems.Where(client => !_mappedClientList.Any(x => x.CmpId == client.CmpId)).Select(client => client.Entity));
                _mappedClientList.ForEach(entity =>
                {
                    // Example: entry A has a CfcId and entry B has none, and both are unticked. A
                    // is kept but flagged IsDeleted, while B is collected for removal. The count
                    // falls from 2 to 1, so the screen is marked dirty.
                    if (ClientList.Any(client => client.IsChecked == false && client.CmpId == entity.CmpId))
                    {
                        if (!string.IsNullOrWhiteSpace(entity.CfcId))
                        {
                            entity.IsDeleted = true;
                        }
                        else
                        {
                            entitiesToRemove.Add(entity);
                        }
                    }
                    else if (entity.IsDeleted && checkedtems.Any(client => client.CmpId == entity.CmpId))
                    {
                        entity.IsDeleted = false;
                    }
                });

                // Removal is done after the ForEach because changing the list inside
                // List<T>.ForEach would make it throw.
                entitiesToRemove.ForEach(entity => _mappedClientList.Remove(entity));

                // A change that keeps the count the same and flags nothing, such as re-ticking a
                // newly added client, does not call AddIsDirty. Nothing here clears an earlier
                // dirty mark.
                if (_mappedClientList.Count != masterCount || _mappedClientList.Any(entity => entity.IsDeleted == true))
                {
                    AddIsDirty();
                }
            }

            RaiseCommandChanges();
            GetVesselListing();
        }

        private async Task GetClientsAsync(CancellationToken token)
        {
            // Requests the account-label level of the vessel tree. Each returned item becomes one
            // client row, with Identifier as CmpId and DisplayText as ClientName.
            UserMenuItem menuItem = new UserMenuItem() { UserMenuItemType = DataServices.Shared.Enumerations.Common.UserMenuItemType.AccountLabel };

            List<UserMenuItem> clientList = new List<UserMenuItem>();

            AddIsBusy();

            try
            {
                // On cancellation, _clientAllList keeps its previous value and the rows are still
                // rebuilt from it.
                this._clientAllList = await VMService.DataService.VesselDrillAndCampaignServiceCoreAPI.GetAllVesselTreeNodeSubLevel(menuItem, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // The first load creates ClientList; later loads clear it and reuse the same
            // collection.
            if (this.ClientList == null)
            {
                this.ClientList = new MapClientsCollectionViewModel(this.NavigationContext);
            }
            else if (this.ClientList.Any())
            {
                this.ClientList.CleanupItems();
                this.ClientList.Clear();
            }

            if (this._clientAllList != null && this._clientAllList.Any())
            {
                this.ClientList.AddRange(this._clientAllList.Select(x => new CrewAppraisalFormMaappedClientViewModel(new CrewAppraisalFormMaappedClient() { CmpId = x.Identifier, ClientName = x.DisplayText }, NavigationContext, false)));
            }

            RaiseClientListChanges();
        }

        private string GetXmlStringForVesselMappingRequest(List<CrewAppraisalFormMaappedClientViewModel> clientList)
        {
            if (clientList != null)
            {
                // Each ticked client becomes one request item, with the fixed category id and its
                // CmpId as the sub-category. The serialized string becomes the vessel collection's
                // XmlRequest.
                return MapVesselXmlContractSerializer<VesselMappingRequest>.GetXmlString(new VesselMappingRequest
                {
                    Items = (from node in clientList
                             select new VesselMappingRequestItem
                             {
                                 CategoryId = "GLAS00000024",
                                 SubCategoryId = node.CmpId,
                             }).ToList(),
                });
            }

            return null;
        }

        public override void Cleanup()
        {
            // Children are cleaned up and released before the base cleanup. Cleaning up
            // SideListFilter also clears its ApplyFilterAction link back to this view model.
            if (ClientList != null)
            {
                ClientList.Cleanup();
                ClientList = null;
            }

            if (VesselCollection != null)
            {
                VesselCollection.Cleanup();
                VesselCollection = null;
            }

            if (SideListFilter != null)
            {
                SideListFilter.Cleanup();
                SideListFilter = null;
            }

            base.Cleanup();
        }
    }
}
