/*
 * Builds fixed in-memory sample data: dashboard crew rows chosen by a stage number, ledger
 * postings, crew allotments, pay-centre payments and bank-file summaries. Every method is static,
 * allocates its own collection, adds rows through object initializers and returns it. No field or
 * other state is shared, so the methods can be called in any order and any number of times, and no
 * two results share a collection or a row object. Only the dashboard method takes an argument. The
 * others take none and return the same number of rows on every call.
 */
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.GrossPayroll;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Data
{
    /// <summary>
    /// Despite its name, nothing here is random. Every method builds fixed sample records, so each
    /// call returns a new collection with the same values. Callers can therefore change or clear
    /// what they get without affecting later calls.
    /// </summary>
    public class Randomizer
    {

        /// <summary>
        /// Returns the dashboard crew rows for one workflow stage, chosen by status. Stages 1 to 8
        /// each have their own set of rows. Any other value falls through to the default branch and
        /// yields an empty collection, never null, so callers can bind the result without a null
        /// check.
        /// </summary>
        public static SpecialisedObservableCollection<DashboardCrewDetails> GetCrewDetailsForOnBoardTransactionPendingFromVessel(int status)
        {
            // Created before the switch so that every path, the default branch included, reaches
            // the return with a usable collection. Rows are appended in the order each case lists
            // them and nothing sorts them afterwards, so a bound view shows that order unless it
            // sorts on its own.
            SpecialisedObservableCollection<DashboardCrewDetails> lstCrewDetails = new SpecialisedObservableCollection<DashboardCrewDetails>();

            // Each case holds the rows for one status value. A case only fills the fields that its
            // stage displays, such as IsOnBoard, Comments or FlagFileSent, and every other field
            // keeps its default. Adding a new stage means adding a case here; otherwise that
            // status silently returns no rows.
            switch (status)
            {
                // IsOnBoard is set only in this stage, and it covers both values. Three crew are
                // on board, while the North Wind crew member is not and has all amounts at zero,
                // which exercises the empty-earnings display. In every other stage IsOnBoard keeps
                // its default value.
                case 1:
                    // In every row of every stage ClientName and VesselName hold the same text, so
                    // this data cannot show which of the two fields a view is displaying. The
                    // first two rows of this stage share every amount: earnings 1212, deduction
                    // -45, expenses 4345 and contribution 254.
                    lstCrewDetails.Add(new DashboardCrewDetails()
                    {
                        ClientName = "SEA STAR I",
                        VesselName = "SEA STAR I",
                        CrewName = "SAMPLE, Peter Mark",
                        IsOnBoard = true,
                        TotalEarning = 1212,
                        TotalDeduction = -45,
                        Expenses = 4345,
                        Contribution = 254,
                        SignOff = new DateTime(2019, 2, 10),
                        SignOn = new DateTime(2019, 02, 01)

                    });
                    // Sign-on and sign-off also match the row above, so sorting this stage on any
                    // amount or date leaves these two rows tied, and their relative order then
                    // depends on the sort used.
                    lstCrewDetails.Add(new DashboardCrewDetails()
                    {
                        ClientName = "SEA STAR I",
                        VesselName = "SEA STAR I",
                        CrewName = "EXAMPLE, Carlos",
                        IsOnBoard = true,
                        TotalEarning = 1212,
                        TotalDeduction = -45,
                        Expenses = 4345,
                        Contribution = 254,
                        SignOff = new DateTime(2019, 2, 10),
                        SignOn = new DateTime(2019, 02, 01)


                    });
                    // This is the only row in the stage whose sign-on falls in an earlier year
                    // than its sign-off, which gives it the longest service span. TotalEarning is
                    // 0 while Expenses is 2000 and Contribution 254, so a zero earning does not
                    // imply zero for the other amounts, unlike the off-board row below.
                    lstCrewDetails.Add(new DashboardCrewDetails()
                    {
                        ClientName = "OCEAN BREEZE",
                        VesselName = "OCEAN BREEZE",
                        CrewName = "TESTER, Luis Alberto",
                    IsOnBoard = true,
                        TotalEarning = 0,
                        TotalDeduction = -95,
                        Expenses = 2000,
                        Contribution = 254,
                        SignOff = new DateTime(2019, 2, 25),
                        SignOn = new DateTime(2018, 09, 01)

                    });
                    // Worked totals for this stage: TotalEarning 1212 + 1212 + 0 + 0 = 2424,
                    // TotalDeduction -45 - 45 - 95 + 0 = -185 and Expenses 4345 + 4345 + 2000 + 0
                    // = 10690. This row adds nothing to any of them.
                    lstCrewDetails.Add(new DashboardCrewDetails()
                    {
                        ClientName = "NORTH WIND",
                        VesselName = "NORTH WIND",
                        CrewName = "MOCKSON, Paolo Enzo",
                        IsOnBoard = false,
                        TotalEarning = 0,
                        TotalDeduction = 0,
                        Expenses = 0,
                        Contribution = 0,
                        SignOff = new DateTime(2019, 8, 10),
                        SignOn = new DateTime(2019, 2, 01)
                    });
                    // C# does not allow control to fall from one non-empty case into the next, so
                    // each case must end with a break or another jump.
                    break;
                // In this stage the North Wind row carries a positive TotalDeduction (5650).
                // Elsewhere deductions are zero or negative, so any sign-based formatting or
                // totalling will treat this row differently.
                case 2:
                    // TotalDeduction is 0 in this row, while its expenses and contribution (5460
                    // and 510) are the largest in the stage.
                    lstCrewDetails.Add(new DashboardCrewDetails()
                    {
                        ClientName = "SEA STAR I",
                        VesselName = "SEA STAR I",
                        CrewName = "SAMPLE, Peter Mark",
                        TotalEarning = 4354,
                        TotalDeduction = 0,
                        Expenses = 5460,
                        Contribution = 510,
                        SignOff = new DateTime(2019, 5, 10),
                        SignOn = new DateTime(2019, 02, 01)

                    });
                    // A deduction of -845 is the most negative value in any dashboard stage.
                    lstCrewDetails.Add(new DashboardCrewDetails()
                    {
                        ClientName = "SEA STAR I",
                        VesselName = "SEA STAR I",
                        CrewName = "EXAMPLE, Carlos",
                        TotalEarning = 1212,
                        TotalDeduction = -845,
                        Expenses = 63,
                        Contribution = 125,
                        SignOff = new DateTime(2019, 5, 10),
                        SignOn = new DateTime(2019, 02, 01)

                    });
                    // Earnings of 9870 are the highest in this stage. As in every stage, this
                    // vessel's row has a sign-on in an earlier year than its sign-off.
                    lstCrewDetails.Add(new DashboardCrewDetails()
                    {
                        ClientName = "OCEAN BREEZE",
                        VesselName = "OCEAN BREEZE",
                        CrewName = "TESTER, Luis Alberto",
                        TotalEarning = 9870,
                        TotalDeduction = -624,
                        Expenses = 254,
                        Contribution = 62,
                        SignOff = new DateTime(2019, 5, 25),
                        SignOn = new DateTime(2018, 09, 01)

                    });
                    // This is the only stage in which this crew member has non-zero earnings.
                    // Worked totals: TotalDeduction 0 - 845 - 624 + 5650 = 4181, so the stage's
                    // net deduction is positive even though the other three rows are zero or
                    // negative. TotalEarning 4354 + 1212 + 9870 + 4660 = 20096.
                    lstCrewDetails.Add(new DashboardCrewDetails()
                    {
                        ClientName = "NORTH WIND",
                        VesselName = "NORTH WIND",
                        CrewName = "MOCKSON, Paolo Enzo",
                        TotalEarning = 4660,
                        TotalDeduction = 5650,
                        Expenses = 0,
                        Contribution = 0,
                        SignOff = new DateTime(2019, 8, 10),
                        SignOn = new DateTime(2019, 02, 01)


                    });
                    break;
                // This stage returns twenty rows instead of four. The same crew names repeat, and
                // the first two rows are identical, so consumers must not assume there is one row
                // per crew member or use CrewName as a unique key.
                case 3:
                    // The case adds twenty-one rows in all. First come these two equal rows and
                    // the other three crew members, then four more copies of a four-row block with
                    // one row per crew member. Grouping by CrewName therefore gives counts of 6,
                    // 5, 5 and 5.
                    lstCrewDetails.Add(new DashboardCrewDetails()
                    {
                        ClientName = "SEA STAR I",
                        VesselName = "SEA STAR I",
                        CrewName = "SAMPLE, Peter Mark",
                        TotalEarning = 465,
                        TotalDeduction = -145,
                        Expenses = 315,
                        Contribution = 4,
                        SignOff = new DateTime(2019, 5, 10),
                        SignOn = new DateTime(2019, 02, 01)

                    });
                    // This row equals the one above in every field, so a distinct-value operation
                    // collapses them while a row count keeps both.
                    lstCrewDetails.Add(new DashboardCrewDetails()
                    {
                        ClientName = "SEA STAR I",
                        VesselName = "SEA STAR I",
                        CrewName = "SAMPLE, Peter Mark",
                        TotalEarning = 465,
                        TotalDeduction = -145,
                        Expenses = 315,
                        Contribution = 4,
                        SignOff = new DateTime(2019, 5, 10),
                        SignOn = new DateTime(2019, 02, 01)

                    });
                    // Every copy of this crew member in the stage has earnings 654, deduction -87,
                    // expenses 45 and contribution 74.
                    lstCrewDetails.Add(new DashboardCrewDetails()
                    {
                        ClientName = "SEA STAR I",
                        VesselName = "SEA STAR I",
                        CrewName = "EXAMPLE, Carlos",
                        TotalEarning = 654,
                        TotalDeduction = -87,
                        Expenses = 45,
                        Contribution = 74,
                        SignOff = new DateTime(2019, 5, 10),
                        SignOn = new DateTime(2019, 02, 01)

                    });
                    // Every copy of this row has earnings of only 50 against expenses of 2000.
                    lstCrewDetails.Add(new DashboardCrewDetails()
                    {
                        ClientName = "OCEAN BREEZE",
                        VesselName = "OCEAN BREEZE",
                        CrewName = "TESTER, Luis Alberto",
                        TotalEarning = 50,
                        TotalDeduction = -95,
                        Expenses = 2000,
                        Contribution = 254,
                        SignOff = new DateTime(2019, 5, 25),
                        SignOn = new DateTime(2018, 09, 01)

                    });
                    lstCrewDetails.Add(new DashboardCrewDetails()
                    {
                        ClientName = "NORTH WIND",
                        VesselName = "NORTH WIND",
                        CrewName = "MOCKSON, Paolo Enzo",
                        TotalEarning = 0,
                        TotalDeduction = 0,
                        Expenses = 0,
                        Contribution = 0,
                        SignOff = new DateTime(2019, 8, 10),
                        SignOn = new DateTime(2019, 02, 01)


                    });
                    // Start of the first of four identical blocks, each holding one row per crew
                    // member in the same order as the rows above.
                    lstCrewDetails.Add(new DashboardCrewDetails()
                    {
                        ClientName = "SEA STAR I",
                        VesselName = "SEA STAR I",
                        CrewName = "SAMPLE, Peter Mark",
                        TotalEarning = 465,
                        TotalDeduction = -145,
                        Expenses = 315,
                        Contribution = 4,
                        SignOff = new DateTime(2019, 5, 10),
                        SignOn = new DateTime(2019, 02, 01)

                    });
                    lstCrewDetails.Add(new DashboardCrewDetails()
                    {
                        ClientName = "SEA STAR I",
                        VesselName = "SEA STAR I",
                        CrewName = "EXAMPLE, Carlos",
                        TotalEarning = 654,
                        TotalDeduction = -87,
                        Expenses = 45,
                        Contribution = 74,
                        SignOff = new DateTime(2019, 5, 10),
                        SignOn = new DateTime(2019, 02, 01)

                    });
                    lstCrewDetails.Add(new DashboardCrewDetails()
                    {
                        ClientName = "OCEAN BREEZE",
                        VesselName = "OCEAN BREEZE",
                        CrewName = "TESTER, Luis Alberto",
                        TotalEarning = 50,
                        TotalDeduction = -95,
                        Expenses = 2000,
                        Contribution = 254,
                        SignOff = new DateTime(2019, 5, 25),
                        SignOn = new DateTime(2018, 09, 01)

                    });
                    lstCrewDetails.Add(new DashboardCrewDetails()
                    {
                        ClientName = "NORTH WIND",
                        VesselName = "NORTH WIND",
                        CrewName = "MOCKSON, Paolo Enzo",
                        TotalEarning = 0,
                        TotalDeduction = 0,
                        Expenses = 0,
                        Contribution = 0,
                        SignOff = new DateTime(2019, 8, 10),
                        SignOn = new DateTime(2019, 02, 01)


                    });
                    // Second copy of the block. Its values match the first copy field for field.
                    lstCrewDetails.Add(new DashboardCrewDetails()
                    {
                        ClientName = "SEA STAR I",
                        VesselName = "SEA STAR I",
                        CrewName = "SAMPLE, Peter Mark",
                        TotalEarning = 465,
                        TotalDeduction = -145,
                        Expenses = 315,
                        Contribution = 4,
                        SignOff = new DateTime(2019, 5, 10),
                        SignOn = new DateTime(2019, 02, 01)
                    });
                    lstCrewDetails.Add(new DashboardCrewDetails()
                    {
                        ClientName = "SEA STAR I",
                        VesselName = "SEA STAR I",
                        CrewName = "EXAMPLE, Carlos",
                        TotalEarning = 654,
                        TotalDeduction = -87,
                        Expenses = 45,
                        Contribution = 74,
                        SignOff = new DateTime(2019, 5, 10),
                        SignOn = new DateTime(2019, 02, 01)


                    });
                    lstCrewDetails.Add(new DashboardCrewDetails()
                    {
                        ClientName = "OCEAN BREEZE",
                        VesselName = "OCEAN BREEZE",
                        CrewName = "TESTER, Luis Alberto",
                        TotalEarning = 50,
                        TotalDeduction = -95,
                        Expenses = 2000,
                        Contribution = 254,
                        SignOff = new DateTime(2019, 5, 25),
                        SignOn = new DateTime(2018, 09, 01)


                    });
                    lstCrewDetails.Add(new DashboardCrewDetails()
                    {
                        ClientName = "NORTH WIND",
                        VesselName = "NORTH WIND",
                        CrewName = "MOCKSON, Paolo Enzo",
                        TotalEarning = 0,
                        TotalDeduction = 0,
                        Expenses = 0,
                        Contribution = 0,
                        SignOff = new DateTime(2019, 8, 10),
                        SignOn = new DateTime(2019, 02, 01)

                    });
                    // Third copy of the block, again unchanged.
                    lstCrewDetails.Add(new DashboardCrewDetails()
                    {
                        ClientName = "SEA STAR I",
                        VesselName = "SEA STAR I",
                        CrewName = "SAMPLE, Peter Mark",
                        TotalEarning = 465,
                        TotalDeduction = -145,
                        Expenses = 315,
                        Contribution = 4,
                        SignOff = new DateTime(2019, 5, 10),
                        SignOn = new DateTime(2019, 02, 01)
                    });
                    lstCrewDetails.Add(new DashboardCrewDetails()
                    {
                        ClientName = "SEA STAR I",
                        VesselName = "SEA STAR I",
                        CrewName = "EXAMPLE, Carlos",
                        TotalEarning = 654,
                        TotalDeduction = -87,
                        Expenses = 45,
                        Contribution = 74,
                        SignOff = new DateTime(2019, 5, 10),
                        SignOn = new DateTime(2019, 02, 01)


                    });
                    lstCrewDetails.Add(new DashboardCrewDetails()
                    {
                        ClientName = "OCEAN BREEZE",
                        VesselName = "OCEAN BREEZE",
                        CrewName = "TESTER, Luis Alberto",
                        TotalEarning = 50,
                        TotalDeduction = -95,
                        Expenses = 2000,
                        Contribution = 254,
                        SignOff = new DateTime(2019, 5, 25),
                        SignOn = new DateTime(2018, 09, 01)


                    });
                    lstCrewDetails.Add(new DashboardCrewDetails()
                    {
                        ClientName = "NORTH WIND",
                        VesselName = "NORTH WIND",
                        CrewName = "MOCKSON, Paolo Enzo",
                        TotalEarning = 0,
                        TotalDeduction = 0,
                        Expenses = 0,
                        Contribution = 0,
                        SignOff = new DateTime(2019, 8, 10),
                        SignOn = new DateTime(2019, 02, 01)

                    });
                    // Fourth and last copy of the block.
                    lstCrewDetails.Add(new DashboardCrewDetails()
                    {
                        ClientName = "SEA STAR I",
                        VesselName = "SEA STAR I",
                        CrewName = "SAMPLE, Peter Mark",
                        TotalEarning = 465,
                        TotalDeduction = -145,
                        Expenses = 315,
                        Contribution = 4,
                        SignOff = new DateTime(2019, 5, 10),
                        SignOn = new DateTime(2019, 02, 01)
                    });
                    lstCrewDetails.Add(new DashboardCrewDetails()
                    {
                        ClientName = "SEA STAR I",
                        VesselName = "SEA STAR I",
                        CrewName = "EXAMPLE, Carlos",
                        TotalEarning = 654,
                        TotalDeduction = -87,
                        Expenses = 45,
                        Contribution = 74,
                        SignOff = new DateTime(2019, 5, 10),
                        SignOn = new DateTime(2019, 02, 01)


                    });
                    lstCrewDetails.Add(new DashboardCrewDetails()
                    {
                        ClientName = "OCEAN BREEZE",
                        VesselName = "OCEAN BREEZE",
                        CrewName = "TESTER, Luis Alberto",
                        TotalEarning = 50,
                        TotalDeduction = -95,
                        Expenses = 2000,
                        Contribution = 254,
                        SignOff = new DateTime(2019, 5, 25),
                        SignOn = new DateTime(2018, 09, 01)


                    });
                    lstCrewDetails.Add(new DashboardCrewDetails()
                    {
                        ClientName = "NORTH WIND",
                        VesselName = "NORTH WIND",
                        CrewName = "MOCKSON, Paolo Enzo",
                        TotalEarning = 0,
                        TotalDeduction = 0,
                        Expenses = 0,
                        Contribution = 0,
                        SignOff = new DateTime(2019, 8, 10),
                        SignOn = new DateTime(2019, 02, 01)

                    });
                    // Worked totals for this stage: TotalEarning 6 × 465 + 5 × 654 + 5 × 50 + 5 ×
                    // 0 = 2790 + 3270 + 250 = 6310, and TotalDeduction 6 × -145 + 5 × -87 + 5 ×
                    // -95 = -870 - 435 - 475 = -1780.
                    break;

                // This stage is the only one that sets Comments, with one distinct text per row,
                // so a comments column has something to show.
                case 4:
                    // The comment texts differ in case and spacing ("Test1" against "test 3"), so
                    // sorting or matching on Comments depends on whether the comparison ignores
                    // case.
                    lstCrewDetails.Add(new DashboardCrewDetails()
                    {
                        ClientName = "SEA STAR I",
                        VesselName = "SEA STAR I",
                        CrewName = "SAMPLE, Peter Mark",
                        Comments = "Test1",
                        TotalEarning = 1212,
                        TotalDeduction = -45,
                        Expenses = 4345,
                        Contribution = 254,
                        SignOff = new DateTime(2019, 5, 10),
                        SignOn = new DateTime(2019, 02, 01)

                    });
                    // TotalDeduction is 0 here, unlike the other row for this vessel in the stage.
                    // Expenses 656 and contribution 54 appear in no other dashboard row.
                    lstCrewDetails.Add(new DashboardCrewDetails()
                    {
                        ClientName = "SEA STAR I",
                        VesselName = "SEA STAR I",
                        CrewName = "EXAMPLE, Carlos",
                        Comments = "Test2",
                        TotalEarning = 1212,
                        TotalDeduction = 0,
                        Expenses = 656,
                        Contribution = 54,
                        SignOff = new DateTime(2019, 5, 10),
                        SignOn = new DateTime(2019, 02, 01)


                    });
                    // Earnings of 54661 are the largest in any stage, while Expenses is only 6, so
                    // columns and totals for this field must allow five digits.
                    lstCrewDetails.Add(new DashboardCrewDetails()
                    {
                        ClientName = "OCEAN BREEZE",
                        VesselName = "OCEAN BREEZE",
                        CrewName = "TESTER, Luis Alberto",
                        Comments = "test 3",
                        TotalEarning = 54661,
                        TotalDeduction = -95,
                        Expenses = 6,
                        Contribution = 254,
                        SignOff = new DateTime(2019, 5, 25),
                        SignOn = new DateTime(2018, 09, 01)

                    });
                    // In stages 4, 5 and 6 this row's sign-off equals that of the first row in the
                    // stage. In stages 1, 2, 3, 7 and 8 it is later.
                    lstCrewDetails.Add(new DashboardCrewDetails()
                    {
                        ClientName = "NORTH WIND",
                        VesselName = "NORTH WIND",
                        CrewName = "MOCKSON, Paolo Enzo",
                        Comments = "test 4",
                        TotalEarning = 0,
                        TotalDeduction = 0,
                        Expenses = 0,
                        Contribution = 0,
                        SignOff = new DateTime(2019, 5, 10),
                        SignOn = new DateTime(2019, 02, 01)


                    });
                    break;

                // This stage is the only one that sets FlagFileSent. Three rows are true and one
                // is false, so both states appear in the grid.
                case 5:

                    // Apart from the flag, this row and the next have the same amounts as the
                    // first two rows of stage 1.
                    lstCrewDetails.Add(new DashboardCrewDetails()
                    {
                        ClientName = "SEA STAR I",
                        VesselName = "SEA STAR I",
                        CrewName = "SAMPLE, Peter Mark",
                        FlagFileSent = true,
                        TotalEarning = 1212,
                        TotalDeduction = -45,
                        Expenses = 4345,
                        Contribution = 254,
                        SignOff = new DateTime(2019, 5, 10),
                        SignOn = new DateTime(2019, 02, 01)

                    });
                    // The only row with FlagFileSent false is also the only dashboard row whose
                    // sign-off differs from the other row for the same vessel in its stage, being
                    // a month later. A filter on the flag and a sort on sign-off both single it
                    // out.
                    lstCrewDetails.Add(new DashboardCrewDetails()
                    {
                        ClientName = "SEA STAR I",
                        VesselName = "SEA STAR I",
                        CrewName = "EXAMPLE, Carlos",
                        FlagFileSent = false,
                        TotalEarning = 1212,
                        TotalDeduction = -45,
                        Expenses = 4345,
                        Contribution = 254,
                        SignOff = new DateTime(2019, 6, 10),
                        SignOn = new DateTime(2019, 02, 01)


                    });
                    // The flag is true here with zero earnings, as it is on the all-zero row
                    // below, so the flag does not follow from the amounts.
                    lstCrewDetails.Add(new DashboardCrewDetails()
                    {
                        ClientName = "OCEAN BREEZE",
                        VesselName = "OCEAN BREEZE",
                        CrewName = "TESTER, Luis Alberto",
                        FlagFileSent = true,
                        TotalEarning = 0,
                        TotalDeduction = -95,
                        Expenses = 2000,
                        Contribution = 254,
                        SignOff = new DateTime(2019, 5, 25),
                        SignOn = new DateTime(2018, 09, 01)

                    });
                    lstCrewDetails.Add(new DashboardCrewDetails()
                    {
                        ClientName = "NORTH WIND",
                        VesselName = "NORTH WIND",
                        CrewName = "MOCKSON, Paolo Enzo",
                        FlagFileSent = true,
                        TotalEarning = 0,
                        TotalDeduction = 0,
                        Expenses = 0,
                        Contribution = 0,
                        SignOff = new DateTime(2019, 5, 10),
                        SignOn = new DateTime(2019, 02, 01)


                    });


                    break;

                // Stages 6 and 7 build the same first three rows and differ only in the last row's
                // sign-off. Stage 8 changes just two earnings from stage 7. The cases share no
                // code, so a change meant for several stages has to be made in each case.
                case 6:
                    // These rows have the same amounts as stages 1 and 5. None of the
                    // stage-specific fields IsOnBoard, Comments or FlagFileSent is set.
                    lstCrewDetails.Add(new DashboardCrewDetails()
                    {
                        ClientName = "SEA STAR I",
                        VesselName = "SEA STAR I",
                        CrewName = "SAMPLE, Peter Mark",
                        TotalEarning = 1212,
                        TotalDeduction = -45,
                        Expenses = 4345,
                        Contribution = 254,
                        SignOff = new DateTime(2019, 5, 10),
                        SignOn = new DateTime(2019, 02, 01)

                    });
                    lstCrewDetails.Add(new DashboardCrewDetails()
                    {
                        ClientName = "SEA STAR I",
                        VesselName = "SEA STAR I",
                        CrewName = "EXAMPLE, Carlos",
                        TotalEarning = 1212,
                        TotalDeduction = -45,
                        Expenses = 4345,
                        Contribution = 254,
                        SignOff = new DateTime(2019, 5, 10),
                        SignOn = new DateTime(2019, 02, 01)


                    });
                    lstCrewDetails.Add(new DashboardCrewDetails()
                    {
                        ClientName = "OCEAN BREEZE",
                        VesselName = "OCEAN BREEZE",
                        CrewName = "TESTER, Luis Alberto",
                        TotalEarning = 0,
                        TotalDeduction = -95,
                        Expenses = 2000,
                        Contribution = 254,
                        SignOff = new DateTime(2019, 5, 25),
                        SignOn = new DateTime(2018, 09, 01)

                    });
                    // This row differs from its counterpart in stage 7 only in the sign-off, which
                    // here equals the first row's.
                    lstCrewDetails.Add(new DashboardCrewDetails()
                    {
                        ClientName = "NORTH WIND",
                        VesselName = "NORTH WIND",
                        CrewName = "MOCKSON, Paolo Enzo",
                        TotalEarning = 0,
                        TotalDeduction = 0,
                        Expenses = 0,
                        Contribution = 0,
                        SignOff = new DateTime(2019, 5, 10),
                        SignOn = new DateTime(2019, 02, 01)


                    });
                    break;
                case 7:
                    lstCrewDetails.Add(new DashboardCrewDetails()
                    {
                        ClientName = "SEA STAR I",
                        VesselName = "SEA STAR I",
                        CrewName = "SAMPLE, Peter Mark",
                        TotalEarning = 1212,
                        TotalDeduction = -45,
                        Expenses = 4345,
                        Contribution = 254,
                        SignOff = new DateTime(2019, 5, 10),
                        SignOn = new DateTime(2019, 02, 01)

                    });
                    lstCrewDetails.Add(new DashboardCrewDetails()
                    {
                        ClientName = "SEA STAR I",
                        VesselName = "SEA STAR I",
                        CrewName = "EXAMPLE, Carlos",
                        TotalEarning = 1212,
                        TotalDeduction = -45,
                        Expenses = 4345,
                        Contribution = 254,
                        SignOff = new DateTime(2019, 5, 10),
                        SignOn = new DateTime(2019, 02, 01)


                    });
                    lstCrewDetails.Add(new DashboardCrewDetails()
                    {
                        ClientName = "OCEAN BREEZE",
                        VesselName = "OCEAN BREEZE",
                        CrewName = "TESTER, Luis Alberto",
                        TotalEarning = 0,
                        TotalDeduction = -95,
                        Expenses = 2000,
                        Contribution = 254,
                        SignOff = new DateTime(2019, 5, 25),
                        SignOn = new DateTime(2018, 09, 01)

                    });
                    // A sign-off later than the first row's is the only thing that separates stage
                    // 7 from stage 6.
                    lstCrewDetails.Add(new DashboardCrewDetails()
                    {
                        ClientName = "NORTH WIND",
                        VesselName = "NORTH WIND",
                        CrewName = "MOCKSON, Paolo Enzo",
                        TotalEarning = 0,
                        TotalDeduction = 0,
                        Expenses = 0,
                        Contribution = 0,
                        SignOff = new DateTime(2019, 8, 10),
                        SignOn = new DateTime(2019, 02, 01)


                    });
                    break;
                // Stage 8 keeps stage 7's deductions, expenses, contributions and dates and
                // changes only the two earnings below.
                case 8:
                    lstCrewDetails.Add(new DashboardCrewDetails()
                    {
                        ClientName = "SEA STAR I",
                        VesselName = "SEA STAR I",
                        CrewName = "SAMPLE, Peter Mark",
                        TotalEarning = 1212,
                        TotalDeduction = -45,
                        Expenses = 4345,
                        Contribution = 254,
                        SignOff = new DateTime(2019, 5, 10),
                        SignOn = new DateTime(2019, 02, 01)

                    });
                    // Earnings fall to 664 from the 1212 this crew member has in every stage
                    // except stage 3. The deduction, expenses and contribution stay the same.
                    lstCrewDetails.Add(new DashboardCrewDetails()
                    {
                        ClientName = "SEA STAR I",
                        VesselName = "SEA STAR I",
                        CrewName = "EXAMPLE, Carlos",
                        TotalEarning = 664,
                        TotalDeduction = -45,
                        Expenses = 4345,
                        Contribution = 254,
                        SignOff = new DateTime(2019, 5, 10),
                        SignOn = new DateTime(2019, 02, 01)


                    });
                    // Earnings become 450 instead of 0. With the change above, stage 8's
                    // TotalEarning is 1212 + 664 + 450 + 0 = 2326, against 1212 + 1212 + 0 + 0 =
                    // 2424 in stage 7.
                    lstCrewDetails.Add(new DashboardCrewDetails()
                    {
                        ClientName = "OCEAN BREEZE",
                        VesselName = "OCEAN BREEZE",
                        CrewName = "TESTER, Luis Alberto",
                        TotalEarning = 450,
                        TotalDeduction = -95,
                        Expenses = 2000,
                        Contribution = 254,
                        SignOff = new DateTime(2019, 5, 25),
                        SignOn = new DateTime(2018, 09, 01)

                    });
                    lstCrewDetails.Add(new DashboardCrewDetails()
                    {
                        ClientName = "NORTH WIND",
                        VesselName = "NORTH WIND",
                        CrewName = "MOCKSON, Paolo Enzo",
                        TotalEarning = 0,
                        TotalDeduction = 0,
                        Expenses = 0,
                        Contribution = 0,
                        SignOff = new DateTime(2019, 8, 10),
                        SignOn = new DateTime(2019, 02, 01)


                    });
                    break;


                // Any status outside 1 to 8, such as 0, 9 or a negative number, lands here and
                // adds no rows.
                default:
                    break;
            }

            // The caller gets the only reference to this collection, so adding, removing or
            // clearing rows in it has no effect on any other caller.
            return lstCrewDetails;
        }

        /// <summary>
        /// Builds the ledger postings for the February 2019 pay month. Every row is a USD debit
        /// ("DR") with reference "PAY 02/19", and Text is that reference followed by the pay item
        /// name. Each call returns a fresh collection.
        /// </summary>
        public static SpecialisedObservableCollection<PostToAccountWrapperViewModel> GetInvoiceDetails()
        {

            // Postings are added in a fixed order, and a bound list shows that order until
            // something sorts it.
            SpecialisedObservableCollection<PostToAccountWrapperViewModel> postToAccountWrapperList = new SpecialisedObservableCollection<PostToAccountWrapperViewModel>();

            // AccCur and PayCur are both USD in this and every other posting, and every
            // InvoiceDate is the same, so no row has differing currencies or dates. Sorted by
            // Amount in descending order, the positive postings run 546460, 542462, 342342,
            // 234230, 104054, 55114, 35460, and the negative row comes last.
            postToAccountWrapperList.Add(new PostToAccountWrapperViewModel()
            {

                AccCur = "USD",
                Amount = 546460.00,
                BaseAmount = 444124.00,
                CrDr = "DR",
                InvoiceDate = new DateTime(2019, 02, 01),
                PayCur = "USD",
                Reference = "PAY 02/19",
                Text = "PAY 02/19 Extra Overtime"

            });

            // This Amount, 542462, is within 4000 of the row above, so the two sit next to each
            // other at the top of any sort on Amount.
            postToAccountWrapperList.Add(new PostToAccountWrapperViewModel()
            {

                AccCur = "USD",
                Amount = 542462.00,
                BaseAmount = 145421.00,
                CrDr = "DR",
                InvoiceDate = new DateTime(2019, 02, 01),
                PayCur = "USD",
                Reference = "PAY 02/19",
                Text = "PAY 02/19 Leave Pay"

            });

            postToAccountWrapperList.Add(new PostToAccountWrapperViewModel()
            {

                AccCur = "USD",
                Amount = 55114.00,
                BaseAmount = 9563.00,
                CrDr = "DR",
                InvoiceDate = new DateTime(2019, 02, 01),
                PayCur = "USD",
                Reference = "PAY 02/19",
                Text = "PAY 02/19 Trade Allowance"

            });

            // Here the gap between the fields is widest among the positive postings: BaseAmount
            // 12560 is under 4 percent of Amount 342342.
            postToAccountWrapperList.Add(new PostToAccountWrapperViewModel()
            {

                AccCur = "USD",
                Amount = 342342.00,
                BaseAmount = 12560.00,
                CrDr = "DR",
                InvoiceDate = new DateTime(2019, 02, 01),
                PayCur = "USD",
                Reference = "PAY 02/19",
                Text = "PAY 02/19 Provident Fund"
            });


            // In this row BaseAmount (653434.00) is larger than Amount (234230.00), while in the
            // rows above it is smaller. No fixed ratio holds between the two fields.
            postToAccountWrapperList.Add(new PostToAccountWrapperViewModel()
            {

                AccCur = "USD",
                Amount = 234230.00,
                BaseAmount = 653434.00,
                CrDr = "DR",
                InvoiceDate = new DateTime(2019, 02, 01),
                PayCur = "USD",
                Reference = "PAY 02/19",
                Text = "PAY 02/19 Union Fees"

            });

            // Amount and BaseAmount differ by only 18 (35460 against 35442), the closest pair
            // among the positive postings. From here on the amounts are integer literals, which
            // convert implicitly to the same values the decimal-point form would give.
            postToAccountWrapperList.Add(new PostToAccountWrapperViewModel()
            {

                AccCur = "USD",
                Amount = 35460,
                BaseAmount = 35442,
                CrDr = "DR",
                InvoiceDate = new DateTime(2019, 02, 01),
                PayCur = "USD",
                Reference = "PAY 02/19",
                Text = "PAY 02/19 Consolidated Allowance"

            });
            // The last positive posting. Together the seven positive Amounts reach 1860122 before
            // the negative row.
            postToAccountWrapperList.Add(new PostToAccountWrapperViewModel()
            {

                AccCur = "USD",
                Amount = 104054,
                BaseAmount = 35330,
                CrDr = "DR",
                InvoiceDate = new DateTime(2019, 02, 01),
                PayCur = "USD",
                Reference = "PAY 02/19",
                Text = "PAY 02/19 Guaranteed O/T for Rating"

            });

            // This is the only posting with negative amounts. Amount and BaseAmount are both
            // -984345.12, so a view that sums or sorts Amount will include one negative debit.
            postToAccountWrapperList.Add(new PostToAccountWrapperViewModel()
            {

                AccCur = "USD",
                Amount = -984345.120,
                BaseAmount = -984345.12,
                CrDr = "DR",
                InvoiceDate = new DateTime(2019, 02, 01),
                PayCur = "USD",
                Reference = "PAY 02/19",
                Text = "PAY 02/19 Balance Forward"

            });


            // Worked totals: Amount is 546460 + 542462 + 55114 + 342342 + 234230 + 35460 + 104054
            // - 984345.12 = 875776.88, and BaseAmount is 1335874 - 984345.12 = 351528.88. The
            // literals are double values, which hold .12 only approximately, so a computed sum may
            // need rounding before display or exact comparison.
            return postToAccountWrapperList;

        }

        /// <summary>
        /// Builds crew allotments to bank beneficiaries. One crew member can have several
        /// allotments, each to a different beneficiary name or bank. Each call returns a new list.
        /// </summary>
        public static List<CrewPostAllotmentDetails> GetAllotmentDetails()
        {

            // These locals serve only as WageAmount values below; their names play no other part.
            // wireCharges is used for two allotments, so changing it moves both of those amounts.
            int bankCharges = 1124;
            int wireCharges = 3464;
            // This value goes only to the first of the second crew member's two allotments.
            int transfare = 58466;
            // At 322815 this is the largest allotment, and it sits on the row that is paid but has
            // no invoice.
            int toBeHandeled = 322815;
            // The smallest allotment, 124, for the third crew member's only row.
            int wage = 124;

            // Rows are grouped by crew member: three crew members with three, two and one
            // allotments. Within a crew member they are not in AllotmentCreatedDate order, because
            // the third row was created before the first.
            List<CrewPostAllotmentDetails> lstAllotmentDetails = new List<CrewPostAllotmentDetails>();

            // This crew member's three allotments all use account number 100000001, although the
            // bank names differ. Account number alone therefore does not identify a single
            // allotment.
            lstAllotmentDetails.Add(new CrewPostAllotmentDetails()
            {
                CrewLastName = "RIVERS",
                CrewFirstName = "ARTHUR",
                CrewMiddleName = "BENEDICT",
                CrewRank = "Master",
                CrewNationality = "RUS",
                BeneficiaryAccountName = "ARTHUR B. RIVERS",
                BeneficiaryBankName = "THE PUNJAB NATIONAL",
                BeneficiaryAccountNumber = "100000001",
                WageAmount = bankCharges,
                IsInvoiceCreated = true,
                IsPaid = false,
                AllotmentCreatedDate = new DateTime(2019, 05, 21)


            });
            // This row has the same account number and, with the next row, the same WageAmount of
            // 3464. The two therefore differ only in beneficiary name, bank and created date.
            lstAllotmentDetails.Add(new CrewPostAllotmentDetails()
            {
                CrewLastName = "RIVERS",
                CrewFirstName = "ARTHUR",
                CrewMiddleName = "BENEDICT",
                CrewRank = "Master",
                CrewNationality = "RUS",
                BeneficiaryAccountName = "RIVERS COLIN",
                BeneficiaryBankName = "CORPORATION BANK",
                BeneficiaryAccountNumber = "100000001",
                WageAmount = wireCharges,
                IsInvoiceCreated = true,
                IsPaid = false,
                AllotmentCreatedDate = new DateTime(2019, 06, 12)
            });


            // Its created date is the earliest of this crew member's three allotments, so sorting
            // by date moves it to the front of the group.
            lstAllotmentDetails.Add(new CrewPostAllotmentDetails()
            {
                CrewLastName = "RIVERS",
                CrewFirstName = "ARTHUR",
                CrewMiddleName = "BENEDICT",
                CrewRank = "Master",
                CrewNationality = "RUS",
                BeneficiaryAccountName = "ARTHUR BENEDICT RIVERS",
                BeneficiaryBankName = "CANARA BANK",
                BeneficiaryAccountNumber = "100000001",
                WageAmount = wireCharges,
                IsInvoiceCreated = true,
                IsPaid = false,
                AllotmentCreatedDate = new DateTime(2019, 05, 10)
            });


            // BeneficiaryAccountName shares no word with the crew member's names, so the data does
            // not treat the beneficiary as the crew member. CrewMiddleName is in mixed case while
            // the other name parts are upper case.
            lstAllotmentDetails.Add(new CrewPostAllotmentDetails()
            {
                CrewLastName = "HOLLOWAY",
                CrewFirstName = "VICTOR",
                CrewMiddleName = "Stephenson",
                CrewRank = "3rd Officer",
                CrewNationality = "IND",
                BeneficiaryAccountName = "KENT DAVID SAMUEL",
                BeneficiaryBankName = "STATE BANK OF INDIA",
                BeneficiaryAccountNumber = "100000002",
                WageAmount = transfare,
                IsInvoiceCreated = true,
                IsPaid = false,
                AllotmentCreatedDate = new DateTime(2019, 05, 21)
            });
            // This is the only allotment with IsPaid true and IsInvoiceCreated false. All the
            // others have an invoice created and are not yet paid, so this row is the one that
            // exercises the opposite combination.
            lstAllotmentDetails.Add(new CrewPostAllotmentDetails()
            {
                CrewLastName = "HOLLOWAY",
                CrewFirstName = "VICTOR",
                CrewMiddleName = "Stephenson",
                CrewRank = "3rd Officer",
                CrewNationality = "IND",
                BeneficiaryAccountName = "Korean",
                BeneficiaryBankName = "Philippine Savings Bank",
                BeneficiaryAccountNumber = "100000003",
                WageAmount = toBeHandeled,
                IsInvoiceCreated = false,
                IsPaid = true,
                AllotmentCreatedDate = new DateTime(2019, 07, 12)
            });

            // CrewNationality here is "Rus" in mixed case, while the other rows use "RUS" and
            // "IND". Any comparison on nationality is case-sensitive unless the caller normalises
            // it.
            lstAllotmentDetails.Add(new CrewPostAllotmentDetails()
            {
                CrewLastName = "MARLOWE",
                CrewFirstName = "HECTOR",
                CrewMiddleName = "DALE PENN",
                CrewRank = "Master",
                CrewNationality = "Rus",
                BeneficiaryAccountName = "Test",
                BeneficiaryBankName = "Test",
                BeneficiaryAccountNumber = "100000004",
                WageAmount = wage,
                IsInvoiceCreated = true,
                IsPaid = false,
                AllotmentCreatedDate = new DateTime(2019, 04, 07)
            });
            // Worked totals: WageAmount sums to 1124 + 3464 + 3464 + 58466 + 322815 + 124 =
            // 389457. By crew member that is 8052, 381281 and 124.
            return lstAllotmentDetails;
        }

        /// <summary>
        /// Builds the payments made through pay centres. The two flags form three states across the
        /// rows: nothing requested, requested but not received (the BRANDT rows), and requested and
        /// received (the MEHTA rows). No row is received without being requested.
        /// </summary>
        public static List<PaymentViaPurchaseCenterWrapperViewModel> GetPaymentViaPurchaseCenterList()
        {

            // The variable name is carried over from the allotment method. This list holds
            // PaymentViaPurchaseCenterWrapperViewModel items.
            List<PaymentViaPurchaseCenterWrapperViewModel> lstAllotmentDetails = new List<PaymentViaPurchaseCenterWrapperViewModel>();

            // The list is grouped by crew member in the order of the three flag states. The first
            // crew member's three rows have both flags false and total 2500 + 1500 + 2100 = 6100.
            lstAllotmentDetails.Add(new PaymentViaPurchaseCenterWrapperViewModel()
            {
                CrewName = "FORD, HELENA K.",
                CrewRank = "Chief Officer",
                Nationality = "PHL",
                BnfAccountName = "HELENA OR GRANT B. FORD",
                BnfBankName = "BPIF - KALENTONG",
                BnfAccountNo = "200000001",
                Amount = 2500,
                IsFundRecieved = false,
                IsFundRequested = false

            });
            // BnfAccountName here equals CrewName, unlike the other two rows for this crew member.
            lstAllotmentDetails.Add(new PaymentViaPurchaseCenterWrapperViewModel()
            {
                CrewName = "FORD, HELENA K.",
                CrewRank = "Chief Officer",
                Nationality = "PHL",
                BnfAccountName = "FORD, HELENA K.",
                BnfBankName = "PNB - SALCEDO VILLAGE",
                BnfAccountNo = "200000002",
                Amount = 1500,
                IsFundRecieved = false,
                IsFundRequested = false
            });

            // This row has the same bank name as the first row but a different account number and
            // beneficiary, so bank name alone does not identify an account.
            lstAllotmentDetails.Add(new PaymentViaPurchaseCenterWrapperViewModel()
            {
                CrewName = "FORD, HELENA K.",
                CrewRank = "Chief Officer",
                Nationality = "PHL",
                BnfAccountName = "GRANT FORD",
                BnfBankName = "BPIF - KALENTONG",
                BnfAccountNo = "200000003",
                Amount = 2100,
                IsFundRecieved = false,
                IsFundRequested = false
            });

            // This row reuses account number 200000003, which also appears on one of the FORD
            // rows, but with a different bank and crew member. BnfAccountNo is therefore not
            // unique across the list.
            lstAllotmentDetails.Add(new PaymentViaPurchaseCenterWrapperViewModel()
            {
                CrewName = "BRANDT, MIKHAIL PETROVYCH",
                CrewRank = "3rd Officer",
                Nationality = "UKR",
                BnfAccountName = "BRANDT, MIKHAIL PETROVYCH",
                BnfBankName = "Pivdennyi Bank",
                BnfAccountNo = "200000003",
                Amount = 2100,
                IsFundRecieved = false,
                IsFundRequested = true
            });
            // Amount 84656 is the largest in the list. The two requested but unreceived rows total
            // 2100 + 84656 = 86756.
            lstAllotmentDetails.Add(new PaymentViaPurchaseCenterWrapperViewModel()
            {
                CrewName = "BRANDT, MIKHAIL PETROVYCH",
                CrewRank = "3rd Officer",
                Nationality = "UKR",
                BnfAccountName = "Brandt Mikhail",
                BnfBankName = "Pivdennyi Bank",
                BnfAccountNo = "200000004",
                Amount = 84656,
                IsFundRecieved = false,
                IsFundRequested = true
            });

            // This crew member's CrewName has no comma, unlike the rows above with their surname,
            // comma and given names. Code that splits CrewName on a comma therefore gets a single
            // part here.
            lstAllotmentDetails.Add(new PaymentViaPurchaseCenterWrapperViewModel()
            {
                CrewName = "MEHTA ROHAN DEV PRAKASH",
                CrewRank = "Master",
                Nationality = "IND",
                BnfAccountName = "MEHTA ROHAN DEV PRAK",
                BnfBankName = "KOTAK MAHINDRA BANK",
                BnfAccountNo = "200000005",
                Amount = 1258,
                IsFundRecieved = true,
                IsFundRequested = true
            });
            lstAllotmentDetails.Add(new PaymentViaPurchaseCenterWrapperViewModel()
            {
                CrewName = "MEHTA ROHAN DEV PRAKASH",
                CrewRank = "Master",
                Nationality = "IND",
                BnfAccountName = "ROHAN PRAKASHLAL GUPTA",
                BnfBankName = "KOTAK MAHINDRA BANK",
                BnfAccountNo = "200000006",
                Amount = 22615,
                IsFundRecieved = true,
                IsFundRequested = true
            });
            // The received rows total 1258 + 22615 + 34151 = 58024. With the other two groups the
            // list sums to 6100 + 86756 + 58024 = 150880.
            lstAllotmentDetails.Add(new PaymentViaPurchaseCenterWrapperViewModel()
            {
                CrewName = "MEHTA ROHAN DEV PRAKASH",
                CrewRank = "Master",
                Nationality = "IND",
                BnfAccountName = "AMIT PRAKASHLAL GUPTA",
                BnfBankName = "KOTAK MAHINDRA BANK",
                BnfAccountNo = "200000007",
                Amount = 34151,
                IsFundRecieved = true,
                IsFundRequested = true
            });


            // Returns a new list of eight rows that the caller may change freely.
            return lstAllotmentDetails;
        }


        /// <summary>
        /// Builds one summary row per bank file and pay centre. AllotmentCount and TotalAmount are
        /// fixed values and are not computed from the allotment lists above.
        /// </summary>
        public static List<BankFileWrapper> GetBankFileDetails()
        {
            // Three rows, one per bank file. The first and third share a Paycenter value, so
            // Paycenter is not a unique key, while BankFile differs on every row.
            List<BankFileWrapper> lstBankFileDetails = new List<BankFileWrapper>();

            // Across the three rows AllotmentCount sums to 2 + 3 + 4 = 9 and TotalAmount to 2121 +
            // 1212 + 4716 = 8049.
            lstBankFileDetails.Add(new BankFileWrapper()
            {
                AllotmentCount = 2,
                BankFile = "ICICI Bank",
                IsBankFileGenerated = true,
                Paycenter = "India",
                TotalAmount = 2121
            });
            // Here the bank file is not generated, which gives the false state between the
            // generated row above and the null row below.
            lstBankFileDetails.Add(new BankFileWrapper()
            {
                AllotmentCount = 3,
                BankFile = "Pivdennyi Bank",
                IsBankFileGenerated = false,
                Paycenter = "Ukraine",
                TotalAmount = 1212
            });
            // Assigning null shows that IsBankFileGenerated is a nullable bool. Together with the
            // true and false rows above, all three states are covered, so bindings and filters on
            // this field must handle null.
            lstBankFileDetails.Add(new BankFileWrapper()
            {
                AllotmentCount = 4,
                BankFile = "SBI Bank",
                IsBankFileGenerated = null,
                Paycenter = "India",
                TotalAmount = 4716
            });
            // As in the other methods, each call builds and returns a separate list.
            return lstBankFileDetails;
        }




    }
}
