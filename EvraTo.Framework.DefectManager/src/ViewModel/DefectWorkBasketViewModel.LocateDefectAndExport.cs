/*
 * Exports the defect work order grid to an xlsx file the user picks, and locates a defect or
 * component in the system-area tree. Locating first fetches the component hierarchy for a
 * component or system-area id into _areaPathList, then walks the tree from the first
 * CategoryComponent, refreshing the current node before each step and moving to the child that
 * matches the path entry. The node reached becomes the filter of DefectWorkOrders. After that grid
 * refreshes, a one-shot handler selects the work order whose id LocateDefect stored.
 * GetAreaPathList must run before TraverseThroughHierarchy because they share _areaPathList and
 * _selectedCategoryComponent.
 */
using System;
using System.Collections.Generic;
using System.IO; 
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Resource.Helpers;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.DefectManager.Constant;
using EvraTo.Framework.DefectManager.ViewModel.Data;

namespace EvraTo.Framework.DefectManager.ViewModel
{
    public partial class DefectWorkBasketViewModel : BaseNavigationViewModel
    {
        #region METHODS

        /// <summary>
        /// The culture is switched before the file name is built, so the short date in the default
        /// name and the exported cell formats follow the culture that SetCulture sets.
        /// </summary>
        private void ExportDefectWorkOrders()
        {
            SetCulture();

            IWorkbookFormatProvider provider = new XlsxFormatProvider();
            // Slashes and backslashes in the date become dashes so the name has no path
            // separators, and hour, minute and second are not zero-padded: 9, 5 and 12 give
            // "9-5-12". The null first argument formats as empty, so the filter description begins
            // " Excel Files" and lists the provider's first supported extension.
            SaveFileDialog dialog = new SaveFileDialog
            {
                FileName = string.Format("DefectWorkOrders_{0} {1}-{2}-{3}", DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second),
                Filter = string.Format("{0} Excel Files|*{1}", null, provider.SupportedExtensions.First())
            };

            try
            {
                // Any result other than Cancel writes the workbook into the stream the dialog
                // opens, and the using block closes the file.
                if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.Cancel)
                {
                    using (Stream stream = dialog.OpenFile())
                    {
                        var workbook = CreateWorkbook(dataGrid);
                        provider.Export(workbook, stream);
                    }
                }
                else
                {
                    // Clearing the name on cancel is what stops the success alert and the file
                    // launch below.
                    dialog.FileName = string.Empty;
                }
            }
            finally
            {
                // The culture is restored after the export, also when writing the file throws.
                RestoreCulture();
            }

