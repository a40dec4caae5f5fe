/*
 * Edits the car deck load and deck area rows of a vessel in a dialog and saves the changed ones.
 * Refresh builds an editable collection from the navigation parameters. Changes in that collection
 * and in the navigation context's dirty flag both lead to RaiseCommandChanges, so the Save button
 * follows the rows' dirty state. Save validates the rows not marked deleted, then passes the dirty
 * rows' entities to the same vessel cargo hold save call as the other cargo screens. It reports
 * success or failure, broadcasts under the "CarDeckLoadAndDeckArea" token on success, and closes
 * the dialog in both cases. Cleanup reverses the subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ModuleNavigation.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Vessel.Properties;
using EvraTo.Framework.Resource.Properties;
using EvraTo.Framework.Resource.Views.Common;
using EvraTo.Framework.Common.Module.ViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Cargo
{
    /// <summary>
    /// Car deck load and deck area dialog view model.
    /// </summary>
    public class CarDeckLoadAndDeckAreaDialogViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Null at runtime until Refresh runs with parameters; while null, CanSave is false.
        /// </summary>
        private CarDeckLoadAndDeckAreaEditableCollection _carDeckLoadAndDeckAreaCollection;

        /// <summary>
        /// Built lazily by SaveCommand and cleared in Cleanup.
        /// </summary>
        private RelayCommand _saveCommand;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets or sets the car deck load and deck area collection.
        /// </summary>
        public CarDeckLoadAndDeckAreaEditableCollection CarDeckLoadAndDeckAreaCollection
        {
            get => _carDeckLoadAndDeckAreaCollection;
            // Set notifies bindings only when a different collection instance is assigned.
            set => Set(() => CarDeckLoadAndDeckAreaCollection, ref _carDeckLoadAndDeckAreaCollection, value);
        }

        /// <summary>
        /// Gets the save command.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                // Because creation is deferred to the first read, RaiseCommandChanges must
                // tolerate a null field.
                return _saveCommand ?? (_saveCommand = new RelayCommand(this.Save, CanSave));
            }
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Initializes the <see cref="CarDeckLoadAndDeckAreaDialogViewModel"/> class.
        /// </summary>
        public CarDeckLoadAndDeckAreaDialogViewModel() : base("Car Deck Load & Deck Area", "Car Deck Load & Deck Area", null)
        {
            // Gives the designer an empty collection; at runtime it is assigned in Refresh.
            if (IsInDesignMode)
            {
                this.CarDeckLoadAndDeckAreaCollection = new CarDeckLoadAndDeckAreaEditableCollection();
            }
        }

        #endregion Constructors

        #region Methods

        #region Event Handlers

        /// <summary>
        /// Handles the IsDirtyChanged event of the navigation context.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="eventArgs">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void NavigationContext_IsDirtyChanged(object sender, EventArgs eventArgs)
        {
            // Rechecks the Save command whenever the context's dirty flag flips.
            this.RaiseCommandChanges();
        }

        #endregion Event Handlers

        #region Relay Command

        /// <summary>
        /// Determines whether this instance can save.
        /// </summary>
        private bool CanSave()
        {
            // True only when the collection exists and at least one row is dirty; for example, two
            // clean rows give false, and editing one of them makes it true.
            if (CarDeckLoadAndDeckAreaCollection != null && CarDeckLoadAndDeckAreaCollection.Any(x => x.IsDirty))
            {
                return true;
            }

            return false;
        }

        private void Save()
        {
            // Deleted rows are skipped before validation, so an incomplete row that was deleted
            // does not stop the save. One failing row among the rest shows the mandatory-details
            // alert and sends nothing.
            if (!CarDeckLoadAndDeckAreaCollection.Where(x => x.IsDeleted != true).Any(x => !x.Validate()))
            {
                // The returned task is discarded; the async method handles its own exceptions and
                // alerts.
                _ = this.SaveCarDeckLoadAndDeckAreaAsync();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Enter mandatory details.");
            }
        }

        private async Task SaveCarDeckLoadAndDeckAreaAsync()
        {
            // Stays null when the call throws, which the check after the try block reports as a
            // failure.
            UpdateResponse<List<EvraTo.Contracts.DtoClasses.VesselCargoContainerHoldsAndCapacityDimension>> containerHoldsList = null;

            // A cancellation of the token passed to the service call ends the method early with no
            // alert and no close.
            this.ReleaseCurrentCancelationToken();
            var token = this.GetCurrentCancellationToken();

            this.AddIsBusy();
            try
            {
                // Sends only rows that report IsDirty, mapped to their entities; the list is built
                // before awaiting.
                containerHoldsList = await this.VMService.DataService.VesselServiceCoreAPI.SaveVesselCargoHoldDetail(this.CarDeckLoadAndDeckAreaCollection.Where(x => x.IsDirty).Select(y => y.Entity).ToList(), false, token);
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
                // Placed in finally so the busy indicator is cleared on success, on failure and on
                // the cancellation return.
                this.RemoveIsBusy();
            }

            if (containerHoldsList != null)
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Info, "Car deck load & deck area details saved successfully.");
                // Other listeners registered for a bool under this token are told the save
                // succeeded.
                Messenger.Default.Send(true, "CarDeckLoadAndDeckArea");

                this.CloseAfterSave();
            }
            else
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to save car deck load & deck area details.");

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

            // Subscribes only when a navigation context exists; Cleanup unsubscribes under the
            // same check.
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
                // The parameter is expected to be a string-keyed dictionary holding the vessel id
                // and the row DTOs.
                var paramData = parameter as Dictionary<string, object>;

                // The rows are read from the same cargo capacity and dimensions key and DTO type
                // as the other cargo screens; the as casts turn a value of another type into null.
                this.CarDeckLoadAndDeckAreaCollection = new CarDeckLoadAndDeckAreaEditableCollection(this.NavigationContext, paramData[ModuleResources.ParamData_VesselId] as string, paramData[ModuleResources.ParamData_CargoCapacityAndDimensions] as IEnumerable<VesselCargoContainerHoldsAndCapacityDimension>);
                // Makes edits inside the collection re-evaluate CanSave.
                this.CarDeckLoadAndDeckAreaCollection.RaiseExternalCommandsChanges += this.RaiseCommandChanges;
            }
        }

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Asks bound controls to re-query CanSave; skipped when the command was never created.
            _saveCommand?.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            // Detaching handlers first leaves the context and the collection holding no delegate
            // back to this view model.
            if (this.NavigationContext != null)
            {
                this.NavigationContext.IsDirtyChanged -= this.NavigationContext_IsDirtyChanged;
            }

            if (this._carDeckLoadAndDeckAreaCollection != null)
            {
                this._carDeckLoadAndDeckAreaCollection.RaiseExternalCommandsChanges -= this.RaiseCommandChanges;

                // The collection's own cleanup runs before the field is cleared.
                this._carDeckLoadAndDeckAreaCollection.Cleanup();
                this._carDeckLoadAndDeckAreaCollection = null;
            }

            // Reading SaveCommand after Cleanup would build a new command.
            this._saveCommand = null;

            base.Cleanup();
        }

        #endregion Overidden Methods

        #endregion Methods
    }
}
