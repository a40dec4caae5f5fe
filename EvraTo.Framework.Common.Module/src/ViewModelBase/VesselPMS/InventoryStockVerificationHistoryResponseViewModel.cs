/*
 * Exposes when an inventory stock verification history entry was verified, for binding. The
 * partial Changing hook may adjust the value first, the entity is marked dirty and the Changed
 * hook runs only on a real change, and with no entity the setter does nothing.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.VesselPMS
{
    public partial class InventoryStockVerificationHistoryResponseViewModel : BaseEntityWrapper<InventoryStockVerificationHistoryResponse>
    {
        public DateTime? VerifiedOn
        {
            get => Entity?.VerifiedOn;
            set
            {
                if (Entity == null) return;
                OnVerifiedOnChanging(ref value);
                if (!Equals(Entity.VerifiedOn, value))
                {
                    Entity.VerifiedOn = value;
                    AddConditionalIsDirty();
                    OnVerifiedOnChanged();
                }
                RaisePropertyChanged(() => VerifiedOn);
            }
        }
    }
}
