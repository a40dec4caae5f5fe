/*
 * Holds the fuel-oil parameter rows of a condition-based maintenance task as an editable
 * collection of CBMTaskParameterValueViewModel items, and colors each row by its reading.
 * GetParameterList fills the rows from VMService.DataService, using the grade, source and template
 * ids set on the properties and merging saved ranges by CjpId. ImportData instead reconciles the
 * rows with another list of row view models. UpdateItem, an override of the base collection's
 * hook, scores a row's CurrentReading against its range and the standard conditions given to the
 * second constructor, then writes ConditionColor and SortOrder. Both UpdateItem and the per-row
 * callbacks wired by ImportData end in the ValuesChanged action, which Cleanup clears.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using System.Threading;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class FuelOilSourceCollectionViewModel : BaseEditableCollection<CBMTaskParameterValueViewModel>
    {
        /// <summary>
        /// Sent as GradeId in the request built by GetParameterList.
        /// </summary>
        public string FuelOilGradeId
        {
            get
            {
                return _fuelOilGradeId;
            }
            set
            {
                Set(() => FuelOilGradeId, ref _fuelOilGradeId, value);
            }
        }

        /// <summary>
        /// Sent as FuelSourceId in the request built by GetParameterList.
        /// </summary>
        public string FuelOilSourceId
        {
            get
            {
                return _fuelOilSourceId;
            }
            set
            {
                Set(() => FuelOilSourceId, ref _fuelOilSourceId, value);
            }
        }

        /// <summary>
        /// Sent as TaskTemplateId in the request built by GetParameterList.
        /// </summary>
        public string TaskTemplateId
        {
            get
            {
                return _taskTemplateId;
            }
            set
            {
                Set(() => TaskTemplateId, ref _taskTemplateId, value);
            }
        }

        /// <summary>
        /// Leaves report mode off and the standard values null, so UpdateItem assigns no colors for
        /// collections built this way and only raises ValuesChanged.
        /// </summary>
        public FuelOilSourceCollectionViewModel(INavigationContext context,string parentId) : base(context)
        {
            _parentId = parentId;
        }

        /// <summary>
        /// Constructor with view mode and standard values
        /// </summary>
        /// <param name="context"></param>
        /// <param name="isreportWorkDone"></param>
        /// <param name="standardValues"></param>
        public FuelOilSourceCollectionViewModel(INavigationContext context, bool isreportWorkDone, List<CBMTaskConditionViewModel> standardValues) : base(context)
        {
            // Only this constructor can turn on coloring: UpdateItem scores readings only when
            // this flag is true and the standard list is non-null and non-empty.
            this._isReportWorkDone = isreportWorkDone;
            _standardValues = standardValues;
        }

        /// <summary>
        /// Designer constructor: it uses a design navigation context and, only when IsInDesignMode
        /// is set, seeds two sample rows with fixed readings, ranges and colors.
        /// </summary>
        public FuelOilSourceCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            var velocityValue = 20;
            var displacementValue = 30;

            if (IsInDesignMode)
            {
                var item = new CBMTaskParameterValueViewModel(new CBMTaskParameterValue { ParameterName = "Velocity", ParameterUnit = "mm/s or ips", MaximumRange = 100, MinimumRange = 20 }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
                item.CurrentReading = velocityValue;
                item.ConditionColor = "#8A2BE2";

                var displacementParameter = new CBMTaskParameterValueViewModel(new CBMTaskParameterValue { ParameterName = "Displacement", ParameterUnit = "MM", MaximumRange = 50, MinimumRange = 10 }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
                displacementParameter.CurrentReading = displacementValue;
                displacementParameter.ConditionColor = "#00B200";

                this.Add(item);
                this.Add(displacementParameter);
            }
        }

        public override Task RefreshItems(CancellationToken token)
        {
            return null;
        }

        #region Private properties

        private string _parentId;
        private bool _isReportWorkDone;
        private string _fuelOilGradeId;
        private string _fuelOilSourceId;
        private string _taskTemplateId;

        /// <summary>
        /// Condition bands, looked up either by TcmDescription (Unacceptable, Unsatisfactory, Good)
        /// or by FromValue/ToValue in list order, where the first matching entry wins.
        /// </summary>
        private List<CBMTaskConditionViewModel> _standardValues;

        #endregion

        /// <summary>
        /// A public field rather than an event, so assigning it replaces any earlier handler. It is
        /// invoked after every UpdateItem and from the row callbacks wired in ImportData.
        /// </summary>
        public Action ValuesChanged;

        /// <summary>
        /// Picks one of three scoring schemes by which range bounds are set. With no bound set, or
        /// when no band matches, the item keeps its previous ConditionColor and SortOrder.
        /// </summary>
        protected override void UpdateItem(CBMTaskParameterValueViewModel item)
        {
            // Scores and band limits are percentages on a 0 to 100 scale.
            var MaximumScale = 100;

            if (_isReportWorkDone && _standardValues != null && _standardValues.Any() && item.CurrentReading != null && item.CurrentReading.HasValue)
            {
                // With both bounds set, each band is mapped to two stretches of the range, one
                // measured up from the minimum and one mirrored down from the maximum.
                if (item.MaximumRange != null && item.MaximumRange.HasValue && item.MinimumRange != null && item.MinimumRange.HasValue )
                {
                    decimal modifiedRange = Convert.ToDecimal(item.MaximumRange - item.MinimumRange);

                    // A reading outside the range takes the Unacceptable entry if one exists.
                    // Without that entry, out-of-range readings still go through the band loop
                    // below.
                    var unacceptableCondition = _standardValues.FirstOrDefault(x => x.TcmDescription == "Unacceptable");

                    if (unacceptableCondition != null && (item.CurrentReading > item.MaximumRange || item.CurrentReading < item.MinimumRange))
                    {
                        item.ConditionColor = unacceptableCondition.ConditionColor;
                        item.SortOrder = unacceptableCondition.SortOrder;
                    }
                    else
                    {
                        foreach (var okvalue in _standardValues)
                        {
                            // Example: with min 20, max 100 (width 80) and a band From 80 To 100,
                            // the lower stretch is [20, 36) and the upper stretch is (84, 100]. A
                            // reading of 90 therefore takes that band.
                            var okrangemin = Convert.ToDecimal(item.MinimumRange) + (modifiedRange * (MaximumScale - Convert.ToDecimal(okvalue.ToValue)) / 100);
                            var okrangemax = Convert.ToDecimal(item.MinimumRange) + (modifiedRange * (MaximumScale - Convert.ToDecimal(okvalue.FromValue)) / 100);

                            var okrangemin2 = Convert.ToDecimal(item.MaximumRange) - (modifiedRange * (MaximumScale - Convert.ToDecimal(okvalue.FromValue)) / 100);
                            var okrangemax2 = Convert.ToDecimal(item.MaximumRange) - (modifiedRange * (MaximumScale- Convert.ToDecimal(okvalue.ToValue)) / 100);

                            // The lower stretch is closed at its low end and the upper stretch at
                            // its high end. A reading exactly at the minimum or maximum thus
                            // matches a band whose ToValue is 100.
                            if ((item.CurrentReading >= okrangemin && item.CurrentReading < okrangemax) || (item.CurrentReading > okrangemin2 && item.CurrentReading <= okrangemax2))
                            {
                                item.ConditionColor = okvalue.ConditionColor;
                                item.SortOrder = okvalue.SortOrder;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // With only a minimum set, the score is the percentage above the minimum, so
                    // higher readings score better.
                    if (item.MinimumRange != null && item.MinimumRange.HasValue)
                    {
                        decimal? result;
                        // A zero minimum with a zero reading goes straight to the Unsatisfactory
                        // entry, without scaling.
                        if (item.MinimumRange == 0 && item.CurrentReading == 0)
                        {
                            var unsatisfactoryCondition = _standardValues.FirstOrDefault(x => x.TcmDescription == "Unsatisfactory");

                            item.ConditionColor = unsatisfactoryCondition.ConditionColor;
                            item.SortOrder = unsatisfactoryCondition.SortOrder;
                        }
                        else
                        {
                            if (item.MinimumRange != 0)
                            {
                                // Example: with minimum 50, a reading of 75 scores 50 and a
                                // reading of 40 scores -20.
                                decimal? ScaleValue = (item.CurrentReading - item.MinimumRange) / item.MinimumRange;
                                result = ScaleValue * MaximumScale;
                            }
                            else
                            {
                                // Dividing by a zero minimum is avoided by using the raw reading
                                // as the score.
                                result = item.CurrentReading;
                            }

                            var goodCondition = _standardValues.FirstOrDefault(x => x.TcmDescription == "Good");

                            // Good takes any score at or above its FromValue, so scores beyond its
                            // ToValue still count as Good.
                            if (result != null && goodCondition != null && result >= goodCondition.FromValue)
                            {
                                item.ConditionColor = goodCondition.ConditionColor;
                                item.SortOrder = goodCondition.SortOrder;
                            }
                            else
                            {
                                foreach (var okvalue in _standardValues)
                                {
                                    // The bands here are half-open, [FromValue, ToValue).
                                    if (result != null && result >= okvalue.FromValue && result < okvalue.ToValue)
                                    {
                                        item.ConditionColor = okvalue.ConditionColor;
                                        item.SortOrder = okvalue.SortOrder;

                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // With only a maximum set, the score is the reading as a percentage of the
                        // maximum, so lower readings score better.
                        if (item.MaximumRange != null && item.MaximumRange.HasValue)
                        {
                            decimal? result;
                            if (item.MaximumRange == 0 && item.CurrentReading == 0)
                            {
                                var unsatisfactoryCondition = _standardValues.FirstOrDefault(x => x.TcmDescription == "Unsatisfactory");

                                item.ConditionColor = unsatisfactoryCondition.ConditionColor;
                                item.SortOrder = unsatisfactoryCondition.SortOrder;
                            }
                            else
                            {
                                if (item.MaximumRange != 0)
                                {
                                    // Example: with maximum 200, a reading of 150 scores 75.
                                    decimal? ScaleValue = item.CurrentReading / item.MaximumRange;
                                    result = ScaleValue * MaximumScale;
                                }
                                else
                                {
                                    // With a zero maximum the score is offset by 100, so a reading
                                    // of 5 scores 105.
                                    result = MaximumScale + item.CurrentReading;
                                }

                                var goodCondition = _standardValues.FirstOrDefault(x => x.TcmDescription == "Good");

                                // Good takes any score at or below its ToValue, negative ones
                                // included.
                                if (result != null && goodCondition != null && result <= goodCondition.ToValue)
                                {
                                    item.ConditionColor = goodCondition.ConditionColor;
                                    item.SortOrder = goodCondition.SortOrder;
                                }
                                else
                                {
                                    foreach (var okvalue in _standardValues)
                                    {
                                        // The bands here are half-open the other way, (FromValue,
                                        // ToValue].
                                        if (result != null && result > okvalue.FromValue && result <= okvalue.ToValue)
                                        {
                                            item.ConditionColor = okvalue.ConditionColor;
                                            item.SortOrder = okvalue.SortOrder;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Raised whether or not a color was assigned, and also outside report mode.
            RaiseValuesChanged();
        }

        /// <summary>
        /// Validation is delegated to the row itself; oldValues is not consulted.
        /// </summary>
        protected override bool ValidateItem(CBMTaskParameterValueViewModel item, IDictionary<string, object> oldValues)
        {
            return item.Validate();
        }

        public async Task GetParameterList(string cbmTypeId, List<CBMTaskParameterValue> savedParameterList)
        {
            // The rows are cleared before the request, so the collection stays empty if the call
            // is canceled or returns nothing.
            if (Items != null && Items.Any())
            {
                this.Clear();
            }

            AddIsBusy();
            // The previous token is released and a new one created, so each call runs with its own
            // token.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            
            List<CBMTaskParameterValue> parameterlist = null;

            var paraRequest = new CBMTaskParameterRequest()
            {
                TaskId = cbmTypeId,
                FuelSourceId = _fuelOilSourceId,
                GradeId = _fuelOilGradeId,
                TaskTemplateId = _taskTemplateId
            };

            // Cancellation is swallowed and leaves parameterlist null. Other exceptions propagate
            // after the finally block removes the busy marker.
            try
            {
                parameterlist = await VMService.DataService.VesselServiceCoreAPI.GetFluidAnalysisParameters(paraRequest, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (parameterlist != null && parameterlist.Any())
            {

                // A saved entry with the same CjpId supplies CtvId and both range bounds,
                // overwriting the service values on the fetched object before it is wrapped. Saved
                // entries with no fetched counterpart are dropped.
                if (savedParameterList != null && savedParameterList.Any())
                {
                    foreach (var item in parameterlist)
                    {
                        var selectedSavedParamter = savedParameterList.Where(x => x.CjpId == item.CjpId).FirstOrDefault();

                        if (selectedSavedParamter != null)
                        {
                            item.CtvId = selectedSavedParamter.CtvId;
                            item.MaximumRange = selectedSavedParamter.MaximumRange;
                            item.MinimumRange = selectedSavedParamter.MinimumRange;

                            // Both branches add a row, so every fetched parameter appears exactly
                            // once whether or not it was saved. Unlike ImportData, no
                            // FuelOilParamterCheckedValuesChanged callback is wired here.
                            Add(new CBMTaskParameterValueViewModel(item, NavigationContext) { IsFuelOil = true });
                        }
                        else
                        {
                            Add(new CBMTaskParameterValueViewModel(item, NavigationContext) { IsFuelOil = true });
                        }
                    }
                }
                else
                {
                    this.AddRange(parameterlist.Select(x => new CBMTaskParameterValueViewModel(x, NavigationContext) { IsFuelOil = true }));
                }
            }
        }

        /// <summary>
        /// Reconciles the rows with sourceList by CjpId: it removes rows absent from the source,
        /// updates matching rows in place and adds new rows for the rest. A null or empty source
        /// leaves the collection untouched.
        /// </summary>
        public void ImportData(List<CBMTaskParameterValueViewModel> sourceList)
        {
            if (sourceList != null && sourceList.Any())
            {
                var ids = sourceList.Select(y => y.CjpId).ToList();
                
                // First drops every current row whose CjpId is not among the source ids.
                if (Items!=null && Items.Any(x=>!ids.Contains(x.CjpId)))
                {
                    var listToRemove = Items.Where(x => !ids.Contains(x.CjpId)).ToList();
                    
                    if (listToRemove != null && listToRemove.Any())
                    {
                        foreach (var item in listToRemove)
                        {
                            this.Remove(item);
                        }
                    }
                }
                if (Items != null && Items.Any(x=>ids.Contains(x.CjpId)))
                {
                    // Nodelist is taken once, before the loop, so rows added inside the loop are
                    // never matched against later source entries.
                    var Nodelist = Items.Where(x => ids.Contains(x.CjpId)).ToList();
                    
                    if (Nodelist != null && Nodelist.Any())
                    {
                        foreach (var item in sourceList)
                        {
                            // Only a non-deleted row with the same non-blank id is updated in
                            // place, keeping its reading and other state. A source entry with a
                            // blank id, or whose only match is deleted, gets a new row, so a
                            // deleted row and a live row can share one id.
                            if (!string.IsNullOrWhiteSpace(item.CjpId) && Nodelist.Any(x => x.CjpId == item.CjpId && x.IsDeleted == false))
                            {
                                var selectedItem = Nodelist.FirstOrDefault(x => x.CjpId == item.CjpId && x.IsDeleted == false);

                                if (selectedItem != null)
                                {
                                    selectedItem.ParameterName = item.ParameterName;
                                    selectedItem.ParameterUnit = item.ParameterUnit;
                                    selectedItem.MaximumRange = item.MaximumRange;
                                    selectedItem.MinimumRange = item.MinimumRange;
                                    selectedItem.IsDeleted = item.IsDeleted;
                                    selectedItem.IsUserDefined = item.IsUserDefined;
                                }
                            }
                            else
                            {
                                // New rows copy only the id, deleted flag, both bounds, name and
                                // unit; the source's reading and CtvId are not carried over.
                                var model = new CBMTaskParameterValueViewModel(new CBMTaskParameterValue
                                {
                                    CjpId = item.CjpId,
                                    IsDeleted = item.IsDeleted,
                                    MaximumRange = item.MaximumRange,
                                    MinimumRange = item.MinimumRange,
                                    ParameterName = item.ParameterName,
                                    ParameterUnit = item.ParameterUnit
                                }, NavigationContext);

                                model.IsFuelOil = true;
                                // Lets a row's checked-state changes reach ValuesChanged.
                                model.FuelOilParamterCheckedValuesChanged = new Action(RaiseValuesChanged);
                                model.IsUserDefined = item.IsUserDefined;

                                this.Add(model);
                            }
                        }
                    }
                }
                else
                {
                    // When no current row matches any source id, the collection is rebuilt from
                    // the source with the same copying and callback wiring as above.
                    this.Clear();

                    this.AddRange(sourceList.Select(x => { var model = new CBMTaskParameterValueViewModel(new CBMTaskParameterValue
                    {
                        CjpId = x.CjpId,
                        IsDeleted = x.IsDeleted,
                        MaximumRange = x.MaximumRange,
                        MinimumRange = x.MinimumRange,
                        ParameterName = x.ParameterName,
                        ParameterUnit = x.ParameterUnit
                    }, NavigationContext);

                        model.IsFuelOil = true;
                        model.FuelOilParamterCheckedValuesChanged = new Action(RaiseValuesChanged);
                        model.IsUserDefined = x.IsUserDefined;

                        return model;
                    }));
                }
            }
        }

        // Method to raise the event
        private void RaiseValuesChanged()
        {
            // The null-conditional call makes raising with no handler a no-op.
            ValuesChanged?.Invoke();
        }

        public override void Cleanup()
        {
            // Drops the handler before base cleanup, so the owner is no longer referenced or
            // called through this field.
            if (ValuesChanged != null)
            {
                ValuesChanged = null;
            }
            base.Cleanup();
        }
    }
}
