/*
 * Loads and saves a client's contribution settings for one tab. Refresh takes the selected client
 * and fetches the nationality and contribution-type lookups together. It then fetches the client's
 * contribution details and wraps each contribution row in a view model whose nationality and type
 * selections are matched from those lookups. The lookups must be loaded before the rows are built,
 * because building the rows searches NationalityList and ContributionType. Edits call
 * RaiseCommandChanges, which re-queries the save command, and that command is enabled only while
 * the navigation context reports unsaved changes. SaveData validates the tab, the details and
 * every row, sends only dirty rows, and on success reloads the tab through ClearData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.ComponentModel;
using GalaSoft.MvvmLight.Command;
using Unity;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Maintainer.ClientSetup
{
    /// <summary>
    /// Tab view model whose parameter is the selected client; it holds the loaded details, the row
    /// collection and the lookup lists that rows pick their selections from.
    /// </summary>
    public class ContributionsDetailsTabViewModel : TabItemViewModel<ClientSetUpResponseViewModel>
    {
        #region fields

        private RelayCommand _saveCommand;
        private RelayCommand _closeCommand;
        private ContributionDetailsCollectionViewModel _contributionList;
        private ClientSetUpResponseViewModel _clientObject;
        private ClientContributionDetailsViewModel _clientContributionDetails;
        /// <summary>
        /// Built from the UnionFeeList carried in the fetched contribution details and replaced on
        /// each load.
        /// </summary>
        private SpecialisedObservableCollection<UnionFeesResponse> _unionFeeList;
        /// <summary>
        /// Nationality lookup; each row's SelectedNationality is the first entry whose Identifier
        /// equals the row's NationalityId.
        /// </summary>
        private List<Lookup> _nationalityList;
        /// <summary>
        /// Contribution pay scale items; each row's ContributionTypeSelectedItem is the first item
        /// whose PayScaleItemId matches the row's.
        /// </summary>
        private SpecialisedObservableCollection<ContributionTypeResponse> _contributionType;
        #endregion

        #region commands

        public RelayCommand SaveCommand
        {
            // Created on first access; CanSaveData decides whether it can run, and
            // RaiseCommandChanges asks it to evaluate that again.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(SaveData, CanSaveData)); }
        }

        public RelayCommand CloseCommand
        {
            get
            {
                // Close has no guard: it discards edits by reloading the current client.
                return _closeCommand ?? (_closeCommand = new RelayCommand(ClearData));
            }
        }

        #endregion

        #region properties
        public ContributionDetailsCollectionViewModel ContributionList 
        {
            get
            {
                return _contributionList;
            }
            set 
            { 
                Set(() => ContributionList, ref _contributionList, value); 
            }
        }

        public ClientSetUpResponseViewModel ClientObject
        {
            get
            {
                return _clientObject;
            }
            set
            {
                Set(() => ClientObject, ref _clientObject, value);
            }
        }

        public ClientContributionDetailsViewModel ClientContributionDetails
        {
            get
            {
                return _clientContributionDetails;
            }
            set
            {
                Set(() => ClientContributionDetails, ref _clientContributionDetails, value);
            }
        }

        public SpecialisedObservableCollection<UnionFeesResponse> UnionFeeList
        {
            get
            {
                return _unionFeeList;
            }
            set
            {
                Set(() => UnionFeeList, ref _unionFeeList, value);
            }
        }

        public List<Lookup> NationalityList
        {
            get { return _nationalityList; }
            set
            {
                Set(() => NationalityList, ref _nationalityList, value);
            }
        }

        public SpecialisedObservableCollection<ContributionTypeResponse> ContributionType 
        {
            get
            {
                return _contributionType;
            }
            set
            {
                Set(() => ContributionType, ref _contributionType, value);
            }
        }

        #endregion
        #region constructors

        public ContributionsDetailsTabViewModel(INavigationContext navigationContext)
            : base(navigationContext, "CONTRIBUTIONS", false)
        {
        }

        public ContributionsDetailsTabViewModel()
        {
        }

        #endregion

        #region load/close data

        /// <summary>
        /// Runs as async void, so callers cannot await it; the details fetch starts only after both
        /// lookups finish, and base.Refresh is reached without waiting for that fetch to complete.
        /// </summary>
        public override async void Refresh(ClientSetUpResponseViewModel parameter)
        {
            if (ClientContributionDetails != null)
            {
                ClientContributionDetails.Cleanup();
                ClientContributionDetails = null;
            }

            if (ContributionList != null)
            {
                ContributionList.ToList().ForEach(x => x.ClearIsDirty());
                ContributionList.Cleanup();
                ContributionList = null;
            }

            ClientObject = parameter;
            if (ClientObject != null)
            {
                // One token serves both lookup calls, so cancelling it affects them together.
                var token = GetCurrentCancellationToken();
                // Both lookups must finish first, because building the rows searches
                // NationalityList and ContributionType.
                await Task.WhenAll(GetNationality(token), GetContributionType(token));
                var taskClientContributionDetails = GetClientContributionDetails(ClientObject.ClientIdentifier);
            }

            base.Refresh(parameter);
        }

        private void ClearData()
        {
            if (ClientContributionDetails != null)
            {
                ClientContributionDetails.Cleanup();
                ClientContributionDetails = null;
            }

            if (ContributionList != null)
            {
                ContributionList.ToList().ForEach(x => x.ClearIsDirty());
                ContributionList.Cleanup();
                ContributionList = null;
            }

            // Reloads using the tab's current Parameter, replacing unsaved edits with freshly
            // fetched data.
            Refresh(Parameter);
        }

        void ClientContributionDetails_PropertyChanged(object sender, PropertyChangedEventArgs eventOccurred)
        {
            // Any change on the details view model checks again whether saving is allowed.
            RaiseCommandChanges();
        }

        public void RaiseCommandChanges()
        {
            if (_saveCommand != null)
                _saveCommand.RaiseCanExecuteChanged();

            // Also raises a change notification under the name RaiseCommandChanges, which reaches
            // listeners bound to that name.
            RaisePropertyChanged("RaiseCommandChanges");
        }

        private async void SaveData()
        {
            // Nothing happens when either the details or the rows have not been loaded.
            if ((ClientContributionDetails != null) && (ContributionList != null))
            {
                // True when at least one row fails validation.
                var isInvalid = ContributionList.ToList().Any(x => !x.Validate());
                if ((Validate()) && (ClientContributionDetails.Validate()) && (!isInvalid))
                {
                    if (ClientContributionDetails.Entity != null)
                    {
                        if (ClientContributionDetails.Entity.ContributionList != null)
                        {
                            ClientContributionDetails.Entity.ContributionList.Clear();
                            // Only rows marked dirty are sent. For example, with five loaded rows
                            // of which two were edited, the entity carries just those two. If the
                            // entity's list is null, it is left as is.
                            ClientContributionDetails.Entity.ContributionList = ContributionList.ToList().Where(y => y.IsDirty).Select(x => x.Entity).ToList();
                        }
                    }

                    // Save uses a freshly created token rather than the current one used for
                    // loading.
                    var token = CreateCurrentCancelationToken();
                    // Stays null when the call is cancelled, which leads to the failure alert
                    // below.
                    UpdateResponse<bool> isSuccess = null;
                    AddIsBusy();
                    try
                    {
                        isSuccess = await VMService.DataService.GrossPayrollServiceCoreAPI.ContributionSave(ClientContributionDetails.Entity, token);
                    }
                    catch (OperationCanceledException) { }
                    finally
                    {
                        RemoveIsBusy();
                    }
                
                if (isSuccess != null && isSuccess.OperationSuccess == true)
                    {
                        VMService.DialogService.AlertOnUI(Common.Model.MessageType.Success, "Contributions saved successfully.");
                        // On success the tab reloads, which fetches the saved data again and
                        // rebuilds the rows.
                        ClearData();
                }
                else
                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Failure, "Contributions save failed.");
                }
            }
        }

        private bool CanSaveData()
        {
            // Enabled only while the navigation context reports pending changes; false when there
            // is no context.
            return (NavigationContext != null && NavigationContext.IsDirty);
        }

        private async Task GetClientContributionDetails(string clientId)
        {
            var token = GetCurrentCancellationToken();
            // Starts as an empty object, so a cancelled fetch still yields a view model around
            // empty details. A null result from the service skips the block below.
            ClientContributionDetails contributionDetails = new ClientContributionDetails();

            AddIsBusy();
            try
            {
                 contributionDetails = await VMService.DataService.GrossPayrollServiceCoreAPI.GetClientContributionDetails(clientId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            
            if (contributionDetails != null)
            {
                ClientContributionDetails = new ClientContributionDetailsViewModel(contributionDetails, NavigationContext, false);

                UnionFeeList = new SpecialisedObservableCollection<UnionFeesResponse>();
                var unionList = new List<UnionFeesResponse>();
                unionList = contributionDetails.UnionFeeList;
                // The union fee collection is given whatever list the response holds.
                UnionFeeList = new SpecialisedObservableCollection<UnionFeesResponse>(unionList);

                // The collection receives RaiseCommandChanges as a callback, along with the
                // navigation context.
                ContributionList = new ContributionDetailsCollectionViewModel(NavigationContext, RaiseCommandChanges);
                var localContributionlist = new List<ContributionDetailsListResponse>();
                localContributionlist = contributionDetails.ContributionList;
                if (localContributionlist != null)
                {

                    // Each row gets the first nationality whose Identifier equals its
                    // NationalityId and the first type whose PayScaleItemId equals its own, or
                    // null when none matches.
                    ContributionList.AddRange(localContributionlist.Select(x => new ContributionDetailsListResponseWrapperViewModel(x, NavigationContext, false) 
                                                        { 
                                                            SelectedNationality = NationalityList.Where(y => y.Identifier == x.NationalityId).FirstOrDefault(),
                                                            ContributionTypeSelectedItem = ContributionType.Where(z => z.PayScaleItemId == x.PayScaleItemId).FirstOrDefault()
                                                        })); 

                    // Called after the selections are assigned, so whatever SetStartMarkDirty
                    // records already includes them.
                    ContributionList.ToList().ForEach(x => x.SetStartMarkDirty());
                }
            }

            // When the service returned null, a blank details view model built from the navigation
            // context is used instead.
            if (ClientContributionDetails == null)
            {
                ClientContributionDetails = new ClientContributionDetailsViewModel(NavigationContext);
            }

            if (ClientContributionDetails != null)
            {
                // Unset nullable flags default to false before SetStartMarkDirty runs below, so
                // these defaults belong to the starting state.
                if (!ClientContributionDetails.IsPensionFundMatch.HasValue)
                {
                    ClientContributionDetails.IsPensionFundMatch = false;
                }

                if (!ClientContributionDetails.IsUnionFeesApplicable.HasValue)
                {
                    ClientContributionDetails.IsUnionFeesApplicable = false;
                }

                if (!ClientContributionDetails.IsPensionFundApplicable.HasValue)
                {
                    ClientContributionDetails.IsPensionFundApplicable = false;
                }
            }
            // Each load creates a new details view model, so this handler is attached once per
            // instance.
            ClientContributionDetails.PropertyChanged += new PropertyChangedEventHandler(ClientContributionDetails_PropertyChanged);
            ClientContributionDetails.SetStartMarkDirty();
        }

        private async Task GetNationality(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // On cancellation, NationalityList keeps its previous value.
                NationalityList = await VMService.DataService.CrewingDataserviceAPI.GetNationality(token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetContributionType(CancellationToken token)
        {
            List<ContributionTypeResponse> result = null;
            AddIsBusy();
            try
            {
                result  = await VMService.DataService.GrossPayrollServiceCoreAPI.GetContributionPayscaleItems(token);
            }
            catch (OperationCanceledException) { return; }
            finally
            {
                RemoveIsBusy();
            }
            // A cancelled or null result leaves ContributionType at its previous value.
            if (result != null)
                ContributionType = new SpecialisedObservableCollection<ContributionTypeResponse>(result);
        }

        #endregion

        /// <summary>
        /// Releases the view models and collections held here before the base cleanup.
        /// ClientObject, the parameter given to Refresh, is cleaned up here as well.
        /// </summary>
        public override void Cleanup()
        {
            // Dropping the cached command makes the next SaveCommand access build a new one.
            _saveCommand = null;

            if (ContributionList != null)
            {
                ContributionList.Cleanup();
                ContributionList.Clear();
                ContributionList = null;
            }
            if (ClientContributionDetails != null)
            {
                ClientContributionDetails.Cleanup();
                ClientContributionDetails = null;
            }

            if (ClientObject != null)
            {
                ClientObject.Cleanup();
                ClientObject = null;
            }
            if (UnionFeeList != null)
            {
                UnionFeeList.Cleanup();
                UnionFeeList.Clear();
                UnionFeeList = null;
            }
            if (NationalityList != null)
            {
                NationalityList.Clear();
                NationalityList = null;
            }

            if (ContributionType != null)
            {
                ContributionType.Cleanup();
                ContributionType.Clear();
                ContributionType = null;
            }
            base.Cleanup();
        }
    }
}
