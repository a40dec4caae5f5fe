using System;
using EvraTo.Framework.Common.Model.Base;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Syncronization;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Model.SalesOrder;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders
{
    // Provides an experience to manage an individual SalesOrderTrackerDetailsResponse instance.
    public class SalesOrderTrackerDetailsResponseViewModel : BaseEntityWrapper<SalesOrderTrackerDetailsResponse>
    {
        #region Private Fields
        /// <summary>
        /// This is the next entry in the tracker chain. This entry owns it, because Cleanup tears
        /// it down together with this one.
        /// </summary>
        private SalesOrderTrackerDetailsResponseViewModel _nextData = default(SalesOrderTrackerDetailsResponseViewModel);
        #endregion Private Fields

        #region Public Properties
        #region StatusId
        /// <summary>Gets or sets the StatusId value for this SalesOrderTrackerDetailsResponse.</summary>
        public String StatusId
        {
            get { return (Entity != null) ? Entity.StatusId : default(String); }
            set
            { 
                if(Entity != null)
                {
                    if(!object.Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusId);
                }
            }
        }
        #endregion StatusId

        #region StatusDesc
        /// <summary>Gets or sets the StatusDesc value for this SalesOrderTrackerDetailsResponse.</summary>
        public String StatusDesc
        {
            get { return (Entity != null) ? Entity.StatusDesc : default(String); }
            set
            { 
                if(Entity != null)
                {
                    if(!object.Equals(Entity.StatusDesc, value))
                    {
                        Entity.StatusDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusDesc);
                }
            }
        }
        #endregion StatusDesc

        #region CreatedOn
        /// <summary>Gets or sets the CreatedOn value for this SalesOrderTrackerDetailsResponse.</summary>
        public DateTime CreatedOn
        {
            // With no entity this reads DateTime.MinValue, not null, because CreatedOn is not
            // nullable.
            get { return (Entity != null) ? Entity.CreatedOn : default(DateTime); }
            set
            { 
                if(Entity != null)
                {
                    // DateTime equality compares ticks only. A value that differs only in Kind,
                    // such as 10:00 Local against 10:00 Utc, counts as unchanged and is not
                    // stored.
                    if(!object.Equals(Entity.CreatedOn, value))
                    {
                        Entity.CreatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedOn);
                }
            }
        }
        #endregion CreatedOn

        #region CreatedBy
        /// <summary>Gets or sets the CreatedBy value for this SalesOrderTrackerDetailsResponse.</summary>
        public String CreatedBy
        {
            get { return (Entity != null) ? Entity.CreatedBy : default(String); }
            set
            { 
                if(Entity != null)
                {
                    if(!object.Equals(Entity.CreatedBy, value))
                    {
                        Entity.CreatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedBy);
                }
            }
        }
        #endregion CreatedBy

        #region CreatedOnUTC
        /// <summary>Gets or sets the CreatedOnUTC value for this SalesOrderTrackerDetailsResponse.</summary>
        public DateTime CreatedOnUTC
        {
            // The same tick-only comparison applies here. The setter does not check that the value
            // has Kind Utc, and does not keep it in step with CreatedOn.
            get { return (Entity != null) ? Entity.CreatedOnUTC : default(DateTime); }
            set
            { 
                if(Entity != null)
                {
                    if(!object.Equals(Entity.CreatedOnUTC, value))
                    {
                        Entity.CreatedOnUTC = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedOnUTC);
                }
            }
        }
        #endregion CreatedOnUTC

        #region NextData
        /// <summary>Gets or sets the NextData property for this SalesOrderTrackerDetailsResponse.</summary>
        public SalesOrderTrackerDetailsResponseViewModel NextData
        {
            get { return _nextData; }
            // Set raises PropertyChanged only when the new value differs from the old one.
            // Relinking never marks this entry dirty, and the replaced entry is not cleaned up.
            set { Set(() => NextData, ref _nextData, value); }
        }
        #endregion NextData
        #endregion Public Properties

        #region Constructors
        public SalesOrderTrackerDetailsResponseViewModel(SalesOrderTrackerDetailsResponse entity, INavigationContext context)
            : this(entity, context, true)
        { }

        public SalesOrderTrackerDetailsResponseViewModel(SalesOrderTrackerDetailsResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        { }

        public SalesOrderTrackerDetailsResponseViewModel(INavigationContext context)
            : this(context, true)
        { }

        public SalesOrderTrackerDetailsResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new SalesOrderTrackerDetailsResponse(),context, true, isStartMarkingDirty, true)
        { }

        public SalesOrderTrackerDetailsResponseViewModel()
        { }
        #endregion Constructors

        #region Cleanup
        public override void Cleanup()
        {
            // Cleanup recurses down the chain, one call per remaining entry, and stops at the
            // first entry whose NextData is null.
            if (_nextData != null)
            {
                _nextData.Cleanup();
                // The field is cleared directly rather than through NextData, so no change
                // notification is raised during teardown.
                _nextData = null;
            }

            // This runs after the tail has been released, so base cleanup sees this entry with no
            // next link.
            base.Cleanup();
        }
        #endregion Cleanup
    }
}
