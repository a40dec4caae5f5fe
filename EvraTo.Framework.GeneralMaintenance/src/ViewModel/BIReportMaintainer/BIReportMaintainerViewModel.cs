/*
 * Drives a maintenance screen for BI report configurations. Refresh first loads the report
 * controls for one module identifier, then the configurations, wrapping each non-deleted entity in
 * a BiReportConfigurationViewModel. Add, Save, Delete and Cancel are lazily created relay
 * commands. Save sends every configuration through SaveBiReportConfigurations, and Delete sends
 * only the selected entity, flagged IsDeleted; both reload through Refresh on success. Save and
 * Cancel clear the navigation context's dirty state before that reload. Cleanup unhooks the
 * handlers wired in the constructor and drops the commands and collections.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using MessageType = EvraTo.Framework.Common.Model.MessageType;
using DialogParameters = EvraTo.Framework.Common.Model.DialogParameters;
using Icon = EvraTo.Framework.Common.Model.Icons.ResourceIcon;
using ControlDetails = EvraTo.Framework.Common.Model.SharedAPI.ControlDetails;

namespace EvraTo.Framework.GeneralMaintenance.ViewModel.BIReportMaintainer
{
    public class BIReportMaintainerViewModel : BaseNavigationViewModel
    {
        #region Local Members
        private SpecialisedObservableCollection<BiReportConfigurationViewModel> _biReportConfigurations;
        private SpecialisedObservableCollection<ControlDetails> _biControls;
        private BiReportConfigurationViewModel _selectedBIReportConfiguration;
        #endregion

        #region Public Members
        public SpecialisedObservableCollection<BiReportConfigurationViewModel> BIReportConfigurations
        {
            get => _biReportConfigurations;
            set => Set(() => BIReportConfigurations, ref _biReportConfigurations, value);
        }

        public SpecialisedObservableCollection<ControlDetails> BIControls
        {
            get => _biControls;
            set => Set(() => BIControls, ref _biControls, value);
        }

        public BiReportConfigurationViewModel SelectedBIReportConfiguration
        {
            get => _selectedBIReportConfiguration;
            set => Set(() => SelectedBIReportConfiguration, ref _selectedBIReportConfiguration, value);
        }

        #region Commands
        private RelayCommand _addCommand;
        /// <summary>
        /// Each command is built on first access; after Cleanup nulls the backing field, the next
        /// access builds a new one.
        /// </summary>
        public RelayCommand AddCommand => _addCommand ?? (_addCommand = new RelayCommand(Add));

        private RelayCommand _deleteCommand;
        /// <summary>
        /// Delete is enabled only while a configuration is selected, and OnPropertyChanged
        /// re-evaluates this on every property change.
        /// </summary>
        public RelayCommand DeleteCommand => _deleteCommand ?? (_deleteCommand = new RelayCommand(Delete, CanDelete));

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save));

        private RelayCommand _cancelCommand;
        public RelayCommand CancelCommand => _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel));
        #endregion

        #endregion

        #region Constructor
        /// <summary>
        /// The handlers subscribed here are removed again in Cleanup.
        /// </summary>
        public BIReportMaintainerViewModel() : base("Shipsure BI Configuration", "Maintain Shipsure BI Reports", true, new Icon("ReportGeometry"))
        {
            Closed += OnClosed;   
            PropertyChanged += OnPropertyChanged;
        }
        #endregion

        #region Implementation

        protected override async void Refresh(object parameter)
        {
            // Controls are awaited before configurations, so the two loads run one after the
            // other, never together.
            await LoadBiControls();

            await LoadBIReportConfigurations();
        }

        public override bool Validate()
        {
            bool isValid = true;

            // A null or empty list counts as valid.
            if (_biReportConfigurations != null && _biReportConfigurations.Any())
            {
                // x.Validate() sits before the &&, so every item is validated even after one
                // fails. For example, items that are valid, invalid and valid give isValid true,
                // false, false, and all three are checked.
                BIReportConfigurations.ToList().ForEach(x => isValid = x.Validate() && isValid);
            }

            return isValid;
        }
        #endregion

        #region EventHandlers
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Fires for any property of this view model, including SelectedBIReportConfiguration,
            // so the Delete button follows the selection.
            DeleteCommand.RaiseCanExecuteChanged();
        }

        private void OnClosed(object sender, EventArgs e)
        {
            // The dirty state is cleared before the context is closed, and then this view model
            // releases its own resources.
            NavigationContext.ClearIsDirty();
            NavigationContext.Close();
            Cleanup();
        }
        #endregion

        #region Private Methods

        private async Task LoadBiControls()
        {
            AddIsBusy();

            try
            {
                // Before each call, the base class's current token is released and a fresh one is
                // created for this load.
                ReleaseCurrentCancelationToken();

                CancellationToken token = CreateCurrentCancelationToken();

                // The collection is replaced before the call, so the bound view is empty while the
                // load runs.
                BIControls = new SpecialisedObservableCollection<ControlDetails>();

                List<EvraTo.Framework.Common.Model.SharedAPI.ControlDetails> response = await VMService.DataService.SSSharedAPI.GetControlList(new EvraTo.Framework.Common.Model.SharedAPI.ControlListRequest()
                {
                    ModuleIdentifier = "VGRP00000013"
                }, token);

                // A null or empty response gives default, that is null, instead of a list.
                List<ControlDetails> biReportControls = response != null && response.Any() ? response.Select(x => x.GetMappedEntity<EvraTo.Framework.Common.Model.SharedAPI.ControlDetails, ControlDetails>()).ToList() : default;

                BIControls.AddRange(biReportControls);

                // Warns the user when no controls came back.
                if (BIControls == null || !BIControls.Any())
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "No Shipsure BI Report Controls found");
                }
            }
            catch (OperationCanceledException) { }

            RemoveIsBusy();
        }

        private async Task LoadBIReportConfigurations()
        {
            AddIsBusy();

            try
            {
                ReleaseCurrentCancelationToken();

                CancellationToken token = CreateCurrentCancelationToken();

                BIReportConfigurations = new SpecialisedObservableCollection<BiReportConfigurationViewModel>();

                // Uses the token created just above for this load.
                List<BiReportConfiguration> biReportConfigurations = await VMService.DataService.SSShipsureBI.GetBiReportConfigurations(token);

                // Soft-deleted rows are dropped, and the rest are sorted by Ordering and then by
                // ReportTitle. For example, (1,"B"), (1,"A"), (0,"Z") come out as Z, A, B.
                BIReportConfigurations.AddRange(biReportConfigurations.Where(x => !x.IsDeleted).OrderBy(o=>o.Ordering).ThenBy(t=>t.ReportTitle).Select(x => new BiReportConfigurationViewModel(x, NavigationContext)));
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        private void Cancel()
        {
            DialogParameters parameters = new DialogParameters()
            {
                Content = "Do you want to abandon your unsaved changes?",
                OkButtonContent = "Yes",
                CancelButtonContent = "No",
                Closed = value =>
                {
                    // Only a boxed true confirms; false or null leaves the edits in place.
                    if (object.Equals(value, true))
                        CancelConfirm();
                }
            };

            VMService.DialogService.Confirm(parameters);
        }

        private void CancelConfirm()
        {
            NavigationContext.ClearIsDirty();

            // Reloads from the service, discarding in-memory edits, including added items that
            // were never saved.
            Refresh(null);
        }

        private void Add()
        {
            // The new entity exists only in memory until Save. It is appended at the end and
            // selected, which also enables Delete.
            BiReportConfigurationViewModel newConfigurationViewModel = new BiReportConfigurationViewModel(new BiReportConfiguration(), NavigationContext);

            BIReportConfigurations.Add(newConfigurationViewModel);

            SelectedBIReportConfiguration = newConfigurationViewModel;
        }

        private async void Save()
        {
            AddIsBusy();

            try
            {
                // Nothing is sent if any item fails Validate.
                if (BIReportConfigurations != null && Validate())
                {
                    // This creates a token without first releasing the current one, as the load
                    // methods do.
                    CancellationToken token = CreateCurrentCancelationToken();

                    // Sends the whole list, unchanged items included, not only the edited ones.
                    UpdateResponse<List<BiReportConfiguration>> response = await VMService.DataService.SSShipsureBI.SaveBiReportConfigurations(BIReportConfigurations.Select(x => x.Entity).ToList(), token);

                    // A null response, or zero records affected, counts as failure. Only a
                    // positive count clears the dirty state and reloads.
                    if (response != null && response.RecordsAffected > 0)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Success, "All items sucessfully saved");

                        NavigationContext.ClearIsDirty();

                        Refresh(null);
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "An error occurred during the Save process");
                    }
                }
            }
            catch (OperationCanceledException) { }

            RemoveIsBusy();
        }

        private bool CanDelete()
        {
            return SelectedBIReportConfiguration != null;
        }

        private void Delete()
        {
            DialogParameters parameters = new DialogParameters()
            {
                Content = "Are you sure you want to delete the selected item?",
                OkButtonContent = "Yes",
                CancelButtonContent = "No",
                Closed = value =>
                {
                    if (object.Equals(value, true))
                        DeleteAsync();
                }
            };

            VMService.DialogService.Confirm(parameters);
        }

        private async void DeleteAsync()
        {
            AddIsBusy();

            try
            {
                // Delete is a soft delete. The flag is saved, and on reload
                // LoadBIReportConfigurations filters the row out by IsDeleted.
                SelectedBIReportConfiguration.Entity.IsDeleted = true;

                // Only the selected entity is sent, using the existing current token rather than a
                // newly created one.
                UpdateResponse<List<BiReportConfiguration>> result = await VMService.DataService.SSShipsureBI.SaveBiReportConfigurations(new List<BiReportConfiguration>() { SelectedBIReportConfiguration.Entity }, GetCurrentCancellationToken());

                if (result != null && result.RecordsAffected > 0)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Item was successfuly deleted");

                    Refresh(null);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "An error occurred deleting the item");
                }
            }
            catch (Exception exception)
            {
                // Any exception, cancellation included, is logged here instead of being rethrown.
                VMService.LoggerService.Error("An error occurred deleting the item.", exception.Message, exception);
            }

            RemoveIsBusy();
        }

        #endregion

        public override void Cleanup()
        {
            // Unsubscribes exactly the two handlers attached in the constructor.
            Closed -= OnClosed;
            PropertyChanged -= OnPropertyChanged;

            // Nulling the fields means a later getter access builds fresh commands.
            _addCommand = null;
            _deleteCommand = null;
            _saveCommand = null;
            _cancelCommand = null;

            if (_selectedBIReportConfiguration != null)
            {
                _selectedBIReportConfiguration = null;
            }

            // Both collections are emptied and released before the base cleanup runs.
            if (_biReportConfigurations != null)
            {
                _biReportConfigurations.Clear();
                _biReportConfigurations = null;
            }

            if (_biControls != null)
            {
                _biControls.Clear();
                _biControls = null;
            }

            base.Cleanup();
        }
    }
}
