/*
 * Makes a GeneralLedgerSplitDetailEntity bindable, covering its scalar columns, its related
 * GeneralLedgerTransaction and its ByPassAutoAuditing flag. Getters fall back to null, false,
 * DateTime.MinValue or Guid.Empty when no entity is attached. Setters ignore input in that case.
 * Otherwise they write and call AddConditionalIsDirty only when object.Equals sees a difference,
 * and they raise a change notification on every assignment. Each property touches only its own
 * entity member.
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

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Unlike the two payment wrappers, this one wraps an LLBLGen entity class and so also carries
    /// a related entity reference.
    /// </summary>
    public class GeneralLedgerSplitDetailEntityViewModel : BaseEntityWrapper<GeneralLedgerSplitDetailEntity>
    {
        public string GltId
        {
            get { return Entity != null ? Entity.GltId : null; }
            set
            {
                if (Entity != null)
                {
                    // Ordinal comparison: only an exact string difference triggers the write and
                    // AddConditionalIsDirty.
                    if (!object.Equals(Entity.GltId, value))
                    {
                        Entity.GltId = value;
                        AddConditionalIsDirty();
                        
                    }

                    RaisePropertyChanged(() => GltId);
                }
            }
        }
        public string GsdCalcMethod
        {
            get { return Entity != null ? Entity.GsdCalcMethod : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GsdCalcMethod, value))
                    {
                        Entity.GsdCalcMethod = value;
                        AddConditionalIsDirty();
                        
                    }

                    RaisePropertyChanged(() => GsdCalcMethod);
                }
            }
        }
        public DateTime? GsdEndDate
        {
            get { return Entity != null ? Entity.GsdEndDate : null; }
            set
            {
                if (Entity != null)
                {
                    // A null end date over a stored null is no change, and equal ticks are equal
                    // even if their Kind differs.
                    if (!object.Equals(Entity.GsdEndDate, value))
                    {
                        Entity.GsdEndDate = value;
                        AddConditionalIsDirty();
                        
                    }

                    RaisePropertyChanged(() => GsdEndDate);
                }
            }
        }
        public string GsdId
        {
            get { return Entity != null ? Entity.GsdId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GsdId, value))
                    {
                        Entity.GsdId = value;
                        AddConditionalIsDirty();
                        
                    }

                    RaisePropertyChanged(() => GsdId);
                }
            }
        }
        public DateTime? GsdStartDate
        {
            get { return Entity != null ? Entity.GsdStartDate : null; }
            set
            {
                if (Entity != null)
                {
                    // Start and end dates are compared and written separately; neither setter
                    // reads the other date.
                    if (!object.Equals(Entity.GsdStartDate, value))
                    {
                        Entity.GsdStartDate = value;
                        AddConditionalIsDirty();
                        
                    }

                    RaisePropertyChanged(() => GsdStartDate);
                }
            }
        }
        public string GsdType
        {
            get { return Entity != null ? Entity.GsdType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GsdType, value))
                    {
                        Entity.GsdType = value;
                        AddConditionalIsDirty();
                        
                    }

                    RaisePropertyChanged(() => GsdType);
                }
            }
        }
        public string GsdUpdatedBy
        {
            get { return Entity != null ? Entity.GsdUpdatedBy : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GsdUpdatedBy, value))
                    {
                        Entity.GsdUpdatedBy = value;
                        AddConditionalIsDirty();
                        
                    }

                    RaisePropertyChanged(() => GsdUpdatedBy);
                }
            }
        }
        public DateTime GsdUpdatedOn
        {
            // Non-nullable, so an absent entity reads as DateTime.MinValue rather than null.
            get { return Entity != null ? Entity.GsdUpdatedOn : DateTime.MinValue; }
            set
            {
                if (Entity != null)
                {
                    // Equality uses ticks only, so assigning the same instant with a different
                    // Kind is not written.
                    if (!object.Equals(Entity.GsdUpdatedOn, value))
                    {
                        Entity.GsdUpdatedOn = value;
                        AddConditionalIsDirty();
                        
                    }

                    RaisePropertyChanged(() => GsdUpdatedOn);
                }
            }
        }
        public Guid Rowguid
        {
            // Reads Guid.Empty when no entity is attached, which looks the same as an entity
            // holding an empty Guid.
            get { return Entity != null ? Entity.Rowguid : Guid.Empty; }
            set
            {
                if (Entity != null)
                {
                    // Guids compare by value, so a new Guid instance with the same bits is no
                    // change.
                    if (!object.Equals(Entity.Rowguid, value))
                    {
                        Entity.Rowguid = value;
                        AddConditionalIsDirty();
                        
                    }

                    RaisePropertyChanged(() => Rowguid);
                }
            }
        }
        public GeneralLedgerTransactionEntity GeneralLedgerTransaction
        {
            get { return Entity != null ? Entity.GeneralLedgerTransaction : null; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals returns true for the same reference and otherwise defers to
                    // the entity's own Equals, so reassigning the current instance only raises the
                    // notification.
                    if (!object.Equals(Entity.GeneralLedgerTransaction, value))
                    {
                        Entity.GeneralLedgerTransaction = value;
                        AddConditionalIsDirty();
                        
                    }

                    RaisePropertyChanged(() => GeneralLedgerTransaction);
                }
            }
        }
        public bool ByPassAutoAuditing
        {
            // Reads false when no entity is attached.
            get { return Entity != null ? Entity.ByPassAutoAuditing : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ByPassAutoAuditing, value))
                    {
                        Entity.ByPassAutoAuditing = value;
                        AddConditionalIsDirty();
                        
                    }

                    // Notified on every assignment while an entity is present, like every other
                    // property here.
                    RaisePropertyChanged(() => ByPassAutoAuditing);
                }
            }
        }
    }
}
