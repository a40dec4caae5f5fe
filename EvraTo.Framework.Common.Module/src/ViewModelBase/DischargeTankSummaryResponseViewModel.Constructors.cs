using System;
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
    public partial class DischargeTankSummaryResponseViewModel : BaseEntityWrapper<DischargeTankSummaryResponse>
    {

        #region Public Properties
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

        #endregion
        #region Custom Region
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
        #endregion
    }
}
