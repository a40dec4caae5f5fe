using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ObjectBuilder2;

namespace EvraTo.Framework.Common.Module.ViewModel.LinkHazocc
{
    /// <summary>
    /// The link HazOcc navigation view model
    /// </summary>
    /// <seealso cref="EvraTo.Framework.Common.ViewModel.BaseNavigationViewModel" />
    public partial class LinkHazoccNavigationViewModel: BaseNavigationViewModel
    {
         #region Fields 
        /// <summary>
        /// The link parameter
        /// </summary>
        private LinkHazoccParameter _linkParameter;
        /// <summary>
        /// The hazocc list
        /// </summary>
        private LinkHazoccSearchCollectionViewModel _hazoccList;
        /// <summary>
        /// The is final save
        /// </summary>
        private bool _isFinalSave;
        /// <summary>
        /// The is check module association already exists
        /// </summary>
        private bool _isCheckModuleAssociationAlreadyExists;
        /// <summary>
        /// The vessel identifier
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// The source type identifier
        /// </summary>
        private string _sourceTypeId;
        /// <summary>
        /// The request
        /// </summary>
        private LinkHazzocRequest _request;
        /// <summary>
        /// The report type look up
        /// </summary>
        private List<Lookup> _reportTypeLookUp;
        /// <summary>
        /// The severity look up
        /// </summary>
        private List<Lookup> _severityLookUp;
        /// <summary>
        /// The date from
        /// </summary>
        private System.DateTime? _dateFrom;
        /// <summary>
        /// The date to
        /// </summary>
        private System.DateTime? _dateTo;
        /// <summary>
        /// The search text
        /// </summary>
        private string _searchText;
        /// <summary>
        /// The selected report type
        /// </summary>
        private Lookup _selectedReportType;
        /// <summary>
        /// The types
        /// </summary>
        private List<IncidentType> _types;
        /// <summary>
        /// The selected type
        /// </summary>
        private IncidentType _selectedType;
        /// <summary>
        /// The selected severity
        /// </summary>
        private Lookup _selectedSeverity;
        /// <summary>
        /// The selected status
        /// </summary>
        private Lookup _selectedStatus;
        /// <summary>
        /// The status look up
        /// </summary>
        private List<Lookup> _statusLookUp;
        /// <summary>
        /// The is single select
        /// </summary>
        private bool _isSingleSelect;
        /// <summary>
        /// The is offhire type
        /// </summary>
        private bool _isOffhireType;
        /// <summary>
        /// The search command
        /// </summary>
        private RelayCommand _searchCommand;
        /// <summary>
        /// The clear command
        /// </summary>
        private RelayCommand _clearCommand;
        /// <summary>
        /// The link command
        /// </summary>
        private RelayCommand _linkCommand;

        #endregion

