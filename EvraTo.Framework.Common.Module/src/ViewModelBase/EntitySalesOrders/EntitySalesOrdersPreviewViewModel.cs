/*
 * Wraps a sales order preview row for a list. It adds a lazily created menu of actions, stage and
 * status display text filled from lookup data, and a colour indicator derived from the status. The
 * lookup-based constructor first runs the three-argument constructor, then matches each lookup
 * entry's id against the stage id and the status id. Cleanup releases the actions collection
 * before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.SalesOrder;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders
{
    public partial class EntitySalesOrdersPreviewViewModel : BaseEntityWrapper<EntitySalesOrderPreview>
    {
        #region Fields

        private SpecialisedObservableCollection<MenuItem> _actions;

        #endregion

        #region Properties
        public DateTime? CreatedDate
        {
            get { return Entity?.CreatedDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreatedDate, value))
                    {
                        Entity.CreatedDate = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CreatedDate);
                }
            }
        }

        public DateTime? OrderDate
        {
            get { return Entity?.OrderDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderDate, value))
                    {
                        Entity.OrderDate = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrderDate);
                }
            }
        }
        public SpecialisedObservableCollection<MenuItem> Actions
        {
            // Never returns null: the first read creates an empty collection, and later reads
            // reuse it until Cleanup clears the field.
            get { return _actions ?? (_actions = new SpecialisedObservableCollection<MenuItem>()); }
            set { Set(() => Actions, ref _actions, value); }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Runs after the chained constructor, so Entity is already set when the lookup list is
        /// scanned. A null or empty list leaves the stage and status text untouched.
        /// </summary>
        public EntitySalesOrdersPreviewViewModel(EntitySalesOrderPreview entity, INavigationContext context, List<PurchasingAttributeLookupCodeDetail> purchAttributeLookupDetails) : this(entity, context, true)
        {
            if (purchAttributeLookupDetails != null
                && purchAttributeLookupDetails.Any())
            {
                foreach (var item in purchAttributeLookupDetails)
                {
                    // Stage and status are checked separately for every entry, so one entry can
                    // fill both, and for each the last matching entry wins.
                    if (Entity.StageId == item.PatId)
                    {
                        // Written to the entity directly rather than through wrapper setters, so
                        // this step sets no dirty flag and raises no property notification.
                        Entity.StageShortCode = item.PatName;
                        Entity.StageDescription = item.PatDescription;
                    }
                    if (Entity.StatusId == item.PatId)
                    {
                        Entity.StatusName = item.PatName;
                        Entity.StatusDescription = item.PatDescription;
                    }
                }
            }
        }

        #endregion

        #region KPI Defination

        public KPI SalesOrderStatus
        {
            get
            {
                // The checks run from top to bottom and the first match decides. For example,
                // Rejected gives red, Draft gives orange and Closed gives gray. An id in none of
                // the lists falls through to green.
                if (StatusId == EnumsHelper.GetKeyValue(EntitySalesOrderStatus.Rejected)
                    || Entity.StatusId == EnumsHelper.GetKeyValue(EntitySalesOrderStatus.PartiallyDelivered))
                {
                    return KPI.Red;
                }
                else if (StatusId == EnumsHelper.GetKeyValue(EntitySalesOrderStatus.Approved)
                    || StatusId == EnumsHelper.GetKeyValue(EntitySalesOrderStatus.Sent)
                    || StatusId == EnumsHelper.GetKeyValue(EntitySalesOrderStatus.Won))
                {
                    return KPI.Green;
                }
                else if (StatusId == EnumsHelper.GetKeyValue(EntitySalesOrderStatus.Draft)
                    || StatusId == EnumsHelper.GetKeyValue(EntitySalesOrderStatus.AwaitingApproval))
                {
                    return KPI.Orange;
                }
                else if (StatusId == EnumsHelper.GetKeyValue(EntitySalesOrderStatus.Closed))
                {
                    return KPI.Gray;
                }
                return KPI.Green;
            }
        }
        #endregion

        #region Cleanup

        public override void Cleanup()
        {
            // Checking the field rather than reading Actions avoids creating a collection only to
            // clean it up. Nulling the field lets a later read start with a new collection.
            if (_actions != null)
            {
                _actions.Cleanup();
                _actions = null;
            }

            // The base cleanup runs last, after this wrapper has released its own collection.
            base.Cleanup();
        }

        #endregion
    }
}
