/*
 * Drives the findings tab of one inspection. Initialise reads the navigation start parameters and
 * builds the filter list from the FindingsFilter enum. Refresh takes the selected inspection item
 * and consumes its one-shot selection flags. It then sets section visibility by inspection type,
 * picks the starting filter, and creates or refreshes a FindingsCollectionViewModel. Initialise
 * must run before Refresh, because Refresh reads FindingFilters and calls First() on it. Bool
 * messages sent with this tab's ID token are forwarded as a tab refresh on "RefreshTabsToken".
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.InspectionManager;
using EvraTo.Framework.Common.Module.ViewModelBase.Inspections;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Inspection.ViewModel.Data;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.Inspection.ViewModel.Start.InspectionFindings
{
    public class InspectionFindingsTabViewModel : TabItemViewModel<VesselInspectionItemViewModel>
    {
        #region Private Member variables
        /// <summary>
        /// Set in Initialise, and only when the current view's parameter is an
        /// InspectionsStartParameters; otherwise it stays null and Refresh falls back to the first
        /// filter.
        /// </summary>
        InspectionsStartParameters _startParams = null;
        private bool _isVesselInManagement;
        private Contracts.DtoClasses.Inspection _inspectionSummary;
        /// <summary>
        /// Copied from the item in Refresh and kept on later refreshes, where it is passed to
        /// RefreshCollection until another non-blank id replaces it.
        /// </summary>
        private string _selectedFindingId;
        private bool _isManageActionsSelected;
        /// <summary>
        /// Reset in Initialise, so the add-finding command fires at most once per Initialise.
        /// </summary>
        private bool _isStartTabHandled;
        #endregion
        #region Properties
        private bool _areButtonsAccessible;
        public bool AreButtonsAccessible
        {
            get { return _areButtonsAccessible; }
            set { Set(() => AreButtonsAccessible, ref _areButtonsAccessible, value); }
        }
        private VesselInspectionItemViewModel _inspection;
        public VesselInspectionItemViewModel Inspection
        {
            get { return _inspection; }
            set { Set(() => Inspection, ref _inspection, value); }
        }
        private FindingsCollectionViewModel _findings;
        public FindingsCollectionViewModel Findings
        {
            get { return _findings; }
            set
            {
                Set(() => Findings, ref _findings, value);
            }
        }

        /// <summary>
        /// Gets or sets the psc visible.
        /// </summary>
        /// <value>The psc visible.</value>
        private bool _isPscVisible;
        public bool IsPscVisible
        {
            get { return _isPscVisible; }
            set { Set(() => IsPscVisible, ref _isPscVisible, value); }
        }
        private bool _isOMVType;
        public bool IsOMVType
        {
            get { return  _isOMVType; }
            set { Set(() => IsOMVType, ref _isOMVType, value); }
        }

        private bool _isCausesSectionVisible;
        public bool IsCausesSectionVisible
        {
            get { return _isCausesSectionVisible; }
            set
            {
                Set(() => IsCausesSectionVisible, ref _isCausesSectionVisible, value);

            }
        }

        private Dictionary<int, string> _findingFilters;
        public Dictionary<int, string> FindingFilters
        {
            get { return _findingFilters; }
            set { Set(() => FindingFilters, ref _findingFilters, value); }
        }

        private KeyValuePair<int, string> _selectedFilter;
        public KeyValuePair<int, string> SelectedFilter
        {
            get { return _selectedFilter; }
            set
            {
                // Set returns true only when the value actually changes, so picking the same
                // filter again does not re-filter. Refresh writes _selectedFilter directly and so
                // never reaches this branch.
                if (Set(() => SelectedFilter, ref _selectedFilter, value))
                {
                    if (Findings != null && Findings.Any())
                        Findings.ToggleVisibilityBasedOnFilter(_selectedFilter);
                }
            }
        }

        private string _clearActionDescription;
        public string ClearActionDescription
        {
            get { return _clearActionDescription; }
            set { Set(() => ClearActionDescription, ref _clearActionDescription, value); }
        }

        private bool _isAddFindingVisible;
        public bool IsAddFindingVisible
        {
            get { return _isAddFindingVisible; }
            set { Set(() => IsAddFindingVisible, ref _isAddFindingVisible, value); }
        }

        private InspectionTypeDetail _inspectionTypeAttributeDetail;
        public InspectionTypeDetail InspectionTypeAttributeDetail
        {
            get { return _inspectionTypeAttributeDetail; }
            set { Set(() => InspectionTypeAttributeDetail, ref _inspectionTypeAttributeDetail, value); }
        }
        #endregion
        #region Constructor
        public InspectionFindingsTabViewModel(INavigationContext context, Action<string> refreshAction, bool isAddFindingVisible, Contracts.DtoClasses.Inspection inspectionSummary, bool isVesselInManagement)
            : base(context, "FINDINGS", false)
        {
            IsAddFindingVisible = isAddFindingVisible;
            _isVesselInManagement = isVesselInManagement;
            _inspectionSummary = inspectionSummary;
            // Listens for bool messages sent with this tab's ID as the token; the same ID is
            // handed to the FindingsCollectionViewModel.
            Messenger.Default.Register<bool>(this, ID, RefreshTabs);
        }
        #endregion

        #region Override Methods
        public override void Initialise()
        {
            _startParams = null;
            _isStartTabHandled = false;
            // Any other parameter type, or a missing context or view, leaves _startParams null.
            _startParams = NavigationContext != null && NavigationContext.CurrentView != null && NavigationContext.CurrentView.Parameter != null && NavigationContext.CurrentView.Parameter is InspectionsStartParameters ? (InspectionsStartParameters)NavigationContext.CurrentView.Parameter : null;
            FindingFilters = new Dictionary<int, string>();
            foreach (var type in EnumsHelper.GetValues<FindingsFilter>())
            {
                // The key is the enum's key value converted through Int16 and stored as int.
                // Dictionary.Add throws if two enum values share a key.
                FindingFilters.Add(Convert.ToInt16(EnumsHelper.GetKeyValue<FindingsFilter>(type)), EnumsHelper.GetDescription<FindingsFilter>(type));
            }
            // Base initialisation runs only after FindingFilters is filled.
            base.Initialise();
        }

        public override void Refresh(VesselInspectionItemViewModel parameter)
        {
            // Dropping the collection means the next non-null refresh builds a new one with the
            // current inspection.
            if (parameter == null)
            {
                Findings = null;
                return;
            }

            if (!string.IsNullOrWhiteSpace(parameter.SelectedFindingId))
            {
                _selectedFindingId = parameter.SelectedFindingId;
                // Cleared on the item so the selection is taken once per navigation, while the
                // field keeps it for this tab.
                parameter.SelectedFindingId = null;
            }

            if (parameter.IsManageActionsSelected)
            {
                _isManageActionsSelected = parameter.IsManageActionsSelected;
                // Cleared the same way: the flag is consumed from the item and kept in the field.
                parameter.IsManageActionsSelected = false;
            }

            Inspection = parameter;
            // Visibility flags change only when the vessel name is non-blank; otherwise they keep
            // their previous values.
            if (_inspection != null && !string.IsNullOrWhiteSpace(_inspection.Entity.VesselName))
            {
                if (_inspection.Entity.InspectionTypeId == EnumsHelper.GetKeyValue(InspectionTypes.VesselPSCInspection))
                {
                    IsPscVisible = true;
                    IsOMVType = false;
                    IsCausesSectionVisible = true;
                }
                else if (_inspection.Entity.InspectionTypeId == EnumsHelper.GetKeyValue(InspectionTypes.OMVInspection))
                {
                    IsPscVisible = false;
                    IsOMVType = true;
                    IsCausesSectionVisible = false;
                }
                else
                {
                    // IsOMVType is not touched here, so it keeps whatever an earlier refresh set.
                    IsPscVisible = false;
                    IsCausesSectionVisible = false;
                }
                
            }

            // Example: if SelectedFindingFilter is 2 and FindingFilters has key 2, that entry is
            // chosen. A missing or unknown value gives the first entry, and First() throws if the
            // dictionary is empty.
            if (_startParams != null && _startParams.SelectedFindingFilter.HasValue && FindingFilters.Any(x => x.Key == _startParams.SelectedFindingFilter.GetValueOrDefault()))
                _selectedFilter = FindingFilters.FirstOrDefault(x => x.Key == _startParams.SelectedFindingFilter);
            else
                _selectedFilter = FindingFilters.First();

            // The field was written directly, so the notification is raised by hand.
            // ToggleVisibilityBasedOnFilter is not called here; RefreshCollection gets the filter
            // instead.
            RaisePropertyChanged(() => SelectedFilter);

            RefreshFindingsCollection();

            var selectedtab = _startParams != null ? _startParams.SelectedTab : string.Empty;

            // When navigation targeted this tab, the add-finding command opens straight away, once.
            if (!_isStartTabHandled && selectedtab == base.Title && Findings != null)
            {
                _isStartTabHandled = true;
                Findings.AddCommand.Execute(null);
            }

            // Started without await, so Refresh returns before InspectionTypeAttributeDetail
            // arrives.
            var TaskInspectionTypeDetail = GetInspectionTypeDetail();

            // Reassigned on every refresh with the same fixed text.
            ClearActionDescription = "This finding cannot be cleared without adding at least one Direct & Root Cause.";
        }
        #endregion

        #region Refresh view methods
        private void RefreshFindingsCollection()
        {
            // Built only when there is no collection yet; later refreshes reuse it with the
            // inspection and summary it was built with and only call RefreshCollection.
            if (Findings == null)
                Findings = new FindingsCollectionViewModel(NavigationContext, _inspection, _inspectionSummary, _isVesselInManagement, ID);
            Findings.RefreshCollection(SelectedFilter, _selectedFindingId, _isManageActionsSelected);
        }

        private void RefreshTabs(bool obj)
        {
            // The incoming value is ignored; true is always sent on the shared token.
            Messenger.Default.Send<bool>(true, "RefreshTabsToken");
        }

        #endregion

        #region API Calls

        private async Task GetInspectionTypeDetail()
        {
            AddIsBusy();
            // A default token can never be cancelled.
            CancellationToken token = new CancellationToken();

            try
            {
                // With no inspection type id, the call is skipped and the busy count is still
                // added and removed.
                if (_inspection != null && _inspection.Entity != null && !string.IsNullOrWhiteSpace(_inspection.Entity.InspectionTypeId))
                {
                    InspectionTypeAttributeDetail = await VMService.DataService
                        .VesselServiceCoreAPI.GetInspectionTypeAttributes(_inspection.Entity.InspectionTypeId, token);
                }
            }
            catch (OperationCanceledException ocx)
            {
            }
            finally
            {
                // In finally so every AddIsBusy is matched even when the call throws.
                RemoveIsBusy();
            }
        }

        #endregion


        #region Cleanup
        public override void Cleanup()
        {
            // Owned objects get their own Cleanup before release. Backing fields are written
            // directly, so no change notifications are raised.
            if (_startParams != null)
            {
                _startParams.Cleanup();
                _startParams = null;
            }
            if (_inspection != null)
            {
                _inspection.Cleanup();
                _inspection = null;
            }
            if (_findings != null)
            {
                _findings.Cleanup();
                _findings = null;
            }
            if (_findingFilters != null)
            {
                _findingFilters = null;
            }
            if (_inspectionSummary != null)
            {
                _inspectionSummary = null;
            }
            if (_inspectionTypeAttributeDetail != null)
            {
                _inspectionTypeAttributeDetail = null;
            }
            base.Cleanup();
        }

        #endregion
    }
}
