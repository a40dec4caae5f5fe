/*
 * Drives a wizard step that searches one inspection's findings through the vessel service, shows
 * them under a status filter and hands the checked ones back to the owning wizard. The constructor
 * copies the vessel id, popup origin, deleted finding ids and selection mode from the shared
 * navigation parameter, then sets the default filter. OnSelected picks the filter again and starts
 * a search. GetInspections builds a request from the criteria properties, awaits the service under
 * a fresh cancellation token, rebuilds Findings, applies the filter and disables findings that
 * cannot be chosen. The wizard is told about every change to search state or selection through the
 * raiseCommandChanges callback, and it reads CanGoNext and SetSharedData to move on.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ObjectBuilder2;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.DataServices.Shared.Enumerations;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ModuleNavigation.Common;


namespace EvraTo.Framework.Common.Module.ViewModel.CommonLinkFindingWizard
{
    public partial class FindingWizardStepViewModel : BaseViewModel
    {

        /// <summary>
        /// Callback from the owning wizard, run through RaiseCommandChanges when the search
        /// finishes or a finding's selection changes; it is only stored when sharedData is
        /// non-null.
        /// </summary>
        private Action _raiseCommandChanges;

        #region Variables

        private string _vesselId = null;

        /// <summary>
        /// False while a search is running or after Clear, and true once GetInspections completes;
        /// CanGoNext needs it set.
        /// </summary>
        private bool _isSearchDone = false;

        /// <summary>
        /// True only while Clear runs the wizard callback, and reset straight afterwards.
        /// </summary>
        private bool _isClearAllFields = false;

        private string _popupOrigin = null;

        /// <summary>
        /// Ids whose defect link is dropped from results when the popup origin is "Defect Details".
        /// </summary>
        private List<string> _deletedFindingIds = null;
        #endregion

        #region Properties
        private CommonViewNavigationParameter _sharedData;

        private List<InspectionFindingTypeDetail> _findingTypes;

        private InspectionFindingTypeDetail _selectedFindingType;

        private string _vesRefNo;

        private bool _componentDetailVisible;

        private string _chapterRefNo;

        private SpecialisedObservableCollection<InspectionFindingDetailSearchResponseViewModel> _findings;

        private bool _isSingleSelect;

        private int _findingsCount;

        private Dictionary<int, string> _findingFilters;

        private KeyValuePair<int, string> _selectedFilter;

        public int FindingsCount
        {
            get
            {
                // Counts only rows the current filter leaves visible, and also stores the value in
                // _findingsCount; returns 0 while Findings is null.
                return _findingsCount = this.Findings == null ? 0 : this.Findings.Count(x => x.IsHidden == false);
            }
        }

        #endregion

        #region Commands

        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get
            {
                // Created lazily; Cleanup nulls the field, so the next read builds a new command
                // with CanSearch as its guard.
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
            }
        }

        private RelayCommand _clearCommand;
        public RelayCommand ClearCommand
        {
            get
            {
                return _clearCommand ?? (_clearCommand = new RelayCommand(Clear));
            }
        }
        #endregion

        #region Constructor
        public FindingWizardStepViewModel(INavigationContext navigationContext, Action raiseCommandChanges, CommonViewNavigationParameter sharedData) : base(navigationContext)
        {
            // With a null sharedData nothing is copied and the filters are never built, so
            // FindingFilters stays null and SelectedFilter keeps its default.
            if (sharedData != null)
            {
                _raiseCommandChanges = raiseCommandChanges;
                SharedData = sharedData;
                _vesselId = sharedData.VesselId;
                _popupOrigin = sharedData.PopupOrigin;
                _deletedFindingIds = sharedData.DeletedFindingIds;
                _isSingleSelect = sharedData.IsSingleSelect;
                RaisePropertyChanged(() => IsSingleSelect);
                InitLookupsAndDropdowns();
            }
        }
        #endregion

        #region Method
        /// <summary>
        /// Returns only findings that are both checked and enabled, as their underlying entities;
        /// it returns null rather than an empty list when none qualify.
        /// </summary>
        public List<InspectionFindingDetailSearchResponse> SetSharedData()
        {
            List<InspectionFindingDetailSearchResponse> selectedFindings = null;
            if (Findings != null && Findings.Any(x => x.IsChecked && x.IsCheckBoxEnable))
            {
                selectedFindings = Findings.Where(x => x.IsChecked && x.IsCheckBoxEnable).Select(y => y.Entity).ToList();
            }

            return selectedFindings;
        }

        public bool CanGoNext()
        {
            // Unlike SetSharedData, this counts checked rows even when their checkbox is disabled.
            return _isSearchDone && Findings != null && Findings.ToList().Count(x => x.IsChecked) >= 1;
        }

        /// <summary>
        /// Runs each time the step becomes active: it refreshes the search button, resets the
        /// filter to its default for the current ShowClearedFindings value and searches again.
        /// </summary>
        public void OnSelected()
        {
            if (SearchCommand != null)
            {
                SearchCommand.RaiseCanExecuteChanged();
            }
            SetSelectedFilter();
            Search();
        }

        private void RaiseCommandChanges()
        {
            if (_raiseCommandChanges != null)
            {
                _raiseCommandChanges();
            }
        }

        private void AddConditionalIsDirty()
        {
            // Calls AddIsDirty only when the context is not already dirty, then refreshes the
            // search button's enabled state.
            if (NavigationContext != null && !NavigationContext.IsDirty)
            {
                AddIsDirty();
            }
            if (SearchCommand != null)
            {
                SearchCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Resets the criteria fields and marks the search as not done without touching Findings,
        /// so the wizard callback sees CanGoNext return false while the old rows stay on screen.
        /// </summary>
        private void Clear()
        {
            VesRefNo = null;
            ChapterRefNo = null;
            SelectedFindingType = null;
            _isClearAllFields = true;
            _isSearchDone = false;
            RaiseCommandChanges();
            _isClearAllFields = false;
        }

        /// <summary>
        /// Searching needs a shared object that is a VesselInspectionMenuItemViewModel with a
        /// non-blank InspectionId; any other shared object disables the command.
        /// </summary>
        private bool CanSearch()
        {
            return SharedData != null && SharedData.SharedObject != null && SharedData.SharedObject is VesselInspectionMenuItemViewModel
                && !string.IsNullOrWhiteSpace(((VesselInspectionMenuItemViewModel)SharedData.SharedObject).InspectionId);
        }

        private void Search()
        {
            if (CanSearch())
            {
                // The task is not awaited, so the command returns at once and GetInspections
                // finishes on its own.
                var task = GetInspections();

            }
        }

        private async Task GetInspections()
        {
            // Clearing the flag and notifying first makes CanGoNext return false for as long as
            // the request is running.
            this._isSearchDone = false;
            RaiseCommandChanges();
            if (Findings != null)
            {
                Findings.Cleanup();
            }

            // Blank criteria are passed through as they are, and FindingTypeId is null when no
            // type is selected.
            var request = new InspectionFindingDetailSearchRequest
            {
                VesRefNo = VesRefNo,
                ChapterRefNo = this.ChapterRefNo,
                FindingTypeId = SelectedFindingType != null ? SelectedFindingType.DtpId : null,
                VesselId = _vesselId,
                InspectionId = (SharedData != null && SharedData.SharedObject != null)
                    ? ((VesselInspectionMenuItemViewModel)SharedData.SharedObject).InspectionId : null,
                IsFetchClearedFindings = SharedData.ShowClearedFindings,
            };

            List<InspectionFindingDetailSearchResponse> response = null;

            // Releases the current token and creates a new one, which is passed to the service
            // call.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            AddIsBusy();

            try
            {

                // If the call is cancelled, response stays null and the code below leaves Findings
                // unchanged.
                response = await VMService.DataService.VesselServiceCoreAPI.SearchInspectionFindingDetail(request, token);
            }
            catch (OperationCanceledException)
            {
                //Tasked was Canceled
            }
            finally
            {
                // Busy state is removed in finally so a cancelled or failing call does not leave
                // the view busy.
                RemoveIsBusy();
            }

            // With a null or empty response Findings is not replaced, so the collection cleaned up
            // above stays assigned; the search is still marked done.
            if (response != null && response.Any())
            {
                if (string.Equals(_popupOrigin, "Defect Details") && _deletedFindingIds != null && _deletedFindingIds.Any())
                {
                    // A finding keeps its defect link only if its id is not in the deleted list;
                    // for example, a linked finding whose id was deleted now counts as unlinked
                    // and becomes selectable below.
                    response.ForEach(x => x.IsDefectLinked = x.IsDefectLinked && !_deletedFindingIds.Contains(x.FindingId));
                    // OrderBy on a bool puts false before true, so unlinked findings are listed
                    // first.
                    response = response.OrderBy(x => x.IsDefectLinked).ToList();
                }

                // Each row's SelectionChanged is wired to the wizard callback so that checking a
                // box updates CanGoNext at once.
                Findings = new SpecialisedObservableCollection<InspectionFindingDetailSearchResponseViewModel>(response.Select(x => new InspectionFindingDetailSearchResponseViewModel(x, NavigationContext, false)
                {
                    IsCheckBoxEnable = string.Equals(_popupOrigin, "Defect Details") ? !x.IsDefectLinked : true,
                    SelectionChanged = RaiseCommandChanges
                }));

                // The new rows are filtered with the current field value, so a filter chosen
                // before the search is applied to the fresh results.
                ToggleVisibilityBasedOnFilter(_selectedFilter);
            }
            this._isSearchDone = true;

            // Runs after the collection is rebuilt so ids already chosen elsewhere override the
            // enablement set above; it only ever clears the flag, so a finding absent from
            // ExistingIds keeps the enablement set above.
            ExistingIdDefaultSelection();

            // Raised by hand because FindingsCount has no setter and is computed from Findings.
            RaisePropertyChanged(() => FindingsCount);

            RaiseCommandChanges();
        }

        private void ExistingIdDefaultSelection()
        {
            if (SharedData != null && SharedData.ExistingIds != null && SharedData.ExistingIds.Any()
                && Findings != null && Findings.Any())
            {
                // Uses AND with the current flag, so it can disable a row but never enables one
                // that the defect-link rule disabled.
                Findings.ForEach(x => x.IsCheckBoxEnable = x.IsCheckBoxEnable && !SharedData.ExistingIds.Contains(x.FindingId));
            }
        }

        private void InitLookupsAndDropdowns()
        {
            // Keys are compared in ToggleVisibilityBasedOnFilter against FindingsFilter values
            // cast to int.
            FindingFilters = new Dictionary<int, string>()
            {
                { 0, "All Findings" },
                { 1, "Cleared" },
                { 2, "Outstanding" },
                { 3, "Overdue" },
            };

            SetSelectedFilter();
        }

        private void SetSelectedFilter()
        {
            if (FindingFilters != null && FindingFilters.Any())
            {
                // ShowClearedFindings selects Outstanding as the start filter and otherwise All
                // Findings; if no key matches, FirstOrDefault returns a default pair with key 0
                // and a null label.
                if (SharedData.ShowClearedFindings)
                    _selectedFilter = FindingFilters.FirstOrDefault(x => x.Key == Convert.ToInt16(EnumsHelper.GetKeyValue<FindingsFilter>(FindingsFilter.Outstanding))); // For Audit findings, selecting back to "outstanding" filter
                else
                    _selectedFilter = FindingFilters.FirstOrDefault(x => x.Key == Convert.ToInt16(EnumsHelper.GetKeyValue<FindingsFilter>(FindingsFilter.AllFindings)));

                // The field is assigned directly, so the notification is raised here to update the
                // bound selector.
                RaisePropertyChanged(() => SelectedFilter);
            }
        }

        /// <summary>
        /// The parameter hides the field of the same name; callers pass the filter to apply. Rows
        /// of any unknown key are left as they were.
        /// </summary>
        public void ToggleVisibilityBasedOnFilter(KeyValuePair<int, string> _selectedFilter)
        {
            if (Findings != null && Findings.Any())
            {
                // The selected item is cleared first, so a row that is about to be hidden does not
                // remain selected.
                Findings.SelectedItem = null;
                switch (_selectedFilter.Key)
                {
                    case (int)FindingsFilter.AllFindings:
                        Findings.ForEach(x => x.IsHidden = false); break;
                    case (int)FindingsFilter.Closed:
                        Findings.ForEach(x =>
                        {
                            if (x.DateCleared.HasValue)
                            {
                                x.IsHidden = false;
                            }
                            else
                            {
                                x.IsHidden = true;
                                // Hidden rows are also unchecked so that SetSharedData and
                                // CanGoNext cannot count findings the user can no longer see.
                                x.IsChecked = false;
                            }
                        });
                        break;
                    case (int)FindingsFilter.Outstanding:
                        Findings.ForEach(x =>
                        {
                            // A finding without a due date is hidden under Outstanding even when
                            // it has not been cleared.
                            if (x.DateDue.HasValue && !x.DateCleared.HasValue)
                            {
                                x.IsHidden = false;
                            }
                            else
                            {
                                x.IsHidden = true;
                                x.IsChecked = false;
                            }
                        });
                        break;
                    case (int)FindingsFilter.Overdue:
                        Findings.ForEach(x =>
                        {
                            // The comparison is strict: a finding due yesterday and not cleared is
                            // shown, while one due today is hidden.
                            if (x.DateDue.HasValue && x.DateDue < DateTime.Today && !x.DateCleared.HasValue)
                            {
                                x.IsHidden = false;
                            }
                            else
                            {
                                x.IsHidden = true;
                                x.IsChecked = false;
                            }
                        });
                        break;
                }

                // The visible count changes with every filter, so the notification is raised even
                // when no row changed.
                RaisePropertyChanged(() => FindingsCount);
            }
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// Cleans up and drops the findings, then nulls both commands so that their getters would
        /// build new ones, before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (Findings != null)
            {
                Findings.Cleanup();

                Findings = null;
            }

            _clearCommand = null;
            _searchCommand = null;

            base.Cleanup();
        }
        #endregion

        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        /// <summary>
        /// Replacing this later does not update the vessel id, origin or deleted ids copied from it
        /// in the constructor.
        /// </summary>
        public CommonViewNavigationParameter SharedData
        {
            get { return _sharedData; }
            set
            {
                _sharedData = value;
                RaisePropertyChanged(() => SharedData);
            }
        }

        public InspectionFindingTypeDetail SelectedFindingType
        {
            get { return _selectedFindingType; }
            set
            {
                _selectedFindingType = value;
                RaisePropertyChanged(() => SelectedFindingType);
            }
        }

        public string VesRefNo
        {
            get { return _vesRefNo; }
            set
            {
                _vesRefNo = value;
                RaisePropertyChanged(() => VesRefNo);
            }
        }

        public string ChapterRefNo
        {
            get { return _chapterRefNo; }
            set
            {
                _chapterRefNo = value;
                RaisePropertyChanged(() => ChapterRefNo);
            }
        }

        /// <summary>
        /// Replaced as a whole by each successful search rather than edited in place.
        /// </summary>
        public SpecialisedObservableCollection<InspectionFindingDetailSearchResponseViewModel> Findings
        {
            get { return _findings; }
            set
            {
                _findings = value;
                RaisePropertyChanged(() => Findings);
            }
        }

        public bool IsSingleSelect
        {
            get { return _isSingleSelect; }
            set
            {
                _isSingleSelect = value;
                RaisePropertyChanged(() => IsSingleSelect);
            }
        }

        public Dictionary<int, string> FindingFilters
        {
            get { return _findingFilters; }
            set
            {
                _findingFilters = value;
                RaisePropertyChanged(() => FindingFilters);
            }
        }

        /// <summary>
        /// Setting this only stores and notifies; the rows are filtered again only when
        /// ToggleVisibilityBasedOnFilter is called or the next search completes.
        /// </summary>
        public KeyValuePair<int, string> SelectedFilter
        {
            get { return _selectedFilter; }
            set
            {
                _selectedFilter = value;
                RaisePropertyChanged(() => SelectedFilter);
            }
        }

        public List<InspectionFindingTypeDetail> FindingTypes
        {
            get { return _findingTypes; }
            set
            {
                _findingTypes = value;
                RaisePropertyChanged(() => FindingTypes);
            }
        }
    }
}
