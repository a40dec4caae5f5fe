/*
 * Exposes a duplicate recovery result row as bindable properties that read from and write to the
 * wrapped SeafarerRecoveryDuplicatesResponse, alongside a separately stored auxiliary lookup list.
 * Every entity-backed property is a string whose getter returns null through the null-conditional
 * operator when no entity is present. Nothing here updates one property from another, so related
 * pairs such as an id and its description are each set and notified on their own. The constructors
 * reach the base either with a caller's entity or with a newly created empty response, apart from
 * a parameterless one that passes nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Invoicing
{
    /// <summary>
    /// One row of a duplicate recovery result. Besides the wrapped fields it holds the auxiliary
    /// lookups loaded on demand and the command that opens the linked invoice.
    /// </summary>
    public partial class SeafarerRecoveryDuplicatesResponseViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Framework.Common.Model.Finance.SeafarerRecoveryDuplicatesResponse>
    {
       /// <summary>
       /// Filled only by ShowAuxDetails, which replaces the whole list. Set raises PropertyChanged
       /// only when the reference changes, and List gives no change notifications, so adding items
       /// to the existing list would not reach the view.
       /// </summary>
       public List<Lookup> AuxiliaryList
       {
           get
           {
               return _auxiliaryList;
           }
           set
           {
               // AuxiliaryList is not stored on Entity, so assigning it changes nothing in the
               // wrapped response and does not go through AddConditionalIsDirty as the
               // entity-backed properties do.
               Set(() => AuxiliaryList, ref _auxiliaryList, value);
           }
       }

       public string DuplicateRecoveryId
        {
            get
            {
                // The ?. guard returns null instead of throwing when no entity is wrapped, which
                // is also what a wrapped entity with a null id returns, so a null result alone
                // does not tell the two cases apart.
                return Entity?.DuplicateRecoveryId;
            }
            set
            {
                // Same pattern in every wrapped property here: with no Entity the value is dropped
                // silently; dirty is marked only when the value differs, yet PropertyChanged is
                // raised on each assignment.
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DuplicateRecoveryId, value))
                    {
                        Entity.DuplicateRecoveryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DuplicateRecoveryId);
                }
            }
        }

       public string InvoiceNumber
        {
            get
            {
                return Entity?.InvoiceNumber;
            }
            set
            {
                if (Entity != null)
                {
                    // Example: with Entity.InvoiceNumber null, assigning null compares equal, so
                    // nothing is written or marked dirty, yet PropertyChanged still fires.
                    // Assigning "" is a change, since null and "" differ.
                    if (!Object.Equals(Entity.InvoiceNumber, value))
                    {
                        Entity.InvoiceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceNumber);
                }
            }
        }

       /// <summary>
       /// InvCoyId and InvVoucher are stored apart from InvoiceNumber; changing one neither touches
       /// nor notifies the others.
       /// </summary>
       public string InvCoyId
        {
            get
            {
                return Entity?.InvCoyId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvCoyId, value))
                    {
                        Entity.InvCoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvCoyId);
                }
            }
        }

       public string InvVoucher
        {
            get
            {
                return Entity?.InvVoucher;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvVoucher, value))
                    {
                        Entity.InvVoucher = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvVoucher);
                }
            }
        }

       public string RecoveryType
        {
            get
            {
                return Entity?.RecoveryType;
            }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals on two strings compares their characters ordinally and
                    // case-sensitively, so replacing "abc" with "ABC" counts as a change and marks
                    // the model dirty.
                    if (!Object.Equals(Entity.RecoveryType, value))
                    {
                        Entity.RecoveryType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RecoveryType);
                }
            }
        }

       /// <summary>
       /// RecoveryCompanyId and RecoveryCompany are two independent entity fields. Setting the id
       /// leaves the name as it was and raises nothing for it, so keeping the pair consistent is up
       /// to the caller.
       /// </summary>
       public string RecoveryCompanyId
        {
            get
            {
                return Entity?.RecoveryCompanyId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RecoveryCompanyId, value))
                    {
                        Entity.RecoveryCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RecoveryCompanyId);
                }
            }
        }

       public string RecoveryCompany
        {
            get
            {
                return Entity?.RecoveryCompany;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RecoveryCompany, value))
                    {
                        Entity.RecoveryCompany = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RecoveryCompany);
                }
            }
        }

       public string SeafarerName
        {
            get
            {
                return Entity?.SeafarerName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SeafarerName, value))
                    {
                        Entity.SeafarerName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SeafarerName);
                }
            }
        }

       public string PCN
        {
            get
            {
                return Entity?.PCN;
            }
            set
            {
                if (Entity != null)
                {
                    // Whitespace counts in the comparison: "X1 " and "X1" differ, so assigning a
                    // trimmed value over a padded one writes it and marks the model dirty.
                    if (!Object.Equals(Entity.PCN, value))
                    {
                        Entity.PCN = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PCN);
                }
            }
        }

       /// <summary>
       /// Same pairing as the company fields: RecoveryAccount and RecoveryAccDesc are written and
       /// notified separately.
       /// </summary>
       public string RecoveryAccount
        {
            get
            {
                return Entity?.RecoveryAccount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RecoveryAccount, value))
                    {
                        Entity.RecoveryAccount = value;
                        // The dirty step runs after the write, so the entity already holds the new
                        // value when AddConditionalIsDirty is called.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RecoveryAccount);
                }
            }
        }

       public string RecoveryAccDesc
        {
            get
            {
                return Entity?.RecoveryAccDesc;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RecoveryAccDesc, value))
                    {
                        Entity.RecoveryAccDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RecoveryAccDesc);
                }
            }
        }

       /// <summary>
       /// RecoveryAction and ActionDescription are likewise unlinked; setting the action does not
       /// refresh the description.
       /// </summary>
       public string RecoveryAction
        {
            get
            {
                return Entity?.RecoveryAction;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RecoveryAction, value))
                    {
                        Entity.RecoveryAction = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RecoveryAction);
                }
            }
        }

       public string ActionDescription
        {
            get
            {
                return Entity?.ActionDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ActionDescription, value))
                    {
                        Entity.ActionDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActionDescription);
                }
            }
        }

       /// <summary>
       /// Any string is accepted here, including empty; no check against a list of currency codes
       /// happens in this setter.
       /// </summary>
       public string Currency
        {
            get
            {
                return Entity?.Currency;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Currency, value))
                    {
                        Entity.Currency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Currency);
                }
            }
        }

       /// <summary>
       /// CrewTypeId and CrewTypeDescription are separate fields; changing the id raises
       /// PropertyChanged for CrewTypeId only.
       /// </summary>
       public string CrewTypeId
        {
            get
            {
                return Entity?.CrewTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CrewTypeId, value))
                    {
                        Entity.CrewTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewTypeId);
                }
            }
        }

       public string CrewTypeDescription
        {
            get
            {
                return Entity?.CrewTypeDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CrewTypeDescription, value))
                    {
                        Entity.CrewTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewTypeDescription);
                }
            }
        }

       /// <summary>
       /// ServiceTypeId and ServiceTypeDescription follow the same rule as the crew type pair: no
       /// cross-update and no shared notification.
       /// </summary>
       public string ServiceTypeId
        {
            get
            {
                return Entity?.ServiceTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ServiceTypeId, value))
                    {
                        Entity.ServiceTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ServiceTypeId);
                }
            }
        }

       public string ServiceTypeDescription
        {
            get
            {
                return Entity?.ServiceTypeDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ServiceTypeDescription, value))
                    {
                        Entity.ServiceTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so each assignment from a binding
                    // produces exactly one notification for this name.
                    RaisePropertyChanged(() => ServiceTypeDescription);
                }
            }
        }
        #region [ Constructor ]

        /// <summary>
        /// Existing entities pass false as the third base argument, while the context-only chain
        /// builds a new entity and passes true. No validation rules are added in this class.
        /// </summary>
        public SeafarerRecoveryDuplicatesResponseViewModel(EvraTo.Framework.Common.Model.Finance.SeafarerRecoveryDuplicatesResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : this(entity, context, true)
            { }

        /// <summary>
        /// isStartMarkingDirty goes to the base unchanged as its fourth argument; the two-argument
        /// overload above always passes true.
        /// </summary>
        public SeafarerRecoveryDuplicatesResponseViewModel(EvraTo.Framework.Common.Model.Finance.SeafarerRecoveryDuplicatesResponse entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Chains to the next constructor with true, the same default the entity overloads use.
        /// </summary>
        public SeafarerRecoveryDuplicatesResponseViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : this(context, true)
            {  }

        /// <summary>
        /// A new empty response is created for each instance, so rows built this way never share an
        /// entity with one another.
        /// </summary>
        public SeafarerRecoveryDuplicatesResponseViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new EvraTo.Framework.Common.Model.Finance.SeafarerRecoveryDuplicatesResponse(), context, true, isStartMarkingDirty, true)
        { }

        /// <summary>
        /// Gives the base no entity and no context. If the base leaves Entity unset, every getter's
        /// ?. guard yields null and every setter drops its value.
        /// </summary>
        public SeafarerRecoveryDuplicatesResponseViewModel()
            : base()
        { }

        #endregion
       #region [ RelayCommands ]
        #endregion
        #region [ Private Methods ]
        #endregion
        #region [ Cleanup ]

        #endregion
    }
}
