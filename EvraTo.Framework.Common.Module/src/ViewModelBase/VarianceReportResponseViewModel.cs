/*
 * Exposes the transaction date and work and rest status of a variance report response for binding.
 * Each setter writes through to the entity, marks it dirty only when the value changes, and is
 * ignored when there is no entity.
 */
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VarianceReportResponseViewModel : BaseEntityWrapper<VarianceReportResponse>
    {
        #region Property
        public System.DateTime TransactionDate
        {
            // With no entity this returns default(DateTime), which is DateTime.MinValue, rather
            // than null, because the property is not nullable.
            get => Entity?.TransactionDate ?? new System.DateTime();
            set
            {
                if (Entity != null)
                {
                    if (!System.Object.Equals(Entity.TransactionDate, value))
                    {
                        Entity.TransactionDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => TransactionDate);
                }
            }
        }
        /// <summary>
        /// Null either when there is no entity or when the entity has no status.
        /// </summary>
        public WorkAndRestStatus? Status
        {
            get => Entity?.Status;
            set
            {
                if (Entity != null)
                {
                    if (!System.Object.Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Status);
                }
            }
        }
        #endregion
    }
}
