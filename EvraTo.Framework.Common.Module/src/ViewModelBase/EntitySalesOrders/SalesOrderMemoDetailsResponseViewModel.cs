/*
 * Wraps a sales order memo response and exposes its memo date for binding, writing through to the
 * entity only when one is present.
 */
using System;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using EvraTo.DataServices.ShipSure.DAL.Linq;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts;
using EvraTo.Framework.Common.DataServiceContracts.Purchasing;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders
{
    public partial class SalesOrderMemoDetailsResponseViewModel : BaseEntityWrapper<SalesOrderMemoDetailsResponse>
    {
        #region Constructor

        #endregion

        #region abstract Implementations

        #endregion

        #region Public Property
        /// <summary>
        /// Returns null when there is no entity. The setter marks the wrapper dirty only when the
        /// date really changes. DateTime equality compares ticks only, so a value that differs just
        /// in DateTimeKind counts as unchanged. Change notification is raised on every set while an
        /// entity exists.
        /// </summary>
        public DateTime? SMemoDate
        {
            get
            {
                return Entity?.SMemoDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SMemoDate, value))
                    {
                        Entity.SMemoDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SMemoDate);
                } 
            }
        }

        #endregion

        #region Private/internal field

        #endregion

        #region Command

        #endregion

        #region Method

        #endregion
    }
}
