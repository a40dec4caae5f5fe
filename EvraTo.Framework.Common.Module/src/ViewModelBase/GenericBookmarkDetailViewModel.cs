/*
 * Wraps a GenericBookmarkDetail entity as a bindable editing model on top of BaseEntityWrapper.
 * Every property reads straight from the entity. Every setter follows the same four steps:
 * compare, store, mark dirty, then notify. Dirty tracking and change notification come from the
 * base class through AddConditionalIsDirty and RaisePropertyChanged. The constructors either wrap
 * a supplied entity as existing, create a blank entity flagged as new, or leave Entity unset.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Editing model for one document bookmark linked to a generic activity. It only wraps entity
    /// fields and loads no lookups.
    /// </summary>
    public class GenericBookmarkDetailViewModel : BaseEntityWrapper<GenericBookmarkDetail>
    {
        #region Properties
        /// <summary>
        /// Each setter ignores the write when Entity is null. It marks the model dirty only when
        /// the value differs, and always raises change notification.
        /// </summary>
        public string RgbId
        {
            // The null-conditional read lets a model built with the parameterless constructor
            // return null instead of throwing.
            get => Entity?.RgbId;
            set
            {
                // Without an entity the write is dropped and no notification is raised either.
                if (Entity is not null)
                {
                    // The static Object.Equals treats two nulls as equal and compares strings by
                    // value. So assigning "A" over "A", or null over null, skips the store and the
                    // dirty mark.
                    if (!Object.Equals(Entity.RgbId, value))
                    {
                        Entity.RgbId = value;
                        // This runs only after a real change, so re-assigning an equal value never
                        // reaches the base class dirty logic.
                        AddConditionalIsDirty();
                    }
                    // This sits outside the equality check, so listeners are notified on every
                    // assignment, even an unchanged one.
                    RaisePropertyChanged(() => RgbId);
                }
            }
        }

        public string RghId
        {
            // Same read-through as RgbId; the setter below repeats its compare, store, mark dirty
            // and notify steps.
            get => Entity?.RghId;
            set
            {
                if (Entity is not null)
                {
                    if (!Object.Equals(Entity.RghId, value))
                    {
                        Entity.RghId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RghId);
                }
            }
        }

        public string RagId
        {
            // Returns null whenever no entity is wrapped.
            get => Entity?.RagId;
            set
            {
                if (Entity is not null)
                {
                    if (!Object.Equals(Entity.RagId, value))
                    {
                        Entity.RagId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RagId);
                }
            }
        }

        public string BklId
        {
            // Returns null whenever no entity is wrapped, like the other string properties.
            get => Entity?.BklId;
            set
            {
                if (Entity is not null)
                {
                    if (!Object.Equals(Entity.BklId, value))
                    {
                        Entity.BklId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BklId);
                }
            }
        }

        public string BklType
        {
            // The setter stores any string as given; nothing here checks it against a set of
            // allowed types.
            get => Entity?.BklType;
            set
            {
                if (Entity is not null)
                {
                    if (!Object.Equals(Entity.BklType, value))
                    {
                        Entity.BklType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BklType);
                }
            }
        }

        public string BklDocumentUrl
        {
            // The URL is kept as a plain string; the setter does not parse or check it.
            get => Entity?.BklDocumentUrl;
            set
            {
                if (Entity is not null)
                {
                    if (!Object.Equals(Entity.BklDocumentUrl, value))
                    {
                        Entity.BklDocumentUrl = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BklDocumentUrl);
                }
            }
        }

        public string BklNumber
        {
            // Held as a string, so comparison is by text: "1" and "01" count as different values
            // and mark dirty.
            get => Entity?.BklNumber;
            set
            {
                if (Entity is not null)
                {
                    if (!Object.Equals(Entity.BklNumber, value))
                    {
                        Entity.BklNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BklNumber);
                }
            }
        }

        public string BklTitle
        {
            // The title follows the same pattern; an empty string and null are different values
            // here.
            get => Entity?.BklTitle;
            set
            {
                if (Entity is not null)
                {
                    if (!Object.Equals(Entity.BklTitle, value))
                    {
                        Entity.BklTitle = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BklTitle);
                }
            }
        }

        /// <summary>
        /// Deletion is a plain flag here. Setting it marks the model dirty like any other field,
        /// and nothing is removed by this model.
        /// </summary>
        public bool RgbDeleted
        {
            // A bool cannot be null, so a missing entity reads as false (not deleted).
            get => Entity?.RgbDeleted ?? false;
            set
            {
                if (Entity is not null)
                {
                    // Both bools are boxed and compared by value. Changing false to true marks the
                    // model dirty; setting true over true only notifies.
                    if (!Object.Equals(Entity.RgbDeleted, value))
                    {
                        Entity.RgbDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RgbDeleted);
                }
            }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Delegates with isStartMarkingDirty true, so dirty tracking starts at once for a supplied
        /// entity.
        /// </summary>
        public GenericBookmarkDetailViewModel(GenericBookmarkDetail entity, Framework.Common.Services.INavigationContext context) : this(entity, context, true) { }

        /// <summary>
        /// Wraps an existing bookmark (isVirgin false) that this model owns.
        /// </summary>
        public GenericBookmarkDetailViewModel(GenericBookmarkDetail entity, Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty) : base(entity, context, isNew: false, isStartMarkingDirty, validateOnPropertyChanged: true)
        {

        }

        /// <summary>
        /// Same default for the new-entity path: it builds a blank GenericBookmarkDetail through
        /// the two-argument constructor with dirty marking on.
        /// </summary>
        public GenericBookmarkDetailViewModel(Framework.Common.Services.INavigationContext context) : this(context, true) { }

        /// <summary>
        /// Wraps a new blank bookmark (isVirgin true). The shorter overloads start dirty-marking by
        /// default.
        /// </summary>
        public GenericBookmarkDetailViewModel(Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty) : base(new GenericBookmarkDetail(), context, isNew: true, isStartMarkingDirty, validateOnPropertyChanged: true)
        {

        }

        /// <summary>
        /// Entity stays null here, so getters return null or false and setters do nothing.
        /// </summary>
        public GenericBookmarkDetailViewModel()
        {

        }
        #endregion
    }
}
