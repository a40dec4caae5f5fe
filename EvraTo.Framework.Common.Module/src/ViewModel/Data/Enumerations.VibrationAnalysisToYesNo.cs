/*
 * Declares nested enums inside the static partial Enumerations class, covering vibration
 * parameters, voyage reporting flags, wage scale seniority, crew counts, work and rest hour
 * states, work order and work planning lookups, and a yes/no choice. Many members carry an
 * EnumValueData attribute, but long runs carry none, so those members have no display Name and no
 * KeyValue. A member without an explicit value takes the previous member's integer plus one.
 * Adding, removing or reordering such a line therefore renumbers every implicit member after it,
 * up to the next explicit value. Several enums give one integer two names, through an alias or a
 * repeated literal, so a stored number cannot always tell which name was meant.
 */
using System;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    /// <summary>
    /// The EnumValueData attribute carries a display Name and a KeyValue separate from the member
    /// itself. Renaming a member leaves both unchanged, and editing either one changes what
    /// consumers of the attribute see.
    /// </summary>
    public static partial class Enumerations
    {
        /// <summary>
        /// Key suffixes run one ahead of the integer values. AxialDisplacement 0 pairs with the key
        /// ending 01, and ShockPulse 10 pairs with 11. Keep the two in step when inserting a
        /// member.
        /// </summary>
        public enum VibrationAnalysisParameters
        {
            /// <summary>
            /// Members 0 to 8 form three axes of three measures each: Axial 0 to 2, Horizontal 3 to
            /// 5 and Vertical 6 to 8, each in Displacement, Acceleration, Velocity order. Value
            /// divided by 3 gives the axis and value modulo 3 gives the measure. For
            /// HorizontalVelocity 5, 5 / 3 = 1 picks Horizontal and 5 % 3 = 2 picks Velocity.
            /// </summary>
            [EnumValueData(Name = "AxialDisplacement", KeyValue = "GLAS00000001")]
            AxialDisplacement = 0,
            [EnumValueData(Name = "AxialAcceleration", KeyValue = "GLAS00000002")]
            AxialAcceleration = 1,
            [EnumValueData(Name = "AxialVelocity", KeyValue = "GLAS00000003")]
            AxialVelocity = 2,
            [EnumValueData(Name = "HorizontalDisplacement", KeyValue = "GLAS00000004")]
            HorizontalDisplacement = 3,
            [EnumValueData(Name = "HorizontalAcceleration", KeyValue = "GLAS00000005")]
            HorizontalAcceleration = 4,
            [EnumValueData(Name = "HorizontalVelocity", KeyValue = "GLAS00000006")]
            HorizontalVelocity = 5,
            [EnumValueData(Name = "VerticalDisplacement", KeyValue = "GLAS00000007")]
            VerticalDisplacement = 6,
            [EnumValueData(Name = "VerticalAcceleration", KeyValue = "GLAS00000008")]
            VerticalAcceleration = 7,
            [EnumValueData(Name = "VerticalVelocity", KeyValue = "GLAS00000009")]
            VerticalVelocity = 8,
            /// <summary>
            /// From here on the display names contain spaces, so matching on Name must not assume
            /// it equals the member name.
            /// </summary>
            [EnumValueData(Name = "RMS Velocity", KeyValue = "GLAS00000010")]
            RMSVelocity = 9,
            /// <summary>
            /// ShockPulse is the last member with both an explicit value and an attribute.
            /// </summary>
            [EnumValueData(Name = "Shock Pulse", KeyValue = "GLAS00000011")]
            ShockPulse = 10,
            /// <summary>
            /// OverallCondition has no value of its own, so it becomes 11, one above ShockPulse 10.
            /// It also has no EnumValueData, so it has neither a Name nor a KeyValue.
            /// </summary>
            OverallCondition,
        }

        /// <summary>
        /// KeyValue repeats the member name exactly. Renaming a member without its attribute puts
        /// the two out of step.
        /// </summary>
        public enum VoyageRepotingOverviewFlag
        {
            /// <summary>
            /// Name and KeyValue hold the same text in all five members, so a lookup by either one
            /// finds the same member.
            /// </summary>
            [EnumValueData(Name = "Office", KeyValue = "Office")]
            Office = 0,

            [EnumValueData(Name = "Vessel", KeyValue = "Vessel")]
            Vessel = 1,

            [EnumValueData(Name = "Speed", KeyValue = "Speed")]
            Speed = 2,

            [EnumValueData(Name = "Event", KeyValue = "Event")]
            Event = 3,

            /// <summary>
            /// Values run without gaps from 0 to 4, so any integer outside that range that is cast
            /// to this type names no member.
            /// </summary>
            [EnumValueData(Name = "SignOff", KeyValue = "SignOff")]
            SignOff = 4
        }


        /// <summary>
        /// Standard to ContractBased are distinct powers of two, and KeyValue holds the same number
        /// as text. Combining Rates and Bandings gives 2 + 4 = 6, which matches no single member and
        /// no KeyValue. Bands and Banding are the wage scale screens' names for Bandings and carry
        /// its key "4".
        /// </summary>
        public enum WageScaleSeniorityType
        {
            /// <summary>
            /// No member has the value 0, so default(WageScaleSeniorityType) and an unset field
            /// match none of the named members.
            /// </summary>
            [EnumValueData(Name = "Standard", KeyValue = "1")]
            Standard = 1,

            [EnumValueData(Name = "Rates", KeyValue = "2")]
            Rates = 2,

            [EnumValueData(Name = "Bandings", KeyValue = "4")]
            Bandings = 4,

            [EnumValueData(Name = "ContractBased", KeyValue = "8")]
            ContractBased = 8,
            /// <summary>
            /// Bands is implicit and follows ContractBased 8, so it is 9. Its attribute sets only
            /// KeyValue, which leaves Name unset. A reverse lookup by KeyValue "4" meets Bandings
            /// 4, Bands 9 and Banding 10, three members with different integers.
            /// </summary>
            [EnumValueData(KeyValue = "4")]
            Bands,
            /// <summary>
            /// Banding follows Bands, so it is 10. Like Bands, it shares key "4" with Bandings and
            /// sets no Name.
            /// </summary>
            [EnumValueData(KeyValue = "4")]
            Banding,
        }

        /// <summary>
        /// Starts at zero, so an unset field reads as NotSubmitted.
        /// </summary>
        public enum WorkAndRestCrewCount
        {
            /// <summary>
            /// Name, KeyValue and the member name are the same text in all four members, so the key
            /// can be read straight off the member name.
            /// </summary>
            [EnumValueData(Name = "NotSubmitted", KeyValue = "NotSubmitted")]
            NotSubmitted = 0,

            [EnumValueData(Name = "Alert", KeyValue = "Alert")]
            Alert = 1,

            [EnumValueData(Name = "UnsyncedCrew", KeyValue = "UnsyncedCrew")]
            UnsyncedCrew = 2,
            /// <summary>
            /// SignOffDateLapsed 3 is the highest value. An integer above 3 cast to this type names
            /// no member.
            /// </summary>
            [EnumValueData(Name = "SignOffDateLapsed", KeyValue = "SignOffDateLapsed")]
            SignOffDateLapsed = 3
        }

        /// <summary>
        /// KeyValue is always the integer value as text, so values and keys must be renumbered
        /// together. The plain states occupy 0 to 8.
        /// </summary>
        public enum WorkAndRestHourState
        {
            /// <summary>
            /// Members 0 to 52 each carry an attribute whose KeyValue is the value as text. Members
            /// 53 and above carry none, so they have no Name or KeyValue.
            /// </summary>
            [EnumValueData(Name = "Rest Hour", KeyValue = "0")]
            RestHour = 0,

            [EnumValueData(Name = "Normal Second Half", KeyValue = "1")]
            NormalSecondHalf = 1,

            [EnumValueData(Name = "Overtime Second Half", KeyValue = "2")]
            OvertimeSecondHalf = 2,

            /// <summary>
            /// Within 0 to 8, adding a first-half value to a second-half value gives the combined
            /// state. NormalFirstHalf 3 + NormalSecondHalf 1 = 4 NormalHour, and OvertimeFirstHalf
            /// 6 + OvertimeSecondHalf 2 = 8 OvertimeHour. Mixed halves follow the same rule: 3 + 2
            /// = 5 and 6 + 1 = 7. The sum holds only in this range, because DrillFirstHalf 18 +
            /// NormalSecondHalf 1 = 19 is DrillSecondHalf.
            /// </summary>
            [EnumValueData(Name = "Normal First Half", KeyValue = "3")]
            NormalFirstHalf = 3,

            [EnumValueData(Name = "Normal Hour", KeyValue = "4")]
            NormalHour = 4,

            [EnumValueData(Name = "Normal First Hour And Overtime Second Half", KeyValue = "5")]
            NormalFirstHourAndOvertimeSecondHalf = 5,

            [EnumValueData(Name = "Overtime First Half", KeyValue = "6")]
            OvertimeFirstHalf = 6,

            [EnumValueData(Name = "Overtime First Half And  Normal Second Half", KeyValue = "7")]
            OvertimeFirstHalfAndNormalSecondHalf = 7,

            /// <summary>
            /// OvertimeHour 8 is the highest plain state. Its error form is 16, reached by the
            /// offset of 8 described below.
            /// </summary>
            [EnumValueData(Name = "Overtime Hour", KeyValue = "8")]
            OvertimeHour = 8,

            /// <summary>
            /// Error variants 9 to 16 sit exactly 8 above their plain counterparts 1 to 8, so
            /// NormalHour 4 becomes NormalHourErrorTemplate 12. RestHour 0 has no error variant.
            /// </summary>
            [EnumValueData(Name = "Normal Error Second Half", KeyValue = "9")]
            NormalSecondHalfErrorTemplate = 9,

            [EnumValueData(Name = "Overtime Error Second Half", KeyValue = "10")]
            OvertimeSecondHalfErrorTemplate = 10,

            [EnumValueData(Name = "Normal Error First Half", KeyValue = "11")]
            NormalFirstHalfErrorTemplate = 11,

            [EnumValueData(Name = "Normal Error Hour", KeyValue = "12")]
            NormalHourErrorTemplate = 12,

            [EnumValueData(Name = "Normal First Hour And Overtime Second Half Error", KeyValue = "13")]
            NormalFirstHourAndOvertimeSecondHalfErrorTemplate = 13,

            [EnumValueData(Name = "Overtime Error First Half", KeyValue = "14")]
            OvertimeFirstHalfErrorTemplate = 14,

            [EnumValueData(Name = "Overtime First Half And Normal Second Half Error", KeyValue = "15")]
            OvertimeFirstHalfAndNormalSecondHalfErrorTemplate = 15,

            /// <summary>
            /// 16 = 8 + 8 is the last member covered by the fixed offset of 8. Members from 17 on
            /// need an explicit lookup to find their error forms.
            /// </summary>
            [EnumValueData(Name = "Overtime Error Hour", KeyValue = "16")]
            OvertimeHourErrorTemplate = 16,

            /// <summary>
            /// Drill members break that fixed offset. DrillHour 17 maps to its error form 22, but
            /// DrillFirstHalf 18 maps to 20 and DrillSecondHalf 19 maps to 21.
            /// </summary>
            [EnumValueData(Name = "Drill Hour", KeyValue = "17")]
            DrillHour = 17,

            [EnumValueData(Name = "Drill First Half", KeyValue = "18")]
            DrillFirstHalf = 18,

            [EnumValueData(Name = "Drill Second Half", KeyValue = "19")]
            DrillSecondHalf = 19,

            [EnumValueData(Name = "Drill First Half Error Template", KeyValue = "20")]
            DrillFirstHalfErrorTemplate = 20,

            [EnumValueData(Name = "Drill Second Half Error Template", KeyValue = "21")]
            DrillSecondHalfErrorTemplate = 21,

            [EnumValueData(Name = "Drill Hour Error Template", KeyValue = "22")]
            DrillHourErrorTemplate = 22,

            /// <summary>
            /// Members 23 to 26 mix a drill half with a normal or overtime half, and each has two
            /// error forms. 23 pairs with 27 and 29, 24 with 31 and 33, 25 with 28 and 30, and 26
            /// with 32 and 34, so no single offset converts between them.
            /// </summary>
            [EnumValueData(Name = "Drill First Half And Normal Second Half", KeyValue = "23")]
            DrillFirstHalfAndNormalSecondHalf = 23,

            [EnumValueData(Name = "Normal First Half And Drill Second Half", KeyValue = "24")]
            NormalFirstHalfAndDrillSecondHalf = 24,

            [EnumValueData(Name = "Drill First Half And Overtime Second Half", KeyValue = "25")]
            DrillFirstHalfAndOvertimeSecondHalf = 25,

            [EnumValueData(Name = "Overtime First Half And Drill Second Half", KeyValue = "26")]
            OvertimeFirstHalfAndDrillSecondHalf = 26,

            /// <summary>
            /// Member names tell which half carries the error template. For example, 27 and 29
            /// cover the same halves but place the template differently.
            /// </summary>
            [EnumValueData(Name = "Drill First Half And Normal Second Half Error Template", KeyValue = "27")]
            DrillFirstHalfAndNormalSecondHalfErrorTemplate = 27,

            [EnumValueData(Name = "Drill First Half And Overtime Second Half Error Template", KeyValue = "28")]
            DrillFirstHalfAndOvertimeSecondHalfErrorTemplate = 28,

            [EnumValueData(Name = "Drill First Half Error Template And Normal Second Half", KeyValue = "29")]
            DrillFirstHalfErrorTemplateAndNormalSecondHalf = 29,

            [EnumValueData(Name = "Drill First Half Error Template And Overtime Second Half", KeyValue = "30")]
            DrillFirstHalfErrorTemplateAndOvertimeSecondHalf = 30,

            [EnumValueData(Name = "Normal First Half And Drill Second Half Error Template", KeyValue = "31")]
            NormalFirstHalfAndDrillSecondHalfErrorTemplate = 31,

            [EnumValueData(Name = "Overtime First Half And Drill Second Half Error Template", KeyValue = "32")]
            OvertimeFirstHalfAndDrillSecondHalfErrorTemplate = 32,

            [EnumValueData(Name = "Normal First Half Error Template And Drill Second Half", KeyValue = "33")]
            NormalFirstHalfErrorTemplateAndDrillSecondHalf = 33,

            [EnumValueData(Name = "Overtime First Half Error Template And Drill Second Half", KeyValue = "34")]
            OvertimeFirstHalfErrorTemplateAndDrillSecondHalf = 34,

            /// <summary>
            /// Medical members keep a constant offset of 9 to their error forms. MedicalHour 35
            /// becomes 44, and OvertimeFirstHalfAndMedicalSecondHalf 43 becomes 52.
            /// </summary>
            [EnumValueData(Name = "Medical Hour", KeyValue = "35")]
            MedicalHour = 35,

            [EnumValueData(Name = "Medical First Half", KeyValue = "36")]
            MedicalFirstHalf = 36,

            [EnumValueData(Name = "Medical Second Half", KeyValue = "37")]
            MedicalSecondHalf = 37,

            [EnumValueData(Name = "Medical First Half And Normal Second Half", KeyValue = "38")]
            MedicalFirstHalfAndNormalSecondHalf = 38,

            [EnumValueData(Name = "Normal First Half And Medical Second Half", KeyValue = "39")]
            NormalFirstHalfAndMedicalSecondHalf = 39,

            /// <summary>
            /// Unlike the mixed drill states 23 to 26, each medical state from 35 to 43 has exactly
            /// one error form.
            /// </summary>
            [EnumValueData(Name = "Medical First Half And Drill Second Half", KeyValue = "40")]
            MedicalFirstHalfAndDrillSecondHalf = 40,

            [EnumValueData(Name = "Drill First Half And Medical Second Half", KeyValue = "41")]
            DrillFirstHalfAndMedicalSecondHalf = 41,

            [EnumValueData(Name = "Medical First Half And Overtime Second Half", KeyValue = "42")]
            MedicalFirstHalfAndOvertimeSecondHalf = 42,

            [EnumValueData(Name = "Overtime First Half And Medical Second Half", KeyValue = "43")]
            OvertimeFirstHalfAndMedicalSecondHalf = 43,

            /// <summary>
            /// 44 to 52 list the error forms in the same order as 35 to 43, and 52 is the highest
            /// value that has an attribute.
            /// </summary>
            [EnumValueData(Name = "Medical Hour Error Template", KeyValue = "44")]
            MedicalHourErrorTemplate = 44,

            [EnumValueData(Name = "Medical First Half Error Template", KeyValue = "45")]
            MedicalFirstHalfErrorTemplate = 45,

            [EnumValueData(Name = "Medical Second Half Error Template", KeyValue = "46")]
            MedicalSecondHalfErrorTemplate = 46,

            [EnumValueData(Name = "Medical First Half And Normal Second Half Error Template", KeyValue = "47")]
            MedicalFirstHalfAndNormalSecondHalfErrorTemplate = 47,

            [EnumValueData(Name = "Normal First Half And Medical Second Half Error Template", KeyValue = "48")]
            NormalFirstHalfAndMedicalSecondHalfErrorTemplate = 48,

            [EnumValueData(Name = "Medical First Half And Drill Second Half Error Template", KeyValue = "49")]
            MedicalFirstHalfAndDrillSecondHalfErrorTemplate = 49,

            [EnumValueData(Name = "Drill First Half And Medical Second Half Error Template", KeyValue = "50")]
            DrillFirstHalfAndMedicalSecondHalfErrorTemplate = 50,

            [EnumValueData(Name = "Medical First Half And Overtime Second Half Error Template", KeyValue = "51")]
            MedicalFirstHalfAndOvertimeSecondHalfErrorTemplate = 51,

            [EnumValueData(Name = "Overtime Firsts Half And Medical Second Half Error Template", KeyValue = "52")]
            OvertimeFirstHalfAndMedicalSecondHalfErrorTemplate = 52,

            /// <summary>
            /// From here the members have no attribute and no explicit value, so Active takes 53
            /// and each following line counts on by one. Inserting or deleting a line in this run
            /// shifts the value of every member after it, up to OverTimeError.
            /// </summary>
            Active,
            ActiveHourMixed,
            AddedForRestBeginError,
            AddedForRestBeginError30Error,
            AddedForRestBeginWork,
            AddedForRestBeginWork30,
            AddedForRestEggingError,
            AddedForRestEggingHalfError,
            AddedForRestEggingRest,
            AddedForRestEggingRestHalfError,
            AddedForRestEggingRestedHalf,
            AddedForRestEggingRestingHalf,
            AddedForRestEndError,
            AddedForRestEndError30Error,
            AddedForRestEndWork,
            AddedForRestEndWork30,
            AddedForWorkEggingError,
            AddedForWorkEggingHalfError,
            AddedForWorkEggingRestHalfError,
            AddedForWorkEggingRestingHalf,
            AddedForWorkEggingWork,
            AddedForWorkEggingWorkingHalf,
            AddedForWorkEndError,
            AddedForWorkEndError30Error,
            AddedForWorkEndRest,
            AddedForWorkEndRest30,
            AddedRestedEggingError,
            AddedRestedEggingRestedHalf,
            AddedRestedEggingRestedHalfError,
            AddedRestedEggingResting,
            AddedWorkedEggingError,
            AddedWorkedEggingWorkedHalf,
            AddedWorkedEggingWorkedHalfError,
            AnchorEve,
            AnchorMor,
            Blank,
            BothHalfDrill,
            Crew0000,
            Crew0000Overtime,
            Crew0030,
            Crew0030Overtime,
            Crew0060,
            DoubleBooked,
            Drill,
            DrillCell,
            DrillError,
            DrillFirstHalfAndMedicalSecondHalfError,
            DrillFirstHalfAndNormalSecondHalfError,
            DrillFirstHalfAndOvertimeSecondHalfError,
            DrillFirstHalfCell,
            DrillFirstHalfError,
            DrillFirstHalfErrorAndNormalSecondHalf,
            DrillFirstHalfErrorAndOvertimeSecondHalf,
            DrillFirstMedicalSecondCell,
            DrillFirstOvertimeSecondCell,
            DrillFirstWorkSecondCell,
            DrillHourError,
            DrillMedicalTimeFirstHalf,
            DrillMedicalTimeFirstHalfError,
            DrillMedicalTimeSecondHalf,
            DrillMedicalTimeSecondHalfError,
            DrillOverTimeFirstHalf,
            DrillOverTimeFirstHalfError,
            DrillOverTimeSecondHalf,
            DrillOverTimeSecondHalfError,
            DrillRestFirstHalf,
            DrillRestFirstHalfError,
            DrillRestSecondHalf,
            DrillRestSecondHalfError,
            DrillSecondHalfCell,
            DrillSecondHalfError,
            DrillTime,
            DrillTimeHourMixed,
            DrillTimeViolationWake,
            DrillTimeWake,
            DrillTimeWakeHourMixed,
            Edited,
            EditedDrillTime,
            EditedHourMixed,
            EditedMedicalTime,
            EditedMedicalTimeHourMixed,
            EditedOverTime,
            EditedOverTimeMedicalTimeHourMixed,
            EditedViolation,
            EditedViolationDrillTime,
            EditedViolationHourMixed,
            EditedViolationMedicalTime,
            EditedViolationMedicalTimeHourMixed,
            EditedViolationOverTime,
            EditedViolationOverTimeMedicalTimeHourMixed,
            ErrAnchorEve,
            ErrMneuverEveR,
            ErrMneuverEveW,
            ErrMneuverMor,
            ErrRestAnchorEve,
            ErrRestAnchorMor,
            ErrRestManeuverMor,
            ErrWAnchorEveR,
            ErrWAnchorEveW,
            ErrWAnchorManeuverMor,
            ErrWAnchorMor,
            ErrWManeuver,
            ErrWManeuverAnchor,
            ErrWManeuverEve,
            ErrWManeuverEveR,
            ErrWManeuverEveW,
            ErrWorkManeuverMor,
            ErrWorkWarning,
            /// <summary>
            /// Error counts on from Active 53 and lands at 161.
            /// </summary>
            Error,
            ErrorAnchorMor,
            ErrorDrillCell,
            ErrorDrillFirstHalfCell,
            ErrorDrillFirstMedicalSecondCell,
            ErrorDrillFirstOvertimeSecondCell,
            ErrorDrillFirstWorkSecondCell,
            ErrorDrillSecondHalfCell,
            ErrorMedicalCell,
            ErrorMedicalFirstDrillSecondCell,
            ErrorMedicalFirstHalfCell,
            ErrorMedicalFirstOvertimeSecondCell,
            ErrorMedicalFirstWorkSecondCell,
            ErrorMedicalSecondHalfCell,
            ErrorOvertimeCell,
            ErrorOvertimeFirstDrillSecondCell,
            ErrorOvertimeFirstHalfCell,
            ErrorOvertimeFirstMedicalSecondCell,
            ErrorOvertimeFirstWorkSecondCell,
            ErrorOvertimeSecondHalfCell,
            ErrorRecRestAft,
            ErrorRecRestMor,
            ErrorWorkCell,
            ErrorWorkFirstDrillSecondCell,
            ErrorWorkFirstHalfCell,
            ErrorWorkFirstMedicalSecondCell,
            ErrorWorkFirstOvertimeSecondCell,
            ErrorWorkSecondHalfCell,
            ErrorwAnchorEve,
            ErrorwMNeuverEveR,
            ErrorwMNeuverEveW,
            FullRest,
            HalfHourHalfAndHourRest,
            HalfHourHalfAndHourWork,
            HalfHourHalfColored,
            HalfHourRestColored,
            HalfHourWorkAndHourHalf,
            HalfHourWorkAndHourRest,
            HalfHourWorkColored,
            HourHalfAndHourRest,
            HourHalfAndHourWork,
            HourRestAndHalfHourHalf,
            HourRestAndHourHalf,
            HourRestAndHourWork,
            HourRestAndHourWorkColored,
            HourRestColored,
            HourWork,
            HourWorkColored,
            ILOWorkHoursBlank,
            LeaveDay,
            LeaveDayError,
            LoggedErrorNoneRest,
            LoggedErrorNoneWatch,
            LoggedErrorRestNone,
            LoggedErrorRestRest,
            LoggedErrorRestWatch,
            LoggedErrorWatchNone,
            LoggedErrorWatchRest,
            LoggedErrorWatchWatch,
            LoggedNone,
            LoggedNoneRest,
            LoggedNoneWatch,
            LoggedRest,
            LoggedRestRest,
            LoggedRestWatch,
            LoggedWatch,
            LoggedWatchRest,
            LoggedWatchWatch,
            ManeuverEveR,
            ManeuverEveW,
            ManeuverMor,
            MedicalCell,
            MedicalFirstDrillSecondCell,
            MedicalFirstHalfAndDrillSecondHalfError,
            MedicalFirstHalfAndNormalSecondHalfError,
            MedicalFirstHalfAndOvertimeSecondHalfError,
            MedicalFirstHalfCell,
            MedicalFirstHalfError,
            MedicalFirstOvertimeSecondCell,
            MedicalFirstWorkSecondCell,
            MedicalHourError,
            MedicalSecondHalfCell,
            MedicalSecondHalfError,
            MedicalTime,
            MedicalTimeDrillTimeHourMixed,
            MedicalTimeDrillTimeWakeHourMixed,
            MedicalTimeError,
            MedicalTimeFirstHalf,
            MedicalTimeFirstHalfError,
            MedicalTimeHourMixed,
            MedicalTimeMixedFirst,
            MedicalTimeMixedFirstError,
            MedicalTimeMixedSecond,
            MedicalTimeMixedSecondError,
            MedicalTimeSecondHalf,
            MedicalTimeSecondHalfError,
            MedicalTimeViolationWake,
            MedicalTimeWake,
            /// <summary>
            /// NA, NONE, None and NotApplicable are four separate members with values 259, 260, 263
            /// and 274. NONE and None differ only in case, which C# treats as distinct names, so a
            /// lookup that ignores case must choose between them.
            /// </summary>
            NA,
            NONE,
            NoRest,
            NoState,
            None,
            NoneColored,
            Normal,
            NormalFirstHalfAndDrillSecondHalfError,
            NormalFirstHalfAndMedicalSecondHalfError,
            NormalFirstHalfError,
            NormalFirstHalfErrorAndDrillSecondHalf,
            NormalFirstHourAndOvertimeSecondHalfError,
            NormalHourError,
            NormalSecondHalfError,
            NormalWork,
            NotApplicable,
            NotFillededError,
            NotRecordedError,
            NotSelected,
            NotWorking,
            /// <summary>
            /// OverTime is 279, while Overtime further down is 294. The two names differ only in
            /// case and stand for different integers.
            /// </summary>
            OverTime,
            OverTimeDrillTimeHourMixed,
            OverTimeDrillTimeWakeHourMixed,
            /// <summary>
            /// OverTimeError is 282, the last value in the implicit run that starts at Active.
            /// </summary>
            OverTimeError,
            /// <summary>
            /// OverTimeFirstHalf is a second name for 6 and carries the same attribute as
            /// OvertimeFirstHalf, so it adds no new integer. For the value 6, Enum.ToString or
            /// Enum.GetName may return either spelling.
            /// </summary>
            [EnumValueData(Name = "Overtime First Half", KeyValue = "6")]
            OverTimeFirstHalf = OvertimeFirstHalf,
            /// <summary>
            /// The explicit 284 is needed here. Without it, this member would follow the alias 6
            /// and become 7, the value of OvertimeFirstHalfAndNormalSecondHalf. 284 resumes
            /// counting after OverTimeError 282, and no member holds 283.
            /// </summary>
            OverTimeFirstHalfError = 284,
            /// <summary>
            /// The count continues from 284, so OverTimeMedicalTimeFirst is 285 and
            /// OverTimeMedicalTimeSecondError is 289.
            /// </summary>
            OverTimeMedicalTimeFirst,
            OverTimeMedicalTimeFirstError,
            OverTimeMedicalTimeHourMixed,
            OverTimeMedicalTimeSecond,
            OverTimeMedicalTimeSecondError,
            /// <summary>
            /// OverTimeSecondHalf is a second name for 2 and copies the attribute of
            /// OvertimeSecondHalf.
            /// </summary>
            [EnumValueData(Name = "Overtime Second Half", KeyValue = "2")]
            OverTimeSecondHalf = OvertimeSecondHalf,
            /// <summary>
            /// Without the explicit 291, this member would follow the alias 2 and become 3, the
            /// value of NormalFirstHalf. No member holds 290, and counting resumes from 291.
            /// </summary>
            OverTimeSecondHalfError = 291,
            OverTimeViolationWake,
            OverTimeWake,
            /// <summary>
            /// Overtime counts on from 291 and lands at 294, so it is separate from OverTime 279.
            /// </summary>
            Overtime,
            OvertimeAlternate,
            OvertimeCell,
            OvertimeFirstDrillSecondCell,
            OvertimeFirstHalfAndDrillSecondHalfError,
            OvertimeFirstHalfAndMedicalSecondHalfError,
            OvertimeFirstHalfAndNormalSecondHalfError,
            OvertimeFirstHalfCell,
            /// <summary>
            /// OvertimeFirstHalfError is 302, a different integer from OverTimeFirstHalfError 284,
            /// even though the two names differ only in the case of one letter.
            /// </summary>
            OvertimeFirstHalfError,
            OvertimeFirstHalfErrorAndDrillSecondHalf,
            OvertimeFirstMedicalSecondCell,
            OvertimeFirstWorkSecondCell,
            OvertimeHourError,
            OvertimeSecondHalfCell,
            /// <summary>
            /// OvertimeSecondHalfError is 308, separate from OverTimeSecondHalfError 291.
            /// </summary>
            OvertimeSecondHalfError,
            PlanLeaveDay,
            PlanLeaveDayCancelled,
            PlanLeaveDayCancelledError,
            PlanLeaveDayError,
            RecRestAft,
            RecRestMor,
            Rest,
            Rest0000,
            Rest0000Overtime,
            Rest0030,
            Rest0030Overtime,
            Rest0060,
            Rest0060Overtime,
            RestAnchorEve,
            RestAnchorMor,
            RestCancelledPlan,
            RestCancelledPlanComment,
            RestCancelledPlanCommentError,
            RestCancelledPlanError,
            RestCancelledPlanRest,
            RestCancelledPlanRestError,
            RestCancelledPlanWrkComment,
            RestCancelledPlanWrkCommentError,
            RestCell,
            RestComment,
            RestCommentError,
            RestError,
            RestFirstHalf,
            RestFirstHalfError,
            RestIloBridge,
            RestLanProWork,
            RestLandBlankCondition,
            RestLandCombinedWrkoverwrp,
            RestLandHalfDrill,
            RestLandHalfilorCondition,
            RestLandIntervalProwork,
            RestLandNonBridge,
            RestLandOverwork,
            RestLandWrapupCondition,
            RestLandgBlank,
            RestManeuverEveR,
            RestManeuverEveW,
            RestManeuverMor,
            RestMixedFirst,
            RestMixedFirstError,
            RestMixedSecond,
            RestMixedSecondError,
            RestOnlyILONonbridge,
            RestOnlyILO_Bridge,
            RestPeriod,
            RestPeriods,
            RestPlan,
            RestPlanComment,
            RestPlanCommentError,
            RestPlanError,
            RestPlanRest,
            RestPlanRestError,
            RestPlanWrkComment,
            RestPlanWrkCommentError,
            RestSecondHalf,
            RestSecondHalfError,
            RestWrkComment,
            RestWrkCommentError,
            RestWrkDaily,
            RestWrkDailyError,
            RestWrkDayComment,
            RestWrkDayCommentError,
            Rested,
            RestilorBlank,
            RestilorWrapper,
            RestingAll,
            RestingAllError,
            RestingHalf,
            RestingHalfError,
            RestingHour,
            RestingWorkHalf,
            RestingWorkHalfError,
            Unknown,
            Violation,
            ViolationDrillTime,
            ViolationDrillTimeHourMixed,
            ViolationDrillTimeWakeHourMixed,
            ViolationHourMixed,
            ViolationMedicalTime,
            ViolationMedicalTimeDrillTimeHourMixed,
            ViolationMedicalTimeDrillTimeWakeHourMixed,
            ViolationMedicalTimeHourMixed,
            ViolationOverTime,
            ViolationOverTimeDrillTimeHourMixed,
            ViolationOverTimeDrillTimeWakeHourMixed,
            ViolationOverTimeMedicalTimeHourMixed,
            ViolationWake,
            WAnchorEve,
            WAnchorEveR,
            WAnchorEveW,
            WAnchorManeuverMor,
            WAnchorMor,
            WManeuver,
            WManeuverAnchor,
            WManeuverEve,
            WManeuverEveR,
            WManeuverEveW,
            Wake,
            Work,
            Work0000,
            Work0000Overtime,
            Work0030,
            Work0030Overtime,
            Work0060,
            Work0060Overtime,
            WorkAtAnchor,
            WorkBootUp,
            WorkCell,
            WorkFirstDrillSecondCell,
            WorkFirstHalfCell,
            WorkFirstMedicalSecondCell,
            WorkFirstOvertimeSecondCell,
            WorkManeuverMor,
            WorkOnly,
            WorkSecondHalfCell,
            WorkWarning,
            WorkinPort,
            WorkingAll,
            WorkingAllError,
            WorkingHalf,
            WorkingHalfError,
            WorkingHour,
            WorkingRestHalf,
            WorkingRestHalfError,
            WrkRest,
            WrkRestComment,
            WrkRestCommentError,
            WrkRestDay,
            WrkRestDayError,
            WrkRestDayWrkComment,
            WrkRestDayWrkCommentError,
            WrkRestError,
            WrkRestPlan,
            WrkRestPlanError,
            WrkRestRest,
            WrkRestRestError,
            WrkRestWrkComment,
            /// <summary>
            /// WrkRestWrkCommentError is 451, the highest value in the enum. A new member added
            /// after it would become 452.
            /// </summary>
            WrkRestWrkCommentError
        }


        /// <summary>
        /// Keys rise by one per member here, from 444 to 447. That run holds for these four entries
        /// only.
        /// </summary>
        public enum WorkOrderCertificateMapping
        {
            /// <summary>
            /// Values 0 to 3 match the order of keys 444 to 447.
            /// </summary>
            [EnumValueData(Name = "Schedule Task", KeyValue = "SYST00000444")]
            ScheduleTask = 0,

            [EnumValueData(Name = "Responsible Person", KeyValue = "SYST00000445")]
            ResponsiblePerson = 1,

            [EnumValueData(Name = "Allocated Staff", KeyValue = "SYST00000446")]
            AllocatedStaff = 2,

            [EnumValueData(Name = "Third Party", KeyValue = "SYST00000447")]
            ThirdParty = 3,

            /// <summary>
            /// PlannedMaintenance takes 4 and JobDetailCertificates takes 5. Neither has an
            /// attribute, so neither has a Name or KeyValue.
            /// </summary>
            PlannedMaintenance,
            JobDetailCertificates,
        }


        /// <summary>
        /// With a single member, every value of this type other than 0 is undefined.
        /// </summary>
        public enum WorkPlanningSafetyPrecaution
        {
            [EnumValueData(Name = "Other", KeyValue = "SYST00000362")]
            Other = 0,
            /// <summary>
            /// Others is a second name for 0 with an identical attribute. A lookup by Name "Other"
            /// or by key therefore finds two members, and both hold the integer 0.
            /// </summary>
            [EnumValueData(Name = "Other", KeyValue = "SYST00000362")]
            Others = Other,
        }

        /// <summary>
        /// The key numbers are unrelated to the integer values 0 and 1.
        /// </summary>
        public enum WorkPlanningSource
        {
            [EnumValueData(Name = "Adhoc Job", KeyValue = "SYST00000300")]
            AdhocJob = 0,

            [EnumValueData(Name = "Work Order", KeyValue = "SYST00000455")]
            WorkOrder = 1,

            /// <summary>
            /// The implicit run counts on from WorkOrder 1, giving RiskAssessment 2 up to
            /// PlanMaintenance 14. None of these members has an attribute.
            /// </summary>
            RiskAssessment,
            PlanForWeek,
            Unplanned,
            EOC,
            StandAloneAdhoc,
            UnPlanedWork,
            COW,
            ShipPlan,
            PlanningWorkpack,
            ChangeInScope,
            Planned,
            CheckOffJob,
            PlanMaintenance,
            /// <summary>
            /// The explicit 2 makes CrewWorkOutsideOfOfficePlans hold the same integer as
            /// RiskAssessment. Once stored as a number, the two cannot be told apart.
            /// </summary>
            CrewWorkOutsideOfOfficePlans = 2,
            /// <summary>
            /// WORKORDER is a second name for 1 with WorkOrder's attribute. The two names differ
            /// only in case.
            /// </summary>
            [EnumValueData(Name = "Work Order", KeyValue = "SYST00000455")]
            WORKORDER = WorkOrder,
        }

        /// <summary>
        /// Integer values run from 0 to 21 without gaps, but the keys follow no numeric order. A
        /// key cannot be computed from a value and has to be read from the attribute.
        /// </summary>
        public enum WorkPlanningStatus
        {
            /// <summary>
            /// The display name differs from the identifier, so lists built from Name show Draft.
            /// </summary>
            [EnumValueData(Name = "Draft", KeyValue = "SYST00000292")]
            Planned = 0,

            [EnumValueData(Name = "Awaiting Issue Authority Approval", KeyValue = "SYST00000363")]
            AwaitingIssueAuthorityApproval = 1,

            [EnumValueData(Name = "Pending Links", KeyValue = "SYST00000364")]
            PendingLinks = 2,

            [EnumValueData(Name = "Awaiting Permit Approval", KeyValue = "SYST00000365")]
            AwaitingPermitApproval = 3,

            [EnumValueData(Name = "Awaiting Area Authority Approval", KeyValue = "SYST00000366")]
            AwaitingAreaAuthorityApproval = 4,

            [EnumValueData(Name = "Awaiting Office Approval", KeyValue = "SYST00000367")]
            AwaitingOfficeApproval = 5,

            [EnumValueData(Name = "Toolbox Talk Pending", KeyValue = "SYST00000294")]
            ToolboxTalkPending = 6,

            [EnumValueData(Name = "Awaiting Start Work Approval", KeyValue = "SYST00000368")]
            AwaitingStartWorkApproval = 7,

            [EnumValueData(Name = "Ready to Work", KeyValue = "SYST00000295")]
            ReadyToWork = 8,

            [EnumValueData(Name = "Work Started", KeyValue = "SYST00000369")]
            WorkStarted = 9,

            [EnumValueData(Name = "Completed", KeyValue = "SYST00000299")]
            Completed = 10,

            [EnumValueData(Name = "Rejected ", KeyValue = "SYST00000370")]
            Rejected = 11,

            [EnumValueData(Name = "Stop Work", KeyValue = "SYST00000371")]
            StopWork = 12,

            [EnumValueData(Name = "On Hold", KeyValue = "SYST00000372")]
            OnHold = 13,

            [EnumValueData(Name = "Ready to Plan", KeyValue = "SYST00000477")]
            ReadytoPlan = 14,

            [EnumValueData(Name = "Review Pending", KeyValue = "SYST00000484")]
            ReviewPending = 15,

            [EnumValueData(Name = "HSE Pending", KeyValue = "SYST00000485")]
            HSEPending = 16,

            /// <summary>
            /// Keys for 17 to 19 run from 478 to 480, continuing from ReadytoPlan's 477, while 15
            /// and 16 use 484 and 485. This illustrates why keys must be read from the attribute.
            /// </summary>
            [EnumValueData(Name = "Permit Approval Pending", KeyValue = "SYST00000478")]
            PermitApprovalPending = 17,

            [EnumValueData(Name = "Permit Approved", KeyValue = "SYST00000479")]
            PermitApproved = 18,

            [EnumValueData(Name = "Permit Rejected", KeyValue = "SYST00000480")]
            PermitRejected = 19,

            [EnumValueData(Name = "Awaiting Closure", KeyValue = "SYST00000496")]
            AwaitingClosure = 20,

            /// <summary>
            /// Cancelled 21 closes the run in which every member has both an explicit value and an
            /// attribute.
            /// </summary>
            [EnumValueData(Name = "Cancelled", KeyValue = "SYST00000529")]
            Cancelled = 21,
            /// <summary>
            /// Counting resumes implicitly at 22, so AwaitingApproval is 23 and the run reaches
            /// Deferred at 42. None of these members has an attribute.
            /// </summary>
            AwaitingExeApproval,

            AwaitingApproval,
            Posted,
            NCApproved,
            PendingClose,
            NCHold,
            NCPosted,
            Closed,
            IHActionCompleted,
            AreaAuthorityApprovalRejected,
            AreaAuthorityApprovalAccepted,
            HandedOver,
            PendingIssueAuthoritySignOff,
            PermitIssueSignOffUpdated,
            GlobalOfficeApproved,
            SubmittedForApproval,
            ApprovedForLinkedRequirments,
            SubmittedForWork,
            PickedUp,
            New,
            Deferred,
            /// <summary>
            /// AwaitingAreaOrAuthorityApproval is a second name for 4 and copies its attribute.
            /// </summary>
            [EnumValueData(Name = "Awaiting Area Authority Approval", KeyValue = "SYST00000366")]
            AwaitingAreaOrAuthorityApproval = AwaitingAreaAuthorityApproval,
            /// <summary>
            /// Without the explicit 44, Ready would follow the alias 4 and become 5, the value of
            /// AwaitingOfficeApproval. No member holds 43.
            /// </summary>
            Ready = 44,
            AwaitingAcceptance,
            Assessment,
            PendingPhotoUpdate,
            PendingTeamMemberUpdate,
            InTraining,
            SavedatPPWPartOne,
            /// <summary>
            /// Counting on from Ready 44, Active is 51.
            /// </summary>
            Active,
            Sign_On_Work_Commence,
            NotStarted,
            ChangeOfWork,
            PlannedWork,
            Monitoring,
            WorkInProgressCOW,
            PendingCOWAuthoritySignature,
            COWAuthorityApproved,
            COWAuthorityRejected,
            COWAuthorityReturned,
            PendingCOWAreaRiskHazardAssessment,
            PendingCOWOfficeRiskHazardAssessment,
            StopWorkCOW,
            CancelWorkCOW,
            WaitingForCOWCompletion,
            PendingCOWAreaClosureSignature,
            AwaitingAuthoritySuspensionApproval,
            AwaitingAuthorityClosureApproval,
            AwaitingMoCApproval,
            PreOperationBriefing,
            OfficeApproval,
            ApprovalToStartWork,
            ApprovedToStartWork,
            Pending,
            AwaitingApprovaltoStartWork,
            ClosedReportCompleted,
            ReadyForCOWClosure,
            COWCompleted,
            /// <summary>
            /// WORKDONE is 80, separate from WorkDone 29 below.
            /// </summary>
            WORKDONE,
            PENDINGFORWORKCOMPLETION,
            PGVGeneratedClosed,
            PlanningInProcess,
            CounterApproved,
            CompletedWithDefferals,
            Open,
            Approved,
            ExpiredNotClosed,
            Recalled,
            DueToExpire,
            ReadyForExecution,
            Executing,
            Paused,
            Restart,
            Extended,
            Overdue,
            NotApproved,
            Working,
            ToBeCompleted,
            PerformAuthorityStopped,
            PendingApproval,
            NotCompleted,
            ApprovedForLater,
            Delegated,
            BreakInPassage,
            Reviewed,
            COWCriteria,
            RiskAssessmentCompleted,
            Initiated,
            Ongoing,
            Saved,
            ApprovedByOffice,
            AreaAuthorityApproved,
            OfficeApproved,
            Reopened,
            WorkHasBeenStopped,
            StartWorkOrder,
            ReportWorkDone,
            RiskArea1,
            RiskArea2,
            RiskArea3,
            Assigned,
            /// <summary>
            /// DueForScheduling is 123, the highest value in the enum.
            /// </summary>
            DueForScheduling,
            /// <summary>
            /// Aborted to Conditionallyapproved reuse the integers 22 to 31 without skipping.
            /// Aborted and AwaitingExeApproval are both 22, and Archived and AwaitingApproval are
            /// both 23. A stored number in this range can name either member, and Enum.ToString may
            /// return either name.
            /// </summary>
            Aborted = 22,
            Archived = 23,
            /// <summary>
            /// NotRequired 26 and Withdrawn 27 share their integers with PendingClose and NCHold.
            /// </summary>
            NotRequired = 26,
            Withdrawn = 27,
            WorkCompleted_NotApproved = 28,
            /// <summary>
            /// WorkDone 29 shares its integer with Closed. WorkCompleted_NotApproved 28 and
            /// WorkDonePendingDefectRectification 30 share theirs with NCPosted and
            /// IHActionCompleted.
            /// </summary>
            WorkDone = 29,
            WorkDonePendingDefectRectification = 30,
            /// <summary>
            /// Conditionallyapproved 31 shares its integer with AreaAuthorityApprovalRejected.
            /// </summary>
            Conditionallyapproved = 31,
        }

        /// <summary>
        /// Yes is 0, so default(YesNo) and an unset field both read as Yes, not No.
        /// </summary>
        public enum YesNo
        {
            [EnumValueData(Name = "Yes", KeyValue = "Yes")]
            Yes = 0,
            /// <summary>
            /// No is 1. Casting any other integer to YesNo succeeds without error but names neither
            /// member.
            /// </summary>
            [EnumValueData(Name = "No", KeyValue = "No")]
            No = 1

        }
    }
}
