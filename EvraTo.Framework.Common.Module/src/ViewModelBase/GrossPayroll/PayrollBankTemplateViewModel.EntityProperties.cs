using System;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase.GrossPayroll
{
    /// <summary>
    /// Forms the view model wrapper of the PayrollBankTemplate.
    /// </summary>
    public partial class PayrollBankTemplateViewModel : BaseEntityWrapper<PayrollBankTemplate>
    {
    
    
    /// <summary>
    /// Represents the BFM_Id property of the PayrollBankTemplate
    /// </summary>
    public String BFM_Id
    {
        // With no entity this returns null. Assignments made before an entity is attached are
        // dropped.
        get { return Entity == null ? default(String) : Entity.BFM_Id; }
        set
        {
            if(Entity != null)
            {
                // The hook may rewrite value by reference before the comparison, so the stored
                // value is the rewritten one.
                this.OnBFM_IdChanging(ref value);
                // Reassigning the value already held leaves the record clean and skips the Changed
                // hook.
                if(!object.Equals(Entity.BFM_Id, value))
                {
                    Entity.BFM_Id = value;
                    this.AddConditionalIsDirty();
                    this.OnBFM_IdChanged();
                }
                // Raised even when unchanged, so a coerced input is shown back as the stored
                // value.
                this.RaisePropertyChanged(() => BFM_Id);
            }
        }
    }
    
        
    /// <summary>
    /// Represents the ABT_Id property of the PayrollBankTemplate
    /// </summary>
    public String ABT_Id
    {
        get { return Entity == null ? default(String) : Entity.ABT_Id; }
        set
        {
            if(Entity != null)
            {
                this.OnABT_IdChanging(ref value);
                if(!object.Equals(Entity.ABT_Id, value))
                {
                    Entity.ABT_Id = value;
                    this.AddConditionalIsDirty();
                    this.OnABT_IdChanged();
                }
                this.RaisePropertyChanged(() => ABT_Id);
            }
        }
    }
    
        
    /// <summary>
    /// Represents the TemplateName property of the PayrollBankTemplate
    /// </summary>
    public String TemplateName
    {
        get { return Entity == null ? default(String) : Entity.TemplateName; }
        set
        {
            if(Entity != null)
            {
                this.OnTemplateNameChanging(ref value);
                // Ordinal string comparison: "Template" to "template" counts as a change.
                if(!object.Equals(Entity.TemplateName, value))
                {
                    Entity.TemplateName = value;
                    this.AddConditionalIsDirty();
                    this.OnTemplateNameChanged();
                }
                this.RaisePropertyChanged(() => TemplateName);
            }
        }
    }
    
        
    /// <summary>
    /// Represents the Cen_Id property of the PayrollBankTemplate
    /// </summary>
    public String Cen_Id
    {
        get { return Entity == null ? default(String) : Entity.Cen_Id; }
        set
        {
            if(Entity != null)
            {
                this.OnCen_IdChanging(ref value);
                if(!object.Equals(Entity.Cen_Id, value))
                {
                    Entity.Cen_Id = value;
                    this.AddConditionalIsDirty();
                    this.OnCen_IdChanged();
                }
                this.RaisePropertyChanged(() => Cen_Id);
            }
        }
    }
        /// <summary>
        /// This property is used to select bank template and pass the value to the service
        /// </summary>
        public Lookup SelectedBankTemplate
        {
            get { return _selectedBankTemplate; }
            set { Set(() => SelectedBankTemplate, ref _selectedBankTemplate, value); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PayrollBankTemplateViewModel"/> class.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="context">The context.</param>
        public PayrollBankTemplateViewModel(PayrollBankTemplate entity, INavigationContext context): this(entity, context, true){}

		/// <summary>
        /// Initializes a new instance of the <see cref="PayrollBankTemplateViewModel"/> class.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="context">The context.</param>
        /// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
        public PayrollBankTemplateViewModel(PayrollBankTemplate entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            // OnInitialised registers the ABT_Id validation, so every view model built around an
            // entity carries the rule.
            this.OnInitialised();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PayrollBankTemplateViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public PayrollBankTemplateViewModel(INavigationContext context): this(context, true){}

        /// <summary>
        /// Initializes a new instance of the <see cref="PayrollBankTemplateViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
        public PayrollBankTemplateViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new PayrollBankTemplate(), context, true, isStartMarkingDirty, true)
        {
            // A fresh entity is built here. OnCreated runs before OnInitialised, so the validation
            // is registered once the creation step has run.
            this.OnCreated();
            this.OnInitialised();
        }

        #region Constructor

		/// <summary>
		/// Runs neither hook, so a view model built this way has no ABT_Id validation rule.
		/// </summary>
		public PayrollBankTemplateViewModel() {}

		#endregion

        
        /// <summary>
        /// OnCreated this instance.
        /// </summary>
        private void OnCreated()
        {
        }
        
        /// <summary>
        /// OnInitialised this instance.
        /// </summary>
        private void OnInitialised()
        {
            // Registered here rather than in a constructor, so the two constructors that take a
            // context both get the rule exactly once.
            CreateValidations();
        }
        
        


		#region On IsDeletedChanged

        /// <summary>
        /// OnIsDeletedChanged this instance.
        /// </summary>
        private void OnIsDeletedChanged()
        {
        }
        #endregion
        
        
        #region On IsDeletedChanging

        /// <summary>
        /// OnIsDeletedChanging this instance.
        /// </summary>
        private void OnIsDeletedChanging(ref System.Nullable<Boolean> value)
        {
        }
        #endregion
        
        
        #region On Cen_IdChanged

        /// <summary>
        /// OnCen_IdChanged this instance.
        /// </summary>
        private void OnCen_IdChanged()
        {
        }
        #endregion
        
        
        #region On Cen_IdChanging

        /// <summary>
        /// OnCen_IdChanging this instance.
        /// </summary>
        private void OnCen_IdChanging(ref String value)
        {
        }
        #endregion
        
        
        #region On IsDefaultChanged

        /// <summary>
        /// OnIsDefaultChanged this instance.
        /// </summary>
        private void OnIsDefaultChanged()
        {
        }
        #endregion
        
        
        #region On IsDefaultChanging

        /// <summary>
        /// OnIsDefaultChanging this instance.
        /// </summary>
        private void OnIsDefaultChanging(ref System.Nullable<Boolean> value)
        {
        }
        #endregion
        
        
        #region On TemplateNameChanged

        /// <summary>
        /// OnTemplateNameChanged this instance.
        /// </summary>
        private void OnTemplateNameChanged()
        {
        }
        #endregion
        
        
        #region On TemplateNameChanging

        /// <summary>
        /// OnTemplateNameChanging this instance.
        /// </summary>
        private void OnTemplateNameChanging(ref String value)
        {
        }
        #endregion
        
        
        #region On ABT_IdChanged

        /// <summary>
        /// OnABT_IdChanged this instance.
        /// </summary>
        private void OnABT_IdChanged()
        {
        }
        #endregion
        
        
        #region On ABT_IdChanging

        /// <summary>
        /// OnABT_IdChanging this instance.
        /// </summary>
        private void OnABT_IdChanging(ref String value)
        {
        }
        #endregion
        
        
        #region On BFM_IdChanged

        /// <summary>
        /// OnBFM_IdChanged this instance.
        /// </summary>
        private void OnBFM_IdChanged()
        {
        }
        #endregion
        
        
        #region On BFM_IdChanging

        /// <summary>
        /// OnBFM_IdChanging this instance.
        /// </summary>
        private void OnBFM_IdChanging(ref String value)
        {
        }

        #endregion
    }
    }
