/*
 * Drives one step of a wizard for reporting work done on round jobs. The user picks schedule
 * tasks, can apply one shared remark to the selected tasks, chooses extra grid columns, and can
 * export the attached grid to an xlsx workbook. The task collection is built on the first
 * OnSelected. Its selection callback feeds CopyRemarksAndFindings. Validate and CanGoNext gate
 * moving on, and GoNext passes the chosen tasks and copies of the parameter columns into the
 * shared data. Export reads a grid stored in a static field by an attached property, and switches
 * the thread culture before writing and restores it afterwards.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Windows;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource.Controls;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using EvraTo.Framework.Resource.Helpers;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using System.Windows.Controls;
using System.Diagnostics;
using GridViewColumn = Telerik.Windows.Controls.GridViewColumn;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.RoundsWorkOrder
{
    /// <summary>
    /// SharedData is the wizard-wide RoundsReportWorkOrderViewModel. This step reads job details
    /// from it for the export header and writes the selected work orders and parameter columns into
    /// it on GoNext.
    /// </summary>
    public class RoundJobReportWorkDoneDetailWizardViewModel : WizardStepViewModel<RoundsReportWorkOrderViewModel>
    {
        /// <summary>
        /// An attached property named "DataGrid". Setting it on a VGridView runs OnDataGridChanged,
        /// which is how the export code finds the grid to read.
        /// </summary>
        public static readonly DependencyProperty VGridViewPropertyVessel = DependencyProperty.RegisterAttached("DataGrid", typeof(VGridView), typeof(RoundJobReportWorkDoneDetailWizardViewModel), new FrameworkPropertyMetadata(OnDataGridChanged));
        /// <summary>
        /// Static, so every instance of this view model shares the grid that was attached most
        /// recently. CanExport, SetCulture and ExportDetails all read it.
        /// </summary>
        private static VGridView dataGrid = null;
        public Action ExternalChanges;
        /// <summary>
        /// Kept so the task collection can be built later, in InitialiseWorkOrderCollection, rather
        /// than in the constructor.
        /// </summary>
        private PMSNavigationParameter _parameters;
        /// <summary>
        /// Holds the culture that was active before SetCulture changed it. It is non-null only
        /// between SetCulture and RestoreCulture, and stays null if no switch was needed.
        /// </summary>
        private CultureInfo cultureToRestore;

        private Telerik.Windows.Documents.Spreadsheet.Model.CellBorder borderBlack;
        private string _vesselId;
        /// <summary>
        /// The shared remark text that was in place before the latest change.
        /// CopyRemarksAndFindings treats task remarks that still equal it as copies of that text,
        /// which it may overwrite.
        /// </summary>
        private string _prevRemarksAndFindings;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private RoundsScheduleTaskCollectionViewModel _roundsScheduleTask;
        private SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> _additionalColumns;
        private bool _isMakerVisible;
        private bool _isModelVisible;
        private bool _isPositionColumnVisible;
        private bool _copyAllRemarksAndFindings;
        private string _copyAllRemarksAndFindingsText;
        private RelayCommand _exportCommand;
        private RelayCommand _additionalColumnCheckUnchecked;

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            {
                return this._vesselHeaderDetail;
            }
            set
            {
                this.Set<VesselHeaderDetailViewModel>(() => this.VesselHeaderDetail, ref this._vesselHeaderDetail, value);
            }
        }

        public RoundsScheduleTaskCollectionViewModel RoundsScheduleTask
        {
            get
            {
                return this._roundsScheduleTask;
            }
            set
            {
                this.Set<RoundsScheduleTaskCollectionViewModel>(() => this.RoundsScheduleTask, ref this._roundsScheduleTask, value);
            }
        }

        public SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> AdditionalColumns
        {
            get
            {
                return this._additionalColumns;
            }
            set
            {
                this.Set<SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>>>(() => this.AdditionalColumns, ref this._additionalColumns, value);
            }
        }

        public bool IsMakerVisible
        {
            get
            {
                return this._isMakerVisible;
            }
            set
            {
                this.Set<bool>(() => this.IsMakerVisible, ref this._isMakerVisible, value);
            }
        }

        public bool IsModelVisible
        {
            get
            {
                return this._isModelVisible;
            }
            set
            {
                this.Set<bool>(() => this.IsModelVisible, ref this._isModelVisible, value);
            }
        }

        public bool IsPositionColumnVisible
        {
            get
            {
                return this._isPositionColumnVisible;
            }
            set
            {
                this.Set<bool>(() => this.IsPositionColumnVisible, ref this._isPositionColumnVisible, value);
            }
        }

        /// <summary>
        /// Set returns true only on a real change, so setting the same value again does nothing.
        /// Unchecking clears the shared text but leaves remarks already copied to tasks as they
        /// are. Checking copies the current text to the selected tasks.
        /// </summary>
        public bool CopyAllRemarksAndFindings
        {
            get
            {
                return this._copyAllRemarksAndFindings;
            }
            set
            {
                if (this.Set<bool>(() => this.CopyAllRemarksAndFindings, ref this._copyAllRemarksAndFindings, value))
                {
                    if (!value)
                        this.ClearRemarksAndFindings();
                    else
                        this.CopyRemarksAndFindings();
                }
            }
        }

        /// <summary>
        /// The old text is remembered before it is replaced, and only when it is non-null. Changing
        /// "A" to "B" stores "A", so remarks still equal to "A" can later be replaced by "B".
        /// Clearing to null stores the last real text.
        /// </summary>
        public string CopyAllRemarksAndFindingsText
        {
            get
            {
                return this._copyAllRemarksAndFindingsText;
            }
            set
            {
                if (this._copyAllRemarksAndFindingsText != null)
                    this._prevRemarksAndFindings = this._copyAllRemarksAndFindingsText;
                this.Set<string>(() => this.CopyAllRemarksAndFindingsText, ref this._copyAllRemarksAndFindingsText, value);
            }
        }

        public bool IsInViewMode { get; set; }

        public static void SetDataGrid(DependencyObject element, VGridView value)
        {
            element.SetValue(RoundJobReportWorkDoneDetailWizardViewModel.VGridViewPropertyVessel, value);
        }

        public static VGridView GetDataGrid(DependencyObject element)
        {
            return (VGridView)element.GetValue(RoundJobReportWorkDoneDetailWizardViewModel.VGridViewPropertyVessel);
        }

        /// <summary>
        /// Any object that is not a VGridView stores null, which makes CanExport false.
        /// </summary>
        public static void OnDataGridChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            RoundJobReportWorkDoneDetailWizardViewModel.dataGrid = obj as VGridView;
        }

        /// <summary>
        /// Created on first access and cached. Its enablement follows CanExport and is refreshed
        /// when the task collection changes.
        /// </summary>
        public RelayCommand ExportCommand
        {
            get
            {
                return this._exportCommand ?? (this._exportCommand = new RelayCommand(new Action(ExportDetails), new Func<bool>(CanExport)));
            }
        }

        /// <summary>
        /// Bound to the column drop-down. Each check or uncheck re-derives the three column
        /// visibility flags.
        /// </summary>
        public RelayCommand AdditionalColumnCheckUnchecked
        {
            get
            {
                return this._additionalColumnCheckUnchecked ?? (this._additionalColumnCheckUnchecked = new RelayCommand(new Action(SetSelectedColumnsNumber)));
            }
        }

        /// <summary>
        /// Builds the three optional column choices: Position, Maker and Model. Position is
        /// preselected, so after SetSelectedColumnsNumber the selected count is 1, Position is
        /// visible, and Maker and Model are hidden. The task collection is not created here; that
        /// waits for OnSelected.
        /// </summary>
        public RoundJobReportWorkDoneDetailWizardViewModel(INavigationContext context, Action raiseCommandChangesAction, int stepNumber, PMSNavigationParameter parameters, RoundsReportWorkOrderViewModel sharedData)
          : base(context, "Component Task", raiseCommandChangesAction, sharedData, stepNumber)
        {
            this._parameters = parameters;
            this._vesselId = parameters.VesselId;
            List<Lookup> columnLookups = new List<Lookup>()
      {
        new Lookup() {Description = "Position", Identifier = "Position"},
        new Lookup() {Description = "Maker", Identifier = "Maker"},
        new Lookup() {Description = "Model", Identifier = "Model"}
      };
            this.AdditionalColumns = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>>(this.NavigationContext, columnLookups.Select<Lookup, MultiSelectDropdownItemViewModel<Lookup>>(x =>
            {
                return new MultiSelectDropdownItemViewModel<Lookup>() { Entity = x };
            }).ToList<MultiSelectDropdownItemViewModel<Lookup>>());
            // FirstOrDefault is dereferenced directly, so the "Position" entry must stay in the
            // list above.
            this.AdditionalColumns.FirstOrDefault<MultiSelectDropdownItemViewModel<Lookup>>(x => x.Entity.Identifier == "Position").IsSelected = true;
            this.SetSelectedColumnsNumber();
        }

        /// <summary>
        /// Parameterless constructor for the designer. Outside design mode it returns at once and
        /// leaves SharedData and RoundsScheduleTask unset.
        /// </summary>
        public RoundJobReportWorkDoneDetailWizardViewModel()
          : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "Component Task", null, null, 3)
        {
            if (!this.IsInDesignMode)
                return;
            INavigationContext context = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
            this.SharedData = new RoundsReportWorkOrderViewModel(
              new RoundsReportWorkOrder()
              {
                  JobId = "1",
                  JobName = "Rounds WO",
                  DueDate = new DateTime?(new DateTime(2018, 10, 10)),
                  JobType = "Adjust",
                  DueDateIntervalType = "Months",
                  DueDateIntervalTypeId = "SYST00000001",
                  DueInterval = 1,
                  WorkDoneDate = new DateTime?(new DateTime(2018, 10, 11))
              },
              context);
            this.RoundsScheduleTask = new RoundsScheduleTaskCollectionViewModel();
        }

        /// <summary>
        /// Requires valid shared data and at least one selected task. When every item is selected
        /// according to the counts, each item's flag is set explicitly first. The per-task loop
        /// uses the non-short-circuit &amp;, so every selected task's Validate runs and reports its
        /// problems even after an earlier one has failed.
        /// </summary>
        public override bool Validate()
        {
            bool isValid = true;
            isValid = this.SharedData != null && this.SharedData.Validate();
            if (this.RoundsScheduleTask.ItemsCount == this.RoundsScheduleTask.SelectedItemCount)
                this.RoundsScheduleTask.ToList<RoundsScheduleTaskViewModel>().ForEach(st => st.IsSelected = true);
            if (this.RoundsScheduleTask == null || !this.RoundsScheduleTask.Any<RoundsScheduleTaskViewModel>(st => st.IsSelected))
            {
                isValid = false;
                this.VMService.DialogService.AlertOnUI(MessageType.Error, "Atleast one work order should be selected with remark and findings.");
            }
            else
                this.RoundsScheduleTask.ToList<RoundsScheduleTaskViewModel>().ForEach(st => isValid = st.Validate() & isValid);
            return isValid;
        }

        /// <summary>
        /// Dirty shared data is enough to allow moving on, even with no task selected. Otherwise at
        /// least one task must be selected.
        /// </summary>
        public override bool CanGoNext()
        {
            if (this.SharedData != null && this.SharedData.IsDirty)
                return true;
            return this.RoundsScheduleTask != null && this.RoundsScheduleTask.Any<RoundsScheduleTaskViewModel>(scheduleTask => scheduleTask.IsSelected);
        }

        /// <summary>
        /// Replaces SelectedWorkOrdersToReport with a new collection each time, so going back and
        /// forward again never adds the same tasks twice. Parameter columns are copied into new
        /// ParameterGenericColumn objects with a fixed "PARAMETER DETAILS" header group. Only tasks
        /// that are dirty, selected and have a non-blank remark are passed on.
        /// </summary>
        public override void GoNext()
        {
            if (this.SharedData != null)
            {
                this.SharedData.SelectedWorkOrdersToReport = new SpecialisedObservableCollection<RoundsScheduleTaskViewModel>(this.NavigationContext);
                if (this.RoundsScheduleTask != null)
                {
                    if (this.RoundsScheduleTask.ColumnList != null && this.RoundsScheduleTask.ColumnList.Any<ParameterGenericColumn>())
                    {
                        // ColumnList is replaced only when the source has columns. With none, an
                        // earlier shared ColumnList is left as it was.
                        this.SharedData.ColumnList = new SpecialisedObservableCollection<ParameterGenericColumn>(this.NavigationContext);
                        foreach (ParameterGenericColumn column in this.RoundsScheduleTask.ColumnList)
                        {
                            ParameterGenericColumn parameterGenericColumn = new ParameterGenericColumn(this.NavigationContext);
                            parameterGenericColumn.Identifier = column.Identifier;
                            parameterGenericColumn.RjpId = column.RjpId;
                            parameterGenericColumn.SequenceNumber = column.SequenceNumber;
                            parameterGenericColumn.Header = column.Header;
                            parameterGenericColumn.DataTypeId = column.DataTypeId;
                            parameterGenericColumn.IsReadOnly = column.IsReadOnly;
                            parameterGenericColumn.HeaderGroupName = "ParameterDetails";
                            parameterGenericColumn.HeaderGroupText = "PARAMETER DETAILS";
                            parameterGenericColumn.HeaderGroupTemplate = "ParametersGroupHeaderTemplate";
                            parameterGenericColumn.JobId = column.JobId;
                            parameterGenericColumn.ComponentId = column.ComponentId;
                            parameterGenericColumn.DataMemberBinding = column.DataMemberBinding;
                            parameterGenericColumn.ContentTemplate = column.ContentTemplate;
                            parameterGenericColumn.ContentEditTemplate = column.ContentEditTemplate;
                            parameterGenericColumn.MinWidth = column.MinWidth;
                            parameterGenericColumn.MaxWidth = column.MaxWidth;
                            parameterGenericColumn.TextAlignment = column.TextAlignment;
                            this.SharedData.ColumnList.Add(parameterGenericColumn);
                        }
                    }
                    if (this.RoundsScheduleTask.Any<RoundsScheduleTaskViewModel>(x => x.IsDirty && x.IsSelected && !string.IsNullOrWhiteSpace(x.Remarks)))
                        this.SharedData.SelectedWorkOrdersToReport.AddRange(this.RoundsScheduleTask.Where<RoundsScheduleTaskViewModel>(x => x.IsDirty && x.IsSelected && !string.IsNullOrWhiteSpace(x.Remarks)));
                }
            }
            base.GoNext();
        }

        /// <summary>
        /// Builds the task collection before the base selection logic runs, so it exists by the
        /// time the step is shown.
        /// </summary>
        protected override void OnSelected()
        {
            this.InitialiseWorkOrderCollection();
            base.OnSelected();
        }

        /// <summary>
        /// Runs once: a collection that already exists is kept, along with its selections and
        /// remarks. Value changes re-raise the wizard's command state, and selection changes re-run
        /// the remark copy. The CollectionChanged handler is attached before Refresh, so changes
        /// made during the load already update the export command.
        /// </summary>
        private void InitialiseWorkOrderCollection()
        {
            if (this.RoundsScheduleTask != null)
                return;

            RoundsScheduleTaskCollectionViewModel scheduleTaskCollection = new RoundsScheduleTaskCollectionViewModel(this.NavigationContext, this._parameters, this.SharedData);
            scheduleTaskCollection.OnValueChanged = new Action(this.RaiseCommandChanges);
            scheduleTaskCollection.OnSelectedChanged = new Action(this.CopyRemarksAndFindings);
            this.RoundsScheduleTask = scheduleTaskCollection;

            this.RoundsScheduleTask.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(this.RoundsScheduleTask_CollectionChanged);
            this.RoundsScheduleTask.Refresh();
        }
        /// <summary>
        /// CanExport depends on the collection having items, so the export button's state is
        /// re-evaluated whenever the collection changes.
        /// </summary>
        private void RoundsScheduleTask_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (this.ExportCommand == null)
                return;
            this.ExportCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Recounts the selected columns for the drop-down and maps each identifier to its
        /// visibility flag. Identifiers other than Maker, Model and Position are ignored. Selecting
        /// Maker and Position, for example, gives a count of 2, and IsModelVisible becomes false.
        /// </summary>
        private void SetSelectedColumnsNumber()
        {
            if (this.AdditionalColumns == null)
                return;
            this.AdditionalColumns.SelectedItemCount = this.AdditionalColumns.Where<MultiSelectDropdownItemViewModel<Lookup>>(x => x.IsSelected).Count<MultiSelectDropdownItemViewModel<Lookup>>();
            foreach (MultiSelectDropdownItemViewModel<Lookup> multiSelectDropdownItemViewModel in this.AdditionalColumns.ToList<MultiSelectDropdownItemViewModel<Lookup>>())
            {
                switch (multiSelectDropdownItemViewModel.Entity.Identifier)
                {
                    case "Maker":
                        this.IsMakerVisible = multiSelectDropdownItemViewModel.IsSelected;
                        continue;
                    case "Model":
                        this.IsModelVisible = multiSelectDropdownItemViewModel.IsSelected;
                        continue;
                    case "Position":
                        this.IsPositionColumnVisible = multiSelectDropdownItemViewModel.IsSelected;
                        continue;
                    default:
                        continue;
                }
            }
        }

        /// <summary>
        /// Does nothing unless copying is switched on, the shared text is not blank, and at least
        /// one task is selected. A selected task receives the text when its remark is null or still
        /// equals the previous shared text. A remark the user typed differently is kept. For
        /// example, with the previous text "A" and the new text "B", remarks "A" and null become
        /// "B", and "checked" stays.
        /// </summary>
        private void CopyRemarksAndFindings()
        {
            if (!this.CopyAllRemarksAndFindings || string.IsNullOrWhiteSpace(this.CopyAllRemarksAndFindingsText) || this.RoundsScheduleTask == null || !this.RoundsScheduleTask.Any<RoundsScheduleTaskViewModel>(x => x.IsSelected))
                return;

            this.RoundsScheduleTask.Where<RoundsScheduleTaskViewModel>(x =>
            {
                if (!x.IsSelected)
                    return false;
                if (!(x.Remarks == this._prevRemarksAndFindings))
                    return x.Remarks == null;
                return true;
            }).ToList<RoundsScheduleTaskViewModel>().ForEach(rm => rm.SetRemark(this.CopyAllRemarksAndFindingsText));
        }

        /// <summary>
        /// Goes through the property setter, so the text being cleared becomes the previous text.
        /// </summary>
        private void ClearRemarksAndFindings()
        {
            this.CopyAllRemarksAndFindingsText = null;
        }

        /// <summary>
        /// Needs an attached grid, a non-blank vessel id from the navigation parameters, and at
        /// least one task in the collection.
        /// </summary>
        private bool CanExport()
        {
            return dataGrid != null && !string.IsNullOrWhiteSpace(this._vesselId) && this.RoundsScheduleTask != null && this.RoundsScheduleTask.Any<RoundsScheduleTaskViewModel>();
        }

        /// <summary>
        /// The culture is switched first, so the date in the file name uses the grid's culture.
        /// Slashes in that date are replaced with dashes to keep the name valid. The time parts are
        /// not zero-padded, so 9:05:03 gives "9-5-3". On cancel the file name is cleared, which
        /// skips the success message and the opening of the file. The culture is restored once the
        /// dialog step has finished, whether or not a file was written.
        /// </summary>
        private void ExportDetails()
        {
            this.SetCulture();
            IWorkbookFormatProvider workbookFormatProvider = new XlsxFormatProvider();
            System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            saveFileDialog.FileName = string.Format("Vessel_RoundJobs_ScheduleTasks_{0} {1}-{2}-{3}", DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            // The filter pattern is built from the provider's first supported extension.
            saveFileDialog.Filter = string.Format("{0} Excel Files|*{1}", null, workbookFormatProvider.SupportedExtensions.First<string>());
            if (saveFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.Cancel)
            {
                using (Stream output = saveFileDialog.OpenFile())
                {
                    Workbook wb = this.CreateWorkbook(dataGrid);
                    workbookFormatProvider.Export(wb, output);
                }
            }
            else
                saveFileDialog.FileName = string.Empty;
            this.RestoreCulture();
            if (saveFileDialog == null || string.IsNullOrEmpty(saveFileDialog.FileName))
                return;
            this.VMService.DialogService.AlertOnUI(MessageType.Information, "Data exported succesfully");
            // Hands the saved path to Process.Start, which opens the file with the application
            // associated with its type.
            Process.Start(saveFileDialog.FileName);
        }

        /// <summary>
        /// Exports only bound columns, in display order, leaving out hidden ones and the column
        /// named "GridViewColumnActions". The summary rows are written first, then the two header
        /// rows (only when the grid shows headers), then one row per grid item. Undo history is
        /// turned off because the workbook is built in code. Every style name is added once to this
        /// new workbook.
        /// </summary>
        private Workbook CreateWorkbook(RadGridView grid)
        {
            Workbook workbook = new Workbook();
            Worksheet worksheet1 = workbook.Worksheets.Add();
            workbook.History.IsEnabled = false;
            IList<GridViewBoundColumnBase> exportColumns = grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy<GridViewBoundColumnBase, int>(c => c.DisplayIndex).ToList<GridViewBoundColumnBase>();
            Telerik.Windows.Controls.CollectionExtensions.RemoveAll<GridViewBoundColumnBase>(exportColumns, x => !x.IsVisible || x.Name == "GridViewColumnActions");
            Worksheet summaryWorksheet = SpreadsheetHelper.AddImageHeader(worksheet1, exportColumns.Count);
            summaryWorksheet = SpreadsheetHelper.SetWidthOfColumns(summaryWorksheet, grid.GroupDescriptors.Count, exportColumns);
            summaryWorksheet = SpreadsheetHelper.SetFormatForColumn(summaryWorksheet, exportColumns);
            this.AddHeaderDetails(workbook, summaryWorksheet);
            int startRowIndex = 0;
            // startRowIndex becomes 1 only when header rows are written. AddDataRows uses it to push the
            // data one row lower.
            if (grid.ShowColumnHeaders)
            {
                this.AddGroupHeaderRow(workbook, summaryWorksheet, exportColumns);
                this.AddHeaderRow(workbook, summaryWorksheet, grid.GroupDescriptors.Count, exportColumns);
                startRowIndex = 1;
            }
            this.AddDataRows(workbook, summaryWorksheet, startRowIndex, grid.GroupDescriptors.Count, grid.Items, exportColumns);
            return workbook;
        }

        /// <summary>
        /// Writes row 9, with one merged cell per distinct column group name and the group's name
        /// as its text. The "Date" group is shown blank. A group of three columns gets an offset of
        /// 2, so it spans three cells and the next group starts three columns on. For the null
        /// group one more is taken off, so three null-group columns span two cells and the next
        /// group starts two columns on. These cells start at column 0, not after the group
        /// descriptor columns.
        /// </summary>
        private void AddGroupHeaderRow(Workbook workbook, Worksheet worksheet, IList<GridViewBoundColumnBase> columns)
        {
            int groupColumnIndex = 0;
            worksheet.Rows[9].SetHeight(new RowHeight(this.PointToPixelConverter(30.75), true));
            List<string> stringList = new List<string>();
            stringList.AddRange(Enumerable.Distinct<string>(Enumerable.Select<GridViewBoundColumnBase, string>(columns, x => x.ColumnGroupName)));
            CellStyle style = workbook.Styles.Add("GridGroupHeaderRowStyle", CellStyleCategory.Custom, true);
            style.BeginUpdate();
            style = SpreadsheetHelper.SetGridHeaderRowStyle(style);
            CellBorder borderBlack = this.borderBlack;
            style.LeftBorder = borderBlack;
            style.EndUpdate();
            foreach (string groupName in stringList)
            {
                int lastColumnOffset = Enumerable.Count<GridViewBoundColumnBase>(Enumerable.Where<GridViewBoundColumnBase>(columns, x => x.ColumnGroupName == groupName)) - 1;
                if (groupName == null)
                    --lastColumnOffset;
                worksheet.Cells[new CellIndex(9, groupColumnIndex), new CellIndex(9, groupColumnIndex + lastColumnOffset)].Merge();
                worksheet.Cells[new CellIndex(9, groupColumnIndex), new CellIndex(9, groupColumnIndex + lastColumnOffset)].SetValue(groupName == "Date" ? "" : groupName);
                worksheet.Cells[new CellIndex(9, groupColumnIndex), new CellIndex(9, groupColumnIndex + lastColumnOffset)].SetStyleName("GridGroupHeaderRowStyle");
                groupColumnIndex = groupColumnIndex + lastColumnOffset + 1;
            }
        }

        /// <summary>
        /// Fills the summary block above the grid. Row 4 holds the title and the vessel name, row 5
        /// the IMO number and vessel type, and row 6 the job name, job type and interval. Rows 7
        /// and 8 only receive heights. Labels are written as empty strings when the vessel detail
        /// or shared data is missing, so the layout stays the same. Heights and font sizes are
        /// given in points and converted by PointToPixelConverter.
        /// </summary>
        private void AddHeaderDetails(Workbook workbook, Worksheet summaryWorksheet)
        {
            summaryWorksheet.Rows[4].SetHeight(new RowHeight(this.PointToPixelConverter(20.75), true));
            summaryWorksheet.Rows[5].SetHeight(new RowHeight(this.PointToPixelConverter(20.75), true));
            summaryWorksheet.Rows[6].SetHeight(new RowHeight(this.PointToPixelConverter(15.0), true));
            summaryWorksheet.Rows[7].SetHeight(new RowHeight(this.PointToPixelConverter(15.75), true));
            summaryWorksheet.Rows[8].SetHeight(new RowHeight(this.PointToPixelConverter(20.75), true));
            summaryWorksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].Merge();
            summaryWorksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetIsBold(true);
            summaryWorksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetFontSize(this.PointToPixelConverter(11.0));
            summaryWorksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetValue("Rounds Work Order - Report Work Done");
            summaryWorksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetVerticalAlignment(RadVerticalAlignment.Center);
            summaryWorksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetHorizontalAlignment(RadHorizontalAlignment.Left);
            summaryWorksheet.Cells[new CellIndex(4, 3)].SetIsBold(true);
            summaryWorksheet.Cells[new CellIndex(4, 3)].SetFontSize(this.PointToPixelConverter(10.0));
            summaryWorksheet.Cells[new CellIndex(4, 3)].SetValue(this.VesselHeaderDetail != null && this.VesselHeaderDetail.VesselDetail != null ? "Vessel Name" : "");
            summaryWorksheet.Cells[new CellIndex(4, 3)].SetVerticalAlignment(RadVerticalAlignment.Center);
            summaryWorksheet.Cells[new CellIndex(4, 3)].SetHorizontalAlignment(RadHorizontalAlignment.Left);
            summaryWorksheet.Cells[new CellIndex(4, 4), new CellIndex(4, 10)].Merge();
            summaryWorksheet.Cells[new CellIndex(4, 4), new CellIndex(4, 10)].SetFontSize(this.PointToPixelConverter(10.0));
            summaryWorksheet.Cells[new CellIndex(4, 4), new CellIndex(4, 10)].SetValue(this.VesselHeaderDetail != null && this.VesselHeaderDetail.VesselDetail != null ? this.VesselHeaderDetail.VesselDetail.Name : "");
            summaryWorksheet.Cells[new CellIndex(4, 4), new CellIndex(4, 10)].SetVerticalAlignment(RadVerticalAlignment.Center);
            summaryWorksheet.Cells[new CellIndex(4, 4), new CellIndex(4, 10)].SetHorizontalAlignment(RadHorizontalAlignment.Left);
            summaryWorksheet.Cells[5, 0].SetIsBold(true);
            summaryWorksheet.Cells[5, 0].SetFontSize(this.PointToPixelConverter(10.0));
            summaryWorksheet.Cells[5, 0].SetValue(this.VesselHeaderDetail != null && this.VesselHeaderDetail.VesselDetail != null ? "IMO Number" : "");
            summaryWorksheet.Cells[5, 0].SetVerticalAlignment(RadVerticalAlignment.Center);
            summaryWorksheet.Cells[5, 0].SetHorizontalAlignment(RadHorizontalAlignment.Left);
            summaryWorksheet.Cells[5, 1].SetFontSize(this.PointToPixelConverter(10.0));
            summaryWorksheet.Cells[5, 1].SetValue(this.VesselHeaderDetail != null && this.VesselHeaderDetail.VesselDetail != null ? this.VesselHeaderDetail.VesselDetail.Imo : "");
            // The "0" number format shows the IMO value as a whole number with no separators or
            // decimals.
            summaryWorksheet.Cells[5, 1].SetFormat(new CellValueFormat("0"));
            summaryWorksheet.Cells[5, 1].SetVerticalAlignment(RadVerticalAlignment.Center);
            summaryWorksheet.Cells[5, 1].SetHorizontalAlignment(RadHorizontalAlignment.Left);
            summaryWorksheet.Cells[5, 3].SetIsBold(true);
            summaryWorksheet.Cells[5, 3].SetFontSize(this.PointToPixelConverter(10.0));
            summaryWorksheet.Cells[5, 3].SetValue(this.VesselHeaderDetail != null && this.VesselHeaderDetail.VesselDetail != null ? "Vessel Type" : "");
            summaryWorksheet.Cells[5, 3].SetVerticalAlignment(RadVerticalAlignment.Center);
            summaryWorksheet.Cells[5, 3].SetHorizontalAlignment(RadHorizontalAlignment.Left);
            summaryWorksheet.Cells[new CellIndex(5, 4), new CellIndex(5, 10)].Merge();
            summaryWorksheet.Cells[new CellIndex(5, 4), new CellIndex(5, 10)].SetFontSize(this.PointToPixelConverter(10.0));
            summaryWorksheet.Cells[new CellIndex(5, 4), new CellIndex(5, 10)].SetValue(this.VesselHeaderDetail != null && this.VesselHeaderDetail.VesselDetail != null ? this.VesselHeaderDetail.VesselDetail.Type : "");
            summaryWorksheet.Cells[new CellIndex(5, 4), new CellIndex(5, 10)].SetVerticalAlignment(RadVerticalAlignment.Center);
            summaryWorksheet.Cells[new CellIndex(5, 4), new CellIndex(5, 10)].SetHorizontalAlignment(RadHorizontalAlignment.Left);
            summaryWorksheet.Cells[new CellIndex(6, 0), new CellIndex(6, 2)].Merge();
            summaryWorksheet.Cells[new CellIndex(6, 0), new CellIndex(6, 2)].SetIsBold(true);
            summaryWorksheet.Cells[new CellIndex(6, 0), new CellIndex(6, 2)].SetFontSize(this.PointToPixelConverter(10.0));
            summaryWorksheet.Cells[new CellIndex(6, 0), new CellIndex(6, 2)].SetValue(this.SharedData != null ? this.SharedData.JobName : "");
            summaryWorksheet.Cells[new CellIndex(6, 0), new CellIndex(6, 2)].SetVerticalAlignment(RadVerticalAlignment.Center);
            summaryWorksheet.Cells[new CellIndex(6, 0), new CellIndex(6, 2)].SetHorizontalAlignment(RadHorizontalAlignment.Left);
            summaryWorksheet.Cells[6, 3].SetIsBold(true);
            summaryWorksheet.Cells[6, 3].SetFontSize(this.PointToPixelConverter(10.0));
            summaryWorksheet.Cells[6, 3].SetValue(this.SharedData != null ? "Job Type" : "");
            summaryWorksheet.Cells[6, 3].SetVerticalAlignment(RadVerticalAlignment.Center);
            summaryWorksheet.Cells[6, 3].SetHorizontalAlignment(RadHorizontalAlignment.Left);
            summaryWorksheet.Cells[new CellIndex(6, 4)].SetFontSize(this.PointToPixelConverter(10.0));
            summaryWorksheet.Cells[new CellIndex(6, 4)].SetValue(this.SharedData != null ? this.SharedData.JobType : "");
            summaryWorksheet.Cells[new CellIndex(6, 4)].SetVerticalAlignment(RadVerticalAlignment.Center);
            summaryWorksheet.Cells[new CellIndex(6, 4)].SetHorizontalAlignment(RadHorizontalAlignment.Left);
            summaryWorksheet.Cells[6, 5].SetIsBold(true);
            summaryWorksheet.Cells[6, 5].SetFontSize(this.PointToPixelConverter(10.0));
            summaryWorksheet.Cells[6, 5].SetValue(this.SharedData != null ? "Interval" : "");
            summaryWorksheet.Cells[6, 5].SetVerticalAlignment(RadVerticalAlignment.Center);
            summaryWorksheet.Cells[6, 5].SetHorizontalAlignment(RadHorizontalAlignment.Left);
            summaryWorksheet.Cells[new CellIndex(6, 6)].Merge();
            summaryWorksheet.Cells[new CellIndex(6, 6)].SetFontSize(this.PointToPixelConverter(10.0));
            // Joins the interval count and its unit, so a DueInterval of 1 with "Months" gives "1
            // Months".
            summaryWorksheet.Cells[new CellIndex(6, 6)].SetValue(this.SharedData != null ? this.SharedData.DueInterval.ToString() + " " + this.SharedData.DueDateIntervalType : "");
            summaryWorksheet.Cells[new CellIndex(6, 6)].SetVerticalAlignment(RadVerticalAlignment.Center);
            summaryWorksheet.Cells[new CellIndex(6, 6)].SetHorizontalAlignment(RadHorizontalAlignment.Left);
        }

        /// <summary>
        /// Clearing the field afterwards makes a second call a no-op.
        /// </summary>
        private void RestoreCulture()
        {
            if (this.cultureToRestore == null)
                return;
            Thread.CurrentThread.CurrentCulture = this.cultureToRestore;
            this.cultureToRestore = null;
        }

        /// <summary>
        /// Row 10 gets one upper-cased caption per exported column. A TextBlock header gives its
        /// Text, a Grid header gives the text of a TextBlock found inside it, and any other header
        /// gives its ToString().
        /// </summary>
        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, int numberOfGroupDescriptors, IList<GridViewBoundColumnBase> columns)
        {
            // Header cells are shifted right by the number of group descriptors, as the data cells
            // are.
            int index = numberOfGroupDescriptors;
            worksheet.Rows[10].SetHeight(new RowHeight(this.PointToPixelConverter(30.75), true));
            CellStyle style = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
            style = SpreadsheetHelper.SetGridHeaderRowStyle(style);
            for (int index1 = 0; index1 < columns.Count; ++index1)
            {
                if (columns[index1].Header is TextBlock)
                {
                    worksheet.Cells[10, index + index1].SetValue((columns[index1].Header as TextBlock).Text.ToUpper());
                }
                else if (columns[index1].Header is Grid)
                {
                    Grid header = columns[index1].Header as Grid;
                    worksheet.Cells[10, index + index1].SetValue(header.FindChildByType<TextBlock>().Text.ToUpper());
                }
                else
                    worksheet.Cells[10, index + index1].SetValue(columns[index1].Header.ToString().ToUpper());
                worksheet.Cells[10, index + index1].SetStyleName("GridHeaderRowStyle");
            }
        }

        /// <summary>
        /// The value type decides what each cell holds. Dates are checked first. Next comes any
        /// value whose text parses as a double in the current culture, which is the grid's culture
        /// during export, so "12.5" is stored as the number 12.5 rather than as text. Parameter
        /// columns write their DataMemberBinding, and everything else is written as text. Data
        /// starts at column startColumnIndex, and the first item lands on row 11 when headers are
        /// shown and on row 10 when they are not.
        /// </summary>
        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            CellStyle normalStyle = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom, true);
            normalStyle = SpreadsheetHelper.SetGridDataRowStyle(normalStyle);
            for (int index1 = 0; index1 < items.Count; ++index1)
            {
                // The heights are set from row 11 onwards whether or not header rows were written.
                worksheet.Rows[11 + index1].SetHeight(new RowHeight(this.PointToPixelConverter(20.0), true));
                for (int index2 = 0; index2 < columns.Count; ++index2)
                {
                    object valueForItem = columns[index2].GetValueForItem(items[index1]);
                    int rowIndex = startRowIndex + index1 + 10;
                    int columnIndex = startColumnIndex + index2;
                    double result = 0.0;
                    if (valueForItem is DateTime?)
                        worksheet.Cells[rowIndex, columnIndex].SetValue((DateTime)valueForItem);
                    else if (double.TryParse(Convert.ToString(valueForItem), out result))
                        worksheet.Cells[rowIndex, columnIndex].SetValue(result);
                    else if (valueForItem is ParameterGenericColumn)
                        worksheet.Cells[rowIndex, columnIndex].SetValue(((ParameterGenericColumn)valueForItem).DataMemberBinding);
                    else
                        worksheet.Cells[rowIndex, columnIndex].SetValue(Convert.ToString(valueForItem) ?? string.Empty);
                    worksheet.Cells[rowIndex, columnIndex].SetStyleName("GridDataRowStyle");
                }
            }
        }

        /// <summary>
        /// Converts points to pixels, one point being 0.75 pixels at 96 DPI. So 30.75 gives 41, 15
        /// gives 20, and a 10-point font becomes about 13.33.
        /// </summary>
        private double PointToPixelConverter(double point)
        {
            return point / 0.75;
        }

        /// <summary>
        /// Acts only when the grid is set to respect its localization language and the grid's
        /// culture differs from the current one, compared by name and ignoring case. Only then is
        /// the old culture saved for RestoreCulture. The static grid is dereferenced directly,
        /// which CanExport covers when the call comes from the command.
        /// </summary>
        private void SetCulture()
        {
            if (!dataGrid.IsLocalizationLanguageRespected)
                return;
            CultureInfo cultureInfo = dataGrid.Language.GetSpecificCulture();
            if (string.Equals(Thread.CurrentThread.CurrentCulture.Name, cultureInfo.Name, StringComparison.OrdinalIgnoreCase))
                return;
            this.cultureToRestore = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = cultureInfo;
        }

        /// <summary>
        /// Releases the vessel header view model and drops the reference before the base cleanup
        /// runs.
        /// </summary>
        public override void Cleanup()
        {
            if (this._vesselHeaderDetail != null)
            {
                this._vesselHeaderDetail.Cleanup();
                this._vesselHeaderDetail = null;
            }
            base.Cleanup();
        }
    }
}
