/*
 * Wraps a TrialGraphDetail so its load percentage and parameter average can be bound as
 * non-nullable decimals. Getters fall back to 0 when no entity is wrapped. Setters write through
 * to the entity only when the value changes, mark it dirty at that point, and always raise the
 * change notification while an entity is present.
 */
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.ViewModel;
using System.Linq.Expressions;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// ViewModel for TrialGraphDetail
    /// </summary>
    public partial class TrialGraphDetailViewModel : BaseEntityWrapper<TrialGraphDetail>
    {     
        private string _strokeColor;
        private string _templateColor;
        private string _monthlyPerformance;

        /// <summary>
        /// Gets or sets the Load Percentage
        /// </summary>
        public decimal LoadPercentage
        {
            // The fallback to 0 makes a missing entity look like a real zero load, so callers
            // cannot tell the two apart from this value alone.
            get => Entity?.LoadPercentage ?? 0;
            set
            {
                if (Entity != null)
                {
                    // Boxed decimals compare by value, so 50 and 50.0 count as equal and leave the
                    // dirty state unchanged.
                    if (!Equals(Entity.LoadPercentage, value))
                    {
                        Entity.LoadPercentage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LoadPercentage);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Parameter's Average Value
        /// </summary>
        public decimal ParameterAverageValue
        {
            // Same 0 fallback as LoadPercentage, so without an entity a set has no effect and the
            // value still reads 0.
            get => Entity?.ParameterAverageValue ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParameterAverageValue, value))
                    {
                        Entity.ParameterAverageValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParameterAverageValue);
                }
            }
        }
    }
}
