/*
 * Wraps a VesselMonthlyPerformanceDate entity for a view, exposing MonthlyPerformanceId,
 * MonthPerformanceDate and CargoType as properties that read and write the entity, and IsSelected
 * and ForegroundColor as values kept in fields of the view model. Each entity-backed setter runs
 * its public Changing hook with the value by reference, writes the entity and calls AddIsDirty
 * only when the value differs, runs the Changed hook and then raises PropertyChanged. Changing
 * IsSelected raises the IsSelectedChanged event for subscribers. All hooks here are empty, so a
 * setter's effect is the entity write, dirty marking and notifications.
 */
using System;
using EvraTo.Contracts.Custom.Performance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Vessel
{
    public partial class VesselMonthlyPerformanceDateViewModel : BaseEntityWrapper<VesselMonthlyPerformanceDate>
    {
        #region Constructors

        /// <summary>
        /// Both constructors pass false as the third base argument, including the one that creates
        /// a fresh entity, and neither takes an isStartMarkingDirty flag.
        /// </summary>
        public VesselMonthlyPerformanceDateViewModel(VesselMonthlyPerformanceDate entity, INavigationContext context) : base(entity, context, false)
        {
            OnInitialised();
        }

        public VesselMonthlyPerformanceDateViewModel(INavigationContext context) : base(new VesselMonthlyPerformanceDate(), context, false)
        {
            // OnCreated runs before OnInitialised; both are empty, so this constructor only builds
            // a new VesselMonthlyPerformanceDate and hands it to the base.
            OnCreated();
            OnInitialised();
        }

        #endregion
        
        #region "OnCreated"

        public void OnCreated()
        {
        }
                
        #endregion
        #region "OnInitialised"

        public void OnInitialised()
        {
        }
                
        #endregion
        
        #region "OnLoadIndicatorChanged"

        public void OnLoadIndicatorChanged()
        {
        }
                
        #endregion
        #region "OnLoadIndicatorChanging"

        public void OnLoadIndicatorChanging(ref decimal value)
        {
        }
                
        #endregion
        #region "OnMonthlyPerformanceIdChanged"

        public void OnMonthlyPerformanceIdChanged()
        {
        }
                
        #endregion
        #region "OnMonthlyPerformanceIdChanging"

        public void OnMonthlyPerformanceIdChanging(ref string value)
        {
        }
                
        #endregion
        #region "OnMonthPerformanceDateChanging"

        public void OnMonthPerformanceDateChanging(ref string value)
        {
        }
                
        #endregion
        #region "OnMonthPerformanceDateChanged"

        public void OnMonthPerformanceDateChanged()
        {
        }
                
        #endregion
        #region "OnCargoTypeChanging"

        public void OnCargoTypeChanging(ref string value)
        {
        }
                
        #endregion
        #region "OnCargoTypeChanged"

        public void OnCargoTypeChanged()
        {
        }

        #endregion
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                // The event fires only when Set reports an actual change, so re-selecting an
                // already selected item notifies nobody.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    // With no subscribers the event is null and nothing is raised; the event
                    // carries no data, so handlers read IsSelected from the sender.
                    if (IsSelectedChanged != null)
                    {
                        IsSelectedChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        #region "Properties"

        /// <summary>
        /// Gets or sets MonthlyPerformanceId
        /// </summary>
        public string MonthlyPerformanceId
        {
            get
            {
                return Entity == null ? default(string) : Entity.MonthlyPerformanceId;
            }
            set
            {
                // A null Entity makes the assignment a no-op, and the getter returns null in that
                // case.
                if (Entity != null)
                {
                    OnMonthlyPerformanceIdChanging(ref value);
                    // Equal values, including null against null, skip the write, AddIsDirty and
                    // the Changed hook, but PropertyChanged below is still raised.
                    if (!Equals(Entity.MonthlyPerformanceId, value))
                    {
                        Entity.MonthlyPerformanceId = value;
                        // Calls AddIsDirty directly, unlike the TaskMappedRanks wrapper, which
                        // goes through AddConditionalIsDirty.
                        AddIsDirty();
                        OnMonthlyPerformanceIdChanged();
                    }
                    RaisePropertyChanged(() => MonthlyPerformanceId);
                }
            }
        }

        /// <summary>
        /// Gets or sets MonthPerformanceDate
        /// </summary>
        public string MonthPerformanceDate
        {
            get
            {
                return Entity == null ? default(string) : Entity.MonthPerformanceDate;
            }
            set
            {
                if (Entity != null)
                {
                    OnMonthPerformanceDateChanging(ref value);
                    if (!Equals(Entity.MonthPerformanceDate, value))
                    {
                        // The date is held as a string, so Equals compares text: the same date
                        // written in two formats counts as a change and marks the wrapper dirty.
                        Entity.MonthPerformanceDate = value;
                        AddIsDirty();
                        OnMonthPerformanceDateChanged();
                    }
                    RaisePropertyChanged(() => MonthPerformanceDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets CargoType
        /// </summary>
        public string CargoType
        {
            get
            {
                return Entity == null ? default(string) : Entity.CargoType;
            }
            set
            {
                if (Entity != null)
                {
                    OnCargoTypeChanging(ref value);
                    if (!Equals(Entity.CargoType, value))
                    {
                        Entity.CargoType = value;
                        AddIsDirty();
                        OnCargoTypeChanged();
                    }
                    RaisePropertyChanged(() => CargoType);
                }
            }
        }
        public string ForegroundColor
        {
            get
            {
                return _foregroundColor;
            }
            set
            {
                // Kept only on the view model: setting it never touches the entity or the dirty
                // state, and it has no Changing or Changed hook.
                Set(() => ForegroundColor, ref _foregroundColor, value);
            }
        }
        #endregion
    }
}
