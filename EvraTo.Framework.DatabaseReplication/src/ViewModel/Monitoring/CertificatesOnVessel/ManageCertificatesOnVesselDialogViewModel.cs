/*
 * Backs a dialog that manages vessel certificate details. It loads the rows from the vessel
 * service into a grid collection and a separate local list. Add and edit open a second dialog
 * whose callback writes the result back. Delete, search and clear work only in memory, and save
 * sends the whole local list in one request. The grid is replaced on each load or search, while
 * the local list keeps every row, including those flagged as deleted, so Refresh must build that
 * list before the other commands run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Marine.CertificatesOnVessel;
using EvraTo.Framework.Common.Model.Menu;
using EvraTo.Framework.Common.Module.ViewModel.CertificatesOnVessel;
using EvraTo.Framework.Common.ModuleNavigation.DatabaseReplication;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.CertificatesOnVessel
{
    public class ManageCertificatesOnVesselDialogViewModel : BaseNavigationViewModel
    {
        private CertificatesOnVesselDetailsResponse _parameter;
        /// <summary>
        /// Holds every loaded or added row, including rows flagged IsDeleted; search filters it and
        /// SaveAsync builds the request from it, so it is never replaced by a filtered view.
        /// </summary>
        private SpecialisedObservableCollection<CertificatesOnVesselDetailsResponseViewModel> _certificateDetailsLocalList;

        /// <summary>
        /// Set by the add and edit commands and read later by OnSaveChanged to choose between
        /// updating an existing row and adding a new one.
        /// </summary>
        private bool _isEditMode = false;
        /// <summary>
        /// Stamped onto each row added through AddToGrid and then incremented, so the first two
        /// additions get 1 and 2; EditToGrid uses this number to find added rows that have no ScdId
        /// yet.
        /// </summary>
        private int _sequenceNumber = 1;

        /// <summary>
        /// The collection bound to the grid; loads and searches replace it with a new instance
        /// rather than changing it in place.
        /// </summary>
        public SpecialisedObservableCollection<CertificatesOnVesselDetailsResponseViewModel> CertificateOnVesselDetails { get { return _certificateOnVesselDetails; } set { Set(() => CertificateOnVesselDetails, ref _certificateOnVesselDetails, value); } }

        /// <summary>
        /// Raising command changes here lets the edit and delete commands enable or disable as a
        /// row is selected or cleared.
        /// </summary>
        public CertificatesOnVesselDetailsResponseViewModel SelectedCertificate { get { return _selectedCertificate; } set { Set(() => SelectedCertificate, ref _selectedCertificate, value); RaiseCommandChanges(); } }

        /// <summary>
        /// Its IssuedOn, ExpiresOn, IssuedByOrganisation and IssuedToOrganisation values are the
        /// search filters; an empty instance means no filtering.
        /// </summary>
        public CertificatesOnVesselDetailsResponseViewModel SearchCertificateDetailParameter { get { return _searchCertificateDetailParameter; } set { Set(() => SearchCertificateDetailParameter, ref _searchCertificateDetailParameter, value); RaiseCommandChanges(); } }

        /// <summary>
        /// Updated by load, search and add from the grid collection's Count, and read by the edit
        /// and delete guards.
        /// </summary>
        public int CertificateDetailsCount { get { return _certificateDetailsCount; } set { Set(() => CertificateDetailsCount, ref _certificateDetailsCount, value); } }

        private SpecialisedObservableCollection<CertificatesOnVesselDetailsResponseViewModel> _certificateOnVesselDetails;
        private CertificatesOnVesselDetailsResponseViewModel _selectedCertificate;
        private CertificatesOnVesselDetailsResponseViewModel _searchCertificateDetailParameter;
        private int _certificateDetailsCount;
        private RelayCommand _addCertificateDetailsCommand;
        private RelayCommand _editCertificateDetailsCommand;
        private RelayCommand _deleteCertificateDetailsCommand;
        private RelayCommand _searchCertificateCommand;
        private RelayCommand _clearCertificateCommand;
        private RelayCommand _saveCertificateDetailsCommand;

        /// <summary>
        /// Commands are built lazily on first access, so RaiseCommandChanges has to null-check each
        /// backing field.
        /// </summary>
        public RelayCommand AddCertificateDetailsCommand { get { return _addCertificateDetailsCommand ?? (_addCertificateDetailsCommand = new RelayCommand(AddCertificateDetail)); } }

        public RelayCommand EditCertificateDetailsCommand { get { return _editCertificateDetailsCommand ?? (_editCertificateDetailsCommand = new RelayCommand(EditCertificateDetail, CanEditCertificateDetail)); } }

        public RelayCommand DeleteCertificateDetailsCommand { get { return _deleteCertificateDetailsCommand ?? (_deleteCertificateDetailsCommand = new RelayCommand(DeleteCertificateDetail, CanDeleteCertificateDetail)); } }

        public RelayCommand SearchCertificateCommand { get { return _searchCertificateCommand ?? (_searchCertificateCommand = new RelayCommand(SearchCertificates, CanSearchCertificates)); } }

        public RelayCommand ClearCertificateCommand { get { return _clearCertificateCommand ?? (_clearCertificateCommand = new RelayCommand(ClearCertificate)); } }

        public RelayCommand SaveCertificateDetailsCommand { get { return _saveCertificateDetailsCommand ?? (_saveCertificateDetailsCommand = new RelayCommand(SaveCertificateDetail, CanSaveCertificateDetail)); } }

        /// <summary>
        /// Starts with an empty search parameter so the filter fields have an object to bind to
        /// before any search runs.
        /// </summary>
        public ManageCertificatesOnVesselDialogViewModel()
            : base("Manage Certificates", "Manage Certificates", null)
        {
            SearchCertificateDetailParameter = new CertificatesOnVesselDetailsResponseViewModel(new CertificatesOnVesselDetailsResponse(), NavigationContext);
        }

        /// <summary>
        /// A fresh local list is created before loading because GetAllCertificateOnVesselDetails
        /// appends to it rather than creating it.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            _certificateDetailsLocalList = new SpecialisedObservableCollection<CertificatesOnVesselDetailsResponseViewModel>();
            await GetAllCertificateOnVesselDetails();
        }

        /// <summary>
        /// Replaces the grid with a new busy collection, awaits the service call, then fills both
        /// lists. Each response item is wrapped twice, so right after a load the grid and the local
        /// list hold separate objects for the same row.
        /// </summary>
        private async Task GetAllCertificateOnVesselDetails()
        {
            // The previous token is released before a new one is created for this request.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            List<CertificatesOnVesselDetailsResponse> response = null;
            CertificateOnVesselDetails = new SpecialisedObservableCollection<CertificatesOnVesselDetailsResponseViewModel>(NavigationContext);
            CertificateOnVesselDetails.AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetAllCertificatesOnVesselDetails(token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                CertificateOnVesselDetails.RemoveIsBusy();
            }

            // A cancelled call leaves response null, and an empty one has no items; either way
            // both lists stay empty and the count keeps its previous value.
            if (response != null && response.Any())
            {
                CertificateOnVesselDetails.AddRange(response.Select(x => new CertificatesOnVesselDetailsResponseViewModel(x, NavigationContext)));
                _certificateDetailsLocalList.AddRange(response.Select(x => new CertificatesOnVesselDetailsResponseViewModel(x, NavigationContext)));
                CertificateDetailsCount = CertificateOnVesselDetails.Count;
            }
        }

        /// <summary>
        /// Numbers rows from 0 in collection order and skips null rows and rows with no Entity, so
        /// rows [a, row without Entity, b] get 0 and 1.
        /// </summary>
        private void SetSequenceNumberForCertificates(SpecialisedObservableCollection<CertificatesOnVesselDetailsResponseViewModel> certificateOnVesselDetails)
        {
            int sequenceNumber = 0;

            foreach (var certificateDetail in certificateOnVesselDetails)
            {
                if (certificateDetail != null && certificateDetail.Entity != null)
                {
                    certificateDetail.SequenceNumber = sequenceNumber++;
                }
            }
        }

        /// <summary>
        /// Resets every filter and reruns the search; with no filter set, the search shows the
        /// non-deleted rows of the local list.
        /// </summary>
        private async void ClearCertificate()
        {
            if (SearchCertificateDetailParameter != null)
            {
                SearchCertificateDetailParameter = new CertificatesOnVesselDetailsResponseViewModel(new CertificatesOnVesselDetailsResponse(), NavigationContext);

                SearchCertificates();
            }
        }

        private bool CanSearchCertificates()
        {
            return true;
        }

        /// <summary>
        /// The same guard as edit: a grid collection, a positive count and a selected row.
        /// </summary>
        private bool CanDeleteCertificateDetail()
        {
            return CertificateOnVesselDetails != null && CertificateDetailsCount > 0 && SelectedCertificate != null;
        }

        /// <summary>
        /// Asks for confirmation, then marks the selected row deleted in the local list so the save
        /// request carries the deletion, and removes it from the grid.
        /// </summary>
        private void DeleteCertificateDetail()
        {
            VMService.DialogService.Confirm("Are you sure you want to delete selected item?", (confirmed) =>
            {
                // Only an explicit yes goes ahead; a null or false answer leaves both lists and
                // the dirty state unchanged.
                if (confirmed.HasValue && confirmed.Value)
                {
                    if (SelectedCertificate != null)
                    {
                        // The local row is looked up by ScdId because it may be a different object
                        // from the grid row.
                        var certificateFromLocalList = _certificateDetailsLocalList.FirstOrDefault(x => x.ScdId == SelectedCertificate.Entity.ScdId);
                        if (certificateFromLocalList != null)
                        {
                            certificateFromLocalList.IsDeleted = true;
                        }

                        var certificateFromUI = CertificateOnVesselDetails.FirstOrDefault(x => x.ScdId == SelectedCertificate.ScdId);
                        if (certificateFromUI != null)
                        {
                            certificateFromUI.IsDeleted = true;
                            CertificateOnVesselDetails.Remove(certificateFromUI);
                        }
                        // Clearing the selection runs the setter, which refreshes the edit and
                        // delete commands.
                        SelectedCertificate = null;
                    }
                    // Marks the dialog as having unsaved changes; SaveAsync clears this after a
                    // successful save.
                    AddIsDirty();
                }
            });

            RaiseCommandChanges();
        }

        private async void SearchCertificates()
        {
            // The busy indicator goes on the collection shown at entry, and the finally block
            // clears it from that same collection.
            var busyCollection = CertificateOnVesselDetails;
            busyCollection.AddIsBusy();
            try
            {
                if (SearchCertificateDetailParameter != null && CertificateOnVesselDetails != null)
                {
                    // A whitespace-only organisation value fails IsNullOrEmpty, so it takes the
                    // filter branch, where IsNullOrWhiteSpace ignores it and every non-deleted row
                    // is shown.
                    if (!SearchCertificateDetailParameter.IssuedOn.HasValue
                        && !SearchCertificateDetailParameter.ExpiresOn.HasValue
                        && string.IsNullOrEmpty(SearchCertificateDetailParameter.IssuedByOrganisation)
                        && string.IsNullOrEmpty(SearchCertificateDetailParameter.IssuedToOrganisation))
                    {
                        if (_certificateDetailsLocalList != null && _certificateDetailsLocalList.Count > 0)
                        {
                            // Clearing all filters shows a copy of the local list without deleted
                            // rows, so grid changes do not alter the list that SaveAsync sends.
                            CertificateOnVesselDetails = new SpecialisedObservableCollection<CertificatesOnVesselDetailsResponseViewModel>(_certificateDetailsLocalList.Where(x => !x.IsDeleted).ToList());
                        }
                        else
                        {
                            // The local list is emptied before the reload, which fills it with the
                            // refetched rows.
                            _certificateDetailsLocalList.Clear();
                            await GetAllCertificateOnVesselDetails();
                        }

                    }
                    else
                    {
                        // Filters run over the full local list, leaving out deleted rows, so each
                        // search starts from all rows. Each filter applies
                        // only when its value is set. Organisation filters match a
                        // case-insensitive substring, so "mar" matches "Maritime Board". Date
                        // filters compare the calendar day only, so 10:00 and 18:30 on the same
                        // day match.
                        var filtered = _certificateDetailsLocalList.Where(x => !x.IsDeleted &&
                          (string.IsNullOrWhiteSpace(SearchCertificateDetailParameter.IssuedByOrganisation) ||
                             (!string.IsNullOrEmpty(x.IssuedByOrganisation) &&
                              x.IssuedByOrganisation.IndexOf(SearchCertificateDetailParameter.IssuedByOrganisation, StringComparison.OrdinalIgnoreCase) >= 0))
                      && (string.IsNullOrWhiteSpace(SearchCertificateDetailParameter.IssuedToOrganisation) ||
                             (!string.IsNullOrEmpty(x.IssuedToOrganisation) &&
                              x.IssuedToOrganisation.IndexOf(SearchCertificateDetailParameter.IssuedToOrganisation, StringComparison.OrdinalIgnoreCase) >= 0))
                      && (!SearchCertificateDetailParameter.ExpiresOn.HasValue || (x.ExpiresOn.HasValue && x.ExpiresOn.Value.Date == SearchCertificateDetailParameter.ExpiresOn.Value.Date))
                      && (!SearchCertificateDetailParameter.IssuedOn.HasValue || (x.IssuedOn.HasValue && x.IssuedOn.Value.Date == SearchCertificateDetailParameter.IssuedOn.Value.Date))
                   ).ToList();
                        CertificateOnVesselDetails = new SpecialisedObservableCollection<CertificatesOnVesselDetailsResponseViewModel>(filtered);
                    }
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                // The count follows whichever collection is shown after the branch ran, including
                // after a cancellation.
                CertificateDetailsCount = CertificateOnVesselDetails.Count;
                busyCollection.RemoveIsBusy();
            }
        }
        /// <summary>
        /// Opens the add dialog with the callback; the flag is cleared so OnSaveChanged treats the
        /// returned row as new.
        /// </summary>
        private void AddCertificateDetail()
        {
            VMService.ModuleNavigationService.DatabaseReplication.NavigateToAddEditCertificatesOnVesselDialog(NavigationContext, new DatabaseReplicationParameter { IsEditMode = false, OnSaveChanged = OnSaveChanged });
            _isEditMode = false;
        }

        /// <summary>
        /// Editing needs a selected row, because EditCertificateDetail reads its ScdId directly.
        /// </summary>
        private bool CanEditCertificateDetail()
        {
            return CertificateOnVesselDetails != null && CertificateDetailsCount > 0 && SelectedCertificate != null;
        }
        /// <summary>
        /// Passes the selected row and its ScdId to the edit dialog, and sets the flag so
        /// OnSaveChanged updates rows instead of adding one.
        /// </summary>
        private void EditCertificateDetail()
        {
            VMService.ModuleNavigationService.DatabaseReplication.NavigateToAddEditCertificatesOnVesselDialog(NavigationContext, new DatabaseReplicationParameter
            {
                IsEditMode = true,
                CertificateDetail = SelectedCertificate,
                ScdId = SelectedCertificate.ScdId,
                OnSaveChanged = OnSaveChanged

            });
            _isEditMode = true;
        }

        /// <summary>
        /// Saving is never blocked by this guard.
        /// </summary>
        private bool CanSaveCertificateDetail()
        {
            return true;
        }
        /// <summary>
        /// Starts SaveAsync without awaiting it, so the command returns as soon as the request is
        /// under way.
        /// </summary>
        private void SaveCertificateDetail()
        {
            var task = SaveAsync();
        }
        /// <summary>
        /// Builds one request from the whole local list, not the grid, so rows hidden by the
        /// current filter and rows flagged deleted are both sent.
        /// </summary>
        private async Task SaveAsync()
        {
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            SaveCertificatesOnVesselDetail request = new SaveCertificatesOnVesselDetail();
            UpdateResponse<SaveCertificatesOnVesselDetail> response = null;
            // With an empty or missing local list, the request is sent with its certificate list
            // left unset.
            if (_certificateDetailsLocalList != null && _certificateDetailsLocalList.Any())
            {
                request.ShipsureVesselCertificateDetails = new List<CertificatesOnVesselDetailsResponse>();
                foreach (var certificate in _certificateDetailsLocalList)
                {
                    // Each row is copied field by field into a new response object, and its
                    // IsDeleted flag is copied with the rest.
                    CertificatesOnVesselDetailsResponse certificatesOnVesselDetailsResponse = new CertificatesOnVesselDetailsResponse();
                    certificatesOnVesselDetailsResponse.ScdId = certificate.ScdId;
                    certificatesOnVesselDetailsResponse.IssuedToName = certificate.IssuedToName;
                    certificatesOnVesselDetailsResponse.IssuedToOrganisation = certificate.IssuedToOrganisation;
                    certificatesOnVesselDetailsResponse.IssuedByName = certificate.IssuedByName;
                    certificatesOnVesselDetailsResponse.IssuedByOrganisation = certificate.IssuedByOrganisation;
                    certificatesOnVesselDetailsResponse.IssuedOn = certificate.IssuedOn;
                    certificatesOnVesselDetailsResponse.ExpiresOn = certificate.ExpiresOn;
                    certificatesOnVesselDetailsResponse.ThumbnailKey = certificate.ThumbnailKey;
                    certificatesOnVesselDetailsResponse.IsDeleted = certificate.IsDeleted;
                    request.ShipsureVesselCertificateDetails.Add(certificatesOnVesselDetailsResponse);
                }
            }

            CertificateOnVesselDetails.AddIsBusy();
            try
            {
                // A cancelled call leaves response null, so the dialog stays open and the dirty
                // state is kept.
                response = await VMService.DataService.VesselServiceCoreAPI.SaveShipsureVesselCertificateDetail(request, false, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                CertificateOnVesselDetails.RemoveIsBusy();
            }

            // Only a non-null response counts as saved: dirty markers are cleared on the view
            // model and the grid, the message is shown, and the dialog closes.
            if (response != null)
            {
                ClearIsDirty();
                RemoveIsDirty();
                CertificateOnVesselDetails.RemoveIsDirty();
                VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, "Data Saved Successfully.");
                // Resets the counter used to number rows added in this dialog.
                _sequenceNumber = 0;
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Called by the add/edit dialog with the saved row; any other object type, or null, is
        /// ignored.
        /// </summary>
        private void OnSaveChanged(object obj)
        {
            if (obj != null && obj is CertificatesOnVesselDetailsResponseViewModel)
            {
                // The flag comes from whichever of add or edit opened the dialog most recently.
                if (_isEditMode)
                {
                    EditToGrid((CertificatesOnVesselDetailsResponseViewModel)obj);
                }
                else
                {
                    AddToGrid((CertificatesOnVesselDetailsResponseViewModel)obj);
                }
            }
        }

        /// <summary>
        /// Copies the edited values onto matching grid rows. Rows added here, and rows shown after
        /// a search, are the same objects as in the local list; rows from the first load are
        /// separate copies.
        /// </summary>
        private void EditToGrid(CertificatesOnVesselDetailsResponseViewModel certificateDetail)
        {

            if (certificateDetail?.Entity != null && CertificateOnVesselDetails != null && CertificateOnVesselDetails.Any())
            {
                foreach (var certificate in CertificateOnVesselDetails)
                {
                    // A returned row with an ScdId matches by ScdId, so rows already stored on the
                    // server are found even if their sequence numbers differ.
                    if (!string.IsNullOrEmpty(certificateDetail.ScdId) && certificate.ScdId == certificateDetail.ScdId)
                    {
                        certificate.IssuedToName = certificateDetail.IssuedToName;
                        certificate.IssuedByName = certificateDetail.IssuedByName;
                        certificate.IssuedToOrganisation = certificateDetail.IssuedToOrganisation;
                        certificate.IssuedByOrganisation = certificateDetail.IssuedByOrganisation;
                        certificate.IssuedOn = certificateDetail.IssuedOn;
                        certificate.ExpiresOn = certificateDetail.ExpiresOn;
                        certificate.ThumbnailKey = certificateDetail.ThumbnailKey;
                    }
                    else if (certificate.SequenceNumber == certificateDetail.SequenceNumber && string.IsNullOrEmpty(certificate.ScdId))
                    {
                        certificate.IssuedToName = certificateDetail.IssuedToName;
                        certificate.IssuedByName = certificateDetail.IssuedByName;
                        certificate.IssuedToOrganisation = certificateDetail.IssuedToOrganisation;
                        certificate.IssuedByOrganisation = certificateDetail.IssuedByOrganisation;
                        certificate.IssuedOn = certificateDetail.IssuedOn;
                        certificate.ExpiresOn = certificateDetail.ExpiresOn;
                        certificate.ThumbnailKey = certificateDetail.ThumbnailKey;
                    }
                }
            }
        }

        /// <summary>
        /// A row with no Entity is ignored. Otherwise the same object goes into both lists, so
        /// later edits through the grid also reach the save request.
        /// </summary>
        private void AddToGrid(CertificatesOnVesselDetailsResponseViewModel certificateDetail)
        {
            if (certificateDetail?.Entity != null)
            {
                certificateDetail.SequenceNumber = _sequenceNumber;
                // The new row is added to the grid even when a filter is active, so it is shown
                // whether or not it matches the filter.
                CertificateOnVesselDetails.Add(certificateDetail);
                // The new row is also added to the local list, which stays a separate collection
                // from the grid, so the save request keeps all rows and flagged deletions.
                _certificateDetailsLocalList.Add(certificateDetail);
                CertificateDetailsCount = CertificateOnVesselDetails.Count;
                // Incremented after use, so the next added row gets the next number.
                _sequenceNumber++;
            }
        }

        /// <summary>
        /// Only the edit, search and delete commands have guards that depend on state; commands not
        /// yet created have no listeners to notify.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_editCertificateDetailsCommand != null)
            {
                _editCertificateDetailsCommand.RaiseCanExecuteChanged();
            }
            if (_searchCertificateCommand != null)
            {
                _searchCertificateCommand.RaiseCanExecuteChanged();
            }
            if (_deleteCertificateDetailsCommand != null)
            {
                _deleteCertificateDetailsCommand.RaiseCanExecuteChanged();
            }
        }
        /// <summary>
        /// Clears any required resources
        /// </summary>
        public override void Cleanup()
        {
            // Each collection and the search parameter are cleaned up and then set to null.
            // Setting the parameter through its setter raises command changes before the cached
            // commands are dropped below.
            if (CertificateOnVesselDetails != null)
            {
                CertificateOnVesselDetails.Cleanup();
                CertificateOnVesselDetails = null;
            }
            if (_certificateDetailsLocalList != null)
            {
                _certificateDetailsLocalList.Cleanup();
                _certificateDetailsLocalList = null;
            }
            if (SearchCertificateDetailParameter != null)
            {
                SearchCertificateDetailParameter.Cleanup();
                SearchCertificateDetailParameter = null;
            }

            // Dropping the cached commands means the getters build new ones if they are read
            // again.
            _addCertificateDetailsCommand = null;
            _editCertificateDetailsCommand = null;
            _searchCertificateCommand = null;

            // Resets the add/edit flag so a callback after cleanup does not reuse the last mode.
            _isEditMode = false;
            _parameter = null;
        }
    }
}
