/*
 * Wraps a ReportFetchFilterImplementation entity, held by the base class in Entity, and passes
 * four string properties straight through to its matching fields. Reads return null while no
 * entity is attached, and writes are then dropped. A write that changes the stored string calls
 * AddConditionalIsDirty before the change notification. A write of an equal string skips that call
 * but still raises the notification. The constructors differ in whether they wrap a supplied
 * entity or a new one, and in the isStartMarkingDirty flag, which defaults to true.
 */
using System;

using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.TransitionEffects;

using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Contracts.Custom.Reporting;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// This is a view model to enable MVVM pattern and to expose directly the property to the binding framework.
    /// </summary>
    public class ReportFetchFilterImplementationViewModel : BaseEntityWrapper<ReportFetchFilterImplementation>
    {
        #region Public Properties

		/// <summary>
		/// Identifier, Implementation, Description and Title all follow the same steps: read
		/// through Entity, guard against a missing entity, compare, store, then notify.
		/// </summary>
		public string Identifier
        {
            get
            {
                return ((Entity != null) ? Entity.Identifier : null);
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals on two strings compares their characters exactly, so assigning
                    // "ab" over "AB" counts as a change and calls AddConditionalIsDirty.
                    if (!object.Equals(Entity.Identifier, value))
                    {
                        Entity.Identifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Identifier);
                }
            }
        }
        public string Implementation
        {
            get
            {
                return ((Entity != null) ? Entity.Implementation : null);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Implementation, value))
                    {
                        Entity.Implementation = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Implementation);
                }
            }
        }
        public string Description
        {
            get
            {
                return ((Entity != null) ? Entity.Description : null);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }
        public string Title
        {
            get
            {
                return ((Entity != null) ? Entity.Title : null);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Title, value))
                    {
                        Entity.Title = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Title);
                }
            }
        }
        #endregion
		#region Constructors
		
		public ReportFetchFilterImplementationViewModel(ReportFetchFilterImplementation entity, INavigationContext context) : this(entity, context, true)
		{
		}
		
		/// <summary>
		/// Given an existing entity, the base constructor receives false as its third argument,
		/// whereas the context-only constructors pass true along with a new entity.
		/// </summary>
		public ReportFetchFilterImplementationViewModel(ReportFetchFilterImplementation entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
		{
		}
		
		public ReportFetchFilterImplementationViewModel(INavigationContext context) : this(context, true)
		{
		}
		
		public ReportFetchFilterImplementationViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new ReportFetchFilterImplementation(), context, true, isStartMarkingDirty, true)
		{
		}
		/// <summary>
		/// Passes no entity to the base class, so Entity starts as its parameterless constructor
		/// leaves it, and the null checks above cover that case.
		/// </summary>
		public ReportFetchFilterImplementationViewModel()
		{
		}
		#endregion
    }
}
