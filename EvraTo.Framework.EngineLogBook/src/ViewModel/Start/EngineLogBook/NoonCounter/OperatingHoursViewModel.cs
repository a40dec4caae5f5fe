/*
 * Loads the operating-hours parameters for a vessel and log date through the vessel data service
 * and shapes them into two bound collections: column groups, each holding one value per parameter,
 * and row parameters. Groups come from the distinct component groups in the response. Previous-day
 * readings of the main-engine running-hours group are moved into a "Previous" group, and a
 * read-only "Today" group is inserted at position 1. Today's values are recomputed as total minus
 * previous, clamped at zero, after every load and whenever an editable value changes, and the
 * parent's command refresh is then invoked. SetData must set IsActive to true before a load does
 * anything, and Cleanup releases both collections and the parent callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.EngineLogBook;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EngineLogBook.ViewModel.Data;
using static EvraTo.Framework.EngineLogBook.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.EngineLogBook.NoonCounter
{
    /// <summary>
    /// ViewModel for Operating Hours Panel
    /// </summary>
    public class OperatingHoursViewModel : BaseViewModel
    {
        #region Private members

        /// <summary>
        /// Gates GetOperatingHoursInformation: while false, a load returns at once without
        /// clearing, fetching or raising the busy state.
        /// </summary>
        private bool _isActive;
        private string _headerName = "Operating Hours";

        /// <summary>
        /// Column groups. ComponentParameterId holds a service group id, "Today" or "Previous", and
        /// Values holds one cell per row parameter, ordered by parameter name.
        /// </summary>
        private SpecialisedObservableCollection<Parameter> _operatingHoursParameterGroups;
        /// <summary>
        /// Row parameters, taken only from the main-engine running-hours group, distinct by id,
        /// name and unit, and sorted by name so they line up with each group's Values.
        /// </summary>
        private SpecialisedObservableCollection<Parameter> _operatingHoursParameters;
        /// <summary>
        /// Parent callback that refreshes the parent's command state. Today cells call it directly,
        /// and edits to other cells reach it through CalculateFieldsAndRaiseCommandChanges.
        /// </summary>
        private Action _parentRaiseCommandChanges;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets a value indicating whether this instance is active.
        /// </summary>
        public bool IsActive
        {
            get => _isActive;

            set => Set(() => IsActive, ref _isActive, value);
        }

        /// <summary>
        /// Gets or sets the name of the header.
        /// </summary>
        /// <value>
        /// The name of the header.
        /// </value>
        public string HeaderName
        {
            get => _headerName;

            set => Set(() => HeaderName, ref _headerName, value);
        }

        /// <summary>
        /// Gets or sets the operating hours parameter groups.
        /// </summary>
        /// <value>
        /// The operating hours parameter groups.
        /// </value>
        public SpecialisedObservableCollection<Parameter> OperatingHoursParameterGroups
        {
            get => _operatingHoursParameterGroups;
            set => Set(() => OperatingHoursParameterGroups, ref _operatingHoursParameterGroups, value);
        }

        /// <summary>
        /// Gets or sets the operating hours parameters.
        /// </summary>
        /// <value>
        /// The operating hours parameters.
        /// </value>
        public SpecialisedObservableCollection<Parameter> OperatingHoursParameters
        {
            get => _operatingHoursParameters;

            set => Set(() => OperatingHoursParameters, ref _operatingHoursParameters, value);
        }


        #endregion

        #region Constructor

        public OperatingHoursViewModel(INavigationContext navigationContext, Action parentRaiseCommandChanges)
            : base(navigationContext)
        {
            // Creates both empty collections so the Any() checks in a load never meet null, until
            // Cleanup clears them.
            this.Initialise();
            this._parentRaiseCommandChanges = parentRaiseCommandChanges;
        }
        #endregion

        private void Initialise()
        {
            OperatingHoursParameterGroups = new SpecialisedObservableCollection<Parameter>(NavigationContext);
            OperatingHoursParameters = new SpecialisedObservableCollection<Parameter>(NavigationContext);
        }

        /// <summary>
        /// Gets the operating hours information.
        /// </summary>
        /// <param name="vesselId">The vessel identifier.</param>
        /// <param name="logDate">The log date.</param>
        /// <param name="cancelToken">The cancel token.</param>
        public async Task GetOperatingHoursInformation(string vesselId, System.DateTime logDate,
            CancellationToken cancelToken)
        {
            if (!this.IsActive) { return; }

            // Existing rows and groups are reset first so a reload for another date does not mix
            // with earlier results.
            if (OperatingHoursParameters.Any()) { OperatingHoursParameters.Reset(); }

            if (OperatingHoursParameterGroups.Any()) { OperatingHoursParameterGroups.Reset(); }

            AddIsBusy();

            List<EngineLogBookParameter> parameters = null;
            try
            {
                parameters = await VMService.DataService.VesselServiceCoreAPI.GetELBParameterByGroupId(
                    new GetELBParameterByGroupIdRequest()
                    {
                        VesselId = vesselId,
                        ParameterGroup = EngineLogBookParameterGroups.OperatingHours,
                        LogDate = logDate
                    }, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }

            // When the call was cancelled, parameters stays null, nothing is added, and execution
            // still falls through to SetCalculatedFields and RemoveIsBusy.
            if (parameters != null)
            {
                // This must run before grouping so that previous-day main-engine readings form
                // their own "Previous" column. IsAutoCalculated later becomes IsReadOnly, and a
                // null value becomes 0 so the subtraction in SetCalculatedFields has a number to
                // parse.
                parameters.Where(x =>
                        x.IsPreviousDayReading && x.ComponentGroupId.Equals(EngineLogBookParameterGroups.MainEngineRunningHours.GetKeyValue()))
                    .ToList()
                    .ForEach(x =>
                    {
                        x.ComponentGroupId = "Previous";
                        x.ComponentGroupName = "Previous";
                        x.IsAutoCalculated = true;
                        x.ParameterValue = x.ParameterValue ?? 0;
                    });

                // Distinct on the anonymous type compares id and name by value, giving one group
                // per pair in order of first appearance.
                OperatingHoursParameterGroups.AddRange(parameters.Select(x => new
                {
                    x.ComponentGroupId,
                    x.ComponentGroupName
                }).Distinct().Select(x => new Parameter()
                {
                    ComponentParameterId = x.ComponentGroupId,
                    Name = x.ComponentGroupName,
                }).ToList());

                if (OperatingHoursParameterGroups.Any())
                {
                    // Example: groups [Total, Previous] become [Total, Today, Previous]. The Any()
                    // guard matters because Insert at index 1 into an empty list is out of range.
                    OperatingHoursParameterGroups.Insert(1, new Parameter()
                    {
                        ComponentParameterId = "Today",
                        Name = "Today",
                    });
                }

                // Rows are only built when the collection is empty at this point.
                if (!OperatingHoursParameters.Any())
                {
                    // Previous-day rows were relabeled above, so only current-day readings of the
                    // main-engine group define the rows.
                    OperatingHoursParameters.AddRange(parameters
                        .Where(x => x.ComponentGroupId.Equals(EngineLogBookParameterGroups.MainEngineRunningHours.GetKeyValue()))
                        .Select(x => new
                        {
                            x.ParameterId,
                            x.ParameterName,
                            x.MeasurementUnit
                        }).Distinct().OrderBy(x => x.ParameterName).Select(x =>
                            new Parameter()
                            {
                                ComponentParameterId = x.ParameterId,
                                Name = x.ParameterName,
                                Unit =  x.MeasurementUnit
                            })
                        .ToList());
                }

                OperatingHoursParameterGroups.ToList().ForEach(x =>
                {
                    if (x.ComponentParameterId == "Today")
                    {
                        // Today cells carry only ids and are read-only; their CurrentValue is
                        // filled by SetCalculatedFields. Sorting by name keeps each cell aligned
                        // with its row.
                        x.Values = parameters.Where(y =>
                            !y.IsPreviousDayReading &&
                            y.ComponentGroupId.Equals(EngineLogBookParameterGroups.MainEngineRunningHours.GetKeyValue())).OrderBy(y => y.ParameterName).Select(y => new ParameterValue(this.NavigationContext, this._parentRaiseCommandChanges, false) { VesselParameterId = y.ParameterId, EngineLogBookParameterId = y.EngineLogBookParameterId, IsReadOnly = true }).ToList();
                    }
                    else
                    {
                        // Stored values are shown with at most two decimals, for example 7 as "7"
                        // and 1234.567 as "1234.57". Editing a cell recomputes Today before
                        // notifying the parent, and auto-calculated values, including "Previous",
                        // are read-only.
                        x.Values = parameters.Where(y => y.ComponentGroupId.Equals(x.ComponentParameterId)).OrderBy(y => y.ParameterName).Select(
                            y => new ParameterValue(this.NavigationContext, this.CalculateFieldsAndRaiseCommandChanges, false)
                            {
                                LogBookDetailId = y.EngineLogBookDetailId,
                                LogBookId = y.EngineLogBookId,
                                CurrentValue = y.ParameterValue?.ToString("0.##"),
                                VesselParameterId = y.ParameterId,
                                EngineLogBookParameterId = y.EngineLogBookParameterId,
                                IsReadOnly = y.IsAutoCalculated,
                                IsLoaded = true,
                                MinimumValue = y.MinimumValue,
                                MaximumValue = y.MaximumValue
                            }).ToList();
                    }
                });
            }

            // Runs even after a cancelled or empty load. In that case the groups are missing and
            // no value changes.
            SetCalculatedFields();
            RemoveIsBusy();
        }

        /// <summary>
        /// Change handler for editable cells. Recalculating first means the parent sees the updated
        /// Today values when it re-evaluates its commands.
        /// </summary>
        private void CalculateFieldsAndRaiseCommandChanges()
        {
            SetCalculatedFields();
            _parentRaiseCommandChanges?.Invoke();
        }

        /// <summary>
        /// Sets the calculated fields.
        /// </summary>
        private void SetCalculatedFields()
        {
            // A single out variable serves both parses, which works because each result is
            // consumed before the next parse overwrites it.
            decimal tempDecimal;
            
            var operatingHoursgroup =
                OperatingHoursParameterGroups.Where(x => x.ComponentParameterId.Equals("Today"))
                    .FirstOrDefault();
            var operatingHoursTotalgroup =
                OperatingHoursParameterGroups.Where(x => x.ComponentParameterId.Equals(EngineLogBookParameterGroups.MainEngineRunningHours.GetKeyValue()))
                    .FirstOrDefault();
            var operatingHoursPreviousgroup =
               OperatingHoursParameterGroups.Where(x => x.ComponentParameterId.Equals("Previous"))
                    .FirstOrDefault();

            // All three groups are required; if any is missing, the Today values are left
            // untouched.
            if (operatingHoursTotalgroup != null && operatingHoursgroup != null && operatingHoursPreviousgroup != null)
            {
                operatingHoursgroup.Values.ForEach(x =>
                {
                    // Cells are matched across groups by VesselParameterId, and a missing or
                    // unparsable value counts as zero. Example: total "1520.5" and previous "1500"
                    // give 20.5; an empty total and previous "1500" give -1500.
                    var op = ((decimal.TryParse(operatingHoursTotalgroup.Values.Where(y => y.VesselParameterId == x.VesselParameterId).FirstOrDefault()?.CurrentValue, out tempDecimal)
                   ? tempDecimal : decimal.Zero) - (decimal.TryParse(operatingHoursPreviousgroup.Values.Where(y => y.VesselParameterId == x.VesselParameterId).FirstOrDefault()?.CurrentValue, out tempDecimal)
                      ? tempDecimal : decimal.Zero));

                    // Negative results are shown as "0". Parsing and formatting both use the
                    // current culture.
                    x.CurrentValue =
                        (op > decimal.Zero ? op : decimal.Zero).ToString();
                });
            }
        }

        /// <summary>
        /// Sets the data.
        /// </summary>
        /// <param name="isActive">if set to <c>true</c> [is active].</param>
        /// <param name="headerName">Name of the header.</param>
        public void SetData(bool isActive, string headerName = "Operating Hours")
        {
            // Must be called with true before GetOperatingHoursInformation will load anything.
            IsActive = isActive;
            HeaderName = headerName;
        }

        /// <summary>
        /// Fields are cleared directly, bypassing Set, so no change notification is raised, and
        /// both collection properties return null afterwards.
        /// </summary>
        public override void Cleanup()
        {
            if (_operatingHoursParameterGroups != null)
            {
                _operatingHoursParameterGroups.Cleanup();
                _operatingHoursParameterGroups = null;
            }

            if (_operatingHoursParameters != null)
            {
                _operatingHoursParameters.Cleanup();
                _operatingHoursParameters = null;
            }

            _parentRaiseCommandChanges = null;

            base.Cleanup();
        }
    }
}
