/*
 * Serves ledger screens with fixed, in-memory data in place of service calls: lists of companies,
 * accounts, voucher summaries, sales ledger rows, memo types and recipient contacts are built
 * fresh on each call. Some members return plain lists, others return tasks, so callers can await
 * them the same way they would await a remote call. Notes and memos are the only state that lasts
 * between calls. UpdateLedgerNotes writes into the static _ledgerNotes instance that
 * GetLedgerNotes later returns, and SaveMemoLedgerNote hands memos to LedgerCustomEntity, whose
 * MemoList is what GetMemos returns. VesselAccountingCompany derives a KPI value from its Status
 * text whenever that text is assigned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Ledger.ViewModel.Data;
using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Ledger.ViewModel.Start.EntitySalesLedger;

namespace EvraTo.Framework.Ledger.Model
{
    /// <summary>
    /// Static members only supply data; nothing here reads a database, and every list except the
    /// notes and memo state is rebuilt on each call, so a caller may change what it receives
    /// without affecting later calls.
    /// </summary>
    public class Randomizer
    {
        /// <summary>
        /// Builds a new one-element list on each call, holding a LedgerCustomEntity in whatever
        /// state its parameterless constructor leaves it.
        /// </summary>
        public static List<LedgerCustomEntity> GetVesselAccountingCompanyLedgerList()
        {
            return new List<LedgerCustomEntity>()
            {
                new LedgerCustomEntity(),
            };
        }

        /// <summary>
        /// Each entry sets Status in its object initializer, so the Status setter also fills
        /// FillBrushForStatus: the "Pending" rows get KPI.Uncompleted and the "Awaiting Approval"
        /// rows get KPI.Loss. No entry here reaches the OnTarget branch. A new array is created per
        /// call.
        /// </summary>
        public static IEnumerable<VesselAccountingCompany> GetVesselAccountingCompanyList()
        {
            return new[]
            {
                new VesselAccountingCompany {CoyID = "1334", ShortName = "ALPHA SHIPPING CO. LTD., CYPRU", Status = "Pending", ManagementType = "C", ManagementTypeFull = "Crew Management"},
                new VesselAccountingCompany {CoyID = "2746", ShortName = "BETA MARITIME CO. LTD.,", Status = "Pending", ManagementType = "T", ManagementTypeFull = "Technical Management"},
                new VesselAccountingCompany {CoyID = "4289", ShortName = "GAMMA MARITIME CO. LTD., C", Status = "Awaiting Approval", ManagementType = "O", ManagementTypeFull = "Other"},
                new VesselAccountingCompany {CoyID = "2747", ShortName = "DELTA SHIPPING CO. LT", Status = "Awaiting Approval", ManagementType = "T", ManagementTypeFull = "Technical Management"},
                new VesselAccountingCompany {CoyID = "C001", ShortName = "EPSILON MARITIME CO. LTD.,", Status = "Awaiting Approval", ManagementType = "C", ManagementTypeFull = "Crew Management"}
            };
        }

        /// <summary>
        /// Both entries read DateTime.UtcNow and DateTime.Now at the moment the array is built, so
        /// the timestamps describe the time of the call rather than fixed values. The two clocks
        /// are read separately for each property, so their readings can differ slightly.
        /// </summary>
        public static IEnumerable<LedgerLog> GetVoucherLogList()
        {
            return new[]
            {
                new LedgerLog {UtcTime = DateTime.UtcNow, LocalTime = DateTime.Now, Action = "Edited", EventList = "Currency Change from GBP to USD", UserName = "Tom Reed", UserRole = "Accountant"},
                new LedgerLog {UtcTime = DateTime.UtcNow, LocalTime = DateTime.Now, Action = "Created", EventList = "Voucher approved", UserName = "Anna Grey", UserRole = "Senior Accountant"}
            };
        }

        /// <summary>
        /// Shared by every caller for the life of the process. It is the single notes object that
        /// UpdateLedgerNotes changes and GetLedgerNotes returns, whatever entity the caller passes.
        /// </summary>
        private static LedgerNotes _ledgerNotes = new LedgerNotes();

        /// <summary>
        /// Synchronous work happens before the task is created. The stored notes and the static
        /// LedgerNotes.Notes are updated as soon as the method is called, and a null entity throws
        /// here instead of faulting the returned task.
        /// </summary>
        public static Task<UpdateResponse<LedgerNotes>> UpdateLedgerNotes(LedgerNotes entity)
        {
            // Only VoucherNotes is copied into the shared instance. Other properties of the
            // incoming entity are not carried over, and the stored object keeps its own identity.
            _ledgerNotes.VoucherNotes = entity.VoucherNotes;
            UpdateResponse<LedgerNotes> notes = new UpdateResponse<LedgerNotes>();
            // The response carries the caller's own object, not the shared _ledgerNotes, so later
            // changes the caller makes to it are not reflected in what GetLedgerNotes returns.
            notes.Result = entity;
            // Sets a static Notes member on the LedgerNotes type as well, so the text also becomes
            // visible through the type itself, apart from any instance.
            LedgerNotes.Notes = entity.VoucherNotes;
            // The response is fully built before Task.Run. The pool thread only hands it back, so
            // awaiting the task completes with the same object.
            return Task.Run(() => notes);
        }

        /// <summary>
        /// The entity argument does not take part in the lookup. Every call yields the one shared
        /// notes object, whose VoucherNotes holds the text from the most recent UpdateLedgerNotes
        /// call, or the constructor's value if none has run.
        /// </summary>
        public static Task<LedgerNotes> GetLedgerNotes(LedgerCustomEntity entity)
        {
            // The lambda reads the static field when the task runs, not when GetLedgerNotes is
            // called, so an update made between the two is what the caller sees.
            return Task.Run(() => _ledgerNotes);
        }


        /// <summary>
        /// Returns whatever LedgerCustomEntity.MemoList refers to at the moment the task runs.
        /// Memos passed to SaveMemoLedgerNote go through LedgerCustomEntity.AddMemoToList on that
        /// same type.
        /// </summary>
        public static Task<List<GeneralLedgerMemoMainViewModel>> GetMemos()
        {
            return Task.Run(() => LedgerCustomEntity.MemoList);
        }

        /// <summary>
        /// The two entries are created inside the task, so their MntUpdatedOn values are the local
        /// time at which the task executes.
        /// </summary>
        public static Task<List<MemoNoteTypeEntity>> GetMemoNoteTypeList()
        {
            return Task.Run(() => new List<MemoNoteTypeEntity>()
            {
                new MemoNoteTypeEntity() { MntId = "T1001", MntUpdatedOn = DateTime.Now, MntName = "Urgent" },
                new MemoNoteTypeEntity() { MntId = "T1002", MntUpdatedOn = DateTime.Now, MntName = "Important" }
            });
        }

        /// <summary>
        /// Resolves a recipient role to fixed contact fields. Each of the four handled roles fills
        /// the first name, last name, email and fax; the object is created fresh on every call.
        /// </summary>
        public static Task<MemoRecipientDetails> GetMemoRecipientDetails(EvraTo.Framework.Ledger.ViewModel.Data.Enumerations.LedgerReceipients recipient)
        {
            MemoRecipientDetails details = new MemoRecipientDetails();
            // There is no default branch. Any other enum value, including an undefined numeric
            // value cast to the enum, returns a MemoRecipientDetails in its freshly constructed
            // state.
            switch (recipient)
            {
                case Framework.Ledger.ViewModel.Data.Enumerations.LedgerReceipients.FleetManager:
                    details.FirstName = "Daniel";
                    details.LastName = "Morgan";
                    details.Email = "daniel.morgan@mail.example";
                    details.Fax = "555 0100 01";
                    break;
                case Framework.Ledger.ViewModel.Data.Enumerations.LedgerReceipients.TechnicalController:
                    details.FirstName = "Sarah";
                    details.LastName = "Collins";
                    details.Email = "sarah.collins@mail.example";
                    details.Fax = "555 0100 02";
                    break;
                case Framework.Ledger.ViewModel.Data.Enumerations.LedgerReceipients.CrewingContact:
                    details.FirstName = "Peter";
                    details.LastName = "Hughes";
                    details.Email = "peter.hughes@mail.example";
                    details.Fax = "555 0100 03";
                    break;
                case Framework.Ledger.ViewModel.Data.Enumerations.LedgerReceipients.PurchasingContact:
                    details.FirstName = "Laura";
                    details.LastName = "Bennett";
                    details.Email = "laura.bennett@mail.example";
                    details.Fax = "555 0100 04";
                    break;
            }
            // The result is fully prepared before Task.Run, so the task only returns the
            // already-filled object.
            return Task.Run(() => details);
        }

        /// <summary>
        /// The memo is registered synchronously, before the returned task is even scheduled, so a
        /// GetMemos call started right after this one can already find it through
        /// LedgerCustomEntity.
        /// </summary>
        public static Task<UpdateResponse<LedgerCustomEntity>> SaveMemoLedgerNote(LedgerCustomEntity entity, MemoEmail memoEmail)
        {
            
            // A null entity throws a NullReferenceException here, synchronously, rather than as a
            // faulted task.
            LedgerCustomEntity.AddMemoToList(entity.Memo);
            // The response wraps a new LedgerCustomEntity holding only the memo and the email
            // passed in. Any other data on the caller's entity is not copied into the result.
            return Task.Run(() => new UpdateResponse<LedgerCustomEntity>
            {
                Result = new LedgerCustomEntity
                {
                    Memo = entity.Memo,
                    Email = memoEmail
                }
            });
        }

        /// <summary>
        /// Amounts are kept as strings, not numbers. For several rows Curr and OriginalBalance are
        /// null while FunctionalBalanceUSD is filled, so any consumer that parses or formats these
        /// fields has to handle a null value.
        /// </summary>
        public static List<LedgerAccount> GetAccountList()
        {
            return new List<LedgerAccount>
            {
                new LedgerAccount { Account = "11002004", Description = "Other Exps. To Reinvoice - EUR", Budget = "0.00", Curr = "EUR", Aux = "1", OriginalBalance = "0.01", FunctionalBalanceUSD = "0.01"},  
                new LedgerAccount { Account = "1100300", Description = "Off Fitttings Op Bal", Budget = "0.00", Curr = null, Aux = "1", OriginalBalance = null, FunctionalBalanceUSD = "197651.40"},
                new LedgerAccount { Account = "1100301", Description = "Off Fittings Additions", Budget = "0.00", Curr = null, Aux = "1", OriginalBalance = null, FunctionalBalanceUSD = "0.00"},
                new LedgerAccount { Account = "1110302", Description = "Off Fittings Dep Cur Yr", Budget = "0.00", Curr = null, Aux = "1", OriginalBalance = null, FunctionalBalanceUSD = "-17264.19"},
                new LedgerAccount { Account = "11505024", Description = "Group Cos Invoiced  - EURO", Budget = "0.00", Curr = null, Aux = "1", OriginalBalance = null, FunctionalBalanceUSD = "0.00"},
                new LedgerAccount { Account = "3103000", Description = "I/Co Loan A/c - Harbourline Group", Budget = "0.00", Curr = "USD", Aux = "1", OriginalBalance = "4671626.88", FunctionalBalanceUSD = "3079536.44"}     
            };
        }

        /// <summary>
        /// Declared async with no await, so the body runs synchronously on the calling thread and
        /// the returned task is already complete. Any exception from DateTime.Parse surfaces
        /// through the task.
        /// </summary>
        public static async Task<List<VoucherSummary>> GetVoucherSummaryList()
        {
            // DateTime.Parse reads each date string with the current culture's settings every time
            // the list is built, and the resulting values have DateTimeKind.Unspecified.
            return new List<VoucherSummary>
            {
                new VoucherSummary { CreatedBy = "Carter, Sam", DateEntered = DateTime.Parse("2016/05/23"), VoucherId = "150026AA", JournalTypeDescription = "Journal Voucher", NumberOfLines = 23},
                new VoucherSummary { CreatedBy = "Carter, Sam", DateEntered = DateTime.Parse("2016/05/23"), VoucherId = "150027BA", JournalTypeDescription = "Journal Voucher", NumberOfLines = 24},
                new VoucherSummary { CreatedBy = "Carter, Sam", DateEntered = DateTime.Parse("2016/05/23"), VoucherId = "150024AC", JournalTypeDescription = "Journal Voucher", NumberOfLines = 25},
                new VoucherSummary { CreatedBy = "Carter, Sam", DateEntered = DateTime.Parse("2016/05/23"), VoucherId = "150022AD", JournalTypeDescription = "Journal Voucher", NumberOfLines = 26},
                new VoucherSummary { CreatedBy = "Carter, Sam", DateEntered = DateTime.Parse("2016/05/23"), VoucherId = "150026AF", JournalTypeDescription = "Journal Voucher", NumberOfLines = 27},
                new VoucherSummary { CreatedBy = "Carter, Sam", DateEntered = DateTime.Parse("2016/05/23"), VoucherId = "150026AA", JournalTypeDescription = "Journal Voucher", NumberOfLines = 28},
                new VoucherSummary { CreatedBy = "Carter, Sam", DateEntered = DateTime.Parse("2016/04/21"), VoucherId = "150036AD", JournalTypeDescription = "Journal Voucher", NumberOfLines = 29},
                new VoucherSummary { CreatedBy = "Carter, Sam", DateEntered = DateTime.Parse("2016/04/21"), VoucherId = "150031AA", JournalTypeDescription = "Journal Voucher", NumberOfLines = 21},
                new VoucherSummary { CreatedBy = "Carter, Sam", DateEntered = DateTime.Parse("2016/04/21"), VoucherId = "150032AM", JournalTypeDescription = "Journal Voucher", NumberOfLines = 22},
                new VoucherSummary { CreatedBy = "Carter, Sam", DateEntered = DateTime.Parse("2016/04/21"), VoucherId = "150034AC", JournalTypeDescription = "Journal Voucher", NumberOfLines = 23},
                new VoucherSummary { CreatedBy = "Carter, Sam", DateEntered = DateTime.Parse("2016/05/15"), VoucherId = "150035IS", JournalTypeDescription = "Journal Voucher", NumberOfLines = 24},
                new VoucherSummary { CreatedBy = "Carter, Sam", DateEntered = DateTime.Parse("2016/05/15"), VoucherId = "150037IG", JournalTypeDescription = "Journal Voucher", NumberOfLines = 25},
                new VoucherSummary { CreatedBy = "Carter, Sam", DateEntered = DateTime.Parse("2016/05/15"), VoucherId = "150043ID", JournalTypeDescription = "Journal Voucher", NumberOfLines = 26},
                new VoucherSummary { CreatedBy = "Carter, Sam", DateEntered = DateTime.Parse("2016/05/15"), VoucherId = "150044BA", JournalTypeDescription = "Journal Voucher", NumberOfLines = 27},
                new VoucherSummary { CreatedBy = "Carter, Sam", DateEntered = DateTime.Parse("2016/05/15"), VoucherId = "150046AS", JournalTypeDescription = "Journal Voucher", NumberOfLines = 28},
                new VoucherSummary { CreatedBy = "Carter, Sam", DateEntered = DateTime.Parse("2016/05/15"), VoucherId = "150047IS", JournalTypeDescription = "Journal Voucher", NumberOfLines = 29},
                new VoucherSummary { CreatedBy = "Carter, Sam", DateEntered = DateTime.Parse("2016/05/15"), VoucherId = "150048IF", JournalTypeDescription = "Journal Voucher", NumberOfLines = 21},
                new VoucherSummary { CreatedBy = "Carter, Sam", DateEntered = DateTime.Parse("2016/05/15"), VoucherId = "150051QS", JournalTypeDescription = "Journal Voucher", NumberOfLines = 22},
                new VoucherSummary { CreatedBy = "Carter, Sam", DateEntered = DateTime.Parse("2016/05/15"), VoucherId = "150052AQ", JournalTypeDescription = "Journal Voucher", NumberOfLines = 23},    
                new VoucherSummary { CreatedBy = "Carter, Sam", DateEntered = DateTime.Parse("2016/05/15"), VoucherId = "150054AS", JournalTypeDescription = "Journal Voucher", NumberOfLines = 24},            
                new VoucherSummary { CreatedBy = "Carter, Sam", DateEntered = DateTime.Parse("2016/02/20"), VoucherId = "150056SD", JournalTypeDescription = "Journal Voucher", NumberOfLines = 25},
                new VoucherSummary { CreatedBy = "Carter, Sam", DateEntered = DateTime.Parse("2016/02/21"), VoucherId = "150057IG", JournalTypeDescription = "Journal Voucher", NumberOfLines = 26},
                new VoucherSummary { CreatedBy = "Carter, Sam", DateEntered = DateTime.Parse("2016/02/23"), VoucherId = "150058II", JournalTypeDescription = "Journal Voucher", NumberOfLines = 27},
                new VoucherSummary { CreatedBy = "Carter, Sam", DateEntered = DateTime.Parse("2016/03/03"), VoucherId = "150059IS", JournalTypeDescription = "Journal Voucher", NumberOfLines = 28},
                new VoucherSummary { CreatedBy = "Carter, Sam", DateEntered = DateTime.Parse("2016/03/04"), VoucherId = "150071AA", JournalTypeDescription = "Journal Voucher", NumberOfLines = 29},
                new VoucherSummary { CreatedBy = "Carter, Sam", DateEntered = DateTime.Parse("2016/03/05"), VoucherId = "150072AA", JournalTypeDescription = "Journal Voucher", NumberOfLines = 20},
                new VoucherSummary { CreatedBy = "Carter, Sam", DateEntered = DateTime.Parse("2016/03/06"), VoucherId = "150073AA", JournalTypeDescription = "Journal Voucher", NumberOfLines = 21},
                new VoucherSummary { CreatedBy = "Carter, Sam", DateEntered = DateTime.Parse("2016/03/07"), VoucherId = "150073AB", JournalTypeDescription = "Journal Voucher", NumberOfLines = 22},
                new VoucherSummary { CreatedBy = "Carter, Sam", DateEntered = DateTime.Parse("2016/03/08"), VoucherId = "150073AC", JournalTypeDescription = "Journal Voucher", NumberOfLines = 24},
                new VoucherSummary { CreatedBy = "Carter, Sam", DateEntered = DateTime.Parse("2016/03/09"), VoucherId = "150074FA", JournalTypeDescription = "Journal Voucher", NumberOfLines = 26},
                new VoucherSummary { CreatedBy = "Carter, Sam", DateEntered = DateTime.Parse("2016/03/13"), VoucherId = "150075AA", JournalTypeDescription = "Journal Voucher", NumberOfLines = 20},
                new VoucherSummary { CreatedBy = "Carter, Sam", DateEntered = DateTime.Parse("2016/03/15"), VoucherId = "150076IS", JournalTypeDescription = "Journal Voucher", NumberOfLines = 28},
                new VoucherSummary { CreatedBy = "Carter, Sam", DateEntered = DateTime.Parse("2016/03/18"), VoucherId = "150078AS", JournalTypeDescription = "Journal Voucher", NumberOfLines = 29},
                new VoucherSummary { CreatedBy = "Carter, Sam", DateEntered = DateTime.Parse("2016/03/19"), VoucherId = "150081DS", JournalTypeDescription = "Journal Voucher", NumberOfLines = 21},
                new VoucherSummary { CreatedBy = "Carter, Sam", DateEntered = DateTime.Parse("2016/03/21"), VoucherId = "150082ID", JournalTypeDescription = "Journal Voucher", NumberOfLines = 22},
                new VoucherSummary { CreatedBy = "Carter, Sam", DateEntered = DateTime.Parse("2016/03/22"), VoucherId = "150083IS", JournalTypeDescription = "Journal Voucher", NumberOfLines = 23},
                new VoucherSummary { CreatedBy = "Carter, Sam", DateEntered = DateTime.Parse("2016/03/23"), VoucherId = "150085AS", JournalTypeDescription = "Journal Voucher", NumberOfLines = 24},
                new VoucherSummary { CreatedBy = "Carter, Sam", DateEntered = DateTime.Parse("2016/03/23"), VoucherId = "150093AS", JournalTypeDescription = "Journal Voucher", NumberOfLines = 25},
                new VoucherSummary { CreatedBy = "Carter, Sam", DateEntered = DateTime.Parse("2016/03/27"), VoucherId = "150095AC", JournalTypeDescription = "Journal Voucher", NumberOfLines = 26},
                new VoucherSummary { CreatedBy = "Carter, Sam", DateEntered = DateTime.Parse("2016/03/28"), VoucherId = "150097AD", JournalTypeDescription = "Journal Voucher", NumberOfLines = 27},    
                new VoucherSummary { CreatedBy = "Carter, Sam", DateEntered = DateTime.Parse("2016/03/28"), VoucherId = "150097AC", JournalTypeDescription = "Journal Voucher", NumberOfLines = 28},                    
            };
        }

        /// <summary>
        /// Runs synchronously like GetVoucherSummaryList and returns a completed task holding
        /// exactly three journal types in a fixed order: JV, RV and CR.
        /// </summary>
        public static async Task<List<JournalTypeEnum>> GetVoucherTypeList()
        {
            return new List<JournalTypeEnum>()
            {
                JournalTypeEnum.JV,
                JournalTypeEnum.RV,
                JournalTypeEnum.CR
            };
        }

        /// <summary>
        /// Each detail model is wrapped in its view model together with a fresh context from
        /// NavigationContext.DesignContext(). The (decimal) casts convert double literals, so the
        /// stored values are the decimal conversions of those doubles.
        /// </summary>
        public static List<SalesLedgerGroupDetailViewModel> GetSalesLedgerGroupDetails()
        {
            return new List<SalesLedgerGroupDetailViewModel>()
            {
                new SalesLedgerGroupDetailViewModel(new SalesLedgerGroupDetail()
                {
                    Customer="NORDIC STAR",
                    CustomerType="V",
                    ManagementOffice="HARBOURLINE GLASGOW",
                    CurrencyID="USD",
                    TotalCurr=(decimal)872.88,
                    TotalBase=(decimal)8788.78,
                    AgeingDaysRange="491-494"
                }, NavigationContext.DesignContext()),
                new SalesLedgerGroupDetailViewModel(new SalesLedgerGroupDetail()
                {
                    Customer="AURORA BAY",
                    CustomerType="E",
                    ManagementOffice="Harbourline Offshore Limited",
                    CurrencyID="EUR",
                    TotalCurr=(decimal)872.88,
                    TotalBase=(decimal)8788.78,
                    AgeingDaysRange="491-494"
                }, NavigationContext.DesignContext())
            };
        }

        /// <summary>
        /// Here the view model constructor takes the navigation context first and the detail
        /// second, the reverse of the group detail view models above, and its third argument is
        /// null for every row.
        /// </summary>
        public static List<SalesLedgerDetailsViewModel> GetEntitySalesLedgerInvoiceList()
        {
            // The rows cover different cases. One has a negative InvoiceAmount, one has a
            // FunctionalAmount that differs from its InvoiceAmount, and optional fields such as
            // DocumentId, CustomerStatus and StatementGroup are set on only some rows, so they
            // stay at their defaults elsewhere.
            List<SalesLedgerDetailsViewModel> detailsList = new List<SalesLedgerDetailsViewModel>()
            {
                new SalesLedgerDetailsViewModel(NavigationContext.DesignContext(), new SalesLedgerInvoiceDetail
                {
                    CurrencyID ="EUR",                    
                    CustomerType = "E",                   
                    CustomerVoucherNumber = "15943072",
                    Customer = "SILVER TIDE",
                    CustomerId = "123",
                    Status = "Invoice Posted",
                    StatusCode = 20,
                    Description = "RIX HAM AGP:DOE/JOHN MR+1",
                    DueDate = new DateTime(2016, 10, 07),
                    VoucherNumber = "15943071",
                    InvoiceNumber = "709771",
                    InvoiceDate = new DateTime(2016, 09, 07),
                    InvoiceAmount = (decimal) 186.36,
                    FunctionalAmount=(decimal)186.36,
                    DocumentId="DOC123"

                },null),
                new SalesLedgerDetailsViewModel(NavigationContext.DesignContext(), new SalesLedgerInvoiceDetail
                {
                    CurrencyID="EUR",
                    CustomerStatus="Invoice Paid",
                    CustomerStatusCode=30,
                    CustomerType="V",
                    CustomerVoucherNumber="V5092887",
                    Customer="BLUE HERON",
                    CustomerId="LIMA00008022",
                    Status = "Invoice Paid",
                    StatusCode =30,
                    Description="IAH DOH COK:ROE/RICHARD MR",
                    DueDate=new DateTime(2016, 11, 07),
                    VoucherNumber="V5084476",
                    StatementGroup="HARBOURLINE MONACO.",
                    InvoiceNumber="695842",
                    InvoiceDate=new DateTime(2016, 08, 07),
                    InvoiceAmount=(decimal)-448.78,
                    FunctionalAmount=(decimal)-448.78                    

                },null),
                new SalesLedgerDetailsViewModel(NavigationContext.DesignContext(), new SalesLedgerInvoiceDetail
                {
                    CurrencyID = "GBP",
                    Customer = "CORAL DAWN",
                    CustomerId = "ENTITY000927",
                    CustomerType = "C",
                    Status = "Select for Payment",
                    StatusCode = 25,
                    Description = "COK BOM MIA BGI BOM LHR MIA:SMITH/ALAN MARK",
                    DueDate = new DateTime(2016, 10, 16),
                    VoucherNumber = "V5092703",
                    StatementGroup = "HARBOURLINE MONACO.",
                    InvoiceNumber = "695842",
                    InvoiceDate = new DateTime(2016, 08, 12),
                    InvoiceAmount = (decimal) 1238.40,
                    FunctionalAmount=(decimal)1124.84

                },null)

            };
            // The list is newly built on each call, so callers may add or remove rows without
            // affecting later calls.
            return detailsList;
        }
    }
    
    /// <summary>
    /// Holds one company row for display. Its only behaviour lies in the Status setter, which keeps
    /// FillBrushForStatus matched to the status text.
    /// </summary>
    public class VesselAccountingCompany
    {
        private string _status;

        public string CoyID { get; set; }

        public string ShortName { get; set; }

        public string ManagementType { get; set; }

        public string ManagementTypeFull { get; set; }

        /// <summary>
        /// Has a private setter, so the only way to change it is to assign Status. Until Status is
        /// first assigned, it holds the default value of KPI.
        /// </summary>
        public KPI FillBrushForStatus { get; private set; }

        /// <summary>
        /// Whenever a value is assigned, the KPI mapping runs again, even if the new text equals
        /// the old one.
        /// </summary>
        public string Status
        {
            get { return _status; }
            set
            {
                // Matching is ordinal and case-sensitive. "Pending" gives Uncompleted and
                // "Awaiting Approval" gives Loss; any other text, including null, the empty string
                // or "pending" in lowercase, falls through to OnTarget.
                if (value == "Pending") FillBrushForStatus = KPI.Uncompleted;
                else if (value == "Awaiting Approval") FillBrushForStatus = KPI.Loss;
                else FillBrushForStatus = KPI.OnTarget;

                // The backing field is written after FillBrushForStatus, so both properties have
                // their new values once the setter returns.
                _status = value;
            }                
        }
    }
    
}
