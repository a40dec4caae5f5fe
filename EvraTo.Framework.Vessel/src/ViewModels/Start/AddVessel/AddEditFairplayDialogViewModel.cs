/*
 * Backs a dialog that adds a new Fairplay vessel or edits an existing one. RefreshAsync reads a
 * vessel id and an edit callback from its parameter. It then fills five dropdown lists at the same
 * time from static caches, which are fetched from the vessel services only when empty. Next it
 * loads the vessel's details, or creates a blank record with Fairplay status. Picking a different
 * engine maker on the detail view model reloads the engine model list, except while the first load
 * is running. The save command is enabled only while the navigation context is dirty; saving
 * validates, calls the service, invokes the callback and closes the dialog.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Vessel;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.Vessel.ViewModels.Start.Data.Enumerations;
using EvraTo.Framework.Vessel.ViewModels.Start.Data;

namespace EvraTo.Framework.Vessel.ViewModels.Start.AddVessel
{
    public class AddEditFairplayDialogViewModel : BaseNavigationViewModel
    {
        #region Persistent Caches

        /// <summary>
        /// Static, so every instance of this dialog shares these lists. The first RefreshAsync that
        /// finds one null fetches it, and later instances reuse it until CleanupPersitentCache sets
        /// them back to null.
        /// </summary>
        public static List<Lookup> _persistentVesselTypeLookupCache;
        public static List<Lookup> _persistentVesselFlagLookupCache;
        public static List<Lookup> _persistentVesselMakersLookupCache;
        public static List<Lookup> _persistentVesselMeasurementLookupCache;
        public static List<Lookup> _persistentVesselStatusLookupCache;

        #endregion

        #region Fields

        /// <summary>
        /// True for the whole of RefreshAsync. OnMakerChanged checks it, so setting up the detail
        /// view model neither reloads nor empties the engine model list.
        /// </summary>
        private bool _isInitialLoad = false;
        /// <summary>
        /// Null or whitespace means add mode. Any other value selects edit mode, changes the title
        /// and is passed to the detail service. It is not reset between refreshes.
        /// </summary>
        private string _vesselId = null;
        /// <summary>
        /// Optional callback from the caller, invoked with the saved vessel's id after a successful
        /// save.
        /// </summary>
        private Action<string> _onEdit = null;
        private List<Lookup> _types = null;
        private List<Lookup> _flags = null;
        private List<Lookup> _statusTypes = null;
        private List<Lookup> _makerList = null;
        private List<Lookup> _measurementList = null;
        private FairplayVesselDetailViewModel _fairplayVesselDetail = null;
        /// <summary>
        /// Engine models for the selected maker. Unlike the other lists it has no static cache,
        /// because its contents depend on MakerId.
        /// </summary>
        private List<Lookup> _engineTypeList = null;

        #endregion

        #region Commands

        private RelayCommand _saveCommand = null;

        #endregion

        #region Properties
        /// <summary>
        /// Like the other list properties, it is replaced as a whole by the loaders below, so a
        /// view sees new items when a new list is assigned.
        /// </summary>
        public List<Lookup> Types
        {
            get { return _types; }
            set { Set(() => Types, ref _types, value); }
        }
        public List<Lookup> Flags
        {
            get { return _flags; }
            set { Set(() => Flags, ref _flags, value); }
        }
        public List<Lookup> StatusTypes
        {
            get { return _statusTypes; }
            set { Set(() => StatusTypes, ref _statusTypes, value); }
        }
        public List<Lookup> MakerList
        {
            get { return _makerList; }
            set { Set(() => MakerList, ref _makerList, value); }
        }
        public List<Lookup> MeasurementList
        {
            get { return _measurementList; }
            set { Set(() => MeasurementList, ref _measurementList, value); }
        }
        public FairplayVesselDetailViewModel FairplayVesselDetail
        {
            get { return _fairplayVesselDetail; }
            set { Set(() => FairplayVesselDetail, ref _fairplayVesselDetail, value); }
        }
        public List<Lookup> EngineTypeList
        {
            get { return _engineTypeList; }
            set { Set(() => EngineTypeList, ref _engineTypeList, value); }
        }
        public RelayCommand SaveCommand
        {
            // Created on first access. RaiseCommandChanges does nothing while this field is still
            // null.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        #endregion

        #region Constructor

        public AddEditFairplayDialogViewModel()
            : base("Add Fairplay Vessel", "Add Fairplay Vessel")
        {
        }

        #endregion

        #region Initialisation

        /// <summary>
        /// Subscribes to dirty changes so the save command's enabled state follows edits; Cleanup
        /// removes the same handler. Without a navigation context nothing is subscribed and CanSave
        /// stays false.
        /// </summary>
        protected override void Initialise()
        {
            if (NavigationContext != null)
            {
                NavigationContext.IsDirtyChanged += OnNavigationContextIsDirtyChanged;
            }
        }

        public override async Task RefreshAsync(object parameter)
        {
            this._isInitialLoad = true;

            // Expects a dictionary. Any other parameter, including null, leaves the id and
            // callback from an earlier refresh in place.
            Dictionary<string, object> paramz = parameter as Dictionary<string, object>;

            if (paramz != null)
            {
                if (paramz.ContainsKey("VesselId"))
                {
                    // A non-string value becomes null through the as cast, which selects add mode.
                    this._vesselId = paramz["VesselId"] as string;
                }
                if (paramz.ContainsKey("Action"))
                {
                    // A direct cast: the value must be an Action<string> or null, otherwise
                    // InvalidCastException is thrown.
                    this._onEdit = (Action<string>)paramz["Action"];
                }
            }

            if (!string.IsNullOrWhiteSpace(this._vesselId))
            {
                this.Title = "Edit Fairplay Vessel";
            }

            // All loads in this refresh share one token, and each loader swallows its
            // cancellation.
            CancellationToken token = GetCurrentCancellationToken();

            // The five lookups run at the same time, and all must finish before the detail is
            // built, so the dropdowns have their lists when the record binds. With warm caches,
            // each loader completes without a service call.
            await Task.WhenAll(
               GetVesselTypeAsync(token),
               GetCountriesForLookupAsync(token),
               VesselMEMakerAsync(token),
               VesselMEPowerUnitAsync(token),
               GetVesselStatusAsync(token)
               );

            if (!string.IsNullOrWhiteSpace(this._vesselId))
            {
                await GetFairPlayVesselDetails(token);
            }
            else
            {
                // A new record starts with its status key set from VesselStatus.Fairplay. The
                // handler is attached only after construction, so construction cannot reach
                // OnMakerChanged.
                FairplayVesselDetail = new FairplayVesselDetailViewModel(new FairplayVesselDetail { VesselStatusId = EnumsHelper.GetKeyValue(VesselStatus.Fairplay) }, this.NavigationContext);
                FairplayVesselDetail.OnMakerChanged += OnMakerChanged;
            }

            // Cleared only after every await above has completed, so maker changes raised during
            // setup are ignored.
            this._isInitialLoad = false;
        }

        /// <summary>
        /// Clears the detail's dirty state before base.Close runs, so closing does not leave the
        /// context marked as changed.
        /// </summary>
        public override void Close()
        {
            if (FairplayVesselDetail != null)
            {
                FairplayVesselDetail.ClearIsDirty();
            }

            base.Close();
        }


        /// <summary>
        /// The five lookup loaders share one pattern. Each fetches into its static cache only when
        /// the cache is null, and pairs AddIsBusy with RemoveIsBusy in finally so the busy state is
        /// released even when the call throws. Each swallows cancellation, then assigns the
        /// instance property from GetClone of the cache rather than the cache reference.
        /// </summary>
        private async Task GetVesselTypeAsync(CancellationToken token)
        {
            if (_persistentVesselTypeLookupCache == null)
            {
                AddIsBusy();

                try
                {
                    _persistentVesselTypeLookupCache = await VMService.DataService.VesselServiceCoreAPI.GetVesselType(token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
            Types = _persistentVesselTypeLookupCache.GetClone();
        }

        private async Task GetCountriesForLookupAsync(CancellationToken token)
        {
            if (_persistentVesselFlagLookupCache == null)
            {
                AddIsBusy();

                try
                {
                    _persistentVesselFlagLookupCache = await VMService.DataService.SSSharedAPI.GetCountriesForLookup("", "", false, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
            Flags = _persistentVesselFlagLookupCache.GetClone();
        }

        private async Task VesselMEMakerAsync(CancellationToken token)
        {
            if (_persistentVesselMakersLookupCache == null)
            {
                AddIsBusy();

                try
                {
                    _persistentVesselMakersLookupCache  = await VMService.DataService.VesselServiceCoreAPI.VesselMEMaker(token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
            MakerList = _persistentVesselMakersLookupCache.GetClone();
        }

        private async Task VesselMEPowerUnitAsync(CancellationToken token)
        {
            if (_persistentVesselMeasurementLookupCache == null)
            {
                AddIsBusy();

                try
                {
                    _persistentVesselMeasurementLookupCache = await VMService.DataService.VesselServiceCoreAPI.VesselMEPowerUnit(token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
            MeasurementList = _persistentVesselMeasurementLookupCache.GetClone();
        }

        private async Task GetVesselStatusAsync(CancellationToken token)
        {
            if (_persistentVesselStatusLookupCache == null)
            {
                AddIsBusy();

                try
                {
                    _persistentVesselStatusLookupCache = await VMService.DataService.VesselServiceCoreAPI.GetVesselStatus(token);
                    
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
            StatusTypes = _persistentVesselStatusLookupCache.GetClone();
        }

        /// <summary>
        /// Loads the record for _vesselId; if the call is cancelled or returns null,
        /// FairplayVesselDetail keeps its previous value. Engine models for the stored maker load
        /// before the detail view model is created, so the engine list is filled when the record
        /// appears.
        /// </summary>
        private async Task GetFairPlayVesselDetails(CancellationToken token)
        {
            FairplayVesselDetail entity = null;

            AddIsBusy();

            try
            {
                entity = await VMService.DataService.VesselServiceCoreAPI.GetFairplayVesselDetail(_vesselId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (entity != null && !string.IsNullOrWhiteSpace(entity.MakerId))
            {
                await LoadEngineModelsAsync(entity.MakerId);
            }
            if (entity != null)
            {
                FairplayVesselDetail = new FairplayVesselDetailViewModel(entity, this.NavigationContext);
                FairplayVesselDetail.OnMakerChanged += OnMakerChanged;
            }
        }

        #endregion

        #region Save

        /// <summary>
        /// Runs dialog-level validation first; because &amp;&amp; short-circuits, the detail's
        /// Validate is called only if that passes.
        /// </summary>
        private async void Save()
        {
            if (Validate() && FairplayVesselDetail.Validate())
            {
                await SaveFairplayVesselDetailAsync();
            }
        }

        /// <summary>
        /// A cancelled call leaves response false and shows the failure alert. On success the order
        /// is alert, then callback with the entity's VesselId, then close.
        /// </summary>
        private async Task SaveFairplayVesselDetailAsync()
        {
            bool response = false;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.SaveFairplayVesselDetail(FairplayVesselDetail.Entity, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (response)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Vessel details saved successfully.");

                if (_onEdit != null)
                {
                    _onEdit.Invoke(FairplayVesselDetail.Entity.VesselId);
                }

                CloseAfterSave();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to save vessel details.");
            }
        }

        #endregion

        #region Utility

        /// <summary>
        /// Queried by the save command, and checked again through RaiseCanExecuteChanged whenever
        /// the context's dirty state changes.
        /// </summary>
        private bool CanSave()
        {
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        /// <summary>
        /// Three outcomes. Outside the first load, a non-blank maker reloads the engine models, and
        /// a blank maker empties an existing list. During RefreshAsync nothing happens, since
        /// GetFairPlayVesselDetails has already loaded models for the stored maker.
        /// </summary>
        private async void OnMakerChanged()
        {
            if (FairplayVesselDetail != null && !string.IsNullOrWhiteSpace(FairplayVesselDetail.MakerId) && !_isInitialLoad)
            {
                await LoadEngineModelsAsync(FairplayVesselDetail.MakerId);
            }
            else if (!_isInitialLoad && EngineTypeList != null)
            {
                // Replaces the list with an empty one, so a property change is raised.
                EngineTypeList = new List<Lookup>();
            }
        }

        /// <summary>
        /// Replaces EngineTypeList with the service result for the given maker key, using the
        /// current token rather than one passed in. On cancellation the previous list stays.
        /// </summary>
        private async Task LoadEngineModelsAsync(string SelectedMaker)
        {
            AddIsBusy();
            try
            {
                EngineTypeList = await VMService.DataService.VesselServiceCoreAPI.VesselMEType(SelectedMaker, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        #endregion

        #region Event Handling
        /// <summary>
        /// Passes dirty-state changes on to the save command's enabled state.
        /// </summary>
        private void OnNavigationContextIsDirtyChanged(object sender, EventArgs e)
        {
            RaiseCommandChanges();
        }
        void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// Releases what this instance holds. It drops the command and callback, and unsubscribes
        /// both handlers so neither the context nor the detail still references this view model. It
        /// also clears and nulls the lists handled below. The static caches are left for
        /// CleanupPersitentCache.
        /// </summary>
        public override void Cleanup()
        {
            _saveCommand = null;
            _onEdit = null;

            if (NavigationContext != null)
            {
                NavigationContext.IsDirtyChanged -= OnNavigationContextIsDirtyChanged;
            }

            if (Types != null)
            {
                Types.Clear();
                Types = null;
            }
            if (Flags != null)
            {
                Flags.Clear();
                Flags = null;
            }
            if (StatusTypes != null)
            {
                StatusTypes.Clear();
                StatusTypes = null;
            }
            if (MakerList != null)
            {
                MakerList.Clear();
                MakerList = null;
            }
            if (EngineTypeList != null)
            {
                EngineTypeList.Clear();
                EngineTypeList = null;
            }

            if (FairplayVesselDetail != null)
            {
                FairplayVesselDetail.OnMakerChanged -= OnMakerChanged;

                FairplayVesselDetail.Cleanup();
                FairplayVesselDetail = null;
            }
        }

        /// <summary>
        /// Static reset of all five shared caches. Afterwards, the next RefreshAsync of any
        /// instance fetches each lookup from its service again.
        /// </summary>
        public static void CleanupPersitentCache()
        {
            if (_persistentVesselTypeLookupCache != null)
            {
                _persistentVesselTypeLookupCache.Clear();
                _persistentVesselTypeLookupCache = null;
            }

            if (_persistentVesselFlagLookupCache != null)
            {
                _persistentVesselFlagLookupCache.Clear();
                _persistentVesselFlagLookupCache = null;
            }

            if (_persistentVesselMakersLookupCache != null)
            {
                _persistentVesselMakersLookupCache.Clear();
                _persistentVesselMakersLookupCache = null;
            }

            if (_persistentVesselMeasurementLookupCache != null)
            {
                _persistentVesselMeasurementLookupCache.Clear();
                _persistentVesselMeasurementLookupCache = null;
            }

            if (_persistentVesselStatusLookupCache != null)
            {
                _persistentVesselStatusLookupCache.Clear();
                _persistentVesselStatusLookupCache = null;
            }
        }
        #endregion
    }
}
