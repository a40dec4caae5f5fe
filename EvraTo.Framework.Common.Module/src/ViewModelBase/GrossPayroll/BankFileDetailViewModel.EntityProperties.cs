/*
 * Wraps a bank file detail entity for data binding through seven properties, each of which reads
 * from and writes to the Entity held by the base class. Every setter follows the same path: an
 * empty Changing hook may replace the value by ref, the result is compared with the entity's
 * current value, and only a differing value is written, followed by AddConditionalIsDirty and a
 * Changed hook. A property-changed notification is raised afterwards either way. With no entity,
 * getters return null or zero and setters do nothing. The constructors choose between wrapping a
 * supplied entity and creating a new one.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase.GrossPayroll
{
	using System;
	using System.Reflection;
	using SD.LLBLGen.Pro.ORMSupportClasses;	
	using EvraTo.Framework.Common.Model;
	using EvraTo.Framework.Common.Services;
	using EvraTo.Framework.Common.ViewModel;
	using System.Linq.Expressions;
	using System.Windows;
    using VSCG = EvraTo.Contracts.Custom.GrossPayroll;

	/// <summary />
	public partial class BankFileDetailViewModel : BaseEntityWrapper<VSCG.BankFileDetail>
	{	
	
		/// <summary />
		public string CenterId
        {
			get
			{
				// Returns null instead of dereferencing a missing Entity, so a binding can read
				// this property before any entity is present.
				if (Entity != null)
                {
					return Entity.CenterId;
                }
				else
                {
					return null;
                }
			}
			set
			{
				// With no entity the assignment is dropped silently, and no notification is raised
				// either.
				if (Entity != null)
				{
				    // Runs before the comparison, so a value the hook substitutes through ref is
				    // the one that gets tested and stored.
				    OnCenterIdChanging(ref value);
					// object.Equals treats two nulls as equal and compares strings by content, so
					// assigning the current text again skips both the write and the dirty call.
					if(!object.Equals(Entity.CenterId, value))
					{						
						Entity.CenterId = value;
						AddConditionalIsDirty();
                        OnCenterIdChanged();
					}
					// Raised even when the value did not change, so listeners hear about every
					// setter call made while an entity exists.
					RaisePropertyChanged(() => CenterId);
				}
			}
		}
		
		/// <summary />
		public string CenterName
        {
			get
			{
				if (Entity != null)
                {
					return Entity.CenterName;
                }
				else
                {
					return null;
                }
			}
			set
			{
				if (Entity != null)
				{
				    OnCenterNameChanging(ref value);
					if(!object.Equals(Entity.CenterName, value))
					{						
						Entity.CenterName = value;
						AddConditionalIsDirty();
                        OnCenterNameChanged();
					}
					RaisePropertyChanged(() => CenterName);
				}
			}
		}
		
		/// <summary />
		public string BankFileName
        {
			get
			{
				if (Entity != null)
                {
					return Entity.BankFileName;
                }
				else
                {
					return null;
                }
			}
			set
			{
				if (Entity != null)
				{
				    OnBankFileNameChanging(ref value);
					if(!object.Equals(Entity.BankFileName, value))
					{						
						Entity.BankFileName = value;
						AddConditionalIsDirty();
                        OnBankFileNameChanged();
					}
					RaisePropertyChanged(() => BankFileName);
				}
			}
		}
		
		/// <summary />
		public int NumberOfTransactions
        {
			get
			{
				if (Entity != null)
                {
					return Entity.NumberOfTransactions;
                }
				else
                {
					// Without an entity this reports 0, which looks the same as an entity holding
					// zero transactions.
					return default(int);
                }
			}
			set
			{
				if (Entity != null)
				{
				    OnNumberOfTransactionsChanging(ref value);
					// Both ints are boxed for object.Equals, which still compares them by value:
					// setting 5 over a stored 5 writes nothing and skips AddConditionalIsDirty,
					// yet the notification below still fires.
					if(!object.Equals(Entity.NumberOfTransactions, value))
					{						
						Entity.NumberOfTransactions = value;
						AddConditionalIsDirty();
                        OnNumberOfTransactionsChanged();
					}
					RaisePropertyChanged(() => NumberOfTransactions);
				}
			}
		}
		
		/// <summary />
		public string PlpIds
        {
			get
			{
				if (Entity != null)
                {
					return Entity.PlpIds;
                }
				else
                {
					return null;
                }
			}
			set
			{
				if (Entity != null)
				{
				    OnPlpIdsChanging(ref value);
					if(!object.Equals(Entity.PlpIds, value))
					{						
						Entity.PlpIds = value;
						AddConditionalIsDirty();
                        OnPlpIdsChanged();
					}
					RaisePropertyChanged(() => PlpIds);
				}
			}
		}
		
		/// <summary />
		public string AbtId
        {
			get
			{
				if (Entity != null)
                {
					return Entity.AbtId;
                }
				else
                {
					return null;
                }
			}
			set
			{
				if (Entity != null)
				{
				    OnAbtIdChanging(ref value);
					if(!object.Equals(Entity.AbtId, value))
					{						
						Entity.AbtId = value;
						AddConditionalIsDirty();
                        OnAbtIdChanged();
					}
					RaisePropertyChanged(() => AbtId);
				}
			}
		}
		
		/// <summary />
		public string PbfId
        {
			get
			{
				if (Entity != null)
                {
					return Entity.PbfId;
                }
				else
                {
					return null;
                }
			}
			set
			{
				if (Entity != null)
				{
				    OnPbfIdChanging(ref value);
					if(!object.Equals(Entity.PbfId, value))
					{						
						Entity.PbfId = value;
						AddConditionalIsDirty();
                        OnPbfIdChanged();
					}
					RaisePropertyChanged(() => PbfId);
				}
			}
		}
		
	
		/// <summary>
		/// Wraps an existing entity with isStartMarkingDirty defaulting to true.
		/// </summary>
		public BankFileDetailViewModel(VSCG.BankFileDetail entity, INavigationContext context) : this(entity, context, true)
		{				
		}
		
		/// <summary>
		/// Passes false as the base's third argument, where the constructors that create a new
		/// entity pass true.
		/// </summary>
		public BankFileDetailViewModel(VSCG.BankFileDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
		{
			OnInitialised();	
		}
		
		
		public BankFileDetailViewModel(INavigationContext context) : this(context, true)
		{
		}
		
		/// <summary>
		/// Creates a fresh BankFileDetail for the base to wrap, then runs OnCreated before
		/// OnInitialised; no other constructor calls OnCreated.
		/// </summary>
		public BankFileDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new VSCG.BankFileDetail(), context, true, isStartMarkingDirty, true)
		{
			OnCreated();	
			OnInitialised();	
		}
		
		/// <summary>
		/// Calls neither OnCreated nor OnInitialised.
		/// </summary>
		public BankFileDetailViewModel() : base()
		{
		}

        
		private void OnInitialised()
        {
        }

	     private void OnCreated() { }

             /// <summary>
             /// Every hook below has an empty body, so a setter stores its value unchanged and
             /// nothing extra runs after the entity is updated; code placed in a Changing hook
             /// could rewrite the value through ref before the equality test.
             /// </summary>
             private void OnAmountChanged() { }
             private void OnAmountChanging(ref decimal value) { }
             private void OnBankFileNameChanged() { }
             private void OnBankFileNameChanging(ref string value) { }
             private void OnCenterNameChanged() { }
             private void OnCenterNameChanging(ref string value) { }
             private void OnCenterIdChanged() { }
             private void OnCenterIdChanging(ref string value) { }
             private void OnNumberOfTransactionsChanging(ref int value) { }
             private void OnNumberOfTransactionsChanged() { }
             private void OnPlpIdsChanging(ref string value) { }
             private void OnPlpIdsChanged() { }
             private void OnAbtIdChanging(ref string value) { }
             private void OnAbtIdChanged() { }
             private void OnPbfIdChanging(ref string value) { }
             private void OnPbfIdChanged() { }
             private void OnGeneratedOnChanging(ref DateTime? value) { }
             private void OnGeneratedOnChanged() { }
    }
}
