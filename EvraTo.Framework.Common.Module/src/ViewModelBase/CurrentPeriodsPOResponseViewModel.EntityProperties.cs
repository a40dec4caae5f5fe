/*
 * Exposes a purchase-order response entity to data binding, with each string property reading from
 * the wrapped Entity and writing back into it. Every setter compares the incoming value with the
 * stored one and calls AddConditionalIsDirty only on a real change. It raises PropertyChanged
 * whenever an entity is present, even when nothing changed. With no entity attached, getters
 * return null and setters do nothing. CoyIdAndOrderNumber is derived from two of these properties
 * each time it is read.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	#region Using Directives

	using System;
	using EvraTo.Framework.Common.ViewModel;
	using EvraTo.Framework.Common.Services;

    using EvraTo.Framework.Resource;
	using EvraTo.Framework.Common.ViewModel.Data;

	using EvraTo.DataServices.Shared.Enumerations;

	using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;

    using EvraTo.DataServices.Shared.Enumerations.Purchasing;

    using EvraTo.Framework.Common.Model.Marine.VesselDetails;

    #endregion

    #region CurrentPeriodsPOResponseViewModel's Region

    public partial class CurrentPeriodsPOResponseViewModel : BaseEntityWrapper<CurrentPeriodsPOResponse>
	{
        #region Properties

        /// <summary>
        /// Gets or sets the coy id.
        /// </summary>
        /// <value>Coy Id.</value>
        public String CoyId
        {
            // Null-conditional read: with no wrapped entity this returns null instead of throwing.
            get { return Entity?.CoyId; }

            set
            {
                // An assignment made before an entity is attached is dropped silently, and nothing
                // is kept to apply later.
                if (Entity != null)
                {
                    // Object.Equals compares strings by value and treats two nulls as equal, so
                    // "X" over "X" or null over null skips the dirty call, while null over an
                    // empty string counts as a change.
                    if (!Object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;

                        AddConditionalIsDirty();
                    }

                    // Sits outside the equality check, so bindings are notified on every
                    // assignment while an entity exists, including assignments that changed
                    // nothing.
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }
        
        public string CoyIdAndOrderNumber
        {
            // Built fresh on every read and never stored. String concatenation turns null into an
            // empty string, so CoyId "C1" with OrderNo "42" gives "C1-42", and with no entity the
            // result is just "-".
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
                    // The comparison is case-sensitive: "open" over "Open" is a change and reaches
                    // AddConditionalIsDirty.
                    if (!Object.Equals(Entity.Status, value))
                    {
                        Entity.Status = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Status);
                }
            }
        }


        public string Priority
        {
            get { return Entity?.Priority; }

            set
            {
                if (Entity != null)
                {
                    // Same compare-then-mark rule as the other setters: assigning "A" twice in a
                    // row makes the dirty call only for the first assignment.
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