            // The saved file is announced and then opened through Process.Start with its path.
            if (dialog != null && !string.IsNullOrEmpty(dialog.FileName))
            {
                this.VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Success, "Data exported succesfully");
                Process.Start(dialog.FileName);
            }
        }

        /// <summary>
        /// The work order id is kept in _locatedDefectWorkOrderId so SelectLocatedDefectOrder can
        /// select it once the grid has refreshed.
        /// </summary>
        private void LocateDefect(DefectWorkBasketResponseViewModel selectedDefect)
        {
            if (selectedDefect != null)
            {
                _locatedDefectWorkOrderId = selectedDefect.DwoId;

                // The task is discarded, so LocateDefect returns before the tree walk finishes.
                var _ = LocateDefectAsync(selectedDefect);
            }
        }

        private async Task LocateDefectAsync(DefectWorkBasketResponseViewModel selectedDefect)
        {
            if (selectedDefect != null)
            {
                await GetAreaPathList(selectedDefect.PtrId, selectedDefect.PgrId);
                await TraverseThroughHierarchy();
            }
        }

        /// <summary>
        /// Does the same tree walk from the ids in _defectWorkBasketRequest, with ComponentId in
        /// the component slot and SystemAreaId in the category slot.
        /// </summary>
        private async Task LocateComponentAsync()
        {
            if (_defectWorkBasketRequest != null)
            {
                await GetAreaPathList(_defectWorkBasketRequest.ComponentId, _defectWorkBasketRequest.SystemAreaId);
                await TraverseThroughHierarchy();
            }
        }

        private async Task GetAreaPathList(string ptrId, string pgrId)
        {
            // With both ids blank, _areaPathList keeps its previous value.
            if (string.IsNullOrWhiteSpace(ptrId) && string.IsNullOrWhiteSpace(pgrId))
            {
                return;
            }

            string systemAreaId = null;
            // The component id takes priority, and the system area id is sent only when the
            // component id is blank. ptrId "" with pgrId "A" sends ComponentId "" and SystemAreaId
            // "A".
            string componentId = ptrId;
            if (string.IsNullOrWhiteSpace(componentId))
            {
                systemAreaId = pgrId;
            }

            /// Get hierarchy
            this.AddIsBusy();
            // A cancelled call leaves componentHierarchy as the empty list, so _areaPathList ends
            // up null and the walk does nothing.
            var token = GetCurrentCancellationToken();
            var componentHierarchy = new List<ComponentHierarchyResponse>();
            try
            {
                componentHierarchy = await this.VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(
                    new GetComponentHierarchyRequest
                    {
                        VesselId = this.SelectedVessel.Identifier,
                        ComponentId = componentId,
                        SystemAreaId = systemAreaId
                    }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            if (componentHierarchy != null && componentHierarchy.Any())
            {
                this._areaPathList = new List<ComponentHierarchyResponseViewModel>(
                    componentHierarchy.Select(x => new ComponentHierarchyResponseViewModel(x, this.NavigationContext)));

                // TraverseThroughHierarchy visits the path entries in this order, highest Index
                // first.
                this._areaPathList = this._areaPathList.OrderByDescending(x => x.Index).ToList();
            }
            else
            {
                // A null list makes TraverseThroughHierarchy return at once without touching the
                // tree or the grid.
                this._areaPathList = null;
            }
        }

        private async Task TraverseThroughHierarchy()
        {
            /// Refresh the tree for each item in the hierarchy
            if (this._areaPathList == null || !this._areaPathList.Any())
            {
                return;
            }
            // Each walk restarts at the first root node, whatever node was selected before.
            this._selectedCategoryComponent = this.CategoryComponent.FirstOrDefault();

            foreach (var areaPath in this._areaPathList)
            {
                // The current node is refreshed before its children are searched, so the match
                // below sees children freshly loaded for this vessel and template.
                await this.RefreshSystemAreaTree();

                // An entry with a top system area id and no category id moves by SyaId. Other
                // entries try the component id first and then the category id.
                if (!String.IsNullOrWhiteSpace(areaPath.TopSystemAreaId) && String.IsNullOrWhiteSpace(areaPath.PgrId))
                {
                    // The walk stops here when no child matches, as it does in the other branches.
                    var topAreaChild = this._selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(child => child.SyaId == areaPath.TopSystemAreaId);
                    if (topAreaChild == null)
                    {
                        break;
                    }
                    this._selectedCategoryComponent = topAreaChild;
                }
                else if (!String.IsNullOrWhiteSpace(areaPath.PtrId) && this._selectedCategoryComponent.ChildCategoryComponent.Any(child => child.ComponentId == areaPath.PtrId))
                {
                    this._selectedCategoryComponent = this._selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(child => child.ComponentId == areaPath.PtrId);
                }
                else if (!String.IsNullOrWhiteSpace(areaPath.PgrId) && this._selectedCategoryComponent.ChildCategoryComponent.Any(child => child.CategoryId == areaPath.PgrId))
                {
                    this._selectedCategoryComponent = this._selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(child => child.CategoryId == areaPath.PgrId);
                }
                else
                {
                    // An entry with no matching child ends the walk, and the deepest node reached
                    // so far is still selected.
                    break;
                }
            }

            /// Select located component
            this.RaisePropertyChanged(() => this.SelectedCategoryComponent);

            /// Assign data request for order
            if (this.DefectWorkOrders != null && this.SelectedCategoryComponent != null)
            {
                // The grid filter gets SystemAreaId only for nodes without a SyaId, and then it is
                // the node's CategoryId; a top-area node filters by TopSystemAreaId instead.
                this.DefectWorkOrders.SelectedCategoryComponent = this.SelectedCategoryComponent;

                this.DefectWorkOrders.SystemAreaId = String.IsNullOrWhiteSpace(this.SelectedCategoryComponent.SyaId) ? this.SelectedCategoryComponent.CategoryId : null;
                this.DefectWorkOrders.ComponentId = this.SelectedCategoryComponent.ComponentId;
                this.DefectWorkOrders.TopSystemAreaId = this.SelectedCategoryComponent.SyaId;

                // The handler is attached before Refresh so it sees the refresh triggered here,
                // and SelectLocatedDefectOrder detaches itself on its first run.
                this.DefectWorkOrders.OnRefreshComplete += SelectLocatedDefectOrder;

                this.DefectWorkOrders.Refresh();
            }
        }

        private void SelectLocatedDefectOrder()
        {
            // Detaching first makes this a one-shot handler, so later grid refreshes do not
            // reselect the located order.
            this.DefectWorkOrders.OnRefreshComplete -= SelectLocatedDefectOrder;

            if (this.DefectWorkOrders != null && this.DefectWorkOrders.Any(defect => defect.DwoId == this._locatedDefectWorkOrderId))
            {
                // The first order with the stored DwoId is selected, and OnSelectedItemChanged
                // then receives every order flagged IsSelected.
                this.DefectWorkOrders.SelectedItem = this.DefectWorkOrders.FirstOrDefault(defect => defect.DwoId == this._locatedDefectWorkOrderId);
                OnSelectedItemChanged(this.DefectWorkOrders.Where(defect => defect.IsSelected).ToList());
            }
        }

        /// <summary>
        /// Refreshes _selectedCategoryComponent's subtree for the defect manager module, using the
        /// current template and the component-hierarchy setting. Cancellation is swallowed, and the
        /// busy counter is always released.
        /// </summary>
        private async Task RefreshSystemAreaTree()
        {
            this.AddIsBusy();
            var searchRequest = new SystemAreaTreeSearchRequest
            {
                VesselId = this.SelectedVessel.Identifier,
                ShowMasterTree = false,
                RefreshTree = false,
                HierarchyTemplateId = this._hierarchyTemplateId,
                ModuleId = EnumsHelper.GetKeyValue(VesselModules.DefectManager),
                UseTreeWithComponentHierarchy = this._useTreeWithComponentHierarchy
            };

            try
            {
                await this._selectedCategoryComponent.RefreshDefectComponentSystemAreaTree(searchRequest, this.GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        private Workbook CreateWorkbook(RadGridView grid)
        {

            //Create new excel workbook
            Workbook workbook = new Workbook();
            Worksheet worksheet = workbook.Worksheets.Add();

            //Disable history so it doesn't eat up memory
            workbook.History.IsEnabled = false;

            // Only bound columns are exported, in the order the user sees them.
            var columns = grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy(c => c.DisplayIndex).ToList();
            //Remove off hire, specifics and odd day columns
            columns.Remove(columns.SingleOrDefault(x => x.Header.ToString().ToUpper() == "OFF HIRE PERIOD"));
            // Columns are dropped by comparing the upper-cased header with fixed names. A missing
            // column gives null, which Remove ignores, but two columns with the same header make
            // SingleOrDefault throw.
            columns.Remove(columns.SingleOrDefault(x => x.Header.ToString().ToUpper() == Constant.Specifics));
            columns.Remove(columns.SingleOrDefault(x => x.Header.ToString().ToUpper() == Constant.AdvOdDays));

            // The image header spans the remaining column count. The grid's group descriptor count
            // is passed to the width, header and data helpers along with the columns.
            worksheet = SpreadsheetHelper.AddImageHeader(worksheet, columns.Count);
            worksheet = SpreadsheetHelper.SetWidthOfColumns(worksheet, grid.GroupDescriptors.Count, columns);
            worksheet = SetFormatForColumn(worksheet, columns); 

            // Data rows start at 0, or at 1 when a header row is written first.
            var rowIndex = 0;
            if (grid.ShowColumnHeaders)
            {
                AddHeaderRow(workbook, worksheet, grid.GroupDescriptors.Count, columns);
                rowIndex += 1;
            }

            //Write all the data
            SetHeaderDetail(worksheet, rowIndex, 0, grid.Items, columns);
            // The header detail and the data rows get the same starting row index and read every
            // item the grid currently exposes through Items.
            AddDataRows(workbook, worksheet, rowIndex, grid.GroupDescriptors.Count, grid.Items, columns);

            return workbook;
        }

        #endregion
    }
}
