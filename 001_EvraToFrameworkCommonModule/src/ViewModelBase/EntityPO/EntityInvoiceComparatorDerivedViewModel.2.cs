using System.Collections.Generic;
using System.Linq;
using Model = EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EntityPO
{
    public class EntityInvoiceComparatorDerivedViewModel : EntityInvoiceComparatorDetailViewModel
    {
        /// <summary>
        /// Set only by the constructor, before the warning list is built.
        /// </summary>
        public bool IsForPending = false;

        private List<Invoicing.EntityComparatorWarningDetailsWithKPI> _warningList;

        public List<Invoicing.EntityComparatorWarningDetailsWithKPI> WarningList
        {
            get { return _warningList; }
            set
            {
                Set(() => WarningList, ref _warningList, value);
            }
        }

        /// <summary>
        /// Worked out on every read, with no change notice raised for it here. Red maps to Red and
        /// Yellow to Yellow. Every other priority maps to Green.
        /// </summary>
        public Model.KPI ComparatorWarningTypeColor
        {
            get
            {
                if (ComparatorWarningType == EvraTo.DataServices.Shared.Enumerations.Accounts.EntityComparatorWarningPriority.RedWarning)
                {
                    return Model.KPI.Red;
                }
                else if (ComparatorWarningType == EvraTo.DataServices.Shared.Enumerations.Accounts.EntityComparatorWarningPriority.YellowWarning)
                {
                    return Model.KPI.Yellow;
                }
                else
                {
                    return Model.KPI.Green;
                }
            }
        }

        public Model.KPI ComparatorStatusColor
        {
            get
            {
                // The three blocked statuses show Yellow and a query issued to the supplier shows
                // Green. Any other status gets default(Model.KPI), the enum's zero value.
                return (ComparatorStatusEnum == EvraTo.DataServices.Shared.Enumerations.Accounts.EntityInvoiceComparatorStatus.BlockedByAccountsAssessmentYes
                    || ComparatorStatusEnum == EvraTo.DataServices.Shared.Enumerations.Accounts.EntityInvoiceComparatorStatus.BlockedByAccountsAssessmentQueries
                    || ComparatorStatusEnum == EvraTo.DataServices.Shared.Enumerations.Accounts.EntityInvoiceComparatorStatus.BlockedByRuleFlag)
                    ? Model.KPI.Yellow
                    : ComparatorStatusEnum == EvraTo.DataServices.Shared.Enumerations.Accounts.EntityInvoiceComparatorStatus.QueryIssuedToSuppier
                    ? Model.KPI.Green
                    : default(Model.KPI);
            }
        }

        public EntityInvoiceComparatorDerivedViewModel(Contracts.Custom.EntityPurchasing.EntityInvoiceComparatorDetail entity, bool isForPending, Services.INavigationContext navigationContext) : base(entity, navigationContext)
        {
            IsForPending = isForPending;
            SetWarningList();
        }

        private void SetWarningList()
        {
            // Starts with an empty list, so WarningList is never null after construction. It stays
            // empty when Entity or its warnings are null or empty.
            WarningList = new List<Invoicing.EntityComparatorWarningDetailsWithKPI>();
            if (Entity != null)
            {
                if (Entity.WarningList != null && Entity.WarningList.Any())
                {
                    // Each warning is wrapped one to one, and the order is kept.
                    WarningList = new List<Invoicing.EntityComparatorWarningDetailsWithKPI>(Entity.WarningList.Select(warning => new Invoicing.EntityComparatorWarningDetailsWithKPI(warning)));
                }
            }
        }

        public override void Cleanup()
        {
            if (WarningList != null)
            {
                // Clearing and then setting null raises a change notice, so bound views drop their
                // items.
                WarningList.Clear();
                WarningList = null;
            }
            base.Cleanup();
        }
    }
}
