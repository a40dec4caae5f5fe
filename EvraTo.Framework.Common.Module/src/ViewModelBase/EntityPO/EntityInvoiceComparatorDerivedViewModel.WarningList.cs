/*
 * Extends the invoice comparator view model with a bindable list of comparator warnings, and calls
 * SetWarningList during construction.
 */
using System.Collections.Generic;
using System.Linq;
using Model = EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EntityPO
{
    public partial class EntityInvoiceComparatorDerivedViewModel : EntityInvoiceComparatorDetailViewModel
    {

        public List<Invoicing.EntityComparatorWarningDetailsWithKPI> WarningList
        {
            get { return _warningList; }
            set
            {
                Set(() => WarningList, ref _warningList, value);
            }
        }

        /// <summary>
        /// IsForPending is assigned before SetWarningList runs, so that call can already read it.
        /// </summary>
        public EntityInvoiceComparatorDerivedViewModel(Contracts.Custom.EntityPurchasing.EntityInvoiceComparatorDetail entity, bool isForPending, Services.INavigationContext navigationContext) : base(entity, navigationContext)
        {
            IsForPending = isForPending;
            SetWarningList();
        }
    }
}
