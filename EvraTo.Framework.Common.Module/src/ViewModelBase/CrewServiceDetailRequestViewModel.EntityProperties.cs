using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.Contracts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using System;
using System.CodeDom.Compiler;
using EvraTo.Framework.Common.Model.Crew;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wrapper to encapsulate the CrewServiceDetailRequest Detail.
    /// </summary>
    public partial class CrewServiceDetailRequestViewModel : BaseEntityWrapper<CrewServiceDetailRequest>
    {
        #region Properties

        /// <summary>
        /// Gets or sets the Ves ID.
        /// </summary>
        public string VesId
        { 
            get
            { 
                // Reads return null when no entity is wrapped, so a view bound here shows an empty
                // field instead of failing.
                return Entity != null ? Entity.VesId : default(string); 
            }
            set 
            { 
                // Writes made while no entity is wrapped are discarded without a notification.
                if (Entity != null)
                {
                    // String comparison is ordinal and case-sensitive. A change of case alone, or
                    // null versus an empty string, counts as a change and requests the dirty mark.
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
						// The entity is written before the dirty request and the notification, so
						// both observe the new value.
						AddConditionalIsDirty();
                    }
                    // Sent on every set, equal or not, so bound controls re-read the value. The
                    // lambda lets MVVM Light take the property name from the expression, so the
                    // name stays valid across renames.
                    RaisePropertyChanged(() => VesId);
                }
            } 
        }

        /// <summary>
        /// Gets or sets the Dep ID.
        /// </summary>
        public string DepId
        { 
            get
            { 
                return Entity != null ? Entity.DepId : default(string); 
            }
            set 
            { 
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DepId, value))
                    {
                        Entity.DepId = value;
						AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepId);
                }
            } 
        }

        /// <summary>
        /// Gets or sets the FirstName.
        /// </summary>
        public string FirstName
        { 
            get
            { 
                return Entity != null ? Entity.FirstName : default(string); 
            }
            set 
            { 
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FirstName, value))
                    {
                        Entity.FirstName = value;
						AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FirstName);
                }
            } 
        }

        /// <summary>
        /// Gets or sets the LastName.
        /// </summary>
        public string LastName
        { 
            get
            { 
                return Entity != null ? Entity.LastName : default(string); 
            }
            set 
            { 
                if (Entity != null)
                {
                    // Same comparison rules as FirstName, so a difference only in case or trailing
                    // spaces is a change.
                    if (!object.Equals(Entity.LastName, value))
                    {
                        Entity.LastName = value;
						AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastName);
                }
            } 
        }

        /// <summary>
        /// Gets or sets the MiddleName.
        /// </summary>
        public string MiddleName
        { 
            get
            { 
                return Entity != null ? Entity.MiddleName : default(string); 
            }
            set 
            { 
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MiddleName, value))
                    {
                        Entity.MiddleName = value;
						AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MiddleName);
                }
            } 
        }

        /// <summary>
        /// Gets or sets the PCn Number.
        /// </summary>
        public string PcnNumber
        { 
            get
            { 
                return Entity != null ? Entity.PcnNumber : default(string); 
            }
            set 
            { 
                if (Entity != null)
                {
                    // Kept as text, so leading zeros survive and "007" and "7" are different
                    // values.
                    if (!object.Equals(Entity.PcnNumber, value))
                    {
                        Entity.PcnNumber = value;
						AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PcnNumber);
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
        /// Gets or sets the IsConsideredPlannedCrew.
        /// </summary>
        public bool IsConsideredPlannedCrew
        { 
            get
            { 
                return Entity != null ? Entity.IsConsideredPlannedCrew : default(bool); 
            }
            set 
            { 
                if (Entity != null)
                {
                    // With no entity the getter yields false, the same as an explicit false.
                    if (!object.Equals(Entity.IsConsideredPlannedCrew, value))
                    {
                        Entity.IsConsideredPlannedCrew = value;
						AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsConsideredPlannedCrew);
                }
            } 
        }

        /// <summary>
        /// Gets or sets the ConsiderDaysForPlannedCrew.
        /// </summary>
        public int ConsiderDaysForPlannedCrew
        { 
            get
            { 
                // Zero is returned when no entity is wrapped, so a view cannot tell a missing
                // entity from a zero day count.
                return Entity != null ? Entity.ConsiderDaysForPlannedCrew : default(int); 
            }
            set 
            { 
                if (Entity != null)
                {
                    // Re-entering the same number requests no dirty mark. No range is enforced
                    // here, so negative values are stored as given.
                    if (!object.Equals(Entity.ConsiderDaysForPlannedCrew, value))
                    {
                        Entity.ConsiderDaysForPlannedCrew = value;
						AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ConsiderDaysForPlannedCrew);
                }
            } 
        }

        /// <summary>
        /// Gets or sets the Rnk ID.
        /// </summary>
        public string RnkId
        { 
            get
            { 
                return Entity != null ? Entity.RnkId : default(string); 
            }
            set 
            { 
                if (Entity != null)
                {
                    // Held as a plain string, with no lookup against known values on set.
                    if (!object.Equals(Entity.RnkId, value))
                    {
                        Entity.RnkId = value;
						AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RnkId);
                }
            } 
        }

        /// <summary>
        /// Gets or sets the EmailAddress.
        /// </summary>
        public string EmailAddress
        { 
            get
            { 
                return Entity != null ? Entity.EmailAddress : default(string); 
            }
            set 
            { 
                if (Entity != null)
                {
                    // The address is stored as typed. This setter does no format check or
                    // trimming.
                    if (!object.Equals(Entity.EmailAddress, value))
                    {
                        Entity.EmailAddress = value;
						AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EmailAddress);
                }
            } 
        }

        /// <summary>
        /// Gets or sets the IsCrewStructureApplicable.
        /// </summary>
        public bool IsCrewStructureApplicable
        { 
            get
            { 
                // False with no entity, which cannot be told apart from an explicit false.
                return Entity != null ? Entity.IsCrewStructureApplicable : default(bool); 
            }
            set 
            { 
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCrewStructureApplicable, value))
                    {
                        Entity.IsCrewStructureApplicable = value;
						AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCrewStructureApplicable);
                }
            } 
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CrewServiceDetailRequestViewModel"/> class.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="context">The context.</param>
        public CrewServiceDetailRequestViewModel(CrewServiceDetailRequest entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CrewServiceDetailRequestViewModel"/> class.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="context">The context.</param>
        /// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
        public CrewServiceDetailRequestViewModel(CrewServiceDetailRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CrewServiceDetailRequestViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public CrewServiceDetailRequestViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CrewServiceDetailRequestViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
        public CrewServiceDetailRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewServiceDetailRequest(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CrewServiceDetailRequestViewModel"/> class.
        /// </summary>
        public CrewServiceDetailRequestViewModel()
        {
        }

        #endregion


    }
}
