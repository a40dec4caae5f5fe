using System;
using EvraTo.Contracts.Custom.CrewOnBoard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.OnboardCrewing
{
    /// <summary>
    /// Wraps one OBAccountTransactionMapping entity. Every property reads and writes straight
    /// through Entity. With no entity the getters return null and the setters do nothing, not even
    /// raise a change notification.
    /// </summary>
    public partial class OBAccountTransactionMappingViewModel : BaseEntityWrapper<OBAccountTransactionMapping>
    {
        #region Public Properties
       /// <summary>
		/// Get or set Account Type
		/// </summary>
                public string AccountTypeId
                {
                    get    
                    {
                        return Entity != null ? Entity.AccountTypeId : default(string);
                    }
                    set
                    {
                        if (Entity != null)
                        {
                            // The changing hook gets the value by ref, so whatever it leaves in
                            // value is what gets compared and stored. Every property below follows
                            // the same order: hook, compare, store, mark dirty, changed hook,
                            // notify.
                            OnAccountTypeIdChanging(ref value);
                            // Static Equals copes with null on either side. Only a real change
                            // marks the wrapper dirty and runs the changed hook; writing the same
                            // value again does neither.
                            if (!Equals(Entity.AccountTypeId, value))
                            {
                                // AccountTypeId and AccountType are stored separately on the
                                // entity, and setting one never updates the other.
                                Entity.AccountTypeId = value;
                                base.AddConditionalIsDirty();
                                OnAccountTypeIdChanged();
                                
                            }
                            // This is raised even when nothing changed. A binding then re-reads
                            // the property when the changing hook replaced the typed value with
                            // the one already stored.
                            RaisePropertyChanged(() => AccountTypeId);
                        }
                    }
                }

       /// <summary>
		/// Get or set Transaction Type
		/// </summary>
                public string TransactionTypeId
                {
                    get    
                    {
                        return Entity != null ? Entity.TransactionTypeId : default(string);
                    }
                    set
                    {
                        if (Entity != null)
                        {
                            OnTransactionTypeIdChanging(ref value);
                            if (!Equals(Entity.TransactionTypeId, value))
                            {
                                // TransactionTypeId and TransactionType are stored separately on
                                // the entity, and setting one never updates the other.
                                Entity.TransactionTypeId = value;
                                base.AddConditionalIsDirty();
                                OnTransactionTypeIdChanged();
                                
                            }
                            RaisePropertyChanged(() => TransactionTypeId);
                        }
                    }
                }

       /// <summary>
		/// Get or set PSN Id
		/// </summary>
                public string PsnId
                {
                    get    
                    {
                        return Entity != null ? Entity.PsnId : default(string);
                    }
                    set
                    {
                        if (Entity != null)
                        {
                            OnPsnIdChanging(ref value);
                            if (!Equals(Entity.PsnId, value))
                            {
                                Entity.PsnId = value;
                                base.AddConditionalIsDirty();
                                OnPsnIdChanged();
                                
                            }
                            RaisePropertyChanged(() => PsnId);
                        }
                    }
                }

       /// <summary>
		/// Get or set PSN Name
		/// </summary>
                public string PsnName
                {
                    get    
                    {
                        return Entity != null ? Entity.PsnName : default(string);
                    }
                    set
                    {
                        if (Entity != null)
                        {
                            OnPsnNameChanging(ref value);
                            if (!Equals(Entity.PsnName, value))
                            {
                                Entity.PsnName = value;
                                base.AddConditionalIsDirty();
                                OnPsnNameChanged();
                                
                            }
                            RaisePropertyChanged(() => PsnName);
                        }
                    }
                }

       /// <summary>
		/// Get or set Transaction Type  Description
		/// </summary>
                public string TransactionTypDescription
                {
                    get    
                    {
                        return Entity != null ? Entity.TransactionTypDescription : default(string);
                    }
                    set
                    {
                        if (Entity != null)
                        {
                            OnTransactionTypDescriptionChanging(ref value);
                            if (!Equals(Entity.TransactionTypDescription, value))
                            {
                                Entity.TransactionTypDescription = value;
                                base.AddConditionalIsDirty();
                                OnTransactionTypDescriptionChanged();
                                
                            }
                            RaisePropertyChanged(() => TransactionTypDescription);
                        }
                    }
                }

       /// <summary>
		/// Get or set Sort Order
		/// </summary>
                public string SortOrder
                {
                    get    
                    {
                        // The sort order is held as text. If it is ever sorted as a string, "10"
                        // comes before "9".
                        return Entity != null ? Entity.SortOrder : default(string);
                    }
                    set
                    {
                        if (Entity != null)
                        {
                            OnSortOrderChanging(ref value);
                            if (!Equals(Entity.SortOrder, value))
                            {
                                Entity.SortOrder = value;
                                base.AddConditionalIsDirty();
                                OnSortOrderChanged();
                                
                            }
                            RaisePropertyChanged(() => SortOrder);
                        }
                    }
                }

       /// <summary>
		/// Get or set Account Type
		/// </summary>
                public string AccountType
                {
                    get    
                    {
                        return Entity != null ? Entity.AccountType : default(string);
                    }
                    set
                    {
                        if (Entity != null)
                        {
                            OnAccountTypeChanging(ref value);
                            if (!Equals(Entity.AccountType, value))
                            {
                                Entity.AccountType = value;
                                base.AddConditionalIsDirty();
                                OnAccountTypeChanged();
                                
                            }
                            RaisePropertyChanged(() => AccountType);
                        }
                    }
                }

       /// <summary>
		/// Get or set Transaction Type
		/// </summary>
                public string TransactionType
                {
                    get    
                    {
                        return Entity != null ? Entity.TransactionType : default(string);
                    }
                    set
                    {
                        if (Entity != null)
                        {
                            OnTransactionTypeChanging(ref value);
                            if (!Equals(Entity.TransactionType, value))
                            {
                                Entity.TransactionType = value;
                                base.AddConditionalIsDirty();
                                OnTransactionTypeChanged();
                                
                            }
                            RaisePropertyChanged(() => TransactionType);
                        }
                    }
                }

       /// <summary>
		/// Get or set Oam_Id
		/// </summary>
                public string Oam_Id
                {
                    get    
                    {
                        return Entity != null ? Entity.Oam_Id : default(string);
                    }
                    set
                    {
                        if (Entity != null)
                        {
                            OnOam_IdChanging(ref value);
                            if (!Equals(Entity.Oam_Id, value))
                            {
                                Entity.Oam_Id = value;
                                base.AddConditionalIsDirty();
                                OnOam_IdChanged();
                                
                            }
                            RaisePropertyChanged(() => Oam_Id);
                        }
                    }
                }

        #endregion

        #region Public Methods

        /// <summary>
        /// Wraps an existing entity and starts dirty tracking straight away.
        /// </summary>
        public OBAccountTransactionMappingViewModel(OBAccountTransactionMapping entity, INavigationContext context) : this(entity, context, true) {}
        
        /// <summary>
        /// The third base argument is false here and true in the constructor that builds a new
        /// entity. OnCreated is not run for an entity passed in.
        /// </summary>
        public OBAccountTransactionMappingViewModel(OBAccountTransactionMapping entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public OBAccountTransactionMappingViewModel(INavigationContext context) : this(context, true) {}

        /// <summary>
        /// Builds a fresh, empty entity. OnCreated runs before OnInitialised, and only on this
        /// path.
        /// </summary>
        public OBAccountTransactionMappingViewModel(INavigationContext context, bool isStartMarkingDirty): base(new OBAccountTransactionMapping(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Supplies no entity or context and runs neither OnCreated nor OnInitialised.
        /// </summary>
        public OBAccountTransactionMappingViewModel() {}
        #endregion Public Methods

        #region Methods
        /// <summary>
        /// Called only from the constructor that creates a new entity, so anything placed here
        /// never runs for loaded records.
        /// </summary>
        private void OnCreated() 
        {
            
        }

        /// <summary>
        /// <see cref="BaseEntityWrapper">
        /// </see>Specific
        /// </summary>
        private void OnInitialised() 
        {
            
        }

        
        /// <summary>
        /// Is Deleted Changed Event
        /// </summary>
        private void OnIsDeletedChanged()
        {
        
        }

        /// <summary>
        /// Is Deleted Changing Event
        /// </summary>
        /// <param name="value">Value that is to store</param>
        private void OnIsDeletedChanging(ref bool? value)
        {
        
        }        /// <summary>
        /// Oam_Id Changed Event
        /// </summary>
        private void OnOam_IdChanged()
        {
        
        }

        /// <summary>
        /// Oam_Id Changing Event
        /// </summary>
        /// <param name="value">Value that is to store</param>
        private void OnOam_IdChanging(ref string value)
        {
        
        }        /// <summary>
        /// Transaction Type Changed Event
        /// </summary>
        private void OnTransactionTypeChanged()
        {
        
        }

        /// <summary>
        /// Transaction Type Changing Event
        /// </summary>
        /// <param name="value">Value that is to store</param>
        private void OnTransactionTypeChanging(ref string value)
        {
        
        }        /// <summary>
        /// Account Type Changed Event
        /// </summary>
        private void OnAccountTypeChanged()
        {
        
        }

        /// <summary>
        /// Account Type Changing Event
        /// </summary>
        /// <param name="value">Value that is to store</param>
        private void OnAccountTypeChanging(ref string value)
        {
        
        }        /// <summary>
        /// Is Receipt Changed Event
        /// </summary>
        private void OnIsReceiptChanged()
        {
        
        }

        /// <summary>
        /// Is Receipt Changing Event
        /// </summary>
        /// <param name="value">Value that is to store</param>
        private void OnIsReceiptChanging(ref bool? value)
        {
        
        }        /// <summary>
        /// Sort Order Changed Event
        /// </summary>
        private void OnSortOrderChanged()
        {
        
        }

        /// <summary>
        /// Sort Order Changing Event
        /// </summary>
        /// <param name="value">Value that is to store</param>
        private void OnSortOrderChanging(ref string value)
        {
        
        }        /// <summary>
        /// Transaction Type  Description Changed Event
        /// </summary>
        private void OnTransactionTypDescriptionChanged()
        {
        
        }

        /// <summary>
        /// Transaction Type  Description Changing Event
        /// </summary>
        /// <param name="value">Value that is to store</param>
        private void OnTransactionTypDescriptionChanging(ref string value)
        {
        
        }        /// <summary>
        /// PSN Name Changed Event
        /// </summary>
        private void OnPsnNameChanged()
        {
        
        }

        /// <summary>
        /// PSN Name Changing Event
        /// </summary>
        /// <param name="value">Value that is to store</param>
        private void OnPsnNameChanging(ref string value)
        {
        
        }        /// <summary>
        /// PSN Id Changed Event
        /// </summary>
        private void OnPsnIdChanged()
        {
        
        }

        /// <summary>
        /// PSN Id Changing Event
        /// </summary>
        /// <param name="value">Value that is to store</param>
        private void OnPsnIdChanging(ref string value)
        {
        
        }        /// <summary>
        /// Transaction Type Changed Event
        /// </summary>
        private void OnTransactionTypeIdChanged()
        {
        
        }

        /// <summary>
        /// Transaction Type Changing Event
        /// </summary>
        /// <param name="value">Value that is to store</param>
        private void OnTransactionTypeIdChanging(ref string value)
        {
        
        }        /// <summary>
        /// Account Type Changed Event
        /// </summary>
        private void OnAccountTypeIdChanged()
        {
        
        }

        /// <summary>
        /// Account Type Changing Event
        /// </summary>
        /// <param name="value">Value that is to store</param>
        private void OnAccountTypeIdChanging(ref string value)
        {
        
        }        
        #endregion

    }

}
