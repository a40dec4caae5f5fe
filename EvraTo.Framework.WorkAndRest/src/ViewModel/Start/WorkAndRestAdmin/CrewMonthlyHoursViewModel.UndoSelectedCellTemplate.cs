/*
 * Copies an hour status held in a CrewHoursUndoRedoViewModel record back into one hour slot of a
 * row in WorkAndRestDetailsList, the collection this partial class holds. The record supplies
 * three things: the TransactionDate that picks the row, the two-digit HourColumnName that picks
 * which of the 24 HourNN properties to write, and the HourStat value to write. Only rows flagged
 * IsDirty are ever considered, so a record whose date matches only clean rows changes nothing.
 */
using System.Linq;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.WorkAndRest.ViewModel.Data;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
    public partial class CrewMonthlyHoursViewModel : BaseNavigationViewModel
    {
        #region private function
       
        /// <summary>
        /// Private entry point that does nothing when cellItems is null. The record's HourStat is
        /// itself an object carrying both the column name and the status value, read as
        /// cellItems.HourStat.HourColumnName and cellItems.HourStat.HourStat.
        /// </summary>
        private void UndoSelectedCellTemplate(CrewHoursUndoRedoViewModel cellItems)
        {
            // Every case below calls FirstOrDefault and uses its result directly, and this guard
            // is what makes that work. Each case repeats the same predicate, so once Any has found
            // a dirty row with this date, the lookup inside the switch finds it too. If several
            // dirty rows share the date, only the first in list order is written.
            if (cellItems != null && WorkAndRestDetailsList.ToList().Any(x => x.IsDirty && x.TransactionDate == cellItems.TransactionDate))
            {
                // Matching is an exact string comparison on two-digit, zero-padded hours from "00"
                // to "23". A value such as "7" or "24" matches no case, and with no default branch
                // the call leaves every row unchanged.
                switch (cellItems.HourStat.HourColumnName)
                {
                    case "00":
                        // Worked example: a record dated the 5th with HourColumnName "00" and
                        // status S finds the first dirty row dated the 5th and sets its
                        // Hour00.HourStat to S. The other 23 hour slots of that row are not
                        // touched.
                        WorkAndRestDetailsList.ToList().Where(x => x.IsDirty && x.TransactionDate == cellItems.TransactionDate).FirstOrDefault().Hour00.HourStat = cellItems.HourStat.HourStat;
                        break;
                    case "01":
                        // Every case from here down follows the same pattern, differing only in
                        // which HourNN property receives the status. Adding or renaming an hour
                        // property means adding or editing the matching case string by hand.
                        WorkAndRestDetailsList.ToList().Where(x => x.IsDirty && x.TransactionDate == cellItems.TransactionDate).FirstOrDefault().Hour01.HourStat = cellItems.HourStat.HourStat;
                        break;
                    case "02":
                        WorkAndRestDetailsList.ToList().Where(x => x.IsDirty && x.TransactionDate == cellItems.TransactionDate).FirstOrDefault().Hour02.HourStat = cellItems.HourStat.HourStat;
                        break;
                    case "03":
                        WorkAndRestDetailsList.ToList().Where(x => x.IsDirty && x.TransactionDate == cellItems.TransactionDate).FirstOrDefault().Hour03.HourStat = cellItems.HourStat.HourStat;
                        break;
                    case "04":
                        WorkAndRestDetailsList.ToList().Where(x => x.IsDirty && x.TransactionDate == cellItems.TransactionDate).FirstOrDefault().Hour04.HourStat = cellItems.HourStat.HourStat;
                        break;
                    case "05":
                        WorkAndRestDetailsList.ToList().Where(x => x.IsDirty && x.TransactionDate == cellItems.TransactionDate).FirstOrDefault().Hour05.HourStat = cellItems.HourStat.HourStat;
                        break;
                    case "06":
                        WorkAndRestDetailsList.ToList().Where(x => x.IsDirty && x.TransactionDate == cellItems.TransactionDate).FirstOrDefault().Hour06.HourStat = cellItems.HourStat.HourStat;
                        break;
                    case "07":
                        WorkAndRestDetailsList.ToList().Where(x => x.IsDirty && x.TransactionDate == cellItems.TransactionDate).FirstOrDefault().Hour07.HourStat = cellItems.HourStat.HourStat;
                        break;
                    case "08":
                        WorkAndRestDetailsList.ToList().Where(x => x.IsDirty && x.TransactionDate == cellItems.TransactionDate).FirstOrDefault().Hour08.HourStat = cellItems.HourStat.HourStat;
                        break;
                    case "09":
                        WorkAndRestDetailsList.ToList().Where(x => x.IsDirty && x.TransactionDate == cellItems.TransactionDate).FirstOrDefault().Hour09.HourStat = cellItems.HourStat.HourStat;
                        break;
                    case "10":
                        WorkAndRestDetailsList.ToList().Where(x => x.IsDirty && x.TransactionDate == cellItems.TransactionDate).FirstOrDefault().Hour10.HourStat = cellItems.HourStat.HourStat;
                        break;
                    case "11":
                        WorkAndRestDetailsList.ToList().Where(x => x.IsDirty && x.TransactionDate == cellItems.TransactionDate).FirstOrDefault().Hour11.HourStat = cellItems.HourStat.HourStat;
                        break;
                    case "12":
                        WorkAndRestDetailsList.ToList().Where(x => x.IsDirty && x.TransactionDate == cellItems.TransactionDate).FirstOrDefault().Hour12.HourStat = cellItems.HourStat.HourStat;
                        break;
                    case "13":
                        WorkAndRestDetailsList.ToList().Where(x => x.IsDirty && x.TransactionDate == cellItems.TransactionDate).FirstOrDefault().Hour13.HourStat = cellItems.HourStat.HourStat;
                        break;
                    case "14":
                        WorkAndRestDetailsList.ToList().Where(x => x.IsDirty && x.TransactionDate == cellItems.TransactionDate).FirstOrDefault().Hour14.HourStat = cellItems.HourStat.HourStat;
                        break;
                    case "15":
                        WorkAndRestDetailsList.ToList().Where(x => x.IsDirty && x.TransactionDate == cellItems.TransactionDate).FirstOrDefault().Hour15.HourStat = cellItems.HourStat.HourStat;
                        break;
                    case "16":
                        WorkAndRestDetailsList.ToList().Where(x => x.IsDirty && x.TransactionDate == cellItems.TransactionDate).FirstOrDefault().Hour16.HourStat = cellItems.HourStat.HourStat;
                        break;
                    case "17":
                        WorkAndRestDetailsList.ToList().Where(x => x.IsDirty && x.TransactionDate == cellItems.TransactionDate).FirstOrDefault().Hour17.HourStat = cellItems.HourStat.HourStat;
                        break;
                    case "18":
                        WorkAndRestDetailsList.ToList().Where(x => x.IsDirty && x.TransactionDate == cellItems.TransactionDate).FirstOrDefault().Hour18.HourStat = cellItems.HourStat.HourStat;
                        break;
                    case "19":
                        WorkAndRestDetailsList.ToList().Where(x => x.IsDirty && x.TransactionDate == cellItems.TransactionDate).FirstOrDefault().Hour19.HourStat = cellItems.HourStat.HourStat;
                        break;
                    case "20":
                        WorkAndRestDetailsList.ToList().Where(x => x.IsDirty && x.TransactionDate == cellItems.TransactionDate).FirstOrDefault().Hour20.HourStat = cellItems.HourStat.HourStat;
                        break;
                    case "21":
                        WorkAndRestDetailsList.ToList().Where(x => x.IsDirty && x.TransactionDate == cellItems.TransactionDate).FirstOrDefault().Hour21.HourStat = cellItems.HourStat.HourStat;
                        break;
                    case "22":
                        WorkAndRestDetailsList.ToList().Where(x => x.IsDirty && x.TransactionDate == cellItems.TransactionDate).FirstOrDefault().Hour22.HourStat = cellItems.HourStat.HourStat;
                        break;
                    case "23":
                        // This is the last valid hour: "23" writes Hour23, and no case exists past
                        // it, so the switch covers exactly the 24 hours of one day.
                        WorkAndRestDetailsList.ToList().Where(x => x.IsDirty && x.TransactionDate == cellItems.TransactionDate).FirstOrDefault().Hour23.HourStat = cellItems.HourStat.HourStat;
                        break;
                }
            }
        }
        #endregion
        
    }

}
