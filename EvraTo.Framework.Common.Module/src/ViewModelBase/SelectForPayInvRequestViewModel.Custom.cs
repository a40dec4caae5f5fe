/*
 * Wraps a SelectForPayInvRequest for binding, exposing CoyId, IsInterCmp, SessionId and CompanyId
 * as properties that write through to the wrapped entity. Each setter does nothing when no entity
 * is wrapped. It calls AddConditionalIsDirty only when the new value differs, and raises its
 * change notification whenever an entity is present. Four of the constructors chain down to two
 * base calls: one for a supplied entity and one for a freshly created request. isStartMarkingDirty
 * defaults to true.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class SelectForPayInvRequestViewModel : BaseEntityWrapper<SelectForPayInvRequest>
    {
        public string CoyId
        { 
            get => this.Entity?.CoyId;
            set
            {
                // A set made while Entity is null is dropped with no notification, so a later read
                // still returns null.
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CoyId, value))
                    {
                       this.Entity.CoyId = value;
                       this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyId);                   
                }
            }
        }

        public bool IsInterCmp
        { 
            get => this.Entity?.IsInterCmp ?? default;
            set
            {
                if (this.Entity != null)
                {
                    // Equals boxes both bools and compares them by value, so assigning true when
                    // IsInterCmp is already true skips AddConditionalIsDirty but still notifies.
                    if (!Equals(this.Entity.IsInterCmp, value))
                    {
                       this.Entity.IsInterCmp = value;
                       this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsInterCmp);                   
                }
            }
        }

        public string SessionId
        { 
            get => this.Entity?.SessionId;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.SessionId, value))
                    {
                       this.Entity.SessionId = value;
                       this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SessionId);                   
                }
            }
        }

        public string CompanyId
        { 
            get => this.Entity?.CompanyId;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CompanyId, value))
                    {
                       this.Entity.CompanyId = value;
                       this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CompanyId);                   
                }
            }
        }

        #region Constructors
        /// <summary>
        /// Wraps an existing request and starts dirty marking by default.
        /// </summary>
        public SelectForPayInvRequestViewModel(SelectForPayInvRequest entity, INavigationContext context) : this(entity, context, true)
        {
        }

        public SelectForPayInvRequestViewModel(SelectForPayInvRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public SelectForPayInvRequestViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Creates a new empty SelectForPayInvRequest and passes true as the third base argument,
        /// where the entity-taking overload passes false.
        /// </summary>
        public SelectForPayInvRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new SelectForPayInvRequest(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Makes no explicit base call, so the wrapped entity is whatever the base parameterless
        /// constructor leaves; if that is null, every getter returns its default and every setter
        /// does nothing.
        /// </summary>
        public SelectForPayInvRequestViewModel()
        {
        }
        #endregion
    }
}
