/*
 * A view model for editing which contracts belong to a company, using two lists: contracts still
 * available and contracts already mapped to the company. When it is not in design mode,
 * construction starts an async load that fills both lists from the purchasing data service and
 * takes the mapped entries out of the available list. The add and remove commands move the
 * selected items between the two lists and then re-sort both by description. Save sends the mapped
 * list with the company id, shows a confirmation, clears the dirty flag and closes. Cleanup
 * releases the lists, selections, commands and close callback.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.CurrencyAndServices
{
    public partial class CompanyMaintainerCommonAddEditContractsViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Invoked with true after a successful save, and set to null by Cleanup.
        /// </summary>
        private Action<object> _closeAction;
        private string _companyId;

        private SpecialisedObservableCollection<Lookup> _availableContractList;
        private Lookup _selectedAvailableContract;
        private SpecialisedObservableCollection<Lookup> _mappedContractList;
        private Lookup _selectedMappedContract;
        private RelayCommand<IEnumerable<object>> _addContractMappingCommand;
        private RelayCommand<IEnumerable<object>> _removeContractMappingCommand;
        private RelayCommand _saveCommand;

        /// <summary>
        /// The design-time and runtime paths each assign both lists, so bindings never see a null
        /// list after construction.
        /// </summary>
        public CompanyMaintainerCommonAddEditContractsViewModel()
            : base("Contracts", "Contracts")
        {
            if (IsInDesignMode)
            {
                GenerateDesignData();
            }
            else
            {
                GenerateCurrencyData();
            }
        }

        /// <summary>
        /// The chained this() call starts loading before these fields are assigned, so the company
        /// id is stored only once the first data request is already under way.
        /// </summary>
        public CompanyMaintainerCommonAddEditContractsViewModel(CompanyMaintainerCommonContractsParameters companyMaintainerCommonContractsParameters)
            : this()
        {
            _companyId = companyMaintainerCommonContractsParameters.CompanyId;
            _closeAction = companyMaintainerCommonContractsParameters.CloseAction;
        }

        #region Properties
        public RelayCommand<IEnumerable<object>> AddContractMappingCommand
        {
            get
            {
                // Built on first access and then reused, so every binding shares one command
                // instance until Cleanup nulls the field.
                return _addContractMappingCommand ?? (_addContractMappingCommand = new RelayCommand<IEnumerable<object>>(AddContractMapping));
            }
        }

        public RelayCommand<IEnumerable<object>> RemoveContractMappingCommand
        {
            get
            {
                return _removeContractMappingCommand ?? (_removeContractMappingCommand = new RelayCommand<IEnumerable<object>>(RemoveContractMapping));
            }
        }

        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save));
            }
        }
        #endregion

        private void GenerateDesignData()
        {
            AvailableContractList = new SpecialisedObservableCollection<Lookup>();
            AvailableContractList.Add(new Lookup { Identifier = "1", Description = "Contract 1" });
            AvailableContractList.Add(new Lookup { Identifier = "2", Description = "Contract 2" });
            AvailableContractList.Add(new Lookup { Identifier = "3", Description = "Contract 3" });

            MappedContractList = new SpecialisedObservableCollection<Lookup>();
            MappedContractList.Add(new Lookup { Identifier = "4", Description = "Contract 4" });
            MappedContractList.Add(new Lookup { Identifier = "5", Description = "Contract 5" });
        }

        private async void GenerateCurrencyData()
        {
            // A reload cancels any request that is still running before creating a new token, so
            // an older load cannot finish on top of this one.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            AddIsBusy();

            #region Data Instantiation
            // Both lists start empty so the removal step at the end always has collections to work
            // on, even when a load fails or is cancelled.
            AvailableContractList = new SpecialisedObservableCollection<Lookup>();
            MappedContractList = new SpecialisedObservableCollection<Lookup>();
            #endregion

            try
            {
                // The result is sorted by description. Assigning a new collection raises the
                // property change, so the view rebinds to it.
                var data = await VMService.DataService.PurchasingDataserviceAPI.GetContractSupplierTypes(token);
                if (data != null)
                    AvailableContractList = new SpecialisedObservableCollection<Lookup>(data.Select(x => x).OrderBy(o => o.Description));
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception)
            {
                // A failed load leaves the list empty.
            }

            // The company's contracts are fetched with the same token. The company id is read only
            // when this request is built, after the first await has resumed.
            try
            {
                var data = await VMService.DataService.PurchasingDataserviceAPI.GetContractsByCompanyId(new GetContractsByCompanyIdRequest
                {
                    CompanyId = _companyId

                }, token);

                if (data != null)
                    MappedContractList = new SpecialisedObservableCollection<Lookup>(data.Select(x => x).OrderBy(o => o.Description));
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception)
            {
                // A failed load leaves the list empty.
            }

            // Contracts are matched by Identifier, not by instance. For example, available ids 1,
            // 2, 3 with mapped id 2 leave available as 1 and 3, so no contract shows in both
            // lists.
            AvailableContractList.RemoveRange(AvailableContractList.Where(x => MappedContractList.Select(s => s.Identifier).Contains(x.Identifier)));

            RemoveIsBusy();
        }

        /// <summary>
        /// Takes the selected items from the view. Anything that is not a Lookup is skipped by
        /// OfType, and a null parameter does nothing.
        /// </summary>
        private void AddContractMapping(IEnumerable<object> parameter)
        {
            if (parameter != null)
            {
                // Copying the selection first means the loop does not enumerate the parameter
                // while items are moved between the lists.
                var items = parameter.OfType<Lookup>().ToList();
                foreach (Lookup item in items)
                {
                    MappedContractList.Add(item);
                    AvailableContractList.Remove(item);
                }

                // The sorted copies are taken before the lists are cleared, because clearing first
                // would leave nothing to sort. The lists are then refilled in place instead of
                // replaced, so the bound instances stay the same.
                var mOrdered = MappedContractList.OrderBy(x => x.Description).ToList();
                var aOrdered = AvailableContractList.OrderBy(x => x.Description).ToList();

                if (MappedContractList != null)
                {
                    MappedContractList.CleanupItems();
                    MappedContractList.Clear();
                    MappedContractList.AddRange(mOrdered);
                }

                if (AvailableContractList != null)
                {
                    AvailableContractList.CleanupItems();
                    AvailableContractList.Clear();
                    AvailableContractList.AddRange(aOrdered);
                }
            }
        }

        /// <summary>
        /// Mirrors AddContractMapping with the direction reversed: selected items go back to the
        /// available list and both lists are re-sorted by description.
        /// </summary>
        private void RemoveContractMapping(IEnumerable<object> parameter)
        {
            if (parameter != null)
            {
                var items = parameter.OfType<Lookup>().ToList();
                foreach (Lookup item in items)
                {
                    AvailableContractList.Add(item);
                    MappedContractList.Remove(item);
                }

                var mOrdered = MappedContractList.OrderBy(x => x.Description).ToList();
                var aOrdered = AvailableContractList.OrderBy(x => x.Description).ToList();

                if (MappedContractList != null)
                {
                    MappedContractList.CleanupItems();
                    MappedContractList.Clear();
                    MappedContractList.AddRange(mOrdered);
                }

                if (AvailableContractList != null)
                {
                    AvailableContractList.CleanupItems();
                    AvailableContractList.Clear();
                    AvailableContractList.AddRange(aOrdered);
                }
            }
        }

        /// <summary>
        /// Only an OperationCanceledException marks the save as incomplete. In that case the busy
        /// indicator is still cleared by the finally block, but no message is shown and the dialog
        /// stays open.
        /// </summary>
        private async void Save()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            AddIsBusy();

            var saveCompleted = true;

            try
            {
                // The request is built from the unfiltered items of the mapped list, so the whole
                // mapped set is sent and not only what the current view shows.
                var request = new SaveCompanyContractsRequest
                {
                    CompanyId = _companyId,
                    CompanyContracts = MappedContractList.ItemsUnFiltered.ToList()
                };

                await VMService.DataService.PurchasingDataserviceAPI.SaveCompanyContracts(request, token);
            }
            catch (OperationCanceledException)
            {
                saveCompleted = false;
            }
            finally
            {
                RemoveIsBusy();
            }

            if (saveCompleted)
            {
                // On success, the confirmation is shown first, then the dirty flag is cleared and
                // the close callback runs. CloseAfterSave is called whether or not a callback was
                // supplied.
                VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Information, string.Format("{0} saved successfully", "Company Contracts"));
                if (NavigationContext != null)
                {
                    NavigationContext.ClearIsDirty();
                }
                if (_closeAction != null)
                {
                    _closeAction(saveCompleted);
                }
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Each list is cleaned up before its reference is dropped. The selections, commands and
        /// callback are also released before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (AvailableContractList != null)
            {
                AvailableContractList.Cleanup();
                AvailableContractList = null;
            }

            if (SelectedAvailableContract != null)
            {
                SelectedAvailableContract = null;
            }

            if (MappedContractList != null)
            {
                MappedContractList.Cleanup();
                MappedContractList = null;
            }

            if (SelectedMappedContract != null)
            {
                SelectedMappedContract = null;
            }

            // Clearing the command fields means a later access to a command property creates a new
            // instance.
            _addContractMappingCommand = null;
            _removeContractMappingCommand = null;
            _saveCommand = null;
            _closeAction = null;

            base.Cleanup();
        }

        public string CompanyId
        {
            get { return _companyId; }
            set
            {
                _companyId = value;
                RaisePropertyChanged(() => CompanyId);
            }
        }

        public Lookup SelectedAvailableContract
        {
            get { return _selectedAvailableContract; }
            set
            {
                _selectedAvailableContract = value;
                RaisePropertyChanged(() => SelectedAvailableContract);
            }
        }

        /// <summary>
        /// Replacing the whole collection raises the change notification. In-place edits such as
        /// those in AddContractMapping depend on the collection's own notifications instead.
        /// </summary>
        public SpecialisedObservableCollection<Lookup> MappedContractList
        {
            get { return _mappedContractList; }
            set
            {
                _mappedContractList = value;
                RaisePropertyChanged(() => MappedContractList);
            }
        }

        public Lookup SelectedMappedContract
        {
            get { return _selectedMappedContract; }
            set
            {
                _selectedMappedContract = value;
                RaisePropertyChanged(() => SelectedMappedContract);
            }
        }

        public SpecialisedObservableCollection<Lookup> AvailableContractList
        {
            get { return _availableContractList; }
            set
            {
                _availableContractList = value;
                RaisePropertyChanged(() => AvailableContractList);
            }
        }
    }
}
