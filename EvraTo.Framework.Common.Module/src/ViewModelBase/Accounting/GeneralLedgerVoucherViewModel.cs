/*
 * Exposes a general ledger voucher's status for binding, marking the entity dirty when it changes
 * and notifying on every set.
 */
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    public partial class GeneralLedgerVoucherViewModel : BaseEntityWrapper<GeneralLedgerVoucher>
    {
        #region Properties

        /// <summary>
        /// Reads as the enum's default value when there is no entity; a set without an entity does
        /// nothing.
        /// </summary>
        public GLVoucherStatus Status
        {
            get { return Entity?.Status ?? default(GLVoucherStatus); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Status);
                }
            }
        }
        #endregion
    }
}
