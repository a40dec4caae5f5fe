/*
 * Wraps a BidRequestFilterMenuItem so its display text, child flag, identifier, item type and
 * count can be bound. Properties with a getter read from the wrapped item or fall back to null,
 * false or 0 when none is set. Every setter ignores the call without an item, calls
 * AddConditionalIsDirty only on a real change, and raises PropertyChanged either way.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System.Windows.Threading;
using System.ComponentModel.DataAnnotations;
using EvraTo.DataServices.Shared.Contracts.UserRole;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Budget;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public class BidRequestFilterMenuItemViewModel : BaseEntityWrapper<BidRequestFilterMenuItem>
	{
		public string DisplayText
		{
			get
			{
				return this.Entity != null ? this.Entity.DisplayText : null;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.DisplayText, value))
					{
						this.Entity.DisplayText = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.DisplayText);
				}
			}
		}
		public bool HasChildren
		{
			get
			{
				// False when no item is set, so a missing item reads as a leaf.
				return this.Entity != null ? this.Entity.HasChildren : default(bool);
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.HasChildren, value))
					{
						this.Entity.HasChildren = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.HasChildren);
				}
			}
		}
		public string Identifier
		{
			get
			{
				return this.Entity != null ? this.Entity.Identifier : null;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.Identifier, value))
					{
						this.Entity.Identifier = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.Identifier);
				}
			}
		}
		public EvraTo.DataServices.Shared.Enumerations.Accounts.BidRequestFilterMenuItemType MenuItemType
		{
			// This property has only a setter, so bindings can push a type into the item but
			// cannot read it back through this wrapper.
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.MenuItemType, value))
					{
						this.Entity.MenuItemType = value;
						this.AddConditionalIsDirty();
					}
					// Notification uses the literal name instead of a lambda, so renaming the
					// property requires changing this string to keep bindings updated.
					this.RaisePropertyChanged("MenuItemType");
				}
			}
		}
		public System.Int32 Count
		{
			get
			{
				// Falls back to 0 when no item is set, which reads the same as an item whose count
				// is 0.
				return this.Entity != null ? this.Entity.Count : default(System.Int32);
			}
			set
			{
				if (this.Entity != null)
				{
					// Boxed ints compare by value, so assigning 3 over 3 leaves the dirty state
					// alone while 3 to 4 marks it.
					if (!object.Equals(this.Entity.Count, value))
					{
						this.Entity.Count = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.Count);
				}
			}
		}
	}
}
