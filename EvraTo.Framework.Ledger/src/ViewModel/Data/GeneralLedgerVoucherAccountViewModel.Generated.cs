/*
 * Wraps a GeneralLedgerVoucherAccount entity for binding: its account id, GLT id, currency type,
 * debit flag, document-attached flag, account type and description. It also exposes a read-only
 * deleted flag and a child Auxiliary view model. The scalar setters follow one pattern. Without an
 * entity they do nothing. Otherwise a value passes through a Changing hook, is written and marked
 * dirty only if it differs, and a notification is raised either way. Auxiliary is held in a field
 * next to Entity.Auxiliary. OnInitialised makes sure both exist once an entity is present, and the
 * setter keeps them in step by comparing the entity's auxiliary with the one the new view model
 * wraps.
 */
using System;
using System.Linq;
using SD.LLBLGen.Pro.ORMSupportClasses;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.AuxiliaryControls;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Common.Controls;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Resource.Resources;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
	/// <summary>
	/// The View Model for the GeneralLedgerVoucherAccount Entity.
	/// To add validation methods please specify them in the following class:
	/// [EvraTo.Framework.Ledger.ViewModel.Data.GeneralLedgerVoucherAccountViewModel]
	/// 
	/// To add commands please specify them in the following class:
	/// [EvraTo.Framework.Ledger.ViewModel.Data.GeneralLedgerVoucherAccountViewModel]
	/// </summary>
	public class GeneralLedgerVoucherAccountViewModel : BaseEntityWrapper<GeneralLedgerVoucherAccount>
	{
		public System.String AccountId
		{ 
            get
            {
                // With no entity this returns null. A null AccountId together with
                // IsDocumentAttached is what makes
                // CanAskConfirmationForAccountRemovalHavingAttachment true.
                return Entity != null ? Entity.AccountId : default(System.String);
            } 
            set
            {
                if(Entity != null)
                {
				    OnAccountIdChanging(ref value);
				    // A value equal to the stored one, including null over null, leaves the dirty
				    // state and the Changed hook untouched.
				    if(!Object.Equals(Entity.AccountId, value))
				    {
                        Entity.AccountId = value;
                        AddIsDirty();
                        OnAccountIdChanged();
				    }
                    RaisePropertyChanged(()=> AccountId);
			    }
            }
        }

		public System.String GLTId
		{ 
            get
            {
                return Entity != null ? Entity.GLTId : default(System.String);
            } 
            set
            {
                if(Entity != null)
                {
				    OnGLTIdChanging(ref value);
				    if(!Object.Equals(Entity.GLTId, value))
				    {
                        Entity.GLTId = value;
                        AddIsDirty();
                        OnGLTIdChanged();
				    }
                    RaisePropertyChanged(()=> GLTId);
			    }
            }
        }

		public System.String CurrencyType
		{ 
            get
            {
                return Entity != null ? Entity.CurrencyType : default(System.String);
            } 
            set
            {
                if(Entity != null)
                {
				    OnCurrencyTypeChanging(ref value);
				    if(!Object.Equals(Entity.CurrencyType, value))
				    {
                        Entity.CurrencyType = value;
                        AddIsDirty();
                        OnCurrencyTypeChanged();
				    }
                    RaisePropertyChanged(()=> CurrencyType);
			    }
            }
        }

		public global::System.Boolean IsDebit
		{ 
            get
            {
                // With no entity this reads as false, so a missing entity looks the same as a
                // credit line to any caller that checks it.
                return Entity != null ? Entity.IsDebit : default(global::System.Boolean);
            } 
            set
            {
                if(Entity != null)
                {
				    OnIsDebitChanging(ref value);
				    if(!Object.Equals(Entity.IsDebit, value))
				    {
                        Entity.IsDebit = value;
                        AddIsDirty();
                        OnIsDebitChanged();
				    }
                    RaisePropertyChanged(()=> IsDebit);
			    }
            }
        }

		/// <summary>
		/// There is no setter and no notification here, so bindings see a new value only when
		/// another property change refreshes them.
		/// </summary>
		public bool IsDeleted
		{ 
            get
            {
                return Entity != null ? Entity.IsDeleted : default(bool);
            } 
        }

		public EvraTo.Framework.Common.Module.ViewModelBase.AuxiliaryDetailViewModel Auxiliary
		{ 
            get
            {
                // Unlike the other getters, this returns the field rather than reading Entity. It
                // can be non-null while Entity is null, or null when the parameterless constructor
                // was used.
                return _auxiliary;
            } 
            set
            {
                if(Entity != null)
                {
				    OnAuxiliaryChanging(ref value);
				    // value.Entity is read, so the value assigned must not be null. Only the
				    // wrapped entity is compared, not the view model instance.
				    if(!Object.Equals(Entity.Auxiliary, value.Entity))
				    {
                        Entity.Auxiliary = value.Entity;
                        AddIsDirty();
                        OnAuxiliaryChanged();
				    }
                    // The field is replaced even when the entities match. A new wrapper around the
                    // same auxiliary entity therefore swaps in without marking the model dirty or
                    // running OnAuxiliaryChanged.
                    _auxiliary = value;
                    RaisePropertyChanged(()=> Auxiliary);
			    }
            }
        }
        /// <summary>
        /// Holds the auxiliary view model. OnInitialised and the Auxiliary setter are the only
        /// places in this class that write to it.
        /// </summary>
        private EvraTo.Framework.Common.Module.ViewModelBase.AuxiliaryDetailViewModel _auxiliary;

		public global::System.Boolean IsDocumentAttached
		{ 
            get
            {
                // With no entity this reads as false. The confirmation property above then also
                // reads false, whatever AccountId holds.
                return Entity != null ? Entity.IsDocumentAttached : default(global::System.Boolean);
            } 
            set
            {
                if(Entity != null)
                {
				    OnIsDocumentAttachedChanging(ref value);
				    if(!Object.Equals(Entity.IsDocumentAttached, value))
				    {
                        Entity.IsDocumentAttached = value;
                        AddIsDirty();
                        OnIsDocumentAttachedChanged();
				    }
                    RaisePropertyChanged(()=> IsDocumentAttached);
			    }
            }
        }

		/// <summary>
		/// Gets the Boolean value that indicates whether to display the message as usual or display it as a bit different from usual message.
		/// When the account has an attachment and the account gets deleted, a user should get a different kind of message, and this property provides a means to check when we should do that.
		/// </summary>
		public bool CanAskConfirmationForAccountRemovalHavingAttachment { get { return IsDocumentAttached && AccountId == null; } }

		public System.String AccountType
		{ 
            get
            {
                return Entity != null ? Entity.AccountType : default(System.String);
            } 
            set
            {
                if(Entity != null)
                {
				    OnAccountTypeChanging(ref value);
				    if(!Object.Equals(Entity.AccountType, value))
				    {
                        Entity.AccountType = value;
                        AddIsDirty();
                        OnAccountTypeChanged();
				    }
                    RaisePropertyChanged(()=> AccountType);
			    }
            }
        }

		public System.String AccountDescription
		{ 
            get
            {
                return Entity != null ? Entity.AccountDescription : default(System.String);
            } 
            set
            {
                if(Entity != null)
                {
				    OnAccountDescriptionChanging(ref value);
				    if(!Object.Equals(Entity.AccountDescription, value))
				    {
                        Entity.AccountDescription = value;
                        AddIsDirty();
                        OnAccountDescriptionChanged();
				    }
                    RaisePropertyChanged(()=> AccountDescription);
			    }
            }
        }

		
		#region Command Validation
		#region Property Change Methods

		public void OnAccountIdChanging(ref System.String value) { }
		public void OnAccountIdChanged() { }
		public void OnGLTIdChanging(ref System.String value) { }
		public void OnGLTIdChanged() { }
		public void OnCurrencyTypeChanging(ref System.String value) { }
		public void OnCurrencyTypeChanged() { }
		public void OnIsDebitChanging(ref global::System.Boolean value) { }
		public void OnIsDebitChanged() { }
		public void OnAuxiliaryChanging(ref EvraTo.Framework.Common.Module.ViewModelBase.AuxiliaryDetailViewModel value) { }
		public void OnAuxiliaryChanged() { }
		public void OnAccountDescriptionChanging(ref System.String value) { }
		public void OnAccountDescriptionChanged() { }
		#endregion

		#region Constructors
		public void OnCreated() { }

        /// <summary>
        /// Without an entity nothing happens and _auxiliary stays null. Otherwise the entity always
        /// ends with a non-null Auxiliary, and the field wraps that same object.
        /// </summary>
        public void OnInitialised()
        {
            if (this.Entity != null)
            {
                if (this.Entity.Auxiliary ==null )
                {
                    // When the entity has no auxiliary, a new auxiliary view model is built and
                    // its entity is attached directly to Entity.Auxiliary. This bypasses the
                    // setter, so no dirty flag or notification is raised.
                    this._auxiliary = new AuxiliaryDetailViewModel(this.NavigationContext,false);
                    this.Entity.Auxiliary = this._auxiliary.Entity;

                }
                else
                {
                   // An existing auxiliary is wrapped as it is, so edits made through the view
                   // model reach the same object the entity holds.
                   this._auxiliary = new AuxiliaryDetailViewModel(this.Entity.Auxiliary,this.NavigationContext, false);

                }
            }

        }
		
		/// <summary>
		/// For an existing entity the first base flag is false. OnInitialised builds or wraps the
		/// auxiliary straight away.
		/// </summary>
		public GeneralLedgerVoucherAccountViewModel(GeneralLedgerVoucherAccount entity, INavigationContext context) : base(entity, context,false,true)
		{
			OnInitialised();
		}
		
	    /// <summary>
	    /// A new empty entity is created with true as the first base flag. Since it starts without
	    /// an auxiliary, OnInitialised creates one.
	    /// </summary>
	    public GeneralLedgerVoucherAccountViewModel(INavigationContext context) : base(new GeneralLedgerVoucherAccount(), context,true,true)
	    {
			OnCreated();
	        OnInitialised();
	    }

	    /// <summary>
	    /// No entity is supplied here and OnInitialised is not called, so Auxiliary stays null
	    /// until it is set.
	    /// </summary>
	    public GeneralLedgerVoucherAccountViewModel()
	    {
	    }
	    
		#endregion

        /// <summary>
        /// These two hooks are protected and virtual, unlike the public hooks above, so a derived
        /// class can override them to act on the document-attached flag.
        /// </summary>
        protected virtual void OnIsDocumentAttachedChanging(ref bool value)
        {
           
        }

        protected virtual void OnIsDocumentAttachedChanged()
        {
           
        }

        /// <summary>
        /// These hooks are private and empty, so the AccountType setter's calls to them have no
        /// effect.
        /// </summary>
        private void OnAccountTypeChanged()
        {
           
        }

        private void OnAccountTypeChanging(ref string value)
        {
           
        }
		#endregion

	}
}
