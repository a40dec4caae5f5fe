/*
 * Keeps the rows of a rounds work order, one row view model per schedule task of the shared report
 * object, and builds the parameter columns each row shows. Refresh first adds the rows, then loads
 * the job's parameters in the background and turns each parameter into a grid column definition,
 * which it hands to every row already present. Rows and columns call back into this collection
 * when they are selected, edited or copied. Those callbacks refresh commands, recompute which
 * selected rows have data above them, and raise OnValueChanged or OnSelectedChanged for the owner.
 * The shared report object's work-done date change is routed here and pushed to the selected rows,
 * and Cleanup tears down the parameters, columns and shared object together.
 */
using GalaSoft.MvvmLight;
using Microsoft.Practices.ObjectBuilder2;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.RoundsWorkOrder
{
    /// <summary>
    /// The base collection provides Items, the busy and dirty counters, the navigation context and
    /// the command refresh used throughout.
    /// </summary>
    public class RoundsScheduleTaskCollectionViewModel : BaseEntityCollection<RoundsScheduleTaskViewModel>
    {
        /// <summary>
        /// Invoked by RaiseValueChanged after any row property, column property or parameter value
        /// change; Cleanup sets it to null.
        /// </summary>
        public Action OnValueChanged;
        /// <summary>
        /// Invoked only at the end of OnSelected, after the row's date and the copy flags have been
        /// updated.
        /// </summary>
        public Action OnSelectedChanged;
        string _vesselId = null;
        string _jobId = null;
        /// <summary>
        /// Result of the last GetJobParameters call; it keeps its previous value when the request
        /// is skipped or cancelled.
        /// </summary>
        List<RoundsJobParameter> _parameters = null;
        /// <summary>
        /// Supplies the schedule tasks and the work-done date; this collection's Cleanup also calls
        /// Cleanup on it, so both end together.
        /// </summary>
        RoundsReportWorkOrderViewModel _sharedObject = null;
        string _componentId = null;
        string _systemAreaId = null;
        string _vesselName = null;

        #region Properties
        SpecialisedObservableCollection<ParameterGenericColumn> _columnList = null;
        public SpecialisedObservableCollection<ParameterGenericColumn> ColumnList
        {
            get
            {
                return this._columnList;
            }
            set
            {
                this.Set(() => this.ColumnList, ref this._columnList, value);
            }
        }
        #endregion Properties

        public RoundsScheduleTaskCollectionViewModel(INavigationContext navigationContext, PMSNavigationParameter parameters, RoundsReportWorkOrderViewModel sharedObject) :
            base(navigationContext)
        {
            // With null parameters all ids stay null, and GetJobParameters will then skip the
            // request.
            if (parameters != null)
            {
                this._vesselId = parameters.VesselId;
                this._jobId = parameters.JobId;
                this._componentId = parameters.ComponentId;
                this._systemAreaId = parameters.SystemAreaId;
                this._vesselName = parameters.VesselName;
            }

            this._sharedObject = sharedObject;

            if (this._sharedObject != null)
            {
                // Assigning the delegate replaces any handler the shared object had before, so
                // only this collection reacts to work-done date changes.
                this._sharedObject.OnWorkDoneChanged = this.OnWorkDoneDateChanged;
            }
        }

        public RoundsScheduleTaskCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            // Sample rows are added only at design time; at run time this constructor leaves the
            // collection empty.
            if (base.IsInDesignMode)
            {
                this.AddRange(new List<RoundsScheduleTaskViewModel>()
                {
                    new RoundsScheduleTaskViewModel(new RoundsScheduleTask()
                    { ComponentName = "Component Test 1", SystemAreaId = "Doors", DueDate = new DateTime(2018,10,15), Maker = "CASSEN & PLATH", Model = "6D7 HDN", Designer = "HYUNDAI ELEVATORS", Position = "ECR", Remarks = "Test", WorkOrderHistoryId = "H1", WorkOrderId = "W1", ScheduleTaskId = "S1"}, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()),
                    new RoundsScheduleTaskViewModel(new RoundsScheduleTask()
                    { ComponentName = "Component Test 2", SystemAreaId = "Doors", DueDate = new DateTime(2018,10,15), Maker = "CASSEN & PLATH", Model = "6D7 HDN", Designer = "HYUNDAI ELEVATORS", Position = "ECR", Remarks = "Test", WorkOrderHistoryId = "H1", WorkOrderId = "W1", ScheduleTaskId = "S1"}, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()),
                    new RoundsScheduleTaskViewModel(new RoundsScheduleTask()
                    { ComponentName = "Component Test 3", SystemAreaId = "Doors", DueDate = new DateTime(2018,10,15), Maker = "CASSEN & PLATH", Model = "6D7 HDN", Designer = "HYUNDAI ELEVATORS", Position = "ECR", WorkOrderId = "W1", ScheduleTaskId = "S1"}, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()),
                    new RoundsScheduleTaskViewModel(new RoundsScheduleTask()
                    { ComponentName = "Component Test 4", SystemAreaId = "Doors", DueDate = new DateTime(2018,10,15), Maker = "CASSEN & PLATH", Model = "6D7 HDN", Designer = "HYUNDAI ELEVATORS", Position = "ECR", WorkOrderId = "W1", ScheduleTaskId = "S1"}, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
                });
            }
        }

        protected async override Task Refresh(CancellationToken token)
        {            
            // Rows must exist before the parameters arrive, because SetColumnList hands the
            // columns only to rows already in Items.
            this.AddScheduleTasksToCollection();
            await this.GetJobParameters(token);
        }

        protected override void OnSelectedItemChanged()
        {
            this.RaiseCommandChanges();
        }

        private void OnWorkDoneDateChanged()
        {
            this.SetWorkDoneDateForWorkOrders();
        }

        private void SetWorkDoneDateForWorkOrders()
        {
            // Only selected rows receive the shared date; unselected rows keep theirs.
            if (base.Items != null && base.Items.Any(item => item.IsSelected) && this._sharedObject != null)
            {
                base.Items.Where(item => item.IsSelected).ToList().ForEach(item => item.SetWorkDoneDate(this._sharedObject.WorkDoneDate));
            }
        }

        private async Task GetJobParameters(CancellationToken token)
        {
            // The busy count is released in the finally block, so it is balanced on success,
            // cancellation or any other exception.
            base.AddIsBusy();

            try
            {
                // Both the job id and the vessel id are required; with either blank no request is
                // made.
                if (!string.IsNullOrWhiteSpace(this._jobId) && !string.IsNullOrWhiteSpace(this._vesselId))
                {
                    GetRoundJobParameterRequest request = new GetRoundJobParameterRequest
                    {
                        VesselId = this._vesselId,
                        JobId = this._jobId
                    };
                    
                    this._parameters = await base.VMService.DataService.VesselServiceCoreAPI.GetRoundJobParameter(request, token);
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                base.RemoveIsBusy();
            }

            // Columns are rebuilt only for a non-empty result; an empty or missing result leaves
            // the current ColumnList in place.
            if (this._parameters != null && this._parameters.Any())
            {
                this.SetColumnList(this._parameters);
            }
        }

        /// <summary>
        /// Method to sets the column list
        /// </summary>
        /// <param name="parameters"></param>
        private void SetColumnList(List<RoundsJobParameter> parameters)
        {
            if (parameters != null && parameters.Any())
            {
                SpecialisedObservableCollection<ParameterGenericColumn> columnList = new SpecialisedObservableCollection<ParameterGenericColumn>(base.NavigationContext);

                // Each parameter becomes one column, in the order the list returns them.
                parameters.ForEach((RoundsJobParameter parameter) =>
                {
                    ParameterGenericColumn column = new ParameterGenericColumn(base.NavigationContext)
                    {
                        Identifier = parameter.RwhId,
                        RjpId = parameter.RjpId,
                        SequenceNumber = parameter.SequenceNumber,
                        Header = parameter.ParameterName,
                        DataTypeId = parameter.MlaIdDataType,
                        IsReadOnly = parameter.IsReadOnly,
                        HeaderGroupName = "ParameterDetails",
                        HeaderGroupText = "PARAMETER DETAILS",
                        HeaderGroupTemplate = "ParametersGroupHeaderTemplate",
                        JobId = parameter.PjbId,
                        ComponentId = parameter.PtrId,
                        DataMemberBinding = parameter.ParameterValue,
                        OnParameterValueChanged = RaiseValueChanged
                    };

                    // Read-only parameters get the read-only cell style; the type-specific
                    // settings below still apply, but they get no edit template.
                    if (parameter.IsReadOnly)
                    {
                        column.CellStyle = "GridViewCellReadOnlyStyle";
                    }

                    // TEXT columns are wide and left-aligned, NUMBER columns narrow and
                    // right-aligned; any other or empty data type gets no template, width or
                    // alignment.
                    if (!string.IsNullOrWhiteSpace(parameter.MlaIdDataType))
                    {
                        if (parameter.MlaIdDataType == EnumsHelper.GetKeyValue(RoundJobParameterType.TEXT))
                        {
                            column.ContentTemplate = "GenericParameterCellTemplate";

                            if (!parameter.IsReadOnly)
                            {
                                column.ContentEditTemplate = "GenericParameterTextCellTemplate";
                                // Editable columns name IsSelected as the read-only binding, tying
                                // their editability to a property of the row.
                                column.IsReadOnlyBinding = "IsSelected";
                            }

                            column.MinWidth = 200;
                            column.MaxWidth = 250;
                            column.TextAlignment = TextAlignment.Left;
                        }
                        else if (parameter.MlaIdDataType == EnumsHelper.GetKeyValue(RoundJobParameterType.NUMBER))
                        {
                            column.ContentTemplate = "GenericParameterCellTemplate";

                            if (!parameter.IsReadOnly)
                            {
                                column.ContentEditTemplate = "GenericParameterNumericCellTemplate";
                                column.IsReadOnlyBinding = "IsSelected";
                            }

                            column.MinWidth = 100;
                            column.MaxWidth = 120;
                            column.TextAlignment = TextAlignment.Right;
                        }
                    }

                    // Any property change on a column marks the collection dirty and notifies the
                    // owner through RaiseValueChanged.
                    column.PropertyChanged += this.NewColumn_PropertyChanged;

                    columnList.Add(column);
                });
                
                // The previous column list is cleaned up before it is replaced, so the old list is
                // not left alive alongside the new one.
                if (this.ColumnList != null)
                {
                    this.ColumnList.Cleanup();
                    this.ColumnList = null;
                }

                this.ColumnList = columnList;

                if (base.Items != null && base.Items.Any() && this.ColumnList != null)
                {                    
                    // Each row receives its own List, but the ParameterGenericColumn objects in it
                    // are the same instances shared by all rows.
                    base.Items.ToList().ForEach((RoundsScheduleTaskViewModel scheduleTask) =>
                    {
                        scheduleTask.SetColumns(this.ColumnList.ToList());
                    });
                }
            }
        }

        private void NewColumn_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.AddIsDirty();
            this.RaiseValueChanged();
        }

        private void AddScheduleTasksToCollection()
        {
            if (this._sharedObject != null && this._sharedObject.Entity != null && this._sharedObject.Entity.ScheduleTasks != null && this._sharedObject.Entity.ScheduleTasks.Any())
            {
                // Row indexes are 1-based: the first task gets Index 1, the second Index 2.
                int rowIndex = 0;

                this._sharedObject.Entity.ScheduleTasks.ForEach(x =>
                {
                    rowIndex++;

                    // Every row is wired with three callbacks back into this collection:
                    // selection, copy from the row above, and data change.
                    RoundsScheduleTaskViewModel workOrder = new RoundsScheduleTaskViewModel(x, base.NavigationContext, this._vesselId, this._componentId, this._systemAreaId, this._vesselName, base.ID)
                    {
                        Index = rowIndex,
                        OnSelected = this.OnSelected,
                        OnCopy = this.CopyParametersAndRemarkAndFindings,
                        OnDataChanged = this.OnDataChanged
                    };
                    workOrder.PropertyChanged += this.WorkOrder_PropertyChanged;
                    
                    this.Add(workOrder);
                });
            }
        }

        private void WorkOrder_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.RaiseValueChanged();
        }

        private void RaiseValueChanged()
        {
            this.RaiseCommandChanges();

            if (this.OnValueChanged != null)
            {
                this.OnValueChanged();
            }
        }

        private void OnSelected(string workOrderId)
        {
            // The row is looked up by work order id; it receives the shared work-done date only
            // when it is now selected, so deselecting leaves its date as it is.
            if (base.Items != null && base.Items.Any(item => item.WorkOrderId == workOrderId && item.IsSelected) && this._sharedObject != null)
            {
                base.Items.FirstOrDefault(item => item.WorkOrderId == workOrderId && item.IsSelected).SetWorkDoneDate(this._sharedObject.WorkDoneDate);
            }

            this.RaiseValueChanged();
            // Selection changes which rows count for the copy logic, so the above-row flags are
            // recomputed here as well.
            this.OnDataChanged();

            if (this.OnSelectedChanged != null)
            {
                this.OnSelectedChanged();
            }
        }

        #region Copy Functionality

        private void OnDataChanged()
        {
            // All flags are cleared first so that rows which are no longer selected do not keep a
            // stale true from an earlier pass.
            this.SetDataInAboveRowToFalse();
            this.SetDataInAboveRowToTrue();

            this.RaiseCopyCommandChanges();
        }

        /// <summary>
        /// Walks the selected rows top to bottom. The first one with values sets dataFound and
        /// keeps its false flag; every other selected row gets HasDataInAboveRow = dataFound.
        /// Example with selected rows A (empty), B (values), C (empty), D (values): A is false, B
        /// stays false, C is true and D is true.
        /// </summary>
        private void SetDataInAboveRowToTrue()
        {
            if (base.Items != null && base.Items.Any(item => item.IsSelected))
            {
                bool dataFound = false;

                foreach (RoundsScheduleTaskViewModel item in base.Items.Where(item => item.IsSelected))
                {
                    if (!dataFound && item.HasValuesInAnyColumn())
                    {
                        dataFound = true;
                    }
                    else
                    {
                        item.HasDataInAboveRow = dataFound;
                    }
                }
            }
        }

        private void SetDataInAboveRowToFalse()
        {
            if (base.Items != null && base.Items.Any())
            {
                base.Items.ToList().ForEach(item => item.HasDataInAboveRow = false);
            }
        }

        private void RaiseCopyCommandChanges()
        {
            if (base.Items != null && base.Items.Any(item => item.IsSelected))
            {
                // Only selected rows refresh their copy command, matching the rows whose flags
                // SetDataInAboveRowToTrue may have set.
                base.Items.Where(item => item.IsSelected).ToList().ForEach(item => item.RaiseCopyCommandChanges());
            }
        }

        /// <summary>
        /// Copies Remarks and column values from the nearest selected row above that has values.
        /// Example: the current row is at index 3, row 2 is unselected and row 1 is selected with
        /// values, so row 1 is the source. An unknown id gives a null row and an IndexOf result of
        /// -1, so nothing is copied.
        /// </summary>
        private void CopyParametersAndRemarkAndFindings(string workOrderId)
        {
            RoundsScheduleTaskViewModel currentOrder = base.Items.FirstOrDefault(x => x.WorkOrderId == workOrderId);
            RoundsScheduleTaskViewModel aboveRow = null;
            int index = base.Items.IndexOf(currentOrder);

            // The first row (index 0) has nothing above it; the Any check exits early when no
            // selected row anywhere has values.
            if (index > 0 && base.Items.Any(item => item.IsSelected && item.HasValuesInAnyColumn()))
            {
                for (int i = index - 1; i >= 0; i--)
                {
                    RoundsScheduleTaskViewModel previousOrder = base.Items[i];

                    if (previousOrder != null && previousOrder.IsSelected && previousOrder.HasValuesInAnyColumn())
                    {
                        aboveRow = previousOrder;
                        break;
                    }
                }
            }

            if (aboveRow != null && currentOrder != null)
            {
                // Remarks are copied even when the source row has no Columns.
                currentOrder.Remarks = aboveRow.Remarks;

                if (aboveRow.Columns != null)
                {
                    currentOrder.CopyAdditionalColumnValues(aboveRow.Columns.ToList());
                }
            }
        }

        #endregion Copy Functionality

        public override void Cleanup()
        {
            // The parameter list is cleared and released before the columns and the shared object
            // that were built from or depend on it.
            if (this._parameters != null)
            {
                this._parameters.Clear();
                this._parameters = null;
            }

            if (this.ColumnList != null)
            {
                this.ColumnList.Cleanup();
                this.ColumnList = null;
            }

            if (this._sharedObject != null)
            {
                this._sharedObject.Cleanup();
                this._sharedObject = null;
            }

            this.OnValueChanged = null;

            // The base cleanup runs last, after this class has released its own references.
            base.Cleanup();
        }
    }
}
