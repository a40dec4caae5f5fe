/*
 * Wraps a sea passage activity record for display. Distance, speed and fuel totals read and write
 * the entity directly, while the fresh-water, lube-oil and LNG totals live only in the view model.
 * OnInitialised zeroes those totals. When the entity has detail records, it calls SetColumnList,
 * which builds read-only grid column definitions from the fuel types found in the records and then
 * calls SetActivityDetailsList. That method wraps each record in a detail view model sharing those
 * columns and sums the per-record quantities. Last, OnInitialised derives AverageSpeed from
 * TotalDistance and the TotalTime text, and Cleanup releases the collections before the base
 * cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Contracts.Custom.VoyageReporting.Interfaces;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.VoyageReporting;
using EvraTo.Framework.Common.Module.ViewModelBase.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.DataServiceContracts.Custom.VoyageReporting;
 
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class SeaPassageActivityViewModel : BaseEntityWrapper<SeaPassageActivity>
    {
        #region Fields
 
        private SpecialisedObservableCollection<SeaPassageReportDetailsViewModel> _activityDetails;
        private bool _isVesselLoadedFlag;
        private float? _totalFreshWaterConsumptionDomestic;
        private float? _totalFreshWaterConsumptionTechnial;
        private float? _totalLubeOilConsumptionClo;
        private float? _totalLubeOilConsumptionCrankCase;
        private float? _totalLubeOilConsumptionAux;
        private float? _totalGeneralLubOilConsumption;
        private decimal? _totalOtherConsumption;
        private float? _totalLNG;
        private float? _totalLngCargo;
        private bool _isError;
        private SpecialisedObservableCollection<BunkeringFuelAdditionalColumn> _additionalColumns;
        private bool _isColumnLoaded;
        private string _vesselId;
        private string _totalBreakInTime;
        private SpecialisedObservableCollection<SeaPassageReportDetailsViewModel> _events;
 
        #endregion Fields
 
        #region Wrapped Property Accessors 
 
 
        /// <summary>
        /// Each wrapped accessor below follows one pattern: with no Entity the setter does nothing;
        /// a changed value is written to the entity and flags the wrapper dirty through
        /// AddConditionalIsDirty; and a change notification is raised even when the value was
        /// unchanged. Equals on two nulls is true, so setting null over null marks nothing dirty.
        /// </summary>
        public float? TotalDistance
        {
            get { return Entity?.TotalDistance; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalDistance, value))
                    {
                        Entity.TotalDistance = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalDistance);
                }
            }
        }
 
        /// <summary>
        /// Besides direct assignment, OnInitialised sets this from distance over time through this
        /// same setter, so a derived speed that differs from the stored one also marks the wrapper
        /// dirty.
        /// </summary>
        public float? AverageSpeed
        {
            get { return Entity?.AverageSpeed; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AverageSpeed, value))
                    {
                        Entity.AverageSpeed = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AverageSpeed);
                }
            }
        }
 
        public float? TotalFo
        {
            get { return Entity?.TotalFo; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalFo, value))
                    {
                        Entity.TotalFo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalFo);
                }
            }
        }
        public float? TotalLsfo
        {
            get { return Entity?.TotalLsfo; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalLsfo, value))
                    {
                        Entity.TotalLsfo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalLsfo);
                }
            }
        }
        public float? TotalDo
        {
            get { return Entity?.TotalDo; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalDo, value))
                    {
                        Entity.TotalDo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalDo);
                }
            }
        }
 
        public float? TotalGo
        {
            get { return Entity?.TotalGo; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalGo, value))
                    {
                        Entity.TotalGo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalGo);
                }
            }
        }
        #endregion Wrapped Property Accessors
 
        #region Private Methods
 
        private void OnInitialised()
        {
            // The totals start at zero because SetActivityDetailsList adds onto their current
            // values: a null start would keep a nullable sum null, and a leftover total would be
            // counted twice. _totalOtherConsumption is not part of this reset.
            TotalLngCargo = TotalLNG = TotalFreshWaterConsumptionDomestic = TotalFreshWaterConsumptionTechnial = TotalLubeOilConsumptionClo = TotalLubeOilConsumptionCrankCase = TotalLubeOilConsumptionAux = TotalGeneralLubOilConsumption = 0;
            if (Entity != null)
            {
                // Columns and detail rows are built only when there is at least one detail record;
                // otherwise ActivityDetails and AdditionalColumns keep whatever they already held.
                if (Entity.ActivityDetails != null && Entity.ActivityDetails.Any())
                {
                    SetColumnList(Entity.ActivityDetails);
                }
            }
            // The length check guarantees two characters after the colon, which the two-character
            // Substring below needs in order not to throw.
            if (Entity?.TotalDistance != null && !string.IsNullOrWhiteSpace(Entity?.TotalTime)
                && Entity.TotalTime.IndexOf(":") >= 0 && Entity.TotalTime.Length >= Entity.TotalTime.IndexOf(":") + 3)
            {
                // TotalTime is read as hours, a colon, then exactly two minute digits, so "36:45"
                // gives 36 + 45/60 = 36.75 hours. A value with no colon or a one-digit minute is
                // skipped; non-numeric text throws here.
                var iD = Entity.TotalTime.IndexOf(":");
                var hr = Entity.TotalTime.Substring(0, iD);
                var min = Entity.TotalTime.Substring(iD + 1, 2);
 
                var totalHr = Convert.ToInt32(hr);
                var totalMin = Convert.ToInt32(min);
 
                // Dividing by 60.00f keeps the minutes fractional, where integer division would
                // turn 45 minutes into 0. Minutes above 59 are not rejected, so "1:90" reads as
                // 2.5 hours.
                var hour = totalHr + (totalMin / 60.00f);
 
                // A zero or negative duration such as "00:00" leaves AverageSpeed untouched
                // instead of dividing by zero. Example: TotalDistance 441 over "36:45" gives 441 /
                // 36.75 = 12.
                if (hour > 0)
                {
                    var speed = Entity.TotalDistance / hour;
                    AverageSpeed = speed;
                }
            }
        }
        
 
        /// <summary>
        /// Scans every detail record's FuelConsumptions for two kinds of entry. Entries whose
        /// AttributeType equals the key for the Consumption category go to fuels, and entries
        /// matching the key for the TotalROB value go to totalRobFuels. In each list, a RobType
        /// already collected from an earlier record is skipped, so columns follow the first
        /// appearance of each fuel type.
        /// </summary>
        private void SetColumnList(List<SeaPassageReportDetails> result)
        {
            var fuels = new List<PortEventAttributeData>();
            var totalRobFuels = new List<PortEventAttributeData>();
            result.ToList().ForEach(x =>
            {
                if (x.FuelConsumptions != null && x.FuelConsumptions.Any(a => a.AttributeType == EnumsHelper.GetKeyValue<ConsumptionCategoryAttribute>(ConsumptionCategoryAttribute.Consumption)))
                    fuels.AddRange(x.FuelConsumptions.Where(a => a.AttributeType == EnumsHelper.GetKeyValue<ConsumptionCategoryAttribute>(ConsumptionCategoryAttribute.Consumption) && !fuels.Select(fuel => fuel.RobType).Contains(a.RobType)));
                if (x.FuelConsumptions != null && x.FuelConsumptions.Any(a => a.AttributeType == EnumsHelper.GetKeyValue<ConsumptionCategoryAttribute>((int)FuelDischargeCategoryAttribute.TotalROB)))
                    totalRobFuels.AddRange(x.FuelConsumptions.Where(a => a.AttributeType == EnumsHelper.GetKeyValue<ConsumptionCategoryAttribute>((int)FuelDischargeCategoryAttribute.TotalROB) && !totalRobFuels.Select(fuel => fuel.RobType).Contains(a.RobType)));
            });
 
 
 
 
            if (fuels != null)
            {
                // One consumption column per collected fuel type; Identifier and PlkId both carry
                // the RobType, and a blank RobTypeName yields an empty header. VesselId is copied
                // from _vesselId at this moment, so changing VesselId later does not reach columns
                // already built.
                AdditionalColumns = new SpecialisedObservableCollection<BunkeringFuelAdditionalColumn>(
                    NavigationContext, fuels.Select(x => new BunkeringFuelAdditionalColumn(NavigationContext)
                    {
                        VesselId = _vesselId,
                        Identifier = x.RobType,
                        PlkId = x.RobType,
                        PlkDescription = x.RobTypeName,
                        PlkName = x.RobTypeName,
                        Header = !string.IsNullOrWhiteSpace(x.RobTypeName) ? x.RobTypeName : string.Empty,
                        ContentTemplate = "BunkeringFuelAdditionalColumnCellValueTemplate",
                        HeaderGroupName = "ConsumptionGroup",
                        HeaderGroupText = "CONSUMPTION (mt)",
                        HeaderGroupNameWrapping = TextWrapping.Wrap,
                        HeaderStyle = "ConsumptionHeaderStyle",
                        FooterStyle = "GridViewDataColumnFooterDataStyle",
                        MaxWidth = 80,
                        MinWidth = 60,
                        FooterValue = "0",
                        IsReadOnly = true
                    }));
            }
 
            if (AdditionalColumns == null)
            {
                AdditionalColumns = new SpecialisedObservableCollection<BunkeringFuelAdditionalColumn>(NavigationContext);
            }
 
            if (totalRobFuels != null && AdditionalColumns != null)
            {
                // ROB columns are appended after the consumption columns under their own header
                // group. A fuel type present in both lists gets one column in each group, both
                // with the same Identifier.
                AdditionalColumns.AddRange(totalRobFuels.Select(x => new BunkeringFuelAdditionalColumn(NavigationContext)
                {
                    VesselId = _vesselId,
                    Identifier = x.RobType,
                    PlkId = x.RobType,
                    PlkDescription = x.RobTypeName,
                    PlkName = x.RobTypeName,
                    Header = !string.IsNullOrWhiteSpace(x.RobTypeName) ? x.RobTypeName : string.Empty,
                    ContentTemplate = "BunkeringFuelAdditionalColumnCellValueTemplate",
                    HeaderGroupName = "ROBGroup",
                    HeaderGroupText = "ROB (mt)",
                    HeaderGroupNameWrapping = TextWrapping.Wrap,
                    HeaderStyle = "ConsumptionHeaderStyle",
                    FooterStyle = "GridViewDataColumnFooterDataStyle",
                    MaxWidth = 80,
                    MinWidth = 60,
                    FooterValue = "0",
                    IsReadOnly = true
                }));
            }
            // Detail rows are built only after the columns exist, since each
            // SeaPassageReportDetailsViewModel is handed this AdditionalColumns collection.
            SetActivityDetailsList();
        }
 
 
       
 
 
        private void SetActivityDetailsList()
        {
            if (Entity != null && Entity.ActivityDetails != null && Entity.ActivityDetails.Any())
            {
                // Rows are ordered newest Date first, with ties broken by SeaPostionActivityId,
                // also descending. The sort applies to the wrapped view models;
                // Entity.ActivityDetails keeps its own order.
                ActivityDetails =
                    new SpecialisedObservableCollection<SeaPassageReportDetailsViewModel>(
                             Entity.ActivityDetails.Select(x => new SeaPassageReportDetailsViewModel(x, NavigationContext,AdditionalColumns)).
                             OrderByDescending(y => y.Date).ThenByDescending(a => a.SeaPostionActivityId).ToList());
            }
            else
            {
                ActivityDetails = new SpecialisedObservableCollection<SeaPassageReportDetailsViewModel>(NavigationContext);
            }
            // Sums run over the rows and add onto whatever the totals already hold, which is why
            // OnInitialised zeroes them first.
            if (ActivityDetails != null && ActivityDetails.Any())
            {
                ActivityDetails.ToList().ForEach(x =>
                {
                    // An entry holding null for a quantity adds nothing to that total.
                    TotalLNG = TotalLNG + x.LNG;
                    // Lifted float? addition yields null when either side is null. So for LNG, LNG
                    // cargo and the two fresh-water totals, one row with a null value turns that
                    // total null for the rest of the loop.
                    TotalLngCargo = TotalLngCargo + x.LNGCargo;
                    TotalFreshWaterConsumptionDomestic = TotalFreshWaterConsumptionDomestic + x.FreshWaterConsumptionDomestic;
                    TotalFreshWaterConsumptionTechnial = TotalFreshWaterConsumptionTechnial + x.FreshWaterConsumptionTechnial;
                    // The lube-oil sums substitute 0 for a missing value, so a row without a
                    // figure leaves these four totals unchanged.
                    TotalLubeOilConsumptionClo = TotalLubeOilConsumptionClo + (x.CloLubOilConsumption ?? 0);
                    TotalLubeOilConsumptionCrankCase = TotalLubeOilConsumptionCrankCase + (x.CrankLubOilConsumption ?? 0);
                    TotalLubeOilConsumptionAux = TotalLubeOilConsumptionAux + (x.AuxLubOilConsumption ?? 0);
                    TotalGeneralLubOilConsumption = TotalGeneralLubOilConsumption + (x.GeneralLubOilConsumption ?? 0);
                });
            }
        }
 
        
 
        #endregion Private Methods
 
        #region Clean up
 
        /// <summary>
        /// ActivityDetails and AdditionalColumns each get their own Cleanup call, while Events is
        /// only emptied. Each property is then set to null, which raises a change notification, and
        /// the base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (ActivityDetails != null)
            {
                ActivityDetails.Cleanup();
                ActivityDetails = null;
            }
 
            if(Events!=null)
            {
                Events.Clear();
                Events = null;
            }
 
            if (AdditionalColumns != null)
            {
                AdditionalColumns.Cleanup();
                AdditionalColumns = null;
            }
            base.Cleanup();
        }
        #endregion Clean up

        /// <summary>
        /// SetActivityDetailsList replaces this collection wholesale instead of editing it in
        /// place, so listeners see one change notification per rebuild.
        /// </summary>
        public SpecialisedObservableCollection<SeaPassageReportDetailsViewModel> ActivityDetails
        {
            get { return _activityDetails; }
            set
            {
                _activityDetails = value;
                RaisePropertyChanged(() => ActivityDetails);
            }
        }

        /// <summary>
        /// These totals are derived sums and are not stored on the entity. Unlike the wrapped
        /// accessors, their setters never mark the wrapper dirty and always raise a notification.
        /// </summary>
        public float? TotalFreshWaterConsumptionDomestic
        {
            get { return _totalFreshWaterConsumptionDomestic; }
            set
            {
                _totalFreshWaterConsumptionDomestic = value;
                RaisePropertyChanged(() => TotalFreshWaterConsumptionDomestic);
            }
        }

        public float? TotalFreshWaterConsumptionTechnial
        {
            get { return _totalFreshWaterConsumptionTechnial; }
            set
            {
                _totalFreshWaterConsumptionTechnial = value;
                RaisePropertyChanged(() => TotalFreshWaterConsumptionTechnial);
            }
        }

        public float? TotalLubeOilConsumptionClo
        {
            get { return _totalLubeOilConsumptionClo; }
            set
            {
                _totalLubeOilConsumptionClo = value;
                RaisePropertyChanged(() => TotalLubeOilConsumptionClo);
            }
        }

        public float? TotalLubeOilConsumptionCrankCase
        {
            get { return _totalLubeOilConsumptionCrankCase; }
            set
            {
                _totalLubeOilConsumptionCrankCase = value;
                RaisePropertyChanged(() => TotalLubeOilConsumptionCrankCase);
            }
        }

        public float? TotalLubeOilConsumptionAux
        {
            get { return _totalLubeOilConsumptionAux; }
            set
            {
                _totalLubeOilConsumptionAux = value;
                RaisePropertyChanged(() => TotalLubeOilConsumptionAux);
            }
        }

        public float? TotalGeneralLubOilConsumption
        {
            get { return _totalGeneralLubOilConsumption; }
            set
            {
                _totalGeneralLubOilConsumption = value;
                RaisePropertyChanged(() => TotalGeneralLubOilConsumption);
            }
        }

        public float? TotalLNG
        {
            get { return _totalLNG; }
            set
            {
                _totalLNG = value;
                RaisePropertyChanged(() => TotalLNG);
            }
        }

        public float? TotalLngCargo
        {
            get { return _totalLngCargo; }
            set
            {
                _totalLngCargo = value;
                RaisePropertyChanged(() => TotalLngCargo);
            }
        }

        /// <summary>
        /// Each detail row is handed this collection when built in SetActivityDetailsList;
        /// assigning a new collection here afterwards does not rebuild those rows.
        /// </summary>
        public SpecialisedObservableCollection<BunkeringFuelAdditionalColumn> AdditionalColumns
        {
            get { return _additionalColumns; }
            set
            {
                _additionalColumns = value;
                RaisePropertyChanged(() => AdditionalColumns);
            }
        }

        /// <summary>
        /// The events reported during the passage.
        /// </summary>
        public SpecialisedObservableCollection<SeaPassageReportDetailsViewModel> Events
        {
            get { return _events; }
            set
            {
                _events = value;
                RaisePropertyChanged(() => Events);
            }
        }

        /// <summary>
        /// Columns take the vessel id from the backing field while SetColumnList runs, so it must
        /// be set before that for the columns to carry it.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }
    }
}
