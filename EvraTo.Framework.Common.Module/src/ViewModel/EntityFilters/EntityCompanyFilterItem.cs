/*
 * Builds one node of a company selection tree from a UserMenuItem and its children. Nodes whose
 * children were supplied are built recursively and marked loaded. Nodes that only report
 * HasChildren get a shared placeholder and cannot be expanded. Becoming selected broadcasts a
 * SelectionMessage through the MVVM Light Messenger, and SetChildItemSelected expands the path
 * down to a node and moves selection to one of its children.
 */
using System;
using GalaSoft.MvvmLight.Messaging;
using System.Linq;
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModel.EntityFilters
{
	public sealed class EntityCompanyFilterItem : FilterItemTree<UserMenuItem>
	{
		#region Properties

		private bool _isLoaded;
		private bool _isExpanded;

		/// <summary>
		/// A single placeholder instance is shared by every node that has unloaded children.
		/// </summary>
		private static EntityCompanyFilterItem _dummyItem;
		private bool _isDummyItem;

		public override bool IsExpanded
		{
			get => _isExpanded;
			// Collapsing always succeeds, but a request to expand is ignored until children are
			// loaded. The change notification is raised either way, so a bound view that tried to
			// expand an unloaded node reads back false.
			set
			{
				if(!value)
				{
					_isExpanded = false;
				}
				else
				{
					if(_isLoaded)
					{
						_isExpanded = true;                        
					}
				}

				RaisePropertyChanged(() => IsExpanded);
			}
		}

		public static EntityCompanyFilterItem DummyItem
		{
			get
			{
				if(_dummyItem == null)
				{
					// Created once, on first use, with a design context and no parent.
					_dummyItem = new EntityCompanyFilterItem(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), null, new UserMenuItem { DisplayText = "No data at Responsibility level" });
					_dummyItem._isDummyItem = true;
				}

				return _dummyItem;
			}
		}

		public bool IsDummyItem => _isDummyItem;

		#endregion

		#region Constructors

		public EntityCompanyFilterItem(INavigationContext context, FilterItemTree<UserMenuItem> parent, UserMenuItem entity) 
			: base(context, parent, entity.DisplayText, GetIconByType(entity.UserMenuItemType), string.Empty, entity)
		{
			InitialiseCommon(entity, false);
		}
		public EntityCompanyFilterItem(INavigationContext context, FilterItemTree<UserMenuItem> parent, UserMenuItem entity, bool fromNavigation) 
			: base(context, parent, entity.DisplayText, GetIconByType(entity.UserMenuItemType), string.Empty, entity)
		{
			InitialiseCommon(entity, fromNavigation);
		}

		private void InitialiseCommon(UserMenuItem entity, bool fromNavigation)
		{
			// An accounting company selects itself on construction, which sends a
			// SelectionMessage, unless it was built from navigation.
			if (entity.UserMenuItemType == UserMenuItemType.Accounting && !fromNavigation)
				IsSelected = true;

			if(entity.Children != null && entity.Children.Any())
			{
				// Children are built recursively through the constructor with the same navigation
				// flag, so accounting companies nested anywhere in the tree follow this node's
				// selection rule.
				var items = entity.Children.Select(x => new EntityCompanyFilterItem(NavigationContext, this, x, fromNavigation)).ToList();
				Items.AddRange(items);

				_isLoaded = true;
			}
			else if(entity.HasChildren)
			{
				// The placeholder goes at index 0 while _isLoaded stays false, so the node remains
				// collapsed.
				Items.Insert(0, DummyItem);
			}
		}

		#endregion

		public void SetChildItemSelected(string childId)
		{
			if (!IsExpanded)
				IsExpanded = true;

			// Ancestors are expanded from the nearest one upward.
			var parent = Parent;
			while (parent != null)
			{
				if (!parent.IsExpanded)
					parent.IsExpanded = true;

				parent = parent.Parent;
			}

			// With no matching child the method returns after expanding and leaves this node's
			// selection unchanged. Otherwise selection moves from this node to the first child
			// with that identifier.
			if(Items == null || Items.Where(x => x.Entity.Identifier == childId).FirstOrDefault() == null)
				return;

			IsSelected = false;
			Items.Where(x => x.Entity.Identifier == childId).FirstOrDefault().IsSelected = true;
		}

		private static ResourceIcon GetIconByType(UserMenuItemType dataType)
		{
			switch (dataType)
			{
				case UserMenuItemType.Inactive:
					return new ResourceIcon("CoyInActiveGeometry");

                case UserMenuItemType.Accounting:
                case UserMenuItemType.Entity:
					return new ResourceIcon("EntityAccountingCompanyGeometry");
				default:
					// Any other item type throws, and both constructors call this method, so such
					// an item cannot be wrapped.
					throw new ArgumentOutOfRangeException("dataType");
			}
		}
        protected override void OnIsSelectedChanged()
        {
            if (IsSelected)
            {
                // Only a change to selected sends a message, tagged with the context ID, or with
                // an empty string when there is no context.
                Messenger.Default.Send(new SelectionMessage<EntityCompanyFilterItem>(this, NavigationContext != null ? NavigationContext.ID : string.Empty));
            }
            base.OnIsSelectedChanged();
        }
    }
}
