/*
 * Loads the flow meter counter readings of one vessel for one log date and shapes them into two
 * bindable collections: one entry per component group and one row per distinct reading parameter.
 * GetFlowMeterCountersInformation resets both collections, fetches the parameters and moves
 * previous-day readings into their own "Previous" group. It then builds the groups and rows and
 * gives each group its values as ParameterValue objects. Each value receives the parent's
 * callback, so edits can update the parent's commands. Cleanup releases both collections and drops
 * the callback.
 */
namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.EngineLogBook.NoonCounter
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using Common.Model.EngineLogBook;
    using Common.Services;
    using Common.Services.Default;
    using Common.ViewModel;
    using Data;
    using DataServices.Shared.Enumerations.Vessel;
    using DataServices.Shared.Enumerations;
    using System;
    using GetELBParameterByGroupIdRequest = EvraTo.Framework.Common.Model.EngineLogBook.GetELBParameterByGroupIdRequest;
    using static EvraTo.Framework.EngineLogBook.ViewModel.Data.Enumerations;
    public class FlowMeterCountersReadingViewModel : BaseViewModel
    {
        #region private fields
        private SpecialisedObservableCollection<Parameter> _flowMeterCountersParameterGroups;
        private SpecialisedObservableCollection<Parameter> _flowMeterCountersParameters;
        /// <summary>
        /// Callback supplied by the owning view model; it is handed to every ParameterValue built
        /// at load time.
        /// </summary>
        private Action _parentRaiseCommandChanges;
        #endregion
        #region public properties
        /// <summary>
        /// Gets or sets the FlowMeter Counters  Parameter  
        /// </summary>
        public SpecialisedObservableCollection<Parameter> FlowMeterCountersParameterGroups
        {
            get => _flowMeterCountersParameterGroups;
            set => Set(() => FlowMeterCountersParameterGroups, ref _flowMeterCountersParameterGroups, value);
        }
        /// <summary>
        /// Gets or sets the FlowMeter Counters  Parameter  
        /// </summary>
        public SpecialisedObservableCollection<Parameter> FlowMeterCountersParameters
        {
            get => _flowMeterCountersParameters;
            set => Set(() => FlowMeterCountersParameters, ref _flowMeterCountersParameters, value);
        }
        #endregion
        #region constructor
        /// <inheritdoc />
        /// <summary>
        /// This constructor just passes the parameter it receives to the parent constructor
        /// It is used for design time purposes
        /// </summary>
        public FlowMeterCountersReadingViewModel() : base(Common.Services.Default.NavigationContext.DesignContext())
        {
        }// use design time constructor
        /// <inheritdoc/>
        /// <summary>
        /// Constructor
        /// </summary>
        /// 
        public FlowMeterCountersReadingViewModel(
          INavigationContext context, Action parentRaiseCommandChanges)
              : base(context)
        {
            // create and configure the View Model variables required using a method call
            Initialise();
            // Stored after Initialise, but only read during a load, so the order here does not
            // matter.
            _parentRaiseCommandChanges = parentRaiseCommandChanges;
        }
        #endregion
        #region Initialise
        /// <summary>
        /// Initialise the View Model variables
        /// </summary>
        private void Initialise()
        {
            FlowMeterCountersParameterGroups = new SpecialisedObservableCollection<Parameter>(NavigationContext);
            FlowMeterCountersParameters = new SpecialisedObservableCollection<Parameter>(NavigationContext);
        }
        #endregion
        public async Task GetFlowMeterCountersInformation(string vesselId, DateTime logDate , CancellationToken cancelToken)
        {
            // Both collections are reset before each load, so calling this again for another
            // vessel or date does not add to the earlier results.
            if (FlowMeterCountersParameters.Any())
            {
                FlowMeterCountersParameters.Reset();
            }
            if (FlowMeterCountersParameterGroups.Any())
            {
                FlowMeterCountersParameterGroups.Reset();
            }
            // The busy flag is raised before the await and lowered at the end, whether or not data
            // arrived.
            AddIsBusy();
            // If the request is cancelled this stays null, the filling block is skipped, and both
            // collections stay empty.
            List<DataServices.Shared.Contracts.Vessel.EngineLogBookParameter> parameters = null;
            try
            {

                parameters = await VMService.DataService.VesselServiceCoreAPI.GetELBParameterByGroupId(new GetELBParameterByGroupIdRequest { VesselId = vesselId, ParameterGroup = EngineLogBookParameterGroups.FLOWMETERCOUNTERS , LogDate= logDate }, cancelToken);


            }
            catch (OperationCanceledException ex)
            {

            }
            if (parameters != null)
            {
                // Previous-day readings of the reading group get their group id and name replaced
                // with "Previous" and are marked auto-calculated. They then form a separate group,
                // and IsReadOnly below makes their values read-only.
                parameters.Where(x => x.IsPreviousDayReading && x.ComponentGroupId.Equals(EnumsHelper.GetKeyValue(EngineLogBookParameterGroups.FLOWMETERCOUNTERSREADING))).ToList().ForEach(x =>
                {
                    x.ComponentGroupId = "Previous";
                    x.ComponentGroupName = "Previous";
                    x.IsAutoCalculated = true;
                    x.ParameterValue = x.ParameterValue;
                });

                // Distinct on the anonymous type compares both fields by value, giving one group
                // per (id, name) pair in order of first appearance, including the "Previous"
                // group.
                FlowMeterCountersParameterGroups.AddRange(parameters.Select(x => new { x.ComponentGroupId, x.ComponentGroupName }).Distinct().Select(x => new Parameter { ComponentParameterId = x.ComponentGroupId, Name = x.ComponentGroupName }).ToList());
                if (!FlowMeterCountersParameters.Any())
                {
                    // Rows come only from parameters still in the reading group, so relabelled
                    // previous-day entries are not counted. Two readings with the same id, name
                    // and unit produce a single row, and rows are sorted by name.
                    FlowMeterCountersParameters.AddRange(parameters
                       .Where(x => x.ComponentGroupId.Equals(EnumsHelper.GetKeyValue(EngineLogBookParameterGroups.FLOWMETERCOUNTERSREADING)))
                       .Select(x => new { x.ParameterId, x.ParameterName, x.MeasurementUnit }).Distinct().OrderBy(x => x.ParameterName)
                       .Select(x => new Parameter { ComponentParameterId = x.ParameterId, Name = x.ParameterName, Unit = x.MeasurementUnit }).ToList());
                }

                // Each group is filled from a copy of the collection.
                FlowMeterCountersParameterGroups.ToList().ForEach(x =>
                {

                    // Values are matched by group id and sorted by parameter name, the same key
                    // used for the rows. CurrentValue is formatted with "0.##": 1234.567 becomes
                    // "1234.57", 12.0 becomes "12", and a null value stays null.
                    x.Values = parameters.Where(y => y.ComponentGroupId.Equals(x.ComponentParameterId)).OrderBy(y => y.ParameterName).Select(y => new ParameterValue(NavigationContext ,_parentRaiseCommandChanges, false)
                    { LogBookDetailId = y.EngineLogBookDetailId, LogBookId = y.EngineLogBookId, CurrentValue = y.ParameterValue?.ToString("0.##"), VesselParameterId = y.ParameterId, EngineLogBookParameterId = y.EngineLogBookParameterId, IsReadOnly = y.IsAutoCalculated, IsLoaded = true,MinimumValue= y.MinimumValue,MaximumValue= y.MaximumValue }).ToList();

                });
            }
            RemoveIsBusy();
        }
        /// <inheritdoc/>
        /// <summary>Cleanup</summary>
        public override void Cleanup()
        {
            // Fields are used directly so that no change notification is raised during teardown,
            // and they are nulled so that a second Cleanup skips them.
            if (_flowMeterCountersParameterGroups != null)
            {
                _flowMeterCountersParameterGroups.Cleanup();
                _flowMeterCountersParameterGroups = null;
            }
            if (_flowMeterCountersParameters != null)
            {
                _flowMeterCountersParameters.Cleanup();
                _flowMeterCountersParameters = null;
            }
            _parentRaiseCommandChanges = null;
            // finally call the parent to nullify the references and call finalize
            base.Cleanup();
        }
    }
}
