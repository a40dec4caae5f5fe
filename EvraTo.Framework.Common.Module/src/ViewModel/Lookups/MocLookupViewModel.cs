/*
 * Runs a lookup screen where the user filters management-of-change records by name, number,
 * category, object of change and status, then picks one. RefreshAsync reads the navigation
 * parameter, loads the category list from the MOC service, builds the status dropdown from the
 * MOCStatus enum and creates the MocPreview list that fetches and holds the result rows. Search
 * copies the filter fields into MocList and refreshes it, and Clear resets them. Selecting a row
 * does one of three things, then closes the screen: it navigates to MOC details with reschedule
 * data, saves a vessel module association, or sends a SelectionMessage. Search and Select can only
 * run after RefreshAsync has created MocList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ModuleNavigation;

using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Contracts;

using MocPreview = EvraTo.Framework.Common.Module.ViewModel.Lookups.Data.MocLookupPreviewViewModel;

using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.DataServices.Shared.Contracts.Common;
using System.ComponentModel;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Messaging;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Lookups;
using EvraTo.Framework.Common.Model.Marine.PMSWorkBasket;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Contracts.Custom.ManagementOfChange;


namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    internal partial class MocLookupViewModel : BaseNavigationViewModel
    {
        #region Private Fields

        private string _vesselId;
        /// <summary>
        /// Status ids passed in by the caller. They preselect and restrict the status dropdown, and
        /// Search falls back to them when the user ticks no status.
        /// </summary>
        private List<string> _selectedStatusIds;
        /// <summary>
        /// Status ids used by the last search. They are passed on when navigating to MOC details.
        /// </summary>
        private List<string> _selectedFilterStatusIds;
        private string _parentId;
        /// <summary>
        /// When not null, selecting a row navigates to the MOC details screen carrying this object
        /// instead of returning the selection.
        /// </summary>
        private RescheduleWorkOrderViaMocDetail _rescheduleViaMocDetails;
        private string _sourceId;
        private string _sourceTypeId;
        /// <summary>
        /// When true, selecting a row saves a vessel module association, and RefreshAsync changes
        /// the title and button text to the mapping variant.
        /// </summary>
        private bool _saveModuleAssociation;
        private string _sourceName;
        private bool _isInitialLoad;
        private string _mocName;
        private string _objectOfChange;
        private string _categoryId;
        private SpecialisedObservableCollection<Lookup> _categoryList;
        private string _mocNo;
        private MocPreview _mocList;
        private SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> _mocStatus;
        private string _statusSearchText;
        private string _selectButtonText;
        private RelayCommand _additionalColumnCheckUnchecked;
        private RelayCommand<ManagementOfChangeLookup> _navigateManagementOfChangeDetailsCommand;
        private RelayCommand _searchCommand;
        private RelayCommand _clearCommand;
        private RelayCommand _selectCommand;

        #endregion

        #region Public Properties

        /// <summary>
        /// Search sets this to false. No other method in this class changes it.
        /// </summary>
        public bool IsInitialLoad
        {
            get { return _isInitialLoad; }
            set { Set(() => IsInitialLoad, ref _isInitialLoad, value); }
        }


        /// <summary>
        /// Setting a different value re-evaluates the can-execute state of SearchCommand and
        /// SelectCommand through RaiseCommandChanges.
        /// </summary>
        public string MocName
        {
            get
            {
                return _mocName;
            }
            set
            {
                if (Set(() => MocName, ref _mocName, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Unlike the other filter fields, a change here does not re-evaluate commands. The value
        /// only reaches MocList when Search runs.
        /// </summary>
        public string ObjectOfChange
        {
            get
            {
                return _objectOfChange;
            }
            set
            {
                Set(() => ObjectOfChange, ref _objectOfChange, value);
             }
        }

        /// <summary>
        /// Gets or sets the Category Id.
        /// </summary>
        /// <value>The Category Id.</value>
        public string CategoryId
        {
            get { return _categoryId; }
            set
            {
                // MvvmLight's Set returns false for an equal value, so commands are re-evaluated
                // only on a real change.
                if (Set(() => CategoryId, ref _categoryId, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the list of Category.
        /// </summary>
        /// <value>The  Category list.</value>
        public SpecialisedObservableCollection<Lookup> CategoryList
        {
            get { return _categoryList; }
            set
            {
                Set(() => CategoryList, ref _categoryList, value);
            }
        }
        
        public string MocNo
        {
            get
            {
                return _mocNo;
            }
            set
            {
                if (Set(() => MocNo, ref _mocNo, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// The paged result list. It owns the selected row and the filter values used on refresh,
        /// and both CanSearch and CanSelect depend on it being created.
        /// </summary>
        public MocPreview MocList
        {
            get
            {
                return _mocList;
            }
            set
            {
                Set(() => MocList, ref _mocList, value);
            }
        }

        /// <summary>
        /// Holds one entry per MOCStatus value. Each entry's IsSelected and IsSelectionEnable are
        /// derived from the caller's status ids.
        /// </summary>
        public SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> MocStatus
        {
            get { return _mocStatus; }
            set
            {
              Set(() => MocStatus, ref _mocStatus, value);
            }
        }
        /// <summary>
        /// Holds the sentence built by SetStatusSearchText, or null when no status filter applies.
        /// </summary>
        public string StatusSearchText
        {
            get
            {
                return _statusSearchText;
            }
            set
            {
                Set(() => StatusSearchText, ref _statusSearchText, value);
            }
    }
        /// <summary>
        /// Has no setter, so RefreshAsync writes the backing field and raises the change
        /// notification itself.
        /// </summary>
        public string SelectButtonText
        {
            get
            {
                return _selectButtonText;
            }
        }
        #endregion

        #region Public Delegates

        public Action<BaseScrollItem<ManagementOfChangeLookup>> OnSelectedMocChange;
        /// <summary>
        /// Comes from the navigation parameter. SaveVesModuleAssociation calls it with true once
        /// the save affects at least one record.
        /// </summary>
        public Action<bool> OnMocLinked;
        #endregion

        #region Default Commands

        public RelayCommand AdditionalColumnCheckUnchecked
        {
            // Bound to the status checkboxes. Each toggle recounts the ticked entries and
            // re-evaluates SearchCommand.
            get { return _additionalColumnCheckUnchecked ?? (_additionalColumnCheckUnchecked = new RelayCommand(SetSelectedStatusIds)); }
        }

        public RelayCommand<ManagementOfChangeLookup> NavigateManagementOfChangeDetailsCommand
        {
            get { return _navigateManagementOfChangeDetailsCommand ?? (_navigateManagementOfChangeDetailsCommand = new RelayCommand<ManagementOfChangeLookup>(NavigateManagementOfChangeDetails)); }
        }

        public RelayCommand SearchCommand
        {
            // Created on first access. It can execute only once MocList exists.
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(Search,CanSearch)); }
        }

        public RelayCommand ClearCommand
        {
            get { return _clearCommand ?? (_clearCommand = new RelayCommand(Clear)); }
        }

        public RelayCommand SelectCommand
        {
            // Enabled only while MocList has a selected row.
            get { return _selectCommand ?? (_selectCommand = new RelayCommand(OnSelected, CanSelect)); }
        }

        #endregion

        #region Constructor


        public MocLookupViewModel()
           : base("MOC Lookup", "Management Of Change Lookup", null)
        {
            // At design time this adds one sample row for the designer. At run time all state is
            // set up in RefreshAsync.
            if (IsInDesignMode)
            {
                MocName = "a";
                MocList = new MocPreview(NavigationContext.DesignContext(), "ABC", "GLAS00000093");
                MocList.Add(new BaseScrollItem<ManagementOfChangeLookup>()
                {
                    Entity = new ManagementOfChangeLookup() { RefNo = "123", ObjectOfChange = "Test Design", Status = "Design time" }
                });
            }
        }
        #endregion

        #region Public Methods
        public override async Task RefreshAsync(object parameter)
        {
            // The parameter must be a CommonViewNavigationParameter, because every following line
            // reads it without a null check.
            CommonViewNavigationParameter param = parameter as CommonViewNavigationParameter;

            _vesselId = param.VesselId;
            _selectedStatusIds = param.StatusIds;
            _parentId = param.ParentId;
            _rescheduleViaMocDetails = param.RescheduleViaMocDetails;
            _sourceId = param.SourceId;
            _sourceTypeId = param.SourceTypeId;
            _saveModuleAssociation = param.SaveModuleAssociation;
            _sourceName = param.SourceName;
            OnMocLinked = param.OnMocLinked;

            // The default label is Select. Association mode switches the title and the label to
            // the mapping variant.
            _selectButtonText = "Select";
            if (_saveModuleAssociation)
            {
                Title = "Select MOC";
                _selectButtonText = "Map";
            }
            this.RaisePropertyChanged(() => SelectButtonText);

            // Awaited first, so the categories are in place before the status list and the result
            // list are built.
            await GetCategoryList();

            var mocStatus = new List<Lookup>();
            // Builds one Lookup per enum value, with the identifier taken from its key value and
            // the text from its description.
            foreach (MOCStatus value in Enum.GetValues(typeof(MOCStatus)).OfType<MOCStatus>())
            {
                Lookup status = new Lookup();
                status.Identifier = value.GetKeyValue();
                status.Description = value.GetDescription();
                mocStatus.Add(status);
            }

            // Example: if the caller passes ["X"], entry X is ticked and enabled and every other
            // entry is unticked and disabled. If the caller passes null or an empty list, every
            // entry is enabled and none is ticked.
            MocStatus = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>>(mocStatus.Select(x => new MultiSelectDropdownItemViewModel<Lookup>()
            {
                Entity = x,
                IsSelected = CheckForSelection(x.Identifier),
                IsSelectionEnable = CheckForSelectionEnable(x.Identifier)
            }).ToList());

            // Assigns the same list instance as the caller's ids, so the first load filters by
            // exactly the caller's statuses.
            _selectedFilterStatusIds = _selectedStatusIds;
            if (MocStatus != null)
            {
                MocStatus.SelectedItemCount = MocStatus.Where(x => x.IsSelected).Count();
            }
            MocList = new MocPreview(NavigationContext, MocName, _vesselId);
            MocList.SelectedFilterStatusIds = _selectedFilterStatusIds;
            SetStatusSearchText();
            // The handler is subscribed before Refresh so that selection changes from the first
            // load reach it. Cleanup removes it again.
            MocList.OnSelectedItemChange += OnSelectedItemChanged;
            MocList.Refresh();
        }

        /// <summary>
        /// Re-evaluates the two commands whose can-execute state depends on MocList, then lets the
        /// base class do the same for its own commands.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (this.SelectCommand != null)
            {
                this.SelectCommand.RaiseCanExecuteChanged();
            }
            if (this.SearchCommand != null)
            {
                this.SearchCommand.RaiseCanExecuteChanged();
            }


            base.RaiseCommandChanges();
        }
        #endregion

        #region Private Methods


        /// <summary>
        /// Opens the MOC detail view for a clicked row. It passes the vessel id, the row's ModId
        /// and the status ids of the last search.
        /// </summary>
        private void NavigateManagementOfChangeDetails(ManagementOfChangeLookup detail)
        {

            Dictionary<String, Object> parameterss = new Dictionary<string, object>();
            parameterss.Add("VesselName", _vesselId);
            parameterss.Add("VesselId", _vesselId);
            parameterss.Add("IsVesselClickedKey", true);
            parameterss.Add("IsFromVesselDashboard", true);
            parameterss.Add("ModId", detail.ModId);
            parameterss.Add("MocStatusIds", _selectedFilterStatusIds);
            VMService.ModuleNavigationService.ManagementOfChange.ManagementOfChangeNavigationMOC(parameterss);
        }

        /// <summary>
        /// Example: for filter ids whose descriptions are A, B and C, the loop adds " A", then ",
        /// B", then " and C" (count equals the list size), giving "Below is the list of MOCs in A,
        /// B and C state." With one id the text is "...in A state."
        /// </summary>
        private void SetStatusSearchText()
        {
            if (MocList != null && MocList.SelectedFilterStatusIds != null && MocList.SelectedFilterStatusIds.Any())
            {
                StatusSearchText = "Below is the list of MOCs in";
                int count = 1;
                MocList.SelectedFilterStatusIds.ForEach(x =>
                {
                    // Each description is taken from the MocStatus entry whose identifier matches
                    // the filter id.
                    StatusSearchText += (count == 1 ? " " : (count == MocList.SelectedFilterStatusIds.Count() && count > 1) ? " and " : ", ")
                    + MocStatus.FirstOrDefault(y => y.Entity.Identifier == x).Entity.Description;
                    ++count;
                });
                StatusSearchText += " state.";
            }
            else
            {
                StatusSearchText = null;
            }
        }

        /// <summary>
        /// Returns false when the caller passed no ids, otherwise true only for ids in the caller's
        /// list.
        /// </summary>
        private bool CheckForSelection(string identifier)
        {
            return _selectedStatusIds != null && _selectedStatusIds.Any(x => x == identifier);
        }
        /// <summary>
        /// Returns true for every status when the caller passed null or an empty list, otherwise
        /// only for the caller's ids.
        /// </summary>
        private bool CheckForSelectionEnable(string identifier)
        {
            return (!(_selectedStatusIds != null && _selectedStatusIds.Any()) || _selectedStatusIds.Any(x => x == identifier));
        }

        /// <summary>
        /// Keeps MocStatus.SelectedItemCount equal to the number of ticked entries, then refreshes
        /// the Search command state.
        /// </summary>
        private void SetSelectedStatusIds()
        {
            if (MocStatus != null)
            {
                MocStatus.SelectedItemCount = MocStatus.Where(x => x.IsSelected).Count();
            }
            if (SearchCommand != null)
            {
                this.SearchCommand.RaiseCanExecuteChanged();
            }
        }


        /// <summary>
        /// Loads the category lookups. It first releases any earlier request's token so a new load
        /// replaces it. A cancellation is swallowed and leaves the result null. Other exceptions
        /// propagate to RefreshAsync after the finally block clears the busy state.
        /// </summary>
        private async Task GetCategoryList()
        {
            ReleaseCurrentCancelationToken();

            var cancelToken = CreateCurrentCancelationToken();
            AddIsBusy();

            List<MOCAttributeLookup> result = null;
            List<MOCAttributeLookupType> lookupCodes = new List<MOCAttributeLookupType> { MOCAttributeLookupType.Category };

            try
            {
                result = await VMService.DataService.VesselMOCServiceCoreAPI.GetMOCAttributeLookup(lookupCodes, cancelToken);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // A new collection is always created, so a cancelled load leaves CategoryList empty
            // rather than null.
            CategoryList = new SpecialisedObservableCollection<Lookup>(base.NavigationContext);
            if (result != null)
            {
                // Keeps only entries whose lookup code is the Category key, and maps the attribute
                // name, id, description and code onto Lookup.
                result.Where(item => item.MoaLookupCode == MOCAttributeLookupType.Category.GetKeyValue()).ToList().ForEach(item =>
                {
                    CategoryList.Add(new Lookup { Description = item.MoaName, Identifier = item.MoaId, LongDescription = item.MoaDescription, LookupCode = item.MoaLookupCode });
                });
            }
        }
        private bool CanSearch()
        {
            return MocList != null;
        }


        private void Search()
        {
            // The busy state covers only the synchronous work up to the start of MocList.Refresh.
            AddIsBusy();
            if (IsInitialLoad)
            {
                IsInitialLoad = false;
            }
            // Reads the currently ticked statuses. If nothing is ticked, this is an empty list,
            // not null.
            _selectedFilterStatusIds = MocStatus.Where(x => x.IsSelected).Select(y => y.Entity.Identifier).ToList();

            MocList.MocName = MocName;
            MocList.MocNo = MocNo;
            MocList.CategoryId = CategoryId;
            MocList.ObjectOfChange = ObjectOfChange;
            // Example: the caller passed ["X","Y"] and the user unticks everything, so the list
            // filters by X and Y again. The field itself keeps the empty list.
            MocList.SelectedFilterStatusIds = (_selectedFilterStatusIds != null && _selectedFilterStatusIds.Any()) ? _selectedFilterStatusIds : _selectedStatusIds;
            // Must run after the filter is assigned, because the text is built from
            // MocList.SelectedFilterStatusIds.
            SetStatusSearchText();

            MocList.Refresh();
            RemoveIsBusy();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Resets the text filters and the category. It restores each status checkbox to the state
        /// the caller's ids give it, without refreshing the list.
        /// </summary>
        private void Clear()
        {
            MocName = null;
            MocNo = null;
            ObjectOfChange = null;
            if (MocStatus != null)
            {
                MocStatus.ToList().ForEach(x =>
                {
                    x.IsSelected = CheckForSelection(x.Entity.Identifier);
                    x.IsSelectionEnable = CheckForSelectionEnable(x.Entity.Identifier);
                });
            }
            // MocList's filter is not changed here, so the sentence still describes the last
            // search until Search runs again.
            SetStatusSearchText();
            SetSelectedStatusIds();
            if (CategoryList != null)
                CategoryList.SelectedItem = null;
            CategoryId = null;
        }

        private bool CanSelect()
        {
            return MocList != null && MocList.SelectedItem != null;
        }

        /// <summary>
        /// The modes are checked in order: reschedule details first, then association saving, and
        /// otherwise the selection message.
        /// </summary>
        private void OnSelected()
        {
            if (CanSelect())
            {
                if(_rescheduleViaMocDetails != null)
                {
                    if (MocList.SelectedItem != null && MocList.SelectedItem.Entity != null)
                    {
                        Dictionary<String, Object> parameterss = new Dictionary<string, object>();
                        parameterss.Add("VesselName", _vesselId);
                        parameterss.Add("VesselId", _vesselId);
                        parameterss.Add("IsVesselClickedKey", true);
                        parameterss.Add("IsFromVesselDashboard", true);
                        parameterss.Add("ModId", MocList.SelectedItem.Entity.ModId);
                        parameterss.Add("MocStatusIds", _selectedFilterStatusIds);
                        parameterss.Add("RescheduleViaMocDetail", _rescheduleViaMocDetails);
                        VMService.ModuleNavigationService.ManagementOfChange.ManagementOfChangeNavigationMOC(parameterss);
                    }
                }
                else
                {
                    if (_saveModuleAssociation)
                    {
                        // The save is not awaited, so Close runs at once. Success is reported
                        // later through OnMocLinked.
                        _ = SaveVesModuleAssociation();
                    }
                    else
                    {
                        // Sends the selected row under the "MocLookupToken" token, tagged with the
                        // parent navigation context's ID. The tag is an empty string when there is
                        // no parent context.
                        Messenger.Default.Send(new SelectionMessage<BaseScrollItem<ManagementOfChangeLookup>>(MocList.SelectedItem, (NavigationContext != null && NavigationContext.ParentNavigationContext != null) ? NavigationContext.ParentNavigationContext.ID : string.Empty, null), "MocLookupToken");
                    }
                }
            }
            RaiseCommandChanges();
            // Runs even when CanSelect was false, so the lookup always closes after this call.
            Close();
        }

        /// <summary>
        /// Links the source record to the selected MOC. The request is built before the first
        /// await, so MocList.SelectedItem is read while OnSelected is still running and before
        /// Close.
        /// </summary>
        private async Task SaveVesModuleAssociation()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            VesselModuleAssociationRequest request = new VesselModuleAssociationRequest()
            {
                SourcePkId = _sourceId,
                ModuleAssociations = new List<VesModuleAssociationDetail>
                {
                    new VesModuleAssociationDetail
                    {
                        VesId = _vesselId,
                        AssociationTypeId = _sourceTypeId,
                        RelatedId = MocList.SelectedItem.Entity.ModId,
                        SourceName = _sourceName,
                        RelatedTo = VesselModuleAssociationTable.VESMOC_Detail.GetKeyValue(),
                        IsDeleted = false
                    }
                }
            };

            UpdateResponse<bool> response = null;
            try
            {
                response = await VMService.DataService.SSMarineAPI.SaveVesselModuleAssociationMapping(request, cancelToken);
            }
            catch (OperationCanceledException)
            {

            }
            catch (Exception ex)
            {
                // The error is logged and swallowed. The response stays null, so OnMocLinked is
                // not called.
                VMService.LoggerService.Error("An error occurred saving the MOC link:\r\n", ex.Message, ex);
            }
            finally
            {
                RemoveIsBusy();
            }
            // A response with zero records affected also skips the callback.
            if (response != null && response.RecordsAffected > 0)
            {
                if (OnMocLinked != null)
                {
                    OnMocLinked(true);
                }
            }
        }
       
        /// <summary>
        /// Detaching the handler first means the list no longer holds a reference back to this view
        /// model, before its items are cleaned up and it is discarded.
        /// </summary>
        public override void Cleanup()
        {  
            if (MocList != null)
            {
                MocList.OnSelectedItemChange -= OnSelectedItemChanged;
                MocList.CleanupItems();
                MocList.Clear();
                MocList.Cleanup();
                MocList = null;
            }
            OnSelectedMocChange = null;
            // Only these two command fields are reset, so their getters would create new commands
            // if the view model were used again.
            _searchCommand = null;
            _selectCommand = null;
            base.Cleanup();
        }
        #endregion Private Methods

        /// <summary>
        /// Raises a change on every assignment, even for an equal value, unlike the Set-based
        /// properties. RefreshAsync writes the field directly and raises no notification.
        /// </summary>
        public string SourceName
        {
            get { return _sourceName; }
            set
            {
                _sourceName = value;
                RaisePropertyChanged(() => SourceName);
            }
        }
    }
}
