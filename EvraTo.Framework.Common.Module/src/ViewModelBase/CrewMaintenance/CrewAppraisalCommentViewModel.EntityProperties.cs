/*
 * Exposes a CrewAppraisalComment's ids, description, crew name and rank fields as bindable
 * properties that read through to the wrapped Entity and mark it dirty on real changes. It also
 * holds two view-model flags, IsMandatory and CanEditComment, which are read by the Description
 * rule that CreateValidations registers. The constructors chain toward one of two base calls: one
 * wraps a supplied entity, and the other wraps a new empty CrewAppraisalComment. The constructors
 * that take the flags set both flags first and then call CreateValidations.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.AppraisalManagement;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase.CrewMaintenance
{
    /// <summary>
    /// Wraps a CrewAppraisalComment with crew and rank details. IsMandatory and CanEditComment are
    /// held only here; they are not written to the entity and never mark it dirty.
    /// </summary>
    public partial class CrewAppraisalCommentViewModel : BaseEntityWrapper<CrewAppraisalComment>
    {
        #region Wrapper Properties

        /// <summary>
        /// Like every entity-backed property in this class, the getter yields null when Entity is
        /// null. In that case the setter does nothing at all and raises no PropertyChanged.
        /// </summary>
        public string CadId
        {
            get
            {
                return Entity != null ? Entity.CadId : null;
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares strings by value and accepts null on either side.
                    // Assigning null over null, or "A" over "A", skips AddConditionalIsDirty.
                    if (!object.Equals(Entity.CadId, value))
                    {
                        Entity.CadId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so bound controls re-read the
                    // property after every assignment made while an Entity exists.
                    RaisePropertyChanged(() => CadId);
                }
            }
        }

        public string CahId
        {
            get
            {
                return Entity != null ? Entity.CahId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CahId, value))
                    {
                        Entity.CahId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CahId);
                }
            }
        }

        public string ActId
        {
            get
            {
                return Entity != null ? Entity.ActId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ActId, value))
                    {
                        Entity.ActId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActId);
                }
            }
        }

        public string Description
        {
            get
            {
                return Entity != null ? Entity.Description : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        // Writing new text here does not re-raise IsMandatory or CanEditComment.
                        // The Description rule reads the new text through this getter whenever it
                        // is evaluated.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }

        /// <summary>
        /// Non-nullable here, so a missing entity reads as false rather than null.
        /// </summary>
        public Boolean IsDeleted
        {
            get
            {
                return Entity != null ? Entity.IsDeleted : default(Boolean);
            }
            set
            {
                if (Entity != null)
                {
                    // Both sides are boxed bools, so Equals compares their values. Writing false
                    // over false leaves the dirty state alone.
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        public string CrewId
        {
            get
            {
                return Entity != null ? Entity.CrewId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        public string CrewIdTemp
        {
            get
            {
                return Entity != null ? Entity.CrewIdTemp : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewIdTemp, value))
                    {
                        Entity.CrewIdTemp = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewIdTemp);
                }
            }
        }

        public string CrewFirstName
        {
            get
            {
                return Entity != null ? Entity.CrewFirstName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewFirstName, value))
                    {
                        Entity.CrewFirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewFirstName);
                }
            }
        }

        public string CrewLastName
        {
            get
            {
                return Entity != null ? Entity.CrewLastName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewLastName, value))
                    {
                        Entity.CrewLastName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewLastName);
                }
            }
        }

        public string RnkId
        {
            get
            {
                return Entity != null ? Entity.RnkId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RnkId, value))
                    {
                        Entity.RnkId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RnkId);
                }
            }
        }

        public string RankShortCode
        {
            get
            {
                return Entity != null ? Entity.RankShortCode : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }

        public string RankDescription
        {
            get
            {
                return Entity != null ? Entity.RankDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }
        /// <summary>
        /// Together with CanEditComment, this decides whether a blank Description is an error. For
        /// example, IsMandatory true, CanEditComment true and Description "  " give the error,
        /// while the same values with CanEditComment false give none.
        /// </summary>
        public Boolean IsMandatory
        {
            get { return _isMandatory; }
            set
            {
                // Set writes the field and raises PropertyChanged only when the value differs. The
                // entity properties above raise it on every assignment.
                Set(() => IsMandatory, ref _isMandatory, value);
            }
        }
        public Boolean CanEditComment
        {
            get { return _canEditComment; }
            set
            {
                // The Description rule's lambda reads this flag each time it is evaluated.
                // Changing it after construction therefore changes the rule's outcome without
                // touching Entity.
                Set(() => CanEditComment, ref _canEditComment, value);
            }
        }
        #endregion Wrapper Properties

        #region Constructor/Destructor

        /// <summary>
        /// Sets both flags before registering validation, so the rule sees the intended values from
        /// the start.
        /// </summary>
        public CrewAppraisalCommentViewModel(CrewAppraisalComment entity, bool isMandatory, bool canEdit, INavigationContext context) : this(entity, context, true)
        {
            // Both assignments go through Set. A false argument leaves the field at its false
            // default and raises nothing, while true raises PropertyChanged once.
            IsMandatory = isMandatory;
            CanEditComment = canEdit;

            // Only the two constructors taking isMandatory and canEdit register the Description
            // rule. The other constructors leave Description unvalidated.
            CreateValidations();
        }

        /// <summary>
        /// Same as the constructor above, except that the caller chooses isStartMarkingDirty
        /// instead of it being fixed to true.
        /// </summary>
        public CrewAppraisalCommentViewModel(CrewAppraisalComment entity, bool isMandatory, bool canEdit, INavigationContext context, Boolean isStartMarkingDirty)
            : this(entity, context, isStartMarkingDirty)
        {
            IsMandatory = isMandatory;
            CanEditComment = canEdit;

            CreateValidations();
        }

        /// <summary>
        /// Registers no validation. IsMandatory and CanEditComment stay false unless set later.
        /// </summary>
        public CrewAppraisalCommentViewModel(CrewAppraisalComment entity, INavigationContext context, Boolean isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
        }

        /// <summary>
        /// Chains with isStartMarkingDirty true to the next constructor. That constructor passes a
        /// new CrewAppraisalComment and true as the third base argument, where the existing-entity
        /// constructor passes false.
        /// </summary>
        public CrewAppraisalCommentViewModel(INavigationContext context) : this(context, true)
        { }

        /// <summary>
        /// Starts from a new, empty CrewAppraisalComment and registers no validation.
        /// </summary>
        public CrewAppraisalCommentViewModel(INavigationContext context, Boolean isStartMarkingDirty) : base(new CrewAppraisalComment(), context, true, isStartMarkingDirty)
        { }

        /// <summary>
        /// Registers no validation and sets no flags.
        /// </summary>
        public CrewAppraisalCommentViewModel() { }

        #endregion Constructor/Destructor
    }
}
