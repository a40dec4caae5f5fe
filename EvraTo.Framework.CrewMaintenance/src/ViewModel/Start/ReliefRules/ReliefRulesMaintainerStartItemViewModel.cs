/*
 * Shows and edits the relief rules of the template selected in the side list. Refresh starts
 * RefreshAsync. When NavParameter carries an entity, RefreshAsync loads the rank types and the
 * template's relief rule rows in parallel under one cancellation token. InitReliefRules then loads
 * both into the editable ReliefRules collection. Save validates the rows and sends the
 * collection's save details to the service. On success it shows an alert and reloads, and Cancel
 * reloads to discard edits. Save is enabled by the navigation context's dirty flag, and the
 * collection's RaiseCommandChanged event re-queries both commands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Threading;
using EvraTo.DataServices.Shared.Contracts;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom;
using NavigationContextDefault = EvraTo.Framework.Common.Services.Default.NavigationContext;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ReliefRules
{
    public class ReliefRulesMaintainerStartItemViewModel : DetailViewModel<CrewMaintainerTemplateResponseViewModel>
    {
        #region Fields

        /// <summary>
        /// The rows last loaded for the current template; null before loading or after a cancelled
        /// load.
        /// </summary>
        private List<CrewReliefRulesDetail> _crewReliefRulesDetails;
        /// <summary>
        /// The rank lookup list is cached across refreshes and fetched again only while it is null.
        /// </summary>
        private List<Lookup> _rankTypes;
        private ReliefRulesItemsEditableCollection _reliefRules;
        private RelayCommand _saveCommand;
        private RelayCommand _cancelCommand;
        #endregion
        #region Properties

        public ReliefRulesItemsEditableCollection ReliefRules
        {
            get => _reliefRules;
            set => Set(() => ReliefRules, ref _reliefRules, value);
        }

        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));

        public RelayCommand CancelCommand => _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel));

        #endregion


        #region Ctors

        public ReliefRulesMaintainerStartItemViewModel(INavigationContext context) :
            base(context)
        {
        }

        public ReliefRulesMaintainerStartItemViewModel() :
            base(NavigationContextDefault.DesignContext())
        {
            if (IsInDesignMode)
            {
            }
        }

        #endregion

        public override void Refresh(object parameter)
        {
            base.Refresh(parameter);
            // The returned task is discarded, so Refresh returns before the data arrives.
            _ = RefreshAsync();
        }

        /// <summary>
        /// Raised by the ReliefRules collection when its edits change what the commands allow.
        /// </summary>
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
            // With no selected template, nothing is loaded and the collection keeps its current
            // rows.
            if (NavParameter != null && NavParameter.Entity != null)
            {
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                // Both loads run concurrently and each keeps its own busy count. InitReliefRules
                // runs only after both have finished, including when one was cancelled and left
                // its field null.
                await Task.WhenAll(
                    SetCrewRankTypesAsync(token),
                    SetCrwReliefRulesByTemplateIdAsync(NavParameter.Entity, token));
                InitReliefRules();
            }
        }

        private async Task SetCrewRankTypesAsync(CancellationToken token)
        {
            // After the first successful load, later refreshes skip this service call.
            if (_rankTypes == null)
            {
                AddIsBusy();

                try
                {
                    _rankTypes = await VMService.DataService.CrewingDataserviceAPI.GetCrewRank(token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        private async Task SetCrwReliefRulesByTemplateIdAsync(CrewMaintainerTemplateResponse request, CancellationToken token)
        {
            // Cleared first so that a cancelled load leaves null rather than the rows of a
            // previously selected template.
            _crewReliefRulesDetails = null;
            AddIsBusy();
            try
            {
                _crewReliefRulesDetails = await VMService.DataService.CrewingDataserviceAPI.GetCrwReliefRulesByTemplateId(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

        }

        private bool CanSave()
        {
            // The dirty state lives on the shared navigation context, not on the collection
            // itself.
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        //Method to save data
        private void Save()
        {
            if (ReliefRules != null)
            {
                var isValid = true;
                // The save payload is collected before validation and is discarded if any row
                // fails.
                var crewReliefRulesDetails = ReliefRules.GetDetailsForSave();
                if (ReliefRules != null
                   && ReliefRules.Any())
                {
                    // All stops at the first row whose Validate returns false, so the rows after
                    // it are not validated in this pass.
                    isValid = ReliefRules.All(x => x.Validate());
                }
                if (isValid)
                {
                    // A new token cancels any load or save still running.
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();
                    _ = SaveAsync(crewReliefRulesDetails, token);
                }
            }
        }

        private async Task SaveAsync(List<CrewReliefRulesDetail> crewReliefRulesDetails, CancellationToken token)
        {
            // Stays null when the call is cancelled, so a cancelled save ends in the error alert.
            UpdateResponse<List<CrewReliefRulesDetail>> response = null;
            AddIsBusy();

            try
            {
                response = await VMService.DataService.CrewingDataserviceAPI.SaveCrwReliefRulesMaintainerData(crewReliefRulesDetails, token);
            }

            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Relief Rule details saved successfully");
                // Reloads from the service so the collection shows the saved state.
                Refresh(NavParameter);
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Error occured while updating Relief Rule details");
            }
        }

        /// <summary>
        /// The first call creates the collection and subscribes once. Later calls reuse it,
        /// detaching its property handlers and resetting it before new data arrives, so the
        /// subscription is never duplicated.
        /// </summary>
        private void InitReliefRules()
        {
            if (ReliefRules == null)
            {
                ReliefRules = new ReliefRulesItemsEditableCollection(NavigationContext);
                ReliefRules.RankTypes = _rankTypes;
                ReliefRules.RaiseCommandChanged += OnRaiseCommandChanged;
            }
            else
            {
                ReliefRules.CleanupPropertyChanged();
                ReliefRules.Reset();
                ReliefRules.RankTypes = _rankTypes;
            }

            if (NavParameter != null && NavParameter.Entity != null)
            {
                // TemplateId is set before UpdateCollection so the new rows belong to the selected
                // template.
                ReliefRules.TemplateId = NavParameter.Entity.TemplateId;
            }

            ReliefRules.UpdateCollection(_crewReliefRulesDetails);
        }

        /// <summary>
        /// Discards unsaved edits by reloading the current template from the service.
        /// </summary>
        private void Cancel()
        {
            Refresh(NavParameter);
        }

        #region Cleanup
        /// <summary>
        /// Drops the commands, empties the cached lists and cleans up the collection before the
        /// base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            _cancelCommand = null;
            _saveCommand = null;

            if (_rankTypes != null)
            {
                _rankTypes.Clear();
                _rankTypes = null;
            }

            if (_crewReliefRulesDetails != null)
            {
                _crewReliefRulesDetails.Clear();
                _crewReliefRulesDetails = null;
            }

            if (ReliefRules != null)
            {
                ReliefRules.Cleanup();
                ReliefRules = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
