/*
 * Exposes each field of a wrapped BudgetMenuItem as a bindable property that reads from and writes
 * to the inherited Entity. Getters return null, or a default such as false, 0 or '\0', when no
 * entity is attached. Setters do nothing without an entity. Otherwise they write the value and
 * call AddConditionalIsDirty only when the value differs, but raise a change notification on every
 * assignment.
 */
using System;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Budget;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// No field here holds state; every property passes through to Entity, so replacing Entity
    /// changes what all the getters return.
    /// </summary>
    public class BudgetMenuItemViewModel : BaseEntityWrapper<BudgetMenuItem>
    {
		public string Identifier
		{
			get { return Entity?.Identifier; }
			set
			{
				// Without an entity the assignment is dropped and no notification is raised, so
				// bindings keep showing null.
				if (Entity != null)
				{
					// For strings, object.Equals compares ordinally, so "Fuel" replaced by "fuel"
					// counts as a change and marks the item dirty.
					if (!object.Equals(Entity.Identifier, value))
					{
						Entity.Identifier = value;
						AddConditionalIsDirty();
					}
					// Raised outside the inequality check, so assigning the current value still
					// notifies listeners but leaves the dirty state untouched.
					RaisePropertyChanged(() => Identifier);
				}
			}
		}
		public string Description
		{
			get { return Entity?.Description; }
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
		public string DisplayText
		{
			get { return Entity?.DisplayText; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.DisplayText, value))
					{
						Entity.DisplayText = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => DisplayText);
				}
			}
		}
		public bool HasChildren
		{
			// A missing entity reads as false, the same as an entity whose flag is false.
			get { return Entity?.HasChildren ?? false; }
			set
			{
				if (Entity != null)
				{
					// object.Equals boxes both bools and compares their values, so writing true
					// over true skips AddConditionalIsDirty.
					if (!object.Equals(Entity.HasChildren, value))
					{
						Entity.HasChildren = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => HasChildren);
				}
			}
		}
		public string ParentId
		{
			get { return Entity?.ParentId; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.ParentId, value))
					{
						Entity.ParentId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ParentId);
				}
			}
		}
		public BudgetMenuItemType? BudgetMenuItemType
		{
			get { return Entity?.BudgetMenuItemType; }
			set
			{
				if (Entity != null)
				{
					// For a nullable enum, null over null counts as equal, while null over any
					// value, or any value over null, counts as a change.
					if (!object.Equals(Entity.BudgetMenuItemType, value))
					{
					    Entity.BudgetMenuItemType = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => BudgetMenuItemType);
				}
			}
		}
		public int Level
		{
			// A missing entity reads as 0, the same as a stored Level of 0.
			get { return Entity?.Level ?? 0; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.Level, value))
					{
						Entity.Level = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Level);
				}
			}
		}
		public char Posting
		{
			// '\0' is returned only when there is no entity; a stored '\0' reads the same way.
			get { return Entity?.Posting ?? '\0'; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.Posting, value))
					{
						Entity.Posting = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Posting);
				}
			}
		}
		public string AccountId
		{
			get { return Entity?.AccountId; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.AccountId, value))
					{
						Entity.AccountId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => AccountId);
				}
			}
		}
		public string ViewId
		{
			get { return Entity?.ViewId; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.ViewId, value))
					{
						Entity.ViewId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ViewId);
				}
			}
		}
		public string NodeType
		{
			get { return Entity?.NodeType; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.NodeType, value))
					{
						Entity.NodeType = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => NodeType);
				}
			}
		}
		public bool IsLuboil
		{
			get { return Entity?.IsLuboil ?? false; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.IsLuboil, value))
					{
						Entity.IsLuboil = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsLuboil);
				}
			}
		}
		public string TopMostParentId
		{
			get { return Entity?.TopMostParentId; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.TopMostParentId, value))
					{
						Entity.TopMostParentId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => TopMostParentId);
				}
			}
		}
		public string HeaderId
		{
			get { return Entity?.HeaderId; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.HeaderId, value))
					{
						Entity.HeaderId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => HeaderId);
				}
			}
		}
		public bool? IsPosting
		{
			// This getter returns null both when there is no entity and when the stored value is
			// null, so callers can't tell the two apart.
			get { return Entity?.IsPosting; }
			set
			{
				if (Entity != null)
				{
					// Writing null over a stored null is equal and does not mark the item dirty;
					// writing false over null does.
					if (!object.Equals(Entity.IsPosting, value))
					{
					    Entity.IsPosting = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsPosting);
				}
			}
		}
		public bool? IsSplitup
		{
			get { return Entity?.IsSplitup; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.IsSplitup, value))
					{
					    Entity.IsSplitup = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsSplitup);
				}
			}
		}
		public BudgetCompletionStatus? CompletionStatus
		{
			get { return Entity?.CompletionStatus; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.CompletionStatus, value))
					{
					    Entity.CompletionStatus = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CompletionStatus);
				}
			}
		}
		public bool IsApproved
		{
			// A missing entity reads as not approved.
			get { return Entity?.IsApproved ?? false; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.IsApproved, value))
					{
						Entity.IsApproved = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsApproved);
				}
			}
		}
		public int? InvoiceType
		{
			get { return Entity?.InvoiceType; }
			set
			{
				if (Entity != null)
				{
					// A null int? boxes to a null reference, so object.Equals(null, null) is true
					// and no dirty mark is added.
					if (!object.Equals(Entity.InvoiceType, value))
					{
					    Entity.InvoiceType = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => InvoiceType);
				}
			}
		}
		public bool IsPartialCrewData
		{
			get { return Entity?.IsPartialCrewData ?? false; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.IsPartialCrewData, value))
					{
						Entity.IsPartialCrewData = value;
						AddConditionalIsDirty();
					}
					// As in every setter, this notification fires only when an entity is attached,
					// whether or not the value changed.
					RaisePropertyChanged(() => IsPartialCrewData);
				}
			}
		}
	}
}
