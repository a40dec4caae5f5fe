/*
 * A popup view model that picks one compliance item for a template mapping cell and hands the
 * edited cell back to its opener through a callback. RefreshAsync loads the active compliance
 * rules into a static cache shared by every instance, copies the cache into ComplianceList, and
 * wraps a copy of the passed cell entity. Choosing a compliance writes its values into that
 * wrapper. Add validates the choice and reports the entity with an Add action, while Remove
 * reports it with a Remove action. Both then close the popup. Dirty changes on the navigation
 * context re-evaluate whether Add is enabled.
 */
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model.CrewCompliance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper;
using static EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data.Enumerations;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.CrewComplianceTemplateMaintainer.Mapping
{
    public class NewAddEditComplianceTemplateMappingItemDetailViewModel : BaseNavigationViewModel
    {
        #region Fields
        /// <summary>
        /// Callback supplied by the opener under the "OnCloseCompliancePopup" key. It receives the
        /// edited cell entity and a CompliancePopupActionType value.
        /// </summary>
        private Action<ComplianceTemplateMaintainerMappingCellItemDetails, object> _onCloseCompliancePopup = null;
        /// <summary>
        /// Static, so one loaded rule list serves every instance. It is replaced only when a load
        /// returns rows and is emptied only by CleanupPersitentCache.
        /// </summary>
        public static List<TrainingMatrixComplianceItem> _persistentComplianceLookupCache;

        #endregion Fields

        #region Properties


        ComplianceTemplateMaintainerMappingCellItemDetailsViewModel _mappedItemDetails = null;
        public ComplianceTemplateMaintainerMappingCellItemDetailsViewModel MappedItemDetails
        {
            get { return _mappedItemDetails; }
            set
            {
                Set(() => MappedItemDetails, ref _mappedItemDetails, value);
            }
        }



        List<TrainingMatrixComplianceItem> _complianceList = null;
        public List<TrainingMatrixComplianceItem> ComplianceList
        {
            get { return _complianceList; }
            set
            {
                Set(() => ComplianceList, ref _complianceList, value);
            }
        }


        TrainingMatrixComplianceItem _selectedCompliance = null;
        public TrainingMatrixComplianceItem SelectedCompliance
        {
            get { return _selectedCompliance; }
            set
            {
                Set(() => SelectedCompliance, ref _selectedCompliance, value);

                // Copies the chosen item's values into the wrapped cell, so the entity later
                // passed to the callback carries them. Setting null leaves the cell unchanged.
                if (MappedItemDetails != null && SelectedCompliance != null)
                {
                    MappedItemDetails.TmcValue = SelectedCompliance.TmcValue;
                    MappedItemDetails.TmcShortCode = SelectedCompliance.TmcValue;
                    MappedItemDetails.TmcColor = SelectedCompliance.TmcColour;
                    MappedItemDetails.TmcId = SelectedCompliance.TmcId;
                    RaiseCommandChanges();
                }
            }
        }
        #endregion Properties

        #region Relay Commands
        RelayCommand _addCommand = null;
        public RelayCommand AddCommand
        {
            // CanAdd is evaluated again only when RaiseCommandChanges runs, which happens on a
            // selection change or a dirty-state change.
            get { return _addCommand ?? (_addCommand = new RelayCommand(Add, CanAdd)); }
        }
        RelayCommand _removeCommand = null;
        public RelayCommand RemoveCommand
        {
            get { return _removeCommand ?? (_removeCommand = new RelayCommand(Remove)); }
        }

        #endregion Commands

        #region Constructors
        public NewAddEditComplianceTemplateMappingItemDetailViewModel() : base("Compliance Details", "Compliance Details")
        {
            CreateValidation();
        }
        #endregion Constructors

        #region Base Methods
        protected override void Initialise()
        {
            if (NavigationContext != null)
            {
                // Dirty changes on the shared context must refresh AddCommand, because CanAdd
                // depends on MappedItemDetails.IsDirty.
                NavigationContext.IsDirtyChanged += OnNavigationContextIsDirtyChanged;
            }

            base.Initialise();
        }

        public override async Task RefreshAsync(object parameter)
        {
            Dictionary<string, object> parameters = parameter as Dictionary<string, object>;
            // The rules are fetched again on every refresh. ComplianceList then gets a clone, so
            // this popup's list is separate from the shared cache.
            await GetComplianceLookupValues();
            ComplianceList = _persistentComplianceLookupCache.GetClone();
            if (parameters != null)
            {
                // Both dictionary keys are read with the indexer, so a dictionary passed without
                // them throws KeyNotFoundException.
                _onCloseCompliancePopup = parameters["OnCloseCompliancePopup"] as Action<object, object>;
                ComplianceTemplateMaintainerMappingCellItemDetails entity = parameters["Entity"] as ComplianceTemplateMaintainerMappingCellItemDetails;
                // Wraps a clone, so edits stay off the caller's entity until Add or Remove passes
                // the wrapper's entity back.
                MappedItemDetails = new ComplianceTemplateMaintainerMappingCellItemDetailsViewModel(entity.GetClone(), NavigationContext, false);

                // Restores the current selection by matching TmcId. A cell whose id has no match
                // in the list stays unselected.
                if (!string.IsNullOrWhiteSpace(MappedItemDetails.TmcId))
                {
                    if (ComplianceList != null)
                    { SelectedCompliance = ComplianceList.FirstOrDefault(x => x.TmcId == MappedItemDetails.TmcId); }
                }

                // Called last, after the pre-selection has already copied compliance values into
                // MappedItemDetails.
                MappedItemDetails.SetStartMarkDirty();
            }
        }

        /// <summary>
        /// Re-evaluates AddCommand only if it has been created.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_addCommand != null) { _addCommand.RaiseCanExecuteChanged(); }
            base.RaiseCommandChanges();
        }
        #endregion

        #region Methods

        private void OnNavigationContextIsDirtyChanged(object sender, EventArgs e)
        {
            RaiseCommandChanges();
        }

        public async Task GetComplianceLookupValues()
        {
            AddIsBusy();
            try
            {
                CancellationToken token = GetCurrentCancellationToken();
                await LoadPersitentCacheAsync(token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }

        /// <summary>
        /// Exceptions other than cancellation pass through to GetComplianceLookupValues, whose
        /// finally still clears the busy flag.
        /// </summary>
        private static async Task LoadPersitentCacheAsync(CancellationToken token)
        {
            try
            {
                List<RuleMasterResponse> response = await ServiceLocator.Current.GetInstance<IViewModelService>().DataService.ComplianceAPI.GetActiveRules(null, false, token);
                // A null or empty response keeps the previously cached list, which may still be
                // null on the first load.
                if (response != null && response.Any())
                {
                    _persistentComplianceLookupCache = response.Select(x => x.ConvertToTrainingMatrixComplianceItem()).ToList();
                }
            }
            catch (OperationCanceledException) { }
        }

        private void Add()
        {
            if (_onCloseCompliancePopup != null)
            {
                // Validate runs the "Compliance is mandatory" rule. If it fails, the popup stays
                // open and the callback is not called.
                if (_onCloseCompliancePopup != null && MappedItemDetails != null && MappedItemDetails.Entity != null && Validate())
                {
                    _onCloseCompliancePopup.Invoke(MappedItemDetails.Entity, CompliancePopupActionType.Add);
                    CloseAfterSave();
                }
            }
        }

        private void Remove()
        {
            if (_onCloseCompliancePopup != null && MappedItemDetails != null && MappedItemDetails.Entity != null)
            {
                _onCloseCompliancePopup.Invoke(MappedItemDetails.Entity, CompliancePopupActionType.Remove);
            }
            // Closes the popup even when no callback or entity is available to report the removal.
            CloseAfterSave();
        }

        /// <summary>
        /// True only while the wrapped cell reports itself dirty.
        /// </summary>
        public bool CanAdd()
        {
            bool result = false;
            if (MappedItemDetails != null && MappedItemDetails.IsDirty)
            {
                result = true;
            }
            return result;
        }

        void CreateValidation()
        {
            AddPropertyValidation<TrainingMatrixComplianceItem>(() => SelectedCompliance, () =>
            {
                // Simplifies to an error when no compliance is selected or the selected TmcId is
                // blank. For example, a null SelectedCompliance gives "Compliance is mandatory.",
                // while an item with TmcId "7" gives the empty string.
                return !(SelectedCompliance != null && (SelectedCompliance == null || !string.IsNullOrWhiteSpace(SelectedCompliance.TmcId))) ? "Compliance is mandatory." : string.Empty;
            });
        }

        /// <summary>
        /// Unsubscribes from the context event so the shared context keeps no reference to this
        /// instance. The static cache is not touched here.
        /// </summary>
        public override void Cleanup()
        {
            _addCommand = null;
            _removeCommand = null;
            if (MappedItemDetails != null)
            {
                MappedItemDetails.Cleanup();
                MappedItemDetails = null;
            }
            if (this.NavigationContext != null)
            {
                this.NavigationContext.IsDirtyChanged -= OnNavigationContextIsDirtyChanged;
            }
        }

        /// <summary>
        /// Static and separate from Cleanup, because the cache outlives any single popup.
        /// </summary>
        public static void CleanupPersitentCache()
        {
            if (_persistentComplianceLookupCache != null)
            {
                _persistentComplianceLookupCache.Clear();
                _persistentComplianceLookupCache = null;
            }
        }
        #endregion
    }
}
