/*
 * Shows and edits the combined-experience rows of one crew maintainer template chosen in the side
 * list. A refresh loads three lookup lists and the template's rows in parallel, and only when all
 * four finish are they handed to an editable collection. Lookups are fetched only while empty, so
 * they stay cached until Cleanup, but the rows are fetched again on every refresh. Save validates
 * the collection, sends its save payload, reports the outcome and reloads on success. Cancel
 * reloads, which discards edits. The collection's RaiseCommandChanged event makes both commands
 * re-query whether they can run.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.Crew;
#endregion

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.CombinedExperience
{
    public class CombinedExperienceMaintainerStartItemViewModel : EvraTo.Framework.Common.Module.Patterns.ListDetailView.DetailViewModel<CrewMaintainerTemplateResponseViewModel>
    {
        /// <summary>
        /// Rows for the current template. Each fetch sets this to null first, so a cancelled fetch
        /// leaves null for InitCombinedExperience to pass on.
        /// </summary>
        private List<CrewReqCombinedExperienceDet> _crewCombinedExperienceDetails;
        private List<Lookup> _rankTypes;
        /// <summary>
        /// Lookup list shared with the collection. The setter goes through Set so bindings see the
        /// change.
        /// </summary>
        public List<Lookup> RankTypes
        {
            get { return _rankTypes; }
            set { Set(() => RankTypes, ref _rankTypes, value); }
        }
        private List<Lookup> _combinedExpTypes;
        public List<Lookup> CombinedExpTypes
        {
            get { return _combinedExpTypes; }
            set { Set(() => CombinedExpTypes, ref _combinedExpTypes, value); }
        }
        private List<Lookup> _combinedExpMatrixTypes;
        public List<Lookup> CombinedExpMatrixTypes
        {
            get { return _combinedExpMatrixTypes; }
            set { Set(() => CombinedExpMatrixTypes, ref _combinedExpMatrixTypes, value); }
        }
        private CombinedExperienceItemsEditableCollection _CombinedExperience;
        public CombinedExperienceItemsEditableCollection CombinedExperience
        {
            get { return _CombinedExperience; }
            set { Set(() => CombinedExperience, ref _CombinedExperience, value); }
        }

        public CombinedExperienceMaintainerStartItemViewModel(INavigationContext context)
            : base(context)
        {
        }

        public CombinedExperienceMaintainerStartItemViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {

        }

        /// <summary>
        /// RefreshAsync is started but not awaited, so this returns before any data arrives.
        /// </summary>
        public override void Refresh(object parameter)
        {
            base.Refresh(parameter);
            var refreshTask = RefreshAsync();
        }

        private void OnRaiseCommandChanged()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
            if (_cancelCommand != null)
            {
                _cancelCommand.RaiseCanExecuteChanged();
            }
        }

        public async Task RefreshAsync()
        {
            // Without a navigation entity nothing is loaded and the collection is neither built
            // nor reset.
            if (NavParameter != null && NavParameter.Entity != null)
            {
                // Swaps in a fresh cancellation token that is shared by all four loads below.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                // The loads run concurrently. The collection is built only after all of them
                // complete, so it never sees a partial set of lookups. A cancelled load is
                // swallowed inside its own method, so WhenAll still completes and
                // InitCombinedExperience still runs.
                await Task.WhenAll(
                    SetCrewRankTypesAsync(token),
                    SetCombinedExpTypesAsync(token),
                    SetCombinedExpMatrixTypesAsync(token),
                    SetCombinedExperienceByTemplateIdAsync(NavParameter.Entity, token));
                InitCombinedExperience();
            }
        }

        /// <summary>
        /// Fetches only when the list is null or empty. A cancelled fetch leaves it unchanged, so
        /// the next refresh tries again.
        /// </summary>
        private async Task SetCrewRankTypesAsync(CancellationToken token)
        {
            if (RankTypes == null || !RankTypes.Any())
            {
                AddIsBusy();
                try
                {
                    RankTypes = await VMService.DataService.CrewingDataserviceAPI.GetCrewRank(token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    // Sits in finally so that every AddIsBusy is paired with a RemoveIsBusy, even
                    // on cancellation or error.
                    RemoveIsBusy();
                }
            }
        }

        private async Task SetCombinedExpTypesAsync(CancellationToken token)
        {
            if (CombinedExpTypes == null || !CombinedExpTypes.Any())
            {
                AddIsBusy();
                try
                {
                    CombinedExpTypes = await VMService.DataService.CrewingDataserviceAPI.GetCrewExpTypeLookups(token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        private async Task SetCombinedExpMatrixTypesAsync(CancellationToken token)
        {
            if (CombinedExpMatrixTypes == null || !CombinedExpMatrixTypes.Any())
            {
                AddIsBusy();
                try
                {
                    CombinedExpMatrixTypes = await VMService.DataService.CrewingDataserviceAPI.GetCrewExpMatrixTypeLookups(token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        private async Task SetCombinedExperienceByTemplateIdAsync(EvraTo.Contracts.Custom.Crew.CrewMaintainerTemplateResponse request, CancellationToken token)
        {
            // Cleared before the await so stale rows from a previous template are never reused if
            // this fetch is cancelled.
            _crewCombinedExperienceDetails = null;
            AddIsBusy();
            try
            {
                _crewCombinedExperienceDetails = await VMService.DataService.CrewingDataserviceAPI.GetCrwCombinedExpDetByTemplateId(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Nulling the command fields first stops OnRaiseCommandChanged from notifying them while
        /// the rest is torn down.
        /// </summary>
        public override void Cleanup()
        {
            _cancelCommand = null;
            _saveCommand = null;

            if (RankTypes != null)
            {
                RankTypes.Clear();
                RankTypes = null;
            }
            if (_crewCombinedExperienceDetails != null)
            {
                _crewCombinedExperienceDetails.Clear();
                _crewCombinedExperienceDetails = null;
            }
            if (CombinedExperience != null)
            {
                CombinedExperience.Cleanup();
                CombinedExperience = null;
            }
            if (CombinedExpTypes != null)
            {
                CombinedExpTypes.Clear();
                CombinedExpTypes = null;
            }
            if (CombinedExpMatrixTypes != null)
            {
                CombinedExpMatrixTypes.Clear();
                CombinedExpMatrixTypes = null;
            }

            base.Cleanup();
        }

        #region Commands

        #region Getters(Auto Properties)
        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                // Created on first access. CanSave is re-queried whenever OnRaiseCommandChanged
                // runs.
                return _saveCommand ??
                    (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        private RelayCommand _cancelCommand;
        public RelayCommand CancelCommand
        {
            get
            {
                return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel));
            }
        }
        #endregion

        #region Methods

        private bool CanSave()
        {
            // Save is enabled only while the navigation context reports unsaved changes.
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        private void Save()
        {
            if (CombinedExperience != null)
            {
                bool validated = true;

                // The save payload is taken before validation, but it is sent only if validation
                // passes.
                var crewReliefRulesDetails = CombinedExperience.GetDetailsForSave();

                if (CombinedExperience != null && CombinedExperience.Any())
                {
                    // LINQ All stops at the first row that fails, so later rows are not validated.
                    // An empty collection counts as valid, and its payload is still sent.
                    validated = CombinedExperience.All(x => x.Validate());
                }

                if (validated)
                {
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();
                    // SaveAsync is not awaited. Replacing the token first means an in-flight
                    // refresh no longer holds the current token.
                    var refreshTask = SaveAsync(crewReliefRulesDetails, token);
                }
            }
        }

        private async Task SaveAsync(List<CrewReqCombinedExperienceDet> crewReliefRulesDetails, CancellationToken token)
        {
            UpdateResponse<List<CrewReqCombinedExperienceDet>> response = null;
            AddIsBusy();
            try
            {
                // Any exception is caught here, so the response stays null and the error alert
                // below is shown.
                response = await VMService.DataService.CrewingDataserviceAPI.SaveCrwCombinedExpMaintainData(crewReliefRulesDetails, token);
            }
            catch (OperationCanceledException) { }
            catch (Exception) { }
            finally
            {
                RemoveIsBusy();
            }

            // A null response means the call was cancelled or threw, and it is reported the same
            // way as a failed save.
            if (response != null && response.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Success, "Combined Experience saved successfully");
                // A successful save reloads the rows from the server. The cached lookups are kept
                // because they are not empty.
                Refresh(NavParameter);
            }
            else
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "Error occured while updating Combined Experience");
            }
        }

        /// <summary>
        /// The collection is created once and wired to the lookups and to command notifications.
        /// Later refreshes reset it and pass the lookups again, so the handler is never attached twice.
        /// </summary>
        private void InitCombinedExperience()
        {
            if (CombinedExperience == null)
            {
                CombinedExperience = new CombinedExperienceItemsEditableCollection(NavigationContext);
                CombinedExperience.RankTypes = RankTypes;
                CombinedExperience.CombinedExpTypes = CombinedExpTypes;
                CombinedExperience.CombinedExpMatrixTypes= CombinedExpMatrixTypes;
                CombinedExperience.RaiseCommandChanged += OnRaiseCommandChanged;
            }
            else
            {
                // Reuses the existing collection instead of creating a new one, so
                // OnRaiseCommandChanged stays attached exactly once.
                CombinedExperience.CleanupPropertyChanged();
                CombinedExperience.Reset();
                CombinedExperience.RankTypes = RankTypes;
                CombinedExperience.CombinedExpTypes = CombinedExpTypes;
                CombinedExperience.CombinedExpMatrixTypes = CombinedExpMatrixTypes;
            }

            if (NavParameter != null && NavParameter.Entity != null)
            {
                // The template id is set before the rows are loaded into the collection.
                CombinedExperience.TemplateId = NavParameter.Entity.TemplateId;
            }

            // Receives null when the rows fetch was cancelled.
            CombinedExperience.UpdateCollection(_crewCombinedExperienceDetails);
        }

        private void Cancel()
        {
            // IsDirty is not checked. The rows are fetched again and Reset and UpdateCollection
            // replace the edited ones.
            Refresh(NavParameter);
        }

        #endregion
        #endregion //CommandMethods
    }
}
