/*
 * Presents the fields of a wrapped ElectronicPayFileDetailsResponse entity as bindable properties
 * that read from and write straight to the entity held by the BaseEntityWrapper base class. Each
 * setter does nothing without an entity. Otherwise it copies a changed value, calls
 * AddConditionalIsDirty, and then raises a change notification whether or not the value changed.
 * The constructors either wrap a supplied entity or create a new ElectronicPayFileDetailsResponse,
 * and they differ in the third argument they pass to the base.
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

    public partial class ElectronicPayFileDetailsResponseViewModel : BaseEntityWrapper<ElectronicPayFileDetailsResponse>
    {
        /// <summary>
        /// Reads Entity.EpxId, or returns null when no entity is attached.
        /// </summary>
        public string EpxId
        {
            get
            {
                return this.Entity != null ? this.Entity.EpxId : null;
            }

            set
            {
                // The null guard makes the setter do nothing without an entity, and no
                // notification is raised in that case.
                if (this.Entity != null)
                {
                    // object.Equals handles null on either side, so assigning the current value
                    // leaves both the entity and the dirty state untouched.
                    if (!object.Equals(this.Entity.EpxId, value))
                    {
                        this.Entity.EpxId = value;
                        AddConditionalIsDirty();
                    }

                    // This fires after any set while an entity exists, so bindings refresh even
                    // when the same value is assigned again.
                    this.RaisePropertyChanged(() => this.EpxId);
                }
            }
        }

        /// <summary>
        /// PayRunNo is held as a string and compared as text, so "007" and "7" count as different
        /// values, and the change is written and marked dirty.
        /// </summary>
        public string PayRunNo
        {
            get
            {
                return this.Entity != null ? this.Entity.PayRunNo : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PayRunNo, value))
                    {
                        this.Entity.PayRunNo = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.PayRunNo);
                }
            }
        }

        /// <summary>
        /// FileType follows the same sequence of forwarding, comparing, marking dirty and
        /// notifying.
        /// </summary>
        public string FileType
        {
            get
            {
                return this.Entity != null ? this.Entity.FileType : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.FileType, value))
                    {
                        this.Entity.FileType = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.FileType);
                }
            }
        }

        /// <summary>
        /// IsError is the only non-string property here, so without an entity the getter returns
        /// false rather than null.
        /// </summary>
        public bool IsError
        {
            get
            {
                return this.Entity != null ? this.Entity.IsError : default(bool);
            }

            set
            {
                if (this.Entity != null)
                {
                    // The comparison uses bool.Equals on the stored value, which cannot be null;
                    // setting true over true skips the write and the dirty call but still raises
                    // the notification below.
                    if (!this.Entity.IsError.Equals(value))
                    {
                        this.Entity.IsError = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsError);
                }
            }
        }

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

                    this.RaisePropertyChanged(() => this.CoyId);
                }
            }
        }

        /// <summary>
        /// Forwards to Entity.ServerName with the same null guard and change check as the
        /// properties above.
        /// </summary>
        public string ServerName
        {
            get
            {
                return this.Entity != null ? this.Entity.ServerName : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ServerName, value))
                    {
                        this.Entity.ServerName = value;
                        AddConditionalIsDirty();
                    }

                    // As in every setter in this file, the notification is skipped only when
                    // Entity is null.
                    this.RaisePropertyChanged(() => this.ServerName);
                }
            }
        }

        /// <summary>
        /// Design time instance.
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="context"></param>
        public ElectronicPayFileDetailsResponseViewModel(ElectronicPayFileDetailsResponse entity, INavigationContext context)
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
        public ElectronicPayFileDetailsResponseViewModel(ElectronicPayFileDetailsResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Runtime instance.
        /// </summary>
        /// <param name="context"></param>
        public ElectronicPayFileDetailsResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Runtime instance.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="isStartMarkingDirty">Allow to enable the entity marks as dirty in design time. For use in design time only.</param>
        public ElectronicPayFileDetailsResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ElectronicPayFileDetailsResponse(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Constructor to enable MVVM view designer support.
        /// </summary>
        public ElectronicPayFileDetailsResponseViewModel()
        {
            /* NOTE: For view designer support only, never called by application at runtime. */
        }
    }
}
