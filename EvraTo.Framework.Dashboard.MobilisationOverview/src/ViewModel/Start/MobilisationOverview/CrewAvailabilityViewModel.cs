/*
 * Runs a tab that lists crew availability records for a mobilisation cell, a supply office, or
 * both. InitialiseAsync loads the supply office list, the supply office label and whether the
 * current user is TPA, all in parallel. Refresh takes the mobilisation cell from its parameter and
 * starts a search. Search, the refresh command and entity-change messages all fetch rows with the
 * AltCrewAvail request type, wrap them in detail view models ordered by end date, and select the
 * first. A messenger subscription made in the constructor stays active until Cleanup unregisters
 * it and drops the held references.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Data;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Crew;

namespace EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Start.MobilisationOverview
{
    public class CrewAvailabilityViewModel : TabItemViewModel<MobilisationTabRefreshParameter>
    {
        /// <summary>
        /// Set only by Refresh and nulled in Cleanup. It has no property, so assigning it raises no
        /// change notification and does not re-query SearchCommand's CanExecute.
        /// </summary>
        private Lookup _selectedMobilisationCell;
        private List<Lookup> _sfcOfficeList;
        private Lookup _selectedSFCOffice;
        private string _supplyOffice;
        private SpecialisedObservableCollection<MOEmbarkDisembarkDetailViewModel> _crewAvailabilityDetails;
        private MOEmbarkDisembarkDetailViewModel _selectedCrewAvailabilityDetails;
        private List<MenuItem> _availabilityContextMenu;
        private bool _isUserTPA;
        private RelayCommand _refreshCommand;
        private RelayCommand _addContactCommand;
        private RelayCommand _searchCommand;
        private RelayCommand _clearCommand;

        public List<Lookup> SFCOfficeList
        {
            get => _sfcOfficeList;
            set => Set(() => SFCOfficeList, ref _sfcOfficeList, value);
        }

        public Lookup SelectedSFCOffice
        {
            get => _selectedSFCOffice;
            set
            {
                // Set returns true only when the value actually changes, so the commands are
                // re-queried only then and CanSearch sees the new office.
                if (Set(() => SelectedSFCOffice, ref _selectedSFCOffice, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public string SupplyOffice
        {
            get => _supplyOffice;
            set => Set(() => SupplyOffice, ref _supplyOffice, value);
        }
        
        public SpecialisedObservableCollection<MOEmbarkDisembarkDetailViewModel> CrewAvailabilityDetails
        {
            get => _crewAvailabilityDetails;
            set => Set(() => CrewAvailabilityDetails, ref _crewAvailabilityDetails, value);
        }

        public MOEmbarkDisembarkDetailViewModel SelectedCrewAvailabilityDetails
        {
            get => _selectedCrewAvailabilityDetails;
            set
            {
                // Unlike SelectedSFCOffice, this re-queries the commands on every assignment, even
                // an unchanged one. CanAddContact depends on both the selection and its IsCrewLock
                // flag.
                Set(() => SelectedCrewAvailabilityDetails, ref _selectedCrewAvailabilityDetails, value);
                RaiseCommandChanges();
            }
        }

        public List<MenuItem> AvailabilityContextMenu
        {
            get => _availabilityContextMenu;
            set => Set(() => AvailabilityContextMenu, ref _availabilityContextMenu, value);
        }

        public bool IsUserTPA
        {
            get => _isUserTPA;
            set => Set(() => IsUserTPA, ref _isUserTPA, value);
        }

        /// <summary>
        /// Each command is created on first access. Cleanup nulls these fields, so any later access
        /// would build a fresh command.
        /// </summary>
        public RelayCommand RefreshCommand => _refreshCommand ?? (_refreshCommand = new RelayCommand(RefreshView));
        public RelayCommand AddContactCommand => _addContactCommand ?? (_addContactCommand = new RelayCommand(AddContact, CanAddContact));
        public RelayCommand SearchCommand => _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
        public RelayCommand ClearCommand => _clearCommand ?? (_clearCommand = new RelayCommand(Clear));

        public CrewAvailabilityViewModel(INavigationContext navigationContext) : base(navigationContext, "AVAILABILITY", false)
        {
            CrewAvailabilityDetails = new SpecialisedObservableCollection<MOEmbarkDisembarkDetailViewModel>();
            // Reading AddContactCommand here creates that command, so the menu item and the
            // property share one instance.
            CreateCrewAvailabilityGridAction();
            // Reloads the list when a contacted-detail entity changes. The registration lasts
            // until Cleanup calls Unregister.
            Messenger.Default.Register<EntityChangedMessage<CrewContactedDetail>>(this, EntityUpdated);
        }

        private void CreateCrewAvailabilityGridAction()
        {
            AvailabilityContextMenu = new List<MenuItem>
            {
                new MenuItem("Add Contact", "Add Contact", "PlusGeometry", AddContactCommand)
                {
                    DisplaySize = DisplaySize.IconOnly
                },
            };
        }

        private void EntityUpdated(EntityChangedMessage<CrewContactedDetail> message)
        {
            // Only messages whose ContextId equals this tab's navigation context ID trigger a
            // reload; messages from other contexts are ignored.
            if (NavigationContext != null
                && message != null
                && message.ContextId == NavigationContext.ID)
            {
                RefreshView();
            }
        }

        /// <summary>
        /// Declared async void so it can serve as a command action and a message handler; callers
        /// cannot await it. It uses the same condition as CanSearch but does not apply the TPA rule
        /// that Search enforces.
        /// </summary>
        private async void RefreshView()
        {
            if (_selectedMobilisationCell != null || SelectedSFCOffice != null)
            {
                await GetCrewAvailabilityDetails();
            }
        }

        public void AddContact()
        {
            // CanAddContact does not check CrewId, so the command can be enabled yet do nothing
            // when the selected row has a blank CrewId.
            if (SelectedCrewAvailabilityDetails != null
                && !string.IsNullOrWhiteSpace(SelectedCrewAvailabilityDetails.CrewId))
            {
                VMService.ModuleNavigationService.Crew.CrewingNavigateAddContactedDetail(NavigationContext, SelectedCrewAvailabilityDetails.CrewId, null, true, null);
            }
        }

        private bool CanAddContact()
        {
            return SelectedCrewAvailabilityDetails != null
                   && !SelectedCrewAvailabilityDetails.IsCrewLock;
        }

        private void Clear()
        {
            // Only the office is reset; the mobilisation cell from Refresh stays, so CanSearch can
            // remain true after Clear.
            SelectedSFCOffice = null;
            CrewAvailabilityDetails?.Clear();
        }

        /// <summary>
        /// Also called without await from Refresh, so the fetch finishes after Refresh has
        /// returned.
        /// </summary>
        private async void Search()
        {
            //For TPA's, Mobilisation Cell is mandatory
            if (IsUserTPA && _selectedMobilisationCell == null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Mobilisation cell cannot be blank.");
                return;
            }
            if (_selectedMobilisationCell != null || SelectedSFCOffice != null)
            {
                await GetCrewAvailabilityDetails();
            }
        }

        private bool CanSearch()
        {
            return _selectedMobilisationCell != null || SelectedSFCOffice != null;
        }

        /// <summary>
        /// Sends null for whichever of the cell and office is unset. It uses the token created by
        /// GetAllDropDownData. On cancellation, data stays null.
        /// </summary>
        private async Task GetCrewAvailabilityDetails()
        {
            List<MOEmbarkDisembarkDetail> data = null;

            var request = new MOEmbarkDisembarkRequest()
            {
                EmbarkingType = MOEmbarkingType.AltCrewAvail,
                CrewPoolId = _selectedMobilisationCell != null ? _selectedMobilisationCell.Identifier : null,
                SupplyOfficeId = SelectedSFCOffice != null ? SelectedSFCOffice.Identifier : null,
            };
            // The busy counter is raised and lowered in pairs, with the lowering in finally so it
            // also happens on cancellation.
            AddIsBusy();
            try
            {
                data = await VMService.DataService.CrewingDataserviceAPI.GetMOEmbarkingDetailsByPoolId(request, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // The list is cleared whatever the result, so a cancelled or empty fetch leaves the
            // grid empty. The previous selection is not reset in that case.
            CrewAvailabilityDetails?.Clear();
            if (CrewAvailabilityDetails != null && data != null && data.Any())
            {
                // Rows are sorted by ascending EndDate before adding. For example, end dates of
                // the 12th, 3rd and 20th become 3rd, 12th, 20th, so the row with the 3rd is
                // selected.
                CrewAvailabilityDetails.AddRange(data.Select(x => new MOEmbarkDisembarkDetailViewModel(x, NavigationContext, false)).OrderBy(x => x.EndDate).ToList());
                SelectedCrewAvailabilityDetails = CrewAvailabilityDetails.FirstOrDefault();
            }
        }

        public async Task GetAllDropDownData()
        {
            // Releases any earlier token and creates a new one. Later searches pick this new token
            // up through GetCurrentCancellationToken.
            ReleaseCurrentCancelationToken();
            var cancelationToken = CreateCurrentCancelationToken();

            AddIsBusy();
            try
            {
                // The three loads run concurrently. Each already catches its own cancellation, and
                // this catch covers any cancellation that escapes.
                await Task.WhenAll(GetSFCOffices(cancelationToken), InitialiseGlobalSettings(cancelationToken), SetIsUserTpaAsync(cancelationToken));
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task SetIsUserTpaAsync(CancellationToken token)
        {
            User response = null;
            AddIsBusy();
            try
            {
                response = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // TPA is true only when SiteType equals the TPA key value; a null user or a blank
            // SiteType gives false.
            IsUserTPA = response != null && !string.IsNullOrWhiteSpace(response.SiteType) && response.SiteType == SiteInfoTypes.TPA.GetKeyValue();
        }

        public async Task GetSFCOffices(CancellationToken token)
        {
            List<Lookup> sfcOffices = null;
            var data = new CrewOfficeSearchRequest
            {
                CompanyTypes = new List<string>
                {
                    CompanyTypeEnum.VSH.GetKeyValue(),
                    CompanyTypeEnum.Manning.GetKeyValue(),
                    "SFC",
                    "CSRC"
                },
                GlobalSiteCompanyTypes = new List<string>
                {
                    GlobalSiteCompanyType.CSRC.GetKeyValue(),
                    GlobalSiteCompanyType.CrewingOffice.GetKeyValue(),
                    GlobalSiteCompanyType.HQ.GetKeyValue()
                },
                IsCMSBlockedNotRequired = true,
                IsGlobalSiteNotRequired = true,
            };

            try
            {
                sfcOffices = await VMService.DataService.CrewingDataserviceAPI.GetCrewOfficesByType(data, token);
            }
            catch (OperationCanceledException) { }

            // The list is replaced only by a non-empty result, so an empty or cancelled load keeps
            // the previous list.
            if (sfcOffices != null && sfcOffices.Any())
            {
                SFCOfficeList = sfcOffices;
            }
        }

        private async Task InitialiseGlobalSettings(CancellationToken token)
        {
            GlobalSettings globalSetting = null;

            try
            {
                globalSetting = await VMService.UserSessionData.GetGlobalSettings();
            }
            catch (OperationCanceledException) { }

            // When settings are null, the existing label is kept.
            if (globalSetting != null)
            {
                SupplyOffice = globalSetting.CrewSupplyOfficeLabel;
            }
        }

        public override async Task InitialiseAsync()
        {
            await GetAllDropDownData();
        }

        public override void Refresh(MobilisationTabRefreshParameter parameter)
        {
            if (parameter != null)
            {
                // A null parameter keeps the previous cell; a parameter with a null
                // MobilisationCell clears it.
                _selectedMobilisationCell = parameter.MobilisationCell != null ? parameter.MobilisationCell : null;
            }
            // Search is async void and not awaited, so base.Refresh runs before the fetch
            // completes.
            Search();

            base.Refresh(parameter);
        }

        private void RaiseCommandChanges()
        {
            AddContactCommand?.RaiseCanExecuteChanged();
            SearchCommand?.RaiseCanExecuteChanged();
        }

        public override void Cleanup()
        {
            // Unregistering first prevents a message from triggering RefreshView on a model being
            // torn down.
            Messenger.Default.Unregister(this);

            // The backing fields are cleared directly, so no PropertyChanged is raised for them,
            // whereas SFCOfficeList goes through its property.
            if (_crewAvailabilityDetails != null)
            {
                _crewAvailabilityDetails.Clear();
                _crewAvailabilityDetails = null;
            }

            if (_selectedCrewAvailabilityDetails != null)
            {
                // Only the selected detail gets Cleanup called; the other items in the collection
                // are just cleared from it.
                _selectedCrewAvailabilityDetails.Cleanup();
                _selectedCrewAvailabilityDetails = null;
            }

            if (_availabilityContextMenu != null)
            {
                _availabilityContextMenu.Clear();
                _availabilityContextMenu = null;
            }

            if (SFCOfficeList != null)
            {
                SFCOfficeList.Clear();
                SFCOfficeList = null;
            }

            _selectedMobilisationCell = null;
            _selectedSFCOffice = null;
            _refreshCommand = null;
            _addContactCommand = null;
            _searchCommand = null;
            _clearCommand = null;
            base.Cleanup();
        }
    }
}
