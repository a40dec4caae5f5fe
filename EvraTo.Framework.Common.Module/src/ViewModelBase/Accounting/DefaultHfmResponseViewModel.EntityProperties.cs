/*
 * Exposes the string fields of a wrapped DefaultHfmResponse entity as bindable properties that
 * read from and write to the entity held by the BaseEntityWrapper base class. Every setter follows
 * one sequence: do nothing when there is no entity, copy the value and call AddConditionalIsDirty
 * only when it differs, then raise a change notification. The constructors either wrap a
 * caller-supplied entity or create a new DefaultHfmResponse, passing false or true respectively as
 * the third base argument.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    using GalaSoft.MvvmLight.Messaging;
    using System;
    using System.Linq.Expressions;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Finance;
    using EvraTo.Framework.Common.Services;

    public partial class DefaultHfmResponseViewModel : BaseEntityWrapper<DefaultHfmResponse>
    {

        /// <summary>
        /// The getter and setter both go through Entity, so the property holds no value of its own,
        /// and it reads as null when no entity is attached.
        /// </summary>
        public string DhmId
        {
            get
            {
                return this.Entity != null ? this.Entity.DhmId : null;
            }

            set
            {
                // With no entity the assignment is dropped silently and no notification is raised,
                // so a binding that writes before an entity exists loses the value.
                if (this.Entity != null)
                {
                    // object.Equals compares strings by value and treats two nulls as equal, so
                    // setting "A" over "A", or null over null, skips both the write and the dirty
                    // call.
                    if (!object.Equals(this.Entity.DhmId, value))
                    {
                        this.Entity.DhmId = value;
                        // This is reached only on a real change, so rebinding the same text does
                        // not trigger AddConditionalIsDirty.
                        AddConditionalIsDirty();
                    }

                    // This is raised outside the equality check, so listeners are notified on
                    // every set while an entity exists, even when nothing changed; the lambda form
                    // keeps the property name checked by the compiler.
                    this.RaisePropertyChanged(() => this.DhmId);
                }
            }
        }

        /// <summary>
        /// CoyId uses the same read-through and change-tracking pattern as DhmId, applied to
        /// Entity.CoyId.
        /// </summary>
        public string CoyId
        {
            get
            {
                return this.Entity != null ? this.Entity.CoyId : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CoyId, value))
                    {
                        this.Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }

                    // The notification follows the assignment, so a handler that reads CoyId sees
                    // the new value.
                    this.RaisePropertyChanged(() => this.CoyId);
                }
            }
        }

        /// <summary>
        /// Mirrors Entity.CoyName; a view model with no entity attached returns null here rather
        /// than throwing.
        /// </summary>
        public string CoyName
        {
            get
            {
                return this.Entity != null ? this.Entity.CoyName : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CoyName, value))
                    {
                        this.Entity.CoyName = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CoyName);
                }
            }
        }

        /// <summary>
        /// Forwards to Entity.DhmHfmC1 with the same null guard, equality skip and dirty call.
        /// </summary>
        public string DhmHfmC1
        {
            get
            {
                return this.Entity != null ? this.Entity.DhmHfmC1 : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DhmHfmC1, value))
                    {
                        this.Entity.DhmHfmC1 = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DhmHfmC1);
                }
            }
        }

        /// <summary>
        /// Forwards to Entity.DhmHfmC1Desc, which is stored separately from DhmHfmC1, so setting
        /// one neither updates nor notifies the other.
        /// </summary>
        public string DhmHfmC1Desc
        {
            get
            {
                return this.Entity != null ? this.Entity.DhmHfmC1Desc : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DhmHfmC1Desc, value))
                    {
                        this.Entity.DhmHfmC1Desc = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DhmHfmC1Desc);
                }
            }
        }

        /// <summary>
        /// Forwards to Entity.DhmHfmC3 and follows the same sequence as the other setters.
        /// </summary>
        public string DhmHfmC3
        {
            get
            {
                return this.Entity != null ? this.Entity.DhmHfmC3 : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DhmHfmC3, value))
                    {
                        this.Entity.DhmHfmC3 = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DhmHfmC3);
                }
            }
        }

        /// <summary>
        /// Forwards to Entity.DhmHfmC3Desc; as with DhmHfmC1Desc, nothing here keeps it in step
        /// with its code property.
        /// </summary>
        public string DhmHfmC3Desc
        {
            get
            {
                return this.Entity != null ? this.Entity.DhmHfmC3Desc : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DhmHfmC3Desc, value))
                    {
                        this.Entity.DhmHfmC3Desc = value;
                        AddConditionalIsDirty();
                    }

                    // As in every setter in this file, the notification is skipped only when
                    // Entity is null.
                    this.RaisePropertyChanged(() => this.DhmHfmC3Desc);
                }
            }
        }

        /// <summary>
        /// Design time instance.
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="context"></param>
        public DefaultHfmResponseViewModel(DefaultHfmResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Design time instance.
        /// Allow to enable the entity marks as dirty in design time. For use in design time only.
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="context"></param>
        /// <param name="isStartMarkingDirty"></param>
        public DefaultHfmResponseViewModel(DefaultHfmResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Runtime instance.
        /// </summary>
        /// <param name="context"></param>
        public DefaultHfmResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Runtime instance.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="isStartMarkingDirty">Allow to enable the entity marks as dirty in design time. For use in design time only.</param>
        public DefaultHfmResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new DefaultHfmResponse(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Constructor to enable MVVM view designer support.
        /// </summary>
        public DefaultHfmResponseViewModel()
        {
            /* NOTE: For view designer support only, never called by application at runtime. */
        }
    }
}
