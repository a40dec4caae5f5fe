/*
 * Shows and edits the port crew change cost rows for the lookup item passed in as the navigation
 * parameter, and saves only the rows that changed. Refresh loads the rows with a new cancellation
 * token and builds a fresh editable collection from them. It then re-evaluates Save and Cancel.
 * Both commands end by calling Refresh, so the rows are always reloaded from the service
 * afterwards. Command availability follows the dirty state of the collection and its rows, and is
 * re-raised whenever the navigation context reports a dirty change.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.PortCrewChangeCostMaintainer
{
    public class PortCrewChangeCostMaintainerItemViewModel : DetailViewModel<LookupViewModel>
    {
        #region Properties

        private GalaSoft.MvvmLight.Command.RelayCommand _saveCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _cancelCommand;
        private PortCostChangeEditableCollectionViewModel _crewPortCostEditableCollection;
        public PortCostChangeEditableCollectionViewModel CrewPortCostEditableCollection
        {
            get { return _crewPortCostEditableCollection; }
            set { Set(() => CrewPortCostEditableCollection, ref _crewPortCostEditableCollection, value); }
        }

        /// <summary>
        /// Both commands are created lazily on first access. RaiseCommandChanges only notifies
        /// commands that already exist, and Cleanup nulls the fields, so a later access builds new
        /// ones.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
        public RelayCommand CancelCommand => _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel));
        #endregion //Properties

        #region Constructors
        public PortCrewChangeCostMaintainerItemViewModel(INavigationContext context) : base(context)
        {

        }

        public PortCrewChangeCostMaintainerItemViewModel() : base(Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }
        }
        #endregion //Constructors

        #region Overrides of BaseDetailViewModel

        /// <summary>
        /// Being async void, callers such as Save and Cancel cannot await it and continue before
        /// the reload finishes.
        /// </summary>
        public override async void Refresh(object parameter)
        {
            base.Refresh(parameter);
            // This runs before the NavParameter check, so the current collection is cleaned up
            // even when no item is selected.
            CrewPortCostEditableCollection?.CleanupItems();
            if (NavParameter != null)
            {
                // Releases the token of any earlier load before a new one is created for this
                // request.
                ReleaseCurrentCancelationToken();
                System.Collections.Generic.List<EvraTo.Contracts.Custom.Crew.PortCrewChangeCostDetail> portCrewChangeCostDetails = null;
                base.AddIsBusy();
                try
                {
                    // A cancelled fetch is swallowed and leaves portCrewChangeCostDetails null, so
                    // the collection is not rebuilt; other exceptions are not caught here.
                    portCrewChangeCostDetails = await VMService.DataService.CrewingDataserviceAPI.GetPortCrewChangeCostDetails(NavParameter.Identifier, CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException)
                {
                    //nothing to throw
                }
                finally
                {
                    base.RemoveIsBusy();
                }

                if (portCrewChangeCostDetails != null)
                {
                    // A new collection is built for each successful load; a null result keeps
                    // whatever instance was there.
                    CrewPortCostEditableCollection = new PortCostChangeEditableCollectionViewModel(NavigationContext);

                    CrewPortCostEditableCollection.InitCollection(portCrewChangeCostDetails);
                }

                RaiseCommandChanges();
            }

            if (NavigationContext != null)
            {
                // Removing before adding keeps exactly one handler attached, since Refresh runs on
                // every selection, save and cancel.
                NavigationContext.IsDirtyChanged -= OnNavigationContextIsDirtyChanged;
                NavigationContext.IsDirtyChanged += OnNavigationContextIsDirtyChanged;
            }
        }

        private void OnNavigationContextIsDirtyChanged(object sender, EventArgs e)
        {
            RaiseCommandChanges();
        }

        #endregion //Overrides of BaseDetailViewModel

        #region Save/Cancel

        /// <summary>
        /// Exceptions are swallowed because SaveTravelCostDetailsAsync already shows the error
        /// alert in its finally block. Refresh then reloads whatever the outcome, so after a failed
        /// save the unsaved edits are replaced by the stored values.
        /// </summary>
        private async void Save()
        {
            try
            {
                // Only rows with IsDirty set are sent, each copied into a new detail carrying just
                // the three fields. For example, with three rows and one edited, a one-element
                // list is saved. If only the collection itself is dirty, an empty list is sent.
                await SaveTravelCostDetailsAsync(CrewPortCostEditableCollection.Where(cost => cost.IsDirty).Select(cost =>
                       new EvraTo.Contracts.Custom.Crew.PortCrewChangeCostDetail
                       {
                           PortExtensionID = cost.PortExtensionID,
                           PortID = cost.PortID,
                           PortCrewChangeCost = cost.PortCrewChangeCost
                       }).ToList());
            }
            catch (Exception)
            {
                // The failure has already been reported to the user by SaveTravelCostDetailsAsync.
            }

            Refresh(Parameter);
        }

        /// <summary>
        /// The alert sits in the finally block, so it also appears when the call throws. Any
        /// outcome other than a true result, including a null list, a false return, a cancellation
        /// or an exception, shows the error message.
        /// </summary>
        private async Task SaveTravelCostDetailsAsync(System.Collections.Generic.List<EvraTo.Contracts.Custom.Crew.PortCrewChangeCostDetail> changedPortCrewCosts)
        {
            var isSaveSuccessful = false;
            try
            {
                AddIsBusy();

                if (changedPortCrewCosts != null)
                {
                    isSaveSuccessful = await VMService.DataService.CrewingDataserviceAPI.SavePortCrewChangeCostDetails(changedPortCrewCosts, CreateCurrentCancelationToken());
                }
            }
            finally
            {
                RemoveIsBusy();
                if (isSaveSuccessful)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Port Crew change cost details saved successfully.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Port Crew change cost details cannot be saved.");
                }
            }
        }

        /// <summary>
        /// True when a collection exists and either it or any of its rows is dirty; CanCancel uses
        /// the same test.
        /// </summary>
        private bool CanSave()
        {
            return CrewPortCostEditableCollection != null
                && (CrewPortCostEditableCollection.Any(x => x.IsDirty) || CrewPortCostEditableCollection.IsDirty);
        }

        private void Cancel()
        {
            Refresh(Parameter);
        }

        private bool CanCancel()
        {
            return CrewPortCostEditableCollection != null
                        && (CrewPortCostEditableCollection.Any(x => x.IsDirty) || CrewPortCostEditableCollection.IsDirty);
        }
        private void RaiseCommandChanges()
        {
            _saveCommand?.RaiseCanExecuteChanged();
            _cancelCommand?.RaiseCanExecuteChanged();
        }
        #endregion //Save/Cancel

        #region Overrides of BaseDetailViewModel

        /// <summary>
        /// Unhooks the dirty-change handler, drops both commands and cleans the collection before
        /// the base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            NavigationContext.IsDirtyChanged -= OnNavigationContextIsDirtyChanged;
            _saveCommand = null;
            _cancelCommand = null;
            if (CrewPortCostEditableCollection != null)
            {
                CrewPortCostEditableCollection.Cleanup();
                CrewPortCostEditableCollection = null;
            }
            base.Cleanup();
        }

        #endregion //Overrides of BaseDetailViewModel
    }
}