        #region Action
        /// <summary>
        /// The selected hazoccs to link
        /// </summary>
        public Action<IEnumerable<HazoccLinkResponseViewModel>> SelectedHazoccsToLink;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the request.
        /// </summary>
        /// <value>
        /// The request.
        /// </value>
        public LinkHazzocRequest Request
        {
            get => _request;
            set => Set(() => Request, ref _request, value);
        }
        /// <summary>
        /// Gets or sets the hazocc list.
        /// </summary>
        /// <value>
        /// The hazocc list.
        /// </value>
        public LinkHazoccSearchCollectionViewModel HazoccList
        {
            get => _hazoccList;
            set => Set(() => HazoccList, ref _hazoccList, value);
        }
        /// <summary>
        /// Gets or sets the type of the report.
        /// </summary>
        /// <value>
        /// The type of the report.
        /// </value>
        public List<Lookup> ReportTypeLookUp
        {
            get => _reportTypeLookUp;
            set => Set(() => ReportTypeLookUp, ref _reportTypeLookUp, value);
        }
        /// <summary>
        /// Gets or sets the severity look up.
        /// </summary>
        /// <value>
        /// The severity look up.
        /// </value>
        public List<Lookup> SeverityLookUp
        {
            get => _severityLookUp;
            set => Set(() => SeverityLookUp, ref _severityLookUp, value);
        }
        /// <summary>
        /// Gets or sets the date from.
        /// </summary>
        /// <value>
        /// The date from.
        /// </value>
        public System.DateTime? DateFrom
        {
            get => _dateFrom;
            set => Set(() => DateFrom, ref _dateFrom, value);
        }
        /// <summary>
        /// Gets or sets the date to.
        /// </summary>
        /// <value>
        /// The date to.
        /// </value>
        public System.DateTime? DateTo
        {
            get => _dateTo;
            set => Set(() => DateTo, ref _dateTo, value);
        }
        /// <summary>
        /// Gets or sets the search text.
        /// </summary>
        /// <value>
        /// The search text.
        /// </value>
        public string SearchText
        {
            get => _searchText;
            set => Set(() => SearchText, ref _searchText, value);
        }
        /// <summary>
        /// Gets or sets the selected report type.
        /// </summary>
        /// <value>
        /// The selected report type.
        /// </value>
        public Lookup SelectedReportType
        {
            get => _selectedReportType;
            set
            {
                if (Set(() => SelectedReportType, ref _selectedReportType, value))
                {
                    OnSelectedReportedTypeChanged();
                }
            }
        }
        /// <summary>
        /// Gets or sets the types.
        /// </summary>
        /// <value>
        /// The types.
        /// </value>
        public List<IncidentType> Types
        {
            get => _types;
            set => Set(() => Types, ref _types, value);
        }
        /// <summary>
        /// Gets or sets the type of the selected.
        /// </summary>
        /// <value>
        /// The type of the selected.
        /// </value>
        public IncidentType SelectedType
        {
            get => _selectedType;
            set => Set(() => SelectedType, ref _selectedType, value);
        }
        /// <summary>
        /// Gets or sets the selected severity.
        /// </summary>
        /// <value>
        /// The selected severity.
        /// </value>
        public Lookup SelectedSeverity
        {
            get => _selectedSeverity;
            set => Set(() => SelectedSeverity, ref _selectedSeverity, value);
        }
        /// <summary>
        /// Gets or sets the selected status.
        /// </summary>
        /// <value>
        /// The selected status.
        /// </value>
        public Lookup SelectedStatus
        {
            get => _selectedStatus;
            set => Set(() => SelectedStatus, ref _selectedStatus, value);
        }
        /// <summary>
        /// Gets or sets the status look up.
        /// </summary>
        /// <value>
        /// The status look up.
        /// </value>
        public List<Lookup> StatusLookUp
        {
            get => _statusLookUp;
            set => Set(() => StatusLookUp, ref _statusLookUp, value);
        }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is single select.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is single select; otherwise, <c>false</c>.
        /// </value>
        public bool IsSingleSelect
        {
            get => _isSingleSelect;
            set => Set(() => IsSingleSelect, ref _isSingleSelect, value);
        }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is offhire type.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is offhire type; otherwise, <c>false</c>.
        /// </value>
        public bool IsOffhireType
        {
            get => _isOffhireType;
            set => Set(() => IsOffhireType, ref _isOffhireType, value);
        }
        /// <summary>
        /// Gets the search command.
        /// </summary>
        /// <value>
        /// The search command.
        /// </value>
        public RelayCommand SearchCommand => _searchCommand ?? (_searchCommand = new RelayCommand(Search));
        /// <summary>
        /// Gets the clear command.
        /// </summary>
        /// <value>
        /// The clear command.
        /// </value>
        public RelayCommand ClearCommand => _clearCommand ?? (_clearCommand = new RelayCommand(Clear));
        /// <summary>
        /// Gets the link command.
        /// </summary>
        /// <value>
        /// The link command.
        /// </value>
        public RelayCommand LinkCommand => _linkCommand ?? (_linkCommand = new RelayCommand(LinkHazocc, CanLink));
        #endregion

