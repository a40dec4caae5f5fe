/*
 * Wraps a sales order tracker response and exposes its local and UTC creation times as
 * non-nullable values. It also holds a link to another tracker view model of the same type, which
 * Cleanup tears down before the base cleanup runs.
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
    public partial class SalesOrderTrackerDetailsResponseViewModel : BaseEntityWrapper<SalesOrderTrackerDetailsResponse>
    {
        #region Constructor

        #endregion

        #region abstract Implementations

        #endregion

        #region Public Property
        /// <summary>
        /// The property is non-nullable, so without an entity the getter returns default(DateTime),
        /// which is DateTime.MinValue, instead of null. CreatedOnUTC below follows the same rule.
        /// </summary>
        public DateTime CreatedOn
        {
            get
            {
                return Entity?.CreatedOn ?? default(DateTime);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CreatedOn, value))
                    {
                        Entity.CreatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedOn);
                } 
            }
        }

        public DateTime CreatedOnUTC
        {
            get
            {
                return Entity?.CreatedOnUTC ?? default(DateTime);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CreatedOnUTC, value))
                    {
                        Entity.CreatedOnUTC = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedOnUTC);
                } 
            }
        }

        #endregion

        #region Private/internal field
        /// <summary>
        /// Links to another view model of this type. Because each one cleans its own _nextData
        /// first, Cleanup walks the whole chain from this node onward.
        /// </summary>
        private SalesOrderTrackerDetailsResponseViewModel _nextData;

        #endregion

        #region Command

        #endregion

        #region Method
        /// <summary>
        /// The linked view model is cleaned and released before base.Cleanup runs. Along a chain,
        /// the base cleanups therefore finish in order from the far end back to this node.
        /// </summary>
        public override void Cleanup()
        {
            if (_nextData != null)
            {
                _nextData.Cleanup();
                _nextData = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
