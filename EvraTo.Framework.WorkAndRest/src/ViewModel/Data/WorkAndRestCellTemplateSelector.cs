/*
 * Picks the DataTemplate that draws one hour cell in a grid of crew work and rest hours.
 * SelectTemplate turns the row item into a CrewMonthHistoryResponseViewModel, whether the item is
 * a rank's default hours, a month history row or a daily hours row. It then uses the cell's column
 * header to choose one of the 24 hour properties and passes that hour's HourStat to GetCellStatus.
 * GetCellStatus maps the state to one of the template properties. Those properties are the
 * selector's only state: they are set from outside, and nothing here writes them.
 */
using System.Windows;
using System.Windows.Controls;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.WorkAndRest;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Data
{
    /// <summary>
    /// WorkAndRestCellTemplateSelector
    /// </summary>
    public class WorkAndRestCellTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Apart from a few spellings noted at their cases, each property is named after a
        /// WorkAndRestHourState member with "Template" added, and GetCellStatus pairs them by that
        /// naming. This first group covers plain normal and overtime time as whole hours, single
        /// halves and mixed halves.
        /// </summary>
        public DataTemplate NormalSecondHalfTemplate { get; set; }
        public DataTemplate OvertimeSecondHalfTemplate { get; set; }
        public DataTemplate NormalFirstHalfTemplate { get; set; }
        public DataTemplate NormalHourTemplate { get; set; }
        /// <summary>
        /// This name and its error form below say "FirstHour" where the other mixed properties say
        /// "FirstHalf". It matches the state NormalFirstHourAndOvertimeSecondHalf, so XAML that
        /// sets it must use the name as written.
        /// </summary>
        public DataTemplate NormalFirstHourAndOvertimeSecondHalfTemplate { get; set; }
        public DataTemplate OvertimeFirstHalfTemplate { get; set; }
        public DataTemplate OvertimeFirstHalfAndNormalSecondHalfTemplate { get; set; }
        public DataTemplate OvertimeHourTemplate { get; set; }
        /// <summary>
        /// No rest error property exists here. GetCellStatus maps rest only through RestHour, so
        /// every rest cell is drawn with this one template.
        /// </summary>
        public DataTemplate RestHourTemplate { get; set; }
        /// <summary>
        /// The error group repeats the normal and overtime shapes one for one. The selector makes
        /// no error check of its own: an error template is chosen only when the hour's stored state
        /// is itself an ...Error member.
        /// </summary>
        public DataTemplate NormalSecondHalfErrorTemplate { get; set; }
        public DataTemplate OvertimeSecondHalfErrorTemplate { get; set; }
        public DataTemplate NormalFirstHalfErrorTemplate { get; set; }
        public DataTemplate NormalHourErrorTemplate { get; set; }
        public DataTemplate NormalFirstHourAndOvertimeSecondHalfErrorTemplate { get; set; }
        public DataTemplate OvertimeFirstHalfErrorTemplate { get; set; }
        public DataTemplate OvertimeFirstHalfAndNormalSecondHalfErrorTemplate { get; set; }
        public DataTemplate OvertimeHourErrorTemplate { get; set; }
        /// <summary>
        /// The drill group covers the full hour, each half, and drill paired with a normal or
        /// overtime half in either order, each with an error form.
        /// </summary>
        public DataTemplate DrillHourTemplate { get; set; }
        public DataTemplate DrillFirstHalfTemplate { get; set; }
        public DataTemplate DrillSecondHalfTemplete { get; set; }
        public DataTemplate DrillFirstHalfErrorTemplate { get; set; }
        public DataTemplate DrillSecondHalfErrorTemplate { get; set; }
        public DataTemplate DrillHourErrorTemplate { get; set; }
        public DataTemplate DrillFirstHalfAndNormalSecondHalfTemplate { get; set; }
        public DataTemplate NormalFirstHalfAndDrillSecondHalfTemplate { get; set; }
        public DataTemplate DrillFirstHalfAndOvertimeSecondHalfTemplate { get; set; }
        public DataTemplate OvertimeFirstHalfAndDrillSecondHalfTemplate { get; set; }
        public DataTemplate DrillFirstHalfAndNormalSecondHalfErrorTemplate { get; set; }
        public DataTemplate DrillFirstHalfAndOvertimeSecondHalfErrorTemplate { get; set; }
        public DataTemplate DrillFirstHalfErrorTemplateAndNormalSecondHalfTemplate { get; set; }
        public DataTemplate DrillFirstHalfErrorTemplateAndOvertimeSecondHalfTemplate { get; set; }
        public DataTemplate NormalFirstHalfAndDrillSecondHalfErrorTemplate { get; set; }
        public DataTemplate OvertimeFirstHalfAndDrillSecondHalfErrorTemplate { get; set; }
        public DataTemplate NormalFirstHalfErrorTemplateAndDrillSecondHalfTemplate { get; set; }
        public DataTemplate OvertimeFirstHalfErrorTemplateAndDrillSecondHalfTemplate { get; set; }
        /// <summary>
        /// The medical group mirrors the drill group and also pairs medical with drill in both
        /// orders.
        /// </summary>
        public DataTemplate MedicalHourTemplate { get; set; }
        public DataTemplate MedicalFirstHalfTemplate { get; set; }
        public DataTemplate MedicalSecondHalfTemplate { get; set; }
        public DataTemplate MedicalFirstHalfAndNormalSecondHalfTemplate { get; set; }
        public DataTemplate NormalFirstHalfAndMedicalSecondHalfTemplate { get; set; }
        public DataTemplate MedicalFirstHalfAndDrillSecondHalfTemplate { get; set; }
        public DataTemplate DrillFirstHalfAndMedicalSecondHalfTemplate { get; set; }
        public DataTemplate MedicalFirstHalfAndOvertimeSecondHalfTemplate { get; set; }
        public DataTemplate OvertimeFirstHalfAndMedicalSecondHalfTemplate { get; set; }
        public DataTemplate MedicalHourErrorTemplate { get; set; }
        public DataTemplate MedicalFirstHalfErrorTemplate { get; set; }
        public DataTemplate MedicalSecondHalfErrorTemplate { get; set; }
        public DataTemplate MedicalFirstHalfAndNormalSecondHalfErrorTemplate { get; set; }
        public DataTemplate NormalFirstHalfAndMedicalSecondHalfErrorTemplate { get; set; }
        public DataTemplate MedicalFirstHalfAndDrillSecondHalfErrorTemplate { get; set; }
        public DataTemplate DrillFirstHalfAndMedicalSecondHalfErrorTemplate { get; set; }
        public DataTemplate MedicalFirstHalfAndOvertimeSecondHalfErrorTemplate { get; set; }
        public DataTemplate OvertimeFirstHalfAndMedicalSecondHalfErrorTemplate { get; set; }
        /// <summary>
        /// Picks the template for one hour cell of the Telerik grid. The row item decides where the
        /// hour states come from, and the column header ("00" to "23") decides which hour is read.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // This local has the same name as its type. C# still resolves the later typeof(...)
            // and new ... uses to the type, so those type references are unaffected. It stays null
            // until one of the branches below finds hour data.
            CrewMonthHistoryResponseViewModel CrewMonthHistoryResponseViewModel = null;
            // Assigned on every path below before it is returned.
            DataTemplate dataTemplate;
            // The type is compared exactly, so a subclass of RankDefaultHoursViewModel falls
            // through to the later branches instead of this one.
            if (item != null && item.GetType() == typeof(RankDefaultHoursViewModel))
            {
                // This cast cannot give null, because the exact runtime type was checked just
                // above.
                RankDefaultHoursViewModel rankDefaultHoursViewModel = item as RankDefaultHoursViewModel;
                // Default hours for a rank are copied into a month history object so that the same
                // per-hour lookup below works for both row types.
                CrewMonthHistoryResponseViewModel = new CrewMonthHistoryResponseViewModel()
                {
                    Hour00 = rankDefaultHoursViewModel.Hour00,
                    Hour01 = rankDefaultHoursViewModel.Hour01,
                    Hour02 = rankDefaultHoursViewModel.Hour02,
                    Hour03 = rankDefaultHoursViewModel.Hour03,
                    Hour04 = rankDefaultHoursViewModel.Hour04,
                    Hour05 = rankDefaultHoursViewModel.Hour05,
                    Hour06 = rankDefaultHoursViewModel.Hour06,
                    Hour07 = rankDefaultHoursViewModel.Hour07,
                    Hour08 = rankDefaultHoursViewModel.Hour08,
                    Hour09 = rankDefaultHoursViewModel.Hour09,
                    Hour10 = rankDefaultHoursViewModel.Hour10,
                    Hour11 = rankDefaultHoursViewModel.Hour11,
                    Hour12 = rankDefaultHoursViewModel.Hour12,
                    Hour13 = rankDefaultHoursViewModel.Hour13,
                    Hour14 = rankDefaultHoursViewModel.Hour14,
                    Hour15 = rankDefaultHoursViewModel.Hour15,
                    Hour16 = rankDefaultHoursViewModel.Hour16,
                    Hour17 = rankDefaultHoursViewModel.Hour17,
                    Hour18 = rankDefaultHoursViewModel.Hour18,
                    Hour19 = rankDefaultHoursViewModel.Hour19,
                    Hour20 = rankDefaultHoursViewModel.Hour20,
                    Hour21 = rankDefaultHoursViewModel.Hour21,
                    Hour22 = rankDefaultHoursViewModel.Hour22,
                    Hour23 = rankDefaultHoursViewModel.Hour23
                };
            }
            else if (item != null && item.GetType() == typeof(CrewMonthHistoryResponseViewModel))
            {
                // The row itself becomes the source of the hours, so its own Hour00 to Hour23 are
                // read directly.
                CrewMonthHistoryResponseViewModel = item as CrewMonthHistoryResponseViewModel;
            }
            // Any other non-null item is assumed to be a CrewDailyHoursResponseViewModel; an item
            // of another type makes the "as" cast null and the member access throws.
            if(CrewMonthHistoryResponseViewModel == null && item != null)
            {

                CrewMonthHistoryResponseViewModel = (item as CrewDailyHoursResponseViewModel).CrewHoursStatHistory;
            }
            // A null item, or a daily row with no history, gets an empty template and the cell
            // shows nothing.
            dataTemplate = new DataTemplate();
            // Only a row that yielded hour data reaches the header switch. Otherwise the empty
            // template made above is returned unchanged.
            if (CrewMonthHistoryResponseViewModel != null)
            {
                // The container is cast to a Telerik grid cell and its header text is matched; a
                // header outside "00" to "23" keeps the empty template.
                switch (((Telerik.Windows.Controls.GridView.GridViewCellBase)container).Column.Header.ToString())
                {
                    // Each hour property must be non-null here, since HourStat is read with no
                    // check.
                    case "00":
                        // The header text is compared as an exact string, so a header of "7" would
                        // not match "07". A header object other than a string matches only if its
                        // ToString gives the two-digit text, and a null header throws before any
                        // case is tried. Example: in column "07", an Hour07.HourStat of
                        // OvertimeFirstHalf makes GetCellStatus return OvertimeFirstHalfTemplate.
                        dataTemplate = GetCellStatus(CrewMonthHistoryResponseViewModel.Hour00.HourStat);
                        break;
                    case "01":
                        dataTemplate = GetCellStatus(CrewMonthHistoryResponseViewModel.Hour01.HourStat);
                        break;
                    case "02":
                        dataTemplate = GetCellStatus(CrewMonthHistoryResponseViewModel.Hour02.HourStat);
                        break;
                    case "03":
                        dataTemplate = GetCellStatus(CrewMonthHistoryResponseViewModel.Hour03.HourStat);
                        break;
                    case "04":
                        dataTemplate = GetCellStatus(CrewMonthHistoryResponseViewModel.Hour04.HourStat);
                        break;
                    case "05":
                        dataTemplate = GetCellStatus(CrewMonthHistoryResponseViewModel.Hour05.HourStat);
                        break;
                    case "06":
                        dataTemplate = GetCellStatus(CrewMonthHistoryResponseViewModel.Hour06.HourStat);
                        break;
                    case "07":
                        dataTemplate = GetCellStatus(CrewMonthHistoryResponseViewModel.Hour07.HourStat);
                        break;
                    case "08":
                        dataTemplate = GetCellStatus(CrewMonthHistoryResponseViewModel.Hour08.HourStat);
                        break;
                    case "09":
                        dataTemplate = GetCellStatus(CrewMonthHistoryResponseViewModel.Hour09.HourStat);
                        break;
                    case "10":
                        dataTemplate = GetCellStatus(CrewMonthHistoryResponseViewModel.Hour10.HourStat);
                        break;
                    case "11":
                        dataTemplate = GetCellStatus(CrewMonthHistoryResponseViewModel.Hour11.HourStat);
                        break;
                    case "12":
                        dataTemplate = GetCellStatus(CrewMonthHistoryResponseViewModel.Hour12.HourStat);
                        break;
                    case "13":
                        dataTemplate = GetCellStatus(CrewMonthHistoryResponseViewModel.Hour13.HourStat);
                        break;
                    case "14":
                        dataTemplate = GetCellStatus(CrewMonthHistoryResponseViewModel.Hour14.HourStat);
                        break;
                    case "15":
                        dataTemplate = GetCellStatus(CrewMonthHistoryResponseViewModel.Hour15.HourStat);
                        break;
                    case "16":
                        dataTemplate = GetCellStatus(CrewMonthHistoryResponseViewModel.Hour16.HourStat);
                        break;
                    case "17":
                        dataTemplate = GetCellStatus(CrewMonthHistoryResponseViewModel.Hour17.HourStat);
                        break;
                    case "18":
                        dataTemplate = GetCellStatus(CrewMonthHistoryResponseViewModel.Hour18.HourStat);
                        break;
                    case "19":
                        dataTemplate = GetCellStatus(CrewMonthHistoryResponseViewModel.Hour19.HourStat);
                        break;
                    case "20":
                        dataTemplate = GetCellStatus(CrewMonthHistoryResponseViewModel.Hour20.HourStat);
                        break;
                    case "21":
                        dataTemplate = GetCellStatus(CrewMonthHistoryResponseViewModel.Hour21.HourStat);
                        break;
                    case "22":
                        dataTemplate = GetCellStatus(CrewMonthHistoryResponseViewModel.Hour22.HourStat);
                        break;
                    case "23":
                        dataTemplate = GetCellStatus(CrewMonthHistoryResponseViewModel.Hour23.HourStat);
                        break;
                }
            }
            // The result is either the empty template created above or whatever GetCellStatus
            // returned. No further fallback is added here, so a null from GetCellStatus reaches
            // the grid as null.
            return dataTemplate;
        }
        /// <summary>
        /// Maps one hour state to the template of the same name. A state with no case here gets a
        /// new empty template, and a state whose template property was never set in XAML yields
        /// null.
        /// </summary>
        DataTemplate GetCellStatus(WorkAndRestHourState hours)
        {
            // A new fallback instance is created on every call, so no empty template is shared
            // between cells.
            DataTemplate result = new DataTemplate();
            // To draw a new hour state, add a template property and a case here. If only the enum
            // member is added, those cells fall to the empty fallback and show nothing.
            switch (hours)
            {
                // These first cases cover plain normal and overtime states plus rest, each paired
                // with the property of the same name.
                case WorkAndRestHourState.NormalFirstHalf:
                    result = NormalFirstHalfTemplate;
                    break;
                case WorkAndRestHourState.NormalFirstHourAndOvertimeSecondHalf:
                    result = NormalFirstHourAndOvertimeSecondHalfTemplate;
                    break;
                case WorkAndRestHourState.NormalHour:
                    result = NormalHourTemplate;
                    break;
                case WorkAndRestHourState.NormalSecondHalf:
                    result = NormalSecondHalfTemplate;
                    break;
                case WorkAndRestHourState.OvertimeFirstHalf:
                    result = OvertimeFirstHalfTemplate;
                    break;
                case WorkAndRestHourState.OvertimeFirstHalfAndNormalSecondHalf:
                    result = OvertimeFirstHalfAndNormalSecondHalfTemplate;
                    break;
                case WorkAndRestHourState.OvertimeHour:
                    result = OvertimeHourTemplate;
                    break;
                case WorkAndRestHourState.OvertimeSecondHalf:
                    result = OvertimeSecondHalfTemplate;
                    break;
                case WorkAndRestHourState.RestHour:
                    result = RestHourTemplate;
                    break;
                // From here on, each ...Error state pairs with its ...ErrorTemplate property. The
                // cases follow the plain shapes above, but not in the same order, so match cases
                // by name when editing, not by position.
                case WorkAndRestHourState.NormalSecondHalfError:
                    result = NormalSecondHalfErrorTemplate;
                    break;
                case WorkAndRestHourState.OvertimeSecondHalfError:
                    result = OvertimeSecondHalfErrorTemplate;
                    break;
                case WorkAndRestHourState.NormalFirstHalfError:
                    result = NormalFirstHalfErrorTemplate;
                    break;
                case WorkAndRestHourState.NormalHourError:
                    result = NormalHourErrorTemplate;
                    break;
                case WorkAndRestHourState.NormalFirstHourAndOvertimeSecondHalfError:
                    result = NormalFirstHourAndOvertimeSecondHalfErrorTemplate;
                    break;
                case WorkAndRestHourState.OvertimeFirstHalfError:
                    result = OvertimeFirstHalfErrorTemplate;
                    break;
                case WorkAndRestHourState.OvertimeFirstHalfAndNormalSecondHalfError:
                    result = OvertimeFirstHalfAndNormalSecondHalfErrorTemplate;
                    break;
                case WorkAndRestHourState.OvertimeHourError:
                    result = OvertimeHourErrorTemplate;
                    break;
                // Drill states begin here. Example: an hour whose state is DrillHour returns
                // DrillHourTemplate, and DrillHourError returns DrillHourErrorTemplate.
                case WorkAndRestHourState.DrillHour:
                    result = DrillHourTemplate;
                    break;
                case WorkAndRestHourState.DrillFirstHalf:
                    result = DrillFirstHalfTemplate;
                    break;
                case WorkAndRestHourState.DrillSecondHalf:
                    // This property name is spelled "Templete", so any XAML that sets it must use
                    // that spelling or drill second-half cells get no template.
                    result = DrillSecondHalfTemplete;
                    break;
                case WorkAndRestHourState.DrillFirstHalfError:
                    result = DrillFirstHalfErrorTemplate;
                    break;
                case WorkAndRestHourState.DrillSecondHalfError:
                    result = DrillSecondHalfErrorTemplate;
                    break;
                case WorkAndRestHourState.DrillHourError:
                    result = DrillHourErrorTemplate;
                    break;
                // The order of the names tells these states apart.
                // DrillFirstHalfAndNormalSecondHalf and NormalFirstHalfAndDrillSecondHalf are
                // separate states with separate templates, so swapping their templates in XAML
                // would swap which half is drawn as drill.
                case WorkAndRestHourState.DrillFirstHalfAndNormalSecondHalf:
                    result = DrillFirstHalfAndNormalSecondHalfTemplate;
                    break;
                case WorkAndRestHourState.NormalFirstHalfAndDrillSecondHalf:
                    result = NormalFirstHalfAndDrillSecondHalfTemplate;
                    break;
                case WorkAndRestHourState.DrillFirstHalfAndOvertimeSecondHalf:
                    result = DrillFirstHalfAndOvertimeSecondHalfTemplate;
                    break;
                case WorkAndRestHourState.OvertimeFirstHalfAndDrillSecondHalf:
                    result = OvertimeFirstHalfAndDrillSecondHalfTemplate;
                    break;
                // Here the error belongs to the pairing as a whole, or to the drill half, and the
                // property simply adds "ErrorTemplate" to the state name, as in the plain pattern.
                case WorkAndRestHourState.DrillFirstHalfAndNormalSecondHalfError:
                    result = DrillFirstHalfAndNormalSecondHalfErrorTemplate;
                    break;
                case WorkAndRestHourState.DrillFirstHalfAndOvertimeSecondHalfError:
                    result = DrillFirstHalfAndOvertimeSecondHalfErrorTemplate;
                    break;
                // The state spells the error after the first half; the matching property carries
                // "Template" in the middle of its name, and XAML must use that exact name.
                case WorkAndRestHourState.DrillFirstHalfErrorAndNormalSecondHalf:
                    result = DrillFirstHalfErrorTemplateAndNormalSecondHalfTemplate;
                    break;
                case WorkAndRestHourState.DrillFirstHalfErrorAndOvertimeSecondHalf:
                    result = DrillFirstHalfErrorTemplateAndOvertimeSecondHalfTemplate;
                    break;
                // The error sits on the drill second half. Both state and property put "Error"
                // just before "Template", so these two follow the usual naming.
                case WorkAndRestHourState.NormalFirstHalfAndDrillSecondHalfError:
                    result = NormalFirstHalfAndDrillSecondHalfErrorTemplate;
                    break;
                case WorkAndRestHourState.OvertimeFirstHalfAndDrillSecondHalfError:
                    result = OvertimeFirstHalfAndDrillSecondHalfErrorTemplate;
                    break;
                // The error sits on the first half again, so these two use the property names with
                // "Template" after each half, not the plain pattern.
                case WorkAndRestHourState.NormalFirstHalfErrorAndDrillSecondHalf:
                    result = NormalFirstHalfErrorTemplateAndDrillSecondHalfTemplate;
                    break;
                case WorkAndRestHourState.OvertimeFirstHalfErrorAndDrillSecondHalf:
                    result = OvertimeFirstHalfErrorTemplateAndDrillSecondHalfTemplate;
                    break;

                // Medical states come in the same full hour, half hour and mixed half pairs as
                // drill, each with an error form.
                case WorkAndRestHourState.MedicalHour:
                    // Example: an hour whose whole state is MedicalHour returns
                    // MedicalHourTemplate. A half-hour medical state goes to the first-half or
                    // second-half property instead.
                    result = MedicalHourTemplate;
                    break;
                case WorkAndRestHourState.MedicalHourError:
                    result = MedicalHourErrorTemplate;
                    break;
                case WorkAndRestHourState.MedicalFirstHalf:
                    result = MedicalFirstHalfTemplate;
                    break;
                case WorkAndRestHourState.MedicalSecondHalf:
                    result = MedicalSecondHalfTemplate;
                    break;
                case WorkAndRestHourState.MedicalFirstHalfError:
                    result = MedicalFirstHalfErrorTemplate;
                    break;
                case WorkAndRestHourState.MedicalSecondHalfError:
                    result = MedicalSecondHalfErrorTemplate;
                    break;
                // Medical paired with a normal half, in either order, each with an error form that
                // adds "ErrorTemplate" to the state name.
                case WorkAndRestHourState.MedicalFirstHalfAndNormalSecondHalf:
                    result = MedicalFirstHalfAndNormalSecondHalfTemplate;
                    break;
                case WorkAndRestHourState.NormalFirstHalfAndMedicalSecondHalf:
                    result = NormalFirstHalfAndMedicalSecondHalfTemplate;
                    break;
                case WorkAndRestHourState.MedicalFirstHalfAndNormalSecondHalfError:
                    result = MedicalFirstHalfAndNormalSecondHalfErrorTemplate;
                    break;
                case WorkAndRestHourState.NormalFirstHalfAndMedicalSecondHalfError:
                    result = NormalFirstHalfAndMedicalSecondHalfErrorTemplate;
                    break;
                // Medical and drill are also combined with each other in both orders. These four
                // cases are the only places where two non-plain kinds share one hour.
                case WorkAndRestHourState.MedicalFirstHalfAndDrillSecondHalf:
                    result = MedicalFirstHalfAndDrillSecondHalfTemplate;
                    break;
                case WorkAndRestHourState.DrillFirstHalfAndMedicalSecondHalf:
                    result = DrillFirstHalfAndMedicalSecondHalfTemplate;
                    break;
                case WorkAndRestHourState.MedicalFirstHalfAndDrillSecondHalfError:
                    result = MedicalFirstHalfAndDrillSecondHalfErrorTemplate;
                    break;
                case WorkAndRestHourState.DrillFirstHalfAndMedicalSecondHalfError:
                    result = DrillFirstHalfAndMedicalSecondHalfErrorTemplate;
                    break;
                // The last pairing is medical with overtime, again in both orders and with error
                // forms. After these, any state not listed keeps the fallback.
                case WorkAndRestHourState.MedicalFirstHalfAndOvertimeSecondHalf:
                    result = MedicalFirstHalfAndOvertimeSecondHalfTemplate;
                    break;
                case WorkAndRestHourState.OvertimeFirstHalfAndMedicalSecondHalf:
                    result = OvertimeFirstHalfAndMedicalSecondHalfTemplate;
                    break;
                case WorkAndRestHourState.MedicalFirstHalfAndOvertimeSecondHalfError:
                    result = MedicalFirstHalfAndOvertimeSecondHalfErrorTemplate;
                    break;
                case WorkAndRestHourState.OvertimeFirstHalfAndMedicalSecondHalfError:
                    result = OvertimeFirstHalfAndMedicalSecondHalfErrorTemplate;
                    break;
            }
            // The same selector instance serves every cell, so this result depends only on the
            // hour state passed in, not on which cell asked.
            return result;
        }
    }
}
