/*
 * The view model backs a screen where a user adds rows of new components for one vessel,
 * optionally under a parent component, checks them on the server and then imports them.
 * RefreshAsync first reads the navigation parameter, then loads the vessel header, lookup lists
 * and parent hierarchy in parallel, and creates the row collection once. AddRows builds rows that
 * share the loaded lookup lists and get identity numbers from a running counter. Import sends
 * every row for server validation, copies the results onto rows with the same identity number,
 * runs local validation, and saves only dirty rows when nothing fails. On success it sends a
 * message keyed by the parent id and closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using System.ComponentModel;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.VesselDetails;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Component.ImportComponent
{
    /// <summary>
    /// Navigation view model for the import grid; it owns the row collection and the lookup lists
    /// that every new row receives.
    /// </summary>
    public class ImportComponentViewModel : BaseNavigationViewModel
    {
        #region Variables

        /// <summary>
        /// Set from the navigation parameter; stamped on each new row and used for the header and
        /// hierarchy requests.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Given by reference to every new row; left unchanged when the service returns nothing or
        /// the request is cancelled.
        /// </summary>
        private List<MaintenanceAttributeLookupViewModel> _alternativeTypeList;
        private List<Lookup> _departmentList;
        private List<Lookup> _componentWarrantyYesNo;
        /// <summary>
        /// True only between FilterInvalidComponents and ClearFilters; together with the invalid
        /// count it enables ClearFilterCommand.
        /// </summary>
        private bool _isInvalidComponentsFilterApplied;
        /// <summary>
        /// Used as the Messenger token when the import succeeds, so only listeners registered with
        /// this token get the notice.
        /// </summary>
        private string _parentId;
        /// <summary>
        /// Blank means a top-level import; otherwise it becomes each row's ParentPtrId and triggers
        /// the hierarchy load.
        /// </summary>
        private string _parentComponentId;
        private ImportComponentEditableCollection _components;
        private int? _numberOfRows;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private SpecialisedObservableCollection<ComponentHierarchyResponseViewModel> _componentHierarchy;
        /// <summary>
        /// Recomputed only in Validate, which is why the read-only property below raises its
        /// notification from there.
        /// </summary>
        private int _inValidComponentsCount;
        private bool _isSelectAll;
        private bool _importChildComponents;
        private RelayCommand _importCommand;
        private RelayCommand _addRowsCommand;
        private RelayCommand _deleteRowsCommand;
        private RelayCommand<RadGridView> _invalidComponentFilterCommand;
        private RelayCommand<RadGridView> _clearFilterCommand;

        #endregion

        #region Public Properties
        public ImportComponentEditableCollection Components
        {
            get
            {
                return _components;
            }
            set
            {
                Set(() => Components, ref _components, value);
            }
        }

        /// <summary>
        /// AddRows resets this to null after each use; the setter refreshes commands so
        /// AddRowsCommand follows the value.
        /// </summary>
        public int? NumberOfRows
        {
            get
            {
                return _numberOfRows;
            }
            set
            {
                if (Set(() => NumberOfRows, ref _numberOfRows, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            {
                return _vesselHeaderDetail;
            }
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        public SpecialisedObservableCollection<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get
            {
                return _componentHierarchy;
            }
            set
            {
                Set(() => ComponentHierarchy, ref _componentHierarchy, value);
            }
        }

        public int InValidComponentsCount
        {
            get
            {
                return _inValidComponentsCount;
            }
        }

        /// <summary>
        /// The setter pushes the new value to all rows only on a real change; SelectionChangeAction
        /// writes the field directly, so unticking one row clears the header box without clearing
        /// the other rows.
        /// </summary>
        public bool IsSelectAll
        {
            get
            {
                return _isSelectAll;
            }
            set
            {
                if (Set(() => IsSelectAll, ref _isSelectAll, value))
                {
                    SelectAllAction();
                }
            }
        }

        /// <summary>
        /// True when the navigation parameter carried a non-blank parent component id.
        /// </summary>
        public bool ImportChildComponents
        {
            get
            {
                return _importChildComponents;
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Commands are created lazily on first binding, so RaiseCommandChanges must skip any that
        /// are still null.
        /// </summary>
        public RelayCommand ImportCommand
        {
            get
            {
                return _importCommand ?? (_importCommand = new RelayCommand(Import, CanImport));
            }
        }

        public RelayCommand AddRowsCommand
        {
            get
            {
                return _addRowsCommand ?? (_addRowsCommand = new RelayCommand(AddRows, CanAddRows));
            }
        }

        public RelayCommand DeleteRowsCommand
        {
            get
            {
                return _deleteRowsCommand ?? (_deleteRowsCommand = new RelayCommand(DeleteRows, CanDeleteRows));
            }
        }

        /// <summary>
        /// No CanExecute is supplied, so this command is always enabled.
        /// </summary>
        public RelayCommand<RadGridView> InvalidComponentFilterCommand
        {
            get
            {
                return _invalidComponentFilterCommand ?? (_invalidComponentFilterCommand = new RelayCommand<RadGridView>(FilterInvalidComponents));
            }
        }

        public RelayCommand<RadGridView> ClearFilterCommand
        {
            get
            {
                return _clearFilterCommand ?? (_clearFilterCommand = new RelayCommand<RadGridView>(ClearFilters, CanClearFilters));
            }
        }

        #endregion

        public ImportComponentViewModel() : base("Import Component", "Import Component", null)
        {
            if (IsInDesignMode)
            {
            }
        }

        #region Overriden Methods

        /// <summary>
        /// Parameters are read before loading because the loaders need the vessel and parent ids.
        /// The collection is created only once, so a later refresh keeps the rows already entered.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            this.ExtractNavigationParameters(parameter);

            await this.GetDataAsync();

            if (Components == null)
            {
                Components = new ImportComponentEditableCollection(NavigationContext);
            }
        }

        public override void RaiseCommandChanges()
        {
            if (_addRowsCommand != null)
            {
                _addRowsCommand.RaiseCanExecuteChanged();
            }
            if (_deleteRowsCommand != null)
            {
                _deleteRowsCommand.RaiseCanExecuteChanged();
            }

            if (_invalidComponentFilterCommand != null)
            {
                _invalidComponentFilterCommand.RaiseCanExecuteChanged();
            }

            if (_clearFilterCommand != null)
            {
                _clearFilterCommand.RaiseCanExecuteChanged();
            }

            if (_importCommand != null)
            {
                _importCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Each row is validated without stopping at the first failure, so every row gets its
        /// IsInvalid flag. With a null or empty collection this returns true and leaves the invalid
        /// count unchanged.
        /// </summary>
        public override bool Validate()
        {
            //Validate grid
            bool hasNoErrors = true;

            //IsInvalid property should be set first from all components for save validation
            if (Components != null && Components.Any())
            {
                foreach (var component in Components)
                {
                    component.IsInvalid = !component.Validate();
                    //Grid only ok when no validation error
                    hasNoErrors = !component.IsInvalid && hasNoErrors;
                }

                // Example: five rows with two failing give a count of 2, and Validate returns
                // false.
                _inValidComponentsCount = Components.Count(x => x.IsInvalid);
                RaisePropertyChanged(() => InValidComponentsCount);
            }

            RaiseCommandChanges();
            return hasNoErrors;
        }

        #endregion

        #region Private Methods

        private int _index = 0;
        /// <summary>
        /// A parameter of any other type leaves the previous ids and flags as they were.
        /// </summary>
        private void ExtractNavigationParameters(object parameter)
        {
            PMSNavigationParameter pms = parameter as PMSNavigationParameter;
            if (pms != null)
            {
                _vesselId = pms.VesselId;

                //pass parent vesselComponentId
                _parentComponentId = pms.ParentComponentId;

                //pass parentid to send message
                _parentId = pms.ParentId;

                // Null, empty or whitespace ids give false, which means a top-level import.
                _importChildComponents = string.IsNullOrWhiteSpace(_parentComponentId) ? false : true;
                RaisePropertyChanged(() => ImportChildComponents);
            }
        }

        /// <summary>
        /// Reuses the existing header view model on later refreshes and only updates its vessel id.
        /// It takes no cancellation token, unlike the other loaders.
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(this.NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;
            this.AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            this.RemoveIsBusy();
        }

        /// <summary>
        /// Releases any earlier token and creates a new one that the three service loaders share.
        /// The Yes/No list is built only after all four loads finish; the finally block removes the
        /// busy marker even if a load throws.
        /// </summary>
        private async Task GetDataAsync()
        {
            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = this.CreateCurrentCancelationToken();

            try
            {
                // Each loader catches OperationCanceledException itself and returns, so a
                // cancellation still lets WhenAll finish normally and keeps the earlier lists.
                await Task.WhenAll(GetVesselHeaderDetail(), GetAlternativeTypeList(cancelToken), GetDepartments(cancelToken)
                    , GetComponentHierarchy(cancelToken));

                _componentWarrantyYesNo = new List<Lookup>() { new Lookup() { Description = "Yes", Identifier = "Yes" }, new Lookup() { Description = "No", Identifier = "No" } };
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Wraps each AlternateType attribute in a view model; an empty or null result does not
        /// replace a list from an earlier load.
        /// </summary>
        private async Task GetAlternativeTypeList(CancellationToken cancelToken)
        {
            List<MaintenanceAttributeLookup> alternatePartList = null;

            try
            {
                alternatePartList = await VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(new List<MaintenanceAttributeLookupCode> { MaintenanceAttributeLookupCode.AlternateType }, cancelToken);
            }
            catch (OperationCanceledException)
            {
                return;
            }

            if (alternatePartList != null && alternatePartList.Any())
            {
                _alternativeTypeList = new List<MaintenanceAttributeLookupViewModel>(alternatePartList.Select(x => new MaintenanceAttributeLookupViewModel(x, NavigationContext)));
            }
        }

        private async Task GetDepartments(CancellationToken cancelToken)
        {
            List<Lookup> departments = null;
            // Asks only for departments flagged valid for purchase orders.
            DepartmentFilter deptFilter = new DepartmentFilter() { IsValidPO = true };
            try
            {
                departments = await VMService.DataService.SSSharedAPI.GetDepartmentList(deptFilter, true, cancelToken);
            }
            catch (OperationCanceledException)
            {
                return;
            }
            if (departments != null && departments.Any())
            {
                _departmentList = new List<Lookup>(departments);
            }
        }

        /// <summary>
        /// Makes no service call for a top-level import, so ComponentHierarchy stays as it was.
        /// Results are shown in descending Index order, so entries with Index 0, 1, 2 appear as 2,
        /// 1, 0.
        /// </summary>
        private async Task GetComponentHierarchy(CancellationToken cancelToken)
        {
            List<ComponentHierarchyResponse> componentHierarchy = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_parentComponentId))
                {
                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest() { VesselId = _vesselId, ComponentId = _parentComponentId, SystemAreaId = null }, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
                return;
            }

            if (componentHierarchy != null && componentHierarchy.Any())
            {
                ComponentHierarchy = new SpecialisedObservableCollection<ComponentHierarchyResponseViewModel>(this.NavigationContext, componentHierarchy.OrderByDescending(c => c.Index).Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext)));
            }
        }

        private bool CanAddRows()
        {
            return NumberOfRows != null;
        }

        /// <summary>
        /// Each new row goes in at position 0, so a batch of three rows numbered 4, 5, 6 appears as
        /// 6, 5, 4 above the older rows. NumberOfRows is reset to null even when nothing was added,
        /// which disables the command until a new count is entered.
        /// </summary>
        private void AddRows()
        {
            if (_numberOfRows != null && Components != null)
            {
                for (int i = 1; i <= _numberOfRows; i++)
                {
                    // The counter is never reset or reused after deletes, so identity numbers stay
                    // unique within this instance; server validation results are matched to rows
                    // by this number.
                    ImportComponentDetail component = new ImportComponentDetail() { VesselId = _vesselId, IdentityNumber = ++_index };
                    component.IsActive = true;
                    component.ParentPtrId = _parentComponentId;
                    // The vessel name is passed only when the header and its vessel detail have
                    // loaded; otherwise it is null.
                    ImportComponentDetailViewModel componentDetail = new ImportComponentDetailViewModel(component, NavigationContext, _vesselHeaderDetail != null && _vesselHeaderDetail.VesselDetail != null ? _vesselHeaderDetail.VesselDetail.Name : null)
                    {
                        AlternativeTypeList = _alternativeTypeList,
                        DepartmentList = _departmentList,
                        ComponentWarrantyYesNo = _componentWarrantyYesNo
                    };
                    // Any change on a row, such as becoming dirty or selected, re-evaluates Import
                    // and Delete enablement.
                    componentDetail.PropertyChanged += NewComponent_PropertyChanged;
                    componentDetail.OnIsSelected = SelectionChangeAction;

                    Components.Insert(0, componentDetail);
                }
            }
            NumberOfRows = null;
        }

        private void NewComponent_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// On an empty collection All returns true, so after every row is deleted the select-all
        /// box shows as ticked.
        /// </summary>
        public void SelectionChangeAction()
        {
            _isSelectAll = Components != null && Components.All(x => x.IsSelected);
            RaisePropertyChanged(() => IsSelectAll);
            RaiseCommandChanges();
        }


        /// <summary>
        /// ToList copies the rows before they are updated.
        /// </summary>
        private void SelectAllAction()
        {
            if (IsSelectAll)
            {
                Components.ToList().ForEach(x => x.IsSelected = true);
                IsSelectAll = true;
            }
            else
            {
                Components.ToList().ForEach(x => x.IsSelected = false);
            }
            RaiseCommandChanges();
        }

        private bool CanDeleteRows()
        {
            return Components != null && Components.Any(x => x.IsSelected);
        }

        /// <summary>
        /// After removal the header checkbox and command states are recomputed from the remaining
        /// rows.
        /// </summary>
        private void DeleteRows()
        {
            if (Components != null && Components.Any(x => x.IsSelected))
            {
                IEnumerable<ImportComponentDetailViewModel> removeList = Components.Where(x => x.IsSelected);

                if (removeList != null && removeList.Any())
                {
                    Components.RemoveRange(removeList);
                }
                SelectionChangeAction();
            }
        }

        /// <summary>
        /// Import needs at least one dirty row; rows that were added but never edited do not enable
        /// it.
        /// </summary>
        private bool CanImport()
        {
            return Components != null && Components.Any() && Components.Any(x => x.IsDirty);
        }

        /// <summary>
        /// Starts the validate-then-save sequence without awaiting it, so the command handler
        /// returns at once.
        /// </summary>
        private void Import()
        {
#pragma warning disable 4014
            ValidateImportComponentDetails();
#pragma warning restore 4014
        }


        /// <summary>
        /// All rows are sent, not only dirty ones. Rows with no matching response keep their
        /// earlier server flags. If the call is cancelled the response is null, and local
        /// validation and saving still run.
        /// </summary>
        private async Task ValidateImportComponentDetails()
        {
            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = this.CreateCurrentCancelationToken();

            List<ValidateImportComponentDetailResponse> validateResponse = null;
            var components = Components.Select(x => x.Entity).ToList();
            try
            {
                validateResponse = await VMService.DataService.VesselPMSService.ValidateImportComponentDetails(components, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            if (validateResponse != null && validateResponse.Any())
            {
                foreach (var component in Components)
                {
                    // The first response with the same identity number wins; this depends on the
                    // counter keeping numbers unique.
                    ValidateImportComponentDetailResponse response = validateResponse.FirstOrDefault(x => x.IdentityNumber == component.IdentityNumber);
                    if (response != null)
                    {
                        component.SystemAreaName = response.SystemAreaName;
                        component.Designer = response.Designer;

                        component.Maker = response.Maker;
                        component.Model = response.Model;

                        component.PgrIdDoesNotExist = response.PgrIdDoesNotExist;
                        component.ComponentNameMaxLengthErrorMsg = response.ComponentNameMaxLengthErrorMsg;
                        component.ComponentAlreadyExistsErrorMsg = response.ComponentAlreadyExistsErrorMsg;
                        component.PositionMaxLengthErrorMsg = response.PositionMaxLengthErrorMsg;
                        component.EdtIdDoesNotExist = response.EdtIdDoesNotExist;
                        component.EdtIdDeleted = response.EdtIdDeleted;
                        component.MakerIdDoesNotExist = response.MakerIdDoesNotExist;
                        component.MakerIdDeleted = response.MakerIdDeleted;
                        component.ModelIdDoesNotExist = response.ModelIdDoesNotExist;
                        component.ModelIdDeleted = response.ModelIdDeleted;
                        component.SerialNumberMaxLengthErrorMsg = response.SerialNumberMaxLengthErrorMsg;
                        component.AlternateNameMaxLengthErrorMsg = response.AlternateNameMaxLengthErrorMsg;
                        component.AlternativeNumberMaxLengthErrorMsg = response.AlternativeNumberMaxLengthErrorMsg;
                        component.ClassCodeMaxLengthErrorMsg = response.ClassCodeMaxLengthErrorMsg;
                        component.ClassSocietyMaxLengthErrorMsg = response.ClassSocietyMaxLengthErrorMsg;
                        component.EquipmentClassNameMaxLengthErrorMsg = response.EquipmentClassNameMaxLengthErrorMsg;
                    }
                }
            }

            // Local validation runs after the server results are copied onto the rows, and saving
            // happens only when every row passes.
            if (this.Validate())
            {
                await SaveImportComponents();
            }
        }

        /// <summary>
        /// Only dirty rows are sent. A new token replaces the one used for validation. A cancelled
        /// call leaves the response null and leads to the error alert.
        /// </summary>
        private async Task SaveImportComponents()
        {
            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = this.CreateCurrentCancelationToken();

            UpdateResponse<List<ImportComponentDetail>> response = null;
            var components = Components.Where(y => y.IsDirty).Select(x => x.Entity).ToList();
            try
            {
                response = await VMService.DataService.VesselPMSService.ImportComponentDetails(components, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            if (response != null && response.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, $"All Component(s) are imported successfully.");
                // The listener registered under the parent id is told to refresh before this
                // screen closes.
                Messenger.Default.Send<bool>(true, _parentId);
                CloseAfterSave();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, $"Importing component(s) failed.");
            }
        }

        /// <summary>
        /// Clears every column filter first so only the invalid-row filter is active, then filters
        /// the first grid column on the value true.
        /// </summary>
        private void FilterInvalidComponents(RadGridView componentsGridView)
        {
            ClearFilters(componentsGridView);
            _isInvalidComponentsFilterApplied = true;
            this.SetFilter(componentsGridView, 0, true);
        }

        /// <summary>
        /// Notifications are suspended while the distinct value is added so the grid refilters
        /// once. A null column is skipped, but command states are still refreshed.
        /// </summary>
        private void SetFilter(RadGridView componentsGridView, int columnIndex, object value)
        {
            var componentColumn = componentsGridView.Columns[columnIndex];

            if (componentColumn != null)
            {
                var columnFilterDescriptor = componentColumn.ColumnFilterDescriptor;
                columnFilterDescriptor.SuspendNotifications();
                columnFilterDescriptor.DistinctFilter.AddDistinctValue(value);
                columnFilterDescriptor.ResumeNotifications();
            }

            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Enabled only when a grid is supplied, at least one row failed the last validation, and
        /// the invalid filter is active.
        /// </summary>
        private bool CanClearFilters(RadGridView componentsGridView)
        {
            return componentsGridView != null && _inValidComponentsCount > 0 && _isInvalidComponentsFilterApplied;
        }

        /// <summary>
        /// Suspends filter notifications while clearing every column so the grid refilters once.
        /// The applied flag is reset even when no grid is passed.
        /// </summary>
        private void ClearFilters(RadGridView componentsGridView)
        {
            if (componentsGridView != null)
            {
                componentsGridView.FilterDescriptors.SuspendNotifications();

                foreach (var column in componentsGridView.Columns)
                {
                    column.ClearFilters();
                }

                componentsGridView.FilterDescriptors.ResumeNotifications();
            }

            _isInvalidComponentsFilterApplied = false;
            this.RaiseCommandChanges();
        }

        #endregion

        /// <summary>
        /// Cleans up the child view models and collections, empties the lookup lists, and drops the
        /// commands before calling the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_components != null)
            {
                _components.Cleanup();
                _components = null;
            }
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (_alternativeTypeList != null)
            {
                _alternativeTypeList.Clear();
                _alternativeTypeList = null;
            }
            if (_departmentList != null)
            {
                _departmentList.Clear();
                _departmentList = null;
            }
            if (_componentWarrantyYesNo != null)
            {
                _componentWarrantyYesNo.Clear();
                _componentWarrantyYesNo = null;
            }
            if (_componentHierarchy != null)
            {
                _componentHierarchy.Cleanup();
                _componentHierarchy = null;
            }

            _importCommand = null;
            _addRowsCommand = null;
            _deleteRowsCommand = null;
            _invalidComponentFilterCommand = null;
            _clearFilterCommand = null;

            base.Cleanup();
        }

    }
}
