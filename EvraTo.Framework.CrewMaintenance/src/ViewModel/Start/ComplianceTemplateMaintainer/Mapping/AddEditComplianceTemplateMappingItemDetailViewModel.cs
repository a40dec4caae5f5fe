/*
 * Drives a popup where the user picks one compliance item for a mapping cell and then confirms it
 * with Add or drops it with Remove. RefreshAsync fills a static lookup cache once, shared by every
 * instance, copies it into ComplianceList, wraps a clone of the passed entity and preselects the
 * item whose TmcId matches. Picking a compliance copies its values onto the wrapped entity. Add
 * and Remove hand that entity back through the caller's callback with an action type and then
 * close the popup. Cleanup detaches the dirty handler that Initialise attached; the static cache
 * stays until CleanupPersitentCache runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model.CrewCompliance;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data;
using static EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data.Enumerations;
using System.Threading;
using System.Threading.Tasks;


namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ComplianceTemplateMaintainer.Mapping
{
    public class AddEditComplianceTemplateMappingItemDetailViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Taken from the "OnCloseCompliancePopup" parameter. It receives the edited entity and a
        /// CompliancePopupActionType, and it stays null when RefreshAsync gets no dictionary.
        /// </summary>
        private Action<ComplianceTemplateMaintainerMappingCellItemDetails, object> _onCloseCompliancePopup;
        //lookup persisted within application lifetime, set to public for GPS multiple instances
        public static List<TrainingMatrixComplianceItem> _persistentComplianceLookupCache;

        /// <summary>
        /// Wraps a clone of the caller's entity, so edits reach the caller only through the entity
        /// passed to the callback.
        /// </summary>
        private ComplianceTemplateMaintainerMappingCellItemDetailsViewModel _mappedItemDetails;
        private List<TrainingMatrixComplianceItem> _complianceList;
        private TrainingMatrixComplianceItem _selectedCompliance;
        private RelayCommand _addCommand;
        private RelayCommand _removeCommand;

        #endregion
        #region Properties


        public ComplianceTemplateMaintainerMappingCellItemDetailsViewModel MappedItemDetails
        {
            get { return _mappedItemDetails; }
            set { Set(() => MappedItemDetails, ref _mappedItemDetails, value); }
        }

        public List<TrainingMatrixComplianceItem> ComplianceList
        {
            get { return _complianceList; }

            set
            {
                Set(() => ComplianceList, ref _complianceList, value);
            }
        }

        public TrainingMatrixComplianceItem SelectedCompliance
        {
            get { return _selectedCompliance; }
            set
            {
                Set(() => SelectedCompliance, ref _selectedCompliance, value);

                //set compliance to display in mapping grid       
                if (MappedItemDetails != null && SelectedCompliance != null)
                {
                    MappedItemDetails.TmcValue = SelectedCompliance.TmcValue;
                    MappedItemDetails.TmcShortCode = SelectedCompliance.TmcValue;
                    MappedItemDetails.TmcColor = SelectedCompliance.TmcColour;
                    MappedItemDetails.TmcId = SelectedCompliance.TmcId;

                    // Copying the values may have made the wrapper dirty, so CanAdd is queried
                    // again.
                    RaiseCommandChanges();
                }
            }
        }


        public RelayCommand AddCommand
        {
            get
            {
                // Created on first access. RelayCommand asks CanAdd whenever RaiseCommandChanges
                // raises CanExecuteChanged.
                return _addCommand ?? (_addCommand = new RelayCommand(Add, CanAdd));
            }
        }

        public RelayCommand RemoveCommand
        {
            get
            {
                return _removeCommand ?? (_removeCommand = new RelayCommand(Remove));
            }
        }


        #endregion


        #region Constructor

        /// <summary>
        ///     Create basic instance (without Icon)
        /// </summary>
        public AddEditComplianceTemplateMappingItemDetailViewModel() : base("Compliance Details", "Compliance Details", null)
        {
            CreateValidation();
        }


        #endregion

        #region Overrides

        protected override void Initialise()
        {
            // This subscription must be matched by the unsubscribe in Cleanup, or the context
            // keeps calling into a disposed popup.
            if (NavigationContext != null)
                NavigationContext.IsDirtyChanged += OnNavigationContextIsDirtyChanged;

            base.Initialise();
        }

        public override async Task RefreshAsync(object parameter)
        {
            var parameters = parameter as Dictionary<string, object>;         
          
            // The lookup loads before the entity is wrapped, so the preselection below has a list
            // to search.
            await GetComplianceLookupValues(); // lookup

            // Cloned so that items selected here are not the same instances held in the shared
            // cache.
            ComplianceList = _persistentComplianceLookupCache.GetClone<List<TrainingMatrixComplianceItem>>();

            // The dictionary must hold both the "OnCloseCompliancePopup" and "Entity" keys,
            // because the indexer throws on a missing key.
            if (parameters != null)
            {
                //invoked to evaluation trigger rules invocation point
                _onCloseCompliancePopup = parameters["OnCloseCompliancePopup"] as Action<object, object>;

                var entity = parameters["Entity"] as ComplianceTemplateMaintainerMappingCellItemDetails;
              
                //get entity clone - launch addEdit popup from mapping model
                MappedItemDetails = new ComplianceTemplateMaintainerMappingCellItemDetailsViewModel(entity.GetClone<ComplianceTemplateMaintainerMappingCellItemDetails>(), NavigationContext, false);
                //set selected compliance based on select linked item
                if (!string.IsNullOrWhiteSpace(MappedItemDetails.TmcId) && ComplianceList != null)
                {
                    // When no item has the entity's TmcId, FirstOrDefault yields null. The setter
                    // then copies nothing.
                    SelectedCompliance = ComplianceList.FirstOrDefault(x => x.TmcId == MappedItemDetails.TmcId); // select compliance
                }

                // Runs after the preselection, so copying the existing compliance counts as the
                // starting state. CanAdd stays false until the user changes something.
                MappedItemDetails.SetStartMarkDirty();
            }
        }
        #endregion

        #region overrides
        public override void RaiseCommandChanges()
        {
            // Null until the AddCommand getter first runs, so there may be nothing to notify yet.
            if (_addCommand != null)
                _addCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        #endregion
        #region Events

        private void OnNavigationContextIsDirtyChanged(object sender, EventArgs e)
        {
            RaiseCommandChanges();
        }
        #endregion

        #region Methods

        public async Task GetComplianceLookupValues()
        {
            AddIsBusy();
            try
            {
                // A cancelled load is swallowed. The finally block lowers the busy count in every
                // case.
                await LoadPersitentCacheAsync(GetCurrentCancellationToken()); // load compliance data
            }
            catch (OperationCanceledException)
            {
                //  Nothing to do here - just stop processing
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private static async Task LoadPersitentCacheAsync(CancellationToken token)
        {
            // Only the first successful call fetches from the service; later calls in any instance
            // reuse the list. A cancelled fetch leaves the cache null, so the next call tries
            // again.
            if (_persistentComplianceLookupCache == null)
            {
                try
                {
                    _persistentComplianceLookupCache = await ServiceLocator.Current.GetInstance<IViewModelService>().DataService.SSCrewingAPI.GetCrewTrainingMatrixComplianceItems(token);
                }
                catch (OperationCanceledException)
                {

                }
            }
        }

        /// <summary>
        ///     Method to handle "Add" Command
        /// </summary>
        private void Add()
        {
            //Invoke CloseCompliancePopup function ( parent view model ) to trigger rule evaluation
            if (_onCloseCompliancePopup != null)
            {
                // Validate applies the rule from CreateValidation. When no valid compliance is
                // chosen the popup stays open and the callback is not called.
                if (_onCloseCompliancePopup != null && MappedItemDetails != null && MappedItemDetails.Entity != null && Validate())
                {
                    // close popup
                    _onCloseCompliancePopup.Invoke(MappedItemDetails.Entity, CompliancePopupActionType.Add);

                    CloseAfterSave();
                }
            }
        }

        /// <summary>
        ///     Method to handle "Remove" Command
        /// </summary>
        private void Remove()
        {
            //Invoke CloseCompliancePopup function ( parent view model ) to trigger the rule evaluation
            if (_onCloseCompliancePopup != null && MappedItemDetails != null && MappedItemDetails.Entity != null)
            {
                // close popup
                _onCloseCompliancePopup.Invoke(MappedItemDetails.Entity, CompliancePopupActionType.Remove);
            }

            // Closes even when there is no callback or entity, so Remove always dismisses the
            // popup.
            CloseAfterSave();
        }

        
       

        /// <summary>
        ///     Used to determine is add command can be executed
        /// </summary>
        /// <returns></returns>
        public bool CanAdd() => MappedItemDetails != null && MappedItemDetails.IsDirty;

        #endregion

        #region Validation

        /// <summary>
        ///     Used to create the view model validation rules
        /// </summary>
        private void CreateValidation()
        {
            // Returns the message when nothing is selected or the selection has a blank TmcId. An
            // empty string marks the property valid.
            AddPropertyValidation(() => SelectedCompliance, () => SelectedCompliance == null || string.IsNullOrWhiteSpace(SelectedCompliance.TmcId) ? "Compliance is mandatory." : string.Empty);
        }
        #endregion

        #region Defaults

        /// <summary>
        ///     Cleanup
        /// </summary>
        public override void Cleanup()
        {
            // Nulling the commands makes their getters build fresh commands if the instance is
            // used again.
            _addCommand = null;
            _removeCommand = null;

            if (MappedItemDetails != null)
            {
                // The wrapper is cleaned before the reference is dropped, so its own resources are
                // released too.
                MappedItemDetails.Cleanup();
                MappedItemDetails = null;
            }

            if (NavigationContext != null)
                NavigationContext.IsDirtyChanged -= OnNavigationContextIsDirtyChanged;
        }


        public static void CleanupPersitentCache()
        {
            if (_persistentComplianceLookupCache != null)
            {
                // Empties the shared list before dropping it. ComplianceList holds a clone and is
                // unaffected, and the next RefreshAsync refetches from the service.
                _persistentComplianceLookupCache.Clear();
                _persistentComplianceLookupCache = null;
            }
        }
        #endregion
    }
}
