using System;
using System.Windows.Markup;
using EvraTo.Contracts.Custom.Performance;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Vessel
{
    /// <summary>
    /// Represents a ViewModelBase class for VesselMonthlyPerformanceDate with properties that you can use to manipulate entity properties.
    /// </summary>
    public partial class VesselMonthlyPerformanceDateViewModel : BaseEntityWrapper<VesselMonthlyPerformanceDate>
    {
        #region Property Fields

        private bool _isSelected;
        private string _foregroundColor;

        #endregion



        #region Accessible Properties


        /// <summary>
        /// Represents the LoadIndicator property of the entity.
        /// </summary>     
        public decimal LoadIndicator
        {
            // A missing entity reads as zero.
            get => Entity?.LoadIndicator ?? 0m;
            set
            {
                if (Entity == null) return;
                OnLoadIndicatorChanging(ref value);
                if (!Equals(Entity.LoadIndicator, value))
                {
                    Entity.LoadIndicator = value;
                    // This path always calls AddIsDirty, without the conditional variant.
                    AddIsDirty();
                    OnLoadIndicatorChanged();
                }
                RaisePropertyChanged(() => LoadIndicator);
            }
        }

        /// <summary>
        /// Raised by code that lives in the other part of this partial class.
        /// </summary>
        public event EventHandler IsSelectedChanged;

        #endregion
    }
}
