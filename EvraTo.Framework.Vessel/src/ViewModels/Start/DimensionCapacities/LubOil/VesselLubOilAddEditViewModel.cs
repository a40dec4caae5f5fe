#region using

using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;

#endregion

namespace EvraTo.Framework.Vessel.ViewModels.Start.DimensionCapacities.LubOil
{
    /// <summary>
    ///     The view model for the VesselLubOilAddEditViewModel
    /// </summary>
    /// <seealso cref="Framework.Common.ViewModel.BaseNavigationViewModel" />
    public class VesselLubOilAddEditViewModel : BaseNavigationViewModel
    {
        #region Private Member Variables

        /// <summary>
        ///     The items
        /// </summary>
        private VesselLubOilCollectionViewModel _items;

        /// <summary>
        ///     The parent id
        /// </summary>
        private string _parentId;

        /// <summary>
        ///     The has rights
        /// </summary>
        private bool _hasRights;

        /// <summary>
        ///     The lube oil type list
        /// </summary>
        private List<Lookup> _lubeOilTypeList;

        /// <summary>
        ///     The save command
        /// </summary>
        private RelayCommand _saveCommand;

        #endregion

        #region Public Properties

        /// <summary>
        ///     Gets or sets the items.
        /// </summary>
        /// <value>
        ///     The items.
        /// </value>
        public VesselLubOilCollectionViewModel Items
        {
            get => _items;
            set => Set(() => Items, ref _items, value);
        }

        /// <summary>
        ///     Gets or sets a value indicating whether this <see cref="VesselLubOilAddEditViewModel" /> has rights.
        /// </summary>
        /// <value>
        ///     <c>true</c> if has rights; otherwise, <c>false</c>.
        /// </value>
        public bool HasRights {
            get => _hasRights;
            set => Set(() => HasRights, ref _hasRights, value);
        }

        /// <summary>
        ///     Gets or sets the lube oil type list.
        /// </summary>
        /// <value>
        ///     The lube oil type list.
        /// </value>
        public List<Lookup> LubeOilTypeList
        {
            get => _lubeOilTypeList;
            set => Set(() => LubeOilTypeList, ref _lubeOilTypeList, value);
        }

        /// <summary>
        ///     Gets the save command.
        /// </summary>
        /// <value>
        ///     The save command.
        /// </value>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));

        #endregion

        #region Constructor

        /// <summary>
        ///     Initializes a new instance of the <see cref="VesselLubOilAddEditViewModel" /> class.
        /// </summary>
        public VesselLubOilAddEditViewModel()
            : base("Lube Oil", "Lube Oil", null)
        {
            if (IsInDesignMode)
            {
                Items = new VesselLubOilCollectionViewModel();
            }

            // Permission is read once at construction; later changes to the user's rights are not
            // picked up by this instance.
            _hasRights = VMService.ModuleService.GetSecurityKey("Vessel", "623DFB68-C6F5-4116-A13D-0D7066DA972D").Permission;
        }

        #endregion

        #region Initialisation and Data Refresh

        /// <summary>
        ///     Called when [initialise].
        /// </summary>
        protected override void Initialise()
        {
            base.Initialise();
            if (NavigationContext != null) NavigationContext.IsDirtyChanged += NavigationContext_IsDirtyChanged;
        }

        /// <summary>
        ///     Refreshes the specified parameter.
        /// </summary>
        /// <param name="parameter">
        ///     NavigationParam: VesselId
        /// </param>
        protected override void Refresh(object parameter)
        {
            if (parameter is Dictionary<string, object> parentParameter)
            {
                // Both "VesselId" and "ParentId" keys must be present, otherwise the indexer
                // throws; any non-dictionary parameter skips loading entirely.
                string id = (string)parentParameter["VesselId"];
                _parentId = (string)parentParameter["ParentId"];
                Items = new VesselLubOilCollectionViewModel(NavigationContext, id);
                // Fire-and-forget; the lookup loads alongside the collection's own refresh, and
                // errors other than cancellation are not observed here.
                _ = GetLubeOilTypeDropDown();
                // Subscribing lets edits inside the collection re-evaluate this screen's
                // SaveCommand.
                Items.RaiseExternalCommandChanges += RaiseCommandChanges;
            }
            base.Refresh(parameter);
        }

        /// <summary>
        ///     Gets the Lube Oil Category dropdown source
        /// </summary>
        private async Task GetLubeOilTypeDropDown()
        {
            AddIsBusy();
            // Any earlier pending lookup request is released before a new token is made, so only
            // the latest request stays current.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            try
            {
                LubeOilTypeList = await VMService.DataService.VesselServiceCoreAPI.GetVesAttributeLookUp(VesselAttributeLookup.TankLoMercuryGrade, token);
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

        #region Public Functions

        /// <summary>
        ///     Determines whether this instance can close.
        /// </summary>
        /// <returns>
        ///     <c>true</c> if this instance can close; otherwise, <c>false</c>.
        /// </returns>
        public override bool CanClose() => Items != null && !Items.IsBusy; 

        /// <summary>
        ///     Raises the command changes.
        /// </summary>
        public override void RaiseCommandChanges() {
            SaveCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }
        #endregion

        #region Private Events

        /// <summary>
        ///     Occurs when [is dirty changed].
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="eventArgs">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void NavigationContext_IsDirtyChanged(object sender, EventArgs eventArgs)
        {
            RaiseCommandChanges();
        }
        #endregion
        #region Private Methods

        /// <summary>
        ///     Determines whether this instance can save.
        /// </summary>
        /// <returns>
        ///     <c>true</c> if this instance can save; otherwise, <c>false</c>.
        /// </returns>
        private bool CanSave()
        {
            // Save is only enabled once some row is new or edited; deletions also count as long as
            // they mark the row dirty.
            return Items != null && Items.Any(x => x.IsNew || x.IsDirty);
        }
        private void Save() {
            // The task is discarded; the result is handled inside SaveLubOil.
            _ = SaveLubOil();
        }
        /// <summary>
        ///     Saves the Lube oil list
        /// </summary>
        private async Task SaveLubOil() {
            bool result = await Items.Save();
            if (result) {
                Dictionary<string, object> total = new Dictionary<string, object>();
                // The parent screen receives these totals through the messenger using _parentId as
                // the token, so only a listener registered with that same token gets them.
                total.Add("OliType", "BunkerLubOil");
                total.Add("OliSubType", EnumsHelper.GetDescription(VesselBunkerOilType.LubOil));
                // Totals are read after the save, when never-saved deleted rows are gone, but they
                // already excluded deleted rows.
                total.Add("TotalVolume", Items.TotalCapacity);
                total.Add("TotalWeight", Items.TotalWeight);
                Messenger.Default.Send(total, _parentId);
                CloseAfterSave();
            }
        }

        #endregion
        /// <summary>
        ///     Final call used prior to Garbage Collection.
        /// </summary>
        public override void Cleanup()
        {
            if (LubeOilTypeList != null)
            {
                LubeOilTypeList.Clear();
                LubeOilTypeList = null;
            }
            // Unsubscribing from the context and the collection breaks the references that would
            // keep this view model alive after it closes.
            if (NavigationContext != null) NavigationContext.IsDirtyChanged -= NavigationContext_IsDirtyChanged;
            if (Items != null) {
                Items.RaiseExternalCommandChanges -= RaiseCommandChanges;
                Items.Cleanup();
                Items = null;
            }
            if (_saveCommand != null)
            {
                _saveCommand = null;
            }

            base.Cleanup();
        }
    }
}
