/*
 * Turns a list of trial graph detail records into line-chart series, each point a load percentage
 * with its averaged parameter value, and computes axis bounds and step sizes for plotting them.
 * Both constructors sort the input by load, build point lists, group them into series in
 * GraphPlotDetailsList and then call SetGraphDetails. SetGraphDetails reads the sorted list held
 * in _graphDetailsList to size the axes. The three-argument constructor also gives each series a
 * line-point template key and a stroke key, cycling through palette lists, and splits monthly
 * records into their own series. Cleanup empties and drops every list.
 */
#region References

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

#endregion

namespace EvraTo.Framework.Vessel.ViewModels.Start.Data.Performance
{
    public class TrialGraphWrapper : BaseViewModel
    {
        #region Member Variables

        /// <summary>
        /// Input records sorted ascending by LoadPercentage. ToList makes a new list, so Cleanup
        /// clearing it leaves the caller's list untouched.
        /// </summary>
        private List<TrialGraphDetailViewModel> _graphDetailsList;

        private string _legendTitle;
        private List<string> _brushStrokeList;
        private List<string> _linePointTemplateList;
        private decimal? _majorStep;
        private decimal? xAxisMajorStep;
        private List<LineChartViewModel> _trialPerformanceDetails;
        private List<List<LineChartViewModel>> _graphPlotDetailsList;
        /// <summary>
        /// Axis bounds start at 0 and keep that value for empty input, because SetGraphDetails
        /// writes them only when there are records.
        /// </summary>
        private decimal? _yAxisMin = 0;
        public decimal? _yAxisMax = 0;
        public decimal? _xAxisMin = 0;
        private decimal? _xAxisMax = 0;
        private List<string> _monthlyPerformaceLinePointTemplateList;
        private List<string> _monthlyPerformanceBrushStrokeList;
        private List<LineChartViewModel> _monthlyPerformanceDetail;

        #endregion

        #region Properties
        public string LegendTitle
        {
            get { return _legendTitle; }
            set { Set(() => LegendTitle, ref _legendTitle, value); }
        }
        public List<string> BrushStrokeList
        {
            get { return _brushStrokeList; }
            set { Set(() => BrushStrokeList, ref _brushStrokeList, value); }
        }
        public List<string> LinePointTemplateList
        {
            get { return _linePointTemplateList; }
            set { Set(() => LinePointTemplateList, ref _linePointTemplateList, value); }
        }
        public decimal? MajorStep
        {
            get { return _majorStep; }
            set { Set(() => MajorStep, ref _majorStep, value); }
        }
        public decimal? XAxisMajorStep
        {
            get { return xAxisMajorStep; }
            set { Set(() => XAxisMajorStep, ref xAxisMajorStep, value); }
        }
        public List<LineChartViewModel> TrialPerformanceDetails
        {
            get { return _trialPerformanceDetails; }
            set { Set(() => TrialPerformanceDetails, ref _trialPerformanceDetails, value); }
        }

        /// <summary>
        /// Each inner list is one plotted series. In the three-argument constructor the trial
        /// series come first, then the monthly series.
        /// </summary>
        public List<List<LineChartViewModel>> GraphPlotDetailsList
        {
            get { return _graphPlotDetailsList; }
            set { Set(() => GraphPlotDetailsList, ref _graphPlotDetailsList, value); }
        }

        public decimal? YAxisMin
        {
            get { return _yAxisMin; }
            set { Set(() => YAxisMin, ref _yAxisMin, value); }
        }
        public decimal? YAxisMax
        {
            get { return _yAxisMax; }
            set { Set(() => YAxisMax, ref _yAxisMax, value); }
        }
        public decimal? XAxisMin
        {
            get { return _xAxisMin; }
            set { Set(() => XAxisMin, ref _xAxisMin, value); }
        }

        public decimal? XAxisMax
        {
            get { return _xAxisMax; }
            set { Set(() => XAxisMax, ref _xAxisMax, value); }
        }

