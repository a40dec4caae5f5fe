/*
 * Wraps a budget-copy response entity for the UI layer with no properties of its own. The
 * constructors only decide which entity, context and flags are handed to the base wrapper.
 */
using EvraTo.Contracts.Custom.Budget;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using Telerik.Windows.Controls;
using EvraTo.Contracts;
using Unity;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public class CopyExistingBudgetResponseViewModel: EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.Budget.CopyExistingBudgetResponse>
	{
		
		#region Constructor

		/// <summary>
		/// Wraps an entity that already exists, so the base receives isNew false, with validation
		/// on property change requested.
		/// </summary>
		public CopyExistingBudgetResponseViewModel( EvraTo.Contracts.Custom.Budget.CopyExistingBudgetResponse entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty) : base(entity, context, isNew: false, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
		{

		}

		public CopyExistingBudgetResponseViewModel( EvraTo.Contracts.Custom.Budget.CopyExistingBudgetResponse entity, EvraTo.Framework.Common.Services.INavigationContext context) : this(entity, context, true)
		{
		}

		/// <summary>
		/// Creates a fresh empty response and passes isNew true. The context-only overload below
		/// defaults dirty marking to true, as the entity overload above does.
		/// </summary>
		public CopyExistingBudgetResponseViewModel (EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty): base(new EvraTo.Contracts.Custom.Budget.CopyExistingBudgetResponse(), context, isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
		{
			
		}

		public CopyExistingBudgetResponseViewModel (EvraTo.Framework.Common.Services.INavigationContext context): this(context, true)
		{
		}

		public CopyExistingBudgetResponseViewModel()
		{
		}
		
		#endregion
	}
}
