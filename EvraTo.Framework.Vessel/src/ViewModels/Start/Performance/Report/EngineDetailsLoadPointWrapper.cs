/*
 * Builds one report row for a single engine parameter by turning per-load-point engine readings
 * into column values for a report grid. The first constructor takes one detail list per load point
 * and fills each column with the reading whose load point id equals the column's Identifier. The
 * averaging constructor takes load-point records, maps the n-th column to load number n, and fills
 * it with the running mean of the parameter's readings, also pushing that mean into a per-column
 * graph detail. Both constructors set the engine, parameter and count fields before the fill
 * method runs, because its filters read them.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common;
using System.Collections.Generic;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using CommonServiceLocator;
using System.Linq;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Performance.Report
{
    /// <summary>
    /// Each instance is one row: the parameter id, the engine id and the optional count select
    /// which detail entries feed its columns.
    /// </summary>
    public class EngineDetailsLoadPointWrapper : BaseViewModel
    {
        #region Variables

        /// <summary>
        /// Load-point records, set only by the averaging constructor; each record carries a
        /// LoadNumber, a LoadPercentage and a list of parameter details. This is the caller's own
        /// list instance, so Cleanup empties the caller's list as well.
        /// </summary>
        List<VesselPerformanceLoadPointDetail> _mainEntityList;
        private String _parameterId;
        private String _engineId;
        private string _parameterName;
        /// <summary>
        /// When null, details match on engine and parameter id alone; when set, they must also
        /// match ParameterCount, and the count is appended to the display name.
        /// </summary>
        private int? _parameterCount;

        private List<PerformanceTrialGenericColumn> _columns;

        /// <summary>
        /// One graph detail per column, created only by the averaging constructor and looked up by
        /// LoadPercentage to receive that column's mean.
        /// </summary>
        private List<TrialGraphDetailViewModel> _trialGraphDetailList;
        #endregion

        #region PRoperties

        public string ParameterName
        {
            get { return _parameterName; }
            set { Set(() => ParameterName, ref _parameterName, value); }
        }

        public List<PerformanceTrialGenericColumn> Columns
        {
            get { return _columns; }
            set { Set(() => Columns, ref _columns, value); }
        }

        public List<TrialGraphDetailViewModel> TrialGraphDetailList
        {
            get { return _trialGraphDetailList; }
            set { Set(() => TrialGraphDetailList, ref _trialGraphDetailList, value); }
        }

        /// <summary>
        /// Used by the first constructor: one inner list of parameter details per load point,
        /// searched for this row's engine and parameter.
        /// </summary>
        private List<List<VesselPerformanceEngineParameterDetail>> _entityLists;

        public List<List<VesselPerformanceEngineParameterDetail>> EntityLists
        {
            get { return _entityLists; }
            set { Set(() => EntityLists, ref _entityLists, value); }
        }

        #endregion
        public EngineDetailsLoadPointWrapper(INavigationContext context, List<List<VesselPerformanceEngineParameterDetail>> entityList,
           List<PerformanceTrialGenericColumn> columnList, String parameterId, string parameterName, string engineId, int? parameterCount)
        {
            _parameterCount = parameterCount;
            _engineId = engineId;
            _parameterId = parameterId;

            // With name "Temp" and count 2 the shown name becomes "Temp 2"; with no count it stays
            // "Temp".
            if (!_parameterCount.HasValue)
            {
                ParameterName = parameterName;
            }
            else
            {
                ParameterName = parameterName + " " + _parameterCount;
            }

            EntityLists = entityList;

            // Must run after the fields above are set, since its filters read the engine,
            // parameter and count.
            SetColumnValues(columnList);

        }
        //For Average
        public EngineDetailsLoadPointWrapper(INavigationContext context,
          List<VesselPerformanceLoadPointDetail> mainEntityList, List<PerformanceTrialGenericColumn> columnList,
          String parameterId, string parameterName, string engineId, int? parameterCount)
        {


            // Built before SetColumnValuesAverage, which looks these up by percentage. Each
            // column's Identifier must be convertible by Convert.ToInt32 because it becomes the
            // LoadPercentage, and a missing count is stored as 1.
            TrialGraphDetailList = new List<TrialGraphDetailViewModel>();

            foreach (var Column in columnList)
            {
                TrialGraphDetailList.Add(new TrialGraphDetailViewModel(new TrialGraphDetail
                {
                    ParameterId = parameterId,
                    ParameterName = parameterName,
                    ParameterCount = parameterCount ?? 1,
                    LoadPercentage = Convert.ToInt32(Column.Identifier)
                }, NavigationContext));
            }

            _parameterCount = parameterCount;
            _engineId = engineId;
            _parameterId = parameterId;

            if (!_parameterCount.HasValue)
            {
                ParameterName = parameterName;
            }
            else
            {
                ParameterName = parameterName + " " + _parameterCount;
            }

            _mainEntityList = mainEntityList;

            SetColumnValuesAverage(columnList);

        }

        /// <summary>
        /// Fills each copied column with the average of this parameter's readings at one load
        /// point. Columns map to load points by position: the first column takes LoadNumber 1, the
        /// second LoadNumber 2, and so on, whatever the column's Identifier says.
        /// </summary>
        private void SetColumnValuesAverage(List<PerformanceTrialGenericColumn> columnList)
        {
            if (columnList != null && columnList.Any())
            {
                if (Columns != null)
                {
                    Columns = null;
                }
                // The columns are fresh copies that carry only Identifier and Header, so values
                // written below never touch the caller's column objects.
                Columns = new List<PerformanceTrialGenericColumn>(columnList
                    .Select(x => new PerformanceTrialGenericColumn(NavigationContext) { Identifier = x.Identifier, Header = x.Header }).ToList());

                if (_mainEntityList != null)
                {
                    if (!_parameterCount.HasValue)
                    {
                        int loadPointnumber = 0;
                        foreach (PerformanceTrialGenericColumn column in Columns)
                        {
                            // Grouping by LoadNumber means only the group whose key equals
                            // loadPointnumber yields entries in the loop below; that group is used
                            // and the loop stops there.
                            var groupedLoadPoints = _mainEntityList.GroupBy(x => x.LoadNumber).ToList();

                            ++loadPointnumber;

                            var entityList = new List<List<VesselPerformanceEngineParameterDetail>>();

                            TrialGraphDetailViewModel trialGraphDetail = null;

                            foreach (var item in groupedLoadPoints)
                            {
                                var entityListTemp = item.Where(y => y.LoadNumber == loadPointnumber).Select(x => x.EngineParameterDetails).ToList();
                                if (entityListTemp != null && entityListTemp.Any())
                                {
                                    // The first record with this load number supplies the
                                    // percentage that picks the graph detail; if no graph detail
                                    // has that percentage, the mean is written only to the column.
                                    int loadPercentage = item.Where(y => y.LoadNumber == loadPointnumber).FirstOrDefault().LoadPercentage;
                                    trialGraphDetail = TrialGraphDetailList.Where(x => x.LoadPercentage == loadPercentage).FirstOrDefault();
                                    entityList = entityListTemp;
                                    break;
                                }
                            }
                            List<VesselPerformanceEngineParameterDetail> entityParameterDetailList = new List<VesselPerformanceEngineParameterDetail>();

                            // Each inner list contributes at most its first matching detail, and
                            // lists without a match add nothing.
                            foreach (var item in entityList)
                            {
                                VesselPerformanceEngineParameterDetail entityParameterDetail = null;

                                if (!_parameterCount.HasValue)
                                {
                                    entityParameterDetail = item
                                      .Where(x => x.EngineId == _engineId && x.EngineParameterId == _parameterId).FirstOrDefault();
                                }
                                else
                                {
                                    entityParameterDetail = item
                                     .Where(x => x.EngineId == _engineId && x.EngineParameterId == _parameterId && x.ParameterCount == _parameterCount).FirstOrDefault();
                                }

                                if (entityParameterDetail != null)
                                {
                                    entityParameterDetailList.Add(entityParameterDetail);
                                }
                            }
                            // Keeps a running mean, so after n non-null readings average equals
                            // the mean of those n. Readings 10, 20, null, 30 give 10, then
                            // (10*1+20)/2 = 15, then 15 again on the null, then (15*2+30)/3 = 20.
                            int count = 0;
                            decimal? average = 0;

                            foreach (var item in entityParameterDetailList)
                            {
                                if (item.EngineParamaterValue != null)
                                {
                                    count++;
                                    average = average * (count - 1) + item.EngineParamaterValue;
                                    average = average / Convert.ToDecimal(count);
                                }
                                // The column and the graph detail are rewritten on every pass, so
                                // the last pass leaves the final mean in both; CheckIsDecimal runs
                                // each time on the current value.
                                column.Value = average;

                                column.CheckIsDecimal();

                                if (trialGraphDetail != null)
                                {
                                    trialGraphDetail.ParameterAverageValue = average.GetValueOrDefault();
                                }

                            }

                            // With no usable reading the column shows null. If entries existed but
                            // all their values were null, the loop above has still set the graph
                            // detail to 0; with no entries at all, the graph detail is left
                            // untouched.
                            if (count == 0)
                            {
                                column.Value = null;
                            }
                        }
                    }
                    else
                    {

                        // Same walk as the branch above, but details must also match
                        // ParameterCount.
                        int loadPointnumber = 0;
                        foreach (PerformanceTrialGenericColumn column in Columns)
                        {
                             var groupedLoadPoints=_mainEntityList.GroupBy(x => x.LoadNumber).ToList();

                            ++loadPointnumber;

                              var entityList = new List<List<VesselPerformanceEngineParameterDetail>>();

                              TrialGraphDetailViewModel trialGraphDetail = null;

                              foreach (var item in groupedLoadPoints)
                              {
                                  var entityListTemp = item.Where(y => y.LoadNumber == loadPointnumber).Select(x => x.EngineParameterDetails).ToList();
                                  if (entityListTemp != null && entityListTemp.Any())
                                  {
                                      int loadPercentage =item.Where(y => y.LoadNumber == loadPointnumber).FirstOrDefault().LoadPercentage;
                                      trialGraphDetail =TrialGraphDetailList.Where(x=>x.LoadPercentage==loadPercentage).FirstOrDefault();
                                      entityList = entityListTemp;
                                      break;
                                  }
                              }
                              List< VesselPerformanceEngineParameterDetail> entityParameterDetailList = new List<VesselPerformanceEngineParameterDetail>();

                            foreach (var item in entityList)
                            {
                                var entityParameterDetail = item
                                    .Where(x => x.EngineId == _engineId && x.EngineParameterId == _parameterId && x.ParameterCount == _parameterCount).FirstOrDefault();

                                // Lists without a match add a null here, and the item != null
                                // check below skips those nulls in the mean.
                                entityParameterDetailList.Add(entityParameterDetail);
                            }

                           int count = 0;
                           decimal? average = 0;

                                foreach(var item in entityParameterDetailList)
                                {
                                    if (item != null && item.EngineParamaterValue != null)
                                    {
                                        count++;
                                        average = average * (count - 1) + item.EngineParamaterValue;
                                        average = average / Convert.ToDecimal(count);
                                    }
                                    column.Value = average;

                                    column.CheckIsDecimal();
                                    if (trialGraphDetail!=null)
                                    {
                                        trialGraphDetail.ParameterAverageValue = average.GetValueOrDefault();
                                    }
                                }

                               // As above, a column whose load point has no valued detail ends as
                               // null.
                               if (count == 0)
                                {
                                    column.Value = null;
                                }
                          }
                        }
                    }
                }
            }
        
        /// <summary>
        /// Fills each copied column with the reading from the detail whose EngineDetailLoadPointId
        /// equals the column's Identifier.
        /// </summary>
        private void SetColumnValues(List<PerformanceTrialGenericColumn> columnList)
        {
            if (columnList != null && columnList.Any())
            {
                if (Columns != null)
                {
                    Columns = null;
                }

                Columns = new List<PerformanceTrialGenericColumn>(columnList.Select(x =>
                    new PerformanceTrialGenericColumn(NavigationContext) { Identifier = x.Identifier, Header = x.Header }).ToList());

                if (EntityLists != null)
                {
                    if (!_parameterCount.HasValue)
                    {
                        foreach (PerformanceTrialGenericColumn column in Columns)
                        {
                            // Takes the first matching detail from each load-point list, which
                            // gives one entry per inner list (null where nothing matches); this
                            // list is rebuilt for every column.
                            var entityParameterDetailList = EntityLists.Select(x => x.Where(y => y.EngineParameterId == _parameterId && y.EngineId == _engineId).FirstOrDefault()).ToList();

                            if (entityParameterDetailList != null)
                            {
                                // hasValue is true only when some detail for this column carries a
                                // value.
                                var hasValue = entityParameterDetailList.Where(x => x != null && x.EngineDetailLoadPointId == column.Identifier && x.EngineParamaterValue.HasValue)
                                    .Select(x => x.EngineParamaterValue).FirstOrDefault().HasValue;
                                if (hasValue)
                                {
                                    column.Value = entityParameterDetailList.Where(x => x != null && x.EngineDetailLoadPointId == column.Identifier)
                                        .Select(x => x.EngineParamaterValue).FirstOrDefault();
                                }
                                else
                                {
                                    // Without a valued detail this branch stores an empty string,
                                    // whereas the count branch below stores null.
                                    column.Value = "";
                                }

                                column.CheckIsDecimal();
                            }
                        }
                    }
                    else
                    {
                        foreach (PerformanceTrialGenericColumn column in Columns)
                        {
                            // The same selection, but ParameterCount must also match.
                            var entityParameterDetailList = EntityLists.Select(x => x.Where(y => y.EngineParameterId == _parameterId
                                    && y.EngineId == _engineId && y.ParameterCount == _parameterCount).FirstOrDefault()).ToList();

                            if (entityParameterDetailList != null)
                            {
                                // A column without a matching detail gets null here, because
                                // FirstOrDefault over the selected nullable values yields null.
                                column.Value = entityParameterDetailList.Where(x => x != null && x.EngineDetailLoadPointId == column.Identifier)
                                    .Select(x => x.EngineParamaterValue).FirstOrDefault();
                                column.CheckIsDecimal();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Empties each list before dropping it, then lets the base class finish cleanup. Columns
        /// holds copies made here, while _mainEntityList is the caller's instance, so the caller
        /// sees that list emptied.
        /// </summary>
        public override void Cleanup()
        {
            if (_mainEntityList != null)
            {
                _mainEntityList.Clear();
                _mainEntityList = null;
            }
            if (Columns != null)
            {
                Columns.Clear();
                Columns = null;
            }
            if (TrialGraphDetailList != null)
            {
                TrialGraphDetailList.Clear();
                TrialGraphDetailList = null;
            }
            if (EntityLists != null)
            {
                EntityLists.Clear();
                EntityLists = null;
            }
            base.Cleanup();
        }
    }
}
