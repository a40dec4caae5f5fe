/*
 * Backs a details tab for creating, editing or copying a crew compliance template, with
 * multi-select dropdowns for vessel types, vessel management types, crew ranks and owner
 * companies, plus a country list for the flag. Refresh first loads those lookups in parallel, then
 * loads an existing template by id or builds a blank one. In edit mode the template's stored
 * association ids are mapped onto the dropdown items' IsSelected values. In copy mode the template
 * keeps its contents but loses its id, name, description and notes. Dropdown items are built with
 * OnItemSelectionChanged as their callback, and that method marks the tab dirty unless
 * _isIntialising is set, recounts selections and calls the owner's command-refresh action, which
 * TemplateDetails property changes also reach.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.CrewCompliance;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.Data;
using EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper;
using static EvraTo.Framework.Common.Module.Helper.Crew.EnumMetadataCache.EnumMetadataExtensions;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.CrewComplianceTemplateMaintainer.Details
{
    /// <summary>
    /// The generic argument is the summary row handed to Refresh, whose TemplateId chooses between
    /// loading an existing template and starting a new one.
    /// </summary>
    public class NewAddEditComplianceTemplateDetailsViewModel : TabItemViewModel<ComplianceTemplateSummaryViewModel>
    {
        #region Data Members
        /// <summary>
        /// Owner-supplied callback, reached only through RaiseCommandChanges after any dropdown
        /// selection change or TemplateDetails property change; Cleanup nulls it so nothing is
        /// invoked after teardown.
        /// </summary>
        private Action _raiseCommandChanges;

        /// <summary>
        /// While true, OnItemSelectionChanged skips AddIsDirty, so programmatic selection during
        /// lookup loading and template mapping does not count as a user edit; counts and command
        /// refresh still run.
        /// </summary>
        private bool _isIntialising;

        SpecialisedObservableCollection<SearchableDropDownItem> _vesselTypes;
        SpecialisedObservableCollection<SearchableDropDownItem> _vesselManOffTypes;
        SpecialisedObservableCollection<SearchableDropDownItem> _crewRankList;
        SpecialisedObservableCollection<SearchableDropDownItem> _ownerList;
        ComplianceTemplateMaintainerDetailsEntityViewModel _templateDetails;
        List<Lookup> _countries;
        Lookup _selectedFlag;

        /// <summary>
        /// Chooses the copy branch in SetComplianceTemplateDetailsAsync, where identity fields are
        /// blanked and the stored associations are not mapped onto the dropdowns.
        /// </summary>
        private bool _isForCopy;
        private string _templateName;
        /// <summary>
        /// The four All flags mirror the template's select-all settings; their setters push the new
        /// value onto every item of the matching list.
        /// </summary>
        private bool _isVTYAll;
        private bool _isVMOAll;
        private bool _isAllRank;
        private bool _isAllOwner;
        #endregion

        #region Properties
        public SpecialisedObservableCollection<SearchableDropDownItem> VesselTypes
        {
            get { return _vesselTypes; }
            set { Set(() => VesselTypes, ref _vesselTypes, value); }
        }
        public SpecialisedObservableCollection<SearchableDropDownItem> VesselManOffTypes
        {
            get { return _vesselManOffTypes; }
            set { Set(() => VesselManOffTypes, ref _vesselManOffTypes, value); }
        }
        public SpecialisedObservableCollection<SearchableDropDownItem> CrewRankList
        {
            get { return _crewRankList; }
            set { Set(() => CrewRankList, ref _crewRankList, value); }
        }
        public SpecialisedObservableCollection<SearchableDropDownItem> OwnerList
        {
            get { return _ownerList; }
            set { Set(() => OwnerList, ref _ownerList, value); }
        }
        public ComplianceTemplateMaintainerDetailsEntityViewModel TemplateDetails
        {
            get { return _templateDetails; }
            set { Set(() => TemplateDetails, ref _templateDetails, value); }
        }
        public List<Lookup> Countries
        {
            get { return _countries; }
            set { Set(() => Countries, ref _countries, value); }
        }
        public Lookup SelectedFlag
        {
            get { return _selectedFlag; }
            set
            {
                // Set returns true only when the value actually changed, so TemplateFlag is
                // written only on a real change and only once TemplateDetails exists; a null
                // lookup clears TemplateFlag.
                if (Set(() => SelectedFlag, ref _selectedFlag, value)
                    && TemplateDetails != null)
                {
                    TemplateDetails.TemplateFlag = value?.Identifier;
                    RaisePropertyChanged(nameof(SelectedFlag));
                }
            }
        }

        public bool IsForCopy
        {
            get
            {
                return _isForCopy;
            }
            set
            {
                Set(() => IsForCopy, ref _isForCopy, value);

            }
        }

        public string TemplateName
        {
            get
            {
                return _templateName;
            }
            set
            {
                Set(() => TemplateName, ref _templateName, value);
            }
        }

        public bool IsVTYAll
        {
            get
            {
                return _isVTYAll;
            }
            set
            {
                // Runs only when the flag changes; ToList snapshots the collection before
                // iterating, and every item's IsSelected is overwritten, so checking selects all
                // items and unchecking clears any individual choices.
                if (Set(() => IsVTYAll, ref _isVTYAll, value))
                {
                    if (VesselTypes != null && VesselTypes.Any())
                    {
                        VesselTypes.ToList().ForEach(x => x.IsSelected = value);
                    }
                }
            }
        }
        public bool IsVMOAll
        {
            get
            {
                return _isVMOAll;
            }
            set
            {
                if (Set(() => IsVMOAll, ref _isVMOAll, value))
                {
                    if (VesselManOffTypes != null && VesselManOffTypes.Any())
                    {
                        VesselManOffTypes.ToList().ForEach(x => x.IsSelected = value);
                    }
                }
            }
        }
        public bool IsAllRank
        {
            get
            {
                return _isAllRank;
            }
            set
            {
                if (Set(() => IsAllRank, ref _isAllRank, value))
                {
                    if (CrewRankList != null && CrewRankList.Any())
                    {
                        CrewRankList.ToList().ForEach(x => x.IsSelected = value);
                    }
                }
            }
        }
        public bool IsAllOwner
        {
            get
            {
                return _isAllOwner;
            }
            set
            {
                if (Set(() => IsAllOwner, ref _isAllOwner, value))
                {
                    if (OwnerList != null && OwnerList.Any())
                    {
                        OwnerList.ToList().ForEach(x => x.IsSelected = value);
                    }
                }
            }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// isForCopy goes through the property setter so binding targets are notified; the callback
        /// is stored for RaiseCommandChanges.
        /// </summary>
        public NewAddEditComplianceTemplateDetailsViewModel(
            INavigationContext navigation,
            bool isForCopy,
            Action raiseCommandChanges)
            : base(navigation, "DETAILS", true, false)
        {
            IsForCopy = isForCopy;
            _raiseCommandChanges = raiseCommandChanges;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Clears TemplateDetails before fetching, so bindings show no template while the request
        /// runs. A cancelled request is swallowed and leaves the result null, and then nothing is
        /// built; the busy counter is always released in finally.
        /// </summary>
        private async Task SetComplianceTemplateDetailsAsync(string templateId, CancellationToken token)
        {
            TemplateDetails = null;
            AddIsBusy();
            ComplianceTemplateMaintainerDetails templateMaintainerDetails = null;
            try
            {
                templateMaintainerDetails = await VMService.DataService.ComplianceAPI.GetTemplateDetailsById(templateId, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            
            if (templateMaintainerDetails != null)
            {
                if (!_isForCopy)
                {
                    // Mapping sets the All flags and item selections, each of which would
                    // otherwise mark the tab dirty through OnItemSelectionChanged.
                    _isIntialising = true;
                    // mapping
                    InitialiseMappedValues(templateMaintainerDetails);
                    _isIntialising = false;
                }
                else
                {
                    // The original name is kept in TemplateName before the identity fields are
                    // nulled, so the entity view model built below holds the copied contents
                    // without id, name, description or notes.
                    TemplateName = templateMaintainerDetails.TemplateName;

                    templateMaintainerDetails.TemplateId = null;
                    templateMaintainerDetails.TemplateName = null;
                    templateMaintainerDetails.TemplateDescription = null;
                    templateMaintainerDetails.TemplateNotes = null;
                }

                TemplateDetails = new ComplianceTemplateMaintainerDetailsEntityViewModel(templateMaintainerDetails, NavigationContext);
                // The handler is attached to each new instance; Cleanup detaches it from whichever
                // instance is current at teardown.
                TemplateDetails.PropertyChanged += TemplateDetails_PropertyChanged;
            }
        }

        /// <summary>
        /// Sets the All flags first and then rewrites every item with SetSelection. The second step
        /// is needed because a flag that is already false does not run its setter loop. Example:
        /// IsVTYAll false, VtyIds ["A","C"], items A, B, C gives A and C selected and B cleared. A
        /// missing association object yields false flags and every item in that list deselected.
        /// </summary>
        private void InitialiseMappedValues(ComplianceTemplateMaintainerDetails templateDetails)
        {
            var autoAssociation = templateDetails.AutoAssociation;
            var crewAssociation = templateDetails.CrewAutoAssociation;

            IsVMOAll = autoAssociation != null ? autoAssociation.IsVMOAll : false;
            IsVTYAll = autoAssociation != null ? autoAssociation.IsVTYAll : false;
            IsAllRank = crewAssociation != null ? crewAssociation.IsRankAll : false;
            IsAllOwner = crewAssociation != null ? crewAssociation.IsOwnerAll : false;

            // These calls rely on Refresh having loaded the lookup lists first; a list that is
            // still null is skipped, so its selections are never mapped.
            SetSelection(VesselTypes, IsVTYAll, autoAssociation?.VtyIds);
            SetSelection(VesselManOffTypes, IsVMOAll, autoAssociation?.VmoIds);
            SetSelection(CrewRankList, IsAllRank, crewAssociation?.RankIds);
            SetSelection(OwnerList, IsAllOwner, crewAssociation?.OwnerIds);
        }

        private void SetSelection(
            IEnumerable<SearchableDropDownItem> items,
            bool selectAll,
            IEnumerable<string> selectedIds)
        {
            // An item is selected when selectAll is true or its Identifier appears in selectedIds.
            // Null items do nothing, and null selectedIds counts as no match. Contains scans the
            // sequence once for each item.
            items?.ForEach(x => x.IsSelected = selectAll || (selectedIds?.Contains(x.Identifier) ?? false));
        }

        private void TemplateDetails_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        private Task InitLookupsAsync(CancellationToken token)
        {
            // The five fetches run concurrently. Each swallows cancellation, so this completes
            // even if some lists stay unloaded; other exceptions surface through WhenAll.
            return Task.WhenAll(
                FetchVesselTypesAsync(token),
                GetCrewRankAsync(token),
                GetCompaniesAsync(token),
                FetchVesselManOffTypesAsync(token),
                GetCountries(token));
        }
        /// <summary>
        /// Fetches only while VesselTypes is null; a null or empty response leaves it null, so a
        /// later Refresh tries again.
        /// </summary>
        private async Task FetchVesselTypesAsync(CancellationToken token)
        {
            if (VesselTypes == null)
            {
                List<Lookup> response = null;

                AddIsBusy();
                try
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.GetVesselType(token);
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }

                if (response != null && response.Any())
                {
                    VesselTypes = new SpecialisedObservableCollection<SearchableDropDownItem>(response.Select(x => new SearchableDropDownItem(OnItemSelectionChanged)
                    {
                        Identifier = x.Identifier,
                        Description = x.Description,
                        LongDescription = x.LongDescription
                    }).ToList());
                }
            }
        }
        /// <summary>
        /// The guard checks for a non-empty list, so an empty collection is fetched again. Ranks
        /// are gathered from a paged search through the shared helper with a page size of 1000.
        /// </summary>
        public async Task GetCrewRankAsync(CancellationToken token)
        {

            if (CrewRankList != null && CrewRankList.Any())
                return;

            List<SearchCrewRankResponse> response = null;
            AddIsBusy();
            try
            {
                // The helper issues paged requests through the lambda and returns the combined
                // items as a single list.
                response = await SharedFunctions.GetTotalItemsByPagedServiceAsync<SearchCrewRankResponse>(
                    1000,
                    pageRequest =>
                    VMService.DataService.CrewingDataserviceAPI.SearchCrewRankPaged(
                        new CorePagedRequest<SearchCrewRankRequest>(pageRequest, new SearchCrewRankRequest()), token));
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
                CrewRankList = new SpecialisedObservableCollection<SearchableDropDownItem>(response.Select(x
                       => new SearchableDropDownItem(OnItemSelectionChanged)
                       {
                           Identifier = x.RankId,
                           Description = x.RankDescription
                       }).ToList());
            }
        }

        /// <summary>
        /// Same pattern as GetCrewRankAsync, but the search is limited to the company type whose
        /// cached key belongs to CompanyTypeEnum.Owner.
        /// </summary>
        public async Task GetCompaniesAsync(CancellationToken token)
        {

            if (OwnerList != null && OwnerList.Any())
                return;

            List<CompanySearchResponse> response = null;

            AddIsBusy();
            try
            {
                // Each page request is wrapped with the same owner-type filter, so every page uses
                // identical search criteria.
                response = await SharedFunctions.GetTotalItemsByPagedServiceAsync(
                    1000,
                    pageRequest => VMService.DataService.ShipsureMaintainerService.SearchCompaniesPaged(
                        new SearchCompaniesPagedRequest()
                        {
                            PageRequest = pageRequest,
                            SearchRequest = new CompanySearchRequest()
                            {
                                CompanyTypeIds = new List<string> { Common.Module.Helper.Crew.
                                EnumMetadataCache.EnumMetadataExtensions.GetCachedKey(CompanyTypeEnum.Owner) },
                            },
                        },
                        token));
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
                OwnerList = new SpecialisedObservableCollection<SearchableDropDownItem>(response.Select(x => new SearchableDropDownItem(OnItemSelectionChanged)
                {
                    Identifier = x.CompanyId,
                    Description = x.CompanyName,
                }).ToList());
            }
        }
        /// <summary>
        /// Like FetchVesselTypesAsync, it is guarded by null only, and a null or empty response
        /// leaves the list null for a retry.
        /// </summary>
        private async Task FetchVesselManOffTypesAsync(CancellationToken token)
        {
            if (VesselManOffTypes == null)
            {
                List<VesselManagementType> response = null;
                AddIsBusy();
                try
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.GetManagementType(token);
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }

                if (response != null && response.Any())
                {
                    VesselManOffTypes = new SpecialisedObservableCollection<SearchableDropDownItem>(response.Select(x => new SearchableDropDownItem(OnItemSelectionChanged)
                    {
                        Identifier = x.ManagementTypeId,
                        Description = x.ManagementType,
                    }).ToList());
                }
            }
        }

        /// <summary>
        /// This fetch does not touch the busy counter. Any non-null result is stored, including an
        /// empty list, and that stops later refetches; only cancellation is caught.
        /// </summary>
        private async Task GetCountries(CancellationToken cancelToken)
        {
            if (Countries == null)
            {
                try
                {
                    Countries = await VMService.DataService.SSSharedAPI.GetCountriesForLookup("", "", false, cancelToken);
                }
                catch (OperationCanceledException)
                {

                }
            }
        }

        /// <summary>
        /// Recomputes SelectedItemCount for all four lists rather than only the changed one,
        /// because a single call cannot tell which list raised it; lists that are null or empty are
        /// skipped.
        /// </summary>
        private void OnItemSelectionChanged()
        {
            if (!_isIntialising)
            {
                AddIsDirty();
            }

            if (VesselTypes != null && VesselTypes.Any())
            {
                VesselTypes.SelectedItemCount = VesselTypes.Count(x => x.IsSelected);
            }
            if (VesselManOffTypes != null && VesselManOffTypes.Any())
            {
                VesselManOffTypes.SelectedItemCount = VesselManOffTypes.Count(x => x.IsSelected);
            }
            if (CrewRankList != null && CrewRankList.Any())
            {
                CrewRankList.SelectedItemCount = CrewRankList.Count(x => x.IsSelected);
            }
            if (OwnerList != null && OwnerList.Any())
            {
                OwnerList.SelectedItemCount = OwnerList.Count(x => x.IsSelected);
            }
            

            // Lets the owner re-evaluate command availability after every selection change,
            // including those made during initialisation.
            RaiseCommandChanges();
        }

        private void RaiseCommandChanges()
        {
            if (_raiseCommandChanges != null)
            {
                _raiseCommandChanges();
            }
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// Lookups are awaited before the template is loaded, because mapping marks items in those
        /// lists. The token passed on is default, which never signals cancellation. base.Refresh
        /// runs last, once data is in place.
        /// </summary>
        public async override void Refresh(ComplianceTemplateSummaryViewModel parameter)
        {
            ReleaseCurrentCancelationToken();

            CancellationToken token = default;
            // Items created while the lookups load must not mark the tab dirty.
            _isIntialising = true;
            await InitLookupsAsync(token);
            _isIntialising = false;

            // A missing parameter or a blank TemplateId means create mode, which gets a fresh
            // entity with the same change handler attached.
            if (parameter != null && !string.IsNullOrWhiteSpace(parameter.TemplateId))
            {
                await SetComplianceTemplateDetailsAsync(parameter.TemplateId, token);
            }
            else
            {
                // create
                TemplateDetails = new ComplianceTemplateMaintainerDetailsEntityViewModel(NavigationContext);
                TemplateDetails.PropertyChanged += TemplateDetails_PropertyChanged;
            }

            base.Refresh(parameter);
        }

        /// <summary>
        /// Fields are cleared directly instead of through the property setters, so no change
        /// notifications are raised during teardown.
        /// </summary>
        public override void Cleanup()
        {
            _selectedFlag = null;
            if (_vesselTypes != null)
            { _vesselTypes.Cleanup(); _vesselTypes = null; }
            if (_vesselManOffTypes != null)
            { _vesselManOffTypes.Cleanup(); _vesselManOffTypes = null; }
            if (_ownerList != null)
            { _ownerList.Cleanup(); _ownerList = null; }
            if (_crewRankList != null)
            { _crewRankList.Cleanup(); _crewRankList = null; }
            // Countries is a plain List, so it is cleared instead of cleaned up like the
            // observable collections.
            if (_countries != null)
            { _countries.Clear(); _countries = null; }
            if (_templateDetails != null)
            {
                // The handler is detached before cleanup so the entity no longer refers back to
                // this view model.
                _templateDetails.PropertyChanged -= TemplateDetails_PropertyChanged;
                _templateDetails.Cleanup(); _templateDetails = null;
            }

            _raiseCommandChanges = null;
            base.Cleanup();
        }
        #endregion
    }
}
