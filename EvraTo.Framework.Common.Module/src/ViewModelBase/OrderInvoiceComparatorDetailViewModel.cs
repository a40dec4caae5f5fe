/*
 * Adds the comparison's warning priority to the order and invoice detail wrapper, reading it from
 * the wrapped entity and writing it only when an entity is present.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps an OrderInvoiceComparatorDetail.
    /// </summary>
    public partial class OrderInvoiceComparatorDetailViewModel : BaseEntityWrapper<OrderInvoiceComparatorDetail>
    {
        #region Properties
        /// <summary>
        /// Reads and sets the warning priority on Entity.
        /// </summary>
        public WarningPriority ComparatorWarningPriority
        {
            // With no entity this returns the enum's zero value, which looks the same as a record
            // that really stores that priority.
            get { return this.Entity != null ? this.Entity.ComparatorWarningPriority : default(WarningPriority); }
            set
            {
                if (this.Entity != null)
                {
                    // Enum values are boxed here but compared by value, so setting the same
                    // priority again leaves the dirty state as it was.
                    if (!object.Equals(this.Entity.ComparatorWarningPriority, value))
                    {
                        this.Entity.ComparatorWarningPriority = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ComparatorWarningPriority);
                }
            }
        }
        #endregion
    }
}