        #region Methods

        /// <summary>
        /// Refreshes the asynchronous.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null && parameter is LinkHazoccParameter)
            {
                _linkParameter = parameter as LinkHazoccParameter;
                Request = _linkParameter.Request;
                _isFinalSave = _linkParameter.IsFinalSave;
                SelectedHazoccsToLink = _linkParameter.SelectedHazoccsToLink;
                IsSingleSelect = _linkParameter.IsSingleSelect;
                IsOffhireType = _linkParameter.IsOffhireType;

                _isCheckModuleAssociationAlreadyExists = _linkParameter.IsCheckModuleAssociationAlreadyExists;
                _vesselId = _linkParameter.VesselId;
                _sourceTypeId = _linkParameter.VlkIdAssociationType;


                // The list is created before the lookups load so selection callbacks and the
                // already-linked ids are in place before any search fills it.
                HazoccList = new LinkHazoccSearchCollectionViewModel(NavigationContext, SelectionChange) { LinkHazoccs = _linkParameter.LinkHazoccIds };
                // Cancels any earlier load still in flight so its results cannot overwrite this
                // refresh.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                AddIsBusy();
                // The three lookups share one token and run together; each swallows cancellation,
                // so a cancelled load leaves that lookup unset instead of failing the refresh.
                await Task.WhenAll(GetReportTypeValues(token), GetSeverityLookup(token), GetStatusValues(token));
                // Off-hire mode picks the off-hire report type automatically, which through the
                // SelectedReportType setter loads the incident types and then runs a search.
                if (IsOffhireType)
                {
                    if (ReportTypeLookUp != null && ReportTypeLookUp.Any())
                        SelectedReportType = ReportTypeLookUp.Where(x => x.Identifier == EnumsHelper.GetKeyValue(HazOccReportCodes.OffhireReport)).FirstOrDefault();
                    
                }
                RemoveIsBusy();
            }
        }
        

