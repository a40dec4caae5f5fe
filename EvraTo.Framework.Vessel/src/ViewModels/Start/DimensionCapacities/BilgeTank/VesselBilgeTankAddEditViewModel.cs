/*
 * Edits a vessel's bilge tank list and saves it. Refresh reads VesselId and ParentId from a
 * parameter dictionary and builds the tank collection. SaveCommand is enabled only while some tank
 * is new or dirty. A successful save sends the bilge-water totals through the messenger under the
 * ParentId token, then closes the view. Command state is raised again when the navigation
 * context's dirty flag changes or the collection asks for it, and Cleanup detaches both handlers.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.DimensionCapacities.BilgeTank
{
    public class VesselBilgeTankAddEditViewModel : Common.ViewModel.BaseNavigationViewModel
    {
        private VesselBilgeTankCollectionViewModel _items;
        private string _parentId;
        private bool _hasRights;
        private RelayCommand _saveCommand;

        public VesselBilgeTankCollectionViewModel Items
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
            get
            {
                return _saveCommand
                    ?? (_saveCommand = new RelayCommand(
                                          Save, CanSave));
            }
        }

        public VesselBilgeTankAddEditViewModel() : base("Bilge Tanks", "Bilge Tanks")
        {
            if (IsInDesignMode)
            {
                this.Items = new VesselBilgeTankCollectionViewModel();
            }
            // The permission is read once, at construction, and HasRights is not read again
            // afterwards.
            _hasRights = VMService.ModuleService.GetSecurityKey("Vessel", "623DFB68-C6F5-4116-A13D-0D7066DA972D").Permission;
        }

        #region override
        /// <summary>
        /// Initialise other stuff that might be time consuming
        /// </summary>
        protected override void Initialise()
        {
            base.Initialise();

            if (this.NavigationContext != null)
            {
                this.NavigationContext.IsDirtyChanged += NavigationContext_IsDirtyChanged;
            }
        }

        protected override void Refresh(object parameter)
        {
            if (parameter is Dictionary<string, object> requiredPageParams)
            {
                // Both keys must be present and hold strings, or the indexer or cast throws. A
                // parameter of any other type leaves Items as it was.
                string vesselId = (string)requiredPageParams["VesselId"];
                _parentId = (string)requiredPageParams["ParentId"];

                // A new collection replaces any earlier one. The handler is attached to each new
                // collection so that changes to its items make SaveCommand re-evaluate CanSave.
                this.Items = new VesselBilgeTankCollectionViewModel(NavigationContext, vesselId);

                this.Items.RaiseExternalCommandChanges += RaiseCommandChanges;
            }

            base.Refresh(parameter);
        }

        public override bool CanClose()
        {
            // Closing is refused before Refresh has built Items and while the collection is busy.
            return Items != null && !Items.IsBusy;
        }

        public override void RaiseCommandChanges()
        {
            // Checks the backing field rather than the property, so raising changes never creates
            // the command.
            if (_saveCommand != null) { SaveCommand.RaiseCanExecuteChanged(); }

            base.RaiseCommandChanges();
        }

        public override bool Validate()
        {
            bool isValid = true;

            if (this.Items != null)
            {
                // Deleted tanks are skipped. Because item.Validate() comes before isValid, every
                // remaining item is validated even after an earlier one has failed.
                this.Items.Where(item => !item.TbgDeleted).ToList().ForEach(item =>
                {
                    isValid = item.Validate() && isValid;
                });
            }
            return base.Validate() && isValid;
        }
        #endregion override

        #region event
        private void NavigationContext_IsDirtyChanged(object sender, EventArgs eventArgs)
        {
            RaiseCommandChanges();
        }
        #endregion event

        #region command
        private bool CanSave()
        {
            return Items != null && Items.Any(x => x.IsNew || x.IsDirty);
        }

        private void Save()
        {
            if (Validate())
            {
                // The save task is discarded, so Save returns before saving finishes.
                _ = SaveBilgeTanks();
            }
        }

        private async Task SaveBilgeTanks()
        {
            bool result = await Items.Save();
            if (result)
            {
                // Built only when Items.Save reports success. The message holds the oil type
                // description and the collection totals, and only recipients registered with the
                // ParentId token receive it, before the view closes.
                Dictionary<string, object> total = new Dictionary<string, object>();
                total.Add("OliType", DataServices.Shared.Enumerations.EnumsHelper.GetDescription(VesselBunkerOilType.BilgeWater));
                total.Add("TotalVolume", Items.TotalVolume);
                total.Add("TotalWeight", Items.TotalWeight);

                //re-calculate storage capacity
                Messenger.Default.Send<Dictionary<string, object>>(total, _parentId);

                CloseAfterSave();
            }
        }
        #endregion command

        #region clenup
        public override void Cleanup()
        {
            if (this.NavigationContext != null)
            {
                this.NavigationContext.IsDirtyChanged -= NavigationContext_IsDirtyChanged;
            }

            if (this.Items != null)
            {
                this.Items.RaiseExternalCommandChanges -= RaiseCommandChanges;
                Items.Cleanup();
                // With Items null, CanSave and CanClose both return false from then on.
                Items = null;
            }

            if (_saveCommand != null)
            {
                _saveCommand = null;
            }
            base.Cleanup();
        }
        #endregion clenup
    }
}
