/*
 * Drives a grid tab where each row is a compliance document, each column is a rank, and each cell
 * holds the compliance value mapped between them. Refresh loads a template's mappings from the
 * crewing API, builds the rank columns first and then the document rows against them, and records
 * the loaded document and rank ids as the baseline for later selection changes. The document and
 * rank filter dialogs call back into UpdateDocumentTypeIdFilter and UpdateRankTypeIdFilter, which
 * diff each new selection against that baseline to add or remove rows and columns. Clicking a cell
 * opens a popup whose result writes or clears that cell's values, and
 * GetComplianceTemplateMappingsForSave gathers the dirty, non-deleted cells for saving.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ObjectBuilder2;
using Microsoft.Practices.Prism.Logging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.CrewCompliance;
using EvraTo.Framework.Common.Module.Helper.Data.GridView;
using EvraTo.Framework.Common.Module.Helper.Data.Interface.GridView;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Crew;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper;
using static EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data.Enumerations;
using EvraTo.Framework.Resource.Helpers;
using EvraTo.Framework.Resource.VesselComponentIcon;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data;
using static EvraTo.Framework.Resource.Helpers.Constants;
using static EvraTo.Framework.Resource.Helpers.EnumHelper;
using DialogParameters = EvraTo.Framework.Common.Model.DialogParameters;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.CrewComplianceTemplateMaintainer.Mapping
{
    /// <summary>
    /// Tab view model for the mapping step, refreshed with the template summary. The collections
    /// and baseline lists used by Refresh and the filter callbacks are created in Initialise, so it
    /// has to run before them.
    /// </summary>
    public class NewAddEditComplianceTemplateMappingViewModel : TabItemViewModel<ComplianceTemplateSummaryViewModel>
    {
        #region Define private members.
        /// <summary>
        /// Grid rows, one per document entry; each row's MappedItems holds its cells and is indexed
        /// either by a column's ID or by a cell's ParentColumnId.
        /// </summary>
        private SpecialisedObservableCollection<ComplianceTemplateMaintainerMappingDocumentDetailsViewModel> _mappedItemsList;
        /// <summary>
        /// Grid columns, one per rank entry; new rows take their cells from this list, so columns
        /// have to exist before rows are created.
        /// </summary>
        private ObservableCollection<IDataColumn<ComplianceTemplateMaintainerRankDynamicColumnDetails>> _dynamicColumnList;
        /// <summary>
        /// Selected Document ID list, This will be used to filter the selected document grid and custom combo selection.
        /// </summary>
        private SpecialisedObservableCollection<string> _selectedDocumentsId;
        /// <summary>
        /// Selected Rank ID list, This will be used to filter the selected rank grid and custom combo selection.
        /// </summary>
        private SpecialisedObservableCollection<string> _selectedRankId;
        /// <summary>
        /// Ids of documents that currently have a row; UpdateDocumentTypeIdFilter diffs each new
        /// dialog selection against this list and keeps it in step as rows are added or removed.
        /// </summary>
        private List<string> _documentsInTemplateMatrix;
        /// <summary>
        /// Ids of ranks that currently have a column; UpdateRankTypeIdFilter diffs each new dialog
        /// selection against this list and keeps it in step as columns are added or removed.
        /// </summary>
        private List<string> _ranksInTempplateMatrix;
        /// <summary>
        /// RelayCommand to select Document.
        /// </summary>
        private RelayCommand _selectDocumentsCommand;
        /// <summary>
        /// RelayCommand to select Rank.
        /// </summary>
        private RelayCommand _selectRankCommand;
        /// <summary>
        /// RelayCommand to Add/Edit compliance details for the cell.
        /// </summary>
        private RelayCommand<ComplianceTemplateMaintainerMappingCellItemDetailsViewModel> _addEditComplianceDetailsCommand;

        /// <summary>
        /// Event to filter selected document in combo box.
        /// This will return a list of selected document.
        /// </summary>
        public Action<List<Lookup>> OnSelectedDocumentsChanged;
        #endregion

        /// <summary> 
        /// Returns Mapped Item list.
        /// </summary>
        public SpecialisedObservableCollection<ComplianceTemplateMaintainerMappingDocumentDetailsViewModel> MappedItemsList { get { return _mappedItemsList; } set { Set(() => MappedItemsList, ref _mappedItemsList, value); } }
        /// <summary> 
        /// Returns Dynamic column list.
        /// </summary>
        public ObservableCollection<IDataColumn<ComplianceTemplateMaintainerRankDynamicColumnDetails>> DynamicColumnList { get { return _dynamicColumnList; } set { Set(() => DynamicColumnList, ref _dynamicColumnList, value); } }
        /// <summary> 
        /// Returns Selected documents Id List.
        /// </summary>
        public SpecialisedObservableCollection<string> SelectedDocumentsId { get { return _selectedDocumentsId; } set { if (Set(() => SelectedDocumentsId, ref _selectedDocumentsId, value)) { RaisePropertyChanged(nameof(SelectedDocumentsId)); } } }
        /// <summary> 
        /// Returns Selected ranks Id List.
        /// </summary>
        public SpecialisedObservableCollection<string> SelectedRankId { get { return _selectedRankId; } set { if (Set(() => SelectedRankId, ref _selectedRankId, value)) { RaisePropertyChanged(nameof(SelectedRankId)); } } }
        /// <summary>
        /// RelayCommand to Add Edit doucment popup.
        /// </summary>
        public RelayCommand<ComplianceTemplateMaintainerMappingCellItemDetailsViewModel> AddEditComplianceDetailsCommand { get { return _addEditComplianceDetailsCommand ?? (_addEditComplianceDetailsCommand = new RelayCommand<ComplianceTemplateMaintainerMappingCellItemDetailsViewModel>(NavigateToAddEditComplianceDetails)); } }

        /// <summary> 
        /// RelayCommand to select rank.
        /// </summary>  
        public RelayCommand SelectRankCommand
        {
            get
            {
                // Created on first access and reused afterwards; Cleanup clears the backing field,
                // so a later access builds a new command.
                return _selectRankCommand ?? (_selectRankCommand = new RelayCommand(GetSelectedRanks));
            }
        }

        /// <summary> 
        /// RelayCommand to select documents.
        /// </summary>  
        public RelayCommand SelectDocumentsCommand
        {
            get
            {
                // Same lazy pattern; running it opens the document filter dialog through
                // GetSelectedDocuments.
                return _selectDocumentsCommand ?? (_selectDocumentsCommand = new RelayCommand(GetSelectedDocuments));
            }
        }

        #region Initialisation
        /// <summary>
        /// Initialises a new instance of the <see cref="NewAddEditComplianceTemplateMappingViewModel"/> class.
        /// </summary>
        /// <param name="navigation">The navigation.</param>
        public NewAddEditComplianceTemplateMappingViewModel(INavigationContext navigation) : base(navigation, "MAPPING", true, false)
        {
        }
        /// <summary>
        /// Initialisers this instance.
        /// </summary>
        public override void Initialise()
        {
            SelectedDocumentsId = new SpecialisedObservableCollection<string>();
            SelectedRankId = new SpecialisedObservableCollection<string>();
            MappedItemsList = new SpecialisedObservableCollection<ComplianceTemplateMaintainerMappingDocumentDetailsViewModel>();
            DynamicColumnList = new ObservableCollection<IDataColumn<ComplianceTemplateMaintainerRankDynamicColumnDetails>>();
            _selectedRankId = new SpecialisedObservableCollection<string>();
            _selectedDocumentsId = new SpecialisedObservableCollection<string>();
            // Empty baselines: until Refresh loads a template, every document or rank chosen in a
            // filter dialog counts as newly added.
            _documentsInTemplateMatrix = new List<string>();
            _ranksInTempplateMatrix = new List<string>();
        }

        /// <summary>
        /// Refreshes the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public async override void Refresh(ComplianceTemplateSummaryViewModel parameter)
        {
            // A null parameter or a blank TemplateId skips loading, so the grid keeps its current
            // contents; base.Refresh runs in both cases, and only after any loading has finished.
            if (parameter != null && !string.IsNullOrWhiteSpace(parameter.TemplateId))
            {
                await SetMappingDetailsAsync(parameter.TemplateId, this.GetCurrentCancellationToken());
            }
            base.Refresh(parameter);
        }
        /// <summary>
        /// Loads one template's mappings and rebuilds the grid from them. Existing state is reset
        /// before the call, so a cancelled or empty response leaves an empty grid rather than the
        /// previous template's data.
        /// </summary>
        private async Task SetMappingDetailsAsync(string templateId, CancellationToken token)
        {
            ComplianceTemplateMaintainerMappings templateMaintainerDetails = null;
            // Reset runs before the busy indicator and the API call, so stale rows and columns are
            // gone even if the request fails.
            ResetValues();
            AddIsBusy();
            try
            {
                // A cancelled token leaves templateMaintainerDetails null, so nothing is built;
                // other exceptions are not caught here and pass through the finally block, which
                // still removes the busy state.
                templateMaintainerDetails = await VMService.DataService.SSCrewingAPI.GetComplianceTemplateMappingsById(templateId, token);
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
                if (templateMaintainerDetails.RankDynamicColumnDetails != null && templateMaintainerDetails.RankDynamicColumnDetails.Any())
                {
                    // Columns are generated before rows because CreateVM initialises each row's
                    // cells from whatever DynamicColumnList holds at that moment.
                    await GenerateDynamicColumns(templateMaintainerDetails.RankDynamicColumnDetails);
                    // Repeated rank entries give one id each here, while GenerateDynamicColumns
                    // made one column per entry. Example: entries for R1, R1 and R2 give three
                    // columns but only the ids R1 and R2.
                    _selectedRankId.AddRange(templateMaintainerDetails.RankDynamicColumnDetails.Select(x => x.RankId).Distinct().ToList());
                    // ToList takes a separate copy, so later Add and Remove calls on the baseline
                    // do not touch the selected-rank collection handed to the rank dialog.
                    _ranksInTempplateMatrix = _selectedRankId.ToList();
                }
                if (templateMaintainerDetails.DocumentDetails != null && templateMaintainerDetails.DocumentDetails.Any())
                {
                    InitMappingDetails(templateMaintainerDetails.DocumentDetails);
                    // Recorded after the rows are built; ids are made distinct even though
                    // MappedItemsList received one row per detail entry.
                    _documentsInTemplateMatrix = templateMaintainerDetails.DocumentDetails.Select(x => x.DocumentId).Distinct().ToList();
                }
            }
        }

        /// <summary>
        /// Empties the grid and both id sets before a fresh load. Each collection is null-checked
        /// because Cleanup sets them to null, and every column's own Cleanup runs before the column
        /// list is cleared.
        /// </summary>
        private void ResetValues()
        {
            if (MappedItemsList != null)
            {
                MappedItemsList.Reset();
            }
            if (DynamicColumnList != null)
            {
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
        /// Convert document details into row wise mapping list.
        /// </summary>
        /// <param name="documentDetailList">The document detail list.</param>
        private void InitMappingDetails(List<ComplianceTemplateMaintainerMappingDocumentDetails> documentDetailList)
        {
            // Recreates the list if Cleanup nulled it, and does so before the empty check, so
            // MappedItemsList is non-null on return either way.
            if (MappedItemsList == null)
            {
                MappedItemsList = new SpecialisedObservableCollection<ComplianceTemplateMaintainerMappingDocumentDetailsViewModel>();
            }
            if (documentDetailList == null || !documentDetailList.Any()) return;
            // One row per detail entry, each built by CreateVM against the current columns.
            MappedItemsList.AddRange(documentDetailList.Select(doc => CreateVM(doc)).ToList());
            // Seeds the selected-document ids, so the document dialog receives the loaded
            // documents as its current selection.
            _selectedDocumentsId.AddRange(documentDetailList.Select(x => x.DocumentId).Distinct().ToList());
        }

        /// <summary>
        /// Create ComplianceTemplateMaintainerMappingDocumentDetailsViewModel vm object for intialization purpose.
        /// </summary>
        /// <param name="docDetails"></param>
        private ComplianceTemplateMaintainerMappingDocumentDetailsViewModel CreateVM(ComplianceTemplateMaintainerMappingDocumentDetails docDetails)
        {
            var vm = new ComplianceTemplateMaintainerMappingDocumentDetailsViewModel(docDetails, NavigationContext, false);
            // Cells are created from every current column before the row's disabled state is
            // computed, and SetStartMarkDirty runs last, after the loaded values are in place.
            vm.InitRowCellValues(DynamicColumnList, true);
            vm.UpdateIsCellDisabledForRowCells();
            vm.SetStartMarkDirty();
            return vm;
        }

        /// <summary>
        /// Adds the dynamic columns.
        /// </summary>
        /// <param name="dynamicList">The dynamic list.</param>
        private async Task GenerateDynamicColumns(List<ComplianceTemplateMaintainerRankDynamicColumnDetails> dynamicList)
        {
            // Recreates the collection if Cleanup nulled it.
            if (DynamicColumnList == null)
            {
                DynamicColumnList = new ObservableCollection<IDataColumn<ComplianceTemplateMaintainerRankDynamicColumnDetails>>();
            }
            if (dynamicList != null && dynamicList.Any())
            {
                // One column per entry, with no de-duplication by rank.
                DynamicColumnList.AddRange(dynamicList.Select(item => GetColumnObj(item)).ToList());
            }
            // The 100 ms wait completes before control returns to SetMappingDetailsAsync, so the
            // rank ids and the rows are recorded only after it.
            await Task.Delay(100);
        }

        /// <summary>
        /// Generates dynamic columns for grid view.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private IDataColumn<ComplianceTemplateMaintainerRankDynamicColumnDetails> GetColumnObj(ComplianceTemplateMaintainerRankDynamicColumnDetails item)
        {
            // Each column keeps its rank entry as Entity, which RemoveColumn matches by RankId,
            // and shows the rank short code upper-cased as its header, for example "cpt" becomes
            // "CPT"; a null RankShortCode throws here. Cells bind to TmcShortCode and are rendered
            // through the cell template and zero-padding style looked up by these keys.
            var dynamicColumn = new DataColumnViewModel<ComplianceTemplateMaintainerRankDynamicColumnDetails>(NavigationContext)
            {
                Entity = item,
                Header = item.RankShortCode.ToUpper(),
                DataMemberBindingPropertyPath = nameof(item.TmcShortCode),
                DataMemberBindingFallbackValue = CommonFallbackValue,
                DataMemberBindingTargetNullValue = CommonTargetNullValue,
                TextAlignment = TextAlignment.Left,
                CellTemplateStaticResourceKey = "DynamicColumnCellTemplate",
                CellStyleStaticResourceKey = "GridViewCellZeroPaddingStyleCustom",
                Width = Telerik.Windows.Controls.GridViewLength.Auto
            };
            return dynamicColumn;
        }
        #endregion

        #region Documents and Rank Selection
        /// <summary>
        /// Navigates to the selected document group view
        /// </summary>
        private void GetSelectedDocuments()
        {
            // The dialog gets the live SelectedDocumentsId collection and reports the final choice
            // to UpdateDocumentTypeIdFilter; nothing opens once Cleanup has nulled the collection.
            if (SelectedDocumentsId != null)
            {
                VMService.ModuleNavigationService.Crew.CrewingNavigateAddCrewDocumentGroupFilterDialogView(NavigationContext, SelectedDocumentsId, null, null, UpdateDocumentTypeIdFilter);
            }
        }

        /// <summary>
        /// Navigates to the selected rank group view
        /// </summary>
        private void GetSelectedRanks()
        {
            if (SelectedRankId != null)
            {
                // Same as for documents but for ranks with multi-select on; the result goes to
                // UpdateRankTypeIdFilter.
                VMService.ModuleNavigationService.Crew.CrewingNavigateAddCrewRankGroupFilterDialogView(NavigationContext, SelectedRankId, null, UpdateRankTypeIdFilter, isMultiSelect: true);
            }
        }
        #endregion
        #region Compliance document popup
        /// <summary>
        /// Navigate to compliance template mapping item details popup and action the output
        /// </summary>
        /// <param name="cellItem"></param>
        private void NavigateToAddEditComplianceDetails(ComplianceTemplateMaintainerMappingCellItemDetailsViewModel cellItem)
        {
            // A disabled cell gets an alert instead of the popup. If the cell is itself an All
            // Ranks or Any Rank requirement, the text asks to delete the document's existing
            // requirements first; otherwise it asks to delete the All Ranks/Any Rank one. Example:
            // TmiAllRanks false and TmiAnyRank true give the first text naming "Any Rank".
            if (cellItem != null && cellItem.IsCellDisabled)
            {
                string message = (cellItem.TmiAllRanks || cellItem.TmiAnyRank) ? $"Please delete the existing requirements for this document before trying" +
                    $"\r\nto specify an option for: {(cellItem.TmiAllRanks ? "All Ranks" : "Any Rank")}\r\n" :
                    "Please delete the requirement for: All Ranks/Any Rank before attempting at add a" +
                    "\r\nseparate rank requirement for this document\r\n";
             
                VMService.DialogService.Alert(new DialogParameters
                {
                    Content = message,
                    OkButtonContent = "OK"
                });
                return;
            }

            // The popup edits the cell's Entity and hands its result and action type back to
            // OnCloseCompliancePopup.
            if (cellItem != null && cellItem.Entity != null)
            {
                VMService.ModuleNavigationService.CrewMaintenance.NavigateNewAddEditComplianceTemplateMappingItemDetailView(NavigationContext, cellItem.Entity, OnCloseCompliancePopup);
            }
        }
        /// <summary>
        /// Operate with compliance template mapping item details popup result
        /// </summary>
        /// <param name="item"></param>
        /// <param name="type"></param>
        private void OnCloseCompliancePopup(object item, object type)
        {
            // Both casts give null for any other type, and a null or unrecognised action type
            // matches neither branch, so such results are ignored.
            var updatedItem = item as ComplianceTemplateMaintainerMappingCellItemDetails;
            var actionTye = type as CompliancePopupActionType?;
            if (updatedItem != null && actionTye == CompliancePopupActionType.Add)
            {
                CompliancePopupAddAction(updatedItem);
            }
            else if (updatedItem != null && actionTye == CompliancePopupActionType.Remove)
            {
                CompliancePopupRemoveAction(updatedItem);
            }
        }
        /// <summary>
        /// Set the mapping details for selected cell
        /// </summary>
        /// <param name="updatedItem"></param>
        private void CompliancePopupAddAction(ComplianceTemplateMaintainerMappingCellItemDetails updatedItem)
        {
            // The target row is the first with the same DocumentId; within it the target cell is
            // the first non-deleted cell for the rank, reached through its ParentColumnId key.
            var rowItem = MappedItemsList.Where(x => x.DocumentId == updatedItem.DocumentId).FirstOrDefault();
            if (rowItem != null && rowItem.MappedItems != null)
            {
                var parentItem = rowItem.MappedItems.Where(x => x.RankId == updatedItem.RankId && !x.IsCellDeleted).Select(x => x.ParentColumnId).FirstOrDefault();
                // The cell object is edited in place and then stored back under the same key.
                ComplianceTemplateMaintainerMappingCellItemDetailsViewModel cellObj = rowItem.MappedItems[parentItem];
                cellObj.TmcId = updatedItem.TmcId;
                cellObj.TmcValue = updatedItem.TmcValue;
                cellObj.TmcShortCode = updatedItem.TmcShortCode;
                cellObj.TmcColor = updatedItem.TmcColor;
                cellObj.TmiFlagSpecific = updatedItem.TmiFlagSpecific;
                rowItem.MappedItems[parentItem] = cellObj;
                // Recomputed after the write so the row's disabled cells reflect the new value;
                // the alerts in NavigateToAddEditComplianceDetails show that All Ranks or Any Rank
                // requirements and single-rank requirements block each other.
                rowItem.UpdateIsCellDisabledForRowCells();
            }
        }

        /// <summary>
        /// remove the selected cell.
        /// </summary>
        /// <param name="updatedItem"></param>
        private void CompliancePopupRemoveAction(ComplianceTemplateMaintainerMappingCellItemDetails updatedItem)
        {
            // Finds the cell exactly as CompliancePopupAddAction does.
            var rowItem = MappedItemsList.Where(x => x.DocumentId == updatedItem.DocumentId).FirstOrDefault();

            if (rowItem != null && rowItem.MappedItems != null)
            {
                var parentItem = rowItem.MappedItems.Where(x => x.RankId == updatedItem.RankId && !x.IsCellDeleted).Select(x => x.ParentColumnId).FirstOrDefault();
                ComplianceTemplateMaintainerMappingCellItemDetailsViewModel cellObj = rowItem.MappedItems[parentItem];
                // Clears the compliance values but leaves IsCellDeleted unchanged, so the emptied
                // cell is still picked up by GetComplianceTemplateMappingsForSave if it is dirty.
                cellObj.TmcId = null;
                cellObj.TmcValue = null;
                cellObj.TmcShortCode = null;
                cellObj.TmcColor = null;
                cellObj.TmiFlagSpecific = false;
                rowItem.MappedItems[parentItem] = cellObj;
                rowItem.UpdateIsCellDisabledForRowCells();
            }
        }
        #endregion
        #region Update Selected Document and Rank
        /// <summary>
        /// Update DocumentTypeId Filter.
        /// </summary>
        /// <param name="selectedDocuments"></param>
        public void UpdateDocumentTypeIdFilter(List<Lookup> selectedDocuments)
        {
            // A null selection changes nothing and raises no callback.
            if (selectedDocuments != null)
            {
                // Example: baseline [A, B] and selection [B, C] give added [C] and removed [A]; B
                // keeps its row and its cell values untouched.
                var newlyAddedDocIds = selectedDocuments?.Select(x => x.Identifier).Except(_documentsInTemplateMatrix).ToList();
                var newlyAddedDocuments = selectedDocuments.Where(x => newlyAddedDocIds.Contains(x.Identifier)).ToList();
                var newlyRemovedDocuments = _documentsInTemplateMatrix.Except(selectedDocuments.Select(x => x.Identifier).ToList()).ToList();

                // Removals run first; RemoveRow ignores a null row, so a baseline id that has no
                // row is simply dropped from the baseline.
                foreach (var docId in newlyRemovedDocuments)
                {
                    var docToRemove = MappedItemsList.FirstOrDefault(x => x.DocumentId == docId);
                    _documentsInTemplateMatrix.Remove(docId);
                    RemoveRow(docToRemove);
                }


                foreach (var newDoc in newlyAddedDocuments)
                {

                    // New rows start from the lookup alone, with identifier, description and long
                    // description and no compliance values.
                    var doc = new ComplianceTemplateMaintainerMappingDocumentDetails
                    {
                        DocumentId = newDoc.Identifier,
                        Document = newDoc.Description,
                        DocumentReference = newDoc.LongDescription
                    };
                    var vm = new ComplianceTemplateMaintainerMappingDocumentDetailsViewModel(doc, NavigationContext, false);
                    // Cells come from every current column; unlike CreateVM, no disabled-state
                    // update or SetStartMarkDirty call is made for these rows.
                    vm.InitRowCellValues(DynamicColumnList, true);
                    MappedItemsList.Add(vm);
                    _documentsInTemplateMatrix.Add(newDoc.Identifier);

                }

                // Listeners get the full selection, not just the changes, and only after the rows
                // have been updated.
                if (OnSelectedDocumentsChanged != null)
                {
                    OnSelectedDocumentsChanged(selectedDocuments);
                }
                RaisePropertyChanged(nameof(UpdateDocumentTypeIdFilter));
            }
        }
        /// <summary>
        /// Update Rank Type Id filter
        /// </summary>
        /// <param name="selectedRanks"></param>
        public void UpdateRankTypeIdFilter(List<Lookup> selectedRanks)
        {
            if (selectedRanks != null)
            {
                // Same diff as for documents, keyed on rank ids. Example: baseline [R1, R2] and
                // selection [R2, R3] remove the R1 column and add an R3 column.
                var newlyAddedRankIds = selectedRanks?.Select(x => x.Identifier).Except(_ranksInTempplateMatrix).ToList();
                var newlyAddedRanks = selectedRanks.Where(x => newlyAddedRankIds.Contains(x.Identifier)).ToList();
                var newlyRemovedRanks = _ranksInTempplateMatrix.Except(selectedRanks.Select(x => x.Identifier).ToList()).ToList();

                foreach (var rank in newlyRemovedRanks)
                {
                    _ranksInTempplateMatrix.Remove(rank);
                    RemoveColumn(rank);
                }
                // New columns are collected separately so existing rows can be extended with only
                // these, not the whole column list.
                var newDynamicList = new List<IDataColumn<ComplianceTemplateMaintainerRankDynamicColumnDetails>>();
                foreach (var newRank in newlyAddedRanks)
                {

                    var newRankDynamic = new ComplianceTemplateMaintainerRankDynamicColumnDetails
                    {
                        RankId = newRank.Identifier,
                        RankShortCode = newRank.ShortCode,
                        RankName = newRank.Description
                    };
                    newDynamicList.Add(GetColumnObj(newRankDynamic));
                    _ranksInTempplateMatrix.Add(newRank.Identifier);
                }
                // With no added ranks the rows are left alone, so removing ranks alone does not
                // recompute any row's disabled state.
                if (newDynamicList != null && newDynamicList.Any())
                {

                    DynamicColumnList.AddRange(newDynamicList);

                    foreach (var doc in MappedItemsList)
                    {
                        // Each row gets its own collection holding only the new columns,
                        // initialised with isCallFromDocuments false, and then has its disabled
                        // state recomputed.
                        ObservableCollection<IDataColumn<ComplianceTemplateMaintainerRankDynamicColumnDetails>> rankDynamicCollection = new ObservableCollection<IDataColumn<ComplianceTemplateMaintainerRankDynamicColumnDetails>>();
                        rankDynamicCollection.AddRange(newDynamicList);

                        //Reinitialize will refresh the row with new rank values and will generate new grid columns. 
                        doc.InitRowCellValues(rankDynamicCollection, isCallFromDocuments: false);
                        doc.UpdateIsCellDisabledForRowCells();
                    }
                }
                RaisePropertyChanged(nameof(UpdateRankTypeIdFilter));
            }
        }
        /// <summary>
        /// Remove row.
        /// </summary>
        /// <param name="row"></param>
        private void RemoveRow(ComplianceTemplateMaintainerMappingDocumentDetailsViewModel row)
        {
            // A null row, such as a baseline id with no matching row, is ignored.
            if (row != null)
            {
                if (DynamicColumnList != null && DynamicColumnList.Any())
                {
                    foreach (var col in DynamicColumnList)
                    {
                        // Every cell of the row under the current columns has TmcId cleared and is
                        // marked deleted before the row leaves the list.
                        row.MappedItems[col.ID].TmcId = null;
                        row.MappedItems[col.ID].IsCellDeleted = true;
                    }
                }
                MappedItemsList.Remove(row);
            }
        }

        /// <summary>
        /// Remove selected column
        /// </summary>
        /// <param name="rankId"></param>
        private void RemoveColumn(string rankId)
        {
            // Only the first column whose rank entry matches rankId is removed. That column's cell
            // in every row is cleared and marked deleted, which keeps it out of
            // GetComplianceTemplateMappingsForSave, and the column is cleaned up last, after the
            // rows are updated.
            var DynamicList = new List<IDataColumn<ComplianceTemplateMaintainerRankDynamicColumnDetails>>();
            var columnToBeRemoved = DynamicColumnList.FirstOrDefault(x => x.Entity.RankId == rankId);
            DynamicList.Add(columnToBeRemoved);
            // An unknown rank id finds no column; the list then holds only null and nothing else
            // runs.
            if (columnToBeRemoved != null)
            {
                DynamicColumnList.Remove(columnToBeRemoved);
                foreach (var doc in MappedItemsList)
                {
                    foreach (var item in DynamicList)
                    {
                        // The column has already left DynamicColumnList above, so this Remove
                        // finds nothing and is harmless.
                        DynamicColumnList.Remove(item);
                        doc.MappedItems[item.ID].TmcId = null;
                        doc.MappedItems[item.ID].IsCellDeleted = true;
                    }
                }
                foreach (var item in DynamicList)
                {
                    item.Cleanup();
                }
            }
        }
        #endregion

        /// <summary>
        /// Get ComplianceCoverageDocumentResponse TreeNodes
        /// </summary>
        /// <param name="documentId"></param>
        /// <param name="complianceCoverageDocuments"></param>
        /// <returns></returns>
        private ObservableCollection<ComplianceCoverageDocumentResponseTreeNode> GetChildren(string documentId, List<ComplianceCoverageDocumentResponse> complianceCoverageDocuments)
        {
            // Builds a tree recursively: the children of documentId are the entries whose
            // ParentDocumentId equals it, each wrapped with its own children. Example: X with
            // parent P and Y with parent X give, for P, one node X holding Y. A cycle of parent
            // ids would recurse without end.
            return new ObservableCollection<ComplianceCoverageDocumentResponseTreeNode>(complianceCoverageDocuments
                .Where(doc => doc.ParentDocumentId == documentId)
                .Select(node => new ComplianceCoverageDocumentResponseTreeNode(new ComplianceCoverageDocumentResponseViewModel(node, NavigationContext),
                GetChildren(node.DocumentId, complianceCoverageDocuments))).ToArray());
        }

        /// <summary>
        /// Get dirty mapping details only.
        /// </summary>
        /// <returns></returns>
        public List<ComplianceTemplateMaintainerMappingCellItem> GetComplianceTemplateMappingsForSave()
        {
            // Only cells that are dirty and not deleted are returned, each as a new item with
            // TmiId null. Example: a row whose cells are clean, dirty, and dirty but deleted
            // contributes one item; rows already removed from MappedItemsList contribute nothing.
            List<ComplianceTemplateMaintainerMappingCellItem> complianceTemplateMaintainerMappingCellItems = new List<ComplianceTemplateMaintainerMappingCellItem>();
            if (MappedItemsList != null && MappedItemsList.Any())
            {
                foreach (var docRow in MappedItemsList)
                {
                    if (docRow.MappedItems.Any(col => col.IsDirty == true && col.IsCellDeleted == false))
                    {
                        complianceTemplateMaintainerMappingCellItems.AddRange(docRow.MappedItems.Where(col => col.IsDirty == true && col.IsCellDeleted == false).ToList().Select(x =>
                        new ComplianceTemplateMaintainerMappingCellItem
                        {
                            TmiId = null,
                            RankId = x.RankId,
                            DocumentId = x.DocumentId,
                            TmcId = x.TmcId,
                            TmiFlagSpecific =x.TmiFlagSpecific,
                            TmiAllRanks = x.TmiAllRanks,
                            TmiAnyRank = x.TmiAnyRank,
                        }).ToList());
                    }
                }
            }
            return complianceTemplateMaintainerMappingCellItems;
        }

        /// <summary>
        /// Cleans up the core properties
        /// This allows for Garbage Collector to pick up resource intensive objects
        /// No new methods|properties
        /// </summary>
        public override void Cleanup()
        {
            // Releases the rows and columns, then nulls each collection; ResetValues,
            // InitMappingDetails and GenerateDynamicColumns null-check or recreate collections and
            // so tolerate this state.
            if (MappedItemsList != null)
            {
                MappedItemsList.CleanupItems();
                MappedItemsList.Clear();
                MappedItemsList = null;
            }
            if (DynamicColumnList != null)
            {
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
            
            // With these fields cleared, the lazy getters build fresh commands on any later
            // access.
            this._selectDocumentsCommand = null;
            this._selectRankCommand = null;

            // Base cleanup runs last, after this class has released its own collections.
            base.Cleanup();
        }
    }
}