        /// <summary>
        /// Gets the types.
        /// </summary>
        private async Task GetTypes()
        {
            AddIsBusy();
            // Replaces the shared token, which also cancels any other operation still using the
            // previous one, such as a lookup load or a save.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                // With no report type, Types keeps its previous value rather than being cleared.
                if (SelectedReportType != null && !string.IsNullOrWhiteSpace(SelectedReportType.Identifier))
                {
                    Types = await VMService.DataService.VesselHazoccService.GetIncidentTypesFiltered(SelectedReportType.Identifier, token);
                }

            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // Runs after the finally block, so in off-hire mode the search is started even when
            // loading the types was cancelled, provided an earlier list is still present.
            if (IsOffhireType && Types != null && Types.Any())
            {
                // Picks the off-hire incident type and searches straight away, so the dialog opens
                // already filtered to off-hire reports.
                SelectedType = Types.Where(x => x.ImdId == EnumsHelper.GetKeyValue(HazOccReportCodes.OffhireType)).FirstOrDefault();
                Search();
            }
        }
        /// <summary>
        /// Selections the change.
        /// </summary>
        private void SelectionChange()
        {
            // CanLink depends on row selection, which the command cannot observe, so it must be
            // asked to re-query on every selection change.
            if (_linkCommand != null)
                _linkCommand.RaiseCanExecuteChanged();
            // In single-select mode, once any row is selected every unselected row is disabled;
            // clearing the selection re-enables them all. Selected rows keep their current enabled
            // flag.
            if (HazoccList != null && IsSingleSelect)
            {

                if (HazoccList.Any(x => x.IsSelected))
                {
                    HazoccList.ForEach(x =>
                    {
                        if (!x.IsSelected)
                        {
                            x.IsHazoccSelectionEnable = false;
                        }
                    });
                }
                else
                {
                    HazoccList.ForEach(x => x.IsHazoccSelectionEnable = true);

                }
            }
        }
        /// <summary>
        /// Gets the status values.
        /// </summary>
        private async Task GetStatusValues(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                StatusLookUp = await VMService.DataService.VesselHazoccService.GetIncidentStatusLookups(token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// Gets the severity lookup.
        /// </summary>
        /// <param name="token">The token.</param>
        private async Task GetSeverityLookup(CancellationToken token)
        {
            // Unlike the other lookups, this load does not add to the busy count, so the busy
            // indicator can clear before severities arrive.
            try
            {
                SeverityLookUp = await VMService.DataService.VesselHazoccService.GetIncidentSeverityLookups(cancellationToken: token);
            }
            catch (OperationCanceledException)
            {

            }
        }
        /// <summary>
        /// Gets the type of the report values.
        /// </summary>
        private async Task GetReportTypeValues(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                ReportTypeLookUp = await VMService.DataService.VesselHazoccService.GetIncidentTypeLookups(token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

        }
        /// <summary>
        /// Clears this instance.
        /// </summary>
        private void Clear()
        {
            // In off-hire mode the report type and incident type are fixed by RefreshAsync and
            // GetTypes, so Clear keeps them and resets only the free filters.
            if (!_isOffhireType)
            {
                // Setting the report type to null still goes through its setter, which raises the
                // report-type change handler.
                SelectedReportType = null;
                SelectedType = null;
            }
            SelectedSeverity = null;
            SelectedStatus = null;
            SearchText = null;
            DateFrom = null;
            DateTo = null;
        }
        /// <summary>
        /// Searches this instance.
        /// </summary>
        private void Search()
        {
            var searchRequest = new HazoccLinkRequest
            {
                EndDate = DateTo,
                IncidentSearchText = SearchText,
                IncidentSeverity = SelectedSeverity==null?null:SelectedSeverity.Identifier,
                IncidentStatus = SelectedStatus == null ? null : SelectedStatus.Identifier,
                IncidentType = SelectedType == null ? (SelectedReportType==null?null:SelectedReportType.Identifier) : SelectedType.ImdId,
                StartDate = DateFrom,
                VesselId = (_linkParameter == null || _linkParameter.Request == null)?null: _linkParameter.Request.VesselId
            };
            // Search needs HazoccList to be set; it is only created in RefreshAsync, so searching
            // before a refresh or after Cleanup would fail.
            HazoccList.SearchRequest = searchRequest;
            HazoccList.Refresh();

        }
        /// <summary>
        /// Links the picked hazocc reports.
        /// </summary>
        private void LinkHazocc()
        {
            _ = LinkHazoccAsync();
        }

        /// <summary>
        /// Determines whether this instance can link.
        /// </summary>
        private bool CanLink()
        {
            // Only rows that are both selected and still enabled count; in single-select mode the
            // other rows are disabled, so exactly the chosen row qualifies.
            return HazoccList != null && HazoccList.Any(x => x.IsHazoccSelectionEnable && x.IsSelected);
        }
        /// <summary>
        /// Links the hazocc asynchronous.
        /// </summary>
        private async Task LinkHazoccAsync()
        {
            // Repeats the CanLink test because the command can be invoked while the selection is
            // changing; a null Request also stops every path, even those that only use the
            // callback.
            if (HazoccList != null && HazoccList.Any(x => x.IsHazoccSelectionEnable && x.IsSelected) && Request != null)
            {
                if (_isFinalSave)
                {
                    List<string> hazoccIds = new List<string>();
                    HazoccList.Where(x => x.IsHazoccSelectionEnable && x.IsSelected).ToList().ForEach(y => hazoccIds.Add(y.Identifier));
                    // The save is started without awaiting, so this method returns before the
                    // links are stored; busy state, the success alert and closing happen later
                    // inside the list overload.
                    _ = LinkHazoccAsync(hazoccIds);
                }
                else if(_isCheckModuleAssociationAlreadyExists && IsSingleSelect)
                {
                    var selectedItem = HazoccList.FirstOrDefault(x => x.IsHazoccSelectionEnable && x.IsSelected);
                    // A null identifier reaches the check as null, and the check then answers
                    // true, so the selection is treated as already linked and nothing is handed
                    // back.
                    var exists = await CheckIfItemAlreadyAssociatedInModuleAsync(selectedItem?.Identifier);
                    // When the report is already associated, or the check could not be made, the
                    // dialog stays open and the callback is not invoked.
                    if (!exists)
                    {
                        if (SelectedHazoccsToLink != null)
                        {
                            // The callback receives a lazy query over the list, so it is evaluated
                            // when the caller enumerates it, not at this point.
                            SelectedHazoccsToLink.Invoke(HazoccList.Where(x => x.IsHazoccSelectionEnable && x.IsSelected));
                            CloseAfterSave();
                        }
                    }
                }
                else
                {
                    if (SelectedHazoccsToLink != null)
                    {
                        SelectedHazoccsToLink.Invoke(HazoccList.Where(x => x.IsHazoccSelectionEnable && x.IsSelected));
                        CloseAfterSave();
                    }

                }
            }
        }

        /// <summary>
        /// Checks the component already associated asynchronous.
        /// </summary>
        private async Task<bool> CheckIfItemAlreadyAssociatedInModuleAsync(string imrId)
        {
            // Any missing vessel, report or association type counts as already associated, so
            // without all three values a single-select link with the existence check never goes
            // through.
            if (string.IsNullOrWhiteSpace(_vesselId) ||
               string.IsNullOrWhiteSpace(imrId) || 
               string.IsNullOrWhiteSpace(_sourceTypeId))
                return true;

            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken cancellationToken = CreateCurrentCancelationToken();
            // Starts at true so that a cancelled call, or a null answer from the service, is read
            // as "already associated" and blocks the link.
            bool? result = true;
            var request = new CheckVesModuleAssociationRequest()
            {
                VesselId = _vesselId,
                VlkIdAssociation = _sourceTypeId,
                SelectedItemId = imrId,
                SelectedItemTableName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.IncMan_Reports)
            };
           

            try
            {
                result = await VMService.DataService.SSMarineAPI.CheckIfItemAlreadyAssociatedInModule(request, cancellationToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
           // A null result is also treated as associated; only an explicit false lets the caller
           // link the report.
           return result ?? true; 
        }
        /// <summary>
        /// Links the hazocc asynchronous.
        /// </summary>
        /// <param name="hazoccIds">The hazocc ids.</param>
        private async Task LinkHazoccAsync(List<string> hazoccIds)
        {
            // Mutates the shared Request passed in by the caller, so the caller sees the mapped
            // ids afterwards.
            Request.MappedHazOccs = hazoccIds;
            UpdateResponse<bool> response = null;
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselHazoccService.LinkHazoccSave(Request, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            // A null response means the save was cancelled; the dialog then stays open with no
            // message.
            if (response != null)
            {
                VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Information, "Report linked successfully.");
                // Tells listeners registered with the parent id as token that links changed, so
                // they can reload.
                Messenger.Default.Send<string>("LinkHazocc", _linkParameter.ParentId);

                CloseAfterSave();
                
            }
        }
        #endregion
        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            if (HazoccList != null)
            {
                HazoccList.Cleanup();
                // Setting the property to null raises change notification, so bindings drop the
                // list before the base cleanup runs.
                HazoccList = null;
            }
            _statusLookUp = null;
            _severityLookUp = null;
            _reportTypeLookUp = null;
            _selectedReportType = null;
            _selectedSeverity = null;
            _selectedStatus = null;
            _searchCommand = null;
            _clearCommand = null;
            _linkCommand = null;
            // Dropping the callback releases the caller's delegate so the dialog does not keep the
            // caller alive.
            SelectedHazoccsToLink = null;

            base.Cleanup();
        }
        partial void OnSelectedReportedTypeChanged();

        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }
    }
}
