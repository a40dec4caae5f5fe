/*
 * Wraps an EntAccComRequest for binding and exposes its company search request and paging request
 * as properties that write through to the wrapped entity. Each setter does nothing when no entity
 * is present. When an entity is present, a setter calls AddConditionalIsDirty only if the new
 * value differs by object.Equals, and it raises a change notification either way. Constructors
 * either wrap an existing entity as not new or create a fresh EntAccComRequest flagged as new.
 */
using System;
using EvraTo.Framework.Common.Model.Finance;
using System.Reflection;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;
using System.Windows.Controls.Primitives;
using System.Windows;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Module.ViewModelBase.AccountMaintenance
{
    public class EntAccComRequestViewModel : BaseEntityWrapper<EntAccComRequest>
    {
        #region Entity Properties
        public AccCompanySearchRequest AccCompanySearchRequest
        {
            // Yields null instead of throwing when no entity is wrapped.
            get => Entity?.AccCompanySearchRequest;
            set
            {
                if (Entity != null)
                {
                    // object.Equals lets a type with its own Equals override decide what counts as
                    // a change, so assigning the same instance again leaves the dirty state alone.
                    if (!object.Equals(Entity.AccCompanySearchRequest, value))
                    {
                        Entity.AccCompanySearchRequest = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was equal, so listeners still refresh after a
                    // reassignment.
                    RaisePropertyChanged(() => AccCompanySearchRequest);
                }
            }
        }

        public PagedRequest PagedRequest
        {
            // Spelled as a conditional but behaves like the null-conditional getter above: null
            // when no entity is wrapped.
            get => Entity != null ? Entity.PagedRequest : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PagedRequest, value))
                    {
                        Entity.PagedRequest = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PagedRequest);
                }
            }
        }

        #endregion Entity Properties

        #region Other Properties

        #endregion Other Properties

        #region Constructor
        /// <summary>
        /// Wraps an existing request as not new and, through the three-argument overload, starts
        /// dirty marking by default.
        /// </summary>
        public EntAccComRequestViewModel(EntAccComRequest entity, INavigationContext context)
          : this(entity, context, true)
        { }
        public EntAccComRequestViewModel(EntAccComRequest entity, INavigationContext context, bool isStartMarkingDirty)
           : base(entity: entity, context: context, isNew: false, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
        {
        }

        public EntAccComRequestViewModel(INavigationContext context)
         : this(context, true)
        { }

        /// <summary>
        /// Creates an empty request and flags the wrapper as new; validation on property change is
        /// switched on here just as in the entity overloads.
        /// </summary>
        public EntAccComRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(entity: new EntAccComRequest(), context: context, isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
        {

        }
        /// <summary>
        /// Passes no entity or context of its own, so the properties above lean on their null
        /// checks.
        /// </summary>
        public EntAccComRequestViewModel()
        {
            //Backward compatibility - Where viewmodels is required in XAML
        }
        #endregion Constructor
    }
}
