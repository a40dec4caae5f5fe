/*
 * Wraps a bank file detail record for data binding. Each property reads and writes straight
 * through to the wrapped entity, and a real change marks the wrapper dirty. A command forwards the
 * record's reference and id to a save callback, which only one constructor supplies. Cleanup
 * releases that callback and the cached command.
 */
using System;
using System.Linq.Expressions;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

using EvraTo.Framework.Common.Model;

using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModelBase.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Ledger.ViewModel.EntityWrapper
{
    /// <summary>
    /// A ViewModel Class for GeneratedBankFileDetailResponse Entity.
    /// </summary>
    public class GeneratedBankFileDetailResponseViewModel : BaseEntityWrapper<GeneratedBankFileDetailResponse>
    {
        #region Properties and backing fields
        /// <summary>
        /// Property for GeneratedBankFileDetailResponse.BankFileId - System.String
        /// </summary>
        public string BankFileId
        {
            // Returns null, or the type's default, when no entity is wrapped. Every property below
            // follows the same get and set pattern.
            get
            {
                return Entity != null ? Entity.BankFileId : null;
            }
            set
            {   
                // With no entity the assignment is dropped silently and no notification is raised.
                if (Entity != null)    
                {
                    // Only a real change writes to the entity and calls AddConditionalIsDirty, so
                    // assigning the current value again never marks the record dirty.
                    if(!Equals(Entity.BankFileId, value))
                    {
                        Entity.BankFileId = value;
                        AddConditionalIsDirty();
                    }
                        
                    // Raised even when the value did not change, so bound controls refresh on
                    // every assignment.
                    RaisePropertyChanged(() => BankFileId);
                }
            }
        }
  
        /// <summary>
        /// Property for GeneratedBankFileDetailResponse.BankFileReferance - System.String
        /// </summary>
        public string BankFileReferance
        {
            get
            {
                return Entity != null ? Entity.BankFileReferance : null;
            }
            set
            {   
                if (Entity != null)    
                {
                    if(!Equals(Entity.BankFileReferance, value))
                    {
                        Entity.BankFileReferance = value;
                        AddConditionalIsDirty();
                    }
                        
                    RaisePropertyChanged(() => BankFileReferance);
                }
            }
        }
  
        /// <summary>
        /// Property for GeneratedBankFileDetailResponse.MgmtStartDate - System.DateTime
        /// </summary>
        public DateTime MgmtStartDate
        {
            get
            {
                // With no entity the getter returns DateTime.MinValue, which is what new
                // DateTime() yields, because the property type cannot be null.
                return Entity != null ? Entity.MgmtStartDate : new DateTime();
            }
            set
            {   
                if (Entity != null)    
                {
                    // DateTime equality compares ticks only, so two values that differ only in
                    // Kind count as equal and do not mark the record dirty.
                    if(!Equals(Entity.MgmtStartDate, value))
                    {
                        Entity.MgmtStartDate = value;
                        AddConditionalIsDirty();
                    }
                        
                    RaisePropertyChanged(() => MgmtStartDate);
                }
            }
        }
  
        /// <summary>
        /// Property for GeneratedBankFileDetailResponse.VesselGroupId - System.String
        /// </summary>
        public string VesselGroupId
        {
            get
            {
                return Entity != null ? Entity.VesselGroupId : null;
            }
            set
            {   
                if (Entity != null)    
                {
                    if(!Equals(Entity.VesselGroupId, value))
                    {
                        Entity.VesselGroupId = value;
                        AddConditionalIsDirty();
                    }
                        
                    RaisePropertyChanged(() => VesselGroupId);
                }
            }
        }
  
        /// <summary>
        /// Property for GeneratedBankFileDetailResponse.VesselGroupDescription - System.String
        /// </summary>
        public string VesselGroupDescription
        {
            get
            {
                return Entity != null ? Entity.VesselGroupDescription : null;
            }
            set
            {   
                if (Entity != null)    
                {
                    if(!Equals(Entity.VesselGroupDescription, value))
                    {
                        Entity.VesselGroupDescription = value;
                        AddConditionalIsDirty();
                    }
                        
                    RaisePropertyChanged(() => VesselGroupDescription);
                }
            }
        }
  
        /// <summary>
        /// Property for GeneratedBankFileDetailResponse.BankTemplateId - System.String
        /// </summary>
        public string BankTemplateId
        {
            get
            {
                return Entity != null ? Entity.BankTemplateId : null;
            }
            set
            {   
                if (Entity != null)    
                {
                    if(!Equals(Entity.BankTemplateId, value))
                    {
                        Entity.BankTemplateId = value;
                        AddConditionalIsDirty();
                    }
                        
                    RaisePropertyChanged(() => BankTemplateId);
                }
            }
        }
  
        /// <summary>
        /// Property for GeneratedBankFileDetailResponse.BankTemplateDescription - System.String
        /// </summary>
        public string BankTemplateDescription
        {
            get
            {
                return Entity != null ? Entity.BankTemplateDescription : null;
            }
            set
            {   
                if (Entity != null)    
                {
                    if(!Equals(Entity.BankTemplateDescription, value))
                    {
                        Entity.BankTemplateDescription = value;
                        AddConditionalIsDirty();
                    }
                        
                    RaisePropertyChanged(() => BankTemplateDescription);
                }
            }
        }
  
        /// <summary>
        /// Property for GeneratedBankFileDetailResponse.NoOfVessels - System.Int32
        /// </summary>
        public int NoOfVessels
        {
            get
            {
                // Returns 0 when no entity is wrapped.
                return Entity != null ? Entity.NoOfVessels : 0;
            }
            set
            {   
                if (Entity != null)    
                {
                    // Boxed ints compare by value, so only a different count writes through and
                    // marks the record dirty.
                    if(!Equals(Entity.NoOfVessels, value))
                    {
                        Entity.NoOfVessels = value;
                        AddConditionalIsDirty();
                    }
                        
                    RaisePropertyChanged(() => NoOfVessels);
                }
            }
        }

        
        /// <summary>
        /// Set only by the constructor that takes a callback. For every other constructor it stays
        /// null and the post command does nothing.
        /// </summary>
        private Action<string, string> _saveAction;
        private RelayCommand _navigatePostToLedgerCommand;

        public RelayCommand NavigatePostToLedgerCommand
        {
            get
            {
                // Created on first access and then cached. After Cleanup the next access builds a
                // fresh command.
                return _navigatePostToLedgerCommand ?? (_navigatePostToLedgerCommand = new RelayCommand(PostToLedger));
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Chains to the next constructor with isStartMarkingDirty set to true.
        /// </summary>
        public GeneratedBankFileDetailResponseViewModel(GeneratedBankFileDetailResponse entity,INavigationContext context)
            : this(entity,context,true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument for an existing entity, while the constructors
        /// that create a new entity pass true.
        /// </summary>
        public GeneratedBankFileDetailResponseViewModel(GeneratedBankFileDetailResponse entity,INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty,true)
        {
        }

        public GeneratedBankFileDetailResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a freshly created empty entity, so every property starts at its type's default.
        /// </summary>
        public GeneratedBankFileDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new GeneratedBankFileDetailResponse(), context, true, isStartMarkingDirty,true)
        {
        }

        /// <summary>
        /// Runs the three-argument constructor first and then stores the callback.
        /// </summary>
        public GeneratedBankFileDetailResponseViewModel(GeneratedBankFileDetailResponse entity, INavigationContext context, Action<string, string> saveAction)
            :this(entity, context, true)
        {
            _saveAction = saveAction;
        }

        /// <summary>
        /// Calls the base parameterless constructor without passing any entity or context.
        /// </summary>
        public GeneratedBankFileDetailResponseViewModel()
        {
        }
        #endregion 

        #region Methods


        private void PostToLedger()
        {
            if (_saveAction != null)
            {
                // Passes the reference first and the id second, in the order of the callback's
                // parameters.
                _saveAction(BankFileReferance, BankFileId);
            }
        }

        public override void Cleanup()
        {
            // Releases the callback and the command so the wrapper stops holding the owner's
            // delegate. A post after cleanup does nothing, because the callback is then null.
            _saveAction = null;
            _navigatePostToLedgerCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
