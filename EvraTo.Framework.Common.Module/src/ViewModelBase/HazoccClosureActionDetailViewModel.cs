/*
 * Wraps a HazoccClosureActionDetail entity for binding. Its closure fields are exposed as
 * properties that read through to Entity; on set, they write back only when an entity exists, call
 * AddConditionalIsDirty only for a real change, and then raise a change notification. Four
 * view-only flags, ShowResponsibility and one per responsibility source, are kept in fields of
 * this class. Only the constructor that creates a new entity calls OnInitialised, which derives
 * those flags from VlkIdClosedBy by comparing it with each ResponsibilitySource key value. After
 * that, the flags change only through their own setters, independently of VlkIdClosedBy.
 */
using System.Linq.Expressions;
using System;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class HazoccClosureActionDetailViewModel : BaseEntityWrapper<HazoccClosureActionDetail>
    {
        /// <summary>
        /// Wraps an existing entity, with isStartMarkingDirty defaulting to true. It does not call
        /// OnInitialised, so ShowResponsibility and the three selection flags start false whatever
        /// VlkIdClosedBy holds.
        /// </summary>
        public HazoccClosureActionDetailViewModel(HazoccClosureActionDetail entity, INavigationContext context, bool isStartMarkingDirty = true)
            : base(entity, context, false, isStartMarkingDirty)
        {
        }

        /// <summary>
        /// Tells whether responsibility details apply. It is derived once, in OnInitialised, from
        /// VlkIdClosedBy being non-blank.
        /// </summary>
        bool _showResponsibility;

        /// <summary>
        /// There is one flag per ResponsibilitySource. Each is true only when VlkIdClosedBy
        /// equalled that source's key value at initialisation.
        /// </summary>
        bool _isShipStaffSelected;
        bool _isOfficeSelected;
        bool _isThirdPartySelected;
        /// <summary>
        /// Wraps a newly created entity and derives the flags from it. Unlike the other
        /// constructor, the base call here passes one more argument, fixed to true.
        /// </summary>
        public HazoccClosureActionDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new HazoccClosureActionDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        void OnInitialised()
        {
            // IsNullOrWhiteSpace treats null and spaces-only alike, so a VlkIdClosedBy of only
            // spaces leaves ShowResponsibility false, just as null does.
            _showResponsibility = !string.IsNullOrWhiteSpace(VlkIdClosedBy);
            // Each field write is followed by its own notification, because writing the field
            // directly bypasses the property setter that would otherwise raise it.
            RaisePropertyChanged(() => ShowResponsibility);

            // The three comparisons are independent of one another and of the blank check. A
            // non-blank VlkIdClosedBy that matches none of the key values gives ShowResponsibility
            // true with all three selection flags false.
            _isShipStaffSelected = EnumsHelper.GetKeyValue(ResponsibilitySource.ShipStaff) == VlkIdClosedBy;
            RaisePropertyChanged(() => IsShipStaffSelected);

            _isOfficeSelected = EnumsHelper.GetKeyValue(ResponsibilitySource.Office) == VlkIdClosedBy;
            RaisePropertyChanged(() => IsOfficeSelected);

            _isThirdPartySelected = EnumsHelper.GetKeyValue(ResponsibilitySource.ThirdParty) == VlkIdClosedBy;
            RaisePropertyChanged(() => IsThirdPartySelected);
        }

        /// <summary>
        /// This follows the same pattern as every entity-backed property here. With no Entity, the
        /// getter returns null and the setter does nothing; otherwise the setter notifies even when
        /// the value is unchanged.
        /// </summary>
        public string IaeId
        {
            get { return Entity != null ? Entity.IaeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IaeId, value))
                    {
                        Entity.IaeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IaeId);
                }
            }
        }
        /// <summary>
        /// Setting this later does not recompute ShowResponsibility or the selection flags, so code
        /// that changes it has to update those flags itself.
        /// </summary>
        public string VlkIdClosedBy
        {
            get { return Entity != null ? Entity.VlkIdClosedBy : null; }
            set
            {
                if (Entity != null)
                {
                    // Static object.Equals compares strings by value, so assigning an equal string
                    // does not call AddConditionalIsDirty.
                    if (!Equals(Entity.VlkIdClosedBy, value))
                    {
                        Entity.VlkIdClosedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VlkIdClosedBy);
                }
            }
        }
        /// <summary>
        /// Equality on DateTime values compares ticks only, so two dates that differ only in
        /// DateTimeKind count as equal and do not call AddConditionalIsDirty.
        /// </summary>
        public DateTime? ClosureDate
        {
            get { return Entity != null ? Entity.ClosureDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClosureDate, value))
                    {
                        Entity.ClosureDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClosureDate);
                }
            }
        }
        public string ActionTaken
        {
            get { return Entity != null ? Entity.ActionTaken : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActionTaken, value))
                    {
                        Entity.ActionTaken = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActionTaken);
                }
            }
        }
        public string ActionTakenDescription
        {
            get { return Entity != null ? Entity.ActionTakenDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActionTakenDescription, value))
                    {
                        Entity.ActionTakenDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActionTakenDescription);
                }
            }
        }

        /// <summary>
        /// This is stored separately from ActionClosedByFirstName and ActionClosedByLastName. No
        /// setter here combines or splits them.
        /// </summary>
        public string ActionClosedByName
        {
            get { return Entity != null ? Entity.ActionClosedByName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActionClosedByName, value))
                    {
                        Entity.ActionClosedByName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActionClosedByName);
                }
            }
        }
        /// <summary>
        /// The crew, user, role and third-party fields below are separate entity values. Setting
        /// one leaves the others and VlkIdClosedBy unchanged.
        /// </summary>
        public string ActionClosedByCrwId
        {
            get { return Entity != null ? Entity.ActionClosedByCrwId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActionClosedByCrwId, value))
                    {
                        Entity.ActionClosedByCrwId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActionClosedByCrwId);
                }
            }
        }
        public string ActionClosedByCrwIdTp
        {
            get { return Entity != null ? Entity.ActionClosedByCrwIdTp : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActionClosedByCrwIdTp, value))
                    {
                        Entity.ActionClosedByCrwIdTp = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActionClosedByCrwIdTp);
                }
            }
        }
        public string ActionClosedByFirstName
        {
            get { return Entity != null ? Entity.ActionClosedByFirstName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActionClosedByFirstName, value))
                    {
                        Entity.ActionClosedByFirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActionClosedByFirstName);
                }
            }
        }
        public string ActionClosedByLastName
        {
            get { return Entity != null ? Entity.ActionClosedByLastName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActionClosedByLastName, value))
                    {
                        Entity.ActionClosedByLastName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActionClosedByLastName);
                }
            }
        }
        /// <summary>
        /// Id and name pairs such as this one and ActionClosedByCrewRankName are set separately, so
        /// keeping each pair consistent is left to the caller.
        /// </summary>
        public string ActionClosedByCrewRankId
        {
            get { return Entity != null ? Entity.ActionClosedByCrewRankId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActionClosedByCrewRankId, value))
                    {
                        Entity.ActionClosedByCrewRankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActionClosedByCrewRankId);
                }
            }
        }
        public string ActionClosedByCrewRankName
        {
            get { return Entity != null ? Entity.ActionClosedByCrewRankName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActionClosedByCrewRankName, value))
                    {
                        Entity.ActionClosedByCrewRankName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActionClosedByCrewRankName);
                }
            }
        }
        public string ActionClosedByUserId
        {
            get { return Entity != null ? Entity.ActionClosedByUserId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActionClosedByUserId, value))
                    {
                        Entity.ActionClosedByUserId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActionClosedByUserId);
                }
            }
        }
        public string ActionClosedByUserName
        {
            get { return Entity != null ? Entity.ActionClosedByUserName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActionClosedByUserName, value))
                    {
                        Entity.ActionClosedByUserName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActionClosedByUserName);
                }
            }
        }
        public string ActionClosedByRoleId
        {
            get { return Entity != null ? Entity.ActionClosedByRoleId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActionClosedByRoleId, value))
                    {
                        Entity.ActionClosedByRoleId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActionClosedByRoleId);
                }
            }
        }
        public string ActionClosedByRoleName
        {
            get { return Entity != null ? Entity.ActionClosedByRoleName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActionClosedByRoleName, value))
                    {
                        Entity.ActionClosedByRoleName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActionClosedByRoleName);
                }
            }
        }
        public string ActionClosedByThirdPartyPosition
        {
            get { return Entity != null ? Entity.ActionClosedByThirdPartyPosition : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActionClosedByThirdPartyPosition, value))
                    {
                        Entity.ActionClosedByThirdPartyPosition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActionClosedByThirdPartyPosition);
                }
            }
        }

        /// <summary>
        /// The selection setters change neither the entity nor the other flags, and they do not
        /// call AddConditionalIsDirty. Setting one source's flag therefore leaves the other two as
        /// they were.
        /// </summary>
        public bool IsOfficeSelected
        {
            get { return _isOfficeSelected; }
            set
            {
                _isOfficeSelected = value;
                RaisePropertyChanged(() => IsOfficeSelected);
            }
        }

        public bool IsShipStaffSelected
        {
            get { return _isShipStaffSelected; }
            set
            {
                _isShipStaffSelected = value;
                RaisePropertyChanged(() => IsShipStaffSelected);
            }
        }

        public bool IsThirdPartySelected
        {
            get { return _isThirdPartySelected; }
            set
            {
                _isThirdPartySelected = value;
                RaisePropertyChanged(() => IsThirdPartySelected);
            }
        }

        /// <summary>
        /// This is also view-only. Nothing recomputes it when VlkIdClosedBy or the selection flags
        /// change.
        /// </summary>
        public bool ShowResponsibility
        {
            get { return _showResponsibility; }
            set
            {
                _showResponsibility = value;
                RaisePropertyChanged(() => ShowResponsibility);
            }
        }
    }
}
