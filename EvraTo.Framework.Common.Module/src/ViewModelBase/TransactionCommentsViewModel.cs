/*
 * Presents a TransactionComments entity to the UI: an IsDeleted flag, two non-nullable timestamps
 * and a nullable WorkAndRestStatus. Every property reads through to Entity, falling back to null
 * or default(DateTime) when none is attached. Each setter ignores writes in that case; otherwise
 * it stores the value, marks the wrapper dirty only when object.Equals sees a difference, and
 * always raises PropertyChanged.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class TransactionCommentsViewModel : BaseEntityWrapper<TransactionComments>
    {
        #region Property 

        /// <summary>
        /// Three-state flag: null, false and true are all distinct. Moving from null to false is
        /// recorded as a change.
        /// </summary>
        public Nullable<bool> IsDeleted
        {
            get
            {
                return Entity != null ? Entity.IsDeleted : null;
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
                    this.RaisePropertyChanged(() => this.IsDeleted);				
                }
            }
        }        
                        

        public System.DateTime UpdatedOn
        {
            get
            {
                // Without an entity this returns DateTime.MinValue, not null, because the type is
                // non-nullable.
                return Entity != null ? Entity.UpdatedOn : default(System.DateTime);
            }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality looks at ticks only. Two values that differ only in Kind
                    // are considered equal and are not written.
                    if (!object.Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.UpdatedOn);				
                }
            }
        }        
                        

        public System.DateTime TransactionDate
        {
            get
            {
                // Uses the same DateTime.MinValue fallback as UpdatedOn when no entity is
                // attached.
                return Entity != null ? Entity.TransactionDate : default(System.DateTime);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TransactionDate, value))
                    {
                        Entity.TransactionDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.TransactionDate);				
                }
            }
        }        
                        

        /// <summary>
        /// null means no status has been set. It is not a default enum member.
        /// </summary>
        public Nullable<WorkAndRestStatus> Status
        {
            get
            {
                return Entity != null ? Entity.Status : null;
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals on boxed enums compares both type and underlying value.
                    // Re-selecting the current status leaves the dirty state untouched.
                    if (!object.Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Status);				
                }
            }
        }        
                        
        #endregion
    }
}
