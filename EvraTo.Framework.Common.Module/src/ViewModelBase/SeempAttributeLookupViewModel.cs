/*
 * Wraps a SeempAttributeLookup entity and exposes its identifier, name, description, lookup code,
 * sort index and factor as bindable properties. Each getter reads the wrapped Entity and gives
 * null when there is no entity. Each setter writes through only when an entity exists, calls
 * AddConditionalIsDirty only for an actual change, and then raises a change notification either
 * way. Construction just hands the entity and navigation context to the base wrapper.
 */
using System;
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP ; 


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public class SeempAttributeLookupViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP.SeempAttributeLookup>
	{
		#region Fields
		private bool _isChecked;
		#endregion

		#region Custom Properties

		#region SalId

		public string SalId
		{
			get { return Entity == null ? default(string) : Entity.SalId ; } 
			set 
			{
				if (Entity != null)
				{
                    if (!Object.Equals(Entity.SalId, value))
                    {
                        Entity.SalId = value;
                        this.AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => this.SalId);
				}
			}
		}
		#endregion 

		#region SalName

		public string SalName
		{
			get { return Entity == null ? default(string) : Entity.SalName ; } 
			set 
			{
				if (Entity != null)
				{
                    if (!Object.Equals(Entity.SalName, value))
                    {
                        Entity.SalName = value;
                        this.AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => this.SalName);
				}
			}
		}
		#endregion 

		#region SalDescription

		public string SalDescription
		{
			get { return Entity == null ? default(string) : Entity.SalDescription ; } 
			set 
			{
				if (Entity != null)
				{
                    if (!Object.Equals(Entity.SalDescription, value))
                    {
                        Entity.SalDescription = value;
                        this.AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => this.SalDescription);
				}
			}
		}
		#endregion 

		#region SalLookupCode

		public string SalLookupCode
		{
			get { return Entity == null ? default(string) : Entity.SalLookupCode ; } 
			set 
			{
				if (Entity != null)
				{
                    if (!Object.Equals(Entity.SalLookupCode, value))
                    {
                        Entity.SalLookupCode = value;
                        this.AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => this.SalLookupCode);
				}
			}
		}
		#endregion 

		#region SortIndex

		public decimal? SortIndex
		{
			// Both nullable decimals yield null rather than 0 when there is no entity, so an
			// absent entity and an unset value look the same.
			get { return Entity == null ? default(decimal?) : Entity.SortIndex ; } 
			set 
			{
				if (Entity != null)
				{
                    // Boxed decimal? values compare by numeric value. Null against null is equal,
                    // null against 0 is not, and 1.0 against 1.00 is equal. Writing 1.00 over 1.0
                    // therefore keeps the stored 1.0 and does not mark the wrapper dirty.
                    if (!Object.Equals(Entity.SortIndex, value))
                    {
                        Entity.SortIndex = value;
                        this.AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => this.SortIndex);
				}
			}
		}
		#endregion 

		#region SalFactor

		public decimal? SalFactor
		{
			get { return Entity == null ? default(decimal?) : Entity.SalFactor ; } 
			set 
			{
				if (Entity != null)
				{
                    if (!Object.Equals(Entity.SalFactor, value))
                    {
                        Entity.SalFactor = value;
                        this.AddConditionalIsDirty();
                    }
					RaisePropertyChanged(() => this.SalFactor);
				}
			}
		}
		#endregion 

		#endregion Custom Properties

	    /// <summary>
	    /// Takes no isStartMarkingDirty argument, unlike SeaWasteCategoryResponseViewModel, whose
	    /// constructor can pass that flag to the base.
	    /// </summary>
	    public SeempAttributeLookupViewModel(EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP.SeempAttributeLookup entity, EvraTo.Framework.Common.Services.INavigationContext context)
	        : base(entity, context)
	    {
	    }
	}
}
