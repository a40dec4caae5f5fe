/*
 * Wraps one InvoiceBasicServiceItemMain line as a bindable view model. Each property reads from
 * Entity and writes back to it, calls AddConditionalIsDirty only when the value really changes,
 * and raises PropertyChanged. Total is computed from LineItemQuantity and LineItemRate, and both a
 * setter hook and a PropertyChanged handler republish it when either input changes. Every
 * constructor except the designer one calls OnInitialised, which hooks that handler and registers
 * the per-property validation rules; Cleanup unhooks it. Saving runs those rules through Validate,
 * then sends the entity to SaveBasicServiceItem and turns the returned error list into an alert or
 * a success response.
 */
#region
using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using System.Reflection;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;

using EvraTo.Contracts.DtoClasses;

using EvraTo.Framework.Common.Services;


#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class InvoiceBasicServiceItemMainViewModel : BaseEntityWrapper<InvoiceBasicServiceItemMain>
	{
		/// <summary>
		/// Held only in the view model, not on Entity, so changing it neither touches the entity
		/// nor calls AddConditionalIsDirty.
		/// </summary>
		private bool _isAccountTypeSingleCurrency = false;

		/// <summary>
		/// Whether the line's account is kept in a single currency.
		/// </summary>
		public bool IsAccountTypeSingleCurrency
		{
			get { return _isAccountTypeSingleCurrency; }
			// MvvmLight's Set stores the value and raises PropertyChanged only when the new value
			// differs from the stored one.
			set { Set(() => IsAccountTypeSingleCurrency, ref _isAccountTypeSingleCurrency, value); }
		}


        /// <summary>
        /// Like every entity-backed property below, a read returns null when there is no Entity,
        /// and a write with no Entity is dropped without any notification.
        /// </summary>
        public String AccountCode
        {
            get
            {
                return Entity != null ? Entity.AccountCode : null;
            }
            set
            {
                if (Entity != null)
                {
                    // An equal value skips the dirty marking but still reaches
                    // RaisePropertyChanged below, so rebinding the same value never dirties the
                    // item.
                    if (!object.Equals(Entity.AccountCode, value))
                    {
                        Entity.AccountCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountCode);
                } 
            }
        }
        
        public String AccountingCompanyId
        {
            get
            {
                return Entity != null ? Entity.AccountingCompanyId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyId);
                } 
            }
        }
        
        public String CurrencyId
        {
            get
            {
                return Entity != null ? Entity.CurrencyId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CurrencyId, value))
                    {
                        Entity.CurrencyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrencyId);
                } 
            }
        }
        
        public Boolean IsFavourite
        {
            get
            {
                // With no entity the flag reads as false rather than null, since the property is a
                // plain Boolean.
                return Entity != null ? Entity.IsFavourite : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsFavourite, value))
                    {
                        Entity.IsFavourite = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsFavourite);
                } 
            }
        }
        
        public String LineItemDescription
        {
            get
            {
                return Entity != null ? Entity.LineItemDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LineItemDescription, value))
                    {
                        Entity.LineItemDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LineItemDescription);
                } 
            }
        }
        
        public String LineItemId
        {
            get
            {
                return Entity != null ? Entity.LineItemId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LineItemId, value))
                    {
                        Entity.LineItemId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LineItemId);
                } 
            }
        }
        
        public Double? LineItemQuantity
        {
            get
            {
                return Entity != null ? Entity.LineItemQuantity : null;
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares the boxed nullable values, so null against null
                    // counts as unchanged, and 2.0 against 2.0 likewise.
                    if (!object.Equals(Entity.LineItemQuantity, value))
                    {
                        Entity.LineItemQuantity = value;
                        AddConditionalIsDirty();
                        // Raises Total here; the RaisePropertyChanged below then reaches the
                        // PropertyChanged handler, which raises Total once more, so a real change
                        // notifies Total twice and an unchanged value once.
                        OnLineItemQuantityChanged();
                    }
                    RaisePropertyChanged(() => LineItemQuantity);
                } 
            }
        }
        
        public Decimal? LineItemRate
        {
            get
            {
                return Entity != null ? Entity.LineItemRate : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LineItemRate, value))
                    {
                        Entity.LineItemRate = value;
                        AddConditionalIsDirty();
                        // The rate gets the same double notification of Total as the quantity.
                        OnLineItemRateChanged();
                    }
                    RaisePropertyChanged(() => LineItemRate);
                } 
            }
        }
        
        public String LineItemReference
        {
            get
            {
                return Entity != null ? Entity.LineItemReference : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LineItemReference, value))
                    {
                        Entity.LineItemReference = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LineItemReference);
                } 
            }
        }
        
        public String LineItemUom
        {
            get
            {
                return Entity != null ? Entity.LineItemUom : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LineItemUom, value))
                    {
                        Entity.LineItemUom = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LineItemUom);
                } 
            }
        }
        
        public String UpdatedBy
        {
            get
            {
                return Entity != null ? Entity.UpdatedBy : null;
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
        
        public DateTime? UpdatedOn
        {
            get
            {
                return Entity != null ? Entity.UpdatedOn : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedOn);
                } 
            }
        }
        
        public String CurrencyType
        {
            get
            {
                return Entity != null ? Entity.CurrencyType : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CurrencyType, value))
                    {
                        Entity.CurrencyType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrencyType);
                } 
            }
        }
        
        public Guid? RowIdentifier
        {
            get
            {
                return Entity != null ? Entity.RowIdentifier : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RowIdentifier, value))
                    {
                        Entity.RowIdentifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RowIdentifier);
                } 
            }
        }
        
		/// <summary>
		/// Wraps a freshly created InvoiceBasicServiceItemMain and passes true as the third base
		/// argument, where the constructors over an existing entity pass false.
		/// </summary>
		public InvoiceBasicServiceItemMainViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new InvoiceBasicServiceItemMain(), context, true, isStartMarkingDirty, true)
        {
			// Without this call Total would be announced only by the two setter hooks, and
			// Validate would have no rules to check.
			OnInitialised();
        }

		private void OnInitialised()
		{
			// Subscribed once per instance; Cleanup removes the same handler, so the pair must
			// stay matched.
			PropertyChanged += InvoiceBasicServiceItemMainViewModel_PropertyChanged;
			AddValidationRules();
	    }
        
		/// <summary>
		/// Total has no setter of its own, so a change of the quantity or the rate, however it
		/// is made, is passed on as a change of Total.
		/// </summary>
		private void InvoiceBasicServiceItemMainViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Matching by nameof keeps this check in step if either property is renamed.
			if (e.PropertyName == nameof(LineItemQuantity) || e.PropertyName == nameof(LineItemRate))
			{
				RaisePropertyChanged(() => Total);
			}
		}

		/// <summary>
		/// Called only from the LineItemQuantity setter after the entity holds the new value, so
		/// listeners that read Total see the updated product.
		/// </summary>
		private void OnLineItemQuantityChanged()
		{
			RaisePropertyChanged(()=> Total);
		}


		private void OnLineItemRateChanged()
		{
			RaisePropertyChanged(()=> Total);
		}


		/// <summary>
		/// Compares only LineItemId, so two lines with the same id but different amounts, or two
		/// lines both with a null id, count as equal. This overloads rather than overrides
		/// object.Equals, so collections using default equality are unaffected.
		/// </summary>
		public bool Equals(InvoiceBasicServiceItemMainViewModel vm)
		{
			return object.Equals(vm.LineItemId, LineItemId);
		}
		
		public decimal Total {
			// A missing quantity or rate counts as 0, so the total stays 0 until both are set; for
			// example, quantity 2.5 and rate 4.00 give 10.00. The double quantity is cast to
			// decimal first, and a NaN, infinite or out-of-range quantity makes that cast throw
			// OverflowException.
			get { return (decimal)LineItemQuantity.GetValueOrDefault(0) * LineItemRate.GetValueOrDefault(0); }
		}
		
		#region Validation logic

        /// <summary>
        /// Rules exist only for account code, currency, description, quantity, rate and unit of
        /// measure; AccountingCompanyId, LineItemId and the other properties are not checked.
        /// </summary>
        private void AddValidationRules()
        {
            // A rule is added only if ValidationRules has no entry under that property name yet,
            // so a repeated call, or a rule already present, keeps the existing rule.
            if (!this.ValidationRules.ContainsKey(ObservableObject.GetPropertyName(() => AccountCode)))
            {
                AddPropertyValidation(
                    () => AccountCode,
                    () =>
                    {
                        // Each rule returns an error message, or null when the value is
                        // acceptable; null, empty and whitespace-only codes all fail.
                        if (string.IsNullOrWhiteSpace(AccountCode))
                        {
                            return "Account code is missing.";
                        }
                        return null;
                    });
            }
            if (!this.ValidationRules.ContainsKey(ObservableObject.GetPropertyName(() => CurrencyId)))
            {
                AddPropertyValidation(
                    () => CurrencyId,
                    () =>
                    {
                        if (string.IsNullOrWhiteSpace(CurrencyId))
                        {
                            return "Currency is missing.";
                        }
                        return null;
                    });
            }
            if (!this.ValidationRules.ContainsKey(ObservableObject.GetPropertyName(() => LineItemDescription)))
            {
                AddPropertyValidation(
                    () => LineItemDescription,
                    () =>
                    {
                        if (string.IsNullOrWhiteSpace(LineItemDescription))
                        {
                            return "Description is missing.";
                        }
                        return null;
                    });
            }
            if (!this.ValidationRules.ContainsKey(ObservableObject.GetPropertyName(() => LineItemQuantity)))
            {
                AddPropertyValidation(
                    () => LineItemQuantity,
                    () =>
                    {
                        // A null quantity and a non-positive one get different messages; for
                        // example, 0 and -1 both get the greater-than-0 message.
                        if (LineItemQuantity == null)
                        {
                            return "Quantity is missing.";
                        }
                        else if(LineItemQuantity <= 0)
                        {
                            return "Quantity should be greater than 0.";
                        }                        
                        return null;
                    });
            }

            if (!this.ValidationRules.ContainsKey(ObservableObject.GetPropertyName(() => LineItemRate)))
            {
                AddPropertyValidation(
                    () => LineItemRate,
                    () =>
                    {                        
                        if (LineItemRate == null)
                        {
                            return "Rate is missing.";
                        }
                        else if (LineItemRate == 0)
                        {
                            return "Rate cannot be 0.";
                        }
                        return null;
                    });
            }
            if (!this.ValidationRules.ContainsKey(ObservableObject.GetPropertyName(() => LineItemUom)))
            {
                AddPropertyValidation(
                    () => LineItemUom,
                    () =>
                    {
                        // Only null fails here; an empty or blank unit passes, unlike the
                        // IsNullOrWhiteSpace checks above.
                        if (LineItemUom == null)
                        {
                            return "Unit of measure is missing.";
                        }
                        return null;
                    });
            }


        }

        public override bool CanSave()
        {
            // Both conditions must hold. base.CanSave() is evaluated first, and an unchanged item
            // cannot be saved even when the base allows it.
            return base.CanSave() && IsDirty;
        }

        protected override async Task<UpdateResponse<InvoiceBasicServiceItemMain>> ExecuteSave(InvoiceBasicServiceItemMain entity, CancellationToken token)
        {
            // If validation fails, the method returns null without setting busy or contacting the
            // service.
            if (this.Validate())
            {
                List<string> errors = null;
                // Busy is raised before the call and cleared in finally, so it is reset after
                // success, after cancellation, and when the service throws.
                AddIsBusy();
                try
                {
                    errors = await VMService.DataService.AccountsServiceCoreAPI.SaveBasicServiceItem(entity, token);
                }
                catch (OperationCanceledException)
                {
                    //do nothing
                }
                finally
                {
                    RemoveIsBusy();
                }
                // A non-empty list shows its first message and returns null, and an empty list
                // means success. A null list, as after cancellation, falls through to null with no
                // alert.
                if (errors != null && errors.Any())
                {
                    VMService.DialogService.Alert(errors.FirstOrDefault());
                }
                else if (errors != null)
                {
                    return new UpdateResponse<InvoiceBasicServiceItemMain>() { OperationSuccess = true };                    
                }
            }
            return null;
        }

       

        #endregion Validation logic

		public override void Cleanup()
		{
			// Unhooks the handler added in OnInitialised before the base cleanup runs.
			PropertyChanged -= InvoiceBasicServiceItemMainViewModel_PropertyChanged;
			base.Cleanup();
		}	

        public InvoiceBasicServiceItemMainViewModel(InvoiceBasicServiceItemMain entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity and also runs OnInitialised; the two-argument overload above
        /// passes true for isStartMarkingDirty.
        /// </summary>
        public InvoiceBasicServiceItemMainViewModel(InvoiceBasicServiceItemMain entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Delegates to the new-entity constructor with isStartMarkingDirty set to true.
        /// </summary>
        public InvoiceBasicServiceItemMainViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        // important for XAML designer
        public InvoiceBasicServiceItemMainViewModel()
        {
        }
    }
}
