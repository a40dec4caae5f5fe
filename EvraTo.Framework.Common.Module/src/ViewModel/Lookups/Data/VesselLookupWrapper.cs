/*
 * Wraps a ManagementVesselDetail for vessel lookups and shows its fields without failing on a
 * missing entity: strings fall back to "" and dates to null. It also builds display strings from
 * the accounting company id and the vessel name, and holds IsDisabled and IsSelected flags set
 * through Set. The second constructor builds the wrapped detail from a VesselDetails by copying
 * only the vessel id, the vessel name and the accounting company id. The date fields then keep
 * whatever a new ManagementVesselDetail holds.
 */
using System;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public class VesselLookupWrapper : BaseWrapper<ManagementVesselDetail>
    {
        bool _isDisabled;
        bool _isSelected;

        public VesselLookupWrapper(ManagementVesselDetail entity) : base(entity)
        {
        }

        /// <summary>
        /// entity must not be null, since its fields are read directly.
        /// </summary>
        public VesselLookupWrapper(VesselDetails entity, INavigationContext context) : base(context)
        {
            Entity = new ManagementVesselDetail()
            {
                VesselId = entity.VesselId,
                VesselName = entity.VesselName,
                AccountingCompanyId = entity.AccountingCompanyId
            };
        }
      
        /// <summary>
        /// This is empty when VesselId is blank, even if a name exists. Otherwise
        /// AccountingCompanyId "A1" with VesselName "V" gives "A1 - V", and a null company id gives
        /// " - V".
        /// </summary>
        public string     Display                            { get { return (Entity != null) && (!string.IsNullOrWhiteSpace(Entity.VesselId)) ? Entity.AccountingCompanyId + " - " + Entity.VesselName : ""; } }
        public string     VesselName                         { get { return Entity != null ? Entity.VesselName : ""; } }
        public string     AccountingCompanyId                { get { return Entity != null ? Entity.AccountingCompanyId : ""; } }
        public string     VesselId                           { get { return Entity != null ? Entity.VesselId : ""; } }
        public DateTime?  ManagementStartDate                { get { return Entity?.ManagementStartDate; } }
        public DateTime?  ManagementEndDate                  { get { return Entity?.ManagementEndDate; } }
        public DateTime?  VesselManagementPurchasingDateEnd  { get { return Entity?.VesselManagementPurchasingDateEnd; } }
        public DateTime?  VesselManagementPurchasingDateStart{ get { return Entity?.VesselManagementPurchasingDateStart; } }
        /// <summary>
        /// This matches Display except that a blank company id gives just the vessel name, so "V"
        /// instead of " - V".
        /// </summary>
        public string     DisplayWithoutCoyId                { get { return (Entity != null) && (!string.IsNullOrWhiteSpace(Entity.VesselId)) ? string.IsNullOrWhiteSpace(Entity.AccountingCompanyId) ? Entity.VesselName : Entity.AccountingCompanyId + " - " + Entity.VesselName : ""; } }
        public DateTime?  VesselMgmtAcctStartDate            { get { return Entity?.VesselMgmtAcctStartDate; } }
        public DateTime?  VesselMgmtAcctsEndDate             { get { return Entity?.VesselMgmtAcctsEndDate; } }

        public bool IsDisabled
        {
            get { return _isDisabled; }
            set { Set(() => IsDisabled, ref _isDisabled, value); }
        }
        public bool IsSelected
        {
            get { return _isSelected; }
            set { Set(() => IsSelected, ref _isSelected, value); }
        }

        /// <summary>
        /// Unlike Display, this ignores VesselId. A blank name gives the company id alone, so "A1"
        /// with no name gives "A1", and a missing entity gives "".
        /// </summary>
        public string AccountingCompanyWithCoy => AccountingCompanyId + (string.IsNullOrWhiteSpace(VesselName) ? "" : $" - {VesselName}");
    }
}
