/*
 * Keeps a list of existing reports chosen as children of the report being added, fed by a lookup
 * built for that report's vessel. Picking an item in the lookup adds it unless its ReportID is
 * already listed, and the remove command drops the selected entry; both paths mark the report
 * dirty and invoke OnChildReportLinked. SetSave snapshots the distinct child ids and subscribes
 * once to the report's SaveExecuted. When that fires with a non-blank ImrId, each child is mapped
 * to it through the data service, and a "RefreshHazOcc" message goes out if any mapping succeeded.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HazOcs.ViewModel.Data.Start.AddHazOcc
{
    /// <summary>
    /// Tab of the add-report screens that collects existing reports of the same vessel as children
    /// of the report being added. The children are mapped to the new report once it has been saved
    /// and has its id.
    /// </summary>
    public class LinkChildReportTabViewModel : TabItemViewModel
    {
        #region Fields
        private IncidentLightViewModel _report;
        private HazOccControlViewModel _hazOccLookup;
        /// <summary>
        /// Unique by ReportID; Cleanup sets it to null, so each use checks for null first.
        /// </summary>
        private SpecialisedObservableCollection<hazOccLookupWrapper> _childReports;
        private hazOccLookupWrapper _selectedChildReport;
        /// <summary>
        /// Snapshot taken by SetSave; edits to the list after that do not change what gets mapped.
        /// </summary>
        private List<string> _childReportIdsToMap;
        /// <summary>
        /// Created lazily on first read, so it may still be null when RaiseCommandChanges runs.
        /// </summary>
        private RelayCommand _removeChildReportCommand;
        #endregion Fields

        /// <summary>
        /// Called whenever a child report is added to or taken off the list.
        /// </summary>
        public Action OnChildReportLinked;

        #region Properties

        public IncidentLightViewModel Report
        {
            get => _report;
            set => Set(() => Report, ref _report, value);
        }

        public HazOccControlViewModel HazOccLookup
        {
            get => _hazOccLookup;
            set => Set(() => HazOccLookup, ref _hazOccLookup, value);
        }

        public SpecialisedObservableCollection<hazOccLookupWrapper> ChildReports
        {
            get => _childReports;
            set => Set(() => ChildReports, ref _childReports, value);
        }

        public hazOccLookupWrapper SelectedChildReport
        {
            get => _selectedChildReport;
            set
            {
                if (Set(() => SelectedChildReport, ref _selectedChildReport, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public RelayCommand RemoveChildReportCommand
        {
            get
            {
                return _removeChildReportCommand ?? (_removeChildReportCommand = new RelayCommand(RemoveChildReport, CanRemoveChildReport));
            }
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// The list is created here so it exists from construction until Cleanup.
        /// </summary>
        public LinkChildReportTabViewModel(INavigationContext navigationContext) : base(navigationContext, "LINK CHILD REPORTS", true, true)
        {
            ChildReports = new SpecialisedObservableCollection<hazOccLookupWrapper>(navigationContext);
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Anything other than an IncidentLightViewModel sets Report to null and builds no lookup;
        /// an existing lookup is kept, since only RaiseSelectedVesselChanged replaces it.
        /// </summary>
        public override void Refresh(object parameter)
        {
            Report = parameter as IncidentLightViewModel;
            InitialiseHazOccLookup();
        }

        private void RaiseCommandChanges()
        {
            if (_removeChildReportCommand != null)
            {
                _removeChildReportCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Children must belong to the report's vessel, so a change of vessel drops the children
        /// chosen so far and rebuilds the lookup for the new vessel.
        /// </summary>
        public void RaiseSelectedVesselChanged()
        {
            // OnChildReportLinked fires only when entries were actually removed; the report is not
            // marked dirty on this path.
            if (_childReports != null && _childReports.Any())
            {
                _childReports.Clear();
                OnChildReportLinked?.Invoke();
            }

            if (_hazOccLookup != null)
            {
                // The old lookup is cleaned up and nulled because InitialiseHazOccLookup builds
                // one only when none exists.
                _hazOccLookup.Cleanup();
                HazOccLookup = null;
            }

            InitialiseHazOccLookup();
        }

        /// <summary>
        /// Takes the children to map at the moment of saving. The mapping itself runs when the
        /// report raises SaveExecuted, because only then does the report have its id.
        /// </summary>
        public void SetSave()
        {
            // Null entries and blank ids are dropped and duplicates merged, e.g. ReportIDs "R1", "
            // ", "R1", "R2" give ["R1", "R2"].
            _childReportIdsToMap = _childReports != null
                ? _childReports.Where(child => child != null && !string.IsNullOrWhiteSpace(child.ReportID)).Select(child => child.ReportID).Distinct().ToList()
                : new List<string>();

            if (_report != null)
            {
                // Detaching first keeps repeated saves from attaching the handler twice; with no
                // ids to map it stays detached, so the save maps nothing.
                _report.SaveExecuted -= ReportSaveExecuted;
                if (_childReportIdsToMap.Any())
                {
                    _report.SaveExecuted += ReportSaveExecuted;
                }
            }
        }

        private void InitialiseHazOccLookup()
        {
            // Built once, only for a report with a non-blank vessel id, and given the date twelve
            // months before now and the report's ImrId; without a vessel no lookup exists until a
            // vessel change.
            if (_hazOccLookup == null && _report != null && !string.IsNullOrWhiteSpace(_report.VesselId))
            {
                HazOccLookup = new HazOccControlViewModel(NavigationContext, _report.VesselId, DateTime.Now.AddMonths(-12), _report.ImrId, HazOccLookup_SelectedItemChanged);
            }
        }

        private void HazOccLookup_SelectedItemChanged(BaseScrollItem<hazOccLookupWrapper> selectedItem)
        {
            // Items without an entity or with a blank ReportID are ignored, and picking R1 twice
            // adds it only once.
            var child = selectedItem != null ? selectedItem.Entity : null;
            if (child != null && !string.IsNullOrWhiteSpace(child.ReportID) && _childReports != null
                && !_childReports.Any(existing => existing.ReportID == child.ReportID))
            {
                _childReports.Add(child);
                MarkChildReportsChanged();
            }
        }

        private bool CanRemoveChildReport()
        {
            // The command is enabled only while an entry is selected; the selection setter
            // re-queries it on every change.
            return _selectedChildReport != null;
        }

        private void RemoveChildReport()
        {
            if (_selectedChildReport != null && _childReports != null)
            {
                _childReports.Remove(_selectedChildReport);
                // Clearing the selection disables the remove command through the setter.
                SelectedChildReport = null;
                MarkChildReportsChanged();
            }
        }

        private void MarkChildReportsChanged()
        {
            if (_report != null)
            {
                // Marking the report dirty lets the add screen's save, which requires IsDirty,
                // become enabled.
                _report.AddConditionalIsDirty();
            }
            OnChildReportLinked?.Invoke();
            RaiseCommandChanges();
        }

        private void ReportSaveExecuted(object sender, EventArgs<bool> e)
        {
            if (_report != null)
            {
                // The handler is one-shot: it detaches first, so a later save does not map the
                // same children again.
                _report.SaveExecuted -= ReportSaveExecuted;
            }

            // The parent must be the sender and must now carry a non-blank ImrId; otherwise
            // nothing is mapped.
            var parent = sender as IncidentLightViewModel;
            if (parent != null && !string.IsNullOrWhiteSpace(parent.ImrId) && _childReportIdsToMap != null && _childReportIdsToMap.Any())
            {
                // Runs without being awaited on a copy of the snapshot list.
                _ = MapChildReports(parent.ImrId, _childReportIdsToMap.ToList());
            }
        }

        private async Task MapChildReports(string parentReportId, List<string> childReportIds)
        {
            var token = CancellationToken.None;
            var mappedAny = false;
            // A child id equal to the parent id is skipped, so a report is never mapped to itself.
            foreach (var childReportId in childReportIds.Where(id => id != parentReportId))
            {
                UpdateResponse<bool> result = null;
                try
                {
                    // Children are mapped one at a time; a cancellation leaves the result null for
                    // that child and the loop moves on.
                    result = await VMService.DataService.VesselHazoccService.MapParentHazOccReport(childReportId, parentReportId, token);
                }
                catch (OperationCanceledException)
                {
                }

                // E.g. three children where only the second returns OperationSuccess true with
                // Result true still give mappedAny true.
                mappedAny = mappedAny || (result != null && result.OperationSuccess && result.Result);
            }

            if (mappedAny)
            {
                // Sent with payload true under the "RefreshHazOcc" token only when at least one
                // mapping succeeded.
                Messenger.Default.Send<bool>(true, "RefreshHazOcc");
            }
        }

        /// <summary>
        /// Detaches from the report's SaveExecuted before dropping it, so a save that happens after
        /// this tab is gone starts no mapping.
        /// </summary>
        public override void Cleanup()
        {
            if (_report != null)
            {
                _report.SaveExecuted -= ReportSaveExecuted;
                _report = null;
            }

            if (_hazOccLookup != null)
            {
                _hazOccLookup.Cleanup();
                _hazOccLookup = null;
            }

            if (_childReports != null)
            {
                _childReports.Clear();
                _childReports = null;
            }

            _selectedChildReport = null;
            _removeChildReportCommand = null;
            OnChildReportLinked = null;
            base.Cleanup();
        }

        #endregion Methods
    }
}