        public List<String> MonthlyPerformaceLinePointTemplateList
        {
            get { return _monthlyPerformaceLinePointTemplateList; }
            set { Set(() => MonthlyPerformaceLinePointTemplateList, ref _monthlyPerformaceLinePointTemplateList, value); }
        }
        public List<String> MonthlyPerformanceBrushStrokeList
        {
            get { return _monthlyPerformanceBrushStrokeList; }
            set { Set(() => MonthlyPerformanceBrushStrokeList, ref _monthlyPerformanceBrushStrokeList, value); }
        }
        public List<LineChartViewModel> MonthlyPerformanceDetail
        {
            get { return _monthlyPerformanceDetail; }
            set { Set(() => MonthlyPerformanceDetail, ref _monthlyPerformanceDetail, value); }
        }

        #endregion

        #region Constructor
        
        #region Single
        public TrialGraphWrapper(List<TrialGraphDetailViewModel> graphDetailsList)
        {                                 
            // Sorting by load keeps each series' points in ascending load order, because GroupBy
            // below preserves source order inside each group. A null argument throws
            // ArgumentNullException from OrderBy.
            _graphDetailsList = graphDetailsList.OrderBy(x => x.LoadPercentage).ToList();

            if (_graphDetailsList != null && _graphDetailsList.Any())
            {
                // The legend takes its name from the lowest-load record.
                LegendTitle = _graphDetailsList.FirstOrDefault().ParameterName;
            }

            TrialPerformanceDetails = new List<LineChartViewModel>();
            foreach (var item in _graphDetailsList)
            {
                // The label adds a percent sign to the load, so 75 becomes "75%". The average is
                // converted to double for the chart.
                TrialPerformanceDetails.Add(new LineChartViewModel { LoadPerc = item.LoadPercentage, Load = item.LoadPercentage + "%", Value = (double)item.ParameterAverageValue, ParameterCount = item.ParameterCount });
            }

            GraphPlotDetailsList = new List<List<LineChartViewModel>>();
            // One series per distinct ParameterCount, in order of first appearance. For example,
            // counts 1, 2, 1 give two series, and the first holds two points.
            var arr = TrialPerformanceDetails.GroupBy(x => x.ParameterCount).Select(y => y.ToList()).ToList();
            if (arr != null)
            {
                GraphPlotDetailsList.AddRange(arr);
            }

            // This constructor sets no brush or template lists, so its series carry no style key
            // names.
            SetGraphDetails();
        } 
        #endregion

