/*
 * Builds an observable collection that holds one recharge/recovery wrapper view model for each
 * recharge entity, all created with the same navigation context.
 */
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls;
using EvraTo.DataServices.Shared.Enumerations.Common;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations;
using System.ComponentModel.DataAnnotations;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using EvraTo.DataServices.ShipSure.DAL.FactoryClasses;

namespace EvraTo.Framework.Common.Module.ViewModel.InvoicePosting
{
    /// <summary>
    /// Represents a strongly typed list of objects that can be accessed by index.
    /// </summary>
    public class RechargeRecoveryDetailCollection : SpecialisedObservableCollection<RechargeRecoveryDetailsWrapperViewModel>
    {
        /// <summary>
        /// items must not be null, because Select is called on it directly; an empty entity
        /// collection gives an empty list.
        /// </summary>
        public RechargeRecoveryDetailCollection(EntityCollection<InvoiceDetailRechargeEntity> items, Services.INavigationContext context)
        {
            // Rows are added in the entity collection's order.
            AddRange(new SpecialisedObservableCollection<RechargeRecoveryDetailsWrapperViewModel>(items.Select(vm => new RechargeRecoveryDetailsWrapperViewModel(vm, context))));
        }
    }
}
