/*
 * Wraps an ElectronicPaymentRequest so that three of its fields can be bound. Each follows the
 * same pattern: it reads null without an entity, ignores writes without an entity, writes and
 * calls AddConditionalIsDirty only on a real change, and notifies on every write while an entity
 * is present.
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
    public class ElectronicPaymentRequestViewModel : BaseEntityWrapper<ElectronicPaymentRequest>
    {
        public string AccountingCompanyId
        {
            get { return Entity != null ? Entity.AccountingCompanyId : null; }
            set
            {
                // Without an entity the assignment is silently discarded and nothing is notified.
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
        public string PayRunNumber
        {
            get { return Entity != null ? Entity.PayRunNumber : null; }
            set
            {
                if (Entity != null)
                {
                    // Ordinal string comparison: "A1" over "a1" counts as a change and is written.
                    if (!object.Equals(Entity.PayRunNumber, value))
                    {
                        Entity.PayRunNumber = value;
                        AddConditionalIsDirty();
                        
                    }

                    RaisePropertyChanged(() => PayRunNumber);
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

                    // Raised even for an unchanged value, so repeated identical assignments still
                    // refresh bindings.
                    RaisePropertyChanged(() => InhKidNumber);
                }
            }
        }
    }
}
