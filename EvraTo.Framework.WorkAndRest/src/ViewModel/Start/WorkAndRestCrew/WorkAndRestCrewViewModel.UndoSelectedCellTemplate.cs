/*
 * Writes a single hour cell's status from a CrewHoursUndoRedoViewModel back onto the matching row
 * of WorkAndRestDetailsList, as one partial piece of WorkAndRestCrewViewModel. The record carries
 * a transaction date and an hour column name from "00" to "23". The date picks the first row that
 * is both dirty and on that date, and the column name picks which of that row's twenty-four HourNN
 * properties receives the status. Nothing is changed unless such a dirty row exists, and each call
 * assigns the HourStat of at most one hour cell.
 */
using System.Linq;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.WorkAndRest.ViewModel.Data;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestCrew
{
    public partial class WorkAndRestCrewViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Takes one recorded cell and copies cellItems.HourStat.HourStat into the HourStat of the
        /// matching hour property. It returns nothing and signals no outcome, so a caller cannot
        /// tell whether a cell was written.
        /// </summary>
        private void UndoSelectedCellTemplate(CrewHoursUndoRedoViewModel cellItems)
        {
            // A null record, or no row that is both IsDirty and has the same TransactionDate, ends
            // the call with no change, and rows that are not dirty are never written here even if
            // their date matches. ToList snapshots the list before filtering, and each case runs
            // the same filter again, so the row it finds is the first match in list order: the
            // same row this check found, as long as the list does not change in between.
            if (cellItems != null && WorkAndRestDetailsList.ToList().Where(x => x.IsDirty && x.TransactionDate == cellItems.TransactionDate).FirstOrDefault() != null)
            {
                // The column name must match a two-digit string exactly, so a value such as "7",
                // "24" or any other unlisted name falls through every case and nothing is
                // assigned.
                switch (cellItems.HourStat.HourColumnName)
                {
                    // Each case has the same shape: it looks up the first dirty row for the date,
                    // then sets the hour property whose two digits equal the column name.
                    case "00":
                        {
                            // For example, a record with date D, column "00" and status S sets
                            // Hour00.HourStat to S on the first dirty row dated D, and the other
                            // twenty-three hour cells of that row keep their values.
                            WorkAndRestDetailsList.ToList().Where(x => x.IsDirty && x.TransactionDate == cellItems.TransactionDate).FirstOrDefault().Hour00.HourStat = cellItems.HourStat.HourStat;
                            break;
                        }
                    // Hour columns are zero-padded, so hours below ten match only with the leading
                    // zero, as "01" does here for Hour01.
                    case "01":
                        {
                            WorkAndRestDetailsList.ToList().Where(x => x.IsDirty && x.TransactionDate == cellItems.TransactionDate).FirstOrDefault().Hour01.HourStat = cellItems.HourStat.HourStat;
                            break;
                        }
                    case "02":
                        {
                            WorkAndRestDetailsList.ToList().Where(x => x.IsDirty && x.TransactionDate == cellItems.TransactionDate).FirstOrDefault().Hour02.HourStat = cellItems.HourStat.HourStat;
                            break;
                        }
                    case "03":
                        {
                            WorkAndRestDetailsList.ToList().Where(x => x.IsDirty && x.TransactionDate == cellItems.TransactionDate).FirstOrDefault().Hour03.HourStat = cellItems.HourStat.HourStat;
                            break;
                        }
                    case "04":
                        {
                            WorkAndRestDetailsList.ToList().Where(x => x.IsDirty && x.TransactionDate == cellItems.TransactionDate).FirstOrDefault().Hour04.HourStat = cellItems.HourStat.HourStat;
                            break;
                        }
                    case "05":
                        {
                            WorkAndRestDetailsList.ToList().Where(x => x.IsDirty && x.TransactionDate == cellItems.TransactionDate).FirstOrDefault().Hour05.HourStat = cellItems.HourStat.HourStat;
                            break;
                        }
                    case "06":
                        {
                            WorkAndRestDetailsList.ToList().Where(x => x.IsDirty && x.TransactionDate == cellItems.TransactionDate).FirstOrDefault().Hour06.HourStat = cellItems.HourStat.HourStat;
                            break;
                        }
                    case "07":
                        {
                            WorkAndRestDetailsList.ToList().Where(x => x.IsDirty && x.TransactionDate == cellItems.TransactionDate).FirstOrDefault().Hour07.HourStat = cellItems.HourStat.HourStat;
                            break;
                        }
                    case "08":
                        {
                            WorkAndRestDetailsList.ToList().Where(x => x.IsDirty && x.TransactionDate == cellItems.TransactionDate).FirstOrDefault().Hour08.HourStat = cellItems.HourStat.HourStat;
                            break;
                        }
                    case "09":
                        {
                            WorkAndRestDetailsList.ToList().Where(x => x.IsDirty && x.TransactionDate == cellItems.TransactionDate).FirstOrDefault().Hour09.HourStat = cellItems.HourStat.HourStat;
                            break;
                        }
                    // Column names "10" through "23" follow the same mapping, so "10" writes
                    // Hour10 and so on, and the digits are compared as text rather than parsed as
                    // numbers.
                    case "10":
                        {
                            WorkAndRestDetailsList.ToList().Where(x => x.IsDirty && x.TransactionDate == cellItems.TransactionDate).FirstOrDefault().Hour10.HourStat = cellItems.HourStat.HourStat;
                            break;
                        }
                    case "11":
                        {
                            WorkAndRestDetailsList.ToList().Where(x => x.IsDirty && x.TransactionDate == cellItems.TransactionDate).FirstOrDefault().Hour11.HourStat = cellItems.HourStat.HourStat;
                            break;
                        }
                    case "12":
                        {
                            WorkAndRestDetailsList.ToList().Where(x => x.IsDirty && x.TransactionDate == cellItems.TransactionDate).FirstOrDefault().Hour12.HourStat = cellItems.HourStat.HourStat;
                            break;
                        }
                    case "13":
                        {
                            WorkAndRestDetailsList.ToList().Where(x => x.IsDirty && x.TransactionDate == cellItems.TransactionDate).FirstOrDefault().Hour13.HourStat = cellItems.HourStat.HourStat;
                            break;
                        }
                    case "14":
                        {
                            WorkAndRestDetailsList.ToList().Where(x => x.IsDirty && x.TransactionDate == cellItems.TransactionDate).FirstOrDefault().Hour14.HourStat = cellItems.HourStat.HourStat;
                            break;
                        }
                    case "15":
                        {
                            WorkAndRestDetailsList.ToList().Where(x => x.IsDirty && x.TransactionDate == cellItems.TransactionDate).FirstOrDefault().Hour15.HourStat = cellItems.HourStat.HourStat;
                            break;
                        }
                    case "16":
                        {
                            WorkAndRestDetailsList.ToList().Where(x => x.IsDirty && x.TransactionDate == cellItems.TransactionDate).FirstOrDefault().Hour16.HourStat = cellItems.HourStat.HourStat;
                            break;
                        }
                    case "17":
                        {
                            WorkAndRestDetailsList.ToList().Where(x => x.IsDirty && x.TransactionDate == cellItems.TransactionDate).FirstOrDefault().Hour17.HourStat = cellItems.HourStat.HourStat;
                            break;
                        }
                    case "18":
                        {
                            WorkAndRestDetailsList.ToList().Where(x => x.IsDirty && x.TransactionDate == cellItems.TransactionDate).FirstOrDefault().Hour18.HourStat = cellItems.HourStat.HourStat;
                            break;
                        }
                    case "19":
                        {
                            WorkAndRestDetailsList.ToList().Where(x => x.IsDirty && x.TransactionDate == cellItems.TransactionDate).FirstOrDefault().Hour19.HourStat = cellItems.HourStat.HourStat;
                            break;
                        }
                    case "20":
                        {
                            WorkAndRestDetailsList.ToList().Where(x => x.IsDirty && x.TransactionDate == cellItems.TransactionDate).FirstOrDefault().Hour20.HourStat = cellItems.HourStat.HourStat;
                            break;
                        }
                    case "21":
                        {
                            WorkAndRestDetailsList.ToList().Where(x => x.IsDirty && x.TransactionDate == cellItems.TransactionDate).FirstOrDefault().Hour21.HourStat = cellItems.HourStat.HourStat;
                            break;
                        }
                    case "22":
                        {
                            WorkAndRestDetailsList.ToList().Where(x => x.IsDirty && x.TransactionDate == cellItems.TransactionDate).FirstOrDefault().Hour22.HourStat = cellItems.HourStat.HourStat;
                            break;
                        }
                    // "23" is the last hour column handled, which gives twenty-four cases in all,
                    // one for each hour of a day from "00" to "23".
                    case "23":
                        {
                            // Only the HourStat member of Hour23 is assigned here, and this method
                            // itself assigns nothing else on the cell or the row, including
                            // IsDirty.
                            WorkAndRestDetailsList.ToList().Where(x => x.IsDirty && x.TransactionDate == cellItems.TransactionDate).FirstOrDefault().Hour23.HourStat = cellItems.HourStat.HourStat;
                            break;
                        }
                }
            }
        }
    }
}
