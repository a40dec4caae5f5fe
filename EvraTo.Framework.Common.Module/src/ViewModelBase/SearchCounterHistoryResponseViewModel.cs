/*
 * Presents one counter-history search result to the screen, passing each stored field through to
 * the wrapped SearchCounterHistoryResponse with the same write-only-when-present, dirty-on-change
 * setter pattern. Every constructor ends by calling OnInitialised, which runs after the base has
 * taken the entity. OnInitialised derives the broken and calibrated flags from MeterConditionId.
 * It also wraps any fuel-type sub-records as child instances of this same type that share the
 * parent's navigation context, which gives a tree of view models. Selection enablement is held
 * only in this view model and is set from outside. Cleanup releases the child list before the base
 * cleans up.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    [ExcludeFromCodeCoverage]
    public partial class SearchCounterHistoryResponseViewModel : BaseEntityWrapper<SearchCounterHistoryResponse>
    {
        /// <summary>
        /// Builds a new empty entity. The single-argument constructor below routes here with
        /// isStartMarkingDirty true, so a caller who wants it false must call this overload
        /// directly.
        /// </summary>
        public SearchCounterHistoryResponseViewModel(Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new SearchCounterHistoryResponse(), context, true, isStartMarkingDirty, true)
        {
            // Must follow the base constructor, because it reads MeterConditionId and
            // FuelTypeHistoryRecords through Entity.
            OnInitialised();
        }

        public SearchCounterHistoryResponseViewModel(Services.INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity, such as each sub-record that a parent's OnInitialised wraps
        /// through the two-argument overload. It differs from the new-entity constructor only by
        /// passing false as the third base argument.
        /// </summary>
        public SearchCounterHistoryResponseViewModel(SearchCounterHistoryResponse entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // If the entity passed in is null, MeterConditionId reads as null. Both flags then
            // stay false, and the entity check stops any children from being built.
            OnInitialised();
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true. OnInitialised uses this overload for child
        /// records, so every child starts with that flag on.
        /// </summary>
        public SearchCounterHistoryResponseViewModel(SearchCounterHistoryResponse entity, Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// These two flags are derived from MeterConditionId only during initialisation, so later
        /// edits to MeterConditionId do not update them.
        /// </summary>
        private bool _isMeterBroken;
        private bool _isMeterCalibrated;
        /// <summary>
        /// Set only through SetIsEnabledForSelection and never by the entity, so it is not part of
        /// the dirty state.
        /// </summary>
        private bool _isEnabledForSelection;
        /// <summary>
        /// Child wrappers for fuel-type sub-records, built once from the entity; it stays null when
        /// the entity has none.
        /// </summary>
        private List<SearchCounterHistoryResponseViewModel> _fuelTypeHistoryRecords;

        /// <summary>
        /// RunTimeHistoryId and FuelTypeReadingHistoryId are independent strings, so setting one
        /// neither clears nor checks the other.
        /// </summary>
        public string RunTimeHistoryId
        {
            get => Entity?.RunTimeHistoryId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RunTimeHistoryId, value))
                    {
                        Entity.RunTimeHistoryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RunTimeHistoryId);
                }
            }
        }

        public DateTime? HistoryDate
        {
            get => Entity?.HistoryDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HistoryDate, value))
                    {
                        Entity.HistoryDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HistoryDate);
                }
            }
        }

        public int? RunningHours
        {
            get => Entity?.RunningHours;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RunningHours, value))
                    {
                        Entity.RunningHours = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RunningHours);
                }
            }
        }

        /// <summary>
        /// TotalRunningHours is stored as given and is not summed from RunningHours or from the
        /// child records.
        /// </summary>
        public int? TotalRunningHours
        {
            get => Entity?.TotalRunningHours;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalRunningHours, value))
                    {
                        Entity.TotalRunningHours = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalRunningHours);
                }
            }
        }

        /// <summary>
        /// ActualAverage is stored as given, and nothing here computes it from the hour values.
        /// </summary>
        public int? ActualAverage
        {
            get => Entity?.ActualAverage;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActualAverage, value))
                    {
                        Entity.ActualAverage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActualAverage);
                }
            }
        }

        /// <summary>
        /// UpdatedOn and UpdatedBy are not filled in when other properties change. They change only
        /// through their own setters.
        /// </summary>
        public DateTime? UpdatedOn
        {
            get => Entity?.UpdatedOn;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedOn);
                }
            }
        }

        public string UpdateRemarks
        {
            get => Entity?.UpdateRemarks;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UpdateRemarks, value))
                    {
                        Entity.UpdateRemarks = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdateRemarks);
                }
            }
        }

        /// <summary>
        /// Changing this id does not recompute IsMeterBroken or IsMeterCalibrated, which are fixed
        /// at initialisation.
        /// </summary>
        public string MeterConditionId
        {
            get => Entity?.MeterConditionId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MeterConditionId, value))
                    {
                        Entity.MeterConditionId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MeterConditionId);
                }
            }
        }

        public string MeterCondition
        {
            get => Entity?.MeterCondition;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MeterCondition, value))
                    {
                        Entity.MeterCondition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MeterCondition);
                }
            }
        }

        public int? MeterTotalReading
        {
            get => Entity?.MeterTotalReading;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MeterTotalReading, value))
                    {
                        Entity.MeterTotalReading = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MeterTotalReading);
                }
            }
        }

        public string UpdatedBy
        {
            get => Entity?.UpdatedBy;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UpdatedBy, value))
                    {
                        Entity.UpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedBy);
                }
            }
        }

        /// <summary>
        /// The color is a stored string that is not derived from MeterConditionId. Changing the
        /// condition therefore leaves the color as it was.
        /// </summary>
        public string MeterConditionColor
        {
            get => Entity?.MeterConditionColor;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MeterConditionColor, value))
                    {
                        Entity.MeterConditionColor = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MeterConditionColor);
                }
            }
        }

        public string FuelTypeReadingHistoryId
        {
            get => Entity?.FuelTypeReadingHistoryId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FuelTypeReadingHistoryId, value))
                    {
                        Entity.FuelTypeReadingHistoryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FuelTypeReadingHistoryId);
                }
            }
        }

        /// <summary>
        /// MlaIdMeterMode and MeterMode are set separately, so nothing here keeps the mode name
        /// matching its id.
        /// </summary>
        public string MlaIdMeterMode
        {
            get => Entity?.MlaIdMeterMode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MlaIdMeterMode, value))
                    {
                        Entity.MlaIdMeterMode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MlaIdMeterMode);
                }
            }
        }

        public string MeterMode
        {
            get => Entity?.MeterMode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MeterMode, value))
                    {
                        Entity.MeterMode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MeterMode);
                }
            }
        }

        /// <summary>
        /// HierarchyLevel is stored as given. Building the children in FuelTypeHistoryRecords
        /// neither sets it nor checks it against the nesting depth.
        /// </summary>
        public int? HierarchyLevel
        {
            get => Entity?.HierarchyLevel;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HierarchyLevel, value))
                    {
                        Entity.HierarchyLevel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HierarchyLevel);
                }
            }
        }

        /// <summary>
        /// Called when initialised.
        /// </summary>
        private void OnInitialised()
        {
            // A null or blank condition id leaves both flags at their default of false.
            if (!string.IsNullOrWhiteSpace(MeterConditionId))
            {
                // The id is compared against the enum's key value, so the match is an exact,
                // case-sensitive string comparison.
                _isMeterBroken = (MeterConditionId == EnumsHelper.GetKeyValue(ComponentMeterCondition.Broken));
                // The field is assigned directly and the event raised by hand, which has the same
                // effect as calling the IsMeterBroken setter.
                RaisePropertyChanged(() => IsMeterBroken);

                // Both Calibrated and InService count as calibrated, so a meter in either
                // condition shows the same way.
                _isMeterCalibrated = (MeterConditionId == EnumsHelper.GetKeyValue(ComponentMeterCondition.Calibrated) ||
                                      MeterConditionId == EnumsHelper.GetKeyValue(ComponentMeterCondition.InService));
                // A non-blank id that matches none of the three keys leaves both flags false, yet
                // both change events are still raised.
                RaisePropertyChanged(() => IsMeterCalibrated);
            }

            // A null or empty sub-record list creates no children, and FuelTypeHistoryRecords
            // keeps its earlier value.
            if (Entity != null && Entity.FuelTypeHistoryRecords != null && Entity.FuelTypeHistoryRecords.Any())
            {
                // Each child gets the same NavigationContext as its parent, and the children are
                // wrapped in this same view model type, so a child with its own sub-records would
                // build its own children.
                FuelTypeHistoryRecords = new List<SearchCounterHistoryResponseViewModel>(Entity.FuelTypeHistoryRecords.Select(x => new SearchCounterHistoryResponseViewModel(x, NavigationContext)));
            }
        }

        /// <summary>
        /// Sets the is enabled for selection.
        /// </summary>
        /// <param name="isEnabledForSelection">if set to <c>true</c> [is enabled for selection].</param>
        public void SetIsEnabledForSelection(bool isEnabledForSelection)
        {
            // Raised on every call, even when the value has not changed.
            _isEnabledForSelection = isEnabledForSelection;
            RaisePropertyChanged(() => IsEnabledForSelection);
        }

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            // The list is cleared and released before base cleanup; child wrappers are not cleaned
            // up individually.
            if(_fuelTypeHistoryRecords != null)
            {
                // This is the same list object that FuelTypeHistoryRecords returned, so anything
                // holding that reference sees the list emptied as well.
                _fuelTypeHistoryRecords.Clear();
                // Nulling the field directly raises no change event for FuelTypeHistoryRecords.
                _fuelTypeHistoryRecords = null;
            }

            // Base cleanup runs last, after the child list has been released.
            base.Cleanup();
        }

        /// <summary>
        /// The public setter lets callers override the derived value. It writes neither the entity
        /// nor MeterConditionId and does not mark the record dirty, so the flag can disagree with
        /// the stored id.
        /// </summary>
        public bool IsMeterBroken
        {
            get { return _isMeterBroken; }
            set
            {
                _isMeterBroken = value;
                RaisePropertyChanged(() => IsMeterBroken);
            }
        }

        /// <summary>
        /// As with IsMeterBroken, a caller can set this flag and the broken flag true at the same
        /// time, because the setters do not keep them exclusive.
        /// </summary>
        public bool IsMeterCalibrated
        {
            get { return _isMeterCalibrated; }
            set
            {
                _isMeterCalibrated = value;
                RaisePropertyChanged(() => IsMeterCalibrated);
            }
        }

        /// <summary>
        /// Mirrors SetIsEnabledForSelection. Both assign the field and raise the event on every
        /// call, and neither touches the entity.
        /// </summary>
        public bool IsEnabledForSelection
        {
            get { return _isEnabledForSelection; }
            set
            {
                _isEnabledForSelection = value;
                RaisePropertyChanged(() => IsEnabledForSelection);
            }
        }

        /// <summary>
        /// OnInitialised assigns through this setter, so bindings are notified once the child list
        /// is built. Replacing the list later does not clean up the children of the old list.
        /// </summary>
        public List<SearchCounterHistoryResponseViewModel> FuelTypeHistoryRecords
        {
            get { return _fuelTypeHistoryRecords; }
            set
            {
                _fuelTypeHistoryRecords = value;
                RaisePropertyChanged(() => FuelTypeHistoryRecords);
            }
        }
    }
}
