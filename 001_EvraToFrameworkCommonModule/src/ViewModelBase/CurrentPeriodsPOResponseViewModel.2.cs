namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	#region Using Directives

	using System;
	using EvraTo.Framework.Common.ViewModel;
	using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.Model.Marine.CrewManager;

    using EvraTo.Framework.Resource;
    using EvraTo.Framework.Common.UI.Attributes;
	using EvraTo.Framework.Common.ViewModel.Data;

	using EvraTo.DataServices.Shared.Enumerations;
	using EvraTo.DataServices.Shared.Enumerations.ShipSure.Module;
	using EvraTo.DataServices.Shared.UserInterface;
	using EvraTo.DataServices.Shared.Enumerations.ShipSure.Dashboard;
	using EvraTo.DataServices.Shared.Enumerations.ShipSure;
	using EvraTo.Contracts.Custom.Crewing;

	using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;

    using EvraTo.DataServices.Shared.Enumerations.Purchasing;

    using EvraTo.Framework.Common.Model.Marine.VesselDetails;
    using EvraTo.Framework.Common.Module.ViewModel.CrewListManager;

    #endregion

    #region CurrentPeriodsPOResponseViewModel's Region

    /// <summary>
    /// Screen wrapper over a CurrentPeriodsPOResponse. Every property reads and writes through
    /// Entity. While Entity is null, getters return null and setters do nothing, not even a change
    /// notice.
    /// </summary>
    public class CurrentPeriodsPOResponseViewModel : BaseEntityWrapper<CurrentPeriodsPOResponse>
	{
        #region Properties

        /// <summary>
        /// Gets or sets the coy id.
        /// </summary>
        /// <value>Coy Id.</value>
        public String CoyId
        {
            get { return Entity?.CoyId; }

            set
            {
                if (Entity != null)
                {
                    // Writing the value already held does not mark the record dirty, but the
                    // change notice below is still raised.
                    if (!Object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CoyId);
                }
            }
        }
        
        /// <summary>
        /// Computed on each read. The CoyId and OrderNo setters raise change notices only for their
        /// own names, so bindings to this are not told when either part changes.
        /// </summary>
        public string CoyIdAndOrderNumber
        {
            // A null part becomes empty: "C1" and "PO7" give "C1-PO7", CoyId null and "PO7" give
            // "-PO7", and both null give "-".
            get { return CoyId +"-" +OrderNo; }
           
        }

        /// <summary>
        /// Gets or sets the order no.
        /// </summary>
        /// <value>Order No.</value>
        public String OrderNo
        {
            get { return Entity?.OrderNo; }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderNo, value))
                    {
                        Entity.OrderNo = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrderNo);
                }
            }
        }

        /// <summary>
        /// Read-only and derived from Priority on each read. Setting Priority raises no change
        /// notice for this property.
        /// </summary>
        public PurchaseOrderPriority OrderPriority
        {
            get
            {
                // A null, empty or blank Priority maps to Normal. Otherwise the helper looks up
                // the item for the stored key value, and its result must be a
                // PurchaseOrderPriority member name, or Enum.Parse throws.
                return string.IsNullOrWhiteSpace(Priority) ? PurchaseOrderPriority.Normal :
                                        (PurchaseOrderPriority)Enum.Parse(typeof(PurchaseOrderPriority),
                                        EnumsHelper.GetEnumItemFromKeyValue(typeof(PurchaseOrderPriority), Priority));
            }
        }

        /// <summary>
        /// Gets or sets the order date.
        /// </summary>
        /// <value>OrderDate.</value>
        public DateTime? OrderDate
        {
            get { return Entity?.OrderDate; }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderDate, value))
                    {
                        Entity.OrderDate = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrderDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the weight.
        /// </summary>
        /// <value>Weight.</value>
        public Decimal? Weight
        {
            get { return Entity?.Weight; }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Weight, value))
                    {
                        Entity.Weight = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Weight);
                }
            }
        }

        /// <summary>
        /// Gets or sets the pieces.
        /// </summary>
        /// <value>Pieces.</value>
        public Int32? Pieces
        {
            get { return Entity?.Pieces; }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Pieces, value))
                    {
                        Entity.Pieces = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Pieces);
                }
            }
        }

        /// <summary>
        /// Gets or sets the total cbm.
        /// </summary>
        /// <value>TotalCBM.</value>
        public Decimal? TotalCBM
        {
            get { return Entity?.TotalCBM; }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TotalCBM, value))
                    {
                        Entity.TotalCBM = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalCBM);
                }
            }
        }

        /// <summary>
        /// Gets or sets the base amount.
        /// </summary>
        /// <value>BaseAmount.</value>
        public Decimal? BaseAmount
        {
            get { return Entity?.BaseAmount; }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.BaseAmount, value))
                    {
                        Entity.BaseAmount = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BaseAmount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        /// <value>Status.</value>
        public String Status
        {
            get { return Entity?.Status; }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Status, value))
                    {
                        Entity.Status = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Status);
                }
            }
        }


        /// <summary>
        /// Holds the stored key value, not the enum. OrderPriority is the parsed form of it.
        /// </summary>
        public string Priority
        {
            get { return Entity?.Priority; }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Priority, value))
                    {
                        Entity.Priority = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Priority);
                }
            }
        }


        #endregion

        #region Constructor

        /// <summary>Constructor.</summary>
        public CurrentPeriodsPOResponseViewModel(CurrentPeriodsPOResponse entity, INavigationContext context) : this(entity, context, true)
        {

        }

        /// <summary>Default constructor.</summary>
        public CurrentPeriodsPOResponseViewModel(CurrentPeriodsPOResponse entity, INavigationContext context, Boolean isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {

        }

        /// <summary>Default constructor.</summary>
        public CurrentPeriodsPOResponseViewModel(INavigationContext context) : this(context, true)
        {

        }

        /// <summary>Default constructor.</summary>
        public CurrentPeriodsPOResponseViewModel(INavigationContext context, Boolean isStartMarkingDirty) : base(new CurrentPeriodsPOResponse(), context, true, isStartMarkingDirty, true)
        {

        }

        /// <summary>[For WCF]Default constructor.</summary>
        public CurrentPeriodsPOResponseViewModel()
        {
        }

        #endregion
    }

    #endregion
}
