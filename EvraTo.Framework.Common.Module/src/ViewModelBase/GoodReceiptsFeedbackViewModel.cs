/*
 * Presents a GoodReceiptsFeedback entity to bindings through pass-through properties for the
 * feedback type, order, rating, comment and rating flag. The four constructors pair up. The two
 * short forms chain to the long forms with isStartMarkingDirty set to true. Of the long forms, one
 * wraps the caller's entity and passes false as the third base argument. The other creates a new
 * GoodReceiptsFeedback and passes true there. Reads go straight to Entity, and writes go through
 * the change check before AddConditionalIsDirty is called.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a GoodReceiptsFeedback entity for binding. Every setter is a no-op while Entity is
    /// null, and every getter then returns the type's default.
    /// </summary>
    public class GoodReceiptsFeedbackViewModel : BaseEntityWrapper<GoodReceiptsFeedback>
    {
        #region properties
        /// <summary>
        /// Writes to the entity and marks the wrapper dirty only when the value really differs.
        /// PropertyChanged is raised either way, so bindings refresh even when nothing changed.
        /// </summary>
        public string FeedbackTypeId
        {
            // Returns null both when Entity is null and when the stored id is null, so a binding
            // cannot tell these apart.
            get { return this.Entity == null ? null : this.Entity.FeedbackTypeId; }
            set
            {
                if (this.Entity != null)
                {
                    // Strings are compared by content and are case-sensitive. Changing only the
                    // letter case is written and marks the wrapper dirty.
                    if (!Object.Equals(this.Entity.FeedbackTypeId, value))
                    {
                        this.Entity.FeedbackTypeId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FeedbackTypeId);
                }
            }
        }
        /// <summary>
        /// FeedbackType and FeedbackTypeId are set separately. Assigning one leaves the other
        /// untouched, so a caller keeps them in step by assigning both.
        /// </summary>
        public string FeedbackType
        {
            get { return this.Entity == null ? null : this.Entity.FeedbackType; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.FeedbackType, value))
                    {
                        this.Entity.FeedbackType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FeedbackType);
                }
            }
        }
        public string OrderId
        {
            get { return this.Entity == null ? null : this.Entity.OrderId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.OrderId, value))
                    {
                        this.Entity.OrderId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.OrderId);
                }
            }
        }
        /// <summary>
        /// Null means no rating. Object.Equals treats two nulls as equal, so clearing an already
        /// empty rating does not mark the wrapper dirty.
        /// </summary>
        public int? OrderRating
        {
            get { return this.Entity == null ? null : this.Entity.OrderRating; }
            set
            {
                if (this.Entity != null)
                {
                    // Object.Equals on int? compares values. Assigning 4 over 4 is no change,
                    // while assigning null over 4 is written and marks the wrapper dirty.
                    if (!Object.Equals(this.Entity.OrderRating, value))
                    {
                        this.Entity.OrderRating = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.OrderRating);
                }
            }
        }
        public string OrderComment
        {
            get { return this.Entity == null ? null : this.Entity.OrderComment; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.OrderComment, value))
                    {
                        this.Entity.OrderComment = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.OrderComment);
                }
            }
        }
        /// <summary>
        /// Kept apart from OrderId. Changing either one leaves the other as it was.
        /// </summary>
        public string OrrId
        {
            get { return this.Entity == null ? null : this.Entity.OrrId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.OrrId, value))
                    {
                        this.Entity.OrrId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.OrrId);
                }
            }
        }
        /// <summary>
        /// Returns false while Entity is null, so a screen bound before the entity arrives sees an
        /// unchecked flag rather than an error.
        /// </summary>
        public bool IsRating
        {
            get { return this.Entity == null ? false : this.Entity.IsRating; }
            // Setting this flag does not touch OrderRating, so turning it off leaves any stored
            // rating in place.
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.IsRating, value))
                    {
                        this.Entity.IsRating = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsRating);
                }
            }
        }

        #endregion properties

        /// <summary>
        /// Chains to the three-argument form with isStartMarkingDirty set to true.
        /// </summary>
        public GoodReceiptsFeedbackViewModel(GoodReceiptsFeedback entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps the caller's entity as given. The third base argument is false here and true in
        /// the form that builds a new entity.
        /// </summary>
        public GoodReceiptsFeedbackViewModel(GoodReceiptsFeedback entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Chains to the two-argument form with isStartMarkingDirty set to true.
        /// </summary>
        public GoodReceiptsFeedbackViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Creates a fresh GoodReceiptsFeedback. Every property therefore starts from what a new
        /// entity holds, not from the fallbacks used while Entity is null.
        /// </summary>
        public GoodReceiptsFeedbackViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new GoodReceiptsFeedback(), context, true, isStartMarkingDirty, true)
        {
        }
    }
}
