using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.Contracts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using System;
using System.CodeDom.Compiler;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wrapper to encapsulate the CrewSchedule Detail.
    /// </summary>
    public partial class CrewScheduleViewModel : BaseEntityWrapper<CrewSchedule>
    {

        #region Properties

        /// <summary>
        /// Gets or sets the IsWatch.
        /// </summary>
        public bool IsWatch
        { 
            get
            { 
                return Entity != null ? Entity.IsWatch : default(bool); 
            }
            set 
            { 
                if (Entity != null)
                {
                    // Setting the same boolean again asks for no dirty mark but still sends the
                    // notification.
                    if (!object.Equals(Entity.IsWatch, value))
                    {
                        Entity.IsWatch = value;
						AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsWatch);
                }
            } 
        }

        /// <summary>
        /// Gets or sets the HourDetail.
        /// </summary>
        public HourDetail HourDetail
        { 
            get
            { 
                return Entity != null ? Entity.HourDetail : default(HourDetail); 
            }
            set 
            { 
                if (Entity != null)
                {
                    // This comparison uses HourDetail's own Equals. Without an override that is
                    // reference equality, so a new instance with the same contents counts as a
                    // change.
                    if (!object.Equals(Entity.HourDetail, value))
                    {
                        Entity.HourDetail = value;
						AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HourDetail);
                }
            } 
        }

        /// <summary>
        /// Gets or sets the Wrk ID.
        /// </summary>
        public string WrkId
        { 
            get
            { 
                return Entity != null ? Entity.WrkId : default(string); 
            }
            set 
            { 
                if (Entity != null)
                {
                    // Strings compare ordinally and case-sensitively, so changing only the letter
                    // case of the ID marks a change. Null and an empty string also differ.
                    if (!object.Equals(Entity.WrkId, value))
                    {
                        Entity.WrkId = value;
						AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WrkId);
                }
            } 
        }

        /// <summary>
        /// Gets or sets the IsTillWatch.
        /// </summary>
        public bool IsTillWatch
        { 
            get
            { 
                return Entity != null ? Entity.IsTillWatch : default(bool); 
            }
            set 
            { 
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsTillWatch, value))
                    {
                        Entity.IsTillWatch = value;
						AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsTillWatch);
                }
            } 
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CrewScheduleViewModel"/> class.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="context">The context.</param>
        public CrewScheduleViewModel(CrewSchedule entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CrewScheduleViewModel"/> class.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="context">The context.</param>
        /// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
        public CrewScheduleViewModel(CrewSchedule entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CrewScheduleViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public CrewScheduleViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CrewScheduleViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
        public CrewScheduleViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewSchedule(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CrewScheduleViewModel"/> class.
        /// </summary>
        public CrewScheduleViewModel()
        {
        }

        #endregion


    }
}