        #region Multiple
        public TrialGraphWrapper(List<TrialGraphDetailViewModel> graphDetailsList, bool isMultiple, bool hasDifferentGroups)
        {
            // ToList gives this instance its own list, which Cleanup later clears.
            BrushStrokeList = DesignTemplateKeys.CommonBrushGraphLineKeys.ToList();

            MonthlyPerformanceBrushStrokeList = DesignTemplateKeys.CommonBrushGraphLineKeys.ToList();

            LinePointTemplateList = DesignTemplateKeys.LinePointTemplateGraphKeys.ToList();
            // The monthly templates are four fixed keys, while the monthly brush list comes from
            // the shared brush keys.
            MonthlyPerformaceLinePointTemplateList = GetMonthlyPerformaceTemplateValue();

            _graphDetailsList = graphDetailsList.OrderBy(x => x.LoadPercentage).ToList();

            TrialPerformanceDetails = new List<LineChartViewModel>();
            MonthlyPerformanceDetail = new List<LineChartViewModel>();

            if (isMultiple)
            {
                if (_graphDetailsList != null && _graphDetailsList.Any())
                {
                    LegendTitle = _graphDetailsList.FirstOrDefault().ParameterName;
                }

                foreach (var item in _graphDetailsList)
                {
                    // A record counts as monthly only when its MonthlyPerformance text equals the
                    // enum member's name. Any other text, including null, goes to the trial
                    // points.
                    if (item.MonthlyPerformance == Enumerations.PerformanceGraphType.MonthlyPerformance.ToString())
                    {
                        MonthlyPerformanceDetail.Add(new LineChartViewModel { Load = item.LoadPercentage + "%", LoadPerc = item.LoadPercentage, Value = (double)item.ParameterAverageValue, ParameterCount = item.ParameterCount, CategoryBindingName = "LoadPerc", ValueBindingName = "Value", LegendTitle = item.ParameterName + " Monthly Performance" });
                    }
                    else
                    {
                        // The legend joins the parameter's initials with its count, so "Exhaust
                        // Gas Temp" with count 3 becomes "EG 3".
                        TrialPerformanceDetails.Add(new LineChartViewModel { Load = item.LoadPercentage + "%", LoadPerc = item.LoadPercentage, Value = (double)item.ParameterAverageValue, ParameterCount = item.ParameterCount, CategoryBindingName = "LoadPerc", ValueBindingName = "Value", LegendTitle = $"{CreateShortName(item.ParameterName)} {item.ParameterCount}" });
                    }

                }

                GraphPlotDetailsList = new List<List<LineChartViewModel>>();

                var arr = TrialPerformanceDetails.GroupBy(x => x.ParameterCount).Select(y => y.ToList()).ToList();
                var mnthlyArr = MonthlyPerformanceDetail.GroupBy(x => x.ParameterCount).Select(y => y.ToList()).ToList();

                int count = 0;
                int monthlyCount = 0;


                // One index picks both the template and the stroke for a whole group. It wraps to
                // 0 after the last brush key, so with five brush keys the sixth group reuses index
                // 0.
                foreach (var item in arr)
                {
                    item.ForEach(x => x.LinePointTemplateName = LinePointTemplateList[count]);

                    item.ForEach(x => x.StrokeColourName = BrushStrokeList[count]);

                    if (count + 1 == BrushStrokeList.Count())
                    {
                        count = 0;
                    }
                    else
                    {
                        count = count + 1;
                    }
                }


                // The monthly index wraps on the length of the monthly brush list, and it is also
                // used to read the four-entry monthly template list.
                foreach (var item in mnthlyArr)
                {
                    item.ForEach(x => x.LinePointTemplateName = MonthlyPerformaceLinePointTemplateList[monthlyCount]);
                    item.ForEach(x => x.StrokeColourName = MonthlyPerformanceBrushStrokeList[monthlyCount]);

                    if (monthlyCount + 1 == MonthlyPerformanceBrushStrokeList.Count())
                    {
                        monthlyCount = 0;
                    }
                    else
                    {
                        monthlyCount = monthlyCount + 1;
                    }
                }

                

                // Monthly series are appended after all trial series, so trial lines come first in
                // the plot list.
                if (arr != null)
                {
                    GraphPlotDetailsList.AddRange(arr);
                    GraphPlotDetailsList.AddRange(mnthlyArr);
                }
            }
            else if (hasDifferentGroups)
            {
                // Groups by parameter name, in order of first appearance in the load-sorted list.
                var test = _graphDetailsList.GroupBy(x => x.ParameterName).ToList();

                if (test != null && test.Any())
                {
                    if (test.Count() >= 1)
                    {
                        LegendTitle = test.FirstOrDefault().FirstOrDefault().ParameterName;
                    }
                }
                // These counters advance once per name group, not per record. Every record of one
                // parameter therefore shares one template and one stroke.
                var count = 0;
                var monthlyCount = 0;
                foreach (var item in test)
                {
                    foreach (var graphDetail in item)
                    {
                        if (graphDetail.MonthlyPerformance == Enumerations.PerformanceGraphType.MonthlyPerformance.ToString())
                        {
                            MonthlyPerformanceDetail.Add(new LineChartViewModel
                            {
                                Load = graphDetail.LoadPercentage + "%",
                                LoadPerc = graphDetail.LoadPercentage,
                                Value = (double)graphDetail.ParameterAverageValue,
                                ParameterCount = graphDetail.ParameterCount,
                                CategoryBindingName = "LoadPerc",
                                ValueBindingName = "Value",
                                LegendTitle = graphDetail.ParameterName + " Monthly Performance",
                                LinePointTemplateName = MonthlyPerformaceLinePointTemplateList[monthlyCount],
                                StrokeColourName = MonthlyPerformanceBrushStrokeList[monthlyCount]
                            });
                        }
                        else
                        {
                            TrialPerformanceDetails.Add(new LineChartViewModel
                            {
                                Load = graphDetail.LoadPercentage + "%",
                                LoadPerc = graphDetail.LoadPercentage,
                                Value = (double)graphDetail.ParameterAverageValue,
                                ParameterCount = graphDetail.ParameterCount,
                                CategoryBindingName = "LoadPerc",
                                ValueBindingName = "Value",
                                LegendTitle = graphDetail.ParameterName,
                                LinePointTemplateName = LinePointTemplateList[count],
                                StrokeColourName = BrushStrokeList[count]
                            });
                        }
                    }
                    // The monthly style index moves on only when this name group held at least one
                    // monthly record.
                    if (item.Any(x => x.MonthlyPerformance == Enumerations.PerformanceGraphType.MonthlyPerformance.ToString()))
                    {
                        if(monthlyCount + 1 == MonthlyPerformanceBrushStrokeList.Count())
                        {
                            monthlyCount = 0;
                        }
                        else
                        {
                            monthlyCount++;
                        }
                       
                    }
                    // The trial style index moves on only when a record in this group has null or
                    // empty MonthlyPerformance.
                    if (item.Any(x => string.IsNullOrEmpty(x.MonthlyPerformance)))
                    {
                        if (count +1 == BrushStrokeList.Count())
                        {
                            count = 0;
                        }
                        else
                        {
                            count++;
                        }
                    }

                    // The plot list is rebuilt from the accumulated lists on every pass, so the
                    // value left after the last group holds every series. If there are no groups,
                    // it stays unset.
                    GraphPlotDetailsList = new List<List<LineChartViewModel>>();

                    // Grouping by legend title gives one trial series per parameter name and one
                    // monthly series per "name Monthly Performance" title.
                    var temp = TrialPerformanceDetails.GroupBy(x => x.LegendTitle).Select(y => y.ToList()).ToList();
                    var temp2 = MonthlyPerformanceDetail.GroupBy(x => x.LegendTitle).Select(y => y.ToList()).ToList();

                    if (temp != null)
                    {
                        GraphPlotDetailsList.AddRange(temp);
                        GraphPlotDetailsList.AddRange(temp2);
                    }
                }
            }
            // Runs for every flag combination. With neither flag set, only palettes, empty detail
            // lists and axis values are set.
            SetGraphDetails();
        } 
        #endregion

