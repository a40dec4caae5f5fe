/*
 * Exposes a customer detail's invoice date for binding, marking the entity dirty only when the
 * value changes.
 */
using System;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    public partial class HOBBatchCustomerDetailsViewModel : BaseEntityWrapper<HOBBatchCustomerDetails>
    {
        #region Property

        /// <summary>
        /// Null without an entity. With one, PropertyChanged is raised on every set, even when the
        /// value is unchanged.
        /// </summary>
        public DateTime? InvoiceDate
        {
            get { return Entity?.InvoiceDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceDate, value))
                    {
                        Entity.InvoiceDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceDate);
                }
            }
        }

        #endregion

    }
}
