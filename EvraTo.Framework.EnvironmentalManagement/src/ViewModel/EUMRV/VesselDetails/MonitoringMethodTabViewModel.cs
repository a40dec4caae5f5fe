/*
 * Loads attribute and emission-factor lookups in parallel, splits the attribute lookup into
 * monitoring-method types and emission-source types, and builds a grid with one row per method and
 * one column per emission source. Saved uncertainty values and ticked engines are then laid over
 * these rows. The initialisation order matters: the split lookup lists must exist before the
 * columns and rows are built, and the columns must exist before the rows that receive them.
 * Validation fails when one emission source is ticked under more than one method. The save methods
 * turn the user's choices back into entity lists, marking unticked saved engines deleted and
 * appending new ticks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV;
using EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using System.Windows.Forms;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV.VesselDetails
{
    public class MonitoringMethodTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// Invoked from RaiseExternalChanges whenever a row reports an uncertainty-level or engine
        /// change, after any revalidation has run.
        /// </summary>
        public System.Action ExternalChanges;
        /// <summary>
        /// Combined result of the attribute lookup call, holding both monitoring-method and
        /// emission-source entries until SeperateAttributeTypes splits them.
        /// </summary>
        private List<EumrvAttributeLookup> _attributeLookup;
        private List<EumrvAttributeLookup> _methodTypeList;
        private List<EumrvAttributeLookup> _emissionSourceTypeList;
        private SpecialisedObservableCollection<MonitoringMethodsViewModel> _monitoringMethods;
        #region public properties

        public SpecialisedObservableCollection<MonitoringMethodsViewModel> MonitoringMethods
        {
            get { return _monitoringMethods; }
            set
            {
                Set(() => MonitoringMethods, ref _monitoringMethods, value);
            }
        }

        private SpecialisedObservableCollection<SeempAttributeLookupViewModel> _emissionFactors;
        public SpecialisedObservableCollection<SeempAttributeLookupViewModel> EmissionFactors
        {
            get { return _emissionFactors; }
            set { Set(() => EmissionFactors, ref _emissionFactors, value); }
        }
        private SpecialisedObservableCollection<EmissionSourceViewModel> _emissionSources;
        public SpecialisedObservableCollection<EmissionSourceViewModel> EmissionSources
        {
            get
            {
                return _emissionSources;
            }
            set
            {
                Set(() => EmissionSources, ref _emissionSources, value);
            }
        }
        private List<EmissionSourceGenericColumn> _columnList;
        public List<EmissionSourceGenericColumn> ColumnList
        {
            get
            {
                return _columnList;
            }
            set
            {
                Set(() => ColumnList, ref _columnList, value);
            }
        }
        private bool _hasHittedSaveButton;
        public bool HasHittedSaveButton
        {
            get { return _hasHittedSaveButton; }
            set { Set(() => HasHittedSaveButton, ref _hasHittedSaveButton, value); }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// OnInitialised is not awaited, so the constructor returns once the lookup calls are in
        /// flight, and MonitoringMethods, EmissionSources and ColumnList stay null until loading
        /// finishes.
        /// </summary>
        public MonitoringMethodTabViewModel(INavigationContext context, List<MonitoringMethods> monitoringMethods, List<EmissionSources> emissionSources) : base(context, "MONITORING METHOD", true)
        {
            OnInitialised(monitoringMethods, emissionSources);
        }

        /// <summary>
        /// Design-time constructor: it uses a design navigation context and loads no data.
        /// </summary>
        public MonitoringMethodTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "MONITORING METHOD", true)
        {
            if (IsInDesignMode)
            {
            }
        }
        #endregion

        #region Create Tab
        public override bool Validate()
        {
            // HasMultipleMethods runs before base validation, so IsTabValid and the duplicate
            // warning are updated even when base validation also fails.
            var isValidationSuccessful = !HasMultipleMethods();
            return base.Validate() && isValidationSuccessful;
        }
        private async Task OnInitialised(List<MonitoringMethods> monitoringMethods, List<EmissionSources> emissionSources)
        {
            // Both lookups must complete first because every later step reads _attributeLookup
            // through the split lists.
            await CallAsyncTasks();
            SeperateAttributeTypes();
            SetColumnList(emissionSources);
            AddMonitoringMethods();
            SetUncertaintyValues(monitoringMethods);
            SetEmissionSources(emissionSources);
        }
        #region Get Data

        /// <summary>
        /// Cancels any earlier load before starting a new one; both lookup calls share the same
        /// fresh token.
        /// </summary>
        private async Task CallAsyncTasks()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            await Task.WhenAll(GetAttributeLookup(token), GetEmissionFactors(token));
        }
        private async Task GetEmissionFactors(CancellationToken token)
        {
            // AddIsBusy is paired with RemoveIsBusy in the finally block, so the busy counter
            // drops even if the call throws or is cancelled.
            AddIsBusy();
            List<SeempAttributeLookup> emissionFactors = null;
            var lookupCodes = new List< SeempAttrbuteLookupCode> { SeempAttrbuteLookupCode.EMISSIONFACTORS };
            try
            {
                emissionFactors = await VMService.DataService.VesselSEEMPService.GetSeempAttributeLookup(lookupCodes, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // On cancellation emissionFactors stays null, so only an empty collection is created;
            // otherwise results are appended to whatever the collection already holds.
            if (EmissionFactors == null)
            {
                EmissionFactors = new SpecialisedObservableCollection<SeempAttributeLookupViewModel>(NavigationContext);
            }
            if (emissionFactors != null && emissionFactors.Any())
            {
                emissionFactors.ForEach(emissionFactor => EmissionFactors.Add(new SeempAttributeLookupViewModel(emissionFactor, NavigationContext)));
            }
        }
        private void SetUncertaintyValues(List<MonitoringMethods> monitoringMethods)
        {
            if (monitoringMethods != null && monitoringMethods.Any())
            {
                foreach (var method in monitoringMethods)
                {
                    // Saved methods are matched to lookup rows by MethodId; a saved method with no
                    // matching row is ignored, and rows with no saved method keep their defaults.
                    var existingMethod = MonitoringMethods.FirstOrDefault(x => x.MethodId == method.MethodId);
                    if (existingMethod != null && existingMethod.Entity != null)
                    {
                        existingMethod.Entity.EmmId = method.EmmId;
                        existingMethod.Entity.UncertaintyLevel = method.UncertaintyLevel;
                    }
                }
            }
        }
        private void SetEmissionSources(List<EmissionSources> emissionSources)
        {
            EmissionSources = new SpecialisedObservableCollection<EmissionSourceViewModel>(NavigationContext);
            // One row per method type, in lookup order, each sharing the same ColumnList so every
            // row shows every emission source.
            foreach (var method in _methodTypeList)
            {
                var newEmissionSource = new EmissionSourceViewModel(NavigationContext, ColumnList) { ExternalChanges = RaiseExternalChanges };
                newEmissionSource.MethodId = method.EalId;
                newEmissionSource.Method = method.EALName;
                if (emissionSources != null && emissionSources.Any(x => x.MethodId == method.EalId))
                {
                    // Passes the ids of all saved emission sources for this method so the row
                    // starts with those engines ticked.
                    newEmissionSource.SetEngines(emissionSources.Where(x => x.MethodId == method.EalId).Select(source => source.EmissionSourceId).ToList());
                }
                EmissionSources.Add(newEmissionSource);
            }
        }
        private void AddMonitoringMethods()
        {
            MonitoringMethods = new SpecialisedObservableCollection<MonitoringMethodsViewModel>(NavigationContext);
            if (_methodTypeList != null && _methodTypeList.Any())
            {
                foreach (var method in _methodTypeList)
                {
                    // Each row starts from a new entity holding only the MethodId;
                    // SetUncertaintyValues later copies the saved EmmId and uncertainty level onto
                    // it.
                    MonitoringMethods.Add(new MonitoringMethodsViewModel(new MonitoringMethods { MethodId = method.EalId }, NavigationContext) { MethodName = method.EALName, Description = method.EALDescription, UncertaintyLevelChanged = RaiseExternalChanges });
                }
            }
        }
        /// <summary>
        /// Merges the grid state into the caller's list in place. Example: saved for method M are
        /// engines A and B, and the user ticks A and C; B is marked IsDeleted, A is left alone, and
        /// a new record for C is appended.
        /// </summary>
        public void SaveEmissionSources(List<EmissionSources> emissionSourceDetails)
        {
            if (EmissionSources == null || !EmissionSources.Any())
            {
                return;
            }
            foreach (var source in EmissionSources)
            {
                var selectedEngines = (source.Columns != null && source.Columns.Any()) ? source.Columns.Where(x => x.HasEngine).Select(y => y.EngineId).ToList() : new List<string>();
                var savedEngines = new List<string>();
                if (emissionSourceDetails != null && emissionSourceDetails.Any(method => method.MethodId == source.MethodId))
                {
                    savedEngines = emissionSourceDetails.Where(method => method.MethodId == source.MethodId).Select(engine => engine.EmissionSourceId).ToList();
                }
                if (savedEngines.Any())
                {
                    foreach (var savedEngine in savedEngines)
                    {
                        // A saved engine that is no longer ticked is flagged rather than removed,
                        // so the caller's record keeps its identity for the delete.
                        if (!selectedEngines.Any(selectedEngine => selectedEngine == savedEngine))
                        {
                            var emissionSource = emissionSourceDetails.FirstOrDefault(method => method.MethodId == source.MethodId && method.EmissionSourceId == savedEngine);
                            emissionSource.IsDeleted = true;
                        }
                    }
                }
                if (selectedEngines.Any())
                {
                    foreach (var selectedEngine in selectedEngines)
                    {
                        // Deleted records are excluded here, so re-ticking an engine that was
                        // flagged above appends a new record instead of clearing the flag. Nothing
                        // is appended when emissionSourceDetails is null.
                        if (emissionSourceDetails != null && !emissionSourceDetails.Any(method => method.MethodId == source.MethodId && method.EmissionSourceId == selectedEngine && !method.IsDeleted))
                        {
                            emissionSourceDetails.Add(new EmissionSources { EmissionSourceId = selectedEngine, MethodId = source.MethodId });
                        }
                    }
                }

            }
        }
        /// <summary>
        /// Returns true when the same engine is ticked in more than one method row. Example: rows
        /// M1 and M2 both tick engine A, so A's group has two entries, IsTabValid becomes false and
        /// the warning is shown. With no rows the tab is valid.
        /// </summary>
        private bool HasMultipleMethods()
        {
            if (EmissionSources == null || !EmissionSources.Any())
            {
                IsTabValid = true;
                return false;
            }
            var selectedEngines = new List<string>();
            foreach (var source in EmissionSources)
            {
                if (source.Columns != null && source.Columns.Any())
                {
                    // Collects ticked engine ids across all rows; duplicates within this list can
                    // only come from different rows, since each row has one column per engine.
                    source.Columns.Where(column => column.HasEngine).ToList().ForEach(column => selectedEngines.Add(column.EngineId));
                }
            }
            IsTabValid = !selectedEngines.GroupBy(engine => engine).Any(engine => engine.Count() > 1);
            if (!IsTabValid)
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, MessageBoxButtons.OK, "Multiple methods selected.");
            }
            return !IsTabValid;
        }
        #endregion
        private void SeperateAttributeTypes()
        {
            if (_attributeLookup!=null && _attributeLookup.Any())
            {
                // Entries are told apart by comparing their lookup code with the description text
                // of the matching EumrvAttributeEnum value.
                _methodTypeList = (from attribute in _attributeLookup where attribute.EalLookupCode == EnumsHelper.GetDescription(EumrvAttributeEnum.MonitoringMethods) select attribute).ToList();
                _emissionSourceTypeList = (from attribute in _attributeLookup where attribute.EalLookupCode == EnumsHelper.GetDescription(EumrvAttributeEnum.EmissionSources) select attribute).ToList();
            }
        }
        #region Special Columns
        /// <summary>
        /// Builds one column per emission-source type, keyed by its EalId as EngineId, with fixed
        /// template and style names used by the grid.
        /// </summary>
        private void SetColumnList(List<EmissionSources> emissionSources)
        {
            ColumnList = new List<EmissionSourceGenericColumn>();
            foreach (var attribute in _emissionSourceTypeList)
            {
                EmissionSourceGenericColumn newColumn = new EmissionSourceGenericColumn(NavigationContext) { Header = attribute.EALName, EngineId = attribute.EalId, ContentTemplate = "GenericEmissionSourceCellTemplate", CellStyle= "GridViewCellZeroPaddingStyle" };
                // If a saved record exists for this engine, the column takes MethodId and EasId
                // from the first such record.
                if (emissionSources != null && emissionSources.Any(source => source.EmissionSourceId == newColumn.EngineId))
                {
                    var engine = emissionSources.FirstOrDefault(x => x.EmissionSourceId == newColumn.EngineId);
                    newColumn.MethodId = engine.MethodId;
                    newColumn.EasId = engine.EasId;
                }
                ColumnList.Add(newColumn);
            }
        }
        #endregion
        #region async tasks
        private async Task GetAttributeLookup(CancellationToken token)
        {
            AddIsBusy();
            // One call fetches both attribute kinds; SeperateAttributeTypes splits them
            // afterwards.
            List<EumrvAttributeEnum> methodTypes = new List<EumrvAttributeEnum>
            {
                EumrvAttributeEnum.EmissionSources,
                EumrvAttributeEnum.MonitoringMethods
            };
            try
            {
                // On cancellation _attributeLookup keeps its previous value, which is null on
                // first load.
                _attributeLookup = await VMService.DataService.VesselEUMRVService.GetEUMRVAttributeLookup(methodTypes, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        #endregion

        /// <summary>
        /// Once save has been pressed, every change revalidates so the duplicate-method warning and
        /// IsTabValid follow the user's edits; before that, changes only notify the listener.
        /// </summary>
        private void RaiseExternalChanges()
        {
            if (HasHittedSaveButton)
            {
                Validate();
            }
            ExternalChanges?.Invoke();
        }

        #endregion

        /// <summary>
        /// True when any method row reports IsDirty or any emission-source row reports changed
        /// engines; null collections count as clean.
        /// </summary>
        public bool IsTabDirty()
        {
            return ((MonitoringMethods != null && MonitoringMethods.Any(method => method.IsDirty == true))
                || (EmissionSources != null && EmissionSources.Any(emissionSource => emissionSource.HasEngineChanged())));
        }

        /// <summary>
        /// Returns the Entity of every row in grid order, or an empty list when rows are not
        /// loaded; engine choices are saved separately through SaveEmissionSources.
        /// </summary>
        public List<MonitoringMethods> SaveMonitoringMethods()
        {
            var monitoringMethods = new List<MonitoringMethods>();
            if (_monitoringMethods != null && _monitoringMethods.Any())
            {
                _monitoringMethods.ToList().ForEach(method => monitoringMethods.Add(method.Entity));
            }
            return monitoringMethods;
        }

        /// <summary>
        /// Cleans up each owned collection and column, clears the lookup lists and drops the
        /// ExternalChanges listener before base cleanup, so a torn-down tab does not call back into
        /// its owner.
        /// </summary>
        public override void Cleanup()
        {
            if (_emissionFactors != null)
            {
                _emissionFactors.Cleanup();
                _emissionFactors = null;
            }
            if(_emissionSources != null)
            {
                _emissionSources.Cleanup();
                _emissionSources = null;
            }
            if (_attributeLookup != null)
            {
                _attributeLookup.Clear();
                _attributeLookup = null;
            }
            if (_columnList != null)
            {
                if (_columnList.Any())
                {
                    _columnList.ForEach(column => column.Cleanup());
                }
                _columnList.Clear();
                _columnList = null;
            }
            if (_emissionSourceTypeList!= null)
            {
                _emissionSourceTypeList.Clear();
                _emissionSourceTypeList = null;
            }
            if (_methodTypeList != null)
            {
                _methodTypeList.Clear();
                _methodTypeList = null;
            }
            if (_monitoringMethods != null)
            {
                _monitoringMethods.Cleanup();
                _monitoringMethods = null;
            }
            ExternalChanges = null;
            base.Cleanup();
        }
    }
}
