/*
 * Exposes the fields of a wrapped ConfirmPaymentResponse as bindable properties that read from and
 * write to the Entity held by BaseEntityWrapper. Every getter returns a type default when no
 * entity is attached, and every setter then does nothing at all. With an entity present, a setter
 * writes only when object.Equals reports a different value and calls AddConditionalIsDirty only on
 * such a write. It raises a change notification whether or not the value changed. The properties
 * share only that one Entity, so they can be set in any order.
 */
using System;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using EvraTo.DataServices.ShipSure.DAL.FactoryClasses;
using SD.LLBLGen.Pro.ORMSupportClasses;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.Expressions.Functions;
using Telerik.Windows.Controls.TreeView;
using EvraTo.Contracts.Custom.Accounts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// The type argument fixes Entity as a ConfirmPaymentResponse, so each property below maps
    /// straight onto the entity member of the same name.
    /// </summary>
    public class ConfirmPaymentResponseViewModel : BaseEntityWrapper<ConfirmPaymentResponse>
    {
        public string PayeeId
        {
            // Returns null both when no entity is attached and when the entity holds null, so
            // callers cannot tell the two apart from this value.
            get { return Entity != null ? Entity.PayeeId : null; }
            set
            {
                // With no entity the assigned value is dropped and no notification is raised, so a
                // value bound before the entity is attached is lost rather than queued.
                if (Entity != null)
                {
                    // String comparison here is ordinal and case-sensitive, and null differs from
                    // an empty string: clearing a field from null to "" counts as a change, writes
                    // "" and calls AddConditionalIsDirty.
                    if (!object.Equals(Entity.PayeeId, value))
                    {
                        Entity.PayeeId = value;
                        AddConditionalIsDirty();
                        
                    }

                    // Raised even when the value was equal and nothing was written, so bound
                    // controls re-read the property on every assignment; the lambda supplies the
                    // property name instead of a literal string.
                    RaisePropertyChanged(() => PayeeId);
                }
            }
        }
        public string PayrunNumber
        {
            get { return Entity != null ? Entity.PayrunNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayrunNumber, value))
                    {
                        Entity.PayrunNumber = value;
                        AddConditionalIsDirty();
                        
                    }

                    RaisePropertyChanged(() => PayrunNumber);
                }
            }
        }
        public string BankName
        {
            get { return Entity != null ? Entity.BankName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BankName, value))
                    {
                        Entity.BankName = value;
                        AddConditionalIsDirty();
                        
                    }

                    RaisePropertyChanged(() => BankName);
                }
            }
        }
        public decimal InvoiceRate
        {
            // Gives 0 when no entity is attached, which looks the same as a stored zero rate.
            get { return Entity != null ? Entity.InvoiceRate : 0; }
            set
            {
                if (Entity != null)
                {
                    // Boxed decimals compare by numeric value and ignore scale: assigning 1.50
                    // over a stored 1.5 counts as equal, so the entity keeps 1.5 and
                    // AddConditionalIsDirty is not called.
                    if (!object.Equals(Entity.InvoiceRate, value))
                    {
                        Entity.InvoiceRate = value;
                        AddConditionalIsDirty();
                        
                    }

                    RaisePropertyChanged(() => InvoiceRate);
                }
            }
        }
        public decimal BankRate
        {
            get { return Entity != null ? Entity.BankRate : 0; }
            set
            {
                if (Entity != null)
                {
                    // Same numeric comparison as InvoiceRate: a rate that differs only in trailing
                    // zeros is not written.
                    if (!object.Equals(Entity.BankRate, value))
                    {
                        Entity.BankRate = value;
                        AddConditionalIsDirty();
                        
                    }

                    RaisePropertyChanged(() => BankRate);
                }
            }
        }
        public string BankCurrency
        {
            get { return Entity != null ? Entity.BankCurrency : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BankCurrency, value))
                    {
                        Entity.BankCurrency = value;
                        AddConditionalIsDirty();
                        
                    }

                    RaisePropertyChanged(() => BankCurrency);
                }
            }
        }
        public string BankAccountNumber
        {
            get { return Entity != null ? Entity.BankAccountNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BankAccountNumber, value))
                    {
                        Entity.BankAccountNumber = value;
                        AddConditionalIsDirty();
                        
                    }

                    RaisePropertyChanged(() => BankAccountNumber);
                }
            }
        }
        public DateTime? InhDatePaymentSelected
        {
            // The nullable type lets null pass through unchanged when no entity is attached.
            get { return Entity != null ? Entity.InhDatePaymentSelected : null; }
            set
            {
                if (Entity != null)
                {
                    // A null DateTime? boxes to null, so null over null is no change; two
                    // DateTimes with equal ticks are equal even if their Kind differs, so changing
                    // only Kind is not written.
                    if (!object.Equals(Entity.InhDatePaymentSelected, value))
                    {
                        Entity.InhDatePaymentSelected = value;
                        AddConditionalIsDirty();
                        
                    }

                    RaisePropertyChanged(() => InhDatePaymentSelected);
                }
            }
        }
        public string VesselName
        {
            get { return Entity != null ? Entity.VesselName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                        
                    }

                    RaisePropertyChanged(() => VesselName);
                }
            }
        }
        public string PayNoteNumber
        {
            get { return Entity != null ? Entity.PayNoteNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayNoteNumber, value))
                    {
                        Entity.PayNoteNumber = value;
                        AddConditionalIsDirty();
                        
                    }

                    RaisePropertyChanged(() => PayNoteNumber);
                }
            }
        }
        public string InvCurId
        {
            get { return Entity != null ? Entity.InvCurId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvCurId, value))
                    {
                        Entity.InvCurId = value;
                        AddConditionalIsDirty();
                        
                    }

                    RaisePropertyChanged(() => InvCurId);
                }
            }
        }
        public string InhKidNumber
        {
            get { return Entity != null ? Entity.InhKidNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InhKidNumber, value))
                    {
                        Entity.InhKidNumber = value;
                        AddConditionalIsDirty();
                        
                    }

                    RaisePropertyChanged(() => InhKidNumber);
                }
            }
        }
        public bool IsInvLock
        {
            // Reads false when no entity is attached, the same as an unlocked entity.
            get { return Entity != null ? Entity.IsInvLock : false; }
            set
            {
                if (Entity != null)
                {
                    // Assigning the flag's current value skips AddConditionalIsDirty but still
                    // reaches the notification below.
                    if (!object.Equals(Entity.IsInvLock, value))
                    {
                        Entity.IsInvLock = value;
                        AddConditionalIsDirty();
                        
                    }

                    RaisePropertyChanged(() => IsInvLock);
                }
            }
        }
    }
}
