/*
 * Wraps one VOI rating detail entity for binding: each property reads from the wrapped entity and
 * writes back to it, and exposes the identifiers, status, grade and display text of a stored
 * rating. Every setter runs the same sequence: a Changing hook that may rewrite the value, an
 * equality check, then the write, dirty marking and the Changed hook. Each setter raises a
 * property change for its own property, changed or not. One constructor wraps an entity supplied
 * by the caller; the other starts from a new empty entity and runs the creation hooks. The partial
 * hook pairs declared at the end are the extension points for the other parts of this partial
 * class.
 */
using EvraTo.Framework.Common.Model.Marine.VesselOperationalIndex;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.VesselOperationalIndex
{
    public partial class VoiRatingDetailResponseViewModel : BaseEntityWrapper<VoiRatingDetailResponse>
    {
        /// <summary>
        /// Wraps an entity the caller already has and passes isStartMarkingDirty straight to the
        /// base. Unlike the constructor that creates an empty entity, this one does not call
        /// OnCreated or OnInitialised, so those hooks run only for new records.
        /// </summary>
        public VoiRatingDetailResponseViewModel(VoiRatingDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Every setter in this class follows one pattern: with no wrapped entity the assignment is
        /// dropped silently, the Changing hook may rewrite the incoming value by ref, and only a
        /// real difference marks the wrapper dirty and runs the Changed hook.
        /// </summary>
        public string VrdId
        {
            // Reads return null while no entity is wrapped, so bound views show an empty field
            // rather than failing.
            get => Entity?.VrdId;
            set
            {
                if (Entity != null)
                {
                    // The hook runs before the comparison, so a value the hook rewrites to match
                    // the current one leaves the entity untouched and the dirty flag unset.
                    OnVrdIdChanging(ref value);
                    // Object.Equals treats two nulls as equal, so clearing an already empty field
                    // is not counted as an edit.
                    if (!Equals(Entity.VrdId, value))
                    {
                        Entity.VrdId = value;
                        // Marking dirty before the Changed hook lets that hook observe the wrapper
                        // already flagged as edited.
                        AddConditionalIsDirty();
                        OnVrdIdChanged();
                    }
                    // Raised even when the value did not change, so a view whose input was
                    // rewritten or rejected by the hook re-reads the stored value.
                    RaisePropertyChanged(() => VrdId);
                }
            }
        }

        /// <summary>
        /// VesselId, VlkModuleId and SourceId are the same three keys that the grading view model
        /// sends when it fetches a stored rating. It also copies them into a new record when it
        /// saves one.
        /// </summary>
        public string VesselId
        {
            get => Entity?.VesselId;
            set
            {
                if (Entity != null)
                {
                    OnVesselIdChanging(ref value);
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string VlkModuleId
        {
            get => Entity?.VlkModuleId;
            set
            {
                if (Entity != null)
                {
                    OnVlkModuleIdChanging(ref value);
                    if (!Equals(Entity.VlkModuleId, value))
                    {
                        Entity.VlkModuleId = value;
                        AddConditionalIsDirty();
                        OnVlkModuleIdChanged();
                    }
                    RaisePropertyChanged(() => VlkModuleId);
                }
            }
        }

        /// <summary>
        /// Module is stored separately from VlkModuleId. Setting either one leaves the other
        /// unchanged and raises a change only for itself.
        /// </summary>
        public string Module
        {
            get => Entity?.Module;
            set
            {
                if (Entity != null)
                {
                    OnModuleChanging(ref value);
                    if (!Equals(Entity.Module, value))
                    {
                        Entity.Module = value;
                        AddConditionalIsDirty();
                        OnModuleChanged();
                    }
                    RaisePropertyChanged(() => Module);
                }
            }
        }

        public string SourceId
        {
            get => Entity?.SourceId;
            set
            {
                if (Entity != null)
                {
                    OnSourceIdChanging(ref value);
                    if (!Equals(Entity.SourceId, value))
                    {
                        Entity.SourceId = value;
                        AddConditionalIsDirty();
                        OnSourceIdChanged();
                    }
                    RaisePropertyChanged(() => SourceId);
                }
            }
        }

        /// <summary>
        /// The grading view model sets this to the Open status key on a new record and leaves it
        /// alone on an existing one. StatusDescription is a separate field and does not follow a
        /// change made here.
        /// </summary>
        public string StatusId
        {
            get => Entity?.StatusId;
            set
            {
                if (Entity != null)
                {
                    OnStatusIdChanging(ref value);
                    if (!Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                        OnStatusIdChanged();
                    }
                    RaisePropertyChanged(() => StatusId);
                }
            }
        }

        public string StatusDescription
        {
            get => Entity?.StatusDescription;
            set
            {
                if (Entity != null)
                {
                    OnStatusDescriptionChanging(ref value);
                    if (!Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                        OnStatusDescriptionChanged();
                    }
                    RaisePropertyChanged(() => StatusDescription);
                }
            }
        }

        /// <summary>
        /// The grading view model matches this value against each grade option's VrmId to preselect
        /// the stored grade.
        /// </summary>
        public string RatingId
        {
            get => Entity?.RatingId;
            set
            {
                if (Entity != null)
                {
                    OnRatingIdChanging(ref value);
                    if (!Equals(Entity.RatingId, value))
                    {
                        Entity.RatingId = value;
                        AddConditionalIsDirty();
                        OnRatingIdChanged();
                    }
                    // Only RatingId is announced. RatingValue, RatingColor and the other rating
                    // fields keep their old values until they are set on their own. Example:
                    // changing RatingId from one grade to another still leaves the previous
                    // grade's colour in RatingColor.
                    RaisePropertyChanged(() => RatingId);
                }
            }
        }

        /// <summary>
        /// Nullable so a detail with no rating yet stays distinct from a rating of zero; Equals
        /// compares the boxed values, so null to null counts as unchanged.
        /// </summary>
        public int? RatingValue
        {
            get => Entity?.RatingValue;
            set
            {
                if (Entity != null)
                {
                    OnRatingValueChanging(ref value);
                    if (!Equals(Entity.RatingValue, value))
                    {
                        Entity.RatingValue = value;
                        AddConditionalIsDirty();
                        OnRatingValueChanged();
                    }
                    RaisePropertyChanged(() => RatingValue);
                }
            }
        }

        /// <summary>
        /// Equals compares strings exactly, so null and an empty string are different values.
        /// Example: setting "" while Comments is null writes "", marks the wrapper dirty and runs
        /// OnCommentsChanged. The grading view model turns whitespace-only comments into null
        /// before saving, so a value bound here can differ from the value that model sends.
        /// </summary>
        public string Comments
        {
            get => Entity?.Comments;
            set
            {
                if (Entity != null)
                {
                    OnCommentsChanging(ref value);
                    if (!Equals(Entity.Comments, value))
                    {
                        Entity.Comments = value;
                        AddConditionalIsDirty();
                        OnCommentsChanged();
                    }
                    RaisePropertyChanged(() => Comments);
                }
            }
        }

        public bool IsDeleted
        {
            // With no entity this reads false, so an unbound wrapper never appears deleted.
            get => Entity?.IsDeleted ?? false;
            set
            {
                if (Entity != null)
                {
                    OnIsDeletedChanging(ref value);
                    // Equals boxes both bools. Example: setting true on an entity already marked
                    // deleted skips the write and the Changed hook, and only re-raises IsDeleted.
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                        OnIsDeletedChanged();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        /// <summary>
        /// RatingColor, RatingIcon, RatingImpact, RatingMeaning and RatingExample use the same
        /// write path as the key fields. Assigning any of them a new value therefore counts as an
        /// edit and marks the wrapper dirty.
        /// </summary>
        public string RatingColor
        {
            get => Entity?.RatingColor;
            set
            {
                if (Entity != null)
                {
                    OnRatingColorChanging(ref value);
                    if (!Equals(Entity.RatingColor, value))
                    {
                        Entity.RatingColor = value;
                        AddConditionalIsDirty();
                        OnRatingColorChanged();
                    }
                    RaisePropertyChanged(() => RatingColor);
                }
            }
        }

        public string RatingIcon
        {
            get => Entity?.RatingIcon;
            set
            {
                if (Entity != null)
                {
                    OnRatingIconChanging(ref value);
                    if (!Equals(Entity.RatingIcon, value))
                    {
                        Entity.RatingIcon = value;
                        AddConditionalIsDirty();
                        OnRatingIconChanged();
                    }
                    RaisePropertyChanged(() => RatingIcon);
                }
            }
        }

        public string RatingImpact
        {
            get => Entity?.RatingImpact;
            set
            {
                if (Entity != null)
                {
                    OnRatingImpactChanging(ref value);
                    if (!Equals(Entity.RatingImpact, value))
                    {
                        Entity.RatingImpact = value;
                        AddConditionalIsDirty();
                        OnRatingImpactChanged();
                    }
                    RaisePropertyChanged(() => RatingImpact);
                }
            }
        }

        public string RatingMeaning
        {
            get => Entity?.RatingMeaning;
            set
            {
                if (Entity != null)
                {
                    OnRatingMeaningChanging(ref value);
                    if (!Equals(Entity.RatingMeaning, value))
                    {
                        Entity.RatingMeaning = value;
                        AddConditionalIsDirty();
                        OnRatingMeaningChanged();
                    }
                    RaisePropertyChanged(() => RatingMeaning);
                }
            }
        }

        public string RatingExample
        {
            get => Entity?.RatingExample;
            set
            {
                if (Entity != null)
                {
                    OnRatingExampleChanging(ref value);
                    if (!Equals(Entity.RatingExample, value))
                    {
                        Entity.RatingExample = value;
                        AddConditionalIsDirty();
                        OnRatingExampleChanged();
                    }
                    RaisePropertyChanged(() => RatingExample);
                }
            }
        }
        /// <summary>
        /// Starts from an empty entity rather than null, so the setters work at once; whether edits
        /// count toward dirtiness from the start depends on isStartMarkingDirty.
        /// </summary>
        public VoiRatingDetailResponseViewModel(
            INavigationContext context,
            bool isStartMarkingDirty)
            : base(new VoiRatingDetailResponse(), context, isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            // OnCreated runs before OnInitialised, so anything set up at creation is in place
            // before initialisation logic reads it.
            OnCreated();
            OnInitialised();
        }
        /// <summary>
        /// Each field has a pair of hooks: Changing takes the incoming value by ref, and Changed
        /// takes no arguments and runs only after the entity holds the new value. A partial method
        /// that no other part of the class implements does nothing, and the language drops its
        /// calls, so the ref value passes through unchanged.
        /// </summary>
        partial void OnVrdIdChanging(ref string value);
        partial void OnVrdIdChanged();
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnVlkModuleIdChanging(ref string value);
        partial void OnVlkModuleIdChanged();
        partial void OnModuleChanging(ref string value);
        partial void OnModuleChanged();
        partial void OnSourceIdChanging(ref string value);
        partial void OnSourceIdChanged();
        partial void OnStatusIdChanging(ref string value);
        partial void OnStatusIdChanged();
        partial void OnStatusDescriptionChanging(ref string value);
        partial void OnStatusDescriptionChanged();
        partial void OnRatingIdChanging(ref string value);
        partial void OnRatingIdChanged();
        /// <summary>
        /// The ref parameter is int?, so this hook may turn an incoming grade into null as well as
        /// into another number. A null then compares equal to an entity that has no rating, so
        /// nothing is written.
        /// </summary>
        partial void OnRatingValueChanging(ref int? value);
        partial void OnRatingValueChanged();
        partial void OnCommentsChanging(ref string value);
        partial void OnCommentsChanged();
        /// <summary>
        /// This hook takes a bool by ref, so it can flip or veto a delete flag before the
        /// comparison. Returning the current value leaves the entity unchanged, and IsDeleted is
        /// still raised.
        /// </summary>
        partial void OnIsDeletedChanging(ref bool value);
        partial void OnIsDeletedChanged();
        partial void OnRatingColorChanging(ref string value);
        partial void OnRatingColorChanged();
        partial void OnRatingIconChanging(ref string value);
        partial void OnRatingIconChanged();
        partial void OnRatingImpactChanging(ref string value);
        partial void OnRatingImpactChanged();
        partial void OnRatingMeaningChanging(ref string value);
        partial void OnRatingMeaningChanged();
        partial void OnRatingExampleChanging(ref string value);
        partial void OnRatingExampleChanged();
    }
}
