/*
 * Drives a dialog that maps one payscale rank to a set of equivalent ranks under a payscale
 * header. RefreshAsync reads the header, the candidate rank ids and a save callback from a
 * parameter dictionary, loads those ranks into the target dropdown and then selects the requested
 * one. Choosing a target rank fills SelectedRankList with its stored equivalents and AllRankList
 * with every other rank, after asking for confirmation if there are unsaved edits. Initialise
 * makes the two rank collections each other's removal list. Edits to the selected list mark it
 * dirty, Save is enabled only while the navigation context is dirty, and a successful save closes
 * the dialog and runs the callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.ViewModel.Crew;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.Helper;
using EvraTo.Framework.Common.Module.Helper.Data.Interface;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.DataServices.Shared.Contracts.Crew;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.WageScaleMaintainer
{
    public class MapRankEquivalentDialogViewModel : BaseNavigationViewModel
    {
        #region Private variables
        /// <summary>
        /// True while OnSelectedTargetRankItemChanged reloads both lists, so
        /// SelectedRankList_CollectionChanged does not count the reload as a user edit.
        /// </summary>
        private bool _isTargetRankChanging = false;
        /// <summary>
        /// Candidate target rank ids from the refresh parameter; their order sets the order of
        /// TargetRankList.
        /// </summary>
        private List<string> _rankIds;
        /// <summary>
        /// The last target rank whose lists finished loading; it is restored when the user declines
        /// to discard changes.
        /// </summary>
        private Lookup _previousSelectedTargetRankItem;
        /// <summary>
        /// Callback from the "OnSaveExecuted" parameter, run after a successful save.
        /// </summary>
        private Action _onSave;
        private PayscaleHeaderDetails _paySceleHeaderDetails;
        private List<Lookup> _targetRankList;
        private Lookup _selectedTargetRankItem;
        private CrewRankScrollCollectionViewModel _allRankList;
        private CrewRankScrollCollectionViewModel _selectedRankList;
        private IControlInstanceProvider _availableRanksVGridViewInstance;
        private IControlInstanceProvider _selectedRanksVGridViewInstance;
        private string _availableRanksSearchName;
        private string _selectedRanksSearchName;
        private RelayCommand _saveCommand;
        private RelayCommand _availableRanksSearchCommand;
        private RelayCommand _availableRanksClearCommand;
        private RelayCommand _selectedRanksSearchCommand;
        private RelayCommand _selectedRanksClearCommand;
        #endregion


        #region Properties

        public PayscaleHeaderDetails PaySceleHeaderDetails
        {
            get { return _paySceleHeaderDetails; }
            set { Set(() => PaySceleHeaderDetails, ref _paySceleHeaderDetails, value); }
        }

        public List<Lookup> TargetRankList
        {
            get { return _targetRankList; }
            set
            {
                Set(() => TargetRankList, ref _targetRankList, value);
            }
        }

        /// <summary>
        /// Setting an equal value does nothing. Null is stored at once with no confirmation, which
        /// is the path Cleanup and an unmatched RefreshAsync take. Any other value goes through
        /// ShowRankChangeConfirmationAlert, which stores it only after any prompt, so the getter
        /// can still return the old item right after the set.
        /// </summary>
        public Lookup SelectedTargetRankItem
        {
            get { return _selectedTargetRankItem; }
            set
            {
                if (Equals(_selectedTargetRankItem, value))
                {
                    return;
                }

                if (value == null)
                {
                    Set(() => SelectedTargetRankItem, ref _selectedTargetRankItem, value);
                    return;
                }

                // The returned task is not awaited; the selection completes later on its own.
                var asyncVoid = ShowRankChangeConfirmationAlert(value);
            }
        }

        public CrewRankScrollCollectionViewModel AllRankList
        {
            get { return _allRankList; }
            set
            {
                Set(() => AllRankList, ref _allRankList, value);
            }
        }

        public CrewRankScrollCollectionViewModel SelectedRankList
        {
            get { return _selectedRankList; }
            set
            {
                Set(() => SelectedRankList, ref _selectedRankList, value);
            }
        }

        public IControlInstanceProvider AvailableRanksVGridViewInstance
        {
            get { return _availableRanksVGridViewInstance; }
            set
            {
                Set(() => AvailableRanksVGridViewInstance, ref _availableRanksVGridViewInstance, value);
            }
        }

        public IControlInstanceProvider SelectedRanksVGridViewInstance
        {
            get { return _selectedRanksVGridViewInstance; }
            set
            {
                Set(() => SelectedRanksVGridViewInstance, ref _selectedRanksVGridViewInstance, value);
            }
        }

        public string AvailableRanksSearchName
        {
            get { return _availableRanksSearchName; }
            set
            {
                Set(() => AvailableRanksSearchName, ref _availableRanksSearchName, value);
            }
        }

        public string SelectedRanksSearchName
        {
            get { return _selectedRanksSearchName; }
            set
            {
                Set(() => SelectedRanksSearchName, ref _selectedRanksSearchName, value);
            }
        }

        /// <summary>
        /// Saves the changes.
        /// </summary>     
        public RelayCommand SaveCommand
        {
            get
            {
                // Created once on first access; CanSave decides whether the button is enabled.
                return _saveCommand
                    ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        /// <summary>
        /// Available Ranks Search.
        /// </summary>
        public RelayCommand AvailableRanksSearchCommand
        {
            get
            {
                return _availableRanksSearchCommand = _availableRanksSearchCommand ?? new RelayCommand(AvailableRanksSearch);
            }
        }

        /// <summary>
        /// Available Ranks Clear.
        /// </summary>
        public RelayCommand AvailableRanksClearCommand
        {
            get
            {
                return _availableRanksClearCommand = _availableRanksClearCommand ?? new RelayCommand(AvailableRanksClear);
            }
        }

        /// <summary>
        /// Selected Ranks Search.
        /// </summary>
        public RelayCommand SelectedRanksSearchCommand
        {
            get
            {
                return _selectedRanksSearchCommand = _selectedRanksSearchCommand ?? new RelayCommand(SelectedRanksSearch);
            }
        }

        /// <summary>
        /// Selected Ranks Clear.
        /// </summary>
        public RelayCommand SelectedRanksClearCommand
        {
            get
            {
                return _selectedRanksClearCommand = _selectedRanksClearCommand ?? new RelayCommand(SelectedRanksClear);
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Grid providers are created here, so they exist before Initialise and before the search
        /// and clear commands use them.
        /// </summary>
        public MapRankEquivalentDialogViewModel()
            : base("Payscale Rank Equivalents", "Payscale Rank Equivalents")
        {
            AvailableRanksVGridViewInstance = ControlInstanceProvider.GetNewProvider();
            SelectedRanksVGridViewInstance = ControlInstanceProvider.GetNewProvider();
        }

        #endregion


        #region Private Methods

        private void AddValidations()
        {
            // The rule returns an empty string when it passes; Save calls Validate, which stops a
            // save while no target rank is chosen.
            AddPropertyValidation(() => SelectedTargetRankItem, () => SelectedTargetRankItem == null ? "Payscale rank cannot be blank." : string.Empty);
        }

        /// <summary>
        /// Method to confirm rank change
        /// </summary>
        /// <param name="newValue"></param>
        private async Task ShowRankChangeConfirmationAlert(Lookup newValue)
        {
            // Unsaved edits exist only for the current target, so switching targets asks first;
            // with no edits the switch happens straight away.
            if (NavigationContext.IsDirty)
            {
                bool isConfirmed = await NavigationHelper.GetConfirmationFromUserAsync("All changes will be lost. Do you want to continue?");
                if (isConfirmed)
                {
                    // The selected list's dirty flag is cleared before the reload, so the next
                    // real edit passes the !IsDirty check in SelectedRankList_CollectionChanged
                    // and marks it dirty again.
                    SelectedRankList.ClearIsDirty();
                    // Set returns true only when the value actually changed, and only then are the
                    // lists reloaded.
                    if (Set(() => SelectedTargetRankItem, ref _selectedTargetRankItem, newValue))
                    {
                        OnSelectedTargetRankItemChanged(newValue);
                    }
                }
                else
                {
                    // The dropdown already shows the refused item, so the value is raised first as
                    // null and then as the previous item; the binding sees two real changes and
                    // ends on the previous selection.
                    _selectedTargetRankItem = null;
                    RaisePropertyChanged(() => SelectedTargetRankItem);
                    _selectedTargetRankItem = _previousSelectedTargetRankItem;
                    RaisePropertyChanged(() => SelectedTargetRankItem);
                }
            }
            else
            {
                if (Set(() => SelectedTargetRankItem, ref _selectedTargetRankItem, newValue))
                {
                    OnSelectedTargetRankItemChanged(newValue);
                }
            }
        }

        /// <summary>
        /// Does nothing when there are no rank ids, leaving TargetRankList as it was. A cancelled
        /// call leaves response null, so the list is also left unchanged. Results follow the order
        /// of _rankIds, and ids with no match are dropped: ids [A, B, C] with a response holding C
        /// and A give [A, C].
        /// </summary>
        private async Task FetchCrewRankListAsync(System.Threading.CancellationToken token)
        {
            List<CrewRanksDetailsResponse> response = null;

            if (_rankIds != null && _rankIds.Any())
            {
                // Every AddIsBusy is paired with a RemoveIsBusy in the finally block, so the busy
                // count stays balanced when the call fails.
                AddIsBusy();

                try
                {
                    response = await VMService.DataService.CrewAPI.GetCrewRanks(new CrewRanksDetailsRequest() { RankIDs = _rankIds }, token);
                }
                catch (OperationCanceledException)
                {
                    // do nothing
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (response != null && response.Any())
                {
                    TargetRankList = _rankIds.Select(id => response.FirstOrDefault(r => r.RankId == id))
                                    .Where(r => r != null)
                                    .Select(rank => new Lookup { Identifier = rank.RankId, ShortCode = rank.ShortCode, Description = rank.Description })
                                    .ToList();
                }
            }
        }

        /// <summary>
        /// Runs both loads in order with the reload flag set, so neither list change is treated as
        /// an edit. A null rank skips the loads but is still recorded as the previous selection.
        /// </summary>
        private async void OnSelectedTargetRankItemChanged(Lookup selectedRank)
        {
            _isTargetRankChanging = true;

            if (selectedRank != null)
            {
                await GetSelectedRanks();
                await GetAllRanks();
            }

            _isTargetRankChanging = false;
            // Recorded only after the reload, so a refused switch made during a load returns to
            // the last fully loaded rank.
            _previousSelectedTargetRankItem = selectedRank;
        }

        /// <summary>
        /// Method to get the selected ranks from DB corresponding to selected target rank from dropdown
        /// </summary>
        private async Task GetSelectedRanks()
        {
            // Both the header and the target are needed to build the request; without them the
            // current list is left as it is.
            if (_paySceleHeaderDetails == null || SelectedTargetRankItem == null)
            { return; }

            PayscaleRankEquivalentDetailsRequest request = new PayscaleRankEquivalentDetailsRequest
            {
                PhaId = _paySceleHeaderDetails.PayscaleHeaderId,
                PayscaleRankId = SelectedTargetRankItem.Identifier
            };

            List<PayscaleRankEquivalentDetailsResponse> response = null;

            AddIsBusy();
            try
            {
                response = await VMService.DataService.CrewingDataserviceAPI.GetPayscaleRankEquivalentDetails(request, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
                // do nothing
            }
            finally
            {
                RemoveIsBusy();
            }

            // Cleared even when the call was cancelled or returned nothing, so the list never
            // keeps the equivalents of the previous target.
            SelectedRankList.Clear();

            if (response != null && response.Any())
            {
                // Each stored equivalent is wrapped as a rank search row using the equivalent
                // rank's id, short code and description, so both grids show rows of the same type.
                SelectedRankList.AddRanks(response.Select(x => new SearchCrewRankResponseViewModel(new SearchCrewRankResponse()
                {
                    RankId = x.RankIdEquivalent,
                    RankShortCode = x.RankIdEquivalentShortCode,
                    RankDescription = x.RankIdEquivalentDesc
                }, NavigationContext)).ToList());
            }
        }

        /// <summary>
        /// Method to get all the ranks from DB
        /// </summary>
        private async Task GetAllRanks()
        {
            // The request carries no criteria, and AutoPage lets the collection keep paging.
            var searchRequest = new SearchCrewRankRequest() { };
            AllRankList.SearchRequest = searchRequest;
            AllRankList.AutoPage = true;
            AllRankList.Refresh();

            // Once the refresh completes, this removes every rank already in SelectedRankList and
            // the target rank itself. For example, all ranks [A, B, C, D] with selected [B] and
            // target D leave [A, C].
            AllRankList.OnRefreshComplete = () =>
            {
                if (AllRankList.Any())
                {
                    // The join, matched on RankId, yields each AllRankList row that also appears
                    // in the selected list.
                    AllRankList.RemoveRange(AllRankList.Join(SelectedRankList, allRanks => allRanks.RankId, selectedRank => selectedRank.RankId, (allRanks, selectedRank) => allRanks));
                    AllRankList.RemoveRange(AllRankList.Where(allRanks => allRanks.RankId == SelectedTargetRankItem.Identifier));
                }
            };
        }

        /// <summary>
        /// Selected collection changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        private void SelectedRankList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs eventArgs)
        {
            // The list is marked dirty once per edit session and only outside a target reload;
            // command states are refreshed on every change either way.
            if (!_isTargetRankChanging && SelectedRankList != null && !SelectedRankList.IsDirty)
            {
                SelectedRankList.AddIsDirty();
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Refreshes the command states when the available ranks change
        /// </summary>
        private void TargetRankChanged()
        {
            RaiseCommandChanges();
        }

        private async void Save()
        {
            // Validate runs the registered property rules, including the blank target check,
            // before any request is sent.
            if (Validate())
            {
               await SavePayscaleRankEquivalentDetailsAsync();
            }
        }

        /// <summary>
        /// Method to save Payscale Rank Equivalents
        /// </summary>
        private async Task SavePayscaleRankEquivalentDetailsAsync()
        {
            // Same guard as GetSelectedRanks; nothing is sent without a header and a target.
            if (_paySceleHeaderDetails == null || SelectedTargetRankItem == null)
            { return; }

            SavePayscaleRankEquivalentDetailsRequest request = new SavePayscaleRankEquivalentDetailsRequest
            {
                PhaId = _paySceleHeaderDetails.PayscaleHeaderId,
                PayscaleRankId = SelectedTargetRankItem.Identifier,
                EquivalentRankIds = SelectedRankList != null ? SelectedRankList.Where(x => !string.IsNullOrWhiteSpace(x.RankId))
                                                                                       .Select(x => x.RankId)
                                                                                       .Distinct().ToList() : null,
            };

            // Stays false when the call is cancelled, which leads to the failure alert.
            bool response = false;

            AddIsBusy();
            try
            {
                response = await VMService.DataService.CrewingDataserviceAPI.SavePayscaleRankEquivalentDetails(request, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
                // do nothing
            }
            finally
            {
                RemoveIsBusy();
            }

            // Only a true result closes the dialog; on failure the dialog stays open with the
            // edits kept.
            if (response)
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Info, "Success! Rank Equivalent details saved successfully.");
                // The dialog is closed before the callback runs.
                CloseAfterSave();
                _onSave.Invoke();
            }
            else
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "Failed to save Rank Equivalent details.");
            }
        }

        private bool CanSave()
        {
            // Save is enabled only while the navigation context reports unsaved changes.
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        /// <summary>
        /// Raises the can execute change invent on the commands to allow them to validate whether they can be invoked based on the current model
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Raise the can execute method of the command
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }

            // The base call refreshes any commands it holds after Save has been refreshed.
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Apply the search-text filter on the Rank Description column
        /// </summary>
        private void ApplyRankDescriptionFilter(IControlInstanceProvider gridInstance, string searchText)
        {
            // No-op when the grid provider has been cleaned up.
            if (gridInstance == null)
            { return; }

            // Filters on the RankDescription column; a null search text is passed as an empty
            // string, the same text the clear commands use.
            gridInstance.AsGridView().ApplyContainsFilter(nameof(SearchCrewRankResponseViewModel.RankDescription), searchText ?? string.Empty);
        }

        private void AvailableRanksSearch()
        {
            ApplyRankDescriptionFilter(AvailableRanksVGridViewInstance, AvailableRanksSearchName);
        }

        private void AvailableRanksClear()
        {
            // The bound search box is reset first, then the filter is applied with empty text.
            AvailableRanksSearchName = string.Empty;
            ApplyRankDescriptionFilter(AvailableRanksVGridViewInstance, string.Empty);
        }

        /// <summary>
        /// Selected Ranks Search
        /// </summary>
        private void SelectedRanksSearch()
        {
            ApplyRankDescriptionFilter(SelectedRanksVGridViewInstance, SelectedRanksSearchName);
        }

        private void SelectedRanksClear()
        {
            // Same reset as AvailableRanksClear, for the selected ranks grid.
            SelectedRanksSearchName = string.Empty;
            ApplyRankDescriptionFilter(SelectedRanksVGridViewInstance, string.Empty);
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Validations and both collections are created here. Each collection gets the other as
        /// RanksToRemoveList, and SelectedRankList's CollectionChanged handler is what marks edits
        /// dirty.
        /// </summary>
        protected override void Initialise()
        {
            base.Initialise();
            AddValidations();
            AllRankList = new CrewRankScrollCollectionViewModel(NavigationContext, null, TargetRankChanged);
            SelectedRankList = new CrewRankScrollCollectionViewModel(NavigationContext, null, RaiseCommandChanges);
            AllRankList.RanksToRemoveList = SelectedRankList;
            SelectedRankList.RanksToRemoveList = AllRankList;
            SelectedRankList.CollectionChanged += SelectedRankList_CollectionChanged;
        }


        /// <summary>
        /// When a dictionary is passed, all four keys must be present, because the indexer throws
        /// on a missing key. Ranks are fetched before the selection is set so the lookup can be
        /// found. The assignment goes through the property setter, so the confirmation and reload
        /// rules apply. With no match, or no list, the selection becomes null.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            var param = parameter as Dictionary<string, object>;
            string targetRankId = null;
            if (param != null)
            {
                PaySceleHeaderDetails = param["PayScaleHeaderDetails"] as PayscaleHeaderDetails;
                targetRankId = param["PayscaleRankId"] as string;
                _rankIds = param["PayscaleRankIds"] as List<string>;
                _onSave = param["OnSaveExecuted"] as Action;
            }

            await FetchCrewRankListAsync(GetCurrentCancellationToken());

            // Null-conditional: if no ranks were fetched, the selection is set to null.
            SelectedTargetRankItem = TargetRankList?.FirstOrDefault(x => x.Identifier == targetRankId);

            await base.RefreshAsync(parameter);
        }

        /// <summary>
        /// The command fields are cleared so any later access creates fresh commands.
        /// </summary>
        public override void Cleanup()
        {
            _onSave = null;

            _saveCommand = null;
            _availableRanksSearchCommand = null;
            _availableRanksClearCommand = null;
            _selectedRanksSearchCommand = null;
            _selectedRanksClearCommand = null;

            _previousSelectedTargetRankItem = null;

            // Goes through the setter's null path, so no confirmation is shown during cleanup.
            SelectedTargetRankItem = null;

            if (TargetRankList != null)
            {
                TargetRankList.Clear();
                TargetRankList = null;
            }

            if (SelectedRankList != null)
            {
                // The handler is detached before cleanup so clearing the list cannot mark it dirty
                // or refresh commands.
                SelectedRankList.CollectionChanged -= SelectedRankList_CollectionChanged;
                SelectedRankList.Cleanup();
                SelectedRankList = null;
            }

            if (AllRankList != null)
            {
                AllRankList.Cleanup();
                AllRankList = null;
            }

            if (AvailableRanksVGridViewInstance != null)
            {
                AvailableRanksVGridViewInstance.Cleanup();
                AvailableRanksVGridViewInstance = null;
            }

            if (SelectedRanksVGridViewInstance != null)
            {
                SelectedRanksVGridViewInstance.Cleanup();
                SelectedRanksVGridViewInstance = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
