/*
 * Builds fixed sample data for the sales-invoicing screens: service line items, invoice schedules,
 * invoice search rows, and lookup lists for currencies, rate detail types, auxiliary codes and
 * clients. Every method is static and shares no state, so the methods can be called in any order.
 * Each call builds a new collection of new objects, so a caller can change what it gets back
 * without affecting later calls. Nothing here is random: apart from due dates read from the clock,
 * every value is a literal. View models that take a context are built with
 * NavigationContext.DesignContext().
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using System;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.ManageSchedules;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations;

namespace EvraTo.Framework.SalesInvoicing.Model
{
    /// <summary>
    /// Holds only static factory methods and no fields, so an instance of this class offers nothing
    /// that the static calls don't.
    /// </summary>
    public class Randomizer
    {
        /// <summary>
        /// Returns ten USD line items. Each wraps a fresh, empty InvoiceBasicServiceItemMain, and
        /// its fields are then set through the view model's initializer properties. Seven of the
        /// ten are marked IsFavourite. Account codes are not unique, since 748089 is used twice, so
        /// code that matches items must not key on AccountCode alone.
        /// </summary>
        public static SpecialisedObservableCollection<InvoiceBasicServiceItemMainViewModel> GetBasicLineItems()
        {
            // The collection gets its own DesignContext() result, obtained by a separate call from
            // the ones each item receives.
            var basicLineItems = new SpecialisedObservableCollection<InvoiceBasicServiceItemMainViewModel>(NavigationContext.DesignContext());
            // Rates go through Convert.ToDecimal. An int argument such as 75 converts exactly to
            // 75M.
            basicLineItems.Add(new InvoiceBasicServiceItemMainViewModel(new InvoiceBasicServiceItemMain(), NavigationContext.DesignContext())
            {
                CurrencyId = "USD",
                AccountCode = "748006",
                LineItemDescription = "Filipinos",
                LineItemReference = "NFI Manning Fees Deck",
                LineItemQuantity = 1,
                LineItemRate = Convert.ToDecimal(75),
                LineItemUom = "each",
                UpdatedBy = "usera",
                IsFavourite = true
            });
            basicLineItems.Add(new InvoiceBasicServiceItemMainViewModel(new InvoiceBasicServiceItemMain(), NavigationContext.DesignContext())
            {
                CurrencyId = "USD",
                AccountCode = "748003",
                LineItemDescription = "Bulgarian",
                LineItemReference = "NFI Manning Fees Deck",
                LineItemQuantity = 1,
                LineItemRate = Convert.ToDecimal(175),
                LineItemUom = "Per day",
                UpdatedBy = "usera",
                IsFavourite = false
            });
            basicLineItems.Add(new InvoiceBasicServiceItemMainViewModel(new InvoiceBasicServiceItemMain(), NavigationContext.DesignContext())
            {
                CurrencyId = "USD",
                AccountCode = "748004",
                LineItemDescription = "Indians",
                LineItemReference = "NFI Manning Fees Deck",
                LineItemQuantity = 1,
                LineItemRate = Convert.ToDecimal(150),
                LineItemUom = "each",
                UpdatedBy = "usera",
                IsFavourite = true
            });
            basicLineItems.Add(new InvoiceBasicServiceItemMainViewModel(new InvoiceBasicServiceItemMain(), NavigationContext.DesignContext())
            {
                CurrencyId = "USD",
                AccountCode = "748005",
                LineItemDescription = "Polish",
                LineItemReference = "NFI Manning Fees Deck",
                LineItemQuantity = 1,
                LineItemRate = Convert.ToDecimal(300),
                LineItemUom = "each",
                UpdatedBy = "usera",
                IsFavourite = true
            });
            basicLineItems.Add(new InvoiceBasicServiceItemMainViewModel(new InvoiceBasicServiceItemMain(), NavigationContext.DesignContext())
            {
                CurrencyId = "USD",
                AccountCode = "748007",
                LineItemDescription = "Ukraninian",
                LineItemReference = "NFI Manning Fees Deck",
                LineItemQuantity = 1,
                LineItemRate = Convert.ToDecimal(50),
                LineItemUom = "each",
                UpdatedBy = "userb",
                IsFavourite = true
            });
            basicLineItems.Add(new InvoiceBasicServiceItemMainViewModel(new InvoiceBasicServiceItemMain(), NavigationContext.DesignContext())
            {
                CurrencyId = "USD",
                AccountCode = "748021",
                LineItemDescription = "Rumanian",
                LineItemReference = "NFI Manning Fees Deck",
                LineItemQuantity = 1,
                LineItemRate = Convert.ToDecimal(170),
                LineItemUom = "each",
                UpdatedBy = "usera",
                IsFavourite = false
            });
            // Convert.ToDecimal(52.83) takes a double, and that conversion rounds to 15
            // significant digits, so the stored rate is exactly 52.83M rather than the double's
            // binary approximation.
            basicLineItems.Add(new InvoiceBasicServiceItemMainViewModel(new InvoiceBasicServiceItemMain(), NavigationContext.DesignContext())
            {
                CurrencyId = "USD",
                AccountCode = "748056",
                LineItemDescription = "Crew Administartion Fees",
                LineItemReference = "NFI Manning Fees Deck",
                LineItemQuantity = 1,
                LineItemRate = Convert.ToDecimal(52.83),
                LineItemUom = "EA",
                UpdatedBy = "userb",
                IsFavourite = true
            });
            // This is the only item with a fractional quantity: 0.01 against a rate of 750.
            basicLineItems.Add(new InvoiceBasicServiceItemMainViewModel(new InvoiceBasicServiceItemMain(), NavigationContext.DesignContext())
            {
                CurrencyId = "USD",
                AccountCode = "748090",
                LineItemDescription = "Rechargeable Agency Air Fares - July  2013",
                LineItemReference = "Agency Air Fares - July 2013",
                LineItemQuantity = 0.01,
                LineItemRate = Convert.ToDecimal(750),
                LineItemUom = "total",
                UpdatedBy = "usera",
                IsFavourite = false
            });
            // Uses the same account code as the next item, which is the duplicate noted above.
            basicLineItems.Add(new InvoiceBasicServiceItemMainViewModel(new InvoiceBasicServiceItemMain(), NavigationContext.DesignContext())
            {
                CurrencyId = "USD",
                AccountCode = "748089",
                LineItemDescription = "Ametican & Oceanian Nationalities",
                LineItemReference = "NFI Manning Fees Deck",
                LineItemQuantity = 1,
                LineItemRate =Convert.ToDecimal(175),
                LineItemUom = "each",
                UpdatedBy = "userc",
                IsFavourite = true
            });
            // Shares AccountCode 748089 with the previous item but has its own description,
            // reference and unit of measure.
            basicLineItems.Add(new InvoiceBasicServiceItemMainViewModel(new InvoiceBasicServiceItemMain(), NavigationContext.DesignContext())
            {
                CurrencyId = "USD",
                AccountCode = "748089",
                LineItemDescription = "Rechargeable Travel Costs- July  2013",
                LineItemReference = "Travel Costs - July 2013",
                LineItemQuantity = 1,
                LineItemRate = Convert.ToDecimal(275),
                LineItemUom = "Per annum",
                UpdatedBy = "userc",
                IsFavourite = true
            });           
            return basicLineItems;
        }

        /// <summary>
        /// Returns seven schedules, each identified by InvoiceScheduleId. Frequency is a plain
        /// integer, and the values 1, 4, 8, 16 and 32 are assigned here as they stand. DateOfMonth
        /// and Interval are set only on some entries and are not assigned on the rest. Descriptions
        /// repeat, with "Annual" used for both the ...10 and ...15 ids, so code that looks
        /// schedules up must use the id, not the description.
        /// </summary>
        public static SpecialisedObservableCollection<ScheduleTimingWrapperViewModel> GetSchedules()
        {
            // Unlike the line-item collection, this collection is created without a context
            // argument.
            var schedules = new SpecialisedObservableCollection<ScheduleTimingWrapperViewModel>();
            // The third constructor argument is null for every schedule built here.
            schedules.Add(new ScheduleTimingWrapperViewModel(new ScheduleTimingMain(), NavigationContext.DesignContext(), null)
            {
                InvoiceScheduleId = "GLAS00000010",
                Description = "Annual",
                Frequency = 1
            }); 
            // Shares Frequency 8 with the "On Date Of Month" entry; the two differ only in
            // DateOfMonth, 22 here and 12 there.
            schedules.Add(new ScheduleTimingWrapperViewModel(new ScheduleTimingMain(), NavigationContext.DesignContext(), null)
            {
                InvoiceScheduleId = "GLAS00000011",
                Description = "Corporate Recharge",
                Frequency = 8,
                DateOfMonth=22
            });
            schedules.Add(new ScheduleTimingWrapperViewModel(new ScheduleTimingMain(), NavigationContext.DesignContext(), null)
            {
                InvoiceScheduleId = "GLAS00000012",
                Description = "First Friday Of Month",
                Frequency = 16,
                Interval=72
            });
            // Like both Annual entries, Quarterly sets only Frequency.
            schedules.Add(new ScheduleTimingWrapperViewModel(new ScheduleTimingMain(), NavigationContext.DesignContext(), null)
            {
                InvoiceScheduleId = "GLAS00000013",
                Description = "Quarterly",
                Frequency = 32
            });
            schedules.Add(new ScheduleTimingWrapperViewModel(new ScheduleTimingMain(), NavigationContext.DesignContext(), null)
            {
                InvoiceScheduleId = "GLAS00000014",
                Description = "On Date Of Month",
                Frequency = 8,
                DateOfMonth = 12
            });
            schedules.Add(new ScheduleTimingWrapperViewModel(new ScheduleTimingMain(), NavigationContext.DesignContext(), null)
            {
                InvoiceScheduleId = "GLAS00000015",
                Description = "Annual",
                Frequency = 1
            });
            schedules.Add(new ScheduleTimingWrapperViewModel(new ScheduleTimingMain(), NavigationContext.DesignContext(), null)
            {
                InvoiceScheduleId = "GLAS00000016",
                Description = "Every Monday",
                Frequency = 4,
                Interval = 1
            });
            return schedules;
        }

        /// <summary>
        /// Returns four invoice rows, each for 1000 INR. IsAccountingCompanyAPValid runs true,
        /// false, false, true, so both outcomes appear in the data.
        /// </summary>
        public static SpecialisedObservableCollection<SalesInvoiceSearchDetailViewModel> GetSelectedInvoiceForExport()
        {
            var selectedInvoice = new SpecialisedObservableCollection<SalesInvoiceSearchDetailViewModel>();
            // DueDate reads DateTime.Now separately for each row as the row is built. A call made
            // at 09:00 therefore gives due dates at about 09:00 ten days later, and the four rows
            // can differ by the moments between them.
            selectedInvoice.Add(new SalesInvoiceSearchDetailViewModel()
            {
                InvoiceId = "GLAS00195757",
                CustomerName = "Sample Companies",
                InvoiceNotes = "January Bill Settlement",
                DisplayAmount = 1000,
                CurrencyId = "INR",
                DueDate = DateTime.Now.AddDays(10),
                IsAccountingCompanyAPValid = true
            });
            selectedInvoice.Add(new SalesInvoiceSearchDetailViewModel()
            {
                InvoiceId = "GLAS00195758",
                CustomerName = "Sample Companies",
                InvoiceNotes = "Febuary Bill Settlement",
                DisplayAmount = 1000,
                CurrencyId = "INR",
                DueDate = DateTime.Now.AddDays(10),
                IsAccountingCompanyAPValid = false
            });
            selectedInvoice.Add(new SalesInvoiceSearchDetailViewModel()
            {
                InvoiceId = "GLAS00195759",
                CustomerName = "Sample Companies",
                InvoiceNotes = "March Bill Settlement",
                DisplayAmount = 1000,
                CurrencyId = "INR",
                DueDate = DateTime.Now.AddDays(10),
                IsAccountingCompanyAPValid = false
            });
            selectedInvoice.Add(new SalesInvoiceSearchDetailViewModel()
            {
                InvoiceId = "GLAS00195760",
                CustomerName = "Sample Companies",
                InvoiceNotes = "April Bill Settlement",
                DisplayAmount = 1000,
                CurrencyId = "INR",
                DueDate = DateTime.Now.AddDays(10),
                IsAccountingCompanyAPValid = true
            });            
            return selectedInvoice;
        }

        /// <summary>
        /// Returns a SalesInvoiceCollectionViewModel built with the design context and two null
        /// arguments. It holds five rows that set only InvoiceId, CurrencyId and InvoiceNotes, so
        /// every other property keeps the value its class gives it. The first three ids are the
        /// same as in GetSelectedInvoiceForExport, so the two sets overlap by id but not by
        /// content.
        /// </summary>
        public static SalesInvoiceCollectionViewModel GetMasterInvoiceList()
        {
            var invoiceDetails = new SalesInvoiceCollectionViewModel(NavigationContext.DesignContext(), null, null);
            invoiceDetails.Add(new SalesInvoiceSearchDetailViewModel() { InvoiceId = "GLAS00195757", CurrencyId = "INR", InvoiceNotes = "TEST DECRIPTION 1" });
            invoiceDetails.Add(new SalesInvoiceSearchDetailViewModel() { InvoiceId = "GLAS00195758", CurrencyId = "INR", InvoiceNotes = "TEST DECRIPTION 1" });
            invoiceDetails.Add(new SalesInvoiceSearchDetailViewModel() { InvoiceId = "GLAS00195759", CurrencyId = "INR", InvoiceNotes = "TEST DECRIPTION 1" });
            invoiceDetails.Add(new SalesInvoiceSearchDetailViewModel() { InvoiceId = "GLAS00195751", CurrencyId = "INR", InvoiceNotes = "TEST DECRIPTION 1" });
            invoiceDetails.Add(new SalesInvoiceSearchDetailViewModel() { InvoiceId = "GLAS0019575", CurrencyId = "INR", InvoiceNotes = "TEST DECRIPTION 1" });
            return invoiceDetails;
        }

        /// <summary>
        /// Each Description is the Identifier, a hyphen, and then the currency name. Entries are in
        /// alphabetical order of code.
        /// </summary>
        public static List<Lookup> GetCurrencyList()
        {
            List<Lookup> curCur = new List<Lookup>();
            curCur.Add(new Lookup { Identifier = "EUR", Description = "EUR-Euro" });
            curCur.Add(new Lookup { Identifier = "GBP", Description = "GBP-Great Britain Pound Sterling" });
            curCur.Add(new Lookup { Identifier = "USD", Description = "USD-US Dollar" });

            return curCur;
        }

        /// <summary>
        /// The Identifiers "1" to "4" are strings, not numbers, and follow the same order as
        /// GetRateDetailsType. For every entry, the index in that string list is this Identifier
        /// minus one; for example, "Use As Stated" is at index 2 there and has Identifier "3" here.
        /// Reordering one list without the other breaks this match.
        /// </summary>
        public static List<Lookup> GetRateDetailTypeList()
        {
            List<Lookup> rateDetailTypeList = new List<Lookup>();

            rateDetailTypeList.Add(new Lookup { Identifier = "1", Description = "Do Not Recharge" });
            rateDetailTypeList.Add(new Lookup { Identifier = "2", Description = "Use A Rate Multiplier" });
            rateDetailTypeList.Add(new Lookup { Identifier = "3", Description = "Use As Stated" });
            rateDetailTypeList.Add(new Lookup { Identifier = "4", Description = "Use Fixed Rate" });

            return rateDetailTypeList;
        }

        /// <summary>
        /// Each Description starts with its Identifier, then " | ", then a display name, so
        /// splitting a Description on its first " | " gives back the code.
        /// </summary>
        public static List<Lookup> GetAuxCodeList()
        {
            List<Lookup> auxCodeMasterList = new List<Lookup>();
            auxCodeMasterList.Add(new Lookup { Identifier = "ACLYS", Description = "ACLYS | AIR CANADA" });
            auxCodeMasterList.Add(new Lookup { Identifier = "AFNCE", Description = "AFNCE | AIR FRANCE" });
            auxCodeMasterList.Add(new Lookup { Identifier = "AMEXP", Description = "AMEXP | AMERICAN EXPRESS" });
            auxCodeMasterList.Add(new Lookup { Identifier = "CARN", Description = "CARN | CARNIVAL" });
            return auxCodeMasterList;
        }

        /// <summary>
        /// Holds the same four texts, in the same order, as the Description values of
        /// GetRateDetailTypeList, but as bare strings with no identifiers.
        /// </summary>
        public static List<string> GetRateDetailsType()
        {
            List<string> lookup = new List<string>();

            lookup.Add("Do Not Recharge");
            lookup.Add("Use A Rate Multiplier");
            lookup.Add("Use As Stated");
            lookup.Add("Use Fixed Rate");

            return lookup;
        }

        /// <summary>
        /// Returns eight client labels as plain strings. Some carry a number in parentheses and
        /// some don't. Base names repeat: "ABEILLE" appears twice with different numbers, and
        /// "ACCORD" appears with and without one. The full string is therefore the only value that
        /// tells entries apart.
        /// </summary>
        public static List<string> GetClientDetails()
        {
            List<string> lookup = new List<string>();

            lookup.Add("A ELEPHANT(1552)");
            lookup.Add("A DRAGON(2127)");
            lookup.Add("ACCORD(3108)");
            lookup.Add("ABEILLE(2906)");
            lookup.Add("ABEILLE(3108)");
            lookup.Add("ACOR");
            lookup.Add("ADRASANC");
            lookup.Add("ACCORD");

            return lookup;
        }

        /// <summary>
        /// Returns three rate rows, each with IndRank "MOBOFF", currency USD and Attribute 3. The
        /// rows cover three combinations of LineItemRate and LineItemRateMx: a rate with no
        /// multiplier (10.50 with 0.00), a multiplier with no rate (0.00 with 20.00), and both
        /// together (0.50 with 10.00). The first and third rows use a single account id for
        /// ApAccId, ArAccId and RcAccId, while the second row has an ApAccId that differs from its
        /// other two.
        /// </summary>
        public static List<InvoiceScheduleRateDetailsMain> GetRateScheduleDetails()
        {
            List<InvoiceScheduleRateDetailsMain> rateScheduleMDetailsaster = new List<InvoiceScheduleRateDetailsMain>();

            rateScheduleMDetailsaster.Add(new InvoiceScheduleRateDetailsMain()
            {
                IndRank = "MOBOFF",
                CurId = "USD",
                LineItemRate = 10.50M,
                LineItemRateMx = 0.00M,
                LineItemUom = "PER CREWMEMBER",
                ApAccId = "7335001",
                ArAccId = "7335001",
                RcAccId = "7335001",
                Attribute = 3
            });

            rateScheduleMDetailsaster.Add(new InvoiceScheduleRateDetailsMain()
            {
                IndRank = "MOBOFF",
                CurId = "USD",
                LineItemRate = 0.00M,
                LineItemRateMx = 20.00M,
                LineItemUom = "PER CREWMEMBER",
                ApAccId = "7335020",
                ArAccId = "7335010",
                RcAccId = "7335010",
                Attribute = 3
            });

            rateScheduleMDetailsaster.Add(new InvoiceScheduleRateDetailsMain()
            {
                IndRank = "MOBOFF",
                CurId = "USD",
                LineItemRate = 0.50M,
                LineItemRateMx = 10.00M,
                LineItemUom = "EA",
                ApAccId = "7335010",
                ArAccId = "7335010",
                RcAccId = "7335010",
                Attribute = 3
            });

            return rateScheduleMDetailsaster;
        }
    }
}
