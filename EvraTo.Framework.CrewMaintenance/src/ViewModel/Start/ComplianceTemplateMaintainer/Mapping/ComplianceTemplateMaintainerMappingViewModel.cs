/*
 * Drives a tab that shows a compliance template as a grid, with one row per document and one
 * dynamically generated column per rank, each cell holding a compliance value. Refresh loads the
 * template's mappings by id, building the rank columns first so that each document row can create
 * one cell per column. The document and rank filter dialogs report back through
 * UpdateDocumentTypeIdFilter and UpdateRankTypeIdFilter, which compare the new selection with the
 * ids already in the grid to add or remove rows and columns. Cells on removed rows and columns are
 * kept in DeletedCells, so that GetComplianceTemplateMappingsForSave can send them along with the
 * dirty cells. Editing a cell opens a popup whose close callback writes the chosen value back into
 * the matching cell.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ObjectBuilder2;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Crew;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper;
using static EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data.Enumerations;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data;
using DataContracts = EvraTo.DataServices.Shared.Contracts.Common;
using GridView = EvraTo.Framework.Common.Module.Helper.Data.Interface.GridView;
using UiData = EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ComplianceTemplateMaintainer.Mapping
{
    /// <summary>
    /// Tab view model whose refresh parameter is the template summary; only its TemplateId and
    /// IsCore are read here.
    /// </summary>
    public class ComplianceTemplateMaintainerMappingViewModel : TabItemViewModel<ComplianceTemplateSummaryViewModel>
    {
        /// <summary>
        /// The "MAPPING" string and initialiseChildObject flag go straight to the base tab class;
        /// nothing else happens in the constructor.
        /// </summary>
        public ComplianceTemplateMaintainerMappingViewModel(INavigationContext navigationContext) : base(navigationContext, "MAPPING", initialiseChildObject: true)
        {
        }

        private bool _isViewOnly;
        public bool IsViewOnly
        {
            get => _isViewOnly;
            set => Set(() => IsViewOnly, ref _isViewOnly, value);
        }
        private bool _isCoreTemplate;
        /// <summary>
        /// Copied from the summary's IsCore in Refresh, and only after the mappings have finished
        /// loading.
        /// </summary>
        public bool IsCoreTemplate
        {
            get => _isCoreTemplate;
            set => Set(() => IsCoreTemplate, ref _isCoreTemplate, value);
        }

        private SpecialisedObservableCollection<ComplianceTemplateMaintainerMappingDocumentDetailsViewModel> _mappedItemsList;
        /// <summary>
        /// Grid rows, one per document. Each row's MappedItems is indexed by a column ID, so every
        /// cell belongs to one row and one rank column.
        /// </summary>
        public SpecialisedObservableCollection<ComplianceTemplateMaintainerMappingDocumentDetailsViewModel> MappedItemsList
        {
            get => _mappedItemsList;
            set => Set(() => MappedItemsList, ref _mappedItemsList, value);
        }

        private ObservableCollection<GridView.IDataColumn<UiData.CrewCompliance.ComplianceTemplateMaintainerRankDynamicColumnDetails>> _dynamicColumnList;
        /// <summary>
        /// Rank columns of the grid. Each column's Entity carries its RankId, which RemoveColumn
        /// uses to find the column again.
        /// </summary>
        public ObservableCollection<GridView.IDataColumn<UiData.CrewCompliance.ComplianceTemplateMaintainerRankDynamicColumnDetails>> DynamicColumnList
        {
            get => _dynamicColumnList;
            set => Set(() => DynamicColumnList, ref _dynamicColumnList, value);
        }

        private SpecialisedObservableCollection<string> _selectedDocumentsId;
        /// <summary>
        /// Document ids passed to the document filter dialog as its current selection; filled from
        /// the loaded document details.
        /// </summary>
        public SpecialisedObservableCollection<string> SelectedDocumentsId
        {
            get => _selectedDocumentsId;
            set
            {
                if (Set(() => SelectedDocumentsId, ref _selectedDocumentsId, value)) RaisePropertyChanged(nameof(SelectedDocumentsId));
            }
        }

        private SpecialisedObservableCollection<string> _selectedRankId;
        /// <summary>
        /// Rank ids passed to the rank filter dialog as its current selection; filled from the
        /// loaded rank column details.
        /// </summary>
        public SpecialisedObservableCollection<string> SelectedRankId 
        {
            get => _selectedRankId;
            set
            {
                if (Set(() => SelectedRankId, ref _selectedRankId, value)) RaisePropertyChanged(nameof(SelectedRankId));
            }
        }

        private List<ComplianceEquivalenceDocumentResponse> _equivalenceDocumentList;
        /// <summary>
        /// Filled by GetEquivalenceDocumentList, which assigns the backing field directly and then
        /// raises the change notification itself.
        /// </summary>
        public List<ComplianceEquivalenceDocumentResponse> EquivalenceDocumentList
        {
            get => _equivalenceDocumentList;
            set => Set(() => EquivalenceDocumentList, ref _equivalenceDocumentList, value);
        }

        private SpecialisedObservableCollection<ITreeNode<ComplianceCoverageDocumentResponseViewModel>> _coverageDocumentList;
        /// <summary>
        /// Root nodes of the coverage document tree built by GetCoverageDocumentList; children are
        /// nested inside each node rather than listed here.
        /// </summary>
        public SpecialisedObservableCollection<ITreeNode<ComplianceCoverageDocumentResponseViewModel>> CoverageDocumentList
        {
            get => _coverageDocumentList;
            set
            {
                if (Set(() => CoverageDocumentList, ref _coverageDocumentList, value)) RaisePropertyChanged("CoverageDocumentList");
            }
        }

        private bool _isEquivalenceDocumentDetailsLoading;
        /// <summary>
        /// True only while the equivalence request is running; the finally block resets it even
        /// when the request is cancelled.
        /// </summary>
        public bool IsEquivalenceDocumentDetailsLoading
        {
            get => _isEquivalenceDocumentDetailsLoading;
            set => Set(() => IsEquivalenceDocumentDetailsLoading, ref _isEquivalenceDocumentDetailsLoading, value);
        }

        private bool _isCoverageDocumentDetailsLoading;
        /// <summary>
        /// True only while the coverage request is running; the finally block resets it even when
        /// the request is cancelled.
        /// </summary>
        public bool IsCoverageDocumentDetailsLoading
        {
            get => _isCoverageDocumentDetailsLoading;
            set => Set(() => IsCoverageDocumentDetailsLoading, ref _isCoverageDocumentDetailsLoading, value);
        }

        private List<ComplianceTemplateMaintainerMappingCellItemDetailsViewModel> _deletedCells;
        /// <summary>
        /// Cells taken off the grid by RemoveRow or RemoveColumn, already marked IsCellDeleted with
        /// TmcId cleared. They stay here until the save data is built or the grid is reset.
        /// </summary>
        public List<ComplianceTemplateMaintainerMappingCellItemDetailsViewModel> DeletedCells
        {
            get => _deletedCells;
            set => Set(() => DeletedCells, ref _deletedCells, value);
        }

        /// <summary>
        /// Commands are created lazily on first get. Cleanup nulls these fields, so a later get
        /// builds a new command.
        /// </summary>
        private RelayCommand _selectDocumentsCommand;
        /// <summary>
        /// The 'SelectDocumentsCommand' command.
        /// </summary>
        public RelayCommand SelectDocumentsCommand
        {
            get
            {
                return _selectDocumentsCommand
                    ?? (_selectDocumentsCommand = new RelayCommand(GetSelectedDocuments));
            }
        }

        private RelayCommand _selectRankCommand;
        /// <summary>
        /// The 'SelectRankCommand' command.
        /// </summary>
        public RelayCommand SelectRankCommand
        {
            get
            {
                return _selectRankCommand
                    ?? (_selectRankCommand = new RelayCommand(GetSelectedRanks));
            }
        }

        /// <summary>
        /// Takes the clicked cell view model; a null parameter does nothing.
        /// </summary>
        private RelayCommand<ComplianceTemplateMaintainerMappingCellItemDetailsViewModel> _addEditComplianceDetailsCommand;
        /// <summary>
        /// The 'AddEditComplianceDetailsCommand' command.
        /// </summary>
        public RelayCommand<ComplianceTemplateMaintainerMappingCellItemDetailsViewModel> AddEditComplianceDetailsCommand
        {
            get
            {
                return _addEditComplianceDetailsCommand
                    ?? (_addEditComplianceDetailsCommand = new RelayCommand<ComplianceTemplateMaintainerMappingCellItemDetailsViewModel>(NavigateToAddEditComplianceDetails));
            }
        }

        /// <summary>
        /// Parameter is the document id whose equivalence documents are loaded.
        /// </summary>
        private RelayCommand<string> _getEquivalenceDocumentListCommand;
        /// <summary>
        /// The 'GetEquivalenceDocumentListCommand' command.
        /// </summary>
        public RelayCommand<string> GetEquivalenceDocumentListCommand
        {
            get
            {
                return _getEquivalenceDocumentListCommand
                    ?? (_getEquivalenceDocumentListCommand = new RelayCommand<string>(GetEquivalenceDocumentList));
            }
        }

        /// <summary>
        /// Parameter is the document id whose coverage tree is loaded.
        /// </summary>
        private RelayCommand<string> _getCoverageDocumentListCommand;
        /// <summary>
        /// The 'GetCoverageDocumentListCommand' command.
        /// </summary>
        public RelayCommand<string> GetCoverageDocumentListCommand
        {
            get
            {
                return _getCoverageDocumentListCommand
                    ?? (_getCoverageDocumentListCommand = new RelayCommand<string>(GetCoverageDocumentList));
            }
        }

        //to update the filters for selected documents
        public System.Action<List<DataContracts.Lookup>> OnSelectedDocumentsChanged;

        #region Private Fields

        /// <summary>
        /// Ids of the documents that currently have a row. The filter callback compares the dialog
        /// result with this list, not with SelectedDocumentsId, to decide which rows to add or
        /// remove.
        /// </summary>
        private List<string> _documentsInTemplateMatrix;
        /// <summary>
        /// Ids of the ranks that currently have a column, used in the same way for rank additions
        /// and removals.
        /// </summary>
        private List<string> _ranksInTempplateMatrix;

        #endregion

        #region Initialize
        /// <summary>
        /// Creates the empty collections that the load, dialog callbacks and save code add to or
        /// read, so none of them start out null.
        /// </summary>
        public override void Initialise()
        {
            SelectedDocumentsId = new SpecialisedObservableCollection<string>();
            SelectedRankId = new SpecialisedObservableCollection<string>();
            MappedItemsList = new SpecialisedObservableCollection<ComplianceTemplateMaintainerMappingDocumentDetailsViewModel>();
            DynamicColumnList = new ObservableCollection<GridView.IDataColumn<UiData.CrewCompliance.ComplianceTemplateMaintainerRankDynamicColumnDetails>>();
            CoverageDocumentList = new SpecialisedObservableCollection<ITreeNode<ComplianceCoverageDocumentResponseViewModel>>();
            _documentsInTemplateMatrix = new List<string>();
            _ranksInTempplateMatrix = new List<string>();
            _documentsInTemplateMatrix = new List<string>();
            _ranksInTempplateMatrix = new List<string>();
            DeletedCells = new List<ComplianceTemplateMaintainerMappingCellItemDetailsViewModel>();
        }

        /// <summary>
        /// Being async void, the base Refresh runs only after the mappings have loaded, and
        /// IsCoreTemplate is set after that load. If the parameter is null or its TemplateId is
        /// blank, nothing is loaded and the grid keeps its current content.
        /// </summary>
        public override async void Refresh(ComplianceTemplateSummaryViewModel parameter)
        {
            if (parameter != null && !string.IsNullOrWhiteSpace(parameter.TemplateId))
            {
                await SetMappingDetailsAsync(parameter.TemplateId, GetCurrentCancellationToken());
                IsCoreTemplate = parameter.IsCore;
            }
            base.Refresh(parameter);
        }

        /// <summary>
        /// Clears the grid, fetches the mappings, then builds the columns before the rows, because
        /// CreateVM gives each row one cell per entry already in DynamicColumnList. If the request
        /// is cancelled, templateMaintainerDetails stays null and the grid is left empty.
        /// </summary>
        private async Task SetMappingDetailsAsync(string templateId, CancellationToken token)
        {
            UiData.CrewCompliance.ComplianceTemplateMaintainerMappings templateMaintainerDetails = null;

            // Runs before the busy indicator and the request, so stale rows and columns are gone
            // even if the fetch fails.
            ResetValues();
            AddIsBusy();
            try
            {
                // Only cancellation is caught here. Any other exception leaves this method after
                // the finally block has removed the busy state.
                templateMaintainerDetails = await VMService.DataService.SSCrewingAPI.GetComplianceTemplateMappingsById(templateId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Columns and the rank selection are built only when the response has at least one
            // rank column entry.
            if (templateMaintainerDetails != null && templateMaintainerDetails.RankDynamicColumnDetails != null && templateMaintainerDetails.RankDynamicColumnDetails.Any())
            {
                await GenerateDynamicColumns(templateMaintainerDetails.RankDynamicColumnDetails);
                // Adds to the backing field, so no property change is raised. Distinct collapses
                // repeated ranks; for example, rank ids R1, R1, R2 give a selection of R1, R2.
                _selectedRankId.AddRange(templateMaintainerDetails.RankDynamicColumnDetails.Select(x => x.RankId).Distinct().ToList());
                // A separate list copy, so that the dialog callback compares against the ranks
                // actually in the grid even after the selection collection changes.
                _ranksInTempplateMatrix = _selectedRankId.ToList();
            }

            // Rows are built only when the response has document details; a template with ranks
            // but no documents shows columns only.
            if (templateMaintainerDetails != null && templateMaintainerDetails.DocumentDetails != null && templateMaintainerDetails.DocumentDetails.Any())
            {
                InitMappingDetails(templateMaintainerDetails.DocumentDetails);
                // Documents are tracked by distinct id, matching the ids added to
                // SelectedDocumentsId in InitMappingDetails.
                _documentsInTemplateMatrix = templateMaintainerDetails.DocumentDetails.Select(x => x.DocumentId).Distinct().ToList();
            }
        }

        //Base initialization
        private void ResetValues()
        {
            if (MappedItemsList != null)
            {
                MappedItemsList.Reset();
            }

            if (DynamicColumnList != null)
            {
                // Each column is cleaned up before the list is cleared. ToList iterates a snapshot
                // rather than the live collection.
                DynamicColumnList.ToList().ForEach(x => x.Cleanup());
                DynamicColumnList.Clear();
            }

            if (SelectedDocumentsId != null)
            {
                SelectedDocumentsId.Clear();
            }

            if (SelectedRankId != null)
            {
                SelectedRankId.Clear();
            }

            if (_documentsInTemplateMatrix != null)
            {
                _documentsInTemplateMatrix.Clear();
            }

            if (_ranksInTempplateMatrix != null)
            {
                _ranksInTempplateMatrix.Clear();
            }

            if (DeletedCells != null)
            {
                // Clearing DeletedCells drops deletions that were never saved, since the whole
                // grid is rebuilt from the server.
                DeletedCells.Clear();
            }
        }

        //Documents initialization
        private void InitMappingDetails(List<UiData.CrewCompliance.ComplianceTemplateMaintainerMappingDocumentDetails> documentDetailList)
        {
            if (MappedItemsList == null)
            {
                MappedItemsList = new SpecialisedObservableCollection<ComplianceTemplateMaintainerMappingDocumentDetailsViewModel>();
            }

            if (documentDetailList == null || !documentDetailList.Any()) return;

            this.MappedItemsList.AddRange(documentDetailList.Select(doc => CreateVM(doc)).ToList());
            _selectedDocumentsId.AddRange(documentDetailList.Select(x => x.DocumentId).Distinct().ToList());
        }

        private ComplianceTemplateMaintainerMappingDocumentDetailsViewModel CreateVM(UiData.CrewCompliance.ComplianceTemplateMaintainerMappingDocumentDetails docDetails)
        {
            var vm = new ComplianceTemplateMaintainerMappingDocumentDetailsViewModel(docDetails, this.NavigationContext, false);
            vm.InitRowCellValues(this.DynamicColumnList, true);
            vm.UpdateIsCellDisabledForRowCells();
            vm.SetStartMarkDirty();
            return vm;
        }

        //Generating Dynamic Columns
        private async Task GenerateDynamicColumns(List<UiData.CrewCompliance.ComplianceTemplateMaintainerRankDynamicColumnDetails> dynamicList)
        {
            if (DynamicColumnList == null)
            {
                DynamicColumnList = new ObservableCollection<GridView.IDataColumn<UiData.CrewCompliance.ComplianceTemplateMaintainerRankDynamicColumnDetails>>();
            }

            if (dynamicList != null && dynamicList.Any())
            {
                DynamicColumnList.AddRange(dynamicList.Select(item => GetColumnObj(item)).ToList());
            }
            await Task.Delay(100);
        }

        private GridView.IDataColumn<UiData.CrewCompliance.ComplianceTemplateMaintainerRankDynamicColumnDetails> GetColumnObj(UiData.CrewCompliance.ComplianceTemplateMaintainerRankDynamicColumnDetails item)
        {
            var dynamicColumn = new EvraTo.Framework.Common.Module.Helper.Data.GridView.DataColumnViewModel<UiData.CrewCompliance.ComplianceTemplateMaintainerRankDynamicColumnDetails>(this.NavigationContext)
            {
                Entity = item,
                Header = item,
                DataMemberBindingPropertyPath = "TmcShortCode",
                DataMemberBindingFallbackValue = EvraTo.Framework.Resource.Helpers.Constants.CommonFallbackValue,
                DataMemberBindingTargetNullValue = EvraTo.Framework.Resource.Helpers.Constants.CommonTargetNullValue,
                TextAlignment = System.Windows.TextAlignment.Left,
                CellTemplateStaticResourceKey = "DynamicColumnCellTemplate",
                CellStyleStaticResourceKey = "GridViewCellZeroPaddingStyleCustom",
                Width = GridViewLength.Auto,
                HeaderTemplateStaticResourceKey = "DynamicColumnHeaderTemplate"
            };
            return dynamicColumn;
        }

        private void GetSelectedDocuments()
        {
            if (SelectedDocumentsId != null)
            {
                VMService.ModuleNavigationService.Crew.CrewingNavigateAddCrewDocumentGroupFilterDialogView(
                    NavigationContext,
                    SelectedDocumentsId,
                    null,
                    null,
                    UpdateDocumentTypeIdFilter);
            }
        }

        private void GetSelectedRanks()
        {
            if (SelectedRankId != null)
            {
                VMService.ModuleNavigationService.Crew.CrewingNavigateAddCrewRankGroupFilterDialogView(
                    NavigationContext,
                    SelectedRankId,
                    null,
                    UpdateRankTypeIdFilter, true);
            }
        }

        private void NavigateToAddEditComplianceDetails(ComplianceTemplateMaintainerMappingCellItemDetailsViewModel cellItem)
        {
            if (cellItem != null && cellItem.IsCellDisabled)
            {
                var message = "";
                if (cellItem.TmiAllRanks || cellItem.TmiAnyRank)
                {
                    message = string.Format("Please delete the existing requirements for this document before trying\r\nto specify an option for: {0}\r\n", cellItem.TmiAllRanks ? "All Ranks" : "Any Rank");
                }
                else
                {
                    message = "Please delete the requirement for: All Ranks/Any Rank before attempting at add a\r\nseparate rank requirement for this document\r\n";
                }
                VMService.DialogService.Alert(new UiData.DialogParameters() { Content = message, OkButtonContent = "OK" });
            }
            else if (cellItem != null && cellItem.Entity != null)
            {
                VMService.ModuleNavigationService.CrewMaintenance.NavigateAddEditComplianceTemplateMappingItemDetailView(NavigationContext, cellItem.Entity, OnCloseCompliancePopup);
            }
        }

        private void OnCloseCompliancePopup(object item, object type)
        {
            var updatedItem = item as UiData.CrewCompliance.ComplianceTemplateMaintainerMappingCellItemDetails;
            var actionType = type as CompliancePopupActionType?;

            if (updatedItem != null && actionType == CompliancePopupActionType.Add)
            {
                CompliancePopupAddAction(updatedItem);
            }
            else if (updatedItem != null && actionType == CompliancePopupActionType.Remove)
            {
                CompliancePopupRemoveAction(updatedItem);
            }
        }

        private void CompliancePopupAddAction(UiData.CrewCompliance.ComplianceTemplateMaintainerMappingCellItemDetails updatedItem)
        {
            var docViewModel = MappedItemsList.Where(x => x.DocumentId == updatedItem.DocumentId).FirstOrDefault();
            if (docViewModel != null && docViewModel.MappedItems != null)
            {
                var cellKey = docViewModel.MappedItems.Where(x => x.RankId == updatedItem.RankId && !x.IsCellDeleted).Select(x => x.ParentColumnId).FirstOrDefault();
                var mappedItem = docViewModel.MappedItems[cellKey];

                // Only the compliance value fields and the flag-specific setting are copied; ids
                // and the All/Any rank flags of the cell are left as they were.
                mappedItem.TmcId = updatedItem.TmcId;
                mappedItem.TmcValue = updatedItem.TmcValue;
                mappedItem.TmcShortCode = updatedItem.TmcShortCode;
                mappedItem.TmcColor = updatedItem.TmcColor;
                mappedItem.TmiFlagSpecific = updatedItem.TmiFlagSpecific;

                docViewModel.MappedItems[cellKey] = mappedItem;
                // Recomputed after the change because a cell's value affects which other cells in
                // the same row are disabled, and that state decides whether
                // NavigateToAddEditComplianceDetails shows the alert.
                docViewModel.UpdateIsCellDisabledForRowCells();
            }
        }

        private void CompliancePopupRemoveAction(UiData.CrewCompliance.ComplianceTemplateMaintainerMappingCellItemDetails updatedItem)
        {
            var docViewModel = MappedItemsList.Where(x => x.DocumentId == updatedItem.DocumentId).FirstOrDefault();
            if (docViewModel != null && docViewModel.MappedItems != null)
            {
                var cellKey = docViewModel.MappedItems.Where(x => x.RankId == updatedItem.RankId && !x.IsCellDeleted).Select(x => x.ParentColumnId).FirstOrDefault();
                var mappedItem = docViewModel.MappedItems[cellKey];

                mappedItem.TmcId = null;
                mappedItem.TmcValue = null;
                mappedItem.TmcShortCode = null;
                mappedItem.TmcColor = null;
                mappedItem.TmiFlagSpecific = false;

                docViewModel.MappedItems[cellKey] = mappedItem;
                docViewModel.UpdateIsCellDisabledForRowCells();
            }
        }

        // Callback function when document is selected from the dialog view in CA
        public void UpdateDocumentTypeIdFilter(List<DataContracts.Lookup> selectedDocuments)
        {
            if (selectedDocuments != null)
            {
                var newlyAddedDocIds = selectedDocuments.Select(x => x.Identifier).Except(_documentsInTemplateMatrix).ToList();
                var newListDocuments = selectedDocuments.Where(x => newlyAddedDocIds.Contains(x.Identifier)).ToList();

                var removeDocIds = _documentsInTemplateMatrix.Except(selectedDocuments.Select(x => x.Identifier).ToList()).ToList();
                foreach (var docId in removeDocIds)
                {
                    // If no row has this id, RemoveRow receives null, marks no cells and removes
                    // nothing from the list.
                    var docViewModel = MappedItemsList.FirstOrDefault(x => x.DocumentId == docId);
                    _documentsInTemplateMatrix.Remove(docId);
                    RemoveRow(docViewModel);
                }

                foreach (var newDoc in newListDocuments)
                {
                    // A new document row starts from the lookup's identifier, description and long
                    // description only; it has no stored mapping ids.
                    var docDetails = new UiData.CrewCompliance.ComplianceTemplateMaintainerMappingDocumentDetails()
                    {
                        DocumentId = newDoc.Identifier,
                        Document = newDoc.Description,
                        DocumentReference = newDoc.LongDescription
                    };

                    var vm = new ComplianceTemplateMaintainerMappingDocumentDetailsViewModel(docDetails, this.NavigationContext, false);
                    // The new row gets one cell for every current column. Unlike CreateVM, its
                    // disabled flags are not recomputed and SetStartMarkDirty is not called.
                    vm.InitRowCellValues(this.DynamicColumnList, true);

                    MappedItemsList.Add(vm);
                    _documentsInTemplateMatrix.Add(newDoc.Identifier);
                }

                if (OnSelectedDocumentsChanged != null)
                {
                    // The subscriber receives the whole selection, not only the added documents.
                    OnSelectedDocumentsChanged(selectedDocuments);
                }

                RaisePropertyChanged(nameof(UpdateDocumentTypeIdFilter));
            }
        }

        // Callback function when ranks is selected from the dialog view in CA
        public void UpdateRankTypeIdFilter(List<DataContracts.Lookup> selectedRanks)
        {
            if (selectedRanks != null)
            {
                var newlyAddedRankIds = selectedRanks.Select(x => x.Identifier).Except(_ranksInTempplateMatrix).ToList();
                var newListRanks = selectedRanks.Where(x => newlyAddedRankIds.Contains(x.Identifier)).ToList();
                var removeRankIds = _ranksInTempplateMatrix.Except(selectedRanks.Select(x => x.Identifier).ToList()).ToList();
                foreach (var rankId in removeRankIds)
                {
                    _ranksInTempplateMatrix.Remove(rankId);
                    RemoveColumn(rankId);
                }

                // Only the columns created in this call go here, so that existing rows can be
                // given cells for these columns alone.
                var dynamicColumns = new ObservableCollection<GridView.IDataColumn<UiData.CrewCompliance.ComplianceTemplateMaintainerRankDynamicColumnDetails>>();
                foreach (var newRank in newListRanks)
                {
                    var rankDetails = new UiData.CrewCompliance.ComplianceTemplateMaintainerRankDynamicColumnDetails()
                    {
                        RankId = newRank.Identifier,
                        RankShortCode = newRank.ShortCode,
                        RankName = newRank.Description
                    };

                    dynamicColumns.Add(GetColumnObj(rankDetails));
                    _ranksInTempplateMatrix.Add(newRank.Identifier);
                }

                if (dynamicColumns != null && dynamicColumns.Any())
                {
                    // New columns are appended after the existing ones, so existing column order
                    // is kept.
                    DynamicColumnList.AddRange(dynamicColumns);

                    foreach (var rowItem in MappedItemsList)
                    {
                        // A fresh collection for each row, holding just the new columns.
                        // InitRowCellValues is called with false here, while loaded rows use true.
                        ObservableCollection<GridView.IDataColumn<UiData.CrewCompliance.ComplianceTemplateMaintainerRankDynamicColumnDetails>> columnList = new ObservableCollection<GridView.IDataColumn<UiData.CrewCompliance.ComplianceTemplateMaintainerRankDynamicColumnDetails>>();
                        columnList.AddRange(dynamicColumns);
                        rowItem.InitRowCellValues(columnList, false);
                        // Recomputed because the new cells can change which cells in the row are
                        // disabled.
                        rowItem.UpdateIsCellDisabledForRowCells();
                    }
                }

                RaisePropertyChanged(nameof(UpdateRankTypeIdFilter));
            }
        }

        private void RemoveRow(ComplianceTemplateMaintainerMappingDocumentDetailsViewModel row)
        {
            if (row != null && DynamicColumnList != null && DynamicColumnList.Any())
            {
                foreach (var columnItem in DynamicColumnList)
                {
                    row.MappedItems[columnItem.ID].TmcId = null;
                    row.MappedItems[columnItem.ID].IsCellDeleted = true;
                    DeletedCells.Add(row.MappedItems[columnItem.ID]);
                }
            }

            MappedItemsList.Remove(row);
        }

        private void RemoveColumn(string rankId)
        {
            List<GridView.IDataColumn<UiData.CrewCompliance.ComplianceTemplateMaintainerRankDynamicColumnDetails>> columns = new List<GridView.IDataColumn<UiData.CrewCompliance.ComplianceTemplateMaintainerRankDynamicColumnDetails>>();
            var column = DynamicColumnList.FirstOrDefault(x => x.Entity.RankId == rankId);
            columns.Add(column);

            if (column != null)
            {
                foreach (var rowItem in MappedItemsList)
                {
                    foreach (var columnItem in columns)
                    {
                        rowItem.MappedItems[columnItem.ID].TmcId = null;
                        rowItem.MappedItems[columnItem.ID].IsCellDeleted = true;
                        DeletedCells.Add(rowItem.MappedItems[columnItem.ID]);
                    }
                }

                foreach (var colItem in columns)
                {
                    DynamicColumnList.Remove(colItem);
                    colItem.Cleanup();
                }
            }
        }

        private async void GetEquivalenceDocumentList(string documentId)
        {
            if (!string.IsNullOrWhiteSpace(documentId))
            {
                if (_equivalenceDocumentList != null && _equivalenceDocumentList.Any())
                {
                    _equivalenceDocumentList.Clear();
                }

                IsEquivalenceDocumentDetailsLoading = true;
                try
                {
                    _equivalenceDocumentList = await VMService.DataService.CrewingDataserviceAPI.GetCrewComplianceEquivalenceDocument(documentId, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) { }
                finally
                {
                    IsEquivalenceDocumentDetailsLoading = false;
                }
                // Needed because the result was assigned to the backing field, which bypasses the
                // property setter.
                RaisePropertyChanged(() => EquivalenceDocumentList);
            }
        }

        private async void GetCoverageDocumentList(string documentId)
        {
            if (!string.IsNullOrWhiteSpace(documentId))
            {
                var complianceCoverageDocuments = new List<ComplianceCoverageDocumentResponse>();

                if (_coverageDocumentList != null && _coverageDocumentList.Any())
                {
                    _coverageDocumentList.Clear();
                }

                IsCoverageDocumentDetailsLoading = true;
                try
                {
                    complianceCoverageDocuments = await VMService.DataService.CrewingDataserviceAPI.GetCrewComplianceCoverageDocument(documentId, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) { }
                finally
                {
                    IsCoverageDocumentDetailsLoading = false;
                }
                if (complianceCoverageDocuments != null)
                {
                    CoverageDocumentList.AddRange(complianceCoverageDocuments.Where(doc => doc.IsFirstLevelParent).Select(node => new ComplianceCoverageDocumentResponseTreeNode(new ComplianceCoverageDocumentResponseViewModel(node, this.NavigationContext), GetChildren(node.DocumentId, complianceCoverageDocuments))).ToList());
                }
            }
        }

        private ObservableCollection<ComplianceCoverageDocumentResponseTreeNode> GetChildren(String documentId, List<ComplianceCoverageDocumentResponse> complianceCoverageDocuments)
        {
            return new ObservableCollection<ComplianceCoverageDocumentResponseTreeNode>(complianceCoverageDocuments.Where(doc => doc.ParentDocumentId == documentId).Select(node => new ComplianceCoverageDocumentResponseTreeNode(new ComplianceCoverageDocumentResponseViewModel(node, this.NavigationContext), GetChildren(node.DocumentId, complianceCoverageDocuments))).ToArray());
        }

        #endregion Initialize
        #region Save
        public List<UiData.CrewCompliance.ComplianceTemplateMaintainerMappingCellItem> GetComplianceTemplateMappingsForSave()
        {
            var saveData = new List<UiData.CrewCompliance.ComplianceTemplateMaintainerMappingCellItem>(); 

            if (MappedItemsList != null && MappedItemsList.Any())
            {
                foreach (ComplianceTemplateMaintainerMappingDocumentDetailsViewModel docVMItem in MappedItemsList)
                {
                    if (docVMItem.MappedItems.Any(col => col.IsDirty && !col.IsCellDeleted))
                    {
                        saveData.AddRange(docVMItem.MappedItems.Where(col => col.IsDirty && !col.IsCellDeleted).Select(x => new UiData.CrewCompliance.ComplianceTemplateMaintainerMappingCellItem
                        {
                            TmiId = x.TmiId,
                            RankId = x.RankId,
                            DocumentId = x.DocumentId,
                            TmcId = x.TmcId,
                            TmiFlagSpecific = x.TmiFlagSpecific,
                            TmiAllRanks = x.TmiAllRanks,
                            TmiAnyRank = x.TmiAnyRank
                        }).ToList());
                    }
                }
            }

            if (DeletedCells != null && DeletedCells.Any())
            {
                // Entries come from DeletedCells, which RemoveRow and RemoveColumn fill;
                // ResetValues and Cleanup empty it.
                saveData.AddRange(DeletedCells.Where(x => !string.IsNullOrWhiteSpace(x.TmiId)).Select(x => new UiData.CrewCompliance.ComplianceTemplateMaintainerMappingCellItem
                {
                    TmiId = x.TmiId,
                    RankId = x.RankId,
                    DocumentId = x.DocumentId,
                    TmcId = x.TmcId,
                    TmiFlagSpecific = x.TmiFlagSpecific,
                    TmiAllRanks = x.TmiAllRanks,
                    TmiAnyRank = x.TmiAnyRank
                }).ToList());
            }

            return saveData;
        }
        #endregion Save

        #region Cleanup

        public override void Cleanup()
        {
            #region Cleanup Commands and events
            _selectDocumentsCommand = null;
            _selectRankCommand = null;
            _addEditComplianceDetailsCommand = null;
            _getCoverageDocumentListCommand = null;
            _getEquivalenceDocumentListCommand = null;
            #endregion

            #region Cleanup other fields
            if (MappedItemsList != null)
            {
                MappedItemsList.CleanupItems();
                MappedItemsList.Clear();
                MappedItemsList = null;
            }

            if (DynamicColumnList != null)
            {
                // Cast requires every column to implement ICleanup; a column that does not would
                // throw InvalidCastException here.
                DynamicColumnList.Cast<GalaSoft.MvvmLight.ICleanup>().ForEach(i => i.Cleanup());
                DynamicColumnList.Clear();
                DynamicColumnList = null;
            }

            if (SelectedDocumentsId != null)
            {
                SelectedDocumentsId.Cleanup();
                SelectedDocumentsId = null;
            }

            if (SelectedRankId != null)
            {
                SelectedRankId.Cleanup();
                SelectedRankId = null;
            }

            if (_selectedDocumentsId != null)
            {
                _selectedDocumentsId.Cleanup();
                _selectedDocumentsId = null;
            }

            if (_selectedRankId != null)
            {
                _selectedRankId.Cleanup();
                _selectedRankId = null;
            }

            if (DeletedCells != null)
            {
                // Each kept deleted cell is cleaned up before the list is dropped, because these
                // cells no longer belong to any row.
                DeletedCells.ForEach(x => x.Cleanup());
                DeletedCells.Clear();
                DeletedCells = null;
            }

            if (_documentsInTemplateMatrix != null)
            {
                _documentsInTemplateMatrix.Clear();
                _documentsInTemplateMatrix = null;
            }

            if (_ranksInTempplateMatrix != null)
            {
                _ranksInTempplateMatrix.Clear();
                _ranksInTempplateMatrix = null;
            }

            // Static, so this clears the cache for the popup view model type as a whole, not only
            // for this tab.
            AddEditComplianceTemplateMappingItemDetailViewModel.CleanupPersitentCache();
            #endregion Other Fields
            base.Cleanup();
        }
        #endregion
    }
}
