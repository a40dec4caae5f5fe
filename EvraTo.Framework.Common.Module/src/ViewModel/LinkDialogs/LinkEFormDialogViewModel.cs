/*
 * Drives a dialog where the user picks a vessel's e-form history record and links it. RefreshAsync
 * reads the navigation parameter, loads the vessel header (its name titles the tree root), then
 * builds a three-level tree (vessel, form type, template) from every template page, keeping the
 * newest version of each description. Selecting a tree node reloads the history grid for that
 * node, filtered by form name and dates. The map command either hands the selected row to a caller
 * callback or saves a vessel module association. Search and clear rebuild the tree from the cached
 * template list rather than calling the service again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Data.Enumerations;
using EvraTo.Contracts.DtoClasses;
using VesselModuleAssociationTable = EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable;

namespace EvraTo.Framework.Common.Module.ViewModel.LinkDialogs
{
    public partial class LinkEFormDialogViewModel : BaseNavigationViewModel
    {
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get => _vesselHeaderDetail;
            set => Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
        }
        
        public List<EformTemplateHierarchy> EformTemplateHierarchy
        {
            get => _eformTemplateHierarchy;
            set => Set(() => EformTemplateHierarchy, ref _eformTemplateHierarchy, value);
        }

        public EformTemplateHierarchy SelectedEformTemplate
        {
            get => _selectedEformTemplate;
            set
            {
                Set(() => SelectedEformTemplate, ref _selectedEformTemplate, value);
                if (SelectedEformTemplate != null)
                {
                    // Only leaf nodes built from a template carry "TEMPLATE"; the vessel root and
                    // the type nodes set this to false.
                    IsTemplateNodeSelected = string.Equals(SelectedEformTemplate.Node, "TEMPLATE");
                    // Fire-and-forget. Every change of selection starts a fresh history load that
                    // replaces EformList. Two quick selections can both be in flight, and the
                    // list of the later selection is the one shown.
                    _ = GetEforms();
                }
            }
        }

        public bool IsTemplateNodeSelected
        {
            get => _isTemplateNodeSelected;
            set => Set(() => IsTemplateNodeSelected, ref _isTemplateNodeSelected, value);
        }

        public bool IsTemplateTreeOpen
        {
            get => _isTemplateTreeOpen;
            set => Set(() => IsTemplateTreeOpen, ref _isTemplateTreeOpen, value);
        }

        public SpecialisedObservableCollection<EformHistoryViewModel> EformList
        {
            get => _eformList;
            set => Set(() => EformList, ref _eformList, value);
        }

        public string SearchText
        {
            get => _searchText;
            set
            {
                // Set returns true only when the value really changed, so the search command's
                // CanExecute is re-evaluated only then. The null check covers the case where the
                // view has not yet read SearchCommand, which creates the command lazily.
                if (Set(() => SearchText, ref _searchText, value))
                {
                    if (_searchCommand != null)
                    {
                        _searchCommand.RaiseCanExecuteChanged();
                    }
                }
            }
        }

        public string FormName
        {
            get => _formName;
            set => Set(() => FormName, ref _formName, value);
        }

        public DateTime? FromDate
        {
            get => _fromDate;
            set => Set(() => FromDate, ref _fromDate, value);
        }

        public DateTime? ToDate
        {
            get => _toDate;
            set => Set(() => ToDate, ref _toDate, value);
        }

        /// <summary>
        /// Each command is created on first access and cached in its field. Cleanup nulls these
        /// fields, so a later access builds a new command.
        /// </summary>
        public RelayCommand MapCommand => _mapCommand ?? (_mapCommand = new RelayCommand(MapEform, CanMapEform));
        public RelayCommand SearchCommand => _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
        public RelayCommand SearchFormCommand => _searchFormCommand ?? (_searchFormCommand = new RelayCommand(SearchForm, CanSearchForm));
        public RelayCommand ClearSearchCommand => _clearSearchCommand ?? (_clearSearchCommand = new RelayCommand(ClearSearch, CanClearSearch));

        /// <summary>
        /// Both arguments are the same display text passed to the base navigation view model.
        /// </summary>
        public LinkEFormDialogViewModel() : base("E-Form Hierarchy Explorer", "E-Form Hierarchy Explorer")
        {
        }

        public override async Task RefreshAsync(object parameter)
        {
            // The parameter must be read first because every later step uses the vessel id from
            // it.
            ExtractParameter(parameter);
            // The header is awaited before the tree is built because the root title is "All Forms
            // for " plus the vessel name read here.
            await GetVesselHeaderDetail(_vesselId);
            // LoadEformTemplates is async void and is not awaited, so the next line runs as soon
            // as it reaches its first await. On a first refresh no node is selected yet, so
            // GetEforms returns at once. The history load then starts when the tree code selects
            // the root node.
            LoadEformTemplates();
            await GetEforms();
        }

        //---------- Set existing id's default selection---------
        private void ExistingIdDefaultSelection()
        {
            // Rows whose EformHistoryId is in the caller's list get IsAlreadyLinked true, and
            // every other row gets false. For example, ids {"a","c"} over rows a, b, c mark a and
            // c. A null or empty list leaves the rows untouched.
            if (existingIds != null && existingIds.Any())
            {
                if (EformList != null && EformList.Any())
                {
                    EformList.ForEach(x => x.IsAlreadyLinked = existingIds.Contains(x.EformHistoryId));
                }
            }
        }

        public override void RaiseCommandChanges()
        {
            if (_mapCommand != null)
            {
                // Map's CanExecute depends on the grid's selected row, so it is re-queried here
                // along with the base commands.
                _mapCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        //---------- Fill local data with navigation parameters ---------
        private void ExtractParameter(object parameter)
        {
            // A null parameter, or one of another type, leaves the fields from any earlier refresh
            // as they were.
            if (parameter is null)
                return;
            if (parameter is LinkEFormNavigationParameter param)
            {
                _vesselId = param.VesselId;
                // The "as" cast yields null when the supplied delegate is not an
                // Action<EformHistoryViewModel>. In that case MapEform closes the dialog without
                // calling back.
                OnAfterMapped = param.OnAfterMapped as Action<EformHistoryViewModel>;
                existingIds = param.ExistingIds;
                _sourceDetail = param.VesModuleAssociation;
                _isFinalSave = param.IsFinalSave;
                OnEFormLinked = param.OnFormLinked;
            }
        }

        //---------- Get Vessel header image, name, imo ---------
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            if (VesselHeaderDetail == null)
            {
                // An existing header view model is reused on later refreshes; only its vessel id
                // changes.
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
            // If no vessel detail is returned, _vesselName keeps its earlier value, which is null
            // on a first load. The root title then reads just "All Forms for ".
            if (VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null)
            {
                _vesselName = VesselHeaderDetail.VesselDetail.Name;
            }
        }

        //---------- Get Eform Templates ---------
        private async void LoadEformTemplates()
        {
            AddIsBusy();
            try
            {
                // Only active templates are requested, and every template version comes back, not
                // only the latest per description.
                bool? showActive = true;
                EformTemplatesRequest req = new EformTemplatesRequest { IsActive = showActive, IsLatestTemplateByDescription = false };
                req.VesselId = _vesselId;
                PagedRequest pageReq = new PagedRequest();
                pageReq.PageNumber = 1;
                // A default token can never be cancelled, so these template calls run to
                // completion.
                CancellationToken token = default(CancellationToken);
                var pagedEform = await VMService.DataService.VesselServiceCoreAPI.GetEformTemplatePaged(new CorePagedRequest<EformTemplatesRequest>(pageReq, req), token);
                var request = new EformTemplatesRequest { VesselId = req.VesselId, IsActive = showActive };
                List<EformType> eformsType = await VMService.DataService.VesselServiceCoreAPI.GetEformTypes(request, token);
                // Page 1 is already loaded, so the loop asks for pages 2 through TotalPages and
                // appends each to the first page's Result. With TotalPages = 3 it requests pages 2
                // and 3. The same PagedRequest object is advanced and re-wrapped for each call.
                if (pagedEform != null && pagedEform.TotalPages > 1)
                {
                    while (pagedEform.TotalPages > pageReq.PageNumber)
                    {
                        pageReq.PageNumber++;
                        PagedResponse<List<EformTemplatesResponse>> pagedEformNext = await VMService.DataService.VesselServiceCoreAPI.GetEformTemplatePaged(new CorePagedRequest<EformTemplatesRequest>(pageReq, req), token);
                        if (pagedEformNext != null && pagedEformNext.Result != null && pagedEformNext.Result.Any())
                        {
                            pagedEform.Result.AddRange(pagedEformNext.Result);
                        }
                    }
                }
                if (pagedEform != null && pagedEform.Result != null && pagedEform.Result.Any())
                {
                    // The service responses are copied into EformTemplate objects. Each template
                    // gets its type's description from the separately loaded type list, or an
                    // empty string when no type id matches.
                    _allEformTemplates = pagedEform.Result.Select(x => new EformTemplate
                    {
                        Description = x.Description,
                        EformTemplateId = x.EformTemplateId,
                        EformType = x.EformType,
                        EformTypeId = x.EformTypeId,
                        FormName = x.FormName,
                        Interval = x.Interval,
                        IsActive = x.IsActive,
                        IsActiveSs2 = x.IsActiveSs2,
                        IsDeprecated = x.IsDeprecated,
                        KeyField = x.KeyField,
                        Version = x.Version,
                        TemplateHtmlContent = x.TemplateHtmlContent,
                        EformTypeDescription = eformsType != null && eformsType.Any(y => y.EformTypeId == x.EformTypeId) ? eformsType.FirstOrDefault(z => z.EformTypeId == x.EformTypeId).Description : String.Empty
                    }).ToList();
                }


                // The early return must release the busy flag itself, because the RemoveIsBusy
                // after the try block is skipped by a return.
                if (_allEformTemplates == null || !_allEformTemplates.Any())
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("Cannot locate Eform Templates {0}", string.Empty));
                    RemoveIsBusy();
                    return;
                }
                // Templates are grouped by Description, and only the highest Version of each group
                // is shown. For example, "Checklist" in versions 1 and 3 appears once, as version
                // 3.
                var groupedTemplates = _allEformTemplates.GroupBy(x => x.Description).ToList();

                List<EformTemplate> eformTemplatesForDisplay = new List<EformTemplate>();

                foreach (var groupedTemplate in groupedTemplates)
                {
                    eformTemplatesForDisplay.Add(groupedTemplate.OrderByDescending(o => o.Version).FirstOrDefault());
                }

                // The tree is one expanded root, then one node per (type description, type id)
                // pair sorted by description, then that type's templates sorted by description.
                // This shape is built the same way in GetSampleData, so a change to one needs the
                // same change in the other.
                EformTemplateHierarchy = new List<EformTemplateHierarchy>
                {
                    new EformTemplateHierarchy
                    {
                        // A TYPE node reuses EformTemplateId to carry the type id, which
                        // GetEformHistoryRequest sends as the category filter.
                        Entity = null,
                        EformTemplateId = null,
                        EformDescription = null,
                        EformName = null,
                        TemplateTitle = "All Forms for " + _vesselName,
                        TemplateKeyField = null,
                        Node = "VESSEL",
                        IsNodeExpanded = true,
                        IsActive = true,
                        Children = eformTemplatesForDisplay.GroupBy(x => new { x.EformTypeDescription, x.EformTypeId }).OrderBy(o => o.Key.EformTypeDescription).Select(eformType => new EformTemplateHierarchy
                        {
                            Entity = null,
                            EformTemplateId = eformType.Key.EformTypeId,
                            EformDescription = null,
                            EformName = null,
                            TemplateTitle = eformType.Key.EformTypeDescription,
                            TemplateKeyField = null,
                            Node = "TYPE",
                            IsActive = true,
                            Children = eformType.OrderBy(o => o.Description).Select(template => new EformTemplateHierarchy
                            {
                                Entity = template,
                                EformTemplateId = template.EformTemplateId,
                                EformDescription = template.Description,
                                EformName = template.FormName,
                                TemplateTitle = template.Description,
                                TemplateKeyField = template.KeyField,
                                TemplateInterval = template.Interval,
                                Node = "TEMPLATE",
                                Children = null,
                                IsActive = (groupedTemplates != null && groupedTemplates.FirstOrDefault(g => string.Equals(g.Key, template.Description)) != null
                                           && groupedTemplates.FirstOrDefault(g => g.Key == template.Description).Any(t => t.IsActiveSs2)) 
                            }).ToList()
                        }).ToList()
                    }
                };

                if (EformTemplateHierarchy != null && EformTemplateHierarchy.Any())
                {
                    // Assigning through the property, not the field, is what starts the first
                    // history load for the root node.
                    SelectedEformTemplate = EformTemplateHierarchy.First();
                }
            }
            catch (Exception e)
            {
                // The alert carries the exception message. Execution then falls through to the
                // RemoveIsBusy below, since the catch does not rethrow.
                VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("Cannot locate Eform Templates {0}", e.Message));
            }
            RemoveIsBusy();
        }

        //---------- on template change get forms works ---------
        private async Task GetEforms()
        {
            // Both the search-form command and the setter depend on this guard, because
            // GetEformHistoryRequest reads the selected node's fields.
            if (SelectedEformTemplate == null)
            {
                return;
            }

            // A new collection is published before any service call, so the grid empties at once.
            // Rows from this call go only into this local instance, even if a later call has
            // already replaced EformList.
            var eformList = new SpecialisedObservableCollection<EformHistoryViewModel>();
            EformList = eformList;
            // Every new list must be wired here, or selecting a row would never refresh the map
            // command.
            eformList.OnSelectedItemsChanged = () => OnSelectedItemsChanged();
            PagedRequest pageRequest = new PagedRequest();
            pageRequest.PageNumber = 1;
            try
            {
                AddIsBusy();

                // The request is rebuilt for every page, so the form name and date filters are
                // read again on each page call.
                PagedResponse<List<EformHistory>> pagedData = await VMService.DataService.VesselServiceCoreAPI.GetLatestEformHistoriesPaged(new CorePagedRequest<EformHistoryRequest>(pageRequest, GetEformHistoryRequest()), GetCurrentCancellationToken());
                if (pagedData != null)
                {
                    if (pagedData.TotalPages > 1)
                    {
                        while (pagedData.TotalPages > pageRequest.PageNumber)
                        {
                            pageRequest.PageNumber++;
                            // A failed later page shows one alert and the loop goes on with the
                            // next page, so the grid can end up with only part of the history. A
                            // failure on page 1 goes to the outer catch instead.
                            try
                            {
                                PagedResponse<List<EformHistory>> pagedEformNext = await VMService.DataService.VesselServiceCoreAPI.GetLatestEformHistoriesPaged(new CorePagedRequest<EformHistoryRequest>(pageRequest, GetEformHistoryRequest()), GetCurrentCancellationToken());
                                if (pagedEformNext != null && pagedEformNext.Result != null && pagedEformNext.Result.Any())
                                {
                                    pagedData.Result.AddRange(pagedEformNext.Result);
                                }
                            }
                            catch (Exception)
                            {

                                VMService.DialogService.AlertOnUI(MessageType.Error, "Some history records could not be loaded.");
                            }

                        }
                    }

                    if (pagedData.Result != null && pagedData.Result.Any())
                    {
                        foreach (var eformHistory in pagedData.Result)
                        {
                            eformList.Add(new EformHistoryViewModel(eformHistory, NavigationContext));
                        }

                        if (eformList != null && eformList.Any())
                        {
                            // Root and type nodes have no EformDescription, so their request asks
                            // for latest records only. Every row then has its overdue state
                            // computed. For a template node, only the first returned row gets
                            // SetOverDue.
                            bool islatestRecordsOnly = SelectedEformTemplate != null && string.IsNullOrEmpty(SelectedEformTemplate.EformDescription);

                            if (islatestRecordsOnly)
                            {
                                eformList.ToList().ForEach(x => x.SetOverDue());
                            }
                            else
                            {
                                var lastest = eformList.FirstOrDefault();
                                lastest?.SetOverDue();
                            }
                        }
                    }
                }

                //set existing Id's selection
                ExistingIdDefaultSelection();
            }
            catch (Exception)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "History could not be loaded.");
            }
            finally
            {
                // The finally balances the AddIsBusy above on success, on an empty result and
                // after the error alert.
                RemoveIsBusy();
            }

        }

        //---------- Filter Form history request ---------
        private EformHistoryRequest GetEformHistoryRequest()
        {
            // For a TYPE node, CategoryId holds that type's id; for the root or a template, it
            // holds a single empty string. For example, selecting the root sends [""] with no
            // description and LatestRecordsOnly true. Selecting a template sends [""] with its
            // description and LatestRecordsOnly false.
            return new EformHistoryRequest
            {
               CategoryId = new List<string>() { SelectedEformTemplate.Node == "TYPE" ? SelectedEformTemplate.EformTemplateId : "" },
                TemplateDescription = SelectedEformTemplate.EformDescription,
                VesselId = _vesselId,
                LatestRecordsOnly = string.IsNullOrEmpty(SelectedEformTemplate.EformDescription),
                ShowDue = false,
                ShowOverDue = false,
                ShowNeverDone = false,
                FormName = FormName,
                FromDate = FromDate,
                ToDate = ToDate
            };
        }

        //---------- Map command CanExecute ---------
        private bool CanMapEform() => EformList != null && EformList.Any() && EformList.SelectedItem != null;

        //---------- Map command ---------
        private void MapEform()
        {
            // The association is saved here only when the caller asked for a final save and passed
            // the source record. In every other case the row is handed back to the caller, and the
            // dialog closes without any save.
            if (_isFinalSave && _sourceDetail != null)
            {
                // Fire-and-forget: MapEformAsync closes the dialog itself, and only after a save
                // that affected records.
                _ = MapEformAsync();
            }
            else
            {
                if (OnAfterMapped != null)
                {
                    OnAfterMapped?.Invoke(EformList.SelectedItem);
                }

                // On this path the dialog closes whether or not a callback was supplied.
                CloseAfterSave();
            }
        }

        //---------- Save add record ---------
        private async Task MapEformAsync()
        {               
            // The selected row is read when the request is built. CanMapEform keeps this command
            // disabled while no row is selected.
            AddIsBusy();
            CancellationToken cancelToken = GetCurrentCancellationToken();
            var request = new VesselModuleAssociationRequest()
            {
                SourcePkId = _sourceDetail.SourceId,
                ModuleAssociations = new List<EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail>
                {
                    new EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail()
                    {
                        // The single association links the caller's source record (its SourceId,
                        // association type and name) to the selected e-form history record.
                        // RelatedTo is the key value of the EFormHistory table entry.
                        VesId = _vesselId,
                        AssociationTypeId = _sourceDetail.AssociationTypeId,
                        SourceName = _sourceDetail.SourceName,
                        RelatedTo = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(VesselModuleAssociationTable.EFormHistory),
                        RelatedId = EformList.SelectedItem.EformHistoryId,
                        IsDeleted = false
                    }
                }
            };

            // Response stays null when the call is cancelled or throws, which keeps the dialog
            // open below.
            UpdateResponse<bool> response = null;
            try
            {
                response = await VMService.DataService.SSMarineAPI.SaveVesselModuleAssociationMapping(request, cancelToken);               
            }
            catch (OperationCanceledException)
            {
                
            }
            catch (Exception e)
            {
                // A cancellation goes to the empty catch above and shows nothing; any other
                // failure is reported here with its message.
                VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("E-Form could not be linked. {0}", e.Message));
            }
            finally
            {
                RemoveIsBusy();
            }
            // Only a save that reports at least one affected record notifies the caller with true
            // and closes. Zero or null leaves the dialog open and the selection intact.
            if (response?.RecordsAffected > 0)
            {             
                 if (OnEFormLinked != null)
                {
                    OnEFormLinked?.Invoke(true);
                }

                 CloseAfterSave();
            }
        }

        //---------- Search bar CanExecute ---------
        private bool CanSearch() => !string.IsNullOrWhiteSpace(SearchText);

        //---------- Search bar method ---------
        private void Search()
        {
            // Search works on the cached template list, so it does nothing until
            // LoadEformTemplates has filled it.
            if (_allEformTemplates == null)
            {
                return;
            }
            // A fresh, fully expanded tree is built before filtering because FilterCollection
            // replaces the Children lists of the nodes it is given.
            EformTemplateHierarchy = new List<EformTemplateHierarchy>(FilterCollection(GetSampleData(true), SearchText));
            if (EformTemplateHierarchy != null && EformTemplateHierarchy.Any())
            {
                // Selecting the root of the filtered tree reloads the history grid through the
                // setter.
                SelectedEformTemplate = EformTemplateHierarchy.FirstOrDefault();
            }
        }

        //---------- Form search: reloads the history with the form name and date filters ---------
        private async void SearchForm()
        {
            // The form name and date filters live only in the history request, so applying them
            // means reloading the grid for the current node.
            await GetEforms();
        }

        /// <summary>
        /// A selected node is required because GetEformHistoryRequest reads its fields.
        /// </summary>
        private bool CanSearchForm() => SelectedEformTemplate != null;

        /// <summary>
        /// Clear is enabled when any one of the tree search text, form name or either date is set.
        /// </summary>
        private bool CanClearSearch() => !string.IsNullOrWhiteSpace(SearchText) || !string.IsNullOrWhiteSpace(FormName) || FromDate.HasValue || ToDate.HasValue;

        //---------- The selected row decides whether a form can be mapped ---------
        private void OnSelectedItemsChanged()
        {
            // This runs from the list's OnSelectedItemsChanged callback, wired in GetEforms.
            RaiseCommandChanges();
        }

        //---------- Search bar Sample Data ---------
        private ObservableCollection<EformTemplateHierarchy> GetSampleData(bool isExpandAll)
        {
            // The tree is rebuilt from _allEformTemplates each time, with the same
            // newest-version-per-description rule used by LoadEformTemplates. The isExpandAll flag
            // sets the expansion of type and template nodes; the root is always expanded.
            var groupedTemplates = _allEformTemplates.GroupBy(x => x.Description).ToList();

            List<EformTemplate> eformTemplatesForDisplay = new List<EformTemplate>();

            foreach (var groupedTemplate in groupedTemplates)
            {
                eformTemplatesForDisplay.Add(groupedTemplate.OrderByDescending(o => o.Version).FirstOrDefault());
            }

            var eFormCategory = new List<EformTemplateHierarchy>
            {
                new EformTemplateHierarchy
                {
                    Entity = null,
                    EformTemplateId = null,
                    EformDescription = null,
                    EformName = null,
                    TemplateTitle = "All Forms for " + _vesselName,
                    TemplateKeyField = null,
                    Node = "VESSEL",
                    IsNodeExpanded = true,
                    IsActive = true,
                    Children = eformTemplatesForDisplay.GroupBy(x => new { x.EformTypeDescription, x.EformTypeId }).OrderBy(o => o.Key.EformTypeDescription).Select(eformType => new EformTemplateHierarchy
                    {
                        Entity = null,
                        EformTemplateId = eformType.Key.EformTypeId,
                        EformDescription = null,
                        EformName = null,
                        TemplateTitle = eformType.Key.EformTypeDescription,
                        TemplateKeyField = null,
                        Node = "TYPE",
                        IsNodeExpanded = isExpandAll,
                        IsActive = true,
                        Children = eformType.OrderBy(o => o.Description).Select(template => new EformTemplateHierarchy
                        {
                            Entity = template,
                            EformTemplateId = template.EformTemplateId,
                            EformDescription = template.Description,
                            EformName = template.FormName,
                            TemplateTitle = template.Description,
                            TemplateKeyField = template.KeyField,
                            TemplateInterval = template.Interval,
                            Node = "TEMPLATE",
                            IsNodeExpanded = isExpandAll,
                            Children = null,
                            IsActive = (groupedTemplates != null && groupedTemplates.FirstOrDefault(g =>string.Equals(g.Key,template.Description))!=null
                                       && groupedTemplates.FirstOrDefault(g => g.Key == template.Description).Any(t => t.IsActiveSs2))
                        }).ToList()
                    }).ToList()
                }
            };

            ObservableCollection<EformTemplateHierarchy> all = new ObservableCollection<EformTemplateHierarchy>(eFormCategory);
            return all;
        }

        private ObservableCollection<EformTemplateHierarchy> FilterCollection(ObservableCollection<EformTemplateHierarchy> collection, string filterText)
        {

            ObservableCollection<EformTemplateHierarchy> filteredCollection = null;
            //make string to lower
            filterText = !string.IsNullOrWhiteSpace(filterText) ? filterText.ToLower() : filterText;

            if (collection != null && collection.Any())
            {
                // The result is null when there is no VESSEL root or the root has no type nodes.
                var rootNode = collection.FirstOrDefault(x => string.Equals(x.Node, "VESSEL"));

                if (rootNode != null && rootNode.Children != null && rootNode.Children.Any())
                {
                    //for each root node get Children or you can say TYPE children
                    foreach (var type in rootNode.Children)
                    {
                        // A type keeps only the templates whose title contains the text. A type
                        // with no match gets null children and is then dropped from the root. For
                        // example, "chk" keeps "Safety Chk" under its type and removes every type
                        // without a matching title.
                        if (type.Children != null && type.Children.Any(x => x.TemplateTitle != null && x.TemplateTitle.ToLower().Contains(filterText)))
                        {
                            type.Children = new List<EformTemplateHierarchy>(type.Children.Where(x => x.TemplateTitle != null && x.TemplateTitle.ToLower().Contains(filterText)));
                        }
                        else
                        {
                            type.Children = null;
                        }
                    }

                    // The root itself is always kept, even when no type matches and its children
                    // list ends up empty.
                    rootNode.Children = new List<EformTemplateHierarchy>(rootNode.Children.ToList().Where(x => x.Children != null && x.Children.Any()));

                    filteredCollection = new ObservableCollection<EformTemplateHierarchy>(collection);
                }
            }

            return filteredCollection;
        }

        //---------- Search clear ---------
        private void ClearSearch()
        {
            // Clearing SearchText through its property also refreshes the search command's
            // CanExecute.
            SearchText = null;
            FormName = null;
            FromDate = null;
            ToDate = null;
            // When templates never loaded, only the filter values are reset and the tree is left
            // as it is.
            if (_allEformTemplates == null)
            {
                return;
            }
            // The rebuilt tree has its type nodes collapsed, unlike the expanded tree that Search
            // builds.
            EformTemplateHierarchy = new List<EformTemplateHierarchy>(GetSampleData(false));
            if (EformTemplateHierarchy != null && EformTemplateHierarchy.Any())
            {
                // Selecting the root reloads history with the now cleared form name and dates.
                SelectedEformTemplate = EformTemplateHierarchy.FirstOrDefault();
            }
        }

        public override void Cleanup()
        {
            // Owned child view models get their own Cleanup before being dropped; the tree, the
            // selection and the commands are only released.
            if (_eformTemplateHierarchy != null)
            {
                _eformTemplateHierarchy = null;
            }

            if (_selectedEformTemplate != null)
            {
                _selectedEformTemplate = null;
            }

            if (_eformList != null)
            {
                // The list holds EformHistoryViewModel rows, which are released through the
                // collection's Cleanup.
                _eformList.Cleanup();
                _eformList = null;
            }

            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_mapCommand != null)
            {
                _mapCommand = null;
            }

            if (_searchCommand != null)
            {
                _searchCommand = null;
            }

            if (_searchFormCommand != null)
            {
                _searchFormCommand = null;
            }

            if (_clearSearchCommand != null)
            {
                _clearSearchCommand = null;
            }
        }

        /// <summary>
        /// Set from the navigation parameter. It receives the selected row when the dialog links
        /// without a final save.
        /// </summary>
        public Action<EformHistoryViewModel> OnAfterMapped;
        /// <summary>
        /// Called with true only after a final save reports affected records.
        /// </summary>
        public Action<bool> OnEFormLinked;

        #region Private Field declaration
        private string _vesselId;
        private string _vesselName;
        /// <summary>
        /// Every version of every active template from the last load. Search and clear rebuild the
        /// tree from this cache.
        /// </summary>
        private List<EformTemplate> _allEformTemplates;
        private bool _isFinalSave;
        private EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail _sourceDetail;
        /// <summary>
        /// History ids the caller has already linked, used to flag matching rows after each load.
        /// </summary>
        private List<string> existingIds;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private List<EformTemplateHierarchy> _eformTemplateHierarchy;
        private EformTemplateHierarchy _selectedEformTemplate;
        private bool _isTemplateNodeSelected;
        private SpecialisedObservableCollection<EformHistoryViewModel> _eformList;
        private string _searchText;
        /// <summary>
        /// The template tree starts open.
        /// </summary>
        private bool _isTemplateTreeOpen = true;
        private string _formName;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        #endregion Private Field declaration

        #region Command Section

        private RelayCommand _mapCommand;
        private RelayCommand _searchCommand;
        private RelayCommand _searchFormCommand;
        private RelayCommand _clearSearchCommand;
        #endregion Command Section

        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                // Only the field changes here: nothing reloads, and the next RefreshAsync
                // overwrites it from the navigation parameter.
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }
    }
}
