/*
 * Presents one inspection finding record as properties that read from and write to the entity held
 * by the base class. Every setter follows the same path. A by-ref changing hook may replace the
 * value, and Equals then decides whether it differs. Only a real difference writes the entity,
 * calls AddConditionalIsDirty and runs the changed hook, and a change notice is raised in every
 * case. The constructors either wrap a supplied entity or create a fresh one, and each then calls
 * OnCreated followed by OnInitialised.
 */
using Unity;
using System;
using EvraTo.Framework.Common.Model.Marine.DaughterCraft;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Marine.DaughterCraft
{
  public partial  class DaughterCraftInspectionFindingDetailsResponseViewModel : BaseEntityWrapper<DaughterCraftInspectionFindingDetailsResponse>
    {
        #region Entity Properties

        /// <summary>
        /// Every property here follows one pattern. The getter returns null while there is no
        /// entity, and the setter then ignores the value without raising any notice.
        /// </summary>
        public string VesselId
        {
            // Reads straight from the entity on every call, so nothing is cached here. A change
            // made directly on the entity shows up on the next read, though this class raises no
            // notice for it.
            get
            {
                // With no entity, a null here cannot be told apart from an entity whose VesselId
                // is null.
                return (Entity != null) ? Entity.VesselId : null;
            }
            // The setter has no effect at all when no entity is held. The assigned value is
            // discarded and neither hook runs.
            set
            {
                if (Entity != null)
                {
                    // The hook can replace the value by ref before it is compared and stored.
                    OnVesselIdChanging(ref value);
                    // The entity is written and marked dirty only when the value really differs.
                    // Equal strings, including two nulls, leave the dirty state unchanged.
                    if (!Equals(Entity.VesselId, value))
                    {
                        // Written before the dirty mark and the changed hook, so both already see
                        // the new value.
                        Entity.VesselId = value;
                        // Reached only on a real difference, so assigning the current value again
                        // leaves the dirty state as it was.
                        AddConditionalIsDirty();
                        // The changed hook runs last inside the branch. If it assigns another
                        // property, that property's setter runs its own full sequence before this
                        // setter raises its notice.
                        OnVesselIdChanged();
                    }
                    // The notice is raised even when the value is unchanged, so the view shows
                    // whatever is stored after the hook has run.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// Follows the VesselId pattern exactly; only the entity member and the hook names differ.
        /// </summary>
        public string VesselName
        {
            get
            {
                return (Entity != null) ? Entity.VesselName : null;
            }
            set
            {
                if (Entity != null)
                {
                    // If OnVesselNameChanging has no implementing part, the compiler removes this
                    // call, so the value passes through unchanged.
                    OnVesselNameChanging(ref value);
                    // Equals on two strings compares their text case-sensitively. For example, "A"
                    // against another string instance holding "A" is no change, while "A" against
                    // "a" is a change.
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                        OnVesselNameChanged();
                    }
                    // Raised after the write, so a listener that reads VesselName in its handler
                    // gets the stored value.
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        /// <summary>
        /// Holds the assignee's identifier, while CorrectionActionAssignedTo holds separate text.
        /// The two are set independently, and nothing here keeps them consistent.
        /// </summary>
        public string AssignedToId
        {
            get
            {
                return (Entity != null) ? Entity.AssignedToId : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnAssignedToIdChanging(ref value);
                    if (!Equals(Entity.AssignedToId, value))
                    {
                        Entity.AssignedToId = value;
                        AddConditionalIsDirty();
                        OnAssignedToIdChanged();
                    }
                    // Only AssignedToId is announced here. A listener showing
                    // CorrectionActionAssignedTo gets no notice from this change.
                    RaisePropertyChanged(() => AssignedToId);
                }
            }
        }

        public string InspectionId
        {
            get
            {
                return (Entity != null) ? Entity.InspectionId : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnInspectionIdChanging(ref value);
                    // Null assigned over existing text differs under Equals, so clearing the field
                    // marks the record dirty. Null over null does not.
                    if (!Equals(Entity.InspectionId, value))
                    {
                        Entity.InspectionId = value;
                        AddConditionalIsDirty();
                        OnInspectionIdChanged();
                    }
                    RaisePropertyChanged(() => InspectionId);
                }
            }
        }

        /// <summary>
        /// InspectionTypeId and InspectionType have separate setters. Assigning one leaves the
        /// other as it was, so a caller that changes the id must set the text as well.
        /// </summary>
        public string InspectionTypeId
        {
            get
            {
                return (Entity != null) ? Entity.InspectionTypeId : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnInspectionTypeIdChanging(ref value);
                    if (!Equals(Entity.InspectionTypeId, value))
                    {
                        Entity.InspectionTypeId = value;
                        AddConditionalIsDirty();
                        OnInspectionTypeIdChanged();
                    }
                    RaisePropertyChanged(() => InspectionTypeId);
                }
            }
        }

        public string InspectionType
        {
            get
            {
                return (Entity != null) ? Entity.InspectionType : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnInspectionTypeChanging(ref value);
                    if (!Equals(Entity.InspectionType, value))
                    {
                        Entity.InspectionType = value;
                        AddConditionalIsDirty();
                        OnInspectionTypeChanged();
                    }
                    RaisePropertyChanged(() => InspectionType);
                }
            }
        }

        /// <summary>
        /// For dates, Equals compares the full DateTime value, including the time of day. Null
        /// against null counts as no change.
        /// </summary>
        public DateTime? InspectionDoneDate
        {
            get
            {
                // The cast makes the conditional a DateTime?, so a missing entity reads as null,
                // not a minimum date.
                return (Entity != null) ? Entity.InspectionDoneDate : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnInspectionDoneDateChanging(ref value);
                    // Equals compares the boxed dates. For example, 10:00 and 10:00:01 on the same
                    // day differ and trigger the dirty mark.
                    if (!Equals(Entity.InspectionDoneDate, value))
                    {
                        Entity.InspectionDoneDate = value;
                        AddConditionalIsDirty();
                        OnInspectionDoneDateChanged();
                    }
                    RaisePropertyChanged(() => InspectionDoneDate);
                }
            }
        }

        public string FindingId
        {
            get
            {
                return (Entity != null) ? Entity.FindingId : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnFindingIdChanging(ref value);
                    if (!Equals(Entity.FindingId, value))
                    {
                        Entity.FindingId = value;
                        AddConditionalIsDirty();
                        OnFindingIdChanged();
                    }
                    RaisePropertyChanged(() => FindingId);
                }
            }
        }

        /// <summary>
        /// VesRefNo and ChapterInspRefNo are plain text. No format or length is checked here, so
        /// any string is stored as given.
        /// </summary>
        public string VesRefNo
        {
            get
            {
                return (Entity != null) ? Entity.VesRefNo : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnVesRefNoChanging(ref value);
                    // An empty string and null are different under Equals, so replacing null with
                    // "" marks the record dirty even though both may look blank.
                    if (!Equals(Entity.VesRefNo, value))
                    {
                        Entity.VesRefNo = value;
                        AddConditionalIsDirty();
                        OnVesRefNoChanged();
                    }
                    RaisePropertyChanged(() => VesRefNo);
                }
            }
        }

        public string ChapterInspRefNo
        {
            get
            {
                return (Entity != null) ? Entity.ChapterInspRefNo : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnChapterInspRefNoChanging(ref value);
                    if (!Equals(Entity.ChapterInspRefNo, value))
                    {
                        Entity.ChapterInspRefNo = value;
                        AddConditionalIsDirty();
                        OnChapterInspRefNoChanged();
                    }
                    RaisePropertyChanged(() => ChapterInspRefNo);
                }
            }
        }

        /// <summary>
        /// The due date follows the same rules. Setting null on a record with a date counts as a
        /// change and marks it dirty.
        /// </summary>
        public DateTime? FindingDueDate
        {
            get
            {
                return (Entity != null) ? Entity.FindingDueDate : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnFindingDueDateChanging(ref value);
                    // The changing hook runs before this comparison, so a hook that clears the
                    // value turns any assignment over an existing date into a change.
                    if (!Equals(Entity.FindingDueDate, value))
                    {
                        Entity.FindingDueDate = value;
                        AddConditionalIsDirty();
                        OnFindingDueDateChanged();
                    }
                    RaisePropertyChanged(() => FindingDueDate);
                }
            }
        }

        public string FindingDescription
        {
            get
            {
                return (Entity != null) ? Entity.FindingDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnFindingDescriptionChanging(ref value);
                    // Long descriptions are compared in full. A single changed character anywhere
                    // makes the record dirty.
                    if (!Equals(Entity.FindingDescription, value))
                    {
                        Entity.FindingDescription = value;
                        AddConditionalIsDirty();
                        OnFindingDescriptionChanged();
                    }
                    RaisePropertyChanged(() => FindingDescription);
                }
            }
        }

        public string CorrectionActionAssignedTo
        {
            get
            {
                return (Entity != null) ? Entity.CorrectionActionAssignedTo : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnCorrectionActionAssignedToChanging(ref value);
                    if (!Equals(Entity.CorrectionActionAssignedTo, value))
                    {
                        Entity.CorrectionActionAssignedTo = value;
                        AddConditionalIsDirty();
                        OnCorrectionActionAssignedToChanged();
                    }
                    // Raised even when OnCorrectionActionAssignedToChanging turned the assignment
                    // into no change, so the view shows the stored text again.
                    RaisePropertyChanged(() => CorrectionActionAssignedTo);
                }
            }
        }
        #endregion
        #region Constructors

        /// <summary>
        /// Initializes a new instance of <see cref="DaughterCraftInspectionFindingDetailsResponseViewModel"/> over an existing entity.
        /// </summary>
        public DaughterCraftInspectionFindingDetailsResponseViewModel(DaughterCraftInspectionFindingDetailsResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="DaughterCraftInspectionFindingDetailsResponseViewModel"/> over an existing entity.
        /// </summary>
        public DaughterCraftInspectionFindingDetailsResponseViewModel(DaughterCraftInspectionFindingDetailsResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // If the constructor ends with no entity held, setters called from OnCreated or
            // OnInitialised do nothing and their values are lost.
            OnCreated();
            // OnInitialised follows OnCreated in every constructor of this class, so it can rely
            // on whatever OnCreated has set up.
            OnInitialised();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DaughterCraftInspectionFindingDetailsResponseViewModel" /> class.
        /// </summary>
        public DaughterCraftInspectionFindingDetailsResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new DaughterCraftInspectionFindingDetailsResponse(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs first, then OnInitialised. Both run after the base has been given a
            // fresh entity, so the entity is already non-null for any setter called from them.
            OnCreated();
            OnInitialised();
        }
        #endregion
        /// <summary>
        /// These are declarations only. A partial method with no implementing part is dropped by
        /// the compiler together with every call to it, including evaluation of its arguments. Each
        /// hook therefore costs nothing until another part of the class supplies a body.
        /// </summary>
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnVesselNameChanging(ref string value);
        partial void OnVesselNameChanged();
        partial void OnAssignedToIdChanging(ref string value);
        partial void OnAssignedToIdChanged();
        partial void OnInspectionIdChanging(ref string value);
        partial void OnInspectionIdChanged();
        partial void OnInspectionTypeIdChanging(ref string value);
        partial void OnInspectionTypeIdChanged();
        partial void OnInspectionTypeChanging(ref string value);
        partial void OnInspectionTypeChanged();
        /// <summary>
        /// The date hook takes DateTime? by ref, so a body could trim or clear the date before it
        /// is compared. For example, dropping the time of day would stop two readings of the same
        /// day from marking the record dirty.
        /// </summary>
        partial void OnInspectionDoneDateChanging(ref DateTime? value);
        partial void OnInspectionDoneDateChanged();
        partial void OnFindingIdChanging(ref string value);
        partial void OnFindingIdChanged();
        partial void OnVesRefNoChanging(ref string value);
        partial void OnVesRefNoChanged();
        partial void OnChapterInspRefNoChanging(ref string value);
        partial void OnChapterInspRefNoChanged();
        partial void OnFindingDueDateChanging(ref DateTime? value);
        partial void OnFindingDueDateChanged();
        partial void OnFindingDescriptionChanging(ref string value);
        partial void OnFindingDescriptionChanged();
        /// <summary>
        /// The changed hooks take no argument, so a body reads the new value through the property
        /// or the entity, which already hold it at that point.
        /// </summary>
        partial void OnCorrectionActionAssignedToChanging(ref string value);
        partial void OnCorrectionActionAssignedToChanged();
    }



}
