/*
 * Keeps a grid for a compliance template in which document rows meet rank columns and each cell
 * holds one requirement code. A caller first passes the saved mapping to SetMappingDetails.
 * Refresh then clears all state and rebuilds the grid, adding rank columns before document rows
 * because each row creates its cells against the columns that already exist. The document and rank
 * filter dialogs return their selections through callbacks that compare them with the private
 * tracking lists and add or remove rows and columns; cells taken out this way are kept in
 * DeletedCells. A per-cell popup fills or clears one cell, GetComplianceTemplateMappingsForSave
 * collects the rows to save, and two further commands load equivalence and coverage documents for
 * a single document id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper;
using static EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data.Enumerations;
using System.Collections.ObjectModel;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Module.Helper.Data.Interface.GridView;
using EvraTo.Framework.Common.Module.Helper.Data.GridView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Crew;
using EvraTo.Framework.Common.Model.CrewCompliance;
using System.Threading;
using EvraTo.Framework.Common.Model;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.DataServices.Shared.Contracts.Common;
using Telerik.Windows.Controls;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.CrewComplianceTemplateMaintainer.Mapping
{
    public class NewComplianceTemplateMaintainerMappingViewModel : TabItemViewModel<ComplianceTemplateSummaryViewModel>
    {
        #region Action

        /// <summary>
        /// Invoked at the end of UpdateDocumentTypeIdFilter with the whole selection returned by
        /// the dialog, not only the documents that were added or removed.
        /// </summary>
        public Action<List<Lookup>> OnSelectedDocumentsChanged;

        #endregion Action

        #region Field(s)
        /// <summary>
        /// Document ids currently shown as rows. Each new filter selection is compared with this
        /// list to find added and removed documents, and the list is updated as rows change.
        /// </summary>
        private List<string> _documentsInTemplateMatrix;
        /// <summary>
        /// Rank ids currently shown as columns, kept in step with DynamicColumnList so that
        /// UpdateRankTypeIdFilter can compare a new rank selection against the grid.
        /// </summary>
        private List<string> _ranksInTempplateMatrix;
        /// <summary>
        /// Saved mapping stored by SetMappingDetails. It is read only when Refresh rebuilds the
        /// grid, so it has to be set before Refresh for any saved data to appear.
        /// </summary>
        private ComplianceTemplateMaintainerMappings _templateMaintainerDetails;
        #endregion Field(s)

        #region Public Property

        private bool _isViewOnly;
        public bool IsViewOnly
        {
            get => _isViewOnly;
            set => this.Set(() => IsViewOnly, ref _isViewOnly, value);
        }

        private bool _isCoreTemplate;
        public bool IsCoreTemplate
        {
            get => _isCoreTemplate;
            set => this.Set(() => IsCoreTemplate, ref _isCoreTemplate, value);
        }

        /// <summary>
        /// One view model per document row. Each row's MappedItems is indexed by a column ID, which
        /// gives one cell per rank column.
        /// </summary>
        private SpecialisedObservableCollection<ComplianceTemplateMaintainerMappingDocumentDetailsViewModel> _mappedItemsList;
        public SpecialisedObservableCollection<ComplianceTemplateMaintainerMappingDocumentDetailsViewModel> MappedItemsList
        {
            get => _mappedItemsList;
            set => this.Set(() => MappedItemsList, ref _mappedItemsList, value);
        }

        /// <summary>
        /// Rank columns of the grid. Each column wraps one rank's details as its Entity, and every
        /// row's cells are looked up by these columns' ID.
        /// </summary>
        private ObservableCollection<IDataColumn<ComplianceTemplateMaintainerRankDynamicColumnDetails>> _dynamicColumnList;
        public ObservableCollection<IDataColumn<ComplianceTemplateMaintainerRankDynamicColumnDetails>> DynamicColumnList
        {
            get => _dynamicColumnList;
            set => this.Set(() => DynamicColumnList, ref _dynamicColumnList, value);
        }

        /// <summary>
        /// Passed to the document filter dialog as the current selection and filled from the loaded
        /// rows in InitMappingDetails. When Set reports a change, the setter raises PropertyChanged
        /// a second time.
        /// </summary>
        private SpecialisedObservableCollection<string> _selectedDocumentsId;
        public SpecialisedObservableCollection<string> SelectedDocumentsId
        {
            get
            {
                return _selectedDocumentsId;
            }

            set
            {
                if (Set(() => SelectedDocumentsId, ref _selectedDocumentsId, value))
                {
                    RaisePropertyChanged("SelectedDocumentsId");
                }
            }
        }

        /// <summary>
        /// Passed to the rank filter dialog as the current selection and filled with the distinct
        /// rank ids of the loaded columns in UpdateMappingDetailsAsync.
        /// </summary>
        private SpecialisedObservableCollection<string> _selectedRankId;
        public SpecialisedObservableCollection<string> SelectedRankId
        {
            get
            {
                return _selectedRankId;
            }

            set
            {
                if (Set(() => SelectedRankId, ref _selectedRankId, value))
                {
                    RaisePropertyChanged("SelectedRankId");
                }
            }
        }

        /// <summary>
        /// GetEquivalenceDocumentList assigns the backing field directly and then raises the change
        /// notification itself, so the setter is not used on that path.
        /// </summary>
        private List<ComplianceEquivalenceDocumentResponse> _equivalenceDocumentList;
        public List<ComplianceEquivalenceDocumentResponse> EquivalenceDocumentList
        {
            get
            {
                return _equivalenceDocumentList;
            }

            set
            {
                Set(() => EquivalenceDocumentList, ref _equivalenceDocumentList, value);
            }
        }

        /// <summary>
        /// Root nodes of the coverage tree for the last document requested. Roots are first-level
        /// parents, and children are linked through ParentDocumentId in GetChildren.
        /// </summary>
        private SpecialisedObservableCollection<ITreeNode<ComplianceCoverageDocumentResponseViewModel>> _coverageDocumentList;
        public SpecialisedObservableCollection<ITreeNode<ComplianceCoverageDocumentResponseViewModel>> CoverageDocumentList
        {
            get
            {
                return _coverageDocumentList;
            }

            set
            {
                if (Set(() => CoverageDocumentList, ref _coverageDocumentList, value))
                {
                    RaisePropertyChanged("CoverageDocumentList");
                }
            }
        }

        private bool _isEquivalenceDocumentDetailsLoading;
        public bool IsEquivalenceDocumentDetailsLoading
        {
            get => _isEquivalenceDocumentDetailsLoading;
            set => this.Set(() => IsEquivalenceDocumentDetailsLoading, ref _isEquivalenceDocumentDetailsLoading, value);
        }

        private bool _isCoverageDocumentDetailsLoading;
        public bool IsCoverageDocumentDetailsLoading
        {
            get => _isCoverageDocumentDetailsLoading;
            set => this.Set(() => IsCoverageDocumentDetailsLoading, ref _isCoverageDocumentDetailsLoading, value);
        }

        /// <summary>
        /// Cells removed along with a row or a column. Each one is marked IsCellDeleted with TmcId
        /// cleared, and those that carry a TmiId are added to the save list.
        /// </summary>
        private List<ComplianceTemplateMaintainerMappingCellItemDetailsViewModel> _deletedCells;
        public List<ComplianceTemplateMaintainerMappingCellItemDetailsViewModel> DeletedCells
        {
            get => _deletedCells;
            set => this.Set(() => DeletedCells, ref _deletedCells, value);
        }
        #endregion Public Property

        #region COMMAND(S)

        private RelayCommand _selectDocumentsCommand;
        public RelayCommand SelectDocumentsCommand
        {
            get
            {
                // The command is created on first access and cached. Cleanup nulls the backing
                // field, so the next access creates a new instance.
                return _selectDocumentsCommand ?? (_selectDocumentsCommand = new RelayCommand(GetSelectedDocuments));
            }
        }

        private RelayCommand _selectRankCommand;
        public RelayCommand SelectRankCommand
        {
            get
            {
                return _selectRankCommand ?? (_selectRankCommand = new RelayCommand(GetSelectedRanks));
            }
        }

        private RelayCommand<ComplianceTemplateMaintainerMappingCellItemDetailsViewModel> _addEditComplianceDetailsCommand;
        public RelayCommand<ComplianceTemplateMaintainerMappingCellItemDetailsViewModel> AddEditComplianceDetailsCommand
        {
            get
            {
                return _addEditComplianceDetailsCommand ?? (_addEditComplianceDetailsCommand = new RelayCommand<ComplianceTemplateMaintainerMappingCellItemDetailsViewModel>(NavigateToAddEditComplianceDetails));
            }
        }

        private RelayCommand<string> _getEquivalenceDocumentListCommand;
        public RelayCommand<string> GetEquivalenceDocumentListCommand
        {
            get
            {
                return _getEquivalenceDocumentListCommand ?? (_getEquivalenceDocumentListCommand = new RelayCommand<string>(GetEquivalenceDocumentList));
            }
        }

        private RelayCommand<string> _getCoverageDocumentListCommand;
        public RelayCommand<string> GetCoverageDocumentListCommand
        {
            get
            {
                return _getCoverageDocumentListCommand ?? (_getCoverageDocumentListCommand = new RelayCommand<string>(GetCoverageDocumentList));
            }
        }
        #endregion COMMAND(S)

        #region Constructor(S)

        /// <summary>
        /// Passes the tab title "MAPPING" and the closable and tab-reference flags to the base tab
        /// view model. The collections are created later in Initialise.
        /// </summary>
        public NewComplianceTemplateMaintainerMappingViewModel(INavigationContext navigationContext)
            : base(navigationContext, "MAPPING", isClosable: true, allowOpenNewTabReference: false)
        {
        }

        #endregion Constructor(S)

        #region Method(s)

        #region Tracked Method(s)

        /// <summary>
        /// Creates empty collections so that the later AddRange calls and the filter callbacks have
        /// targets. UpdateMappingDetailsAsync and InitMappingDetails append to the _selectedRankId
        /// and _selectedDocumentsId fields without checking them for null.
        /// </summary>
        public override void Initialise()
        {
            SelectedDocumentsId = new SpecialisedObservableCollection<string>();
            SelectedRankId = new SpecialisedObservableCollection<string>();
            MappedItemsList = new SpecialisedObservableCollection<ComplianceTemplateMaintainerMappingDocumentDetailsViewModel>();
            DynamicColumnList = new ObservableCollection<IDataColumn<ComplianceTemplateMaintainerRankDynamicColumnDetails>>();
            CoverageDocumentList = new SpecialisedObservableCollection<ITreeNode<ComplianceCoverageDocumentResponseViewModel>>();

            _documentsInTemplateMatrix = new List<string>();
            _ranksInTempplateMatrix = new List<string>();
            _documentsInTemplateMatrix = new List<string>();
            _ranksInTempplateMatrix = new List<string>();
            DeletedCells = new List<ComplianceTemplateMaintainerMappingCellItemDetailsViewModel>();
        }

        /// <summary>
        /// Declared async void, so the caller does not wait for the reload. Inside the method,
        /// base.Refresh runs only after the grid has been rebuilt. A null parameter or a blank
        /// TemplateId skips the reload, and only base.Refresh runs.
        /// </summary>
        public override async void Refresh(ComplianceTemplateSummaryViewModel parameter)
        {
            if (parameter != null && !string.IsNullOrWhiteSpace(parameter.TemplateId))
            {
                await UpdateMappingDetailsAsync(parameter.TemplateId, GetCurrentCancellationToken());
                // Set only after the rebuild has finished, so the flag does not change while the
                // grid is still being built.
                IsCoreTemplate = parameter.IsCore;
            }

            base.Refresh(parameter);
        }

        /// <summary>
        /// Only stores the mapping. The grid stays unchanged until the next Refresh reads the
        /// stored value.
        /// </summary>
        public void SetMappingDetails(ComplianceTemplateMaintainerMappings templateMaintainerDetails)
        {
            _templateMaintainerDetails = templateMaintainerDetails;
        }

        private async Task UpdateMappingDetailsAsync(
            string templateId,
            CancellationToken token)
        {
            // Clears the previous grid first, so a second Refresh does not add duplicate rows or
            // columns to the old ones.
            ResetValues();

            if (_templateMaintainerDetails != null && _templateMaintainerDetails.RankDynamicColumnDetails != null && _templateMaintainerDetails.RankDynamicColumnDetails.Any())
            {
                // Columns are created before InitMappingDetails runs, because each row builds its
                // cells from DynamicColumnList. ConfigureAwait(true) resumes on the captured
                // context, and the code that follows changes bound collections.
                await GenerateDynamicColumns(_templateMaintainerDetails.RankDynamicColumnDetails).ConfigureAwait(true);
                // One column is made for each detail item, but the selected rank ids are passed
                // through Distinct. For example, details for ranks A, B and A give a selection of
                // A and B.
                _selectedRankId.AddRange(_templateMaintainerDetails.RankDynamicColumnDetails.Select(x => x.RankId).Distinct().ToList());
                // ToList copies the ids into a separate tracking list, so later edits to the
                // tracking list leave the dialog selection unchanged.
                _ranksInTempplateMatrix = _selectedRankId.ToList();
            }

            if (_templateMaintainerDetails != null && _templateMaintainerDetails.DocumentDetails != null && _templateMaintainerDetails.DocumentDetails.Any())
            {
                InitMappingDetails(_templateMaintainerDetails.DocumentDetails);
                // Tracks the distinct document ids of the loaded rows, so the next document filter
                // result can be compared against them.
                _documentsInTemplateMatrix = _templateMaintainerDetails.DocumentDetails.Select(x => x.DocumentId).Distinct().ToList();
            }
        }

        /// <summary>
        /// Each call is null-conditional, so any collection that is currently null is skipped.
        /// Columns are cleaned up through a ToList snapshot before the list itself is cleared.
        /// </summary>
        private void ResetValues()
        {
            MappedItemsList?.Reset();
            DynamicColumnList?.ToList().ForEach(x => x.Cleanup());
            DynamicColumnList?.Clear();
            SelectedDocumentsId?.Clear();
            SelectedRankId?.Clear();
            _documentsInTemplateMatrix?.Clear();
            _ranksInTempplateMatrix?.Clear();
            DeletedCells?.Clear();
        }

        #endregion Tracked Method(s)

        #region Init Methods      

        /// <summary>
        /// Builds one row view model per saved document and records the distinct document ids as
        /// the dialog selection. With null or empty input, MappedItemsList ends up existing but
        /// empty.
        /// </summary>
        private void InitMappingDetails(List<ComplianceTemplateMaintainerMappingDocumentDetails> documentDetailList)
        {
            if (MappedItemsList == null)
            {
                MappedItemsList = new SpecialisedObservableCollection<ComplianceTemplateMaintainerMappingDocumentDetailsViewModel>();
            }

            if (documentDetailList == null || !documentDetailList.Any())
                return;
            MappedItemsList.AddRange(documentDetailList.Select(doc => CreateVM(doc)).ToList());
            _selectedDocumentsId.AddRange(documentDetailList.Select(x => x.DocumentId).Distinct().ToList());
        }

        /// <summary>
        /// Cells are created from the current columns with their dirty flags reset, and then the
        /// disabled flags are computed. SetStartMarkDirty is called last, after the row is fully
        /// set up.
        /// </summary>
        private ComplianceTemplateMaintainerMappingDocumentDetailsViewModel CreateVM(ComplianceTemplateMaintainerMappingDocumentDetails docDetails)
        {
            ComplianceTemplateMaintainerMappingDocumentDetailsViewModel documentDetails = new ComplianceTemplateMaintainerMappingDocumentDetailsViewModel(docDetails, NavigationContext, false);
            documentDetails.InitRowCellValues(DynamicColumnList, shouldResetDirty: true);
            documentDetails.UpdateIsCellDisabledForRowCells();
            documentDetails.SetStartMarkDirty();
            return documentDetails;
        }

        /// <summary>
        /// Appends one column per detail item and then waits a fixed 100 ms before returning, so
        /// the caller's row creation starts at least that long after the columns are added.
        /// </summary>
        private async Task GenerateDynamicColumns(List<ComplianceTemplateMaintainerRankDynamicColumnDetails> dynamicList)
        {
            if (DynamicColumnList == null)
            {
                DynamicColumnList = new ObservableCollection<IDataColumn<ComplianceTemplateMaintainerRankDynamicColumnDetails>>();
            }

            if (dynamicList != null && dynamicList.Any())
            {
                DynamicColumnList.AddRange(dynamicList.Select(item => GetColumnObj(item)).ToList());
            }

            await Task.Delay(100);
        }
        #endregion Init Methods

        #region Component specific Methods     

        /// <summary>
        /// Builds one grid column whose cells bind to TmcShortCode. The rank detail is used as both
        /// Entity and Header, and the resource keys name the templates and styles the view uses.
        /// </summary>
        private IDataColumn<ComplianceTemplateMaintainerRankDynamicColumnDetails> GetColumnObj(ComplianceTemplateMaintainerRankDynamicColumnDetails item)
        {
            DataColumnViewModel<ComplianceTemplateMaintainerRankDynamicColumnDetails> complianceColumnViewModel = new DataColumnViewModel<ComplianceTemplateMaintainerRankDynamicColumnDetails>(NavigationContext)
            {
                Entity = item,
                Header = item,
                DataMemberBindingPropertyPath = "TmcShortCode",
                DataMemberBindingFallbackValue = Resource.Helpers.Constants.CommonFallbackValue,
                DataMemberBindingTargetNullValue = Resource.Helpers.Constants.CommonTargetNullValue,
                TextAlignment = System.Windows.TextAlignment.Left,
                CellTemplateStaticResourceKey = "DynamicColumnCellTemplate",
                CellStyleStaticResourceKey = "GridViewCellZeroPaddingStyleCustom",
                Width = Telerik.Windows.Controls.GridViewLength.Auto,
                HeaderTemplateStaticResourceKey = "DynamicColumnHeaderTemplate"
            };
            return complianceColumnViewModel;
        }

        /// <summary>
        /// Opens the document filter dialog with the current selection. The documents chosen there
        /// come back through UpdateDocumentTypeIdFilter.
        /// </summary>
        private void GetSelectedDocuments()
        {
            if (SelectedDocumentsId != null)
            {
                VMService.ModuleNavigationService.Crew.CrewingNavigateAddCrewDocumentGroupFilterDialogView(NavigationContext, SelectedDocumentsId, null, null, UpdateDocumentTypeIdFilter);
            }
        }

        /// <summary>
        /// Opens the rank filter dialog with the current selection. The ranks chosen there come
        /// back through UpdateRankTypeIdFilter.
        /// </summary>
        private void GetSelectedRanks()
        {
            if (SelectedRankId != null)
            {
                VMService.ModuleNavigationService.Crew.CrewingNavigateAddCrewRankGroupFilterDialogView(NavigationContext, SelectedRankId, null, UpdateRankTypeIdFilter, true);
            }
        }

        /// <summary>
        /// A disabled cell shows an alert instead of the editor. For an All Ranks or Any Rank cell,
        /// the message asks to delete the document's other requirements first. For any other rank
        /// cell, it asks to delete the All Ranks/Any Rank requirement first. A null cell, or a cell
        /// without an Entity, does nothing.
        /// </summary>
        private void NavigateToAddEditComplianceDetails(ComplianceTemplateMaintainerMappingCellItemDetailsViewModel cellItem)
        {
            if (cellItem != null && cellItem.IsCellDisabled)
            {
                string message = (cellItem.TmiAllRanks || cellItem.TmiAnyRank) ?
                    String.Format("Please delete the existing requirements for this document before trying\r\nto specify an option for: {0}\r\n", cellItem.TmiAllRanks ? "All Ranks" : "Any Rank") :
                    "Please delete the requirement for: All Ranks/Any Rank before attempting at add a\r\nseparate rank requirement for this document\r\n";
                VMService.DialogService.Alert(new EvraTo.Framework.Common.Model.DialogParameters
                {
                    Content = message,
                    OkButtonContent = "OK"
                });
            }
            else if (cellItem != null && cellItem.Entity != null)
            {
                VMService.ModuleNavigationService.CrewMaintenance.NavigateNewAddEditComplianceTemplateMappingItemDetailView(NavigationContext, cellItem.Entity, OnCloseCompliancePopup);
            }
        }

        /// <summary>
        /// Close callback of the cell popup. Anything other than a cell detail paired with an
        /// action type is ignored, and only the Add and Remove actions change the grid.
        /// </summary>
        private void OnCloseCompliancePopup(object item, object type)
        {

            if (item is ComplianceTemplateMaintainerMappingCellItemDetails updatedItem && type is CompliancePopupActionType executionType)
            {
                if (executionType == CompliancePopupActionType.Add)
                {
                    CompliancePopupAddAction(updatedItem);
                }
                else if (executionType == CompliancePopupActionType.Remove)
                {
                    CompliancePopupRemoveAction(updatedItem);
                }
            }
        }

        /// <summary>
        /// Finds the row by DocumentId, then the key of the first cell in that row with the same
        /// RankId that is not deleted, and copies the requirement code, value, short code, colour
        /// and flag-specific setting onto that cell. If no row matches, nothing changes.
        /// </summary>
        private void CompliancePopupAddAction(ComplianceTemplateMaintainerMappingCellItemDetails updatedItem)
        {
            var msgDocColItem = MappedItemsList.Where(x => x.DocumentId == updatedItem.DocumentId).FirstOrDefault();
            if (msgDocColItem != null && msgDocColItem.MappedItems != null)
            {
                string docColItemDictKey = msgDocColItem.MappedItems.Where(x => x.RankId == updatedItem.RankId && !x.IsCellDeleted)
                    .Select(x => x.ParentColumnId).FirstOrDefault();
                var msgItem = msgDocColItem.MappedItems[docColItemDictKey];
                msgItem.TmcId = updatedItem.TmcId;
                msgItem.TmcValue = updatedItem.TmcValue;
                msgItem.TmcShortCode = updatedItem.TmcShortCode;
                msgItem.TmcColor = updatedItem.TmcColor;

                msgItem.TmiFlagSpecific = updatedItem.TmiFlagSpecific;

                msgDocColItem.MappedItems[docColItemDictKey] = msgItem;
                // Recomputes the disabled flags for the whole row, because whether a cell can be
                // edited depends on which other cells in the row hold requirements.
                msgDocColItem.UpdateIsCellDisabledForRowCells();
            }
        }

        /// <summary>
        /// Counterpart of CompliancePopupAddAction. It clears the code fields and the flag-specific
        /// setting on the matching cell. The cell stays in the row and is not added to
        /// DeletedCells.
        /// </summary>
        private void CompliancePopupRemoveAction(ComplianceTemplateMaintainerMappingCellItemDetails updatedItem)
        {
            var msgDocColItem = MappedItemsList.Where(x => x.DocumentId == updatedItem.DocumentId).FirstOrDefault();
            if (msgDocColItem != null && msgDocColItem.MappedItems != null)
            {


                string docColItemDictKey = msgDocColItem.MappedItems.Where(x => x.RankId == updatedItem.RankId && !x.IsCellDeleted)
                    .Select(x => x.ParentColumnId).FirstOrDefault();
                var msgItem = msgDocColItem.MappedItems[docColItemDictKey];
                msgItem.TmcId = null;
                msgItem.TmcValue = null;
                msgItem.TmcShortCode = null;
                msgItem.TmcColor = null;
                msgItem.TmiFlagSpecific = false;

                msgDocColItem.MappedItems[docColItemDictKey] = msgItem;

                // notify that the flag specific property value have been changed for that row.
                msgDocColItem.UpdateIsCellDisabledForRowCells();
            }
        }

        /// <summary>
        /// The callback function get called when the selection of document type changed in filter pop up.
        /// </summary>
        /// <param name="selectedDocuments"></param>
        public void UpdateDocumentTypeIdFilter(List<Lookup> selectedDocuments)
        {
            // A null selection is ignored entirely: no rows change and neither the event nor the
            // notification is raised.
            if (selectedDocuments != null)
            {
                // Compares the selection with the rows already shown. If the grid holds A and B
                // and the dialog returns B and C, then C is added and A is removed, while B keeps
                // its row and any edits to it.
                var newlyAddedDocIds = selectedDocuments.Select(x => x.Identifier)
                                            .Except(_documentsInTemplateMatrix).ToList();

                var newlyAddedDocuments = selectedDocuments.Where(x => newlyAddedDocIds.Contains(x.Identifier)).ToList();

                var docRemoved = _documentsInTemplateMatrix.Except(selectedDocuments.Select(x => x.Identifier).ToList()).ToList();

                foreach (string docId in docRemoved)
                {
                    var docToRemove = MappedItemsList.FirstOrDefault(x => x.DocumentId == docId);
                    // The id is dropped from tracking before the row is removed. If no row has
                    // this id, docToRemove is null and RemoveRow marks no cells.
                    _documentsInTemplateMatrix.Remove(docId);
                    RemoveRow(docToRemove);
                }

                foreach (Lookup doc in newlyAddedDocuments)
                {
                    ComplianceTemplateMaintainerMappingDocumentDetails docDetails = new ComplianceTemplateMaintainerMappingDocumentDetails()
                    {
                        DocumentId = doc.Identifier,
                        Document = doc.Description,
                        DocumentReference = doc.LongDescription
                    };
                    // A new row gets one empty cell for every current column. Unlike rows built by
                    // CreateVM, it is not given disabled flags or SetStartMarkDirty here.
                    var documentDetails = new ComplianceTemplateMaintainerMappingDocumentDetailsViewModel(docDetails, NavigationContext, false);
                    documentDetails.InitRowCellValues(DynamicColumnList, shouldResetDirty: true);
                    MappedItemsList.Add(documentDetails);
                    _documentsInTemplateMatrix.Add(doc.Identifier);
                }

                OnSelectedDocumentsChanged?.Invoke(selectedDocuments);
                // Raised under the method's name rather than a property name, so only listeners
                // that watch for that exact string react to it.
                RaisePropertyChanged("UpdateDocumentTypeIdFilter");
            }
        }

        /// <summary>
        /// The callback function get called when the selection of rank type changed in filter pop up.
        /// </summary>
        /// <param name="selectedRanks"></param>
        public void UpdateRankTypeIdFilter(List<Lookup> selectedRanks)
        {
            if (selectedRanks != null)
            {
                // Uses the same comparison as for documents. If the columns are R1 and R2 and the
                // dialog returns R2 and R3, RemoveColumn runs for R1 and one new column is built
                // for R3.
                var newlyAddedRankIds = selectedRanks.Select(x => x.Identifier)
                    .Except(_ranksInTempplateMatrix).ToList();

                var newlyAddedRanks = selectedRanks
                                    .Where(x => newlyAddedRankIds.Contains(x.Identifier)).ToList();

                var rankRemoved = _ranksInTempplateMatrix
                    .Except(selectedRanks.Select(x => x.Identifier).ToList()).ToList();

                foreach (string rankId in rankRemoved)
                {
                    _ranksInTempplateMatrix.Remove(rankId);
                    RemoveColumn(rankId);
                }

                // The new columns are gathered first so that they can be added to
                // DynamicColumnList and to every row together.
                var rankColumnDetails = new List<IDataColumn<ComplianceTemplateMaintainerRankDynamicColumnDetails>>();
                foreach (Lookup rank in newlyAddedRanks)
                {
                    var rankColumn = new ComplianceTemplateMaintainerRankDynamicColumnDetails()
                    {
                        RankId = rank.Identifier,
                        RankShortCode = rank.ShortCode,
                        RankName = rank.Description
                    };
                    rankColumnDetails.Add(GetColumnObj(rankColumn));
                    _ranksInTempplateMatrix.Add(rank.Identifier);
                }

                if (rankColumnDetails != null && rankColumnDetails.Any())
                {
                    DynamicColumnList.AddRange(rankColumnDetails);

                    // Existing rows get cells only for the new columns, passed in a separate
                    // collection, with shouldResetDirty false so that the dirty state is not
                    // reset. The disabled flags are then recomputed for each row.
                    foreach (ComplianceTemplateMaintainerMappingDocumentDetailsViewModel doc in MappedItemsList)
                    {
                        ObservableCollection<IDataColumn<ComplianceTemplateMaintainerRankDynamicColumnDetails>> temp = new ObservableCollection<IDataColumn<ComplianceTemplateMaintainerRankDynamicColumnDetails>>();
                        temp.AddRange(rankColumnDetails);
                        doc.InitRowCellValues(temp, shouldResetDirty: false);
                        doc.UpdateIsCellDisabledForRowCells();
                    }
                }
                RaisePropertyChanged("UpdateRankTypeIdFilter");
            }
        }
        /// <summary>
        /// For each current column, clears the row's cell, marks it deleted and records it in
        /// DeletedCells, then removes the row. This requires the row to have a cell for every
        /// column ID.
        /// </summary>
        private void RemoveRow(ComplianceTemplateMaintainerMappingDocumentDetailsViewModel row)
        {
            if (row != null)
            {
                if (DynamicColumnList != null && DynamicColumnList.Any())
                {
                    foreach (IDataColumn<ComplianceTemplateMaintainerRankDynamicColumnDetails> column in DynamicColumnList)
                    {
                        row.MappedItems[column.ID].TmcId = null;
                        row.MappedItems[column.ID].IsCellDeleted = true;
                        DeletedCells.Add(row.MappedItems[column.ID]);
                    }
                }
            }
            MappedItemsList.Remove(row);
        }
        /// <summary>
        /// Looks up the first column for the rank; if there is none, nothing changes. Otherwise the
        /// cell for that column is cleared, marked deleted and recorded in every row, so N rows add
        /// N entries to DeletedCells. The column is then removed and cleaned up.
        /// </summary>
        private void RemoveColumn(string rankId)
        {

            var columnToRemove = new List<IDataColumn<ComplianceTemplateMaintainerRankDynamicColumnDetails>>();
            IDataColumn<ComplianceTemplateMaintainerRankDynamicColumnDetails> retainedColumn = DynamicColumnList.Where(x => x.Entity.RankId == rankId).FirstOrDefault();

            columnToRemove.Add(retainedColumn);
            if (retainedColumn != null)
            {
                foreach (ComplianceTemplateMaintainerMappingDocumentDetailsViewModel doc in MappedItemsList)
                {
                    foreach (IDataColumn<ComplianceTemplateMaintainerRankDynamicColumnDetails> dynamicColumnFill in columnToRemove)
                    {
                        DynamicColumnList.Remove(dynamicColumnFill);

                        doc.MappedItems[dynamicColumnFill.ID].TmcId = null;
                        doc.MappedItems[dynamicColumnFill.ID].IsCellDeleted = true;
                        DeletedCells.Add(doc.MappedItems[dynamicColumnFill.ID]);

                    }
                }
                foreach (IDataColumn<ComplianceTemplateMaintainerRankDynamicColumnDetails> dynamicColumnFill in columnToRemove)
                {
                    DynamicColumnList.Remove(dynamicColumnFill);
                    dynamicColumnFill.Cleanup();
                }
            }
        }

        /// <summary>
        /// A blank id is ignored. The old list is emptied before the call. If the call is
        /// cancelled, the emptied list is kept, and the change notification is raised in either
        /// case.
        /// </summary>
        private async void GetEquivalenceDocumentList(string documentId)
        {
            if (!String.IsNullOrWhiteSpace(documentId))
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
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    IsEquivalenceDocumentDetailsLoading = false;
                }
                        
                RaisePropertyChanged(() => EquivalenceDocumentList);
            }
        }

        /// <summary>
        /// Starts from an empty list, so a cancelled call leaves the tree empty. A null result adds
        /// nothing, and the loading flag is cleared in both cases.
        /// </summary>
        private async void GetCoverageDocumentList(string documentId)
        {
            if (!String.IsNullOrWhiteSpace(documentId))
            {
                List<ComplianceCoverageDocumentResponse> complianceCoverageDocuments = new List<ComplianceCoverageDocumentResponse>();
                if (_coverageDocumentList != null && _coverageDocumentList.Any())
                {
                    _coverageDocumentList.Clear();
                }

                IsCoverageDocumentDetailsLoading = true;
                try
                {
                    complianceCoverageDocuments = await VMService.DataService.CrewingDataserviceAPI.GetCrewComplianceCoverageDocument(documentId, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    IsCoverageDocumentDetailsLoading = false;
                }

                if (complianceCoverageDocuments != null)
                {
                    // Only entries marked IsFirstLevelParent become roots, and each root is built
                    // together with its whole subtree from the same flat list.
                    CoverageDocumentList.AddRange(complianceCoverageDocuments.Where(doc => doc.IsFirstLevelParent)
                                    .Select(node => new ComplianceCoverageDocumentResponseTreeNode(
                                        new ComplianceCoverageDocumentResponseViewModel(node, NavigationContext),
                                        GetChildren(node.DocumentId, complianceCoverageDocuments))).ToList()); 
                }
            }
        }

        /// <summary>
        /// Builds children recursively: the children of a node are the entries whose
        /// ParentDocumentId equals its DocumentId. For example, A as a first-level parent, B with
        /// parent A and C with parent B give the tree A &gt; B &gt; C. Each level scans the whole
        /// list.
        /// </summary>
        private ObservableCollection<ComplianceCoverageDocumentResponseTreeNode> GetChildren(string documentId, List<ComplianceCoverageDocumentResponse> complianceCoverageDocuments)
        {
            return new ObservableCollection<ComplianceCoverageDocumentResponseTreeNode>(complianceCoverageDocuments.Where(doc => doc.ParentDocumentId == documentId).Select(node => new ComplianceCoverageDocumentResponseTreeNode(
                                                                        new ComplianceCoverageDocumentResponseViewModel(node, NavigationContext),
                                                                            GetChildren(node.DocumentId, complianceCoverageDocuments))).ToArray());
        }

        /// <summary>
        /// Collects the rows to save. From each row it takes every dirty cell that is not deleted,
        /// then adds every deleted cell with a non-blank TmiId. For example, a row with three cells
        /// and one edit adds one item, and deleted cells without a TmiId are left out.
        /// </summary>
        public List<ComplianceTemplateMaintainerMappingCellItem> GetComplianceTemplateMappingsForSave()
        {
            List<ComplianceTemplateMaintainerMappingCellItem> tmceisForSave = new List<ComplianceTemplateMaintainerMappingCellItem>();
            if (MappedItemsList != null && MappedItemsList.Any())
            {
                foreach (var docColumn in MappedItemsList)
                {
                    if (docColumn.MappedItems.Any(col => col.IsDirty && !col.IsCellDeleted))
                    {
                        tmceisForSave.AddRange(
                            docColumn.MappedItems.Where(col => col.IsDirty && !col.IsCellDeleted).Select(x => new ComplianceTemplateMaintainerMappingCellItem()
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
            // Deleted cells keep their ids and flags, but their TmcId was cleared when they were
            // removed.
            if (DeletedCells != null && DeletedCells.Any())
            {
                tmceisForSave.AddRange(DeletedCells.Where(x => !String.IsNullOrWhiteSpace(x.TmiId)).Select(x => new ComplianceTemplateMaintainerMappingCellItem()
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
            return tmceisForSave;
        }
        #endregion Component specific Methods

        #region Clean-Up / Disposal

        /// <summary>
        /// Nulls the cached commands and cleans up, clears and drops each collection, so Initialise
        /// has to run again before the grid is used. It also clears the popup view model's static
        /// cache before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            _selectDocumentsCommand = null;
            _selectRankCommand = null;
            _addEditComplianceDetailsCommand = null;
            _getCoverageDocumentListCommand = null;
            _getEquivalenceDocumentListCommand = null;

            if (MappedItemsList != null)
            {
                MappedItemsList.CleanupItems();
                MappedItemsList.Clear();
                MappedItemsList = null;
            }

            if (DynamicColumnList != null)
            {
                // Each column is cast to ICleanup here, so every entry in DynamicColumnList must
                // implement it.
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
                // Deleted cells are cleaned up as well, because they are no longer held by any
                // row.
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

            // Static call that clears a cache shared through the popup view model's type, not
            // through this instance.
            NewAddEditComplianceTemplateMappingItemDetailViewModel.CleanupPersitentCache();
            base.Cleanup();
        }

        #endregion Clean-Up / Disposal

        #endregion

    }
}
