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
    public class BankStatementTransactionDetailsResponseViewModel : BaseEntityWrapper<BankStatementTransactionDetailsResponse>{
        /// <summary>
        /// IsError is kept in step with _reconcileErrorsList by the ReconcileErrorsList setter;
        /// nothing else in this class writes it.
        /// </summary>
        bool _isError;
        List<string> _reconcileErrorsList;
        /// <summary>
        /// GET/SET the Date property on BankStatementTransactionDetails model.
        /// </summary>
        public DateTime? Date {
            // Every wrapped property follows one pattern. With no model attached, reads give the
            // type default and writes are ignored. A write marks the record dirty only when
            // Object.Equals sees a different value, but PropertyChanged is raised even when the
            // value is equal.
            get { return (Entity == null) ? default(DateTime?) : Entity.Date; }
            set { 
                if( Entity != null )
                {
                    if( !Object.Equals(Entity.Date, value) )
                    {
                        Entity.Date = value; 
                        AddConditionalIsDirty( ); 
                    }
                    RaisePropertyChanged( () => Date ); 
                }
            }
        }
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
            // Rebuilt from BankStatementDetailedDescription on every read. Each read may also
            // rewrite that description's ValueDate (see DescriptionMaker).
            get { return DescriptionMaker(); }
        }


        /// <summary>
        /// GET/SET the Debit property on BankStatementTransactionDetails model.
        /// </summary>
        public decimal? Debit {
            get { return (Entity == null) ? default(decimal?) : Entity.Debit; }
            set { 
                if( Entity != null )
                {
                    if( !Object.Equals(Entity.Debit, value) )
                    {
                        Entity.Debit = value; 
                        AddConditionalIsDirty( ); 
                    }
                    RaisePropertyChanged( () => Debit ); 
                }
            }
        }
        /// <summary>
        /// GET/SET the Credit property on BankStatementTransactionDetails model.
        /// </summary>
        public decimal? Credit {
            get { return (Entity == null) ? default(decimal?) : Entity.Credit; }
            set { 
                if( Entity != null )
                {
                    if( !Object.Equals(Entity.Credit, value) )
                    {
                        Entity.Credit = value; 
                        AddConditionalIsDirty( ); 
                    }
                    RaisePropertyChanged( () => Credit ); 
                }
            }
        }
        /// <summary>
        /// GET/SET the ClosingBalance property on BankStatementTransactionDetails model.
        /// </summary>
        public decimal? ClosingBalance {
            get { return (Entity == null) ? default(decimal?) : Entity.ClosingBalance; }
            set { 
                if( Entity != null )
                {
                    if( !Object.Equals(Entity.ClosingBalance, value) )
                    {
                        Entity.ClosingBalance = value; 
                        AddConditionalIsDirty( ); 
                    }
                    RaisePropertyChanged( () => ClosingBalance ); 
                }
            }
        }
        /// <summary>
        /// GET/SET the IsReconcilable property on BankStatementTransactionDetails model.
        /// </summary>
        public bool? IsReconcilable {
            get { return (Entity == null) ? default(bool?) : Entity.IsReconcilable; }
            set { 
                if( Entity != null )
                {
                    if( !Object.Equals(Entity.IsReconcilable, value) )
                    {
                        Entity.IsReconcilable = value; 
                        AddConditionalIsDirty( ); 
                    }
                    RaisePropertyChanged( () => IsReconcilable ); 
                }
            }
        }
        /// <summary>
        /// GET/SET the IsContainsInvoice property on BankStatementTransactionDetails model.
        /// </summary>
        public bool? IsContainsInvoice {
            get { return (Entity == null) ? default(bool?) : Entity.IsContainsInvoice; }
            set { 
                if( Entity != null )
                {
                    if( !Object.Equals(Entity.IsContainsInvoice, value) )
                    {
                        Entity.IsContainsInvoice = value; 
                        AddConditionalIsDirty( ); 
                    }
                    RaisePropertyChanged( () => IsContainsInvoice ); 
                }
            }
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
            // Set raises PropertyChanged only when the flag actually changes.
            set { Set( () => IsError, ref _isError, value ); }
        }


        /// <summary>
        /// GET/SET a collection of ReconcileErrors.
        /// </summary>
        public List<String> ReconcileErrorsList {
            get { return _reconcileErrorsList; }
            // IsError is recomputed only when Set reports a change. A null or empty list gives
            // false, and one or more entries give true.
            set { if( Set( () => ReconcileErrorsList, ref _reconcileErrorsList, value ) ) IsError = value != null && value.Any( ); }
        }
        /// <summary>
        /// Gets the reconcile errors list.
        /// </summary>
        public string ReconcileErrors
        {
            get
            {
                // With no model attached this is an empty string. With a model it passes the
                // stored value through, which may be null.
                return Entity != null ? Entity.ReconcileErrors : string.Empty;
            }

        }
        public BankStatementTransactionDetailsResponseViewModel( BankStatementTransactionDetailsResponse entity, INavigationContext context )
            : this( entity, context, true ) { }
         
        public BankStatementTransactionDetailsResponseViewModel( BankStatementTransactionDetailsResponse entity, INavigationContext context, bool isStartMarkingDirty )
            : base( entity, context,false, isStartMarkingDirty, true ) 
        {
            // The list is built from the model's text once, at construction. Splitting on '\n' and
            // then trimming strips the '\r' of CRLF text and drops blank lines, so "A\r\n\r\nB"
            // becomes ["A", "B"] and IsError becomes true. Later changes to the model's
            // ReconcileErrors are not re-read.
            if (!string.IsNullOrWhiteSpace(ReconcileErrors))
            {
                /*To remove the \r and white spaces.*/
                ReconcileErrorsList = ReconcileErrors.Split('\n').Select(x => x.Trim()).Where(x => !string.IsNullOrWhiteSpace(x)).ToList();
            }
            else
            {
                // An empty list rather than null, so bindings get a collection and IsError is
                // false.
                ReconcileErrorsList = new List<string>();
            }
        }
        public BankStatementTransactionDetailsResponseViewModel( INavigationContext context )
            : this( context, true ) { }
         
        /// <summary>
        /// This path and the parameterless constructor never set ReconcileErrorsList, so it stays
        /// null and IsError stays false.
        /// </summary>
        public BankStatementTransactionDetailsResponseViewModel( INavigationContext context, bool isStartMarkingDirty )
            : base( new BankStatementTransactionDetailsResponse( ), context, true, isStartMarkingDirty, true ) { }
        public BankStatementTransactionDetailsResponseViewModel( ){}


        /// <summary>
        /// Joins the non-blank statement fields as "Label: value" segments in a fixed order: FTC,
        /// FTD, Your Ref, Ref, Inv No, Value Date, Beneficiary, BI, BO, OA, AB, BN, VSGL00. Every
        /// segment ends with a tab, including the last one. For example, FTC "X" and Ref "Y" give
        /// "FTC: X\tRef: Y\t". The result is an empty string when there is no model or no detailed
        /// description.
        /// </summary>
        private string DescriptionMaker()
        {
            string Detaileddescription = string.Empty;


            if (Entity != null && Entity.BankStatementDetailedDescription != null)
            {
                BankStatementDetailedDescription obj = Entity.BankStatementDetailedDescription;
                /*FTC: , FTD: , ValueDate: , Beneficiary: , BI: , BO: , OA: , AB: , BN: , VSGL00: , Ref: , InvNo: , Your Ref: 
                 * need to include all of these details in MT101*/

                if (!string.IsNullOrWhiteSpace(obj.FTC))
                {
                    Detaileddescription += "FTC: " + obj.FTC + "\t";
                }
                if (!string.IsNullOrWhiteSpace(obj.FTD))
                {
                    Detaileddescription += "FTD: " + obj.FTD + "\t";
                }
                if (!string.IsNullOrWhiteSpace(obj.YourRef))
                {
                    Detaileddescription += "Your Ref: " + obj.YourRef + "\t";
                }
                if (!string.IsNullOrWhiteSpace(obj.Ref))
                {
                    Detaileddescription += "Ref: " + obj.Ref + "\t";
                }
                if (!string.IsNullOrWhiteSpace(obj.InvNo))
                {
                    Detaileddescription += "Inv No: " + obj.InvNo + "\t";
                }
                // The value date is tried as yyMMdd first, then as dd-MM-yyyy, and either form is
                // shown as dd MMM yyyy. So "240927" and "27-09-2024" both become "27 Sep 2024". A
                // null provider means the current culture, which also supplies the month name.
                if (!string.IsNullOrWhiteSpace(obj.ValueDate))
                {
                    string format = "yyMMdd"; // Format for "240927" (yyMMdd)
                    string format2 = "dd-MM-yyyy"; // Format for "27-09-2024" (dd-MM-yyyy)

                    DateTime result;
                    /*For Swift Parsed Date. (yyMMdd)*/
                    if (DateTime.TryParseExact(obj.ValueDate.ToString(), format, null, System.Globalization.DateTimeStyles.None, out result))
                    {
                        string formattedDate = result.ToString("dd MMM yyyy");
                        // The reformatted date is written back into the model. Later calls find
                        // "27 Sep 2024", which matches neither format, so it passes through the
                        // last branch unchanged.
                        obj.ValueDate = formattedDate;
                        Detaileddescription += "Value Date: " + obj.ValueDate + "\t";
                    }
                    /*For Excel Parsed Date (dd-MM-yyyy)*/
                    else if (DateTime.TryParseExact(obj.ValueDate.ToString(), format2, null, System.Globalization.DateTimeStyles.None, out result))
                    {
                        /*To convert value Date in DD MMM YYYY format*/
                        string formattedDate = result.ToString("dd MMM yyyy");
                        obj.ValueDate = formattedDate;
                        Detaileddescription += "Value Date: " + obj.ValueDate + "\t";
                    }
                    else
                    {
                        // A value in any other form is shown exactly as stored.
                        Detaileddescription += "Value Date: " + obj.ValueDate + "\t";
                    }
                }
                if (!string.IsNullOrWhiteSpace(obj.Beneficiary))
                {
                    Detaileddescription += "Beneficiary: " + obj.Beneficiary + "\t";
                }
                if (!string.IsNullOrWhiteSpace(obj.BI))
                {
                    Detaileddescription += "BI: " + obj.BI + "\t";
                }
                if (!string.IsNullOrWhiteSpace(obj.BO))
                {
                    Detaileddescription += "BO: " + obj.BO + "\t";
                }
                if (!string.IsNullOrWhiteSpace(obj.OA))
                {
                    Detaileddescription += "OA: " + obj.OA + "\t";
                }
                if (!string.IsNullOrWhiteSpace(obj.AB))
                {
                    Detaileddescription += "AB: " + obj.AB + "\t";
                }
                if (!string.IsNullOrWhiteSpace(obj.BN))
                {
                    Detaileddescription += "BN: " + obj.BN + "\t";
                }
                if (!string.IsNullOrWhiteSpace(obj.VSGL00))
                {
                    Detaileddescription += "VSGL00: " + obj.VSGL00 + "\t";
                }

            }
           
            return Detaileddescription;
        }


    }

}
