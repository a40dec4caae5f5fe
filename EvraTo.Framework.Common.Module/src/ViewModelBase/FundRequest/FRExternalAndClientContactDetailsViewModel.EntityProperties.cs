/*
 * Exposes a contact record's fields for binding: each property reads from the wrapped
 * FRExternalAndClientContactDetails and writes through to it, and a real change marks the wrapper
 * dirty through AddConditionalIsDirty. The entity-wrapping and new-entity constructors call
 * OnInitialised, which hands off to AddValidations in the other part of the class. FccId, FctId
 * and FltId are stored alongside the name and e-mail but have no rules of their own.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Text.RegularExpressions;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.FundRequest
{
    /// <summary>
    /// Contact row with a name and an e-mail address. Both are validated whenever either the
    /// entity-wrapping or the new-entity constructor runs. IsDeleted is stored on the entity like
    /// the other fields and marks the wrapper dirty on change.
    /// </summary>
    public partial class FRExternalAndClientContactDetailsViewModel : BaseEntityWrapper<FRExternalAndClientContactDetails>
    {
        #region Properties
        public string FccName
        {
            get 
            {
                // With no entity attached, reads return null instead of dereferencing a missing
                // entity.
                return Entity == null ? null : Entity.FccName; 
            }
            set 
            {
                if (Entity != null)
                {
                    // Only an actual change is stored and marks the record dirty, so typing
                    // "Smith" over "Smith" leaves it clean.
                    if (!object.Equals(Entity.FccName, value))
                    {
                        Entity.FccName = value;
                        AddConditionalIsDirty();
                    }
                   
                    // Raised on every write while an entity exists, not only when the value
                    // changed.
                    RaisePropertyChanged(() => FccName);
                }
            }
        }
        public string FccEmail
        {
            get 
            {
                return Entity == null ? null : Entity.FccEmail; 
            }
            set 
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FccEmail, value))
                    {
                        Entity.FccEmail = value;
                        AddConditionalIsDirty();
                    }
                   
                    RaisePropertyChanged(() => FccEmail);
                }
            }
        }
        public string FccId
        {
            get 
            {
                return Entity == null ? null : Entity.FccId; 
            }
            set 
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FccId, value))
                    {
                        Entity.FccId = value;
                        AddConditionalIsDirty();
                    }
                   
                    RaisePropertyChanged(() => FccId);
                }
            }
        }
        public string FctId
        {
            get 
            {
                return Entity == null ? null : Entity.FctId; 
            }
            set 
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FctId, value))
                    {
                        Entity.FctId = value;
                        AddConditionalIsDirty();
                    }
                   
                    RaisePropertyChanged(() => FctId);
                }
            }
        }
        public string FltId
        {
            get 
            {
                return Entity == null ? null : Entity.FltId; 
            }
            set 
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FltId, value))
                    {
                        Entity.FltId = value;
                        AddConditionalIsDirty();
                    }
                   
                    RaisePropertyChanged(() => FltId);
                }
            }
        }
        /// <summary>
        /// FctDescription is written independently of FctId, so changing the id through FctId does
        /// not refresh the description here.
        /// </summary>
        public string FctDescription
        {
            get 
            {
                return Entity == null ? null : Entity.FctDescription; 
            }
            set 
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FctDescription, value))
                    {
                        Entity.FctDescription = value;
                        AddConditionalIsDirty();
                    }
                   
                    RaisePropertyChanged(() => FctDescription);
                }
            }
        }
        public bool IsDeleted
        {
            get 
            {
                // Defaults to false when no entity is attached, so an unattached row reads as not
                // deleted.
                return Entity == null ? false : Entity.IsDeleted; 
            }
            set 
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                   
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        #endregion
        

        #region Constructors
        
        /// <summary>
        /// Unlike the sibling view models, there is no overload here that defaults
        /// isStartMarkingDirty.
        /// </summary>
        public FRExternalAndClientContactDetailsViewModel(FRExternalAndClientContactDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        { OnInitialised();}

        /// <summary>
        /// Defaults isStartMarkingDirty to true for a new contact.
        /// </summary>
        public FRExternalAndClientContactDetailsViewModel(INavigationContext context)
            : this(context, true)
        { }
        /// <summary>
        /// Pairs a fresh FRExternalAndClientContactDetails with true as the third base argument
        /// and, like the wrapping constructor, runs OnInitialised so the name and e-mail rules
        /// apply to the new record too.
        /// </summary>
        public FRExternalAndClientContactDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new FRExternalAndClientContactDetails(), context, true, isStartMarkingDirty)
        { OnInitialised(); }

        /// <summary>
        /// Registers no validation, so this instance never reports a blank name or e-mail.
        /// </summary>
        public FRExternalAndClientContactDetailsViewModel()
        {

        }
        #endregion
        #region Methods
        /// <summary>
        /// Called by both constructors after the base constructor has run. AddValidations only
        /// registers the rule lambdas, which read FccName and FccEmail from the entity each time
        /// they are evaluated, not at registration.
        /// </summary>
        void OnInitialised()
        {
            AddValidations();
        }

        #endregion
    }
}
