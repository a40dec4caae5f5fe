/*
 * Exposes eight fields of a ReportGroup entity as bindable properties, each setter writing through
 * to the entity held in Entity. When no entity is attached, string properties read as null, the
 * flags as false and DisplayOrder as 0, and any assignment is ignored without notification.
 * Setters call AddConditionalIsDirty only when the new value differs from the stored one, then
 * raise the change notification in either case. Equals treats two view models as the same group
 * when their RpgId strings match.
 */
using System;

using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.TransitionEffects;

using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Contracts.DtoClasses;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// This is a view model to enable MVVM pattern and to expose directly the property to the binding framework.
    /// </summary>
    public partial class ReportGroupViewModel : BaseEntityWrapper<ReportGroup>
    {
        #region Public Properties

		/// <summary>
		/// Reads false both when the entity is marked not deleted and when there is no entity, so
		/// the getter alone cannot tell the two apart.
		/// </summary>
		public bool Deleted
        {
            get
            {
                return ((Entity != null) ? Entity.Deleted : false);
            }
            set
            {
                if (Entity != null)
                {
                    // For a bool, object.Equals boxes both sides and compares the values, so
                    // assigning true over true skips AddConditionalIsDirty but still reaches
                    // RaisePropertyChanged below.
                    if (!object.Equals(Entity.Deleted, value))
                    {
                        Entity.Deleted = value;
                        AddConditionalIsDirty();
                    }
                    // Reached on every assignment made while an entity is attached, whether or not
                    // the value changed.
                    RaisePropertyChanged(() => Deleted);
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
        /// <summary>
        /// Falls back to 0 without an entity; setting 5 over a stored 5 compares equal as boxed
        /// ints and skips AddConditionalIsDirty, while 5 over 4 stores 5 and calls it.
        /// </summary>
        public int DisplayOrder
        {
            get
            {
                return ((Entity != null) ? Entity.DisplayOrder : 0);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DisplayOrder, value))
                    {
                        Entity.DisplayOrder = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DisplayOrder);
                }
            }
        }
        public bool IsGlobal
        {
            get
            {
                return ((Entity != null) ? Entity.IsGlobal : false);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsGlobal, value))
                    {
                        Entity.IsGlobal = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsGlobal);
                }
            }
        }
        public bool IsHidden
        {
            get
            {
                return ((Entity != null) ? Entity.IsHidden : false);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsHidden, value))
                    {
                        Entity.IsHidden = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsHidden);
                }
            }
        }
        public string ParentNode
        {
            get
            {
                return ((Entity != null) ? Entity.ParentNode : null);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ParentNode, value))
                    {
                        Entity.ParentNode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentNode);
                }
            }
        }
        /// <summary>
        /// RpgId is the value that Equals below compares, so changing it changes which other view
        /// models this one counts as equal to.
        /// </summary>
        public string RpgId
        {
            get
            {
                return ((Entity != null) ? Entity.RpgId : null);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RpgId, value))
                    {
                        Entity.RpgId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RpgId);
                }
            }
        }
        public string UpdatedBy
        {
            get
            {
                return ((Entity != null) ? Entity.UpdatedBy : null);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdatedBy, value))
                    {
                        Entity.UpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedBy);
                }
            }
        }
        #endregion
		#region Constructors
		
		/// <summary>
		/// Wraps an existing group with isStartMarkingDirty true; the base constructor gets false
		/// as its third argument, unlike the context-only constructors, which build a new
		/// ReportGroup and pass true.
		/// </summary>
		public ReportGroupViewModel(ReportGroup entity, INavigationContext context) : this(entity, context, true)
		{
		}
		
		public ReportGroupViewModel(ReportGroup entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
		{
		}
		
		public ReportGroupViewModel(INavigationContext context) : this(context, true)
		{
		}
		
		public ReportGroupViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new ReportGroup(), context, true, isStartMarkingDirty, true)
		{
		}
		/// <summary>
		/// Leaves Entity as the base class's parameterless constructor sets it; every getter above
		/// handles that being null.
		/// </summary>
		public ReportGroupViewModel()
		{
		}
		#endregion

        /// <summary>
        /// Compares RpgId strings exactly through object.Equals, so two view models with no entity,
        /// or with null RpgId values, are equal, while "G1" and "g1" are not; vm must not be null,
        /// since its RpgId is read directly.
        /// </summary>
        public bool Equals(ReportGroupViewModel vm)
        {
            return object.Equals(vm.RpgId, RpgId);
        }
    }
}
