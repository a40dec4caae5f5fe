/*
 * Backs the screen for adding and editing one vessel's sludge oil tanks. Refresh reads the vessel
 * id and the parent id from its dictionary parameter and builds the collection view model that
 * holds the tank rows. The collection and the navigation context's dirty flag both call back into
 * RaiseCommandChanges, which re-evaluates whether Save is enabled. Save validates every row that
 * is not flagged deleted and lets the collection persist them. On success it sends the new totals
 * through the MVVM Light messenger to the parent, then closes the screen. Cleanup detaches the
 * same handlers that Initialise and Refresh attached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Vessel.ViewModels.Start.DimensionCapacities.SludgeOil
{
    public class VesselSludgeOilAddEditViewModel : BaseNavigationViewModel
    {
        #region Member Variables
        private RelayCommand _saveCommand;
        private VesselSludgeOilCollectionViewModel _items;
        /// <summary>
        /// Used as the messenger token on save, so only recipients registered under this parent id
        /// receive the totals.
        /// </summary>
        private string _parentId;
        private bool _hasRights;
        #endregion

        #region Public Properties
        public VesselSludgeOilCollectionViewModel Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }
        public bool HasRights
        {
            get { return _hasRights; }
            set { Set(() => HasRights, ref _hasRights, value); }
        }
        public RelayCommand SaveCommand
        {
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }
        #endregion

        #region Constructor and Destructors
        public VesselSludgeOilAddEditViewModel() : base("Sludge Oil", "Sludge Oil", null)
        {
            if (IsInDesignMode)
            {
                Items = new VesselSludgeOilCollectionViewModel();
            }

            // The permission flag is read once, at construction, and stored in HasRights.
            _hasRights = VMService.ModuleService.GetSecurityKey("Vessel", "623DFB68-C6F5-4116-A13D-0D7066DA972D").Permission;
        }
        #endregion

        #region Private Methods
        protected override void Initialise()
        {
            base.Initialise();

            // Attaching here lets any change to the dirty state re-evaluate SaveCommand. The
            // handler is removed again in Cleanup.
            if (NavigationContext != null)
            {
                NavigationContext.IsDirtyChanged += NavigationContext_IsDirtyChanged;
            }
        }
        protected override void Refresh(object parameter)
        {
            var vessel = parameter as Dictionary<string, object>;
            if (vessel != null)
            {
                // The dictionary indexer throws if a key is missing. Both "VesselId" and
                // "ParentId" must be present, and each must hold a string or null.
                var vesselId = (string)vessel["VesselId"];
                _parentId = (string)vessel["ParentId"];
                Items = new VesselSludgeOilCollectionViewModel(NavigationContext, vesselId);
                // Lets the collection ask this screen to re-evaluate SaveCommand when rows are
                // added, edited or deleted.
                Items.RaiseExternalCommandChanges += this.RaiseCommandChanges;
            }

            base.Refresh(parameter);
        }
        public override bool CanClose()
        {
            // Closing is refused while the collection is loading or saving, and also before
            // Refresh has created it.
            return Items != null && !Items.IsBusy;
        }
        public override void RaiseCommandChanges()
        {
            // Checks the backing field so an event does not create the command just to notify it.
            if (_saveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }
        private void NavigationContext_IsDirtyChanged(object sender, EventArgs eventArgs)
        {
            RaiseCommandChanges();
        }
        private bool CanSave()
        {
            // Enabled only when at least one row is new or dirty. A row that is flagged deleted
            // still counts if it is dirty.
            return (Items != null && Items.Any(x => x.IsNew || x.IsDirty));
        }
        private void Save()
        {
            var isValid = true;
            // The &= operator always evaluates Validate, so every non-deleted row is validated
            // even after one has failed.
            Items.Where(item => (!item.TslDeleted)).ToList().ForEach(x => isValid &= x.Validate());

            if (isValid)
            {
                var r = SaveSludgeOilTanks();
            }
        }        
        private async Task SaveSludgeOilTanks()
        {
            // A false result, including a cancelled request, leaves the screen open and sends no
            // totals.
            var result = await Items.Save();
            if (result)
            {
                var total = new Dictionary<string, object>();
                total.Add("OliType", EnumsHelper.GetDescription(VesselBunkerOilType.SludgeOilTank));
                total.Add("TotalVolume", Items.TotalVolume);
                total.Add("TotalWeight", Items.TotalWeight);

                // The totals come from the collection's cached aggregates, which cover only rows
                // not flagged deleted.
                Messenger.Default.Send(total, _parentId);
                CloseAfterSave();
            }
        }
        public override void Cleanup()
        {
            if (NavigationContext != null)
            {
                NavigationContext.IsDirtyChanged -= NavigationContext_IsDirtyChanged;
            }

            if (Items != null)
            {
                // Unhooked before Items.Cleanup so the collection can no longer call back into
                // this screen.
                Items.RaiseExternalCommandChanges -= this.RaiseCommandChanges;
                Items.Cleanup();
                Items = null;
            }

            if (_saveCommand != null)
            {
                _saveCommand = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
