/*
 * Wraps a BkStmtSideDetails entity so its five string fields can be bound and edited. Every
 * property reads through to Entity and returns null when there is no entity, and every setter does
 * nothing in that case. With an entity present, a setter writes the value, calls
 * AddConditionalIsDirty only when Object.Equals says the value changed, and raises the change
 * notification either way. The constructors differ in whether the caller supplies the entity or a
 * new one is created, and in the isStartMarkingDirty flag they forward.
 */
using System;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.AccountMaintenance
{
    /// <summary>
    /// View Model is created to work with BkStmtSideDetails
    /// </summary>
    public partial class BkStmtSideDetailsViewModel : BaseEntityWrapper<BkStmtSideDetails>{
        /// <summary>
        /// GET/SET the Voucher property on BkStmtSideDetails model.
        /// </summary>
        public string Voucher {
            get { return (Entity == null) ? default(string) : Entity.Voucher; }
            set { 
                // When Entity is null the value is dropped with no notification, and the getter
                // keeps returning null.
                if( Entity != null )
                {
                    if( !Object.Equals(Entity.Voucher, value) )
                    {
                        Entity.Voucher = value; 
                        AddConditionalIsDirty( ); 
                    }
                    // Fires after the dirty check even when nothing changed, so a view re-reads
                    // Voucher on every assignment.
                    RaisePropertyChanged( () => Voucher ); 
                }
            }
        }
        /// <summary>
        /// GET/SET the Currency property on BkStmtSideDetails model.
        /// </summary>
        public string Currency {
            get { return (Entity == null) ? default(string) : Entity.Currency; }
            set { 
                if( Entity != null )
                {
                    // String equality here is ordinal and case-sensitive. Changing "usd" to "USD"
                    // counts as a change and marks the model dirty, while reassigning the same
                    // text does not.
                    if( !Object.Equals(Entity.Currency, value) )
                    {
                        Entity.Currency = value; 
                        AddConditionalIsDirty( ); 
                    }
                    RaisePropertyChanged( () => Currency ); 
                }
            }
        }
        /// <summary>
        /// GET/SET the PayNoteNumber property on BkStmtSideDetails model.
        /// </summary>
        public string PayNoteNumber {
            get { return (Entity == null) ? default(string) : Entity.PayNoteNumber; }
            set { 
                if( Entity != null )
                {
                    if( !Object.Equals(Entity.PayNoteNumber, value) )
                    {
                        Entity.PayNoteNumber = value; 
                        AddConditionalIsDirty( ); 
                    }
                    RaisePropertyChanged( () => PayNoteNumber ); 
                }
            }
        }
        /// <summary>
        /// GET/SET the PayRunNumber property on BkStmtSideDetails model.
        /// </summary>
        public string PayRunNumber {
            get { return (Entity == null) ? default(string) : Entity.PayRunNumber; }
            set { 
                if( Entity != null )
                {
                    if( !Object.Equals(Entity.PayRunNumber, value) )
                    {
                        Entity.PayRunNumber = value; 
                        AddConditionalIsDirty( ); 
                    }
                    RaisePropertyChanged( () => PayRunNumber ); 
                }
            }
        }
        /// <summary>
        /// GET/SET the InvoiceId property on BkStmtSideDetails model.
        /// </summary>
        public string InvoiceId {
            get { return (Entity == null) ? default(string) : Entity.InvoiceId; }
            set { 
                if( Entity != null )
                {
                    // Assigning null over null, or "" over "", is not a change. Null and "" are
                    // treated as different, so assigning "" where null was stored marks the model
                    // dirty.
                    if( !Object.Equals(Entity.InvoiceId, value) )
                    {
                        Entity.InvoiceId = value; 
                        AddConditionalIsDirty( ); 
                    }
                    RaisePropertyChanged( () => InvoiceId ); 
                }
            }
        }
        /// <summary>
        /// This two-argument form defaults isStartMarkingDirty to true.
        /// </summary>
        public BkStmtSideDetailsViewModel( BkStmtSideDetails entity, INavigationContext context )
            : this( entity, context, true ) { }
         
        /// <summary>
        /// Uses the caller's entity as it is and passes false as the third base argument.
        /// </summary>
        public BkStmtSideDetailsViewModel( BkStmtSideDetails entity, INavigationContext context, bool isStartMarkingDirty )
            : base( entity, context,false, isStartMarkingDirty, true ) { }
        public BkStmtSideDetailsViewModel( INavigationContext context )
            : this( context, true ) { }
         
        /// <summary>
        /// Creates a new BkStmtSideDetails and passes true as the third base argument.
        /// </summary>
        public BkStmtSideDetailsViewModel( INavigationContext context, bool isStartMarkingDirty )
            : base( new BkStmtSideDetails( ), context, true, isStartMarkingDirty, true ) { }
        /// <summary>
        /// Passes nothing to the base type, which falls back on its own parameterless constructor.
        /// </summary>
        public BkStmtSideDetailsViewModel( ){}
    }

}
