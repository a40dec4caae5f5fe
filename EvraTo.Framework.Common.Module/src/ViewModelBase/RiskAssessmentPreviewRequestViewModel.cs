/*
 * Wraps a risk assessment preview request, exposing optional StartDate and EndDate that write
 * through to the entity, call AddConditionalIsDirty only on a real change and always notify while
 * an entity exists.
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
    public partial class RiskAssessmentPreviewRequestViewModel : BaseEntityWrapper<RiskAssessmentPreviewRequest>
    {
        #region Public Properties
       
        public DateTime? StartDate
        {
            get
            {
                // Null both when no entity is wrapped and when the request has no start date.
                return this.Entity?.StartDate;
            }
            set
            {
                if (Entity != null)
                {
                    // No relation between StartDate and EndDate is checked here; either may be set
                    // alone or before the other.
                    if (!this.Entity.StartDate.Equals(value))
                    {
                        this.Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => StartDate);
                }
            }
        }
        public DateTime? EndDate
        {
            get
            {
                return this.Entity?.EndDate;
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