        #endregion

        /// <summary>
        /// Builds initials from the first character of each of the first two space-separated parts.
        /// "Main Engine Load" gives "ME", and null or whitespace-only input gives an empty string.
        /// </summary>
        public string CreateShortName(String words)
        {
            StringBuilder initials = new StringBuilder();

            if (words != null && !string.IsNullOrWhiteSpace(words))
            {

                var wordParts = words.Split(' ');

                // At most two parts are read. An empty part made by consecutive spaces still uses
                // up a slot, so "A  B" gives just "A".
                for (int i = 0; i < 2 && i < wordParts.Length; i++)
                {
                    if (wordParts[i].Length > 0)
                    {
                        initials.Append(wordParts[i][0]);
                    }
                }
            }
            return initials.ToString();
        }

        public List<String> GetMonthlyPerformaceTemplateValue()
        {
            return new List<String> { "LinePointTemplateMonthlyPerformanceBlue", "LinePointTemplateMonthlyPerformanceCyan", "LinePointTemplateMonthlyPerformancePurple", "LinePointTemplateMonthlyPerformanceSeaGreen" };
        }

        /// <summary>
        /// Fixes the x-axis step at 20 and pads the x range out to step boundaries. It then raises
        /// the y maximum above the largest average and splits the y range into four major steps.
        /// Empty input leaves every axis value as it was.
        /// </summary>
        private void SetGraphDetails()
        {
            int _majorStepDivisor = 20;
            int _yAxisStepDivisor = 10;
            int _majorTickVal = 2;
            int _minorTickVal = 4;

            if (_graphDetailsList != null && _graphDetailsList.Any())
            {
                XAxisMajorStep = _majorStepDivisor;
                YAxisMin = 0;
                var minRange = _graphDetailsList.Min(x => x.LoadPercentage);
                var maxRange = _graphDetailsList.Max(x => x.LoadPercentage);

                // A minimum already on a step boundary drops a whole step, so 40 gives 20.
                // Otherwise it drops to the boundary below, so 35 gives 20. Both results are
                // clamped at 0.
                if (minRange % XAxisMajorStep == 0)
                {
                    XAxisMin = minRange - XAxisMajorStep;
                    if (XAxisMin < 0)
                    {
                        XAxisMin = 0;
                    }

                }
                else
                {
                    XAxisMin = minRange - (minRange % XAxisMajorStep);
                    if (XAxisMin < 0)
                    {
                        XAxisMin = 0;
                    }

                }
                // A maximum on a boundary gains a whole step, so 100 gives 120. Otherwise it rises
                // to the next boundary, so 85 gives 85 + (20 - 5) = 100.
                if (maxRange % XAxisMajorStep == 0)
                {
                    XAxisMax = maxRange + XAxisMajorStep;
                }
                else
                {
                    XAxisMax = maxRange + (XAxisMajorStep - (maxRange % XAxisMajorStep));
                }
                // Largest average value among all records, both trial and monthly.
                YAxisMax = _graphDetailsList.Select(x => x.ParameterAverageValue).OrderByDescending(y => y).FirstOrDefault();

                // When every average is 0, the maximum becomes 10 so the y axis still has height.
                if (YAxisMin == YAxisMax)
                {
                    YAxisMax = YAxisMax + _yAxisStepDivisor;
                }

                // An even maximum gains 2, so 40 gives 42. Any other value gains 1, so 37.5 gives
                // 38.5. The all-zero case goes 0 to 10 to 12.
                if (YAxisMax % _majorTickVal == 0)
                {
                    YAxisMax = YAxisMax + _majorTickVal;
                }
                else
                {
                    if (YAxisMax % _majorTickVal != 0)
                    {
                        YAxisMax = YAxisMax + 1;
                    }
                }

                // With YAxisMin at 0 this is a quarter of the maximum, so 42 gives 10.5.
                MajorStep = (YAxisMax + YAxisMin) / _minorTickVal;
            }
        }
        #region Dispose
        /// <summary>
        /// Each list is emptied before its reference is dropped, so anything else holding the same
        /// list instance also sees it empty. Inner series lists inside GraphPlotDetailsList are not
        /// cleared, only the outer list.
        /// </summary>
        public override void Cleanup()
        {
            if (_graphDetailsList != null) { _graphDetailsList.Clear(); _graphDetailsList = null; }
            if (TrialPerformanceDetails != null) { TrialPerformanceDetails.Clear(); TrialPerformanceDetails = null; }
            if (GraphPlotDetailsList != null) { GraphPlotDetailsList.Clear(); GraphPlotDetailsList = null; }
            if (BrushStrokeList != null) { BrushStrokeList.Clear(); BrushStrokeList = null; }
            if (LinePointTemplateList != null) { LinePointTemplateList.Clear(); LinePointTemplateList = null; }
            if (MonthlyPerformaceLinePointTemplateList != null) { MonthlyPerformaceLinePointTemplateList.Clear(); MonthlyPerformaceLinePointTemplateList = null; }
            if (MonthlyPerformanceBrushStrokeList != null) { MonthlyPerformanceBrushStrokeList.Clear(); MonthlyPerformanceBrushStrokeList = null; }
            if (MonthlyPerformanceDetail != null) { MonthlyPerformanceDetail.Clear(); MonthlyPerformanceDetail = null; }
            base.Cleanup();
        }
        #endregion
    }
}
