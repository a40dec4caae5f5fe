/*
 * Exposes the wrapped tracker record's string fields as bindable properties that read from and
 * write to Entity, and links each wrapper to a following one through NextData. Each setter marks
 * the wrapper dirty only when the stored value actually changes, and while an entity is wrapped it
 * raises a notification on every assignment. NextData is kept in a wrapper field rather than on
 * the entity, so relinking sits outside the entity's dirty tracking. The entity constructors
 * either pass a supplied record on or create a fresh one, and the parameterless one wraps nothing.
 */
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Model.SalesOrder;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders
{
    // Provides an experience to manage an individual SalesOrderTrackerDetailsResponse instance.
    public partial class SalesOrderTrackerDetailsResponseViewModel : BaseEntityWrapper<SalesOrderTrackerDetailsResponse>
    {

        #region Private Fields
        #endregion Private Fields

        #region Public Properties
        #region StatusId
        /// <summary>Gets or sets the StatusId value for this SalesOrderTrackerDetailsResponse.</summary>
        public String StatusId
        {
            // Returns null when no entity is wrapped.
            get { return (Entity != null) ? Entity.StatusId : default(String); }
            set
            { 
                // Without an entity the value is discarded and nothing is raised.
                if(Entity != null)
                {
                    // object.Equals compares strings by value and tolerates null on either side,
                    // so re-entering the same status keeps the dirty state as it was.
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
                    // StatusDesc is stored independently, and changing StatusId never rewrites it,
                    // so the two can disagree until both are set.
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
        #endregion CreatedOnUTC

        #region NextData
        /// <summary>Gets or sets the NextData property for this SalesOrderTrackerDetailsResponse.</summary>
        public SalesOrderTrackerDetailsResponseViewModel NextData
        {
            // Null until a following entry is assigned.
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

        /// <summary>
        /// Passing false as the base's third argument marks the entity as supplied rather than
        /// created here.
        /// </summary>
        public SalesOrderTrackerDetailsResponseViewModel(SalesOrderTrackerDetailsResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        { }

        public SalesOrderTrackerDetailsResponseViewModel(INavigationContext context)
            : this(context, true)
        { }

        /// <summary>
        /// Creates an empty tracker record, so Entity is set and the setters take effect
        /// immediately.
        /// </summary>
        public SalesOrderTrackerDetailsResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new SalesOrderTrackerDetailsResponse(),context, true, isStartMarkingDirty, true)
        { }

        /// <summary>
        /// Wraps nothing, so getters return defaults and setters are ignored until an entity is
        /// present.
        /// </summary>
        public SalesOrderTrackerDetailsResponseViewModel()
        { }

        #endregion Constructors
        #region Cleanup
        #endregion Cleanup
    }
}
