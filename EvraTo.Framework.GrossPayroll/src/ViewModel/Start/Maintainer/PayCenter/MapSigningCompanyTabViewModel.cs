/*
 * Drives a tab that maps signing companies to one pay centre through two linked lists: companies
 * mapped to the centre and companies still available. Refresh rebuilds both lists, loads the
 * mapped companies for the centre, then loads all available companies minus those already mapped,
 * wrapping each in a row view model whose change callback enforces the default rule. The add and
 * delete commands pass selected rows between the lists. Save checks that a default exists, builds
 * one list that marks loaded rows active or inactive and appends new rows, sends it to the service
 * and reloads. Close discards edits by reloading after a confirmation.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ObjectBuilder2;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Maintainer.PayCenter
{
    public class MapSigningCompanyTabViewModel : TabItemViewModel<CostCenterDetailViewModel>
    {
        #region Private Variables
        /// <summary>
        /// Id of the pay centre from the last non-null refresh parameter; it keys the
        /// mapped-company load and is stamped on new rows when saving.
        /// </summary>
        private string _cenId;
        /// <summary>
        /// Raw service result for available companies, trimmed in place of any company that is
        /// already mapped.
        /// </summary>
        private List<PayCenterSignCompanyDetail> _availableSigningCompanies;
        /// <summary>
        /// Mapped companies as loaded from the service; the save payload starts from these rows and
        /// marks each one active or inactive against the current mapped list.
        /// </summary>
        private List<PayCenterSignCompanyDetail> _mappedSigningCompanies;
        /// <summary>
        /// Set when a row is chosen as default, so Save and Close enable even when the navigation
        /// context is not dirty; CreateObject resets it on every refresh.
        /// </summary>
        private bool _defaultCompanyChanged;
        private PayCenterSignCompanyCollectionViewModel _availableSigningCompanyList;
        private PayCenterSignCompanyCollectionViewModel _mappedSigningCompanyList;
        private RelayCommand<IEnumerable> _addSigningCompaniesCommand;
        private RelayCommand<IEnumerable> _deleteSigningCompaniesCommand;
        private RelayCommand _saveCommand;
        private RelayCommand _closeCommand;

        #endregion

        #region Public Properties

        public PayCenterSignCompanyCollectionViewModel AvailableSigningCompanyList
        {
            get
            {
                return _availableSigningCompanyList;
            }
            set
            {
                Set(() => AvailableSigningCompanyList, ref _availableSigningCompanyList, value);
            }
        }

        public PayCenterSignCompanyCollectionViewModel MappedSigningCompanyList
        {
            get
            {
                return _mappedSigningCompanyList;
            }
            set
            {
                Set(() => MappedSigningCompanyList, ref _mappedSigningCompanyList, value);
            }
        }

        #endregion

        #region Commands

        public RelayCommand<IEnumerable> AddSigningCompaniesCommand
        {
            get
            {
                return _addSigningCompaniesCommand ?? (_addSigningCompaniesCommand = new RelayCommand<IEnumerable>(AddSigningCompanies, CanAddSigningCompanies));
            }
        }

        public RelayCommand<IEnumerable> DeleteSigningCompaniesCommand
        {
            get
            {
                return _deleteSigningCompaniesCommand ?? (_deleteSigningCompaniesCommand = new RelayCommand<IEnumerable>(DeleteSigningCompanies, CanDeleteSigningCompanies));
            }
        }

        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        public RelayCommand CloseCommand
        {
            get
            {
                return _closeCommand ?? (_closeCommand = new RelayCommand(Close, CanClose));
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// The tab starts without lists; both exist only after the first Refresh with a non-null
        /// parameter.
        /// </summary>
        public MapSigningCompanyTabViewModel(INavigationContext NavigationContext)
            : base(NavigationContext, "MAP SIGNING COMPANY", false)
        {
        }
        #endregion

        #region Methods

        /// <summary>
        /// A null parameter leaves everything as it was. Otherwise both lists are rebuilt before
        /// any load, so rows from another pay centre never remain, and the commands are
        /// re-evaluated only once the mapped and available loads have both finished.
        /// </summary>
        public override async void Refresh(CostCenterDetailViewModel parameter)
        {
            if (parameter != null)
            {
                _cenId = parameter.CenId;
                CreateObject();
                // Releases, without cancelling, the token of a load still running for an earlier
                // pay centre; that load finds the lists replaced and leaves them alone.
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();
                await GetMappedSigningCompanyDetailAsync(token);
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Every refresh gets new list objects, and the load methods compare against these
        /// references to detect that they are stale. Each list's TransferMapping event is routed to
        /// the other list's UnMapSelectedItems, so a transfer raised by one list reaches the other,
        /// and any selection change re-evaluates the commands.
        /// </summary>
        private void CreateObject()
        {
            AvailableSigningCompanyList = new PayCenterSignCompanyCollectionViewModel(NavigationContext);
            MappedSigningCompanyList = new PayCenterSignCompanyCollectionViewModel(NavigationContext);
            AvailableSigningCompanyList.TransferMapping += MappedSigningCompanyList.UnMapSelectedItems;
            AvailableSigningCompanyList.OnSelectedItemsChanged += RaiseCommandChanges;
            MappedSigningCompanyList.TransferMapping += AvailableSigningCompanyList.UnMapSelectedItems;
            MappedSigningCompanyList.OnSelectedItemsChanged += RaiseCommandChanges;
            _defaultCompanyChanged = false;
        }

        /// <summary>
        /// Hands the given items to the mapped list's MapSelectedItems; any transfer that list
        /// raises reaches the available list through the wiring made in CreateObject.
        /// </summary>
        private void AddSigningCompanies(IEnumerable selectedCompanies)
        {
            if (MappedSigningCompanyList != null && selectedCompanies != null)
            {
                MappedSigningCompanyList.MapSelectedItems(selectedCompanies);
            }
        }

        /// <summary>
        /// Ignores its argument: enabled only while the available list is idle and has at least one
        /// selected row of the company detail type.
        /// </summary>
        private bool CanAddSigningCompanies(IEnumerable selectedCompanies)
        {
            return AvailableSigningCompanyList != null
                && !AvailableSigningCompanyList.IsBusy
                && AvailableSigningCompanyList.SelectedItems != null
                && AvailableSigningCompanyList.SelectedItems.OfType<PayCenterSignCompanyDetailViewModel>().Any();
        }

        /// <summary>
        /// The reverse of AddSigningCompanies: the given items go to the available list's
        /// MapSelectedItems.
        /// </summary>
        private void DeleteSigningCompanies(IEnumerable selectedCompanies)
        {
            if (AvailableSigningCompanyList != null && selectedCompanies != null)
            {
                AvailableSigningCompanyList.MapSelectedItems(selectedCompanies);
            }
        }

        /// <summary>
        /// Same rule as CanAddSigningCompanies, applied to the selection of the mapped list.
        /// </summary>
        private bool CanDeleteSigningCompanies(IEnumerable selectedCompanies)
        {
            return MappedSigningCompanyList != null
                && !MappedSigningCompanyList.IsBusy
                && MappedSigningCompanyList.SelectedItems != null
                && MappedSigningCompanyList.SelectedItems.OfType<PayCenterSignCompanyDetailViewModel>().Any();
        }

        /// <summary>
        /// Saving goes ahead when a mapped row is marked default, or when companies were loaded as
        /// mapped and all of them have been removed, which saves them as inactive. Example: two
        /// loaded rows both moved back to available leave the list empty, so the save runs without
        /// a default; an empty list with nothing loaded gets the alert instead.
        /// </summary>
        private void Save()
        {
            if ((MappedSigningCompanyList != null && MappedSigningCompanyList.Any(x => x.PSMDefaultValue)) ||
                    _mappedSigningCompanies != null && _mappedSigningCompanies.Any() && MappedSigningCompanyList != null && !MappedSigningCompanyList.Any())
            {
                SaveMappingCompanyDetail();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Attention, "Please select atleast one company as default.");
            }
        }

        /// <summary>
        /// Nothing is sent when the combined list is empty. A cancelled call leaves the response
        /// null and shows the failure alert, and only a successful response clears dirty state and
        /// reloads from the service.
        /// </summary>
        private async Task SaveMappingCompanyDetail()
        {
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = GetCurrentCancellationToken();
            List<PayCenterSignCompanyDetail> companiesForSave = SetMappingCompaniesDetail();
            UpdateResponse<bool> updateResponse = null;
            if (companiesForSave != null && companiesForSave.Any())
            {
                AddIsBusy();
                try
                {
                    updateResponse = await VMService.DataService.GrossPayrollServiceCoreAPI.SaveSigningCompanyDetail(companiesForSave, cancelToken);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (updateResponse != null && updateResponse.OperationSuccess)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Companies mapped successfully to pay centre.");
                    RefreshAfterSave();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Failed to mapped companies to pay centre.");
                }
            }
        }

        /// <summary>
        /// Each loaded row is marked active only if a row with the same PsmId is still in the
        /// mapped list; rows added in this session have no PsmId and are appended from the list's
        /// entities; any row without a CenId gets this pay centre and is made active. Example:
        /// loaded A and B with the list now holding A and a new C: A stays active, B becomes
        /// inactive, and C is appended and, if it has no CenId, stamped and activated.
        /// </summary>
        private List<PayCenterSignCompanyDetail> SetMappingCompaniesDetail()
        {
            // The loaded rows are copied into a new list each time, which is empty when nothing
            // was loaded as mapped, so repeated saves never append the same new rows twice.
            List<PayCenterSignCompanyDetail> companiesForSave = _mappedSigningCompanies != null ? new List<PayCenterSignCompanyDetail>(_mappedSigningCompanies) : new List<PayCenterSignCompanyDetail>();
            // With nothing loaded and nothing mapped the empty list is returned, and
            // SaveMappingCompanyDetail then makes no service call.
            if (companiesForSave.Any() || (MappedSigningCompanyList != null && MappedSigningCompanyList.Any()))
            {
                companiesForSave.ForEach(company => company.PSMActive = MappedSigningCompanyList.Any(x => x.PsmId == company.PsmId));
                companiesForSave.AddRange(MappedSigningCompanyList.Where(x => string.IsNullOrWhiteSpace(x.PsmId)).Select(x => x.Entity).ToList());
                companiesForSave.Where(company => string.IsNullOrWhiteSpace(company.CenId)).ForEach(company => { company.CenId = _cenId; company.PSMActive = true; });
            }

            return companiesForSave;
        }

        /// <summary>
        /// Save and Close share this rule: enabled once the shared navigation context is dirty or a
        /// default was picked.
        /// </summary>
        private bool CanSave()
        {
            return (NavigationContext != null && NavigationContext.IsDirty) || _defaultCompanyChanged;
        }

        private void Close()
        {
            // The callback receives a nullable answer; only an explicit yes discards the edits,
            // and a null answer counts as no.
            VMService.DialogService.Confirm("All changes will be lost. Do you want to continue?", obj =>
            {
                if (obj.GetValueOrDefault())
                {
                    RefreshAfterSave();
                }
            });
        }

        /// <summary>
        /// Dirty flags must be cleared on the current lists before Refresh replaces them, because
        /// afterwards this class no longer holds those lists.
        /// </summary>
        private void RefreshAfterSave()
        {
            MappedSigningCompanyList.ClearIsDirty();
            AvailableSigningCompanyList.ClearIsDirty();
            Refresh(Parameter);
        }

        private bool CanClose()
        {
            return (NavigationContext != null && NavigationContext.IsDirty) || _defaultCompanyChanged;
        }

        /// <summary>
        /// Must run after the mapped load, because it drops every available company whose CompanyId
        /// is in the loaded mapped list. Example: available A, B and C with B mapped shows only A
        /// and C. A cancelled call leaves the result null and the list empty.
        /// </summary>
        private async Task GetAvailableSigningCompanyDetailAsync(CancellationToken token)
        {
            PayCenterSignCompanyCollectionViewModel availableList = AvailableSigningCompanyList;
            List<PayCenterSignCompanyDetail> availableCompanies = null;
            AddIsBusy();
            try
            {
                availableCompanies = await VMService.DataService.GrossPayrollServiceCoreAPI.GetAvailableSigningCompaniesDetail(token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A refresh started while this load ran has made new lists, which its own load fills.
            if (availableList != AvailableSigningCompanyList)
            {
                return;
            }

            _availableSigningCompanies = availableCompanies;
            if (_availableSigningCompanies != null && _availableSigningCompanies.Any())
            {
                if(_mappedSigningCompanies != null && _mappedSigningCompanies.Any())
                {
                    _availableSigningCompanies.RemoveAll(x => _mappedSigningCompanies.Any(y => y.CompanyId == x.CompanyId));
                }
                // Rows get MappingDetailChanged as their callback, just as mapped rows do.
                AvailableSigningCompanyList.AddRange(_availableSigningCompanies.Select(x => new PayCenterSignCompanyDetailWrapperViewModel(x, MappingDetailChanged, NavigationContext, false)));
            }
        }

        /// <summary>
        /// A blank pay centre id skips this method entirely, so neither list is filled. The list
        /// reference is captured before the await so that a result arriving after a newer refresh
        /// can be recognised and dropped.
        /// </summary>
        private async Task GetMappedSigningCompanyDetailAsync(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_cenId))
            {
                PayCenterSignCompanyCollectionViewModel mappedList = MappedSigningCompanyList;
                List<PayCenterSignCompanyDetail> mappedCompanies = null;
                AddIsBusy();
                try
                {
                    mappedCompanies = await VMService.DataService.GrossPayrollServiceCoreAPI.GetMappedSigningCompaniesDetail(_cenId, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                // A refresh for another pay centre started while this load ran has made new lists,
                // which its own load fills; this load's companies belong to the earlier pay centre.
                if (mappedList != MappedSigningCompanyList)
                {
                    return;
                }
                // A cancelled load stores null here, so a later save has no loaded rows to mark
                // inactive.
                _mappedSigningCompanies = mappedCompanies;
                if (_mappedSigningCompanies != null && _mappedSigningCompanies.Any())
                {
                    MappedSigningCompanyList.AddRange(_mappedSigningCompanies.Select(x => new PayCenterSignCompanyDetailWrapperViewModel(x, MappingDetailChanged, NavigationContext, false)));
                }
                // The available load uses the same token.
                await GetAvailableSigningCompanyDetailAsync(token);
            }
        }

        /// <summary>
        /// Acts only when the changed row became default: every mapped row with a different
        /// CompanyId loses its default flag, then the list is marked dirty and the flag is set so
        /// Save and Close enable. A false value, including any callback that clearing the other
        /// rows may cause, does nothing.
        /// </summary>
        private void MappingDetailChanged(PayCenterSignCompanyDetail details)
        {
            if(details.PSMDefaultValue)
            {
                foreach (PayCenterSignCompanyDetailWrapperViewModel payCenterSignCompanyDetailWrapperViewModel in MappedSigningCompanyList.Where(x => x.CompanyId != details.CompanyId))
                {
                    payCenterSignCompanyDetailWrapperViewModel.PSMDefaultValue = false;
                }
                _defaultCompanyChanged = true;
                MappedSigningCompanyList.AddIsDirty();
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Re-queries CanExecute on all four commands; since the getters create each command on
        /// first use, this call also creates any command not yet built.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (AddSigningCompaniesCommand != null)
            {
                AddSigningCompaniesCommand.RaiseCanExecuteChanged();
            }

            if (DeleteSigningCompaniesCommand != null)
            {
                DeleteSigningCompaniesCommand.RaiseCanExecuteChanged();
            }

            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }

            if (CloseCommand != null)
            {
                CloseCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Releases both list view models and the cached service results and drops the commands; a
        /// later read of a command property would build a new command.
        /// </summary>
        public override void Cleanup()
        {
            if (_availableSigningCompanyList != null)
            {
                _availableSigningCompanyList.Cleanup();
                _availableSigningCompanyList = null;
            }

            if (_mappedSigningCompanyList != null)
            {
                _mappedSigningCompanyList.Cleanup();
                _mappedSigningCompanyList = null;
            }

            if (_availableSigningCompanies != null)
            {
                _availableSigningCompanies.Clear();
                _availableSigningCompanies = null;
            }

            if (_mappedSigningCompanies != null)
            {
                _mappedSigningCompanies.Clear();
                _mappedSigningCompanies = null;
            }

            _saveCommand = null;
            _closeCommand = null;
            _addSigningCompaniesCommand = null;
            _deleteSigningCompaniesCommand = null;

            base.Cleanup();
        }

        #endregion
    }
}
