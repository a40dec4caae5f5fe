/*
 * Wraps a risk assessment request whose StartDate and EndDate are non-nullable dates, giving them
 * write-through change tracking and change notification for binding.
 */
using System;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.Framework.Common.Table;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// This is view model for request
    /// </summary>
    public partial class RiskAssessmentRequestViewModel : BaseEntityWrapper<RiskAssessmentRequest>
    {
        #region Public Properties
        
        public DateTime StartDate
        {
            get
            {
                // Without an entity this reads as DateTime.MinValue, so bindings get the minimum
                // date rather than null.
                return this.Entity?.StartDate ?? default(DateTime);
            }
            set
            {
                if (Entity != null)
                {
                    if (!this.Entity.StartDate.Equals(value))
                    {
                        this.Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }
                    // Raised on every assignment with an entity present, even when the date was
                    // equal and nothing was marked dirty; with no entity the assignment is
                    // dropped.
                    this.RaisePropertyChanged(() => StartDate);
                }
            }
        }
        public DateTime EndDate
        {
            get
            {
                return this.Entity?.EndDate ?? default(DateTime);
            }
            set
            {
                if (Entity != null)
                {
                    if (!this.Entity.EndDate.Equals(value))
                    {
                        this.Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => EndDate);
                }
            }
        }
        #endregion
    }
}
