/*
 * Exposes a BankStatementTransactionDetailsResponse entity to bindings, together with view-only
 * state for reconciliation errors. DetailedDescription, BankStatementDetailedDescription and Btdid
 * write through to Entity in the same way: nothing happens when Entity is null, the model is
 * marked dirty only on a real change, and the notification fires on every assignment. IsError and
 * ReconcileErrorsList are kept in backing fields rather than on the entity. Assigning the list
 * keeps IsError in step with whether the list has entries. StrDetailedDescription is read-only and
 * is rebuilt by DescriptionMaker each time it is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.Operation;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.AccountMaintenance
{
    /// <summary>
    /// View Model is created to work with BankStatementTransactionDetailsResponse
    /// </summary>
    public partial class BankStatementTransactionDetailsResponseViewModel : BaseEntityWrapper<BankStatementTransactionDetailsResponse>{
        /// <summary>
        /// GET/SET the DetailedDescription property on BankStatementTransactionDetails model.
        /// </summary>
        public string DetailedDescription {
            get { return (Entity == null) ? default(string) : Entity.DetailedDescription; }
            set { 
                if( Entity != null )
                {
                    if( !Object.Equals(Entity.DetailedDescription, value) )
                    {
                        Entity.DetailedDescription = value; 
                        AddConditionalIsDirty( ); 
                    }
                    RaisePropertyChanged( () => DetailedDescription ); 
                }
            }
        }

        /// <summary>
        /// GET/SET the BankStatementDetailedDescription property on BankStatementTransactionDetails model.
        /// </summary>
        public BankStatementDetailedDescription BankStatementDetailedDescription
        {
            get { return (Entity == null) ? default(BankStatementDetailedDescription) : Entity.BankStatementDetailedDescription; }
            set
            {
                if (Entity != null)
                {
                    // Compared with Object.Equals, so whether an equal-looking new instance counts
                    // as a change depends on how BankStatementDetailedDescription defines Equals.
                    if (!Object.Equals(Entity.BankStatementDetailedDescription, value))
                    {
                        Entity.BankStatementDetailedDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BankStatementDetailedDescription);
                }
            }
        }

        /// <summary>
        /// Prepare the string 
        /// </summary>
        public string StrDetailedDescription
        {
            // There is no backing field: DescriptionMaker runs on every read, so the result is
            // recomputed rather than cached.
            get { return DescriptionMaker(); }
        }
        /// <summary>
        /// GET/SET the Btdid property on BankStatementTransactionDetails model.
        /// </summary>
        public string Btdid {
            get { return (Entity == null) ? default(string) : Entity.Btdid; }
            set { 
                if( Entity != null )
                {
                    if( !Object.Equals(Entity.Btdid, value) )
                    {
                        Entity.Btdid = value; 
                        AddConditionalIsDirty( ); 
                    }
                    RaisePropertyChanged( () => Btdid ); 
                }
            }
        }
        /// <summary>
        /// Date Formatting.
        /// </summary>
        public DateTime FormattedDate { get; set; }

        /// <summary>
        /// Calculates whether the reconciled bank reference has any error or not
        /// </summary>
        public bool IsError {
            get { return _isError; }
            // Normally assigned through ReconcileErrorsList, but it can also be set directly,
            // which leaves it out of step with the list.
            set { Set( () => IsError, ref _isError, value ); }
        }


        /// <summary>
        /// GET/SET a collection of ReconcileErrors.
        /// </summary>
        public List<String> ReconcileErrorsList {
            get { return _reconcileErrorsList; }
            // IsError is recomputed only when Set reports true. A list with two messages yields
            // true, while null or an empty list yields false.
            set { if( Set( () => ReconcileErrorsList, ref _reconcileErrorsList, value ) ) IsError = value != null && value.Any( ); }
        }
        /// <summary>
        /// Chains to a three-argument overload with isStartMarkingDirty true, wrapping the given
        /// entity.
        /// </summary>
        public BankStatementTransactionDetailsResponseViewModel( BankStatementTransactionDetailsResponse entity, INavigationContext context )
            : this( entity, context, true ) { }
        public BankStatementTransactionDetailsResponseViewModel( INavigationContext context )
            : this( context, true ) { }
         
        /// <summary>
        /// Creates a fresh, empty response entity and passes true as the third base argument.
        /// </summary>
        public BankStatementTransactionDetailsResponseViewModel( INavigationContext context, bool isStartMarkingDirty )
            : base( new BankStatementTransactionDetailsResponse( ), context, true, isStartMarkingDirty, true ) { }
        /// <summary>
        /// Passes no arguments to the base type.
        /// </summary>
        public BankStatementTransactionDetailsResponseViewModel( ){}


    }

}
