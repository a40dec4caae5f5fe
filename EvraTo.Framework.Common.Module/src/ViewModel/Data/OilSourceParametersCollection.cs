/*
 * Holds fuel-oil parameter view models that are filled either from a service call or by merging
 * another list, and tells one listener when an item's checked values change. GetParameterList
 * builds its request from the grade, source and template ids set beforehand through the
 * properties. It clears the list, awaits the service, and overlays saved range values matched by
 * CjpId. ImportData reconciles the current items with a source list: it removes items whose CjpId
 * is absent, updates matching non-deleted ones and adds the rest. Items that ImportData creates
 * route their change callback to ValuesChanged, which Cleanup drops before the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class OilSourceParametersCollection : BaseEntityCollection<CBMTaskParameterValueViewModel>
    {
        /// <summary>
        /// Invoked through RaiseValuesChanged by items created in ImportData; Cleanup sets it to
        /// null.
        /// </summary>
        public Action ValuesChanged;
        private string _parentId;
        private string _fuelOilGradeId;
        private string _fuelOilSourceId;
        private string _taskTemplateId;

        /// <summary>
        /// These three ids are read only when GetParameterList builds its request, so they must be
        /// set before that call to take effect.
        /// </summary>
        public string FuelOilGradeId { get { return this._fuelOilGradeId; } set { this._fuelOilGradeId = value; } }
        public string FuelOilSourceId { get { return this._fuelOilSourceId; } set { this._fuelOilSourceId = value; } }
        public string TaskTemplateId { get { return this._taskTemplateId; } set { this._taskTemplateId = value; } }

        private bool _isReportWorkDone;
        private List<CBMTaskConditionViewModel> _standardValues;
        /// <summary>
        /// Keeps the given list reference as is; the list is not copied.
        /// </summary>
        public OilSourceParametersCollection(INavigationContext context, bool isreportWorkDone,
                                             List<CBMTaskConditionViewModel> standardValues) : base(context)
        {
            this._isReportWorkDone = isreportWorkDone;
            this._standardValues = standardValues;
        }

        /// <summary>
        /// Parameterless constructor for the designer. It uses the design navigation context.
        /// </summary>
        /// <summary>
        /// The parameters of the task whose id is given, outside report work done and without
        /// standard values.
        /// </summary>
        public OilSourceParametersCollection(INavigationContext context, string parentId) : base(context)
        {
            this._parentId = parentId;
        }

        /// <summary>
        /// Passes a design context to the base; sample items are added only when IsInDesignMode is
        /// true, otherwise the collection stays empty.
        /// </summary>
        public OilSourceParametersCollection() : base(Services.Default.NavigationContext.DesignContext())
        {
            // The sample readings sit inside their ranges: 20 is the Velocity minimum in 20–100,
            // and 30 lies in the Displacement range 10–50.
            int currentParamValue = 20,
                currentParamValue1 = 30;
            if (IsInDesignMode)
            {
                var _item = new CBMTaskParameterValueViewModel(new CBMTaskParameterValue()
                {
                    ParameterName = "Velocity",
                    ParameterUnit = "mm/s or ips",
                    MaximumRange = 100,
                    MinimumRange = 20,
                }, NavigationContext.DesignContext());
                _item.CurrentReading = currentParamValue;
                _item.ConditionColor = "#8A2BE2";
                var _item1 = new CBMTaskParameterValueViewModel(new CBMTaskParameterValue()
                {
                    ParameterName = "Displacement",
                    ParameterUnit = "MM",
                    MaximumRange = 50,
                    MinimumRange = 10,
                }, NavigationContext.DesignContext());
                _item1.CurrentReading = currentParamValue1;
                _item1.ConditionColor = "#00B200";
                Add(_item);
                Add(_item1);
            }
        }

        /// <summary>
        /// Replaces the contents with the service's parameters for the task id and the stored ids,
        /// marking each item as fuel oil; unlike ImportData, it does not wire the items' change
        /// callback.
        /// </summary>
        public async Task GetParameterList(string cbmTypeId,
                                    List<CBMTaskParameterValue> savedParameterList)
        {
            // Clearing first makes a second call replace the list rather than append to it.
            if (this.Items != null && this.Items.Any()) { this.Clear(); }
            this.AddIsBusy();
            List<CBMTaskParameterValue> parameterlist = null;
            CBMTaskParameterRequest request = new CBMTaskParameterRequest() { TaskId = cbmTypeId,
                                                    FuelSourceId = this._fuelOilSourceId, GradeId = this._fuelOilGradeId,
                                                    TaskTemplateId = this._taskTemplateId  };
            // The finally block removes the busy state even on cancellation or a failing call.
            // Cancellation is swallowed and leaves parameterlist null; other exceptions propagate
            // after the busy state is removed.
            try
            {
                parameterlist = await VMService.DataService.VesselServiceCoreAPI.GetFluidAnalysisParameters(request, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }
            // A null or empty result leaves the collection empty, since it was cleared above.
            if (parameterlist != null && parameterlist.Any())
            {
                if (savedParameterList != null && savedParameterList.Any())
                {
                    foreach (var param in parameterlist)
                    {
                        // Only the first saved entry with the same CjpId is used, so later
                        // duplicates in savedParameterList are ignored.
                        var selectedSavedParamter = savedParameterList.Where(x => x.CjpId == param.CjpId).FirstOrDefault();
                        if (selectedSavedParamter != null)
                        {
                            // Saved CtvId and ranges override the service values on the returned
                            // objects themselves; all other fields keep what the service sent.
                            param.CtvId = selectedSavedParamter.CtvId;
                            param.MaximumRange = selectedSavedParamter.MaximumRange;
                            param.MinimumRange = selectedSavedParamter.MinimumRange;
                            Add(new CBMTaskParameterValueViewModel(param, this.NavigationContext)
                            {
                                IsFuelOil = true
                            });
                        }
                        else
                        {
                            // A parameter with no saved match is added exactly as returned.
                            this.Add(new CBMTaskParameterValueViewModel(param, this.NavigationContext)
                            {
                                IsFuelOil = true
                            });
                        }
                    }
                }
                else
                {
                    // Without saved values, every returned parameter is wrapped and added in a
                    // single AddRange.
                    this.AddRange(parameterlist.Select(x => new CBMTaskParameterValueViewModel(x, this.NavigationContext)
                    {
                        IsFuelOil = true
                    }));
                }
            }
        }

        public void ImportData(List<CBMTaskParameterValueViewModel> sourceList)
        {
            // A null or empty source list leaves the current items untouched.
            if (sourceList != null && sourceList.Any())
            {
                var ids = sourceList.Select(y => y.CjpId).ToList();
                if (this.Items != null && this.Items.Any(x => !ids.Contains(x.CjpId)))
                {
                    // The ToList snapshot lets Remove run without modifying Items while it is
                    // being enumerated.
                    var itemstoDel = this.Items.Where(x => !ids.Contains(x.CjpId)).ToList();
                    if (itemstoDel != null && itemstoDel.Any())
                    {
                        foreach (var _item in itemstoDel)
                        {
                            this.Remove(_item);
                        }
                    }
                }
                // If no remaining item shares a CjpId with the source, the else branch clears and
                // rebuilds from the source list instead of merging.
                if (this.Items != null && this.Items.Any(x => ids.Contains(x.CjpId)))
                {
                    var itemsToUpdateFrom = this.Items.Where(x => ids.Contains(x.CjpId)).ToList();
                    if (itemsToUpdateFrom != null && itemsToUpdateFrom.Any())
                    {
                        foreach (var item in sourceList)
                        {
                            // A source item updates an existing one only when its CjpId is
                            // non-blank and a non-deleted item has it. Otherwise a new item is
                            // added. For example, an existing deleted item "A" plus a source item
                            // "A" leaves two items with "A", and blank-id source items are always
                            // added.
                            if (!string.IsNullOrWhiteSpace(item.CjpId) && itemsToUpdateFrom.Any(x => x.CjpId == item.CjpId && !x.IsDeleted))
                            {
                                var itemToEdit = itemsToUpdateFrom.FirstOrDefault(x => x.CjpId == item.CjpId && !x.IsDeleted);
                                if (itemToEdit != null)
                                {
                                    itemToEdit.ParameterName = item.ParameterName;
                                    itemToEdit.ParameterUnit = item.ParameterUnit;
                                    itemToEdit.MaximumRange = item.MaximumRange;
                                    itemToEdit.MinimumRange = item.MinimumRange;
                                    // Copying IsDeleted can mark the edited item deleted, and a
                                    // later import will then no longer match it.
                                    itemToEdit.IsDeleted = item.IsDeleted;
                                    itemToEdit.IsUserDefined = item.IsUserDefined;
                                }
                            }
                            else
                            {
                                // Only id, deletion flag, ranges, name and unit are carried into
                                // the new item; readings, colour and CtvId are not.
                                var _item = new CBMTaskParameterValueViewModel(new CBMTaskParameterValue
                                {
                                    CjpId = item.CjpId,
                                    IsDeleted = item.IsDeleted,
                                    MaximumRange = item.MaximumRange,
                                    MinimumRange = item.MinimumRange,
                                    ParameterName = item.ParameterName,
                                    ParameterUnit = item.ParameterUnit
                                }, this.NavigationContext);
                                _item.IsFuelOil = true;
                                // Wiring the callback lets a change in this item's checked values
                                // reach ValuesChanged.
                                _item.FuelOilParamterCheckedValuesChanged = RaiseValuesChanged;
                                _item.IsUserDefined = item.IsUserDefined;
                                this.Add(_item);
                            }
                        }
                    }
                }
                else
                {
                    // Here the collection ends up holding exactly one new item per source entry,
                    // each wired like those added in the merge branch.
                    this.Clear();

                    this.AddRange(sourceList.Select(x =>
                    {
                        var _item = new CBMTaskParameterValueViewModel(new CBMTaskParameterValue
                        {
                            CjpId = x.CjpId,
                            IsDeleted = x.IsDeleted,
                            MaximumRange = x.MaximumRange,
                            MinimumRange = x.MinimumRange,
                            ParameterName = x.ParameterName,
                            ParameterUnit = x.ParameterUnit
                        }, this.NavigationContext);
                        _item.IsFuelOil = true;
                        _item.FuelOilParamterCheckedValuesChanged = RaiseValuesChanged;
                        _item.IsUserDefined = x.IsUserDefined;
                        return _item;
                    }));
                }
            }
        }
        /// <summary>
        /// The null check avoids an exception when no listener is attached, for example after
        /// Cleanup.
        /// </summary>
        private void RaiseValuesChanged()
        {
            if (ValuesChanged != null)
            {
                ValuesChanged();
            }
        }

        /// <summary>
        /// Dropping the listener before base cleanup stops items that still hold RaiseValuesChanged
        /// from reaching the former subscriber.
        /// </summary>
        public override void Cleanup()
        {
            if (ValuesChanged != null)
            {
                ValuesChanged = null;
            }
            base.Cleanup();
        }
    }
}
