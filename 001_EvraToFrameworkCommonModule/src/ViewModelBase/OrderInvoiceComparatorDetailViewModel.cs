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
        /// Has only a setter, so a binding can write the priority but never read it back from this
        /// wrapper, and the PropertyChanged it raises has no getter to fetch.
        /// </summary>
        public WarningPriority ComparatorWarningPriority
        {
            set
            {
                if (this.Entity != null)
                {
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
