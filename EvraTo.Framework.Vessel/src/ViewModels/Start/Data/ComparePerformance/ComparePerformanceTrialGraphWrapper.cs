/*
 * Builds the chart model that compares trial performance against engine load. A list of trial
 * graph details is sorted by load percentage, turned into LineChartViewModel points, split into
 * series and given axis bounds and step sizes. The first constructor groups points by
 * ParameterCount without colours. The flag-taking constructor first loads colour and
 * point-template keys from DesignTemplateKeys, then groups either by ParameterCount with cycling
 * colours (isMultiple) or by parameter name (hasDifferentGroups), keeping monthly performance
 * points in their own series after the trial series. Both constructors end in SetGraphDetails,
 * which reads the sorted list to set the axes, and Cleanup empties and drops the lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Data.ComparePerformance
{
    public class ComparePerformanceTrialGraphWrapper : BaseViewModel
    {
        /// <summary>
        /// A copy of the input sorted ascending by LoadPercentage; SetGraphDetails reads it for the
        /// axis bounds, and it stays null only for the parameterless constructor.
        /// </summary>
        private List<TrialGraphDetailViewModel> _graphDetailsList;

        private string _legendTitle;
        public string LegendTitle
        {
            get { return _legendTitle; }
            set { Set(() => LegendTitle, ref _legendTitle, value); }
        }

        /// <summary>
        /// Stroke brush keys copied from DesignTemplateKeys.CommonBrushGraphLineKeys; only the
        /// flag-taking constructor fills it, and its count decides when the trial colour index
        /// wraps back to 0.
        /// </summary>
        private List<string> _brushStrokeList;
        public List<string> BrushStrokeList
        {
            get { return _brushStrokeList; }
            set { Set(() => BrushStrokeList, ref _brushStrokeList, value); }
        }

        private List<string> _linePointTemplateList;
        /// <summary>
        /// Both flags default to true; only the first constructor overrides them, and only when a
        /// non-null value is passed.
        /// </summary>
        private bool _toolTipVisibility = true;
        private bool _lineVisibility = true;

        /// <summary>
        /// Gets or sets whether the chart shows tool tips.
        /// </summary>
        public bool ToolTipVisibility
        {
            get { return _toolTipVisibility; }
            set { Set(() => ToolTipVisibility, ref _toolTipVisibility, value); }
        }

        /// <summary>
        /// Gets or sets whether the chart draws the lines between the points.
        /// </summary>
        public bool LineVisibility
        {
            get { return _lineVisibility; }
            set { Set(() => LineVisibility, ref _lineVisibility, value); }
        }
        /// <summary>
        /// Point template keys indexed with the same counter as BrushStrokeList, so trial series
        /// slot N gets template N and stroke N.
        /// </summary>
        public List<string> LinePointTemplateList
        {
            get { return _linePointTemplateList; }
            set { Set(() => LinePointTemplateList, ref _linePointTemplateList, value); }
        }

        /// <summary>
        /// Y-axis step, set by SetGraphDetails to a quarter of the Y range.
        /// </summary>
        private decimal? _majorStep;
        public decimal? MajorStep
        {
            get { return _majorStep; }
            set { Set(() => MajorStep, ref _majorStep, value); }
        }

        /// <summary>
        /// X-axis step, fixed at 20 load percentage points by SetGraphDetails; stays null when
        /// there is no data.
        /// </summary>
        private decimal? xAxisMajorStep;

        public decimal? XAxisMajorStep
        {
            get { return xAxisMajorStep; }
            set { Set(() => XAxisMajorStep, ref xAxisMajorStep, value); }
        }

        private List<LineChartViewModel> _trialPerformanceDetails;
        public List<LineChartViewModel> TrialPerformanceDetails
        {
            get { return _trialPerformanceDetails; }
            set { Set(() => TrialPerformanceDetails, ref _trialPerformanceDetails, value); }
        }

        /// <summary>
        /// One inner list per plotted line; trial series are added before monthly performance
        /// series.
        /// </summary>
        private List<List<LineChartViewModel>> _graphPlotDetailsList;
        public List<List<LineChartViewModel>> GraphPlotDetailsList
        {
            get { return _graphPlotDetailsList; }
            set { Set(() => GraphPlotDetailsList, ref _graphPlotDetailsList, value); }
        }


        /// <summary>
        /// All four axis bounds start at 0 and keep that value for an empty input list, because
        /// SetGraphDetails then changes nothing.
        /// </summary>
        private decimal? _yAxisMin = 0;
        public decimal? YAxisMin
        {
            get { return _yAxisMin; }
            set { Set(() => YAxisMin, ref _yAxisMin, value); }
        }

        public decimal? _yAxisMax = 0;
        public decimal? YAxisMax
        {
            get { return _yAxisMax; }
            set { Set(() => YAxisMax, ref _yAxisMax, value); }
        }
        public decimal? _xAxisMin = 0;
        public decimal? XAxisMin
        {
            get { return _xAxisMin; }
            set { Set(() => XAxisMin, ref _xAxisMin, value); }
        }
        private decimal? _xAxisMax = 0;
        public decimal? XAxisMax
        {
            get { return _xAxisMax; }
            set { Set(() => XAxisMax, ref _xAxisMax, value); }
        }

        private List<string> _monthlyPerformaceLinePointTemplateList;
        public List<string> MonthlyPerformaceLinePointTemplateList
        {
            get { return _monthlyPerformaceLinePointTemplateList; }
            set { Set(() => MonthlyPerformaceLinePointTemplateList, ref _monthlyPerformaceLinePointTemplateList, value); }
        }

        /// <summary>
        /// Points whose MonthlyPerformance text equals the MonthlyPerformance enum name; only the
        /// flag-taking constructor fills it.
        /// </summary>
        private List<LineChartViewModel> _monthlyPerformanceDetail;
        public List<LineChartViewModel> MonthlyPerformanceDetail
        {
            get { return _monthlyPerformanceDetail; }
            set { Set(() => MonthlyPerformanceDetail, ref _monthlyPerformanceDetail, value); }
        }

        /// <summary>
        /// Builds one series per ParameterCount; the brush and template lists stay null here, so no
        /// stroke or template names are set on the points.
        /// </summary>
        public ComparePerformanceTrialGraphWrapper(List<TrialGraphDetailViewModel> graphDetailsList, bool? toolTipVisibility = null, bool? lineVisibility = null)
        {
            ToolTipVisibility = toolTipVisibility ?? true;
            LineVisibility = lineVisibility ?? true;
            // graphDetailsList must not be null, as OrderBy throws on a null source; the sort puts
            // each series' points in ascending load order.
            _graphDetailsList = graphDetailsList.OrderBy(x => x.LoadPercentage).ToList();
            if (_graphDetailsList != null && _graphDetailsList.Any())
            {
                // The legend title is the lowest-load item's ParameterName.
                LegendTitle = _graphDetailsList.FirstOrDefault().ParameterName;
            }

            TrialPerformanceDetails = new List<LineChartViewModel>();
            foreach (var item in _graphDetailsList)
            {
                TrialPerformanceDetails.Add(new LineChartViewModel()
                {
                    LoadPerc = item.LoadPercentage,
                    Load = item.LoadPercentage + "%",                    
                    Value = (double)(item.ParameterAverageValue),
                    ParameterCount = item.ParameterCount
                });
            }
            GraphPlotDetailsList = new List<List<LineChartViewModel>>();
            // GroupBy keeps the first-seen order of ParameterCount values and the load order
            // inside each group: counts 1, 2, 1 at loads 25, 50, 75 give the series [25, 75] and
            // [50].
            var groupedGraphPlotList = TrialPerformanceDetails.GroupBy(x => x.ParameterCount).Select(y => y.ToList()).ToList();
            if (groupedGraphPlotList != null)
            {
                GraphPlotDetailsList.AddRange(groupedGraphPlotList);
            }
            SetGraphDetails();
        }

        /// <summary>
        /// Leaves every list null and the axis bounds at 0; SetGraphDetails is not called.
        /// </summary>
        public ComparePerformanceTrialGraphWrapper()
        {
        }

        /// <summary>
        /// The three key lists must be loaded before the branches below, which index into them.
        /// isMultiple wins over hasDifferentGroups; with neither set, only the empty detail lists
        /// are created and GraphPlotDetailsList stays null.
        /// </summary>
        public ComparePerformanceTrialGraphWrapper(List<TrialGraphDetailViewModel> graphDetailsList, bool isMultiple, bool hasDifferentGroups)
        {
            GetSeaTrialStrokeValues();
            GetTrialTemplateValues();
            GetMonthlyPerformaceTemplateValue();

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
                    // Only an exact match with the enum's name marks a monthly point; any other
                    // value, including null, makes it a trial point.
                    if (item.MonthlyPerformance == Enumerations.PerformanceGraphType.MonthlyPerformance.ToString())
                    {
                        MonthlyPerformanceDetail.Add(new LineChartViewModel()
                        {
                            Load = string.Format("{0}%", item.LoadPercentage),
                            LoadPerc = item.LoadPercentage,
                            Value = (double)(item.ParameterAverageValue),
                            ParameterCount = item.ParameterCount,
                            CategoryBindingName = "LoadPerc",
                            ValueBindingName = "Value",
                            LegendTitle = item.ParameterName + " Monthly Performance",
                        });
                    }
                    else
                    {
                        // The trial legend is the short name plus the count, so "Main Engine" with
                        // count 3 gives "ME 3".
                        TrialPerformanceDetails.Add(new LineChartViewModel()
                        {
                            Load = string.Format("{0}%", item.LoadPercentage),
                            LoadPerc = item.LoadPercentage,
                            Value = (double)(item.ParameterAverageValue),
                            ParameterCount = item.ParameterCount,
                            CategoryBindingName = "LoadPerc",
                            ValueBindingName = "Value",
                            LegendTitle = CreateShortName(item.ParameterName) + " " + item.ParameterCount,
                        });
                    }

                }
                GraphPlotDetailsList = new List<List<LineChartViewModel>>();
                var groupedGraphPlotList = TrialPerformanceDetails.GroupBy(x => x.ParameterCount)
                    .Select(y => y.ToList()).ToList();
                var groupedMonthlyPerformanceList = MonthlyPerformanceDetail.GroupBy(x => x.ParameterCount)
                    .Select(y => y.ToList()).ToList();
                // count picks the trial colour slot and wraps at BrushStrokeList's length: with
                // five brush keys, the sixth ParameterCount group reuses slot 0.
                var count = 0;
                var monthlyCount = 0;
                foreach (var item in groupedGraphPlotList)
                {
                    item.ForEach(x => x.LinePointTemplateName = LinePointTemplateList[count]);
                    item.ForEach(x => x.StrokeColourName = BrushStrokeList[count]);
                    count++;
                    if (count == BrushStrokeList.Count())
                    {
                        count = 0;
                    }
                }
                // monthlyCount is never advanced, so every monthly group gets the first monthly
                // template key and no stroke name.
                foreach (var item in groupedMonthlyPerformanceList)
                {
                    item.ForEach(x => x.LinePointTemplateName = MonthlyPerformaceLinePointTemplateList[monthlyCount]);
                }
                if (groupedGraphPlotList != null)
                {
                    // Adding trial groups before monthly groups fixes their order in
                    // GraphPlotDetailsList.
                    GraphPlotDetailsList.AddRange(groupedGraphPlotList);
                    GraphPlotDetailsList.AddRange(groupedMonthlyPerformanceList);
                }
            }
            else if (hasDifferentGroups)
            {
                // One group per ParameterName, in first-seen order over the load-sorted list.
                var groupedParamValues = _graphDetailsList.GroupBy(g => g.ParameterName).ToList();
                if (groupedParamValues != null && groupedParamValues.Any() && groupedParamValues.Count() >= 1)
                {
                    LegendTitle = groupedParamValues.FirstOrDefault().FirstOrDefault().ParameterName;
                }
                var count = 0;
                foreach (var item in groupedParamValues)
                {
                    foreach (var data in item)
                    {
                        // Monthly points take their template and stroke from the item's own
                        // TemplateColor and StrokeColor rather than the shared key lists, and they
                        // keep their MonthlyPerformanceId.
                        if (data.MonthlyPerformance == Enumerations.PerformanceGraphType.MonthlyPerformance.ToString())
                        {
                            MonthlyPerformanceDetail.Add(new LineChartViewModel()
                            {
                                MonthlyPerformanceId = data.MonthlyPerformanceId,
                                Load = data.LoadPercentage + "%",
                                LoadPerc = data.LoadPercentage,
                                Value = (double)(data.ParameterAverageValue),
                                ParameterCount = data.ParameterCount,
                                CategoryBindingName = "LoadPerc",
                                ValueBindingName = "Value",
                                LegendTitle = data.ParameterName + " Monthly Performance",
                                LinePointTemplateName = data.TemplateColor,
                                StrokeColourName = data.StrokeColor
                            });
                        }
                        else
                        {
                            // Every trial point of one parameter group shares the same colour
                            // slot, count.
                            TrialPerformanceDetails.Add(new LineChartViewModel()
                            {
                                Load = data.LoadPercentage + "%",
                                LoadPerc = data.LoadPercentage,
                                Value = (double)(data.ParameterAverageValue),
                                ParameterCount = data.ParameterCount,
                                CategoryBindingName = "LoadPerc",
                                ValueBindingName = "Value",
                                LegendTitle = data.ParameterName,
                                LinePointTemplateName = LinePointTemplateList[count],
                                StrokeColourName = BrushStrokeList[count],
                            });
                        }
                    }
                    // The colour slot advances only when the group holds an item with a null or
                    // empty MonthlyPerformance, so a group of only monthly points does not use up
                    // a slot.
                    if (item.Any(x => string.IsNullOrEmpty(x.MonthlyPerformance)))
                    {
                        count++;
                        if (count == BrushStrokeList.Count())
                        {
                            count = 0;
                        }
                    }
                    // The plot list is rebuilt from the running totals on every pass, so after the
                    // last group it holds all series; grouping by LegendTitle gives one trial line
                    // per parameter name and one monthly line per name.
                    GraphPlotDetailsList = new List<List<LineChartViewModel>>();
                    var groupedGraphPlotList = TrialPerformanceDetails.GroupBy(x => x.LegendTitle).Select(y => y.ToList()).ToList();
                    var groupedMonthlyPerformanceList = MonthlyPerformanceDetail.GroupBy(x => x.LegendTitle).Select(y => y.ToList()).ToList();
                    if (groupedGraphPlotList != null)
                    {
                        GraphPlotDetailsList.AddRange(groupedGraphPlotList);
                        GraphPlotDetailsList.AddRange(groupedMonthlyPerformanceList);
                    }
                }
            }

            SetGraphDetails();
        }
        /// <summary>
        /// Returns the first character of each of the first two space-separated words: "Fuel Oil
        /// Inlet" gives "FO", "Speed" gives "S", and null or whitespace gives an empty string.
        /// RemoveEmptyEntries leaves only words with at least one character, so str[0] stays in
        /// range.
        /// </summary>
        public string CreateShortName(string words)
        {
            StringBuilder strBuilder = new StringBuilder();
            if (words != null && !string.IsNullOrWhiteSpace(words))
            {
                var wordArray = words.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < (wordArray.Length >= 2 ? 2 : wordArray.Length); i++)
                {
                    // since only first two letters are taken, localization check is not implemented 

                    var str = wordArray[i];
                    strBuilder.Append(str[0]);
                }
            }
            return strBuilder.ToString();
        }

        private void GetTrialTemplateValues()
        {
            // ToList gives this instance its own list, so the Clear in Cleanup leaves the
            // DesignTemplateKeys source intact; the same holds for the other two key lists.
            LinePointTemplateList = DesignTemplateKeys.LinePointTemplateGraphKeys.ToList();
        }
        public void GetMonthlyPerformaceTemplateValue()
        {
            MonthlyPerformaceLinePointTemplateList = DesignTemplateKeys.LinePointTemplateMonthlyPerformanceKeys.ToList();
        }
        private void GetSeaTrialStrokeValues()
        {
            BrushStrokeList = DesignTemplateKeys.CommonBrushGraphLineKeys.ToList();
        }

        /// <summary>
        /// Derives the axis bounds and steps from the sorted input. X bounds snap to multiples of a
        /// fixed step of 20, and Y runs from 0 to just above the largest average value. With an
        /// empty or null list nothing is set, so the defaults stay in place.
        /// </summary>
        private void SetGraphDetails()
        {
            int _xAxisMajorStepsValue = 20;
            int _yAxisMargin = 10;
            int _yAxisMajorSteps = 2;
            int _yAxisMajorStepsDivider = 4;
            if (_graphDetailsList != null && _graphDetailsList.Any())
            {
                YAxisMin = 0;
                XAxisMajorStep = _xAxisMajorStepsValue;
                decimal MinVal = _graphDetailsList.Min(x => x.LoadPercentage);
                decimal MaxVal = _graphDetailsList.Max(x => x.LoadPercentage);
                // The X minimum is rounded down to a multiple of 20, or taken one full step lower
                // when it already sits on one, then clamped at 0: a minimum load of 25 gives 20,
                // 40 gives 20, and 10 gives 0.
                if (MinVal % XAxisMajorStep == 0)
                {
                    XAxisMin = (MinVal - XAxisMajorStep);
                    if (XAxisMin < 0)
                    {
                        XAxisMin = 0;
                    }
                }
                else
                {
                    XAxisMin = (MinVal - (MinVal % XAxisMajorStep));
                    if (XAxisMin < 0)
                    {
                        XAxisMin = 0;
                    }
                }
                // The X maximum is rounded up to the next multiple of 20, always leaving room past
                // the highest load: 85 gives 100, and 100 gives 120.
                if (MaxVal % XAxisMajorStep == 0)
                {
                    XAxisMax = (MaxVal + XAxisMajorStep);
                }
                else
                {
                    XAxisMax = (MaxVal + (XAxisMajorStep - (MaxVal % XAxisMajorStep)));
                }

                // The Y maximum starts from the largest average value over all items, whatever
                // series they belong to.
                YAxisMax = _graphDetailsList.Max(x => x.ParameterAverageValue);

                // An all-zero data set would give a zero-height axis, so 10 is added first.
                if (YAxisMin == YAxisMax)
                {
                    YAxisMax += _yAxisMargin;
                }
                // A multiple of 2 gets 2 added and any other value gets 1 added: 8 becomes 10, 7.5
                // becomes 8.5, and 0 becomes 10 and then 12.
                if (YAxisMax % _yAxisMajorSteps == 0)
                {
                    YAxisMax += _yAxisMajorSteps;
                }
                else if (YAxisMax % _yAxisMajorSteps != 0)
                {
                    YAxisMax += (1);

                }
                // With YAxisMin fixed at 0 this is a quarter of YAxisMax, giving four major steps:
                // a maximum of 10 gives a step of 2.5.
                MajorStep = (YAxisMax + YAxisMin) / (_yAxisMajorStepsDivider);
            }
        }

        /// <summary>
        /// Empties and nulls every list this instance holds, then calls the base Cleanup;
        /// LegendTitle, the visibility flags and the axis values are left as they are. The emptied
        /// lists were built here or copied with ToList, so the caller's input list and the
        /// DesignTemplateKeys sources are unaffected. The inner series lists of
        /// GraphPlotDetailsList are dropped but not emptied.
        /// </summary>
        public override void Cleanup()
        {
            if (_graphDetailsList != null)
            {
                _graphDetailsList.Clear();
                _graphDetailsList = null;
            }
            if (TrialPerformanceDetails != null)
            {
                TrialPerformanceDetails.Clear();
                TrialPerformanceDetails = null;
            }
            if (GraphPlotDetailsList != null)
            {
                GraphPlotDetailsList.Clear();
                GraphPlotDetailsList = null;
            }
            if (BrushStrokeList != null)
            {
                BrushStrokeList.Clear();
                BrushStrokeList = null;
            }
            if (LinePointTemplateList != null)
            {
                LinePointTemplateList.Clear();
                LinePointTemplateList = null;
            }
            if (MonthlyPerformaceLinePointTemplateList != null)
            {
                MonthlyPerformaceLinePointTemplateList.Clear();
                MonthlyPerformaceLinePointTemplateList = null;
            }
            if (MonthlyPerformanceDetail != null)
            {
                MonthlyPerformanceDetail.Clear();
                MonthlyPerformanceDetail = null;
            }

            base.Cleanup();
        }

    }
}
