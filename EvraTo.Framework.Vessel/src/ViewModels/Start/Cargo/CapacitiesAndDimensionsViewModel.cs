/*
 * Edits a vessel's cargo capacity and dimension rows and saves the changed ones. Refresh builds
 * the row collection from the navigation parameters. The navigation context's dirty flag and the
 * collection's change event both lead to RaiseCommandChanges, which re-evaluates whether Save is
 * enabled. Save validates every row not marked deleted, sends only the dirty rows' entities to the
 * vessel cargo hold service, shows the outcome in an alert and closes the screen; on success it
 * also broadcasts a message under the "TankDimensionCapacities" token. Cleanup detaches both
 * handlers and releases the collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ModuleNavigation.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Vessel.Properties;
using EvraTo.Framework.Resource.Properties;
using EvraTo.Framework.Resource.Views.Common;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Cargo
{
    /// <summary>
    /// Cargo capacity and dimensions view model.
    /// </summary>
    public class CapacitiesAndDimensionsViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Stays null at runtime until Refresh receives parameters, so CanSave returns false before
        /// then.
        /// </summary>
        private CargoCapacityAndDimensionsCollectionViewModel _capacitiesAndDimensions;

        /// <summary>
        /// Created on the first read of SaveCommand and dropped in Cleanup.
        /// </summary>
        private RelayCommand _saveCommand;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets or sets the cargo capacities and dimensions.
        /// </summary>
        public CargoCapacityAndDimensionsCollectionViewModel CapacitiesAndDimensions
        {
            get => _capacitiesAndDimensions;
            // Set raises PropertyChanged only when the reference changes, so bindings pick up the
            // collection that Refresh builds.
            set => Set(() => CapacitiesAndDimensions, ref _capacitiesAndDimensions, value);
        }

        /// <summary>
        /// Gets the save command.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                // The command exists only once something reads SaveCommand, which is why
                // RaiseCommandChanges null-checks the field.
                return _saveCommand ?? (this._saveCommand = new RelayCommand(this.Save, this.CanSave));
            }
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CapacitiesAndDimensionsViewModel"/> class.
        /// </summary>
        public CapacitiesAndDimensionsViewModel() : base("Cargo Capacity & Dimensions", "Cargo Capacity & Dimensions", null)
        {
            // Only the designer gets an empty collection here; at runtime the collection comes
            // from Refresh.
            if (IsInDesignMode)
            {
                CapacitiesAndDimensions = new CargoCapacityAndDimensionsCollectionViewModel();
            }
        }

        #endregion Constructors

        #region Methods

        #region Event Handlers

        /// <summary>
        /// Navigates the context_ is dirty changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void NavigationContext_IsDirtyChanged(object sender, EventArgs eventArgs)
        {
            // Re-evaluates CanSave whenever the navigation context's dirty flag changes.
            this.RaiseCommandChanges();
        }

        #endregion Event Handlers

        #region Relay Command

        /// <summary>
        /// Determines whether this instance can save.
        /// </summary>
        private bool CanSave()
        {
            // Enabled only when a collection exists and at least one row reports IsDirty; an empty
            // collection gives false.
            return CapacitiesAndDimensions != null && CapacitiesAndDimensions.Any(x => x.IsDirty);
        }

        private void Save()
        {
            // Only rows whose IsDeleted is not true are validated, so a deleted row never blocks a
            // save. Example: three rows, one deleted and invalid and two valid; the deleted one is
            // filtered out, Any finds no failure, and the save starts. If any remaining row fails,
            // nothing is sent and an error alert is shown.
            if (!CapacitiesAndDimensions.Where(x => x.IsDeleted != true).Any(x => !x.Validate()))
            {
                // The task is discarded; the save method catches the service call's exceptions
                // itself and shows the result.
                _ = this.SaveCapacitiesAndDimensions();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Enter mandatory details.");
            }
        }

        private async Task SaveCapacitiesAndDimensions()
        {
            UpdateResponse<List<EvraTo.Contracts.DtoClasses.VesselCargoContainerHoldsAndCapacityDimension>> tankDimensionCapacities = null;

            // The token taken here goes to the service call; if that call is cancelled the method
            // returns with no alert and no close.
            this.ReleaseCurrentCancelationToken();
            var token = this.GetCurrentCancellationToken();
            this.AddIsBusy();
            try
            {
                // Only dirty rows are sent, so unchanged rows cause no update; ToList builds the
                // list before the await.
                tankDimensionCapacities = await this.VMService.DataService.VesselServiceCoreAPI.SaveVesselCargoHoldDetail(this.CapacitiesAndDimensions.Where(x => x.IsDirty).Select(y => y.Entity).ToList(), false, token);
            }
            catch (OperationCanceledException)
            {
                /* This try-feedback-catch is to avoid situations where the viewmodel is removed before the task is completed*/
                return;
            }
            catch (Exception)
            {
                // A failed call leaves the response null and is reported below.
            }
            finally
            {
                // Runs on success, on failure and on the early return after cancellation, so every
                // AddIsBusy call is matched.
                this.RemoveIsBusy();
            }

            // A null response means a failed call; either way the screen closes afterwards.
            if (tankDimensionCapacities != null)
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Info, "Cargo Capacity and Dimensions saved successfully.");
                // Sends true on the MVVM Light messenger under this token; recipients registered
                // for a bool with the same token learn that the save succeeded.
                Messenger.Default.Send(true, "TankDimensionCapacities");

                this.CloseAfterSave();
            }
            else
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Error, "Cargo Capacity and Dimensions saved failed.");

                this.CloseAfterSave();
            }
        }

        #endregion Relay Command

        #region Overidden Methods

        /// <summary>
        /// Intitilises this instance.
        /// </summary>
        protected override void Initialise()
        {
            base.Initialise();

            // The handler is attached only when a context exists, and Cleanup detaches it under
            // the same check.
            if (this.NavigationContext != null)
            {
                this.NavigationContext.IsDirtyChanged += this.NavigationContext_IsDirtyChanged;
            }
        }

        /// <summary>
        /// Refreshes the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                var paramData = parameter as Dictionary<string, object>;

                // The parameter is read as a dictionary holding the vessel id as a string and the
                // rows as a sequence of cargo hold DTOs; a value of another type under either key
                // becomes null through the as casts.
                this.CapacitiesAndDimensions = new CargoCapacityAndDimensionsCollectionViewModel(this.NavigationContext, paramData[ModuleResources.ParamData_VesselId] as string, paramData[ModuleResources.ParamData_CargoCapacityAndDimensions] as IEnumerable<EvraTo.Contracts.DtoClasses.VesselCargoContainerHoldsAndCapacityDimension>);
                // Lets edits inside the collection re-evaluate CanSave by the same path as the
                // dirty-flag handler.
                this.CapacitiesAndDimensions.RaiseExternalCommandChanges += this.RaiseCommandChanges;
            }
        }

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Prompts bound controls to query CanSave again; there is nothing to notify when the
            // command has not been created.
            this._saveCommand?.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            // Detaching before the collection's own cleanup leaves neither the navigation context
            // nor the collection holding a reference back to this view model.
            if (this.NavigationContext != null)
            {
                this.NavigationContext.IsDirtyChanged -= this.NavigationContext_IsDirtyChanged;
            }

            if (this._capacitiesAndDimensions != null)
            {
                this._capacitiesAndDimensions.RaiseExternalCommandChanges -= this.RaiseCommandChanges;

                this._capacitiesAndDimensions.Cleanup();
                this._capacitiesAndDimensions = null;
            }

            // A later read of SaveCommand would create a fresh command.
            this._saveCommand = null;

            base.Cleanup();
        }

        #endregion Overidden Methods

        #endregion Methods
    }
}
