/*
 * Wraps a tree-shaped menu response entity as a view model, with each scalar property reading from
 * and writing through to the wrapped entity and raising change notifications. Both constructors
 * call OnInitialised, which wraps every entity child in its own view model; each child's
 * constructor does the same, so the whole subtree is built at once. GetUserMenuItemFromObject
 * walks that tree back into UserMenuItem nodes, and Cleanup tears it down depth-first.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Marine.DaughterCraft;

using EvraTo.Framework.Common.Services;

using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Marine.DaughterCraft
{
	public partial class DaughterCraftTreeResponseViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.DaughterCraft.DaughterCraftTreeResponse>
	{

		#region Fields

		/// <summary>
		/// Nodes start expanded; this is view-only state that is not stored on the entity and is
		/// not copied by GetUserMenuItemFromObject.
		/// </summary>
		private bool _isExpanded=true;

		/// <summary>
		/// Filled from Entity.Children by OnInitialised. It stays null when the entity has no child
		/// list and is set back to null by Cleanup.
		/// </summary>
		private SpecialisedObservableCollection<DaughterCraftTreeResponseViewModel> _children;
		#endregion

		#region Properties

		public string Identifier
		{
			get { return base.Entity != null ? base.Entity.Identifier : default; }
			set
			{
			    // With no entity the setter does nothing. The Changing hook may replace the value
			    // by ref. Dirty marking and the Changed hook run only when the value actually
			    // differs, but the property change is raised either way; the other setters follow
			    // the same pattern.
			    if (Entity != null)
			    {
			        OnIdentifierChanging(ref value);
			        if (!Equals(base.Entity.Identifier, value))
			        {
			            base.Entity.Identifier = value;
			            AddConditionalIsDirty();
			            OnIdentifierChanged();
			        }
			        RaisePropertyChanged(() => Identifier);
			    }
			}
		}

		public string DisplayText
		{
			get { return base.Entity != null ? base.Entity.DisplayText : default; }
			set
			{
			    if (Entity != null)
			    {
			        OnDisplayTextChanging(ref value);
			        if (!Equals(base.Entity.DisplayText, value))
			        {
			            base.Entity.DisplayText = value;
			            AddConditionalIsDirty();
			            OnDisplayTextChanged();
			        }
			        RaisePropertyChanged(() => DisplayText);
			    }
			}
		}

		public UserMenuItemType UserMenuItemType
		{
			// Casting through int means a null entity yields the enum member whose value is 0.
			get { return (UserMenuItemType)(base.Entity != null ? (int)base.Entity.UserMenuItemType : default(int)); }
			set
			{
			    if (Entity != null)
			    {
			        OnUserMenuItemTypeChanging(ref value);
			        if (!Equals(base.Entity.UserMenuItemType, value))
			        {
			            base.Entity.UserMenuItemType = value;
			            AddConditionalIsDirty();
			            OnUserMenuItemTypeChanged();
			        }
			        RaisePropertyChanged(() => UserMenuItemType);
			    }
			}
		}

		public bool HasChildren
		{
			get { return base.Entity != null ? base.Entity.HasChildren : default; }
			set
			{
			    if (Entity != null)
			    {
			        OnHasChildrenChanging(ref value);
			        if (!Equals(base.Entity.HasChildren, value))
			        {
			            base.Entity.HasChildren = value;
			            AddConditionalIsDirty();
			            OnHasChildrenChanged();
			        }
			        RaisePropertyChanged(() => HasChildren);
			    }
			}
		}

		public SpecialisedObservableCollection<DaughterCraftTreeResponseViewModel> Children
		{
			get { return _children; }
			set { Set(() => Children, ref _children, value); }
		}

		public bool IsExpanded
		{
			get { return _isExpanded; }
			set { Set(() => IsExpanded, ref _isExpanded, value); }
		}

		#endregion

		#region Constructors

		public DaughterCraftTreeResponseViewModel(DaughterCraftTreeResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
		{
			OnInitialised();
		}

		/// <summary>
		/// OnCreated runs before OnInitialised, so a hook can fill the new entity's children before
		/// they are wrapped.
		/// </summary>
		public DaughterCraftTreeResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new DaughterCraftTreeResponse(), context, true, isStartMarkingDirty, true)
		{
			OnCreated();
			OnInitialised();
		}

		public void OnInitialised()
		{
			if (Entity != null && Entity.Children != null)
			{
				// Child view models are created with dirty marking off. Assigning through the
				// Children property raises a change notification.
				Children = new SpecialisedObservableCollection<DaughterCraftTreeResponseViewModel>(Entity.Children.Select(x => new DaughterCraftTreeResponseViewModel(x, NavigationContext, false)));
			}
		}		
		#endregion

		#region Methods

        public UserMenuItem GetUserMenuItemFromObject()
        {
            var node = new UserMenuItem
            {
                Identifier = Identifier,
                DisplayText = DisplayText,
                UserMenuItemType = UserMenuItemType,
                HasChildren = HasChildren
            };

            // Children are copied only when HasChildren is true. A node whose flag is false gets
            // no Children even if it holds some, and with Children null the node's Children keeps
            // its default.
            if (HasChildren)
            {
                if (Children != null)
                {
                    var children = new List<UserMenuItem>();
                    foreach (var x in Children)
                    {
                        children.Add(x.GetUserMenuItemFromObject());
                    }

                    node.Children = children;
                }
            }

            return node;
        }

		public override void Cleanup()
		{
			if (_children != null)
			{
				// ToList takes a snapshot before iterating, and each child clears its own subtree
				// first. The field is then nulled directly, so no change notification is raised.
				_children.ToList().ForEach(x => x.Cleanup());
				_children = null;
			}

			base.Cleanup();
		}
		#endregion
		/// <summary>
		/// A partial hook with no body is a no-op; the Changing hooks receive the incoming value by
		/// ref.
		/// </summary>
		partial void OnIdentifierChanging(ref string value);
		partial void OnIdentifierChanged();
		partial void OnDisplayTextChanging(ref string value);
		partial void OnDisplayTextChanged();
		partial void OnUserMenuItemTypeChanging(ref UserMenuItemType value);
		partial void OnUserMenuItemTypeChanged();
		partial void OnHasChildrenChanging(ref bool value);
		partial void OnHasChildrenChanged();
	}
}
