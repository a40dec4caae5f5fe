/*
 * Lets the user create a single inventory location for a vessel. Refresh reads the vessel id from
 * a navigation dictionary, builds a new location detail view model stamped with that id and
 * listens to its change and save events. The save command is enabled only while that location is
 * dirty. Running it awaits the location's own Save under the busy flag, and a successful save
 * reported through SaveExecuted clears dirty state and closes the view.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Attributes;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares
{
    public class AddLocationViewModel : BaseNavigationViewModel
    {
        #region Private variables
        /// <summary>
        /// Kept from the last Refresh whose parameter was a dictionary; a non-dictionary parameter
        /// reuses the previous value.
        /// </summary>
        string _vesselId;
        InventoryLocationDetailViewModel _newLocation;
        RelayCommand _saveCommand;
        #endregion

        #region Properties
        public InventoryLocationDetailViewModel NewLocation
        {
            get { return _newLocation; }
            set { Set(() => this.NewLocation, ref _newLocation, value); }
        }

        public RelayCommand SaveCommand
        {
            // Created lazily on first access; RaiseCommandChanges checks the field so notifying
            // never creates the command.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(AddLocation, CanAdd)); }
        }
        #endregion

        #region Constructor
        public AddLocationViewModel()
            : base("Add Location", "Add Location")
        {
            // Design-time sample data only; at run time NewLocation stays null until Refresh.
            if (IsInDesignMode)
            {
                NewLocation = new InventoryLocationDetailViewModel(NavigationContext.DesignContext());
                NewLocation.LocationDescription = "Box. No. 25";
            }
        }
        #endregion

        #region Methods
        protected override void Refresh(object parameter)
        {
            Dictionary<string, object> navigationParameter = parameter as Dictionary<string, object>;
            if (navigationParameter != null)
            {
                // The indexer throws if the dictionary has no "VesselId" key; a null value becomes
                // an empty string through Convert.ToString.
                _vesselId = Convert.ToString(navigationParameter["VesselId"]);
            }

            //Pass the VesselId for the locations to save
            NewLocation = new InventoryLocationDetailViewModel(new Contracts.Custom.PlannedMaintenance.InventoryLocationDetail() { VesId = _vesselId, IsDeleted = false }, NavigationContext);

            // Any property change on the location re-evaluates CanAdd, so the save button follows
            // the location's IsDirty flag.
            NewLocation.PropertyChanged += (sender, e) =>
            {
                RaiseCommandChanges();
            };

            NewLocation.SaveExecuted += (sender, eventArgs) =>
            {
                // Only a true Data flag counts as success; false or null arguments leave the view
                // open so the user can try again.
                if (eventArgs != null && eventArgs.Data)
                {
                    ClearIsDirty();
                    if (NavigationContext != null)
                        NavigationContext.ClearIsDirty();

                    CloseAfterSave();
                }
            };
        }

        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        public override bool CanClose()
        {
            // Closing is allowed when there is no location yet or its save is not in progress.
            return NewLocation == null || !NewLocation.IsBusy;
        }

        bool CanAdd()
        {
            return NewLocation != null && NewLocation.IsDirty;
        }

        void AddLocation()
        {
            // Command actions are synchronous, so the task is discarded; closing happens in the
            // SaveExecuted handler rather than here.
            var _ = SaveLocation();
        }
        #endregion


        #region Data Fetch/Save calls
        async Task SaveLocation()
        {
            AddIsBusy();
            await NewLocation.Save();
            RemoveIsBusy();
        }
        #endregion

        #region Cleanup
        public override void Cleanup()
        {
            if (_saveCommand != null)
            {
                // Nulling the field makes a later SaveCommand access build a fresh command.
                _saveCommand = null;
            }
            if (NewLocation != null)
            {
                NewLocation.Cleanup();
                NewLocation = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
