using System;
using EvraTo.DataServices.Shared.ViewModelBase;
using EvraTo.Contracts.Custom;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Tank summary row. ROB and fill percentage are derived from tank capacity and free capacity.
    /// </summary>
    public class DischargeTankSummaryResponseViewModel : BaseEntityWrapper<DischargeTankSummaryResponse>
    {
        #region Public Properties
        /// <summary>
        /// ROB and Percentage live only in the view model and are not stored on the entity.
        /// </summary>
        private Decimal? _rob;
        private Double? _percentage;
        public Decimal? ROB
        {
            get { return _rob; }
            set { Set(() => ROB, ref _rob, value); }
        }
        public Double? Percentage
        {
            get { return _percentage; }
            // Set returns true only when the value changed, and only then is FormattedPercentage
            // refreshed.
            set { if(Set(() => Percentage, ref _percentage, value)) { RaisePropertyChanged(() => FormattedPercentage); } }
        }

        public string FormattedPercentage
        {
            get
            {
                if(Percentage != null)
                {
                    // Rounds to at most two decimals. For example 45.678 gives "45.68%" and 50
                    // gives "50%".
                    return Percentage.Value.ToString("#.##") + '%';
                }
                return null;
            }
        }

        #endregion
        #region Custom Region
        public Decimal? FreeCapacity
        {
            get
            {
                return Entity != null ? Entity.FreeCapacity : (Decimal?)default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FreeCapacity, value))
                    {
                        Entity.FreeCapacity = value;
                        AddConditionalIsDirty();
                        // Recomputes ROB and Percentage only when free capacity actually changes
                        // through this setter.
                        OnFreeCapacityChanged();
                    }
                    RaisePropertyChanged(() => FreeCapacity);
                }
            }
        }
        public Decimal? TankCapacity
        {
            get
            {
                return Entity != null ? Entity.TankCapacity : (Decimal?)default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TankCapacity, value))
                    {
                        Entity.TankCapacity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TankCapacity);
                }
            }
        }
        #endregion
        #region Constructor Region
        public DischargeTankSummaryResponseViewModel(DischargeTankSummaryResponse entity, INavigationContext context)
            : this(entity, context, true)
        { }

        public DischargeTankSummaryResponseViewModel(DischargeTankSummaryResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
            OnInitialised();
        }

        public DischargeTankSummaryResponseViewModel(INavigationContext context)
            : this(context, true)
        { }

        public DischargeTankSummaryResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new DischargeTankSummaryResponse(), context, true, isStartMarkingDirty)
        {
            OnInitialised();
        }
        /// <summary>
        /// Parameterless constructor is used to create the VideModel instance dynamically. 
        /// A separate constructor with parameter should call more parameterless constructor which acts as bridge and initializes the VMService
        /// </summary>
        /// <remarks>
        /// this will not initialize VMService hence Don't perform any DB operation with this.
        /// </remarks> 
        public DischargeTankSummaryResponseViewModel() { }
        #endregion
        #region OnIntialised
        private void OnInitialised()
        {
            // Lifted nullable subtraction gives null if either capacity is null. For example 1000
            // capacity with 250 free gives an ROB of 750 and 75%.
            ROB = TankCapacity - FreeCapacity;
            // The percentage is null whenever ROB or capacity is null. A zero tank capacity makes
            // the decimal division throw.
            Percentage = (ROB == null || TankCapacity == null) ? (double?)null : (double)(ROB.Value / TankCapacity.Value * 100);
        }
        #endregion
        /// <summary>
        /// Repeats the calculation in OnInitialised, and the two must be kept in step.
        /// </summary>
        private void OnFreeCapacityChanged()
        {
            ROB = TankCapacity - FreeCapacity;
            Percentage = (ROB == null || TankCapacity == null) ? (double?)null : (double)(ROB.Value / TankCapacity.Value * 100);
        }
    }
}
