/*
 * Wraps a SearchFleetRequest for binding. SearchText and IsFetchAll read from the wrapped entity
 * and write through to it. A changed value triggers AddConditionalIsDirty, and every set made
 * while an entity is present raises a change notification. The constructors either wrap a supplied
 * entity or create a new one, and pass the base class a flag that tells the two cases apart.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class SearchFleetRequestViewModel : BaseEntityWrapper<SearchFleetRequest>
    {
        public string SearchText
        { 
            // Yields null rather than throwing while no entity is wrapped.
            get => this.Entity?.SearchText;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.SearchText, value))
                    {
                       this.Entity.SearchText = value;
                       this.AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so setting the same text still
                    // notifies bindings but never marks the wrapper dirty.
                    this.RaisePropertyChanged(() => this.SearchText);                   
                }
            }
        }

        public bool IsFetchAll
        { 
            // Falls back to false when no entity is wrapped.
            get => this.Entity?.IsFetchAll ?? default;
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.IsFetchAll, value))
                    {
                       this.Entity.IsFetchAll = value;
                       this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsFetchAll);                   
                }
            }
        }

        #region Constructors
        public SearchFleetRequestViewModel(SearchFleetRequest entity, INavigationContext context) : this(entity, context, true)
        {
        }

        public SearchFleetRequestViewModel(SearchFleetRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public SearchFleetRequestViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// The third base argument is true only on this path, where the wrapper builds the entity
        /// itself; the entity-taking overload passes false.
        /// </summary>
        public SearchFleetRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new SearchFleetRequest(), context, true, isStartMarkingDirty, true)
        {
        }

        public SearchFleetRequestViewModel()
        {
        }
        #endregion
    }
}
