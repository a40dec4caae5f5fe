/*
 * Backs one wizard step that searches the findings of a single inspection, lets the user tick
 * findings, and hands the ticked ones back as detail records. The constructor copies vessel,
 * origin, deleted-finding ids and single-select mode from the shared navigation parameter, then
 * builds the filter dropdown. Each time the step is shown, OnSelected resets the filter and starts
 * an asynchronous search. That search rebuilds Findings, applies the current filter and then locks
 * any findings already listed in ExistingIds. The host wizard learns about changes through the
 * raiseCommandChanges callback and reads the outcome through CanGoNext and SetSharedData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Marine.InspectionManager;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.DefectManager;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.CommonLinkFindingWizard
{
    public partial class InspectionFindingWizardStepViewModel : BaseViewModel
    {
        /// <summary>
        /// Callback from the host wizard, invoked after every search state change and every
        /// checkbox change so the host can re-query CanGoNext.
        /// </summary>
        private readonly Action _raiseCommandChanges;
        private readonly string _vesselId;
        private readonly string _vesselName;
        private bool _isSearchDone;
        private bool _isClearAllFields;
        private string _popupOrigin;
        /// <summary>
        /// Ids of findings whose defect link was removed; only consulted when the popup origin is
        /// "Defect Details".
        /// </summary>
        private List<string> _deletedFindingIds;
        private CommonViewNavigationParameter _sharedData;
        private List<InspectionFindingTypeDetail> _findingTypes;
        private InspectionFindingTypeDetail _selectedFindingType;
        private string _vesRefNo;
        private bool _componentDetailVisible;
        private string _chapterRefNo;
        private SpecialisedObservableCollection<InspectionFindingSearchResponseViewModel> _findings;
        private bool _isSingleSelect;
        private int _findingsCount;
        /// <summary>
        /// Filter dropdown entries keyed by the enum's numeric key; ToggleVisibilityBasedOnFilter
        /// switches on these keys.
        /// </summary>
        private Dictionary<int, string> _findingFilters;
        private KeyValuePair<int, string> _selectedFilter;
        /// <summary>
        /// Recomputed on every read from the visible items, so callers must raise FindingsCount
        /// after changing IsHidden; yields 0 while Findings is null.
        /// </summary>
        public int FindingsCount => _findingsCount = Findings?.Count(x => !x.IsHidden) ?? 0;
        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand => _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
        private RelayCommand _clearCommand;
        public RelayCommand ClearCommand => _clearCommand ?? (_clearCommand = new RelayCommand(Clear));

        public InspectionFindingWizardStepViewModel(INavigationContext navigationContext, Action raiseCommandChanges,
            CommonViewNavigationParameter sharedData) : base(navigationContext)
        {
            // With null sharedData nothing is initialised, so FindingFilters stays null,
            // SetSelectedFilter returns early, and CanSearch is false, which keeps every later
            // call from touching the null SharedData.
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

        /// <summary>
        /// Returns null, not an empty list, when nothing qualifies; only findings that are both
        /// checked and still enabled are copied, and Responsibility is carried over as
        /// RiskAssessmentCategoryName.
        /// </summary>
        public List<InspectionFindingDetailSearchResponse> SetSharedData()
        {
            List<InspectionFindingDetailSearchResponse> findingDetails = null;
            if (Findings != null && Findings.Any(x => x.IsChecked && x.IsCheckBoxEnable))
            {
                findingDetails = Findings.Where(x => x.IsChecked && x.IsCheckBoxEnable).Select(x => new InspectionFindingDetailSearchResponse
                {
                    ActionCount = x.ActionCount,
                    ChapterRefNo = x.ChapterRefNo,
                    ClearedActionCount = x.ClearedActionCount,
                    DateCleared = x.DateCleared,
                    DateDue = x.DateDue,
                    Description = x.Description,
                    FindingId = x.FindingId,
                    FindingTypeId = x.FindingTypeId,
                    InspectionId = x.InspectionId,
                    InspectionType = x.InspectionType,
                    IsDefectLinked = x.IsDefectLinked,
                    RiskAssessmentAreaName = x.RiskAssessmentAreaName,
                    RiskAssessmentCategoryName = x.Responsibility,
                    Type = x.Type,
                    VesRefNo = x.VesRefNo,
                    VesselId = x.VesselId
                }).ToList();
            }

            return findingDetails;
        }

        /// <summary>
        /// Counts checked findings regardless of IsCheckBoxEnable, so a checked but locked finding
        /// lets the wizard advance while SetSharedData would leave it out.
        /// </summary>
        public bool CanGoNext()
        {
            return _isSearchDone && Findings != null && Findings.ToList().Count(x => x.IsChecked) >= 1;
        }

        /// <summary>
        /// Refreshing CanExecute first keeps the search button in step with the current inspection,
        /// and resetting the filter before Search means every visit reloads with the default
        /// filter.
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

        /// <summary>
        /// Marks the context dirty only once; a context that is already dirty is left as it is.
        /// </summary>
        private void AddConditionalIsDirty()
        {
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
        /// Only the criteria are reset; the current Findings list stays on screen, but CanGoNext
        /// returns false until the next search completes. _isClearAllFields is true only for the
        /// duration of the callback.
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
        /// A search needs the shared object to be an inspection menu item with a non-blank
        /// InspectionId.
        /// </summary>
        private bool CanSearch()
        {
            return SharedData != null && SharedData.SharedObject != null &&
                   SharedData.SharedObject is VesselInspectionMenuItemViewModel &&
                   !string.IsNullOrWhiteSpace(((VesselInspectionMenuItemViewModel)SharedData.SharedObject).InspectionId);
        }

        /// <summary>
        /// The task is discarded without being awaited, so Search returns before any results
        /// arrive.
        /// </summary>
        private void Search()
        {
            if (CanSearch())
            {
                var unused = GetInspections();
            }
        }

        private async Task GetInspections()
        {
            // Clearing the flag and notifying the host disables the Next step while the request is
            // in flight.
            _isSearchDone = false;
            RaiseCommandChanges();
            if (Findings != null)
            {
                Findings.Cleanup();
            }

            var request = new InspectionFindingSearchRequest
            {
                VesRefNo = VesRefNo,
                ChapterRefNo = ChapterRefNo,
                FindingTypeId = SelectedFindingType?.DtpId,
                VesselId = _vesselId,
                InspectionId = SharedData?.SharedObject != null
                    ? ((VesselInspectionMenuItemViewModel)SharedData.SharedObject).InspectionId
                    : null,
                IsFetchClearedFindings = SharedData.ShowClearedFindings
            };
            List<InspectionFindingSearchResponse> result = null;
            // Releasing the previous token before creating a new one means only the latest search
            // is kept running.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                // A cancelled request leaves result null, so the previous, already cleaned-up list
                // is left in place and only the flags and notifications below run.
                result = await VMService.DataService.InspectionManagerAPI.SearchInspectionFindings(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.Any())
            {
                if (string.Equals(_popupOrigin, "Defect Details"))
                {
                    if (_deletedFindingIds != null && _deletedFindingIds.Any())
                    {
                        // Example: finding A linked and in the deleted ids, B not linked; both end
                        // up unlinked. OrderBy on a bool puts unlinked (false) findings ahead of
                        // linked ones.
                        result.ForEach(x => x.IsDefectLinked = x.IsDefectLinked && !_deletedFindingIds.Contains(x.FindingId));
                        result = result.OrderBy(x => x.IsDefectLinked).ToList();
                    }
                }
                // Under "Defect Details" a finding still linked to a defect cannot be ticked;
                // under any other origin every checkbox starts enabled.
                Findings = new SpecialisedObservableCollection<InspectionFindingSearchResponseViewModel>(result.Select(x => new InspectionFindingSearchResponseViewModel(x, NavigationContext, false)
                {
                    IsCheckBoxEnable = string.Equals(_popupOrigin, "Defect Details") ? !x.IsDefectLinked : true,
                    SelectionChanged = RaiseCommandChanges
                }));
                // Passes the field explicitly because the filter method's parameter shadows it.
                ToggleVisibilityBasedOnFilter(_selectedFilter);
            }
            _isSearchDone = true;
            // This runs after the filter and only clears IsCheckBoxEnable, so findings in
            // ExistingIds stay locked even when the "Defect Details" rule above enabled them, and
            // findings locked by that rule stay locked.
            ExistingIdDefaultSelection();
            RaisePropertyChanged(() => FindingsCount);
            RaiseCommandChanges();
        }

        /// <summary>
        /// Only narrows IsCheckBoxEnable; it never re-enables a finding or changes IsChecked.
        /// </summary>
        private void ExistingIdDefaultSelection()
        {
            if (SharedData != null && SharedData.ExistingIds != null && SharedData.ExistingIds.Any() &&
                Findings != null && Findings.Any())
            {
                Findings.ForEach(x => x.IsCheckBoxEnable = x.IsCheckBoxEnable && !SharedData.ExistingIds.Contains(x.FindingId));
            }
        }

        /// <summary>
        /// Dictionary.Add throws if two enum values share a key. Keys are converted to Int16 first
        /// and then stored as int.
        /// </summary>
        private void InitLookupsAndDropdowns()
        {
            FindingFilters = new Dictionary<int, string>();
            foreach (var value in EnumsHelper.GetValues<FindingsFilter>())
            {
                FindingFilters.Add(Convert.ToInt16(EnumsHelper.GetKeyValue(value)), EnumsHelper.GetDescription(value));
            }
            SetSelectedFilter();
        }

        private void SetSelectedFilter()
        {
            if (FindingFilters != null && FindingFilters.Any())
            {
                // The default is Outstanding when cleared findings were requested and AllFindings
                // otherwise; the first match, or a default pair if none, is stored directly in the
                // field.
                if (SharedData.ShowClearedFindings)
                    _selectedFilter = FindingFilters.FirstOrDefault(x => x.Key == Convert.ToInt16(EnumsHelper.GetKeyValue(FindingsFilter.Outstanding)));
                else
                    _selectedFilter = FindingFilters.FirstOrDefault(x => x.Key == Convert.ToInt16(EnumsHelper.GetKeyValue(FindingsFilter.AllFindings)));
                // The field was set directly, so the change notification is raised here by hand.
                RaisePropertyChanged(() => SelectedFilter);
            }
        }

        /// <summary>
        /// Make findings visible based on the selected filter
        /// </summary>
        public void ToggleVisibilityBasedOnFilter(KeyValuePair<int, string> _selectedFilter)
        {
            // The switch reads the parameter, not the field of the same name, so callers decide
            // which filter applies.
            if (Findings != null && Findings.Any())
            {
                // Clearing the selection first prevents a now-hidden row from staying selected.
                Findings.SelectedItem = null;
                switch (_selectedFilter.Key)
                {
                    case 0:
                        // Shows every finding without touching IsChecked.
                        Findings.ForEach(x => x.IsHidden = false);
                        break;
                    case 1:
                        // Keeps only findings with a cleared date; any finding that is hidden also
                        // loses its tick, so hidden items never count towards CanGoNext or
                        // SetSharedData.
                        Findings.ForEach(x => { if (x.DateCleared.HasValue) { x.IsHidden = false; } else { x.IsHidden = true; x.IsChecked = false; } });
                        break;
                    case 2:
                        // Keeps findings that have a due date and no cleared date.
                        Findings.ForEach(x => { if (x.DateDue.HasValue && !x.DateCleared.HasValue) { x.IsHidden = false; } else { x.IsHidden = true; x.IsChecked = false; } });
                        break;
                    case 3:
                        // Keeps findings that are due strictly before today and still not cleared;
                        // a finding due today is hidden.
                        Findings.ForEach(x => { if (x.DateDue.HasValue && x.DateDue < DateTime.Today && !x.DateCleared.HasValue) { x.IsHidden = false; } else { x.IsHidden = true; x.IsChecked = false; } });
                        break;
                }
                // Any key other than 0 to 3 leaves visibility as it was, but the selection is
                // still cleared and the count still refreshed.
                RaisePropertyChanged(() => FindingsCount);
            }
        }

        /// <summary>
        /// Nulling the lazy command fields means their getters would build fresh commands if read
        /// after cleanup.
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

        public string VesselId
        {
            get { return _vesselId; }
        }

        public CommonViewNavigationParameter SharedData
        {
            get { return _sharedData; }
            set
            {
                _sharedData = value;
                RaisePropertyChanged(() => SharedData);
            }
        }

        /// <summary>
        /// Its DtpId becomes the FindingTypeId criterion; null means no type restriction.
        /// </summary>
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
        /// Replaced wholesale by each successful search, so bindings must rely on this
        /// notification, not on collection change events.
        /// </summary>
        public SpecialisedObservableCollection<InspectionFindingSearchResponseViewModel> Findings
        {
            get { return _findings; }
            set
            {
                _findings = value;
                RaisePropertyChanged(() => Findings);
            }
        }

        /// <summary>
        /// Raised once in the constructor because the field is assigned there directly rather than
        /// through this setter.
        /// </summary>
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
        /// The setter only stores and notifies; applying the filter takes a separate call to
        /// ToggleVisibilityBasedOnFilter.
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
