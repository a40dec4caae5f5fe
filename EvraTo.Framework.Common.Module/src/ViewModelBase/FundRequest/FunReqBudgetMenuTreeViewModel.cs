/*
 * Wraps a budget menu item as a node in a tree. Its string properties pass straight through to
 * Entity: a setter marks the wrapper dirty only when the value changes, and does nothing at all
 * when there is no Entity. On initialisation the entity's child items are wrapped into a Children
 * collection, which gives the node the same hierarchy as the entity.
 */
using System;
using System.Linq;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.FundRequest
{
	public partial class FunReqBudgetMenuTreeViewModel : BaseEntityWrapper<FundRequestBudgetMenuItem>
	{
		#region Variable
		private bool _isSelected;
		private SpecialisedObservableCollection<FunReqBudgetMenuTreeViewModel> _children;
		public Action<FunReqBudgetMenuTreeViewModel> MyAction;
		private bool _isExpanded;
		#endregion

		#region Public
		public string Identifier
		{
			// Without an Entity the getter returns an empty string and the setter is ignored.
			get => Entity != null ? Entity.Identifier : string.Empty;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.Identifier, value))
					{
						Entity.Identifier = value;
						AddConditionalIsDirty();
					}
					// Raised even when the value is unchanged, as long as an Entity exists.
					RaisePropertyChanged(() => Identifier);
				}
			}
		}
		public string Description
		{
			get => Entity != null ? Entity.Description : string.Empty;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.Description, value))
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
			get => Entity != null ? Entity.DisplayText : string.Empty;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.DisplayText, value))
					{
						Entity.DisplayText = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => DisplayText);
				}
			}
		}

		public string ParentId
		{
			get => Entity != null ? Entity.ParentId : string.Empty;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.ParentId, value))
					{
						Entity.ParentId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ParentId);
				}
			}
		}
		public string AccountId
		{
			get => Entity != null ? Entity.AccountId : string.Empty;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.AccountId, value))
					{
						Entity.AccountId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => AccountId);
				}
			}
		}
		#endregion
		#region Private

		private void OnInitialised()
		{
			{
				// Entity is dereferenced without a null check, so this assumes the wrapper was
				// built around a real item.
				Children = new SpecialisedObservableCollection<FunReqBudgetMenuTreeViewModel>();
				// A null or empty child list leaves Children as an empty collection.
				if (Entity.Children != null && Entity.Children.Any())
				{
					// Each child item gets its own view model sharing this NavigationContext.
					Children.AddRange(Entity.Children.Select(x => new FunReqBudgetMenuTreeViewModel(x, NavigationContext)));
				}
			}
		}
		#endregion
	}
}
