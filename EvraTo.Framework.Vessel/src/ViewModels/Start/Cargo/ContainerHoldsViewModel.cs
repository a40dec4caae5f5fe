using System;
using System.Collections.Generic;
using System.ComponentModel;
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
    /// Container holds view model.
    /// </summary>
    public class ContainerHoldsViewModel : BaseNavigationViewModel
    {
        #region Fields

        private ContainerHoldsCollectionViewModel _containerHoldsCollection;

        private RelayCommand _saveCommand;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets or sets the container holds collection.
        /// </summary>
        public ContainerHoldsCollectionViewModel ContainerHoldsCollection
        {
            get => _containerHoldsCollection;
            set => Set(() => ContainerHoldsCollection, ref _containerHoldsCollection, value);
        }

        /// <summary>
        /// Gets the save command.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                // The command is cached, so its enabled state changes only when
                // RaiseCommandChanges is called.
                return _saveCommand ?? (this._saveCommand = new RelayCommand(this.Save, this.CanSave));
            }
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Initializes the <see cref="ContainerHoldsViewModel"/> class.
        /// </summary>
        public ContainerHoldsViewModel() : base("Container Holds", "Container Holds", null)
        {
            if (IsInDesignMode)
            {
                ContainerHoldsCollection = new ContainerHoldsCollectionViewModel();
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
            this.RaiseCommandChanges();
        }

        #endregion Event Handlers

        #region Relay Command

        /// <summary>
        /// Determines whether this instance can save.
        /// </summary>
        private bool CanSave()
        {
            // At least one dirty row is required; before Refresh the collection is null and Save
            // stays disabled.
            return ContainerHoldsCollection != null && ContainerHoldsCollection.Any(x => x.IsDirty);
        }

        private void Save()
        {
            // Validation ignores deleted rows, so only live rows must carry their mandatory
            // details.
            if (!ContainerHoldsCollection.Where(x => x.IsDeleted != true).Any(x => !x.Validate()))
            {
                // Fire-and-forget; SaveContainerHolds catches its errors and shows the outcome
                // itself.
                _ = this.SaveContainerHolds();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Enter mandatory details.");
            }
        }

        private async Task SaveContainerHolds()
        {
            UpdateResponse<List<EvraTo.Contracts.DtoClasses.VesselCargoContainerHoldsAndCapacityDimension>> containerHoldsList = null;

            // Cancels any save still pending before starting this one with a fresh token.
            this.ReleaseCurrentCancelationToken();
            var token = this.GetCurrentCancellationToken();
            this.AddIsBusy();
            try
            {
                // Only dirty rows are sent, deleted ones included, since the delete filter applies
                // to validation only.
                containerHoldsList = await this.VMService.DataService.VesselServiceCoreAPI.SaveVesselCargoHoldDetail(this.ContainerHoldsCollection.Where(x => x.IsDirty).Select(y => y.Entity).ToList(), false, token);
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
                this.RemoveIsBusy();
            }

            // Null means the save failed; the screen closes in both branches.
            if (containerHoldsList != null)
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Info, "Container holds saved successfully.");
                // Listeners on the "ContainerHolds" token reload their hold data on this message.
                Messenger.Default.Send(true, "ContainerHolds");

                this.CloseAfterSave();
            }
            else
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Error, "Container holds saved failed.");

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
                // Requires a dictionary with the vessel id and hold rows; a missing key throws.
                var paramData = parameter as Dictionary<string, object>;

                ContainerHoldsCollection = new ContainerHoldsCollectionViewModel(NavigationContext, paramData[ModuleResources.ParamData_VesselId] as string, paramData[ModuleResources.ParamData_CargoCapacityAndDimensions] as IEnumerable<EvraTo.Contracts.DtoClasses.VesselCargoContainerHoldsAndCapacityDimension>);
                // Row edits raise this event so the Save button tracks dirty rows.
                ContainerHoldsCollection.RaiseExternalCommandsChanges += this.RaiseCommandChanges;
            }
        }

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            _saveCommand?.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            if (NavigationContext != null)
            {
                NavigationContext.IsDirtyChanged -= NavigationContext_IsDirtyChanged;
            }

            // Detach and clean up the collection before nulling it so no late event reaches this
            // view model.
            if (_containerHoldsCollection != null)
            {
                _containerHoldsCollection.RaiseExternalCommandsChanges -= RaiseCommandChanges;

                _containerHoldsCollection.Cleanup();
                _containerHoldsCollection = null;
            }

            _saveCommand = null;

            base.Cleanup();
        }

        #endregion Overidden Methods

        #endregion Methods
    }
}
