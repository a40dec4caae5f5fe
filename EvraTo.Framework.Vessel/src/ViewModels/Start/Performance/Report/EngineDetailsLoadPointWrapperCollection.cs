/*
 * Builds a grid of engine-parameter rows against load-point columns for a vessel performance
 * report, in one of two layouts chosen at construction. Both constructors store the engine detail
 * and the load-point list, then call Refresh. Refresh fills ColumnList and adds one
 * EngineDetailsLoadPointWrapper per parameter, or one per parameter and ParameterCount for
 * multi-point parameters. In the per-run layout each load point is a column and the first load
 * point's parameters become rows. In the averaged layout columns are distinct load numbers, rows
 * are limited to a given parameter list, and each row's trial graphs are gathered into
 * TrialGraphDetailList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.Vessel.ViewModels.Start.Data.Enumerations;
using EvraTo.Framework.Vessel.ViewModels.Start.Data;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Performance.Report
{
    public class EngineDetailsLoadPointWrapperCollection : SpecialisedObservableCollection<EngineDetailsLoadPointWrapper>   
    {
        /// <summary>
        /// Selects the layout Refresh builds: false gives one column per run, true gives one column
        /// per load number with rows limited to _engineParameterEnumList. Only the second
        /// constructor can set it to true.
        /// </summary>
        private bool _takeAverage;
        /// <summary>
        /// Load points handed in by the caller; the list reference is stored as is, so Cleanup's
        /// Clear also empties the caller's list.
        /// </summary>
        private List<VesselPerformanceLoadPointDetail> _vesselLoadPointsDetailList;
        /// <summary>
        /// Parameters shown in the averaged layout; read only when _takeAverage is true, and it
        /// must then be non-null.
        /// </summary>
        private List<EngineDetailsParameter> _engineParameterEnumList;
        /// <summary>
        /// Trial graphs of all rows, concatenated in row order by GetTrialGraphList; filled only in
        /// the averaged layout.
        /// </summary>
        private List<TrialGraphDetailViewModel> _trialGraphDetailList;
        public List<TrialGraphDetailViewModel> TrialGraphDetailList
        {
            get { return _trialGraphDetailList; }
            set => Set(() => TrialGraphDetailList, ref _trialGraphDetailList, value);
        }

        private VesselEngineDetail _vesselEngineDetail;
        public VesselEngineDetail VesselEngineDetail
        {
            get { return _vesselEngineDetail; }
            set => Set(() => VesselEngineDetail, ref _vesselEngineDetail, value);
        }

        /// <summary>
        /// Column definitions the rows are built against; Refresh builds only while this is null,
        /// and Cleanup sets it back to null.
        /// </summary>
        private List<PerformanceTrialGenericColumn> _columnList;
        public List<PerformanceTrialGenericColumn> ColumnList
        {
            get { return _columnList; }
            set => Set(() => ColumnList, ref _columnList, value);
        }

        /// <summary>
        /// Per-run layout: _takeAverage stays false and no parameter filter is set.
        /// vesselEngineDetail must be non-null whenever the load points yield rows, because every
        /// row is built with VesselEngineDetail.VesselParticularId.
        /// </summary>
        public EngineDetailsLoadPointWrapperCollection(INavigationContext context, VesselEngineDetail vesselEngineDetail, List<VesselPerformanceLoadPointDetail> vesselLoadPointsDetailList)
            : base(context)
        {
            if (vesselEngineDetail != null)
            {
                VesselEngineDetail = vesselEngineDetail;
            }
            _vesselLoadPointsDetailList = vesselLoadPointsDetailList;
            Refresh();
        }

        /// <summary>
        /// Averaged layout when takeAverage is true; averageParameterEnumList is then required and
        /// decides both which parameters get rows and their order.
        /// </summary>
        public EngineDetailsLoadPointWrapperCollection(INavigationContext context, VesselEngineDetail vesselEngineDetail, List<VesselPerformanceLoadPointDetail> vesselLoadPointsDetailList, List<EngineDetailsParameter> averageParameterEnumList, bool takeAverage)
            : base(context)
        {
            _engineParameterEnumList = averageParameterEnumList;
            if (vesselEngineDetail != null)
            {
                VesselEngineDetail = vesselEngineDetail;
            }
            _vesselLoadPointsDetailList = vesselLoadPointsDetailList;
            _takeAverage = takeAverage;

            Refresh();
        }

        /// <summary>
        /// Items are cleared on every call, but columns and rows are built only when load points
        /// exist and ColumnList is still null, as on the constructor's call. AddIsBusy and
        /// RemoveIsBusy bracket the whole build.
        /// </summary>
        public override void Refresh()
        {
            AddIsBusy();
            Items?.Clear();

            if (_vesselLoadPointsDetailList != null && this.ColumnList == null)
            {

                if (!_takeAverage)
                {
                    ColumnList = new List<PerformanceTrialGenericColumn>();
                    // One column per load point, sorted by load percentage, keyed by LoadPointID
                    // and grouped by LoadNumber; load points at 75% and 50% give the 50% column
                    // first.
                    ColumnList.AddRange(_vesselLoadPointsDetailList.OrderBy(y => y.LoadPercentage).Select(x => new PerformanceTrialGenericColumn(NavigationContext)
                    {
                        Identifier = x.LoadPointID,
                        Header = string.Format("RUN {0}", x.RunNumber),
                        HeaderGroupName = string.Format("LoadPoint{0}", x.LoadNumber),
                        HeaderGroupText = string.Format("LOAD - {0}%", x.LoadPercentage),
                        ContentTemplate = "GenericVesselPerformanceNumericRunTemplate",
                    }));

                    // One parameter list per load point, kept in the original load-point order
                    // rather than column order; every row receives this whole set to read its
                    // values from.
                    var engineParameterValueList = _vesselLoadPointsDetailList.Select(x => x.EngineParameterDetails).ToList();
                    // Row layout comes from the first load point's parameter list only, in its
                    // sort order; parameters present only in later load points get no row. An
                    // empty load-point list gives no rows.
                    var rangeParameterDetails = (engineParameterValueList.FirstOrDefault() ?? Enumerable.Empty<VesselPerformanceEngineParameterDetail>()).OrderBy(x => x.EngineParameterSortOrder).ToList();

                    // Keeps the first detail of each EngineParameterId, so rows follow the sort
                    // order of each parameter's first occurrence.
                    var DistinctList = rangeParameterDetails.GroupBy(x => x.EngineParameterId).Select(y => y.First()).ToList();

                    foreach (var DistinctEngineParameter in DistinctList)
                    {
                        // A null ParameterCount gives a single row for the parameter; a value
                        // gives one row per distinct ParameterCount, so details with counts 1, 2,
                        // 2 and 3 give three rows.
                        if (!DistinctEngineParameter.ParameterCount.HasValue)
                        {
                            Add(rangeParameterDetails.Where(y => y.EngineParameterId == DistinctEngineParameter.EngineParameterId).Select(x => new EngineDetailsLoadPointWrapper(NavigationContext, engineParameterValueList, ColumnList, x.EngineParameterId, x.EngineParameter, VesselEngineDetail.VesselParticularId, x.ParameterCount)).FirstOrDefault());
                        }
                        else
                        {
                            var MultiDatapointDetails = rangeParameterDetails.Where(y => y.EngineParameterId == DistinctEngineParameter.EngineParameterId).OrderBy(z => z.EngineParameterSortOrder).ToList();
                            MultiDatapointDetails = MultiDatapointDetails.GroupBy(x => x.ParameterCount).Select(y => y.First()).ToList(); //in multi data we dont want to have duplicate parameterCount frm oth differnt load so we group it to remmove the duplicate parameterCount for a same engine parameter
                            AddRange(MultiDatapointDetails.Select(x => new EngineDetailsLoadPointWrapper(NavigationContext, engineParameterValueList, ColumnList, x.EngineParameterId, x.EngineParameter, VesselEngineDetail.VesselParticularId, x.ParameterCount)).ToList());
                        }
                    }
                }
                else
                {
                    ColumnList = new List<PerformanceTrialGenericColumn>();
                    // Grouping runs after sorting, so each LoadNumber takes its lowest-percentage
                    // load point; load numbers 1 at 50% and 2 at 75% give columns "50%" and "75%".
                    var distinctLoadPoints = _vesselLoadPointsDetailList.OrderBy(z => z.LoadPercentage).GroupBy(x => x.LoadNumber).Select(y => y.First()).ToList();

                    ColumnList.AddRange(distinctLoadPoints.Select(x => new PerformanceTrialGenericColumn(NavigationContext)
                    {
                        Identifier = Convert.ToString(x.LoadPercentage),
                        Header = x.LoadPercentage.ToString() + "%",
                        HeaderGroupName = "Trials",
                        HeaderGroupText = "TRIALS",
                        ContentTemplate = "GenericVesselPerformanceNumericRunTemplate",
                    }));

                    // Turns each requested parameter enum into the key string that is matched
                    // against EngineParameterId.
                    List<string> engineParameterIdList = new List<string>();
                    foreach (var item in _engineParameterEnumList)
                    {
                        engineParameterIdList.Add(EnumsHelper.GetKeyValue(item));
                    }

                    var engineParameterValueList = _vesselLoadPointsDetailList.Select(x => x.EngineParameterDetails).ToList();                    
                    var engineParameterValueInList = new List<List<VesselPerformanceEngineParameterDetail>>();

                    // For each load point, collects details in the order of the requested ids, so
                    // rows follow the enum list order instead of EngineParameterSortOrder; an id
                    // with no matching detail adds nothing.
                    foreach (var item in engineParameterValueList)
                    {

                        var filteredList = new List<VesselPerformanceEngineParameterDetail>();

                        foreach (var engineParameterId in engineParameterIdList)
                        {
                            filteredList.AddRange(item.Where(x => x.EngineParameterId == engineParameterId).ToList());
                        }
                        engineParameterValueInList.Add(filteredList);
                    }

                    // Only the first load point's filtered list defines the rows; it is empty when
                    // there are no load points.
                    var rangeParameterDetails = engineParameterValueInList.FirstOrDefault() ?? new List<VesselPerformanceEngineParameterDetail>();

                    var DistinctList = rangeParameterDetails.GroupBy(x => x.EngineParameterId).Select(y => y.First()).ToList();

                    foreach (var distinctEngine in DistinctList)
                    {
                        if (!distinctEngine.ParameterCount.HasValue)
                        {
                            // Unlike the per-run layout, rows here receive the load points
                            // themselves rather than their parameter lists.
                            Add(rangeParameterDetails.Where(y => y.EngineParameterId == distinctEngine.EngineParameterId).Select(x => new EngineDetailsLoadPointWrapper(NavigationContext, _vesselLoadPointsDetailList, ColumnList, x.EngineParameterId, x.EngineParameter, VesselEngineDetail.VesselParticularId, x.ParameterCount)).FirstOrDefault());
                        }
                        else
                        {
                            // Multi-point rows are ordered by ParameterCount here, not by
                            // EngineParameterSortOrder as in the per-run layout.
                            var MultiDatapointDetails = rangeParameterDetails.Where(y => y.EngineParameterId == distinctEngine.EngineParameterId).OrderBy(z => z.ParameterCount).ToList();
                            MultiDatapointDetails = MultiDatapointDetails.GroupBy(x => x.ParameterCount).Select(y => y.First()).ToList(); //in multi data we dont want to have duplicate parameterCount frm oth differnt load so we group it to remmove the duplicate parameterCount for a same engine parameter
                            AddRange(MultiDatapointDetails.Select(x => new EngineDetailsLoadPointWrapper(NavigationContext, _vesselLoadPointsDetailList, ColumnList, x.EngineParameterId, x.EngineParameter, VesselEngineDetail.VesselParticularId, x.ParameterCount)).ToList());
                        }
                    }

                    // Must run after all rows are added, since it reads each row's
                    // TrialGraphDetailList.
                    GetTrialGraphList();                   
                }
            }
            RemoveIsBusy();
        }

        /// <summary>
        /// Replaces TrialGraphDetailList with a fresh list holding every row's graphs in row order,
        /// skipping rows whose list is null or empty.
        /// </summary>
        private void GetTrialGraphList()
        {
            TrialGraphDetailList = new List<TrialGraphDetailViewModel>();
            foreach (EngineDetailsLoadPointWrapper engineDetailsLoadPointWrapper in this.Items)
            {
                if (engineDetailsLoadPointWrapper.TrialGraphDetailList != null && engineDetailsLoadPointWrapper.TrialGraphDetailList.Any())
                {
                    TrialGraphDetailList.AddRange(engineDetailsLoadPointWrapper.TrialGraphDetailList);
                }
            }
        }

        /// <summary>
        /// Empties and nulls each held list before the base cleanup. The load-point and enum lists
        /// are the caller's own references, so clearing them is visible to the caller. With the
        /// load-point list gone, a later Refresh only clears items and builds nothing.
        /// </summary>
        public override void Cleanup()
        {
            if (VesselEngineDetail != null)
            {
                VesselEngineDetail = null;
            }
            if (_vesselLoadPointsDetailList != null)
            {
                _vesselLoadPointsDetailList.Clear();
                _vesselLoadPointsDetailList = null;
            }
            if (TrialGraphDetailList != null)
            {
                TrialGraphDetailList.Clear();
                TrialGraphDetailList = null;
            }
            if (_engineParameterEnumList != null)
            {
                _engineParameterEnumList.Clear();
                _engineParameterEnumList = null;
            }
            if (ColumnList != null)
            {
                ColumnList.Clear();
                ColumnList = null;
            }

            base.Cleanup();
        }
    }
}
