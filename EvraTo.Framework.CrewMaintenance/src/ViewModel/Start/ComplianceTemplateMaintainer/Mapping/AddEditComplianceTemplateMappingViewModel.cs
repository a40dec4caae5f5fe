/*
 * Backs a grid that maps documents (rows) against ranks (dynamic columns), where each cell holds a
 * compliance requirement for one document and rank. Refresh loads a template's mappings through
 * the crewing API, building the rank columns first and the document rows after them, because each
 * row builds its cells from the current column list. The document and rank picker dialogs call
 * back into UpdateDocumentTypeIdFilter and UpdateRankTypeIdFilter. These compare the picked ids
 * with two tracking lists and add or remove rows and columns to match. Cell edits go through a
 * detail popup whose close callback writes into the matching cell, and
 * GetComplianceTemplateMappingsForSave collects the dirty, undeleted cells.
 */
using System;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ObjectBuilder2;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.CrewCompliance;
using EvraTo.Framework.Common.Module.Helper.Data.GridView;
using EvraTo.Framework.Common.Module.Helper.Data.Interface.GridView;
using EvraTo.Framework.Common.Module.ViewModel.Crew;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper;
using static EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data.Enumerations;
using EvraTo.Framework.Resource.Helpers;
using Telerik.Windows.Controls;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ComplianceTemplateMaintainer.Mapping
{
    /// <summary>
    /// Tab view model whose Refresh parameter is a template summary; data is loaded only when that
    /// summary has a non-blank TemplateId.
    /// </summary>
    public class AddEditComplianceTemplateMappingViewModel : TabItemViewModel<ComplianceTemplateSummaryViewModel>
    {
        #region Event Declaration
        /// <summary>
        /// Called from UpdateDocumentTypeIdFilter with the full picked document list, after rows
        /// have been added and removed; when left null nothing is raised.
        /// </summary>
        public Action<List<Lookup>> OnSelectedDocumentsChanged;
        #endregion
        #region Instance Variables

        private SpecialisedObservableCollection<ComplianceTemplateMaintainerMappingDocumentDetailsViewModel> _mappedItemsList;
        /// <summary>
        /// Ids of the documents that currently have a row. UpdateDocumentTypeIdFilter compares each
        /// new pick against it and keeps it in step as rows are added or removed.
        /// </summary>
        private List<String> _documentsInTemplateMatrix;
        /// <summary>
        /// Ids of the ranks that currently have a column; UpdateRankTypeIdFilter uses and maintains
        /// it the same way the document list is used for rows.
        /// </summary>
        private List<String> _ranksInTempplateMatrix;
        private ObservableCollection<IDataColumn<ComplianceTemplateMaintainerRankDynamicColumnDetails>> _dynamicColumnList;
        #endregion
        #region Public Properties


        public SpecialisedObservableCollection<ComplianceTemplateMaintainerMappingDocumentDetailsViewModel> MappedItemsList
        {
            get { return _mappedItemsList; }
            set { Set(() => MappedItemsList, ref _mappedItemsList, value); }
        }

        /// <summary>
        /// Rank columns shown in the grid; each row indexes its MappedItems by a column's ID, so
        /// rows and this list must stay consistent.
        /// </summary>
        public ObservableCollection<IDataColumn<ComplianceTemplateMaintainerRankDynamicColumnDetails>> DynamicColumnList
        {
            get { return _dynamicColumnList; }
            set { Set(() => DynamicColumnList, ref _dynamicColumnList, value); }
        }

        private SpecialisedObservableCollection<string> _selectedDocumentsId;
        /// <summary>
        /// Handed to the document picker as its current selection; after a load it holds the
        /// distinct DocumentIds of the mapped documents.
        /// </summary>
        public SpecialisedObservableCollection<string> SelectedDocumentsId
        { 
            get { return _selectedDocumentsId; }
            set
            {
                if (Set(() => SelectedDocumentsId, ref _selectedDocumentsId, value))
                {
                    RaisePropertyChanged("SelectedDocumentsId");
                }
            }
        }

        private SpecialisedObservableCollection<string> _selectedRankId;

        /// <summary>
        /// Handed to the rank picker as its current selection; after a load it holds the distinct
        /// RankIds of the loaded columns.
        /// </summary>
        public SpecialisedObservableCollection<string> SelectedRankId
        {
            get { return _selectedRankId; }
            set
            {
                if (Set(() => SelectedRankId, ref _selectedRankId, value))
                {
                    RaisePropertyChanged("SelectedRankId");
                }
            }
        }

        #endregion
        #region Commands Declaration
        private RelayCommand _selectDocumentsCommand;
        public RelayCommand SelectDocumentsCommand
        {
            get { return _selectDocumentsCommand ?? (_selectDocumentsCommand = new RelayCommand(GetSelectedDocuments)); }
        }

        private RelayCommand _selectRankCommand;
        public RelayCommand SelectRankCommand
        {
            get { return _selectRankCommand ?? (_selectRankCommand = new RelayCommand(GetSelectedRanks)); }
        }

        private RelayCommand<ComplianceTemplateMaintainerMappingCellItemDetailsViewModel> _addEditComplianceDetailsCommand;
        public RelayCommand<ComplianceTemplateMaintainerMappingCellItemDetailsViewModel> AddEditComplianceDetailsCommand
        {
            get
            {
                return _addEditComplianceDetailsCommand ?? (_addEditComplianceDetailsCommand = new RelayCommand<ComplianceTemplateMaintainerMappingCellItemDetailsViewModel>(NavigateToAddEditComplianceDetails));
            }
        }

        #endregion
        #region Constructor
        public AddEditComplianceTemplateMappingViewModel(INavigationContext navigation) : base(navigation, "MAPPING", true)
        {
        }
        #endregion

        #region Initialization

        /// <summary>
        /// Creates empty collections so the pickers and the grid have something to bind to before
        /// the first Refresh.
        /// </summary>
        public override void Initialise()
        {
            SelectedDocumentsId = new SpecialisedObservableCollection<string>();
            SelectedRankId = new SpecialisedObservableCollection<string>();

            MappedItemsList = new SpecialisedObservableCollection<ComplianceTemplateMaintainerMappingDocumentDetailsViewModel>();
            DynamicColumnList = new ObservableCollection<IDataColumn<ComplianceTemplateMaintainerRankDynamicColumnDetails>>();
            _selectedRankId = new SpecialisedObservableCollection<string>();
            _selectedDocumentsId = new SpecialisedObservableCollection<string>();
            _documentsInTemplateMatrix = new List<string>();
            _ranksInTempplateMatrix = new List<string>();
        }
        #endregion

        #region API(s)
        #region Async Call
        /// <summary>
        /// Being async void, this cannot be awaited by the caller. base.Refresh runs after the
        /// mapping load finishes, or at once for a null summary or blank TemplateId, in which case
        /// the grid is left as it was.
        /// </summary>
        public override async void Refresh(ComplianceTemplateSummaryViewModel parameter)
        {
            if (parameter != null && !string.IsNullOrWhiteSpace(parameter.TemplateId))
            {
                await SetMappingDetailsAsync(parameter.TemplateId, GetCurrentCancellationToken());
            }

            base.Refresh(parameter);
        }

        /// <summary>
        /// Clears the grid before loading, so a failed or cancelled load leaves it empty rather
        /// than showing the previous template.
        /// </summary>
        private async Task SetMappingDetailsAsync(string templateId, CancellationToken token)
        {
            ComplianceTemplateMaintainerMappings templateMaintainerDetails = null;
            ResetValues();
            AddIsBusy();
            // A cancelled request is swallowed and leaves templateMaintainerDetails null, so
            // nothing is built. The finally block pairs RemoveIsBusy with AddIsBusy on every path,
            // including exceptions that propagate.
            try
            {
                templateMaintainerDetails = await VMService.DataService.SSCrewingAPI.GetComplianceTemplateMappingsById(templateId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }


            if (templateMaintainerDetails != null)
            {
                if (templateMaintainerDetails.RankDynamicColumnDetails != null &&
                    templateMaintainerDetails.RankDynamicColumnDetails.Any())
                {
                    // Columns must exist before InitMappingDetails runs, because CreateVM builds
                    // each row's cells from DynamicColumnList.
                    await GenerateDynamicColumns(templateMaintainerDetails.RankDynamicColumnDetails);

                    // Several column entries can share a rank; for RankIds A, A, B the selection
                    // gets A and B once each.
                    _selectedRankId.AddRange(templateMaintainerDetails.RankDynamicColumnDetails.Select(x => x.RankId).Distinct().ToList());
                    // ToList makes a separate baseline list, so later edits to the picker
                    // selection do not change the ranks the grid is compared against.
                    _ranksInTempplateMatrix = _selectedRankId.ToList();
                }


                if (templateMaintainerDetails.DocumentDetails != null &&
                    templateMaintainerDetails.DocumentDetails.Any())
                {
                    InitMappingDetails(templateMaintainerDetails.DocumentDetails);
                    // Distinct ids become the row baseline; a document listed twice in the
                    // response still yields one entry here.
                    _documentsInTemplateMatrix =
                        templateMaintainerDetails.DocumentDetails.Select(x => x.DocumentId).Distinct().ToList();
                }
            }
        }
        #endregion

        /// <summary>
        /// Empties every collection in place instead of replacing it, so bindings keep pointing at
        /// the same instances.
        /// </summary>
        private void ResetValues()
        {
            if (MappedItemsList != null)
            {
                MappedItemsList.Reset();
            }
            if ((DynamicColumnList != null))
            {
                // Each column is cleaned up from a copy of the list and then the list is cleared,
                // so Cleanup calls do not run against a collection being changed.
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
        }
        /// <summary>
        /// Builds one row view model per document detail and records the distinct document ids as
        /// the picker's selection; an empty or null list adds nothing.
        /// </summary>
        private void InitMappingDetails(List<ComplianceTemplateMaintainerMappingDocumentDetails> documentDetailList)
        {
            if (MappedItemsList == null)
            {
                MappedItemsList = new SpecialisedObservableCollection<ComplianceTemplateMaintainerMappingDocumentDetailsViewModel>();
            }

            if (documentDetailList == null || !documentDetailList.Any()) return;

            MappedItemsList.AddRange(documentDetailList.Select(doc => CreateVM(doc)).ToList());
            _selectedDocumentsId.AddRange(documentDetailList.Select(x => x.DocumentId).Distinct().ToList());
        }
        /// <summary>
        /// Step order matters here: cells are built from the current columns, the disabled state of
        /// each cell is computed from those cells, and SetStartMarkDirty is called only after both.
        /// </summary>
        private ComplianceTemplateMaintainerMappingDocumentDetailsViewModel CreateVM(ComplianceTemplateMaintainerMappingDocumentDetails docDetails)
        {
            ComplianceTemplateMaintainerMappingDocumentDetailsViewModel mapDocDetailsVm =
                    new ComplianceTemplateMaintainerMappingDocumentDetailsViewModel(docDetails, NavigationContext);

            mapDocDetailsVm.InitRowCellValues(DynamicColumnList);
            mapDocDetailsVm.UpdateIsCellDisabledForRowCells();
            mapDocDetailsVm.SetStartMarkDirty();
            return mapDocDetailsVm;
        }
        /// <summary>
        /// Appends one column per rank detail. It then waits 100 ms before completing, so the
        /// awaiting load resumes only after that pause.
        /// </summary>
        private async Task GenerateDynamicColumns(List<ComplianceTemplateMaintainerRankDynamicColumnDetails> dynamicList)
        {
            if (DynamicColumnList == null)
            {
                DynamicColumnList = new ObservableCollection<IDataColumn<ComplianceTemplateMaintainerRankDynamicColumnDetails>>();
            }

            if (dynamicList != null && dynamicList.Any())
            {
                DynamicColumnList.AddRange((dynamicList.Select(item => GetColumnObj(item)).ToList()));
            }

            await Task.Delay(100);
        }
        /// <summary>
        /// Wraps a rank in a grid column headed by its upper-cased short code; RankShortCode must
        /// not be null because ToUpper is called on it. Cells bind to TmcShortCode, so a cell shows
        /// the short code of its requirement.
        /// </summary>
        private IDataColumn<ComplianceTemplateMaintainerRankDynamicColumnDetails> GetColumnObj(ComplianceTemplateMaintainerRankDynamicColumnDetails item)
        {
            DataColumnViewModel<ComplianceTemplateMaintainerRankDynamicColumnDetails> column =
                    new DataColumnViewModel<ComplianceTemplateMaintainerRankDynamicColumnDetails>(NavigationContext)
                    {
                        Entity = item,
                        Header = item.RankShortCode.ToUpper(),
                        DataMemberBindingPropertyPath = "TmcShortCode",
                        DataMemberBindingFallbackValue = Constants.CommonFallbackValue,
                        DataMemberBindingTargetNullValue = Constants.CommonTargetNullValue,
                        TextAlignment = System.Windows.TextAlignment.Left,
                        CellTemplateStaticResourceKey = "DynamicColumnCellTemplate",
                        CellStyleStaticResourceKey = "GridViewCellZeroPaddingStyleCustom",
                        Width = GridViewLength.Auto
                    };
            return column;
        }

        /// <summary>
        /// Opens the document picker with the current selection; the picker reports its result
        /// through UpdateDocumentTypeIdFilter.
        /// </summary>
        private void GetSelectedDocuments()
        {
            if (SelectedDocumentsId != null)
            {
                VMService.ModuleNavigationService.Crew.CrewingNavigateAddCrewDocumentGroupFilterDialogView(NavigationContext, SelectedDocumentsId, null, null, UpdateDocumentTypeIdFilter);
            }
        }
        /// <summary>
        /// Opens the rank picker with the current selection; the picker reports its result through
        /// UpdateRankTypeIdFilter.
        /// </summary>
        private void GetSelectedRanks()
        {
            if (SelectedRankId != null)
            {
                VMService.ModuleNavigationService.Crew.CrewingNavigateAddCrewRankGroupFilterDialogView(NavigationContext, SelectedRankId, null, UpdateRankTypeIdFilter, true);
            }
        }

        /// <summary>
        /// Either refuses the edit with an alert for a disabled cell or opens the detail popup for
        /// the cell's entity, with OnCloseCompliancePopup as the close callback.
        /// </summary>
        private void NavigateToAddEditComplianceDetails(ComplianceTemplateMaintainerMappingCellItemDetailsViewModel cellItem)
        {
            if (cellItem.IsCellDisabled)
            {
                // A disabled cell that itself carries All Ranks or Any Rank asks the user to
                // delete the document's existing requirements first. Any other disabled cell asks
                // the user to delete the All Ranks/Any Rank requirement before adding a separate
                // rank.
                var message = $"{((cellItem.TmiAllRanks || cellItem.TmiAnyRank) ? $"Please delete the existing requirements for this document before trying" + "\r\n" + $"to specify an option for: {(cellItem.TmiAllRanks ? "All Ranks" : "Any Rank")}" + "\r\n" : "Please delete the requirement for: All Ranks/Any Rank before attempting at add a" + "\r\nseparate rank requirement for this document"+"\r\n")}";
                VMService.DialogService.Alert(new EvraTo.Framework.Common.Model.DialogParameters()
                {
                    Content = message,
                    OkButtonContent = "OK"
                });
            }
            else if (cellItem != null && cellItem.Entity != null)
            {
                VMService.ModuleNavigationService.CrewMaintenance.NavigateAddEditComplianceTemplateMappingItemDetailView(NavigationContext, cellItem.Entity, OnCloseCompliancePopup);
            }
        }

        /// <summary>
        /// Close callback of the detail popup; it routes to the add or remove action only when both
        /// the item and the action type have the expected types.
        /// </summary>
        private void OnCloseCompliancePopup(object item, object type)
        {
            var cellDetails = item as ComplianceTemplateMaintainerMappingCellItemDetails;
            // The as cast yields null for anything that is not a boxed CompliancePopupActionType,
            // so neither branch runs in that case.
            CompliancePopupActionType? popupActionType = type as CompliancePopupActionType?;
            if (cellDetails != null && popupActionType == CompliancePopupActionType.Add)
            {
                CompliancePopupAddAction(cellDetails);
            }
            else if (cellDetails != null && popupActionType == CompliancePopupActionType.Remove)
            {
                CompliancePopupRemoveAction(cellDetails);
            }
        }

        /// <summary>
        /// Copies the popup's saved requirement into the grid cell for the same document and rank.
        /// </summary>
        private void CompliancePopupAddAction(ComplianceTemplateMaintainerMappingCellItemDetails updatedItem)
        {
            var item = MappedItemsList.Where(x => x.DocumentId == updatedItem.DocumentId).FirstOrDefault();
            if (item != null && item.MappedItems != null)
            {
                // The first undeleted cell with the matching RankId supplies its ParentColumnId,
                // which is then used as the index into MappedItems. For example, a cell for rank
                // R2 with ParentColumnId 3 is updated through MappedItems[3].
                var columnIndexToBeUpdate = item.MappedItems.Where(x => x.RankId == updatedItem.RankId && x.IsCellDeleted == false).Select(x => x.ParentColumnId).FirstOrDefault();
                var currentObj = item.MappedItems[columnIndexToBeUpdate];
                currentObj.TmcId = updatedItem.TmcId;
                currentObj.TmcValue = updatedItem.TmcValue;
                currentObj.TmcShortCode = updatedItem.TmcShortCode;
                currentObj.TmcColor = updatedItem.TmcColor;
                currentObj.TmiFlagSpecific = updatedItem.TmiFlagSpecific;
                // The updated object is assigned back to its own slot in MappedItems.
                item.MappedItems[columnIndexToBeUpdate] = currentObj;

                // Recomputed after every change, because a cell's value decides which other cells
                // in the same row are disabled.
                item.UpdateIsCellDisabledForRowCells();
            }
        }

        /// <summary>
        /// Clears the requirement from the matching cell using the same document, rank and
        /// ParentColumnId lookup as the add action, then recomputes the disabled cells.
        /// </summary>
        private void CompliancePopupRemoveAction(ComplianceTemplateMaintainerMappingCellItemDetails updatedItem)
        {
            var item = MappedItemsList.Where(x => x.DocumentId == updatedItem.DocumentId).FirstOrDefault();
            if (item != null && item.MappedItems != null)
            {
                var columnIndexToBeUpdate = item.MappedItems.Where(x => x.RankId == updatedItem.RankId && x.IsCellDeleted == false).Select(x => x.ParentColumnId).FirstOrDefault();
                var currentObj = item.MappedItems[columnIndexToBeUpdate];
                currentObj.TmcId = null;
                currentObj.TmcValue = null;
                currentObj.TmcShortCode = null;
                currentObj.TmcColor = null;
                currentObj.TmiFlagSpecific = false;
                item.MappedItems[columnIndexToBeUpdate] = currentObj;

                item.UpdateIsCellDisabledForRowCells();
            }
        }
        /// <summary>
        /// Makes the rows match the picked documents. With rows D1 and D2 and a pick of D2 and D3,
        /// D1 is removed, D3 is added and D2 is left untouched along with its cells.
        /// </summary>
        public void UpdateDocumentTypeIdFilter(List<Lookup> selectedDocuments)
        {
            if (selectedDocuments != null)
            {
                var newlyAddedDocIds = selectedDocuments.Select(x => x.Identifier).Except(_documentsInTemplateMatrix).ToList();
                var addRows = selectedDocuments.Where(x => newlyAddedDocIds.Contains(x.Identifier)).ToList();

                // Computed before either loop changes _documentsInTemplateMatrix, so additions and
                // removals both compare against the same baseline.
                var removedRows = _documentsInTemplateMatrix.Except((selectedDocuments.Select(x => x.Identifier).ToList())).ToList();
                //removed rows
                foreach (var docId in removedRows)
                {
                    var row = MappedItemsList.FirstOrDefault(x => x.DocumentId == docId);
                    // The id leaves the baseline even when no row with that DocumentId is found,
                    // because RemoveRow ignores a null row.
                    _documentsInTemplateMatrix.Remove(docId);
                    RemoveRow(row);
                }

                //added rows
                foreach (var document in addRows)
                {
                    // The lookup's Identifier, Description and LongDescription become the
                    // document's id, name and reference.
                    var doctObj = new ComplianceTemplateMaintainerMappingDocumentDetails()
                    {
                        DocumentId = document.Identifier,
                        Document = document.Description,
                        DocumentReference = document.LongDescription
                    };
                    var newRow = new ComplianceTemplateMaintainerMappingDocumentDetailsViewModel(doctObj, NavigationContext);
                    // The new row gets empty cells for every current rank column.
                    newRow.InitRowCellValues(DynamicColumnList);

                    MappedItemsList.Add(newRow);
                    _documentsInTemplateMatrix.Add(document.Identifier);
                }

                if (OnSelectedDocumentsChanged != null)
                {
                    OnSelectedDocumentsChanged(selectedDocuments);
                }
                // Raises a change notification named after this method once the rows have been
                // updated.
                RaisePropertyChanged("UpdateDocumentTypeIdFilter");
            }
        }
        /// <summary>
        /// Makes the columns match the picked ranks, using the same comparison as documents. With
        /// columns A and B and a pick of B and C, column A is removed and column C is added.
        /// </summary>
        public void UpdateRankTypeIdFilter(List<Lookup> selectedRanks)
        {
            if (selectedRanks != null)
            {
                var newlyAddedRankIds = selectedRanks.Select(x => x.Identifier).Except(_ranksInTempplateMatrix).ToList();
                var addColumns = selectedRanks.Where(x => newlyAddedRankIds.Contains(x.Identifier)).ToList();

                var removedColumns = _ranksInTempplateMatrix.Except((selectedRanks.Select(x => x.Identifier).ToList())).ToList();
                //remove column
                foreach (var rankId in removedColumns)
                {
                    _ranksInTempplateMatrix.Remove(rankId);
                    RemoveColumn(rankId);
                }

                //add column
                List<IDataColumn<ComplianceTemplateMaintainerRankDynamicColumnDetails>> lst = new List<IDataColumn<ComplianceTemplateMaintainerRankDynamicColumnDetails>>();
                // Each new column is built from the picked lookup's Identifier, ShortCode and
                // Description.
                foreach (var rank in addColumns)
                {
                    var rankObj = new ComplianceTemplateMaintainerRankDynamicColumnDetails()
                    {
                        RankId = rank.Identifier,
                        RankShortCode = rank.ShortCode,
                        RankName = rank.Description
                    };
                    lst.Add(GetColumnObj(rankObj));
                    _ranksInTempplateMatrix.Add(rank.Identifier);
                }


                if (lst != null && lst.Any())
                {
                    DynamicColumnList.AddRange(lst);

                    // Existing rows receive cells only for the newly added columns, because
                    // tempCol holds just those columns and not the full DynamicColumnList.
                    foreach (var item in MappedItemsList)
                    {
                        ObservableCollection<IDataColumn<ComplianceTemplateMaintainerRankDynamicColumnDetails>> tempCol =
                            new ObservableCollection<IDataColumn<ComplianceTemplateMaintainerRankDynamicColumnDetails>>();

                        tempCol.AddRange(lst);

                        item.InitRowCellValues(tempCol, false);
                        item.UpdateIsCellDisabledForRowCells();
                    }
                }

                RaisePropertyChanged("UpdateRankTypeIdFilter");
            }
        }
        /// <summary>
        /// The row's cells are first marked deleted with TmcId cleared, and then the row is taken
        /// out of MappedItemsList.
        /// </summary>
        private void RemoveRow(ComplianceTemplateMaintainerMappingDocumentDetailsViewModel row)
        {
            ////clear all columns
            if ( row != null && DynamicColumnList!=null && DynamicColumnList.Any() )
            {
                foreach (var column in DynamicColumnList)
                {
                    row.MappedItems[column.ID].TmcId = null;
                    row.MappedItems[column.ID].IsCellDeleted = true;
                }
            }
            MappedItemsList.Remove(row);
        }
        /// <summary>
        /// Removes the column for a rank and marks that column's cell in every row as deleted with
        /// TmcId cleared. The cells stay in each row's MappedItems, and the deleted flag keeps them
        /// out of the save list.
        /// </summary>
        private void RemoveColumn(string rankId)
        {
            var removedColumns = new List<IDataColumn<ComplianceTemplateMaintainerRankDynamicColumnDetails>>();
            // Only the first column with this RankId is removed; if none is found, nothing
            // changes.
            var removeColumn = DynamicColumnList.FirstOrDefault(x => x.Entity.RankId == rankId);
            removedColumns.Add(removeColumn);
            if (removeColumn != null)
            {
                foreach (var row in MappedItemsList)
                {
                    foreach (var column in removedColumns)
                    {
                        DynamicColumnList.Remove(column);
                        row.MappedItems[column.ID].TmcId = null;
                        row.MappedItems[column.ID].IsCellDeleted = true;
                    }
                }
                removedColumns.ForEach(x => DynamicColumnList.Remove(x));
                // Each removed column is cleaned up only after it has left DynamicColumnList.
                removedColumns.ForEach(x => x.Cleanup());
            }
        }
        #endregion

        #region SaveChanges API
        /// <summary>
        /// Builds the save payload from cells that are dirty and not marked deleted; cells of
        /// columns removed by RemoveColumn are skipped. TmiId is always sent as null.
        /// </summary>
        public List<ComplianceTemplateMaintainerMappingCellItem> GetComplianceTemplateMappingsForSave()
        {
            var lst = new List<ComplianceTemplateMaintainerMappingCellItem>();

            if (MappedItemsList != null && MappedItemsList.Any())
            {
                foreach (var row in MappedItemsList)
                {
                    // A row contributes items only if at least one of its cells is dirty and not
                    // deleted.
                    if (row.MappedItems.Any(col => col.IsDirty && !col.IsCellDeleted ))
                    {
                        lst.AddRange(row.MappedItems.Where(col => col.IsDirty && !col.IsCellDeleted ).Select(x => new ComplianceTemplateMaintainerMappingCellItem()
                        {
                            TmiId = null,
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

            return lst;
        }
        #endregion

        /// <summary>
        /// Cleans up and releases the rows, the columns and both selection collections, then clears
        /// and drops the tracking lists and the lazily created picker commands.
        /// </summary>
        public override void Cleanup()
        {
            if (MappedItemsList != null)
            {
                MappedItemsList.CleanupItems();
                MappedItemsList.Clear();
                MappedItemsList = null;
            }

            if (DynamicColumnList != null)
            {
                // Cast<ICleanup> throws InvalidCastException unless every column implements
                // ICleanup.
                DynamicColumnList.Cast<ICleanup>().ForEach(i => i.Cleanup());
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

            _selectDocumentsCommand = null;
            _selectRankCommand = null;
            
             // Called last, after this class has released everything it owns.
             base.Cleanup();
        }
    }
}
