/*
 * Runs the add/edit screen for a vessel's sewage holding tanks. RefreshAsync reads the vessel and
 * parent ids from a parameter dictionary, loads the type lookup, then builds the collection view
 * model that loads and edits the rows. Save is enabled when any row is new or dirty. It validates
 * the non-deleted rows, awaits the collection's save, and on success sends the totals through
 * Messenger under the parent id and closes. Commands are re-evaluated when the navigation
 * context's dirty flag changes or when the collection invokes its external callback, and Cleanup
 * unhooks both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Model.Icons;
using CommonServiceLocator;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.Vessel.ViewModels.Start.DimensionCapacities.SewageHoldingTank
{
    public class VesselSewageHoldingTankAddEditViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Messenger token for the totals message sent after a successful save; set from the
        /// "ParentId" entry in RefreshAsync.
        /// </summary>
        private string _parentId;
        private VesselSewageHoldingTankCollectionViewModel _items;
        /// <summary>
        /// Read once in the constructor from the module security key and not refreshed afterwards.
        /// </summary>
        private bool _hasRights;
        private List<Lookup> _typeList;
        private RelayCommand _saveCommand;

        #endregion

        #region Properties

        public VesselSewageHoldingTankCollectionViewModel Items
        {
            get => _items;
            set => Set(() => Items, ref _items, value);
        }
        public bool HasRights
        {
            get => _hasRights;
            set => Set(() => HasRights, ref _hasRights, value);
        }

        public List<Lookup> TypeList
        {
            get => _typeList;
            set => Set(() => TypeList, ref _typeList, value);
        }

        /// <summary>
        /// Created lazily; CanSave is only re-queried when RaiseCommandChanges calls
        /// RaiseCanExecuteChanged.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));


        #endregion

        #region Constructor

        public VesselSewageHoldingTankAddEditViewModel() : base("Sewage Holding Tanks", "Sewage Holding Tanks", null)
        {
            // At design time the parameterless collection constructor supplies a sample row.
            if (IsInDesignMode)
            {
                Items = new VesselSewageHoldingTankCollectionViewModel();
            }
            _hasRights = VMService.ModuleService.GetSecurityKey("Vessel", "623DFB68-C6F5-4116-A13D-0D7066DA972D").Permission;
        }

        #endregion

        #region Callbacks

        protected override void Initialise()
        {
            base.Initialise();

            // Removed again in Cleanup, because the event handler keeps a reference to this view
            // model.
            if (NavigationContext != null)
            {
                NavigationContext.IsDirtyChanged += NavigationContext_IsDirtyChanged;
            }

        }

        #endregion

        #region Methods

        public override async Task RefreshAsync(object parameter)
        {
            // Any parameter that is not a string-keyed dictionary is ignored. Both "VesselId" and
            // "ParentId" must be present, or the indexer throws.
            if (!(parameter is Dictionary<string, object> parameters))
                return;

            var vesselId = (string)parameters["VesselId"];
            _parentId = (string)parameters["ParentId"];
            // The lookup is awaited before the collection is created.
            await GetTypeDropDown();

            Items = new VesselSewageHoldingTankCollectionViewModel(NavigationContext, vesselId);
            // Lets command changes inside the collection re-evaluate SaveCommand on this screen.
            Items.RaiseExternalCommandChanges += RaiseCommandChanges;
        }

        private async Task GetTypeDropDown()
        {
            AddIsBusy();
            // The previous token is released and a new one created for this request.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                // Cancellation is swallowed, leaving TypeList unchanged, and the finally block
                // always drops the busy count.
                TypeList = await VMService.DataService.VesselServiceCoreAPI.GetVesAttributeLookUp(VesselAttributeLookup.VesselType, token);
            }
            catch (OperationCanceledException)
            {                
            }
            finally
            {
                RemoveIsBusy();

            }
        }
        #endregion

        #region Methods for Close

        public override bool CanClose()
        {
            // Closing is blocked until the collection exists and is not busy loading or saving.
            return Items != null && !Items.IsBusy;
        }

        #endregion

        #region Methods for Save As Draft

        public override void RaiseCommandChanges()
        {
            _saveCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        public override bool Validate()
        {
            bool isValid = true;
            // x.Validate() is evaluated before && isValid, so every non-deleted row is validated
            // and can show its errors. For rows returning false then true, the result is false.
            Items.Where(item => !item.IsDeleted).ToList().ForEach(x => isValid = x.Validate() && isValid);

            return base.Validate() && isValid;
        }

        #endregion

        #region Command Callbacks

        private void NavigationContext_IsDirtyChanged(object sender, EventArgs eventArgs)
        {
            RaiseCommandChanges();
        }

        private bool CanSave()
        {
            // Enabled only when at least one row is new or dirty.
            return Items != null && Items.Any(x => x.IsNew || x.IsDirty);
        }

        private void Save()
        {
            if (Validate())
            {
                // The save task is started and not awaited, so Save returns at once.
                var t = SaveSewageHoldingTank();
            }
        }

        private async Task SaveSewageHoldingTank()
        {
            var result = await Items.Save();
            if (result)
            {
                // Carries the bunker type description and the collection's totals back to the
                // parent screen.
                var total = new Dictionary<string, object>
                {
                    { "OliType", EnumsHelper.GetDescription(VesselBunkerOilType.SewageHoldingTank)},
                    { "TotalVolume", Items.TotalVolume },
                    { "TotalWeight", Items.TotalWeight }
                };
                // Only recipients registered under the same _parentId token receive this message.
                Messenger.Default.Send(total, _parentId);
                CloseAfterSave();
            }
        }

        #endregion

        #region Cleanup Method

        public override void Cleanup()
        {
            if (NavigationContext != null)
            {
                NavigationContext.IsDirtyChanged -= NavigationContext_IsDirtyChanged;
            }

            if (Items != null)
            {
                Items.RaiseExternalCommandChanges -= RaiseCommandChanges;
                Items.Cleanup();
                // Once Items is null, CanClose and CanSave both return false.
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
