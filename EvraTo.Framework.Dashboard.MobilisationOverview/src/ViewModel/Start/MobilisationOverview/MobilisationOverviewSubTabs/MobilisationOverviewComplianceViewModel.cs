/*
 * Drives a compliance grid for one mobilisation cell. Refresh loads the cell's crew compliance
 * rows and last processed date through ComplianceApiRouter. It wraps the rows in a
 * SpecialisedObservableCollection whose View is filtered by four lookup selections, and keeps the
 * partial and non-compliant counts in step with whatever that filter shows. When the grid's
 * grouping changes, per-group counters are recomputed on every row. Context menu commands, gated
 * by security keys and by the current selection, open crew summary tabs or a compliance dialog for
 * the selected row, and export writes the grid's bound columns to an xlsx workbook for the
 * document download service. Refresh falls back to the first entry of the filter lists, so
 * InitialiseAsync builds those lists first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Media;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.CrewCompliance;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Data;
using static EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Data.Enumerations;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Helpers;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using MenuItem = EvraTo.Framework.Common.ViewModel.Menu.MenuItem;

namespace EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Start.MobilisationOverview.MobilisationOverviewSubTabs
{
    /// <summary>
    /// The mobilisation overview compliance view model.
    /// </summary>
    public class MobilisationOverviewComplianceViewModel : TabItemViewModel<MobilisationTabRefreshParameter>
    {
        /// <summary>
        /// Holds the thread culture that SetCulture replaced during an export. It stays null when
        /// no switch was made. RestoreCulture puts it back and clears it, so a second restore does
        /// nothing.
        /// </summary>
        private CultureInfo _cultureToRestore;
        #region ** fields **

        /// <summary>
        /// Grid last handed to ExportGridCommand. SetCulture reads its language and EportGridData
        /// builds the workbook from it, so ExportData stores it before either of them runs.
        /// </summary>
        private VGridView _dataGrid = null;
        /// <summary>
        /// Lookup lists behind the filter drop-downs. Each Identifier comes from the enum's
        /// GetKeyValue and is turned back into the enum with GetEnumById when rows are filtered, so
        /// the two stay paired.
        /// </summary>
        private List<Lookup> _crewStatusFilterWrapper;
        private List<Lookup> _requirementStatusFilterWrapper;
        /// <summary>
        /// Current filter selections. Their setters refresh the filtered view. Refresh,
        /// UpdateCoreCertCheckFilterState and Cleanup write some of these fields directly, so that
        /// refresh does not run.
        /// </summary>
        private Lookup _selectedRequirementStatus;
        private List<Lookup> _complianceStatusFilterWrapper;
        private Lookup _selectedComplianceStatus;
        private Lookup _selectedCrewStatus;
        /// <summary>
        /// Backing value for IsCoreCertCheckSelected. It is recalculated from the crew status
        /// selection each time that selection changes.
        /// </summary>
        private bool _isCoreCertCheckSelected;
        /// <summary>
        /// Cell whose Identifier is sent to both load calls in Refresh and whose Description titles
        /// the exported sheet.
        /// </summary>
        private Lookup _selectedMobilisationCell;
        /// <summary>
        /// Command fields are created lazily by their properties and cached here. Cleanup nulls
        /// most of them, so a later access builds a fresh command.
        /// </summary>
        private RelayCommand<VGridView> _exportGridCommand;
        private RelayCommand _addDispensionCommand;
        private RelayCommand _editComplianceCommand;
        private RelayCommand _updateOnboardCommand;
        /// <summary>
        /// Rows of the currently loaded cell. GetCrewComplianceDetails replaces it on every load
        /// and leaves it null when the load returns no rows, so many members test it for null
        /// before use.
        /// </summary>
        private SpecialisedObservableCollection<ComplianceDetailForCrew> _crewComplianceDetails;
        /// <summary>
        /// Grid last passed through OnGroupChangeCommand. It is overwritten on every grouping
        /// change.
        /// </summary>
        private RadGridView _complianceGrid = null;
        private RelayCommand<object> _crewStatusCommand;
        private RelayCommand<object> _requirementStatusCommand;
        private RelayCommand _checkComplianceDoubleClickCommand;
        private List<MenuItem> _contextMenuActions;
        /// <summary>
        /// Totals shown for the filtered rows. GetCountOfCompliantAndPartialCompliantDoc and
        /// OnSelectedFilterChanged set the partial and non-compliant values.
        /// </summary>
        private int _compliantCrewCount;
        private int _partialCompliantCrewCount;
        private int _nonCompliantCrewCount;
        /// <summary>
        /// Fixed notice text, assigned at the end of each Refresh that had a mobilisation cell.
        /// </summary>
        private string _note;
        /// <summary>
        /// Processed time of the loaded data. GetComplianceLastProcessedDate converts it to UTC
        /// unless it is null or the default value.
        /// </summary>
        private DateTime? _lastProcessedDate;
        private RelayCommand _updateCertificateCommand;
        private List<Lookup> _complianceTypeFilterWrapper;
        private Lookup _selectedComplianceType;
        private RelayCommand<object> _onGroupChangeCommand;

        #endregion

        #region ** properties **

        /// <summary>
        /// Assigned by InitialiseCrewStatusFilterList. Whether it includes the CoreCertCheck entry
        /// depends on the two router checks made there.
        /// </summary>
        public List<Lookup> CrewStatusFilterWrapper
        {
            get => _crewStatusFilterWrapper;
            set => Set(() => CrewStatusFilterWrapper, ref _crewStatusFilterWrapper, value);
        }

        public List<Lookup> RequirementStatusFilterWrapper
        {
            get => _requirementStatusFilterWrapper;
            set => Set(() => RequirementStatusFilterWrapper, ref _requirementStatusFilterWrapper, value);
        }

        /// <summary>
        /// Set returns true only when the value actually changes, so re-selecting the same entry
        /// neither refreshes the view nor recounts.
        /// </summary>
        public Lookup SelectedRequirementStatus
        {
            get => _selectedRequirementStatus;
            set
            {
                if (Set(() => SelectedRequirementStatus, ref _selectedRequirementStatus, value))
                {
                    OnSelectedFilterChanged();
                }
            }
        }

        public List<Lookup> ComplianceStatusFilterWrapper
        {
            get => _complianceStatusFilterWrapper;
            set => Set(() => ComplianceStatusFilterWrapper, ref _complianceStatusFilterWrapper, value);
        }

        /// <summary>
        /// While CoreCertCheck is the crew status, this is reset to the first entry without
        /// triggering its own refresh.
        /// </summary>
        public Lookup SelectedComplianceStatus
        {
            get => _selectedComplianceStatus;
            set
            {
                if (Set(() => SelectedComplianceStatus, ref _selectedComplianceStatus, value))
                {
                    OnSelectedFilterChanged();
                }
            }
        }

        /// <summary>
        /// The core-certificate state is updated before the refresh. When CoreCertCheck is chosen,
        /// the other filters are therefore already back on their first entry when the view is
        /// filtered and counted once.
        /// </summary>
        public Lookup SelectedCrewStatus
        {
            get => _selectedCrewStatus;
            set
            {
                if (Set(() => SelectedCrewStatus, ref _selectedCrewStatus, value))
                {
                    UpdateCoreCertCheckFilterState();
                    OnSelectedFilterChanged();
                }
            }
        }

        /// <summary>
        /// Has a public setter, but the next crew status change recalculates it, so an outside
        /// assignment lasts only until then.
        /// </summary>
        public bool IsCoreCertCheckSelected
        {
            get => _isCoreCertCheckSelected;
            set => Set(() => IsCoreCertCheckSelected, ref _isCoreCertCheckSelected, value);
        }

        /// <summary>
        /// Changing this loads nothing by itself. Refresh sets it and then starts the loads.
        /// </summary>
        public Lookup SelectedMobilisationCell
        {
            get => _selectedMobilisationCell;
            set => Set(() => SelectedMobilisationCell, ref _selectedMobilisationCell, value);
        }
        /// <summary>
        /// The setter only raises the change. GetCrewComplianceDetails attaches the filter
        /// predicate and the selection handler after it assigns a new collection, so a collection
        /// assigned from elsewhere has neither.
        /// </summary>
        public SpecialisedObservableCollection<ComplianceDetailForCrew> CrewComplianceDetails
        {
            get { return _crewComplianceDetails; }
            set
            {
                Set(() => CrewComplianceDetails, ref _crewComplianceDetails, value);
            }
        }

        /// <summary>
        /// Rebuilt by GetContextMenuActions on each Refresh with a cell, so permission changes
        /// apply from the next refresh.
        /// </summary>
        public List<MenuItem> ContextMenuActions
        {
            get => _contextMenuActions;
            set => Set(() => ContextMenuActions, ref _contextMenuActions, value);
        }

        public int CompliantCrewCount
        {
            get { return _compliantCrewCount; }
            set
            {
                Set(() => CompliantCrewCount, ref _compliantCrewCount, value);
            }
        }

        /// <summary>
        /// Set from the filtered view. See GetCountOfCompliantAndPartialCompliantDoc for which rows
        /// count.
        /// </summary>
        public int PartialCompliantCrewCount
        {
            get { return _partialCompliantCrewCount; }
            set
            {
                Set(() => PartialCompliantCrewCount, ref _partialCompliantCrewCount, value);
            }
        }

        public int NonCompliantCrewCount
        {
            get { return _nonCompliantCrewCount; }
            set
            {
                Set(() => NonCompliantCrewCount, ref _nonCompliantCrewCount, value);
            }
        }

        public string Note
        {
            get { return _note; }
            set
            {
                Set(() => Note, ref _note, value);
            }
        }

        /// <summary>
        /// Null before any load, after a cancelled request, or when the router returns no date.
        /// </summary>
        public DateTime? LastProcessedDate
        {
            get { return _lastProcessedDate; }
            set
            {
               Set(() => LastProcessedDate, ref _lastProcessedDate, value);
            }
        }

        public List<Lookup> ComplianceTypeFilterWrapper
        {
            get { return _complianceTypeFilterWrapper; }
            set
            {
                Set(() => ComplianceTypeFilterWrapper, ref _complianceTypeFilterWrapper, value);
            }
        }

        /// <summary>
        /// A type other than All narrows the view to rows that match the sign-on and sign-off
        /// status tests in OnFilterComplianceItemRequested.
        /// </summary>
        public Lookup SelectedComplianceType
        {
            get => _selectedComplianceType;
            set
            {
                if (Set(() => SelectedComplianceType, ref _selectedComplianceType, value))
                {
                    OnSelectedFilterChanged();
                }
            }
        }

        #endregion

        #region ** commands **

        /// <summary>
        /// The grid to export arrives as the command parameter, so the view decides which grid is
        /// exported.
        /// </summary>
        public RelayCommand<VGridView> ExportGridCommand
            => _exportGridCommand ?? (_exportGridCommand = new RelayCommand<VGridView>(ExportData));

        /// <summary>
        /// CanAddDispension decides whether the command is enabled. RaiseCommandChanges asks the UI
        /// to re-check it after selection or data changes.
        /// </summary>
        public RelayCommand AddDispensionCommand
            => _addDispensionCommand ?? (_addDispensionCommand = new RelayCommand(AddDispensionRecords, CanAddDispension));

        public RelayCommand EditComplianceCommand
            => _editComplianceCommand ?? (_editComplianceCommand = new RelayCommand(EditComplianceRecord));

        public RelayCommand UpdateOnboardCommand
            => _updateOnboardCommand ?? (_updateOnboardCommand = new RelayCommand(UpdateComplianceRecord));

        public RelayCommand<object> CrewStatusCommand
            => _crewStatusCommand ?? (_crewStatusCommand = new RelayCommand<object>(CrewStatusSelection));

        public RelayCommand<object> RequirementStatusCommand
            => _requirementStatusCommand ?? (_requirementStatusCommand = new RelayCommand<object>(RequirementStatusSelection));

        /// <summary>
        /// Shares CanPerformAction with UpdateCertificateCommand, so the two are enabled and
        /// disabled together.
        /// </summary>
        public RelayCommand CheckComplianceDoubleClickCommand =>
            _checkComplianceDoubleClickCommand ?? (_checkComplianceDoubleClickCommand = new RelayCommand(NavigateToCheckComplicaneView, CanNavigateToCheckComplianceView));

        /// <summary>
        /// Opens the crew's certificates sub-tab for the selected row's document. It is enabled
        /// under the same rule as Check Compliance.
        /// </summary>
        public RelayCommand UpdateCertificateCommand =>
            _updateCertificateCommand ?? (_updateCertificateCommand = new RelayCommand(UpdateCertificate, CanPerformAction));

        #endregion

        #region ** constructors **

        /// <summary>
        /// The parameterless form passes a design-time navigation context instead of a real one.
        /// </summary>
        public MobilisationOverviewComplianceViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "COMPLIANCE", isRefreshView: false)
        {
            if (IsInDesignMode)
            {
            }
        }

        /// <summary>
        /// Nothing is loaded here. The filter lists come from InitialiseAsync and the rows from
        /// Refresh.
        /// </summary>
        public MobilisationOverviewComplianceViewModel(INavigationContext navigationContext)
            : base(navigationContext, "COMPLIANCE", isRefreshView: false)
        {
        }
        #endregion

        #region ** methods **

        /// <summary>
        /// The view passes the grid whose grouping changed. The handler stores that grid in
        /// _complianceGrid.
        /// </summary>
        public RelayCommand<object> OnGroupChangeCommand => _onGroupChangeCommand ?? (_onGroupChangeCommand = new RelayCommand<object>(OnGridGroupingChanged));

        /// <summary>
        /// Turns the grid's current grouping into one property identifier per grouped column, then
        /// recomputes the per-group counters on every row through GroupList. A grouped column is
        /// recognised by its header text, not by the member it is bound to.
        /// </summary>
        private void OnGridGroupingChanged(object obj)
        {
            // Any parameter other than a RadGridView leaves _complianceGrid null.
            _complianceGrid = obj as RadGridView;

            // Descriptors collected from the grid. The as cast turns a descriptor of any other
            // type into a null entry.
            List<ColumnGroupDescriptor> groupDescriptors = new List<ColumnGroupDescriptor>();
            // Header texts of the grouped columns, compared later with the Description values in
            // columnList.
            List<string> listOfColumns = new List<string>();
            // _complianceGrid is dereferenced here before the null check further down. The command
            // parameter is expected to be a RadGridView.
            if (_complianceGrid.GroupDescriptors != null)
            {
                foreach (var descriptor in _complianceGrid.GroupDescriptors)
                {
                    groupDescriptors.Add(descriptor as ColumnGroupDescriptor);
                }


                if (groupDescriptors != null && groupDescriptors.Any())
                {
                    // DisplayContent is either plain content, whose ToString is used, or a
                    // TextBlock. The choice is made from the first descriptor only. In the
                    // TextBlock case, only the first TextBlock descriptor's text is collected.
                    if (!Equals(groupDescriptors.First().DisplayContent.GetType(), typeof(TextBlock)))
                        listOfColumns.AddRange(groupDescriptors.Select((ColumnGroupDescriptor x) => x.DisplayContent.ToString()));
                    else
                    {
                        // Takes the Text of the first descriptor whose DisplayContent is a
                        // TextBlock. With several grouped columns, only that one name reaches the
                        // loop below.
                        TextBlock tb = groupDescriptors.Where((ColumnGroupDescriptor x) => Equals(x.DisplayContent.GetType(), typeof(TextBlock))).Select((ColumnGroupDescriptor y) => (TextBlock)y.DisplayContent).First();
                        listOfColumns.Add(tb.Text.ToString());
                    }
                }
            }
            // Counters are recomputed only while the grid holds at least one row and has group
            // descriptions.
            if (_complianceGrid != null && _complianceGrid.Items != null && _complianceGrid.Items.Count > 0)
            {
                if (_complianceGrid.Items.GroupDescriptions != null && _complianceGrid.Items.GroupDescriptions.Any())
                {
                    // Each Description must equal the grid column header text exactly, as
                    // collected above. That is the only link from a grouped column to the property
                    // GroupList groups by. A header renamed in the view without a matching change
                    // here silently skips the totals.
                    List<Lookup> columnList = new List<Lookup>();
                    columnList.Add(new Lookup { Identifier = "CrwId", Description = "CREW NAME" });
                    columnList.Add(new Lookup { Identifier = "VesId", Description = "VESSEL" });
                    columnList.Add(new Lookup { Identifier = "DocumentId", Description = "DOCUMENT NAME" });
                    columnList.Add(new Lookup { Identifier = "Owner", Description = "OWNER" });
                    columnList.Add(new Lookup { Identifier = "Template", Description = "TEMPLATE" });
                    columnList.Add(new Lookup { Identifier = "PlanningCell", Description = "PLANNING CELL" });
                    columnList.Add(new Lookup { Identifier = "Resp_for_Mobilisation", Description = "RES. FOR MOB" });
                    columnList.Add(new Lookup { Identifier = "Status", Description = "STATUS" });
                    columnList.Add(new Lookup { Identifier = "CrwPid", Description = "PCN" });
                    columnList.Add(new Lookup { Identifier = "RankDescription", Description = "RANK" });
                    columnList.Add(new Lookup { Identifier = "DocumentStatus", Description = "DOC. STATUS" });

                    if (_complianceGrid.Items.Groups != null && _complianceGrid.Items.Groups.Any())
                    {
                        // When several columns are grouped, each pass resets and overwrites the
                        // counters. The last matching column in the list determines the final
                        // totals.
                        foreach (var colName in listOfColumns)
                        {
                            // For example, a grouped column headed "VESSEL" matches the entry with
                            // Identifier "VesId", so GroupList runs its vessel branch. A header
                            // missing from the list yields null and is skipped.
                            var grpCol = columnList.FirstOrDefault(x => x.Description == colName);
                            if (grpCol != null && CrewComplianceDetails != null && CrewComplianceDetails.Any())
                            {
                                // GroupList rewrites every row's counters and GroupDescriptorName
                                // in place, so the grid reads the new totals from the rows
                                // themselves.
                                GroupList(grpCol.Identifier);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For every loaded row, recomputes six counters that total the row's group, split by
        /// mandatory or non-mandatory requirement and by sign-on and sign-off status. It also sets
        /// GroupDescriptorName to a label for the group. Every branch follows the same pattern with
        /// a different key property. Rows are read from CrewComplianceDetails itself, not from its
        /// filtered View as the header counts are.
        /// </summary>
        private void GroupList(string grpIdentifier)
        {
            CrewComplianceDetails.ToList().ForEach(x =>
            {
                // Every row's six counters are zeroed first. The loops below only increment, so
                // without this step totals from a previous grouping would pile up.
                x.NonMandatoryCount = x.NonManadatoryPartialCount = x.NonManadatoryNonComplianceCount = x.MandatoryCount = x.MandatoryPartialCount = x.MandatoryNonComplianceCount = 0;
            });
            // The outer loop walks this snapshot, so the increments below never change the
            // sequence being iterated.
            var tempDisList = CrewComplianceDetails.ToList();
            // The case labels match the Identifier strings in OnGridGroupingChanged. An identifier
            // added there needs a case here, or the default branch leaves the counters at zero.
            switch (grpIdentifier)
            {
                // Groups by crew id and labels each group with the full crew name from its first
                // row.
                case "CrwId":
                    // Each row's GroupDescriptorName is set from the first row of its group, so
                    // all rows sharing a key show the same label.
                    var groupByCrewId = CrewComplianceDetails.GroupBy(z => z.CrwId).ToList();
                    foreach (var crewKey in groupByCrewId)
                    {
                        CrewComplianceDetails.Where(x => x.CrwId == crewKey.Key).ToList().ForEach(y => y.GroupDescriptorName = crewKey.ToList().FirstOrDefault().CrewFullName);
                    }

                    // For every item, each row sharing its key is incremented. Every row therefore
                    // ends up holding the totals of its whole group. For example, a crew with 3
                    // rows, 2 of them mandatory, gives each of the 3 rows MandatoryCount 2. The
                    // cost grows with the square of the row count.
                    foreach (ComplianceDetailForCrew item in tempDisList)
                    {
                        // The key is tested on x but Mandatory on the outer item, so a mandatory
                        // item raises MandatoryCount on every row sharing its crew id, mandatory
                        // or not. For example, take one crew with rows A (mandatory, sign-off "c",
                        // sign-on null) and B (mandatory, sign-off "X", sign-on "Y"). Each row
                        // ends with MandatoryCount 2, MandatoryPartialCount 1 and
                        // MandatoryNonComplianceCount 1.
                        CrewComplianceDetails.Where(x => x.CrwId == item.CrwId && item.Mandatory == 1).ToList().ForEach(y => y.MandatoryCount++);

                        // The conditions test the outer item, not the row being incremented. An
                        // item counts as partial when either its sign-off or sign-on status is
                        // "C", ignoring case.
                        CrewComplianceDetails.Where(x => x.CrwId == item.CrwId && item.Mandatory == 1 && ((item.SignOffStatus != null && item.SignOffStatus.ToUpper() == "C") || (item.SignOnStatus != null && item.SignOnStatus.ToUpper() == "C"))).ToList().ForEach(y => y.MandatoryPartialCount++);

                        // An item counts as non-compliant only when both statuses are present and
                        // neither is "C". An item with a null status that is not otherwise "C" is
                        // counted in neither bucket.
                        CrewComplianceDetails.Where(x => x.CrwId == item.CrwId && item.Mandatory == 1 && item.SignOffStatus != null && item.SignOffStatus.ToUpper() != "C" && item.SignOnStatus != null && item.SignOnStatus.ToUpper() != "C").ToList().ForEach(y => y.MandatoryNonComplianceCount++);

                        // Mandatory is compared with 1 and 0. Any other value adds to none of the
                        // counters.
                        CrewComplianceDetails.Where(x => x.CrwId == item.CrwId && item.Mandatory == 0).ToList().ForEach(y => y.NonMandatoryCount++);

                        // The three non-mandatory counters repeat the mandatory rules for items
                        // whose Mandatory is 0.
                        CrewComplianceDetails.Where(x => x.CrwId == item.CrwId && item.Mandatory == 0 && ((item.SignOffStatus != null && item.SignOffStatus.ToUpper() == "C") || (item.SignOnStatus != null && item.SignOnStatus.ToUpper() == "C"))).ToList().ForEach(y => y.NonManadatoryPartialCount++);

                        CrewComplianceDetails.Where(x => x.CrwId == item.CrwId && item.Mandatory == 0 && item.SignOffStatus != null && item.SignOffStatus.ToUpper() != "C" && item.SignOnStatus != null && item.SignOnStatus.ToUpper() != "C").ToList().ForEach(y => y.NonManadatoryNonComplianceCount++);
                    }
                    break;
                // Same counting as the crew branch, keyed on VesId and labelled with the vessel
                // name of the group's first row.
                case "VesId":
                    var groupByVesselId = CrewComplianceDetails.GroupBy(z => z.VesId).ToList();
                    foreach (var vesselKey in groupByVesselId)
                    {
                        CrewComplianceDetails.Where(x => x.VesId == vesselKey.Key).ToList().ForEach(y => y.GroupDescriptorName = vesselKey.ToList().FirstOrDefault().VesselName);
                    }

                    foreach (ComplianceDetailForCrew item in tempDisList)
                    {
                        // For example, a vessel with 4 mandatory items and 1 non-mandatory item
                        // gives each of its 5 rows MandatoryCount 4 and NonMandatoryCount 1.
                        CrewComplianceDetails.Where(x => x.VesId == item.VesId && item.Mandatory == 1).ToList().ForEach(y => y.MandatoryCount++);
                        CrewComplianceDetails.Where(x => x.VesId == item.VesId && item.Mandatory == 1 && ((item.SignOffStatus != null && item.SignOffStatus.ToUpper() == "C") || (item.SignOnStatus != null && item.SignOnStatus.ToUpper() == "C"))).ToList().ForEach(y => y.MandatoryPartialCount++);
                        CrewComplianceDetails.Where(x => x.VesId == item.VesId && item.Mandatory == 1 && item.SignOffStatus != null && item.SignOffStatus.ToUpper() != "C" && item.SignOnStatus != null && item.SignOnStatus.ToUpper() != "C").ToList().ForEach(y => y.MandatoryNonComplianceCount++);
                        CrewComplianceDetails.Where(x => x.VesId == item.VesId && item.Mandatory == 0).ToList().ForEach(y => y.NonMandatoryCount++);
                        CrewComplianceDetails.Where(x => x.VesId == item.VesId && item.Mandatory == 0 && ((item.SignOffStatus != null && item.SignOffStatus.ToUpper() == "C") || (item.SignOnStatus != null && item.SignOnStatus.ToUpper() == "C"))).ToList().ForEach(y => y.NonManadatoryPartialCount++);
                        CrewComplianceDetails.Where(x => x.VesId == item.VesId && item.Mandatory == 0 && item.SignOffStatus != null && item.SignOffStatus.ToUpper() != "C" && item.SignOnStatus != null && item.SignOnStatus.ToUpper() != "C").ToList().ForEach(y => y.NonManadatoryNonComplianceCount++);
                    }
                    break;
                // Keyed on DocumentId and labelled with the document name, so the totals cover all
                // loaded rows for that document across crews.
                case "DocumentId":
                    var groupByDocumentId = CrewComplianceDetails.GroupBy(z => z.DocumentId).ToList();
                    foreach (var docKey in groupByDocumentId)
                    {
                        CrewComplianceDetails.Where(x => x.DocumentId == docKey.Key).ToList().ForEach(y => y.GroupDescriptorName = docKey.ToList().FirstOrDefault().DocumentName);
                    }

                    foreach (ComplianceDetailForCrew item in tempDisList)
                    {
                        CrewComplianceDetails.Where(x => x.DocumentId == item.DocumentId && item.Mandatory == 1).ToList().ForEach(y => y.MandatoryCount++);
                        CrewComplianceDetails.Where(x => x.DocumentId == item.DocumentId && item.Mandatory == 1 && ((item.SignOffStatus != null && item.SignOffStatus.ToUpper() == "C") || (item.SignOnStatus != null && item.SignOnStatus.ToUpper() == "C"))).ToList().ForEach(y => y.MandatoryPartialCount++);
                        CrewComplianceDetails.Where(x => x.DocumentId == item.DocumentId && item.Mandatory == 1 && item.SignOffStatus != null && item.SignOffStatus.ToUpper() != "C" && item.SignOnStatus != null && item.SignOnStatus.ToUpper() != "C").ToList().ForEach(y => y.MandatoryNonComplianceCount++);
                        CrewComplianceDetails.Where(x => x.DocumentId == item.DocumentId && item.Mandatory == 0).ToList().ForEach(y => y.NonMandatoryCount++);
                        CrewComplianceDetails.Where(x => x.DocumentId == item.DocumentId && item.Mandatory == 0 && ((item.SignOffStatus != null && item.SignOffStatus.ToUpper() == "C") || (item.SignOnStatus != null && item.SignOnStatus.ToUpper() == "C"))).ToList().ForEach(y => y.NonManadatoryPartialCount++);
                        CrewComplianceDetails.Where(x => x.DocumentId == item.DocumentId && item.Mandatory == 0 && item.SignOffStatus != null && item.SignOffStatus.ToUpper() != "C" && item.SignOnStatus != null && item.SignOnStatus.ToUpper() != "C").ToList().ForEach(y => y.NonManadatoryNonComplianceCount++);
                    }
                    break;
                // Keyed on the Owner text, which also serves as the label.
                case "Owner":
                    var groupByOwner = CrewComplianceDetails.GroupBy(z => z.Owner).ToList();

                    foreach (var ownerKey in groupByOwner)
                    {
                        // Grouping by a text field compares with ==. Keys that differ only by case
                        // or whitespace form separate groups, and a null key forms its own group.
                        CrewComplianceDetails.Where(x => x.Owner == ownerKey.Key).ToList().ForEach(y => y.GroupDescriptorName = ownerKey.ToList().FirstOrDefault().Owner);
                    }

                    foreach (ComplianceDetailForCrew item in tempDisList)
                    {
                        CrewComplianceDetails.Where(x => x.Owner == item.Owner && item.Mandatory == 1).ToList().ForEach(y => y.MandatoryCount++);
                        CrewComplianceDetails.Where(x => x.Owner == item.Owner && item.Mandatory == 1 && ((item.SignOffStatus != null && item.SignOffStatus.ToUpper() == "C") || (item.SignOnStatus != null && item.SignOnStatus.ToUpper() == "C"))).ToList().ForEach(y => y.MandatoryPartialCount++);
                        CrewComplianceDetails.Where(x => x.Owner == item.Owner && item.Mandatory == 1 && item.SignOffStatus != null && item.SignOffStatus.ToUpper() != "C" && item.SignOnStatus != null && item.SignOnStatus.ToUpper() != "C").ToList().ForEach(y => y.MandatoryNonComplianceCount++);
                        CrewComplianceDetails.Where(x => x.Owner == item.Owner && item.Mandatory == 0).ToList().ForEach(y => y.NonMandatoryCount++);
                        CrewComplianceDetails.Where(x => x.Owner == item.Owner && item.Mandatory == 0 && ((item.SignOffStatus != null && item.SignOffStatus.ToUpper() == "C") || (item.SignOnStatus != null && item.SignOnStatus.ToUpper() == "C"))).ToList().ForEach(y => y.NonManadatoryPartialCount++);
                        CrewComplianceDetails.Where(x => x.Owner == item.Owner && item.Mandatory == 0 && item.SignOffStatus != null && item.SignOffStatus.ToUpper() != "C" && item.SignOnStatus != null && item.SignOnStatus.ToUpper() != "C").ToList().ForEach(y => y.NonManadatoryNonComplianceCount++);
                    }
                    break;
                // Keyed on Template. The template text is the label.
                case "Template":
                    var groupByTemplate = CrewComplianceDetails.GroupBy(z => z.Template).ToList();
                    foreach (var templateKey in groupByTemplate)
                    {
                        CrewComplianceDetails.Where(x => x.Template == templateKey.Key).ToList().ForEach(y => y.GroupDescriptorName = templateKey.ToList().FirstOrDefault().Template);
                    }

                    foreach (ComplianceDetailForCrew item in tempDisList)
                    {
                        CrewComplianceDetails.Where(x => x.Template == item.Template && item.Mandatory == 1).ToList().ForEach(y => y.MandatoryCount++);
                        CrewComplianceDetails.Where(x => x.Template == item.Template && item.Mandatory == 1 && ((item.SignOffStatus != null && item.SignOffStatus.ToUpper() == "C") || (item.SignOnStatus != null && item.SignOnStatus.ToUpper() == "C"))).ToList().ForEach(y => y.MandatoryPartialCount++);
                        CrewComplianceDetails.Where(x => x.Template == item.Template && item.Mandatory == 1 && item.SignOffStatus != null && item.SignOffStatus.ToUpper() != "C" && item.SignOnStatus != null && item.SignOnStatus.ToUpper() != "C").ToList().ForEach(y => y.MandatoryNonComplianceCount++);
                        CrewComplianceDetails.Where(x => x.Template == item.Template && item.Mandatory == 0).ToList().ForEach(y => y.NonMandatoryCount++);
                        CrewComplianceDetails.Where(x => x.Template == item.Template && item.Mandatory == 0 && ((item.SignOffStatus != null && item.SignOffStatus.ToUpper() == "C") || (item.SignOnStatus != null && item.SignOnStatus.ToUpper() == "C"))).ToList().ForEach(y => y.NonManadatoryPartialCount++);
                        CrewComplianceDetails.Where(x => x.Template == item.Template && item.Mandatory == 0 && item.SignOffStatus != null && item.SignOffStatus.ToUpper() != "C" && item.SignOnStatus != null && item.SignOnStatus.ToUpper() != "C").ToList().ForEach(y => y.NonManadatoryNonComplianceCount++);
                    }
                    break;
                // Keyed on PlanningCell. The planning cell text is the label.
                case "PlanningCell":
                    var groupByPlanningCell = CrewComplianceDetails.GroupBy(z => z.PlanningCell).ToList();
                    foreach (var planningCellKey in groupByPlanningCell)
                    {
                        CrewComplianceDetails.Where(x => x.PlanningCell == planningCellKey.Key).ToList().ForEach(y => y.GroupDescriptorName = planningCellKey.ToList().FirstOrDefault().PlanningCell);
                    }

                    foreach (ComplianceDetailForCrew item in tempDisList)
                    {
                        CrewComplianceDetails.Where(x => x.PlanningCell == item.PlanningCell && item.Mandatory == 1).ToList().ForEach(y => y.MandatoryCount++);
                        CrewComplianceDetails.Where(x => x.PlanningCell == item.PlanningCell && item.Mandatory == 1 && ((item.SignOffStatus != null && item.SignOffStatus.ToUpper() == "C") || (item.SignOnStatus != null && item.SignOnStatus.ToUpper() == "C"))).ToList().ForEach(y => y.MandatoryPartialCount++);
                        CrewComplianceDetails.Where(x => x.PlanningCell == item.PlanningCell && item.Mandatory == 1 && item.SignOffStatus != null && item.SignOffStatus.ToUpper() != "C" && item.SignOnStatus != null && item.SignOnStatus.ToUpper() != "C").ToList().ForEach(y => y.MandatoryNonComplianceCount++);
                        CrewComplianceDetails.Where(x => x.PlanningCell == item.PlanningCell && item.Mandatory == 0).ToList().ForEach(y => y.NonMandatoryCount++);
                        CrewComplianceDetails.Where(x => x.PlanningCell == item.PlanningCell && item.Mandatory == 0 && ((item.SignOffStatus != null && item.SignOffStatus.ToUpper() == "C") || (item.SignOnStatus != null && item.SignOnStatus.ToUpper() == "C"))).ToList().ForEach(y => y.NonManadatoryPartialCount++);
                        CrewComplianceDetails.Where(x => x.PlanningCell == item.PlanningCell && item.Mandatory == 0 && item.SignOffStatus != null && item.SignOffStatus.ToUpper() != "C" && item.SignOnStatus != null && item.SignOnStatus.ToUpper() != "C").ToList().ForEach(y => y.NonManadatoryNonComplianceCount++);
                    }
                    break;
                // Keyed on Resp_for_Mobilisation, which matches the "RES. FOR MOB" header. Its
                // value is the label.
                case "Resp_for_Mobilisation":
                    var groupByRespForMO = CrewComplianceDetails.GroupBy(z => z.Resp_for_Mobilisation).ToList();
                    foreach (var respForMOKey in groupByRespForMO)
                    {
                        CrewComplianceDetails.Where(x => x.Resp_for_Mobilisation == respForMOKey.Key).ToList().ForEach(y => y.GroupDescriptorName = respForMOKey.ToList().FirstOrDefault().Resp_for_Mobilisation);
                    }

                    foreach (ComplianceDetailForCrew item in tempDisList)
                    {
                        CrewComplianceDetails.Where(x => x.Resp_for_Mobilisation == item.Resp_for_Mobilisation && item.Mandatory == 1).ToList().ForEach(y => y.MandatoryCount++);

                        CrewComplianceDetails.Where(x => x.Resp_for_Mobilisation == item.Resp_for_Mobilisation && item.Mandatory == 1 && ((item.SignOffStatus != null && item.SignOffStatus.ToUpper() == "C") || (item.SignOnStatus != null && item.SignOnStatus.ToUpper() == "C"))).ToList().ForEach(y => y.MandatoryPartialCount++);

                        CrewComplianceDetails.Where(x => x.Resp_for_Mobilisation == item.Resp_for_Mobilisation && item.Mandatory == 1 && item.SignOffStatus != null && item.SignOffStatus.ToUpper() != "C" && item.SignOnStatus != null && item.SignOnStatus.ToUpper() != "C").ToList().ForEach(y => y.MandatoryNonComplianceCount++);

                        CrewComplianceDetails.Where(x => x.Resp_for_Mobilisation == item.Resp_for_Mobilisation && item.Mandatory == 0).ToList().ForEach(y => y.NonMandatoryCount++);

                        CrewComplianceDetails.Where(x => x.Resp_for_Mobilisation == item.Resp_for_Mobilisation && item.Mandatory == 0 && ((item.SignOffStatus != null && item.SignOffStatus.ToUpper() == "C") || (item.SignOnStatus != null && item.SignOnStatus.ToUpper() == "C"))).ToList().ForEach(y => y.NonManadatoryPartialCount++);

                        CrewComplianceDetails.Where(x => x.Resp_for_Mobilisation == item.Resp_for_Mobilisation && item.Mandatory == 0 && item.SignOffStatus != null && item.SignOffStatus.ToUpper() != "C" && item.SignOnStatus != null && item.SignOnStatus.ToUpper() != "C").ToList().ForEach(y => y.NonManadatoryNonComplianceCount++);
                    }
                    break;
                // The "Status" identifier groups by StatusDescription, the same text the crew
                // status filter compares against.
                case "Status":
                    var groupByStatus = CrewComplianceDetails.GroupBy(z => z.StatusDescription).ToList();
                    foreach (var statusKey in groupByStatus)
                    {
                        CrewComplianceDetails.Where(x => x.StatusDescription == statusKey.Key).ToList().ForEach(y => y.GroupDescriptorName = statusKey.ToList().FirstOrDefault().StatusDescription);
                    }

                    foreach (ComplianceDetailForCrew item in tempDisList)
                    {
                        CrewComplianceDetails.Where(x => x.StatusDescription == item.StatusDescription && item.Mandatory == 1).ToList().ForEach(y => y.MandatoryCount++);

                        CrewComplianceDetails.Where(x => x.StatusDescription == item.StatusDescription && item.Mandatory == 1 && ((item.SignOffStatus != null && item.SignOffStatus.ToUpper() == "C") || (item.SignOnStatus != null && item.SignOnStatus.ToUpper() == "C"))).ToList().ForEach(y => y.MandatoryPartialCount++);

                        CrewComplianceDetails.Where(x => x.StatusDescription == item.StatusDescription && item.Mandatory == 1 && item.SignOffStatus != null && item.SignOffStatus.ToUpper() != "C" && item.SignOnStatus != null && item.SignOnStatus.ToUpper() != "C").ToList().ForEach(y => y.MandatoryNonComplianceCount++);

                        CrewComplianceDetails.Where(x => x.StatusDescription == item.StatusDescription && item.Mandatory == 0).ToList().ForEach(y => y.NonMandatoryCount++);

                        CrewComplianceDetails.Where(x => x.StatusDescription == item.StatusDescription && item.Mandatory == 0 && ((item.SignOffStatus != null && item.SignOffStatus.ToUpper() == "C") || (item.SignOnStatus != null && item.SignOnStatus.ToUpper() == "C"))).ToList().ForEach(y => y.NonManadatoryPartialCount++);

                        CrewComplianceDetails.Where(x => x.StatusDescription == item.StatusDescription && item.Mandatory == 0 && item.SignOffStatus != null && item.SignOffStatus.ToUpper() != "C" && item.SignOnStatus != null && item.SignOnStatus.ToUpper() != "C").ToList().ForEach(y => y.NonManadatoryNonComplianceCount++);
                    }
                    break;
                // Keyed on the PCN text. GroupBy uses default string equality, so rows with a null
                // PCN and rows with an empty one form separate groups.
                case "CrwPid":
                    var groupByPcn = CrewComplianceDetails.GroupBy(z => z.CrwPid).ToList();

                    foreach (var pcnKey in groupByPcn)
                    {
                        CrewComplianceDetails.Where(x => x.CrwPid == pcnKey.Key).ToList().ForEach(y => y.GroupDescriptorName = pcnKey.ToList().FirstOrDefault().CrwPid);
                    }

                    foreach (ComplianceDetailForCrew item in tempDisList)
                    {
                        CrewComplianceDetails.Where(x => x.CrwPid == item.CrwPid && item.Mandatory == 1).ToList().ForEach(y => y.MandatoryCount++);

                        CrewComplianceDetails.Where(x => x.CrwPid == item.CrwPid && item.Mandatory == 1 && ((item.SignOffStatus != null && item.SignOffStatus.ToUpper() == "C") || (item.SignOnStatus != null && item.SignOnStatus.ToUpper() == "C"))).ToList().ForEach(y => y.MandatoryPartialCount++);

                        CrewComplianceDetails.Where(x => x.CrwPid == item.CrwPid && item.Mandatory == 1 && item.SignOffStatus != null && item.SignOffStatus.ToUpper() != "C" && item.SignOnStatus != null && item.SignOnStatus.ToUpper() != "C").ToList().ForEach(y => y.MandatoryNonComplianceCount++);

                        CrewComplianceDetails.Where(x => x.CrwPid == item.CrwPid && item.Mandatory == 0).ToList().ForEach(y => y.NonMandatoryCount++);

                        CrewComplianceDetails.Where(x => x.CrwPid == item.CrwPid && item.Mandatory == 0 && ((item.SignOffStatus != null && item.SignOffStatus.ToUpper() == "C") || (item.SignOnStatus != null && item.SignOnStatus.ToUpper() == "C"))).ToList().ForEach(y => y.NonManadatoryPartialCount++);

                        CrewComplianceDetails.Where(x => x.CrwPid == item.CrwPid && item.Mandatory == 0 && item.SignOffStatus != null && item.SignOffStatus.ToUpper() != "C" && item.SignOnStatus != null && item.SignOnStatus.ToUpper() != "C").ToList().ForEach(y => y.NonManadatoryNonComplianceCount++);
                    }
                    break;
                // Keyed on RankDescription. The rank text is the label.
                case "RankDescription":
                    var groupByStatusRank = CrewComplianceDetails.GroupBy(z => z.RankDescription).ToList();
                    foreach (var rankKey in groupByStatusRank)
                    {
                        CrewComplianceDetails.Where(x => x.RankDescription == rankKey.Key).ToList().ForEach(y => y.GroupDescriptorName = rankKey.ToList().FirstOrDefault().RankDescription);
                    }

                    foreach (ComplianceDetailForCrew item in tempDisList)
                    {
                        CrewComplianceDetails.Where(x => x.RankDescription == item.RankDescription && item.Mandatory == 1).ToList().ForEach(y => y.MandatoryCount++);

                        CrewComplianceDetails.Where(x => x.RankDescription == item.RankDescription && item.Mandatory == 1 && ((item.SignOffStatus != null && item.SignOffStatus.ToUpper() == "C") || (item.SignOnStatus != null && item.SignOnStatus.ToUpper() == "C"))).ToList().ForEach(y => y.MandatoryPartialCount++);

                        CrewComplianceDetails.Where(x => x.RankDescription == item.RankDescription && item.Mandatory == 1 && item.SignOffStatus != null && item.SignOffStatus.ToUpper() != "C" && item.SignOnStatus != null && item.SignOnStatus.ToUpper() != "C").ToList().ForEach(y => y.MandatoryNonComplianceCount++);

                        CrewComplianceDetails.Where(x => x.RankDescription == item.RankDescription && item.Mandatory == 0).ToList().ForEach(y => y.NonMandatoryCount++);

                        CrewComplianceDetails.Where(x => x.RankDescription == item.RankDescription && item.Mandatory == 0 && ((item.SignOffStatus != null && item.SignOffStatus.ToUpper() == "C") || (item.SignOnStatus != null && item.SignOnStatus.ToUpper() == "C"))).ToList().ForEach(y => y.NonManadatoryPartialCount++);

                        CrewComplianceDetails.Where(x => x.RankDescription == item.RankDescription && item.Mandatory == 0 && item.SignOffStatus != null && item.SignOffStatus.ToUpper() != "C" && item.SignOnStatus != null && item.SignOnStatus.ToUpper() != "C").ToList().ForEach(y => y.NonManadatoryNonComplianceCount++);
                    }
                    break;
                // Keyed on DocumentStatus. Its value is the label.
                case "DocumentStatus":
                    var groupByDocumentStatus = CrewComplianceDetails.GroupBy(z => z.DocumentStatus).ToList();
                    foreach (var docStatusKey in groupByDocumentStatus)
                    {
                        CrewComplianceDetails.Where(x => x.DocumentStatus == docStatusKey.Key).ToList().ForEach(y => y.GroupDescriptorName = docStatusKey.ToList().FirstOrDefault().DocumentStatus);
                    }

                    foreach (ComplianceDetailForCrew item in tempDisList)
                    {
                        CrewComplianceDetails.Where(x => x.DocumentStatus == item.DocumentStatus && item.Mandatory == 1).ToList().ForEach(y => y.MandatoryCount++);

                        CrewComplianceDetails.Where(x => x.DocumentStatus == item.DocumentStatus && item.Mandatory == 1 && ((item.SignOffStatus != null && item.SignOffStatus.ToUpper() == "C") || (item.SignOnStatus != null && item.SignOnStatus.ToUpper() == "C"))).ToList().ForEach(y => y.MandatoryPartialCount++);

                        CrewComplianceDetails.Where(x => x.DocumentStatus == item.DocumentStatus && item.Mandatory == 1 && item.SignOffStatus != null && item.SignOffStatus.ToUpper() != "C" && item.SignOnStatus != null && item.SignOnStatus.ToUpper() != "C").ToList().ForEach(y => y.MandatoryNonComplianceCount++);

                        CrewComplianceDetails.Where(x => x.DocumentStatus == item.DocumentStatus && item.Mandatory == 0).ToList().ForEach(y => y.NonMandatoryCount++);

                        CrewComplianceDetails.Where(x => x.DocumentStatus == item.DocumentStatus && item.Mandatory == 0 && ((item.SignOffStatus != null && item.SignOffStatus.ToUpper() == "C") || (item.SignOnStatus != null && item.SignOnStatus.ToUpper() == "C"))).ToList().ForEach(y => y.NonManadatoryPartialCount++);

                        CrewComplianceDetails.Where(x => x.DocumentStatus == item.DocumentStatus && item.Mandatory == 0 && item.SignOffStatus != null && item.SignOffStatus.ToUpper() != "C" && item.SignOnStatus != null && item.SignOnStatus.ToUpper() != "C").ToList().ForEach(y => y.NonManadatoryNonComplianceCount++);
                    }
                    break;
                // An identifier not listed here leaves every counter at zero after the reset
                // above, and leaves GroupDescriptorName as it was.
                default:
                    break;
            }
        }

        /// <summary>
        /// Asks the UI to re-evaluate CanExecute for the three commands that have predicates. A
        /// field that is still null belongs to a command whose property has not been read, so there
        /// is nothing to notify.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if(_addDispensionCommand != null)
            {
                _addDispensionCommand.RaiseCanExecuteChanged();
            }
            if (_updateCertificateCommand != null)
            {
                _updateCertificateCommand.RaiseCanExecuteChanged();
            }
            if (_checkComplianceDoubleClickCommand != null)
            {
                _checkComplianceDoubleClickCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Re-runs the filter predicate over the loaded rows and recounts from the result, so the
        /// counts follow the visible rows.
        /// </summary>
        private void OnSelectedFilterChanged()
        {
            if (CrewComplianceDetails != null && CrewComplianceDetails.View != null)
            {
                CrewComplianceDetails.View.Refresh();
                GetCountOfCompliantAndPartialCompliantDoc();
            }
            else
            {
                // Only these two counts are reset. CompliantCrewCount is never assigned in this
                // class.
                PartialCompliantCrewCount = NonCompliantCrewCount = 0;
            }
        }

        /// <summary>
        /// Derives IsCoreCertCheckSelected from the crew status selection. When it is set, the
        /// other three filters are returned to their first entries.
        /// </summary>
        private void UpdateCoreCertCheckFilterState()
        {
            // A null selection gives a null filter, which never counts as CoreCertCheck.
            var crewStatusFilter = SelectedCrewStatus is null
                ? (CrewStatusFilter?)null
                : SelectedCrewStatus.Identifier.GetEnumById<CrewStatusFilter>();

            // CoreCertCheck forces the other three filters back to their first entry, which is the
            // "All" value in each list built below.
            IsCoreCertCheckSelected = crewStatusFilter.HasValue && crewStatusFilter.Value == CrewStatusFilter.CoreCertCheck;

            if (IsCoreCertCheckSelected)
            {
                // The backing fields are written directly so that the three setters do not each
                // refresh the view. The SelectedCrewStatus setter calls OnSelectedFilterChanged
                // once after this method returns.
                _selectedRequirementStatus = RequirementStatusFilterWrapper?.FirstOrDefault();
                _selectedComplianceStatus = ComplianceStatusFilterWrapper?.FirstOrDefault();
                _selectedComplianceType = ComplianceTypeFilterWrapper?.FirstOrDefault();

                RaisePropertyChanged(() => SelectedRequirementStatus);
                RaisePropertyChanged(() => SelectedComplianceStatus);
                RaisePropertyChanged(() => SelectedComplianceType);
            }
        }
        /// <summary>
        /// Filter predicate assigned to the collection's View. It reads the current selections on
        /// every call, so a selection change only needs View.Refresh, not a new predicate.
        /// </summary>
        private bool OnFilterComplianceItemRequested(object item)
        {
            ComplianceDetailForCrew crewDetail = item as ComplianceDetailForCrew;
            if (crewDetail != null)
            {
                // Each selection is turned back into its enum. A missing selection stays null and
                // lets every row through for that filter.
                var currentCrewStatusFilter = SelectedCrewStatus == null ? null : SelectedCrewStatus.Identifier.GetEnumById<CrewStatusFilter>() as CrewStatusFilter?;
                var currentRequirementStatusFilter = SelectedRequirementStatus == null ? null : SelectedRequirementStatus.Identifier.GetEnumById<RequirementStatusFilter>() as RequirementStatusFilter?;
                // A negative grace period is not 0, so such a row also shows under Onboard.
                var currentComplianceStatusFilter = SelectedComplianceStatus == null ? null : SelectedComplianceStatus.Identifier.GetEnumById<ComplianceStatusFilter>() as ComplianceStatusFilter?;
                // In the return below, PartialCompliant keeps rows whose sign-on status is exactly
                // "C" or whose sign-off status is "C" in any case. NonCompliant keeps rows that
                // have a sign-off status other than "C" in any case and a sign-on status that is
                // not exactly "C", so a null sign-on passes. For example, sign-off "x" with
                // sign-on null is kept as non-compliant.
                var currentComplianceTypeFilter = SelectedComplianceType == null ? null : SelectedComplianceType.Identifier.GetEnumById<ComplianceTypeFilter>() as ComplianceTypeFilter?;

                // Crew status matches on StatusDescription against the enum description, ignoring
                // case. Requirement status compares Mandatory with the enum's integer value.
                // Compliance status treats a grace period of 0 or null as pre-joining and any
                // other value as onboard. A null filter or an "All" entry lets every row through.
                return (!currentCrewStatusFilter.HasValue || currentCrewStatusFilter == CrewStatusFilter.AllCrew || (crewDetail.StatusDescription != null && crewDetail.StatusDescription.ToUpper() == currentCrewStatusFilter.Value.GetDescription().ToUpper()))
                    && (!currentRequirementStatusFilter.HasValue || currentRequirementStatusFilter.Value == RequirementStatusFilter.All || crewDetail.Mandatory == (int)currentRequirementStatusFilter)
                    && (!currentComplianceStatusFilter.HasValue || currentComplianceStatusFilter.Value == ComplianceStatusFilter.All || (currentComplianceStatusFilter.Value == ComplianceStatusFilter.PreJoining && crewDetail.GracePeriodWeeks.GetValueOrDefault() == 0) || (currentComplianceStatusFilter.Value == ComplianceStatusFilter.Onboard && crewDetail.GracePeriodWeeks.GetValueOrDefault() != 0))
                    && (!currentComplianceTypeFilter.HasValue || currentComplianceTypeFilter.Value == ComplianceTypeFilter.All || (currentComplianceTypeFilter.Value == ComplianceTypeFilter.PartialCompliant && (crewDetail.SignOnStatus == "C" || (crewDetail.SignOffStatus != null && crewDetail.SignOffStatus.ToUpper() == "C"))) || (currentComplianceTypeFilter.Value == ComplianceTypeFilter.NonCompliant && (crewDetail.SignOffStatus != null && crewDetail.SignOffStatus.ToUpper() != "C" && crewDetail.SignOnStatus != "C")));
            }
            // Items that are not ComplianceDetailForCrew are never filtered out.
            return true;
        }

        /// <summary>
        /// Builds the crew status list. AllCrew comes first, so it becomes the default selection in
        /// InitialiseAsync.
        /// </summary>
        private async Task InitialiseCrewStatusFilterList()
        {
            var filterItems = new List<CrewStatusFilter> {
                CrewStatusFilter.AllCrew,
                CrewStatusFilter.CrewOnboard,
                CrewStatusFilter.CrewReliever
            };

            // CoreCertCheck is offered only when the new API is in use and the user has baseline
            // view permission. The permission call is skipped when the first check is false.
            bool useNew = await ComplianceApiRouter.UseNewApiAsync(GetCurrentCancellationToken());
            if (useNew)
                useNew = await ComplianceApiRouter.GetViewBaselinePermissions(GetCurrentCancellationToken());

            if (useNew)
            {
                filterItems.Add(CrewStatusFilter.CoreCertCheck);
            }
            // Each Lookup pairs the enum's key value with its description. The crew status filter
            // compares a row's StatusDescription against that description, ignoring case.
            CrewStatusFilterWrapper = filterItems
                .Select(x => new Lookup
                {
                    Identifier = x.GetKeyValue(),
                    Description = x.GetDescription()
                })
                .ToList();
        }

        /// <summary>
        /// All is listed first because InitialiseAsync takes the first entry as the default and
        /// UpdateCoreCertCheckFilterState takes it as the reset value.
        /// </summary>
        private void InitialiseRequirementStatusFilter()
        {
            var requirementStatus = new List<RequirementStatusFilter> {
                RequirementStatusFilter.All,
                RequirementStatusFilter.Mandatory,
                RequirementStatusFilter.Recommended
            };
            RequirementStatusFilterWrapper = requirementStatus
               .Select(x => new Lookup
               {
                   Identifier = x.GetKeyValue(),
                   Description = x.GetDescription()
               })
               .ToList();
        }

        /// <summary>
        /// The PreJoining and Onboard entries are told apart in the filter by GracePeriodWeeks
        /// alone.
        /// </summary>
        private void InitialiseComplianceStatusFilter()
        {
            var complianceStatus = new List<ComplianceStatusFilter> {
                ComplianceStatusFilter.All,
                ComplianceStatusFilter.PreJoining,
                ComplianceStatusFilter.Onboard
            };
            ComplianceStatusFilterWrapper = complianceStatus
               .Select(x => new Lookup
               {
                   Identifier = x.GetKeyValue(),
                   Description = x.GetDescription()
               })
               .ToList();
        }

        /// <summary>
        /// The PartialCompliant and NonCompliant entries use the sign-on and sign-off status tests
        /// in OnFilterComplianceItemRequested.
        /// </summary>
        private void InitialiseComplianceTypeFilter()
        {
            var complianceStatus = new List<ComplianceTypeFilter> {
                ComplianceTypeFilter.All,
                ComplianceTypeFilter.PartialCompliant,
                ComplianceTypeFilter.NonCompliant
            };
            ComplianceTypeFilterWrapper = complianceStatus
               .Select(x => new Lookup
               {
                   Identifier = x.GetKeyValue(),
                   Description = x.GetDescription()
               })
               .ToList();
        }

        private void RequirementStatusSelection(object item)
        {

        }

        private void CrewStatusSelection(object item)
        {
        }

        private void UpdateComplianceRecord()
        {

        }

        private void EditComplianceRecord()
        {
            
        }

        /// <summary>
        /// Prefills a waiver from the selected row and opens the crew summary on its dispensation
        /// sub-tab.
        /// </summary>
        private void AddDispensionRecords()
        {
            // The row's service end date becomes the waiver's sign-off date and its start date the
            // sign-on date. SetId is carried as the service id and VesId as the internal vessel
            // id.
            var entity = new CrewDispensationDetail
            {
                VesselName = CrewComplianceDetails.SelectedItem.VesselName,
                SignOffDate = CrewComplianceDetails.SelectedItem.SetEndDate,
                SignOnDate = CrewComplianceDetails.SelectedItem.SetStartDate,
                DocumentId = CrewComplianceDetails.SelectedItem.DocumentId,
                DocumentName = CrewComplianceDetails.SelectedItem.DocumentName,
                ServiceId = CrewComplianceDetails.SelectedItem.SetId,
                VesselIdInternal = CrewComplianceDetails.SelectedItem.VesId
            };
            // This view model carries the crew identity, the target tab and sub-tab, and the
            // prefilled dispensation view model to the navigation call below.
            CrewWorkingListViewModel crewWorkListVM = new CrewWorkingListViewModel(NavigationContext)
            {
                CrewId = CrewComplianceDetails.SelectedItem.CrwId,
                CrewForeName = CrewComplianceDetails.SelectedItem.CrwFirstName,
                CrewSurName = CrewComplianceDetails.SelectedItem.CrwSurName,
                TabToBeSelected = CrewBioDataTab.AdditionalCrewDetails,
                SubTabToBeSelected = CrewBioDataSubTab.Dispensation,
                CrewDispensationDetailViewModel = new CrewDispensationDetailViewModel(entity, NavigationContext)
            };

            VMService.ModuleNavigationService.Crew.CrewNavigateCrewSummary(crewWorkListVM, crewWorkListVM.CrewId);
        }

        /// <summary>
        /// Opens the same crew summary as the waiver action, on the certificates sub-tab. It passes
        /// the selected row's DocumentId instead of a prefilled entity.
        /// </summary>
        private void UpdateCertificate()
        {
            CrewWorkingListViewModel crewWorkListVM = new CrewWorkingListViewModel(NavigationContext)
            {
                CrewId = CrewComplianceDetails.SelectedItem.CrwId,
                CrewForeName = CrewComplianceDetails.SelectedItem.CrwFirstName,
                CrewSurName = CrewComplianceDetails.SelectedItem.CrwSurName,
                TabToBeSelected = CrewBioDataTab.AdditionalCrewDetails,
                SubTabToBeSelected = CrewBioDataSubTab.Certificates,
                DocumentId = CrewComplianceDetails.SelectedItem.DocumentId
            };

            VMService.ModuleNavigationService.Crew.CrewNavigateCrewSummary(crewWorkListVM, crewWorkListVM.CrewId);
        }

        /// <summary>
        /// Double-click uses the same enabling rule as the context menu actions.
        /// </summary>
        private bool CanNavigateToCheckComplianceView() => CanPerformAction();

        /// <summary>
        /// Enabled only while at least one row is loaded and a row is selected. The actions below
        /// read SelectedItem without further checks.
        /// </summary>
        private bool CanPerformAction()
            => CrewComplianceDetails != null && CrewComplianceDetails.Any() && CrewComplianceDetails.SelectedItem != null;

        /// <summary>
        /// In addition, waivers require the selected row to allow them.
        /// </summary>
        private bool CanAddDispension()
            => CrewComplianceDetails != null && CrewComplianceDetails.Any() && CrewComplianceDetails.SelectedItem != null && CrewComplianceDetails.SelectedItem.IsAllowWaiver;

        /// <summary>
        /// Opens the crew compliance dialog for the selected row. The guard repeats
        /// CanPerformAction, so a call with nothing selected does nothing.
        /// </summary>
        private void NavigateToCheckComplicaneView()
        {
            if (CrewComplianceDetails != null && CrewComplianceDetails.Any() && CrewComplianceDetails.SelectedItem != null)
            {
                // The row's service start and end dates map to CrewSignOn and CrewDueRelief, and
                // SetId maps to CrewServiceId.
                var _selectedCrewDetails = new CrewListDetail
                {
                    CrewId = CrewComplianceDetails.SelectedItem.CrwId,
                    CrewFirstName = CrewComplianceDetails.SelectedItem.CrwFirstName,
                    CrewMiddleName = CrewComplianceDetails.SelectedItem.CrwMiddleName,
                    CrewLastName = CrewComplianceDetails.SelectedItem.CrwSurName,
                    CrewSignOn = CrewComplianceDetails.SelectedItem.SetStartDate,
                    CrewDueRelief = CrewComplianceDetails.SelectedItem.SetEndDate,
                    CrewServiceId = CrewComplianceDetails.SelectedItem.SetId,
                    RankId = CrewComplianceDetails.SelectedItem.RankId,
                    Rank = CrewComplianceDetails.SelectedItem.RankDescription,
                    VesselId = CrewComplianceDetails.SelectedItem.VesId,
                    VesselName = CrewComplianceDetails.SelectedItem.VesselName,
                    DocumentId = CrewComplianceDetails.SelectedItem.DocumentId,
                };
                // The dialog navigation receives this wrapper together with the current navigation
                // context.
                var data = new CrewListDetailViewModel(_selectedCrewDetails, NavigationContext);
                VMService.ModuleNavigationService.Crew.CrewingNavigateCrewComplianceDialogView(NavigationContext, data);
            }
        }

        /// <summary>
        /// Builds the context menu for the current user. Each entry appears only when its security
        /// key grants permission, in the order Add Waiver, Check Compliance, Update Certificate.
        /// Without any permission the list is empty.
        /// </summary>
        private List<MenuItem> GetContextMenuActions()
        {
            var actions = new List<MenuItem>();
            // Module name sent with each key to the permission lookup.
            const string module = "MobilisationOverviewDashboard";
            // The same security key gates both "Add Waiver" and "Update Certificate".
            if (VMService.ModuleService.GetSecurityKey(module, "69B148B1-95EB-4421-963A-9C2FF7BA37D1").Permission)
            {
                actions.Add(new MenuItem()
                {
                    Icon = "PlusGeometry",
                    Command = AddDispensionCommand,
                    Label = "Add Waiver"
                });
            }

            // Check Compliance has its own key, so it can appear without the two entries gated by
            // the other key.
            if (VMService.ModuleService.GetSecurityKey(module, "6609C9DE-BC46-4656-9CD7-C301CD5E2F71").Permission)
            {
                actions.Add(new MenuItem()
                {
                    Icon = "ManifestGeometry",
                    Command = CheckComplianceDoubleClickCommand,
                    Label = "Check Compliance"
                });
            }

            if (VMService.ModuleService.GetSecurityKey(module, "69B148B1-95EB-4421-963A-9C2FF7BA37D1").Permission)
            {
                actions.Add(new MenuItem()
                {
                    Icon = "EditGeometry",
                    Command = UpdateCertificateCommand,
                    Label = "Update Certificate"
                });
            }

            return actions;
        }

        /// <summary>
        /// Command handler. It stores the grid for SetCulture and EportGridData, which read
        /// _dataGrid rather than a parameter, and then awaits the export.
        /// </summary>
        private async void ExportData(VGridView gridView)
        {
            _dataGrid = gridView;
            await EportGridData();
        }

        /// <summary>
        /// Exports the stored grid to an in-memory xlsx workbook, hands it to the document download
        /// service and opens the result. The culture switch is in effect while the workbook is
        /// built, so date parsing in AddDataRows follows the grid's language.
        /// </summary>
        private async Task EportGridData()
        {
            SetCulture();
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            // The name is "Compliance_" followed by the short date with slashes and backslashes
            // turned into hyphens, then the hour and the minute, joined by underscores. The date
            // text follows the current thread culture, which SetCulture may just have changed.
            string FileName = string.Format("Compliance_{0}_{1}_{2}", DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            FileDialogParameters dialogParameters = new FileDialogParameters(false);
            // The workbook exists only in memory. The download service receives the stream, not a
            // file path.
            Stream stream = new MemoryStream();
            Workbook workbook = CreateWorkbook(_dataGrid);
            formatProvider.Export(workbook, stream);
            // The stream is rewound so the download service reads the workbook from its first
            // byte.
            stream.Seek(0, SeekOrigin.Begin);

            ShipSureDocumentDownloadResponse response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            // The identifier ends with the xlsx provider's first supported extension.
            response.Identifier = FileName + formatProvider.SupportedExtensions.First();
            AddIsBusy();
            // The busy marker is added only around the download. Workbook creation above runs
            // without it.
            string path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest { HideDownloadedDocumentOnUI = false });
            RemoveIsBusy();

            // The culture is restored only after the download. It stays switched if the download
            // throws.
            RestoreCulture();

            // A non-empty path means a file was saved. The user gets a success message and the
            // path is passed to Process.Start.
            if (!string.IsNullOrEmpty(path))
            {
                VMService.DialogService.AlertOnUI(MessageType.SuccessOnly, "Data exported successfully");
                // The saved file is opened only when the service returns a path. An empty path
                // means nothing is shown.
                System.Diagnostics.Process.Start(path);
            }
        }

        /// <summary>
        /// Undoes SetCulture. Clearing the field afterwards means only the first restore after a
        /// switch changes anything.
        /// </summary>
        private void RestoreCulture()
        {
            if (_cultureToRestore != null)
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = _cultureToRestore;
                _cultureToRestore = null;
            }
        }

        /// <summary>
        /// Switches the thread culture to the grid's language for the export, but only when the
        /// grid is set to respect that language.
        /// </summary>
        private void SetCulture()
        {
            if (_dataGrid != null && _dataGrid.IsLocalizationLanguageRespected)
            {
                CultureInfo culture = null;
                // Language is the grid's language tag. GetSpecificCulture turns it into a specific
                // culture even when the tag is neutral.
                culture = _dataGrid.Language.GetSpecificCulture();
                // The thread culture changes only when it differs from the grid language.
                // Otherwise _cultureToRestore stays null and RestoreCulture does nothing.
                if (!string.Equals(System.Threading.Thread.CurrentThread.CurrentCulture.Name, culture.Name, StringComparison.OrdinalIgnoreCase))
                {
                    _cultureToRestore = System.Threading.Thread.CurrentThread.CurrentCulture;
                    System.Threading.Thread.CurrentThread.CurrentCulture = culture;
                }
            }
        }

        /// <summary>
        /// Builds one worksheet from the grid: column widths and formats first, then an optional
        /// header row, then the title and the data rows. Only bound columns are exported.
        /// </summary>
        private Workbook CreateWorkbook(RadGridView grid)
        {
            var workbook = new Workbook();

            var worksheet = workbook.Worksheets.Add();
            // Undo history is turned off so that the many cell writes below are not recorded.
            workbook.History.IsEnabled = false;

            // Columns are ordered by DisplayIndex so the sheet follows the on-screen column order.
            // Column i in the sheet corresponds to columns[i].
            var columns = grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy(c => c.DisplayIndex).ToList();
            // Set Column Width
            worksheet = worksheet.SetWidthOfColumns(grid.GroupDescriptors.Count, columns);

            // Set Format for Column
            SetFormatForColumn(worksheet, columns);

            // Passed to AddDataRows, which adds two more rows for the title and header. With
            // headers shown the first item lands on row 3. With headers hidden it lands on row 2,
            // the row AddDataRows gives the 30-point height.
            int startRowIndex = 0;

            if (grid.ShowColumnHeaders)
            {
                AddHeaderRow(workbook, worksheet, grid.GroupDescriptors.Count, columns);
                startRowIndex = 1;
            }

            // grid.Items gives the rows as the grid currently presents them.
            AddDataRows(workbook, worksheet, startRowIndex, 0, grid.Items, columns);

            return workbook;
        }

        /// <summary>
        /// Applies font, wrapping, size, visibility and alignment to sheet column i from grid
        /// column i, which keeps the sheet in the DisplayIndex order built in CreateWorkbook.
        /// </summary>
        private void SetFormatForColumn(Worksheet worksheet, IList<GridViewBoundColumnBase> columns)
        {
            ThemableFontFamily font = new ThemableFontFamily(new FontFamily("Arial"));
            for (int i = 0; i < columns.Count; i++)
            {
                worksheet.Columns[i].SetFontFamily(font);
                worksheet.Columns[i].SetIsWrapped(true);
                // SetFontSize receives the converted pixel value, not the point value.
                worksheet.Columns[i].SetFontSize(PointToPixelConverter(8));
                // Columns hidden in the grid stay in the sheet as hidden columns, so the column
                // indices keep matching.
                worksheet.Columns[i].SetHidden(!columns[i].IsVisible);
                // Center and Justify both fall through to the last branch and export centred.
                var textAlignment = columns[i].TextAlignment;
                if (textAlignment == System.Windows.TextAlignment.Left)
                {
                    worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Left);
                }
                else if (textAlignment == System.Windows.TextAlignment.Right)
                {
                    worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Right);
                }
                else
                    worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Center);
            }
        }

        /// <summary>
        /// Writes the column headers on row 2 with a shared header style created on the workbook.
        /// </summary>
        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, int numberOfGroupDescriptors, IList<GridViewBoundColumnBase> columns)
        {
            // The incoming group descriptor count is overwritten with 0, so header cells always
            // start at column 0 whatever the grid grouping is. This keeps them aligned with
            // AddDataRows, which is called with startColumnIndex 0.
            numberOfGroupDescriptors = 0;
            // Row 2 holds the header because AddDataRows merges rows 0 and 1 for the title.
            const int headerIndex = 2;

            // Always 0 after the reset above, so header column i is sheet column i.
            int nextIndex = numberOfGroupDescriptors;
            // Row headerIndex + 1 is row 3. AddDataRows sets that row's height again when it runs
            // afterwards.
            worksheet.Rows[headerIndex + 1].SetHeight(new RowHeight(PointToPixelConverter(60), true));

            // The style is added once per workbook under this name and then configured through
            // SetGridHeaderRowStyle.
            var headerRowStyle = workbook.Styles.Add("GridHeaderRowStyle", Telerik.Windows.Documents.Spreadsheet.PropertySystem.CellStyleCategory.Custom, true);
            headerRowStyle = headerRowStyle.SetGridHeaderRowStyle();

            // A column whose Header is null gets no text, but its cell still receives the header
            // style.
            for (int i = 0; i < columns.Count; i++)
            {
                if (columns[i].Header is TextBlock)
                {
                    var textBlock = (TextBlock)columns[i].Header;
                    var toolTip = textBlock.ToolTip as string;
                    // A TextBlock header exports its tooltip in upper case when there is one, and
                    // its visible text otherwise.
                    worksheet.Cells[headerIndex, nextIndex + i].SetValue(string.IsNullOrWhiteSpace(toolTip) ? textBlock.Text : toolTip.ToUpper());
                }
                else if (columns[i].Header != null)
                {
                    worksheet.Cells[headerIndex, nextIndex + i].SetValue(columns[i].Header.ToString());
                }

                // The style name must match the one added just above. SetStyleName looks the style
                // up by this name.
                worksheet.Cells[headerIndex, nextIndex + i].SetStyleName("GridHeaderRowStyle");
            }
        }

        /// <summary>
        /// Writes the merged title block and then one row per item. Each value is converted by the
        /// column's declared type: dates as date cells, decimals as numbers, everything else as
        /// text.
        /// </summary>
        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            // Style applied by name to each data cell in the loop below.
            var footerRowStyle = workbook.Styles.Add("GridDataRowStyle", Telerik.Windows.Documents.Spreadsheet.PropertySystem.CellStyleCategory.Custom, true);
            footerRowStyle = footerRowStyle.SetGridDataRowStyle();

            // The title block spans rows 0 to 1 and columns 0 to columns.Count - 1. It therefore
            // needs at least one bound column to form a valid range.
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(1, columns.Count - 1)].Merge();
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetIsBold(true);
            // The title's bold, size, text, alignment and fill are all set on the top-left cell,
            // which stands for the whole merged range.
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetFontSize(16);
            // SelectedMobilisationCell is read without a null check. It is only assigned in
            // Refresh, so exporting relies on a refresh with a cell having happened first.
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetValue($"Compliance Details Mobilisation Cell {SelectedMobilisationCell.Description}");
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetHorizontalAlignment(RadHorizontalAlignment.Center);
            // A solid white fill for the title cell.
            IFill fill = new PatternFill(Telerik.Windows.Documents.Spreadsheet.Model.PatternType.Solid, Colors.White, Colors.Transparent);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)]
            .SetFill(fill);

            // The loop runs items.Count + 3 times so that row heights also reach past the last
            // item. Rows with an index of items.Count or more get only a height and no cell
            // values.
            for (int currentRow = 0; currentRow < items.Count + 3; currentRow++)
            {
                // Row 2 is the header row and gets 30 points. Every other row in the range gets 20
                // points.
                if (currentRow == 2)
                {
                    worksheet.Rows[2].SetHeight(new RowHeight(PointToPixelConverter(30), true));
                }
                else
                    worksheet.Rows[currentRow].SetHeight(new RowHeight(PointToPixelConverter(20), true));

                // currentRow is used as the item index, so no item is read once it reaches
                // items.Count.
                if (currentRow >= items.Count)
                {
                    // For example, with 5 items and headers shown, the loop sets heights on rows 0
                    // to 7 and writes the items to rows 3 to 7, so every data row gets the
                    // 20-point height.
                    continue;
                }

                for (int currentColumn = 0; currentColumn < columns.Count; currentColumn++)
                {
                    // Reads the column's bound value for the current item.
                    var rawValue = columns[currentColumn].GetValueForItem(items[currentRow]);

                    // The title occupies rows 0 and 1 and the header sits on row 2, so data starts
                    // two rows lower than startRowIndex. With headers shown (startRowIndex = 1),
                    // the first item goes to row 3, the second to row 4, and so on.
                    int rowIndex = startRowIndex + currentRow + 2;
                    int columnIndex = startColumnIndex + currentColumn;
                    // Date columns are recognised by their declared DataType, not by the runtime
                    // value. A string value in such a column is parsed with the current thread
                    // culture, which SetCulture may have switched.
                    if (columns[currentColumn].DataType.Equals(typeof(DateTime)) ||
                        columns[currentColumn].DataType.Equals(typeof(DateTime?)))
                    {

                        bool isValidDate = false;
                        DateTime? value = null;

                        // A boxed DateTime is used directly. Anything else goes through TryParse.
                        // A null value becomes an empty string through Convert.ToString, which
                        // fails to parse.
                        if (rawValue != null && rawValue is DateTime date)
                        {
                            value = date;
                            isValidDate = true;
                        }
                        else if (DateTime.TryParse(Convert.ToString(rawValue), out DateTime date1))
                        {
                            value = date1;
                            isValidDate = true;
                        }

                        // A value that is neither a DateTime nor parseable as one leaves the cell
                        // empty. It does not fall back to text.
                        if (isValidDate)
                        {
                            // Only the date part is written. A value of 14:30 on some day exports
                            // as midnight of that day, shown in Constants.ApplicationDateFormat.
                            worksheet.Cells[rowIndex, columnIndex].SetValue(value.Value.Date);
                            worksheet.Cells[rowIndex, columnIndex].SetFormat(new CellValueFormat(Constants.ApplicationDateFormat));
                            worksheet.Cells[rowIndex, columnIndex].SetHorizontalAlignment(RadHorizontalAlignment.Center);
                        }
                    }
                    else if (rawValue != null && rawValue is decimal)
                    {
                        // decimal.Round uses banker's rounding, so 12.345 becomes 12.34 and 12.355
                        // becomes 12.36 before conversion to double.
                        double value = (double)decimal.Round((decimal)rawValue, 2);
                        // For example, 1234.5 is shown as "1,234.50" under this format.
                        worksheet.Cells[rowIndex, columnIndex].SetFormat(new CellValueFormat("#,##0.00"));
                        worksheet.Cells[rowIndex, columnIndex].SetValue(value);
                    }
                    else
                    {
                        // All other types, including numeric types other than decimal, are written
                        // as their ToString text, so the spreadsheet treats them as text.
                        worksheet.Cells[rowIndex, columnIndex].SetValue(rawValue != null ? rawValue.ToString() : null);
                    }

                    // Every data cell gets the style, including date cells left empty and cells
                    // holding null.
                    worksheet.Cells[rowIndex, columnIndex].SetStyleName("GridDataRowStyle");
                }
            }
        }

        /// <summary>
        /// A point is 1/72 inch and a device independent pixel is 1/96 inch, so pixels = points /
        /// 0.75. For example, 8 pt gives about 10.67 and 60 pt gives 80.
        /// </summary>
        private static double PointToPixelConverter(double point)
        {
            // The value is in points. Convert it to device independent pixels - 1/96".
            return (point) / 0.75;
        }

        #endregion

        #region ** overrides **

        /// <summary>
        /// Builds the four filter lists and selects the first entry of each. The crew status list
        /// is awaited first because it depends on the API router.
        /// </summary>
        public override async Task InitialiseAsync()
        {
            await InitialiseCrewStatusFilterList();
            InitialiseRequirementStatusFilter();
            InitialiseComplianceStatusFilter();
            InitialiseComplianceTypeFilter();
            // The selections are set only after all four lists exist. Each setter refreshes the
            // view, and the crew status setter also reads the other lists.
            SelectedCrewStatus = CrewStatusFilterWrapper.FirstOrDefault();
            SelectedRequirementStatus = RequirementStatusFilterWrapper.FirstOrDefault();
            SelectedComplianceStatus = ComplianceStatusFilterWrapper.FirstOrDefault();
            SelectedComplianceType = ComplianceTypeFilterWrapper.FirstOrDefault();
        }

        /// <summary>
        /// Reloads the tab for the mobilisation cell carried by the parameter. A null parameter or
        /// a null cell leaves everything unchanged.
        /// </summary>
        public override async void Refresh(MobilisationTabRefreshParameter parameter)
        {
            if (parameter != null && parameter.MobilisationCell != null)
            {
                SelectedMobilisationCell = parameter.MobilisationCell;

                // Backing fields are set so that no filter refresh runs against the data about to
                // be replaced. Existing selections survive a refresh, and only missing ones
                // default to the first entry.
                _selectedCrewStatus = SelectedCrewStatus ?? CrewStatusFilterWrapper.FirstOrDefault();
                // Compliance status and type are not defaulted here. They keep whatever
                // InitialiseAsync or the user set.
                _selectedRequirementStatus = SelectedRequirementStatus ?? RequirementStatusFilterWrapper.FirstOrDefault();
                // Change notifications are raised by hand because the backing fields were written
                // directly.
                RaisePropertyChanged(() => SelectedCrewStatus);
                RaisePropertyChanged(() => SelectedRequirementStatus);

                if (SelectedMobilisationCell != null)
                {
                    // One token is shared by the router check and both loads.
                    var token = GetCurrentCancellationToken();
                    // The result is not used here, but the loads below start only after this call
                    // completes.
                    await ComplianceApiRouter.UseNewApiAsync(token);

                    // Both requests run concurrently. Each one adds and removes its own busy
                    // marker.
                    await Task.WhenAll(
                        GetCrewComplianceDetails(SelectedMobilisationCell.Identifier, token),
                        GetComplianceLastProcessedDate(SelectedMobilisationCell.Identifier, token)
                    );
                }

                // This runs even when no data loaded. In that case the counts are reset to zero.
                OnSelectedFilterChanged();
                // Built after the loads so the menu commands exist alongside the new rows.
                ContextMenuActions = GetContextMenuActions();
                Note = "The compliance results are based on the pre-processed data that is updated every 4 hours. Changes you make will not be reflected immediately.";
            }
        }

        /// <summary>
        /// Loads the time the cell's compliance data was last processed. A blank identifier leaves
        /// LastProcessedDate untouched, and a cancelled request sets it to null.
        /// </summary>
        private async Task GetComplianceLastProcessedDate(string identifier, CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(identifier))
            {
                DateTime? complianceProcessedDate = null;
                // The busy marker is removed in finally, so a cancellation or any other exception
                // still removes it.
                AddIsBusy();
                try
                {
                    complianceProcessedDate = await ComplianceApiRouter.GetComplianceLastProcessedDateAsync(identifier, token);

                }
                catch (OperationCanceledException)
                {
                    // Do nothing
                }
                finally
                {
                    RemoveIsBusy();
                }

                // A default DateTime is passed through unchanged rather than converted. Any other
                // value is converted to UTC.
                LastProcessedDate = complianceProcessedDate.HasValue && complianceProcessedDate.Value != default(DateTime)
                    ? complianceProcessedDate.Value.ToUniversalTime()
                    : complianceProcessedDate;
            }
        }

        /// <summary>
        /// Drops the old rows, loads the cell's rows through the router, decorates them, and wraps
        /// them in a filtered collection before counting.
        /// </summary>
        private async Task GetCrewComplianceDetails(string identifier, CancellationToken token)
        {
            // Clean previous data
            if (CrewComplianceDetails != null)
            {
                // The old collection is cleaned up before being dropped. It is not rebuilt when
                // the new result is empty, so the grid shows nothing.
                CrewComplianceDetails.Cleanup();
                CrewComplianceDetails = null;
            }

            // Stays null when the request is cancelled, which then takes the same path as an empty
            // result.
            CrewComplianceResult result = null;
            AddIsBusy();
            try
            {
                result = await ComplianceApiRouter.GetCrewComplianceDetailsAsync(identifier, token);
            }
            catch (OperationCanceledException)
            {
                // Do nothing
            }
            finally
            {
                RemoveIsBusy();
            }

            // Only a non-empty result builds a new collection. Otherwise CrewComplianceDetails
            // stays null, and the OnSelectedFilterChanged call later in Refresh resets the counts.
            if (result != null && result.Result != null && result.Result.Any())
            {
                result.Result.ForEach(item =>
                {
                    // A row with an empty or whitespace PCN is shown in red.
                    item.PcnForegroundColor = string.IsNullOrWhiteSpace(item.CrwPid)
                        ? KPI.Red
                        : KPI.Black;

                    // A positive grace period gets its unit appended, defaulting to "W". For
                    // example, 2 weeks with no unit gives "2W". Zero or null gives no text.
                    item.GracePeriodWithUnit = item.GracePeriodWeeks.GetValueOrDefault() > 0
                        ? item.GracePeriodWeeks.Value + (item.GracePeriodUnit ?? "W")
                        : null;
                });

                CrewComplianceDetails = new SpecialisedObservableCollection<ComplianceDetailForCrew>(result.Result);
                // The filter is attached before counting, so the counts reflect the current filter
                // selections.
                CrewComplianceDetails.View.Filter = OnFilterComplianceItemRequested;
                // Selection changes re-evaluate CanExecute for the context menu commands. Cleanup
                // detaches this handler.
                CrewComplianceDetails.OnSelectedItemsChanged += RaiseCommandChanges;

                GetCountOfCompliantAndPartialCompliantDoc();
            }

            // This also runs when nothing loaded, so the commands become disabled while no row
            // exists.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Counts the rows that pass the current filter into two buckets that never overlap. A row
        /// with sign-on exactly "C", or sign-off "C" in any case, is partial. A row with a non-null
        /// sign-off other than "C" and a sign-on other than exactly "C" is non-compliant. For
        /// example, sign-off null with sign-on "X" is in neither.
        /// </summary>
        private void GetCountOfCompliantAndPartialCompliantDoc()
        {
            // An empty view, for instance when the filter hides every row, resets both counts to
            // zero.
            if (CrewComplianceDetails != null && CrewComplianceDetails.View != null && CrewComplianceDetails.View.Cast<ComplianceDetailForCrew>().Any())
            {

                // Counts are taken over the filtered view, not over all loaded rows.
                NonCompliantCrewCount = CrewComplianceDetails.View.Cast<ComplianceDetailForCrew>().Where(x => x.SignOffStatus != null && x.SignOffStatus != null && x.SignOffStatus.ToUpper() != "C" && x.SignOnStatus != "C").Count();
                // && binds tighter than ||, so this reads as (SignOffStatus is "C", ignoring case)
                // or (SignOnStatus is exactly "C").
                PartialCompliantCrewCount = CrewComplianceDetails.View.Cast<ComplianceDetailForCrew>().Where(x => x.SignOffStatus != null && x.SignOffStatus != null && x.SignOffStatus.ToUpper() == "C" || x.SignOnStatus == "C").Count();
            }
            else
            {
                NonCompliantCrewCount = PartialCompliantCrewCount = 0;
            }
        }

        /// <summary>
        /// Releases what this view model holds, then runs the base cleanup. It nulls several
        /// command fields, clears and drops the filter lists, detaches the selection handler,
        /// cleans up the rows and clears the menu.
        /// </summary>
        public override void Cleanup()
        {
            _addDispensionCommand = null;
            _editComplianceCommand = null;
            _exportGridCommand = null;
            _updateOnboardCommand = null;
            _checkComplianceDoubleClickCommand = null;
            _onGroupChangeCommand = null;

            // Each list is cleared before it is dropped, so any binding still holding the same
            // instance sees it empty.
            if (_crewStatusFilterWrapper != null)
            {
                _crewStatusFilterWrapper.Clear();
                _crewStatusFilterWrapper = null;
            }

            if (_requirementStatusFilterWrapper != null)
            {
                _requirementStatusFilterWrapper.Clear();
                _requirementStatusFilterWrapper = null;
            }

            if (_complianceTypeFilterWrapper != null)
            {
                _complianceTypeFilterWrapper.Clear();
                _complianceTypeFilterWrapper = null;
            }

            if (_selectedComplianceType != null)
            {
                _selectedComplianceType = null;
            }

            if (_crewComplianceDetails != null)
            {
                // The handler is detached before cleanup so that the collection does not keep this
                // view model reachable.
                _crewComplianceDetails.OnSelectedItemsChanged -= RaiseCommandChanges;
                _crewComplianceDetails.Cleanup();
                _crewComplianceDetails = null;
            }

            if (_contextMenuActions != null)
            {
                _contextMenuActions.Clear();
                _contextMenuActions = null;
            }

            // Base cleanup runs last, after this class has released its own state.
            base.Cleanup();
        }
        #endregion 
    }
}
