/*
 * Pairs each template entry with a letter in Name and a number string in KeyValue, grouped under
 * the existing section comments. Pairs are not unique to one member, so a pair alone cannot
 * identify its member.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
   public enum SpeculativeReportTemplate
   {
      // 1. Voyage Ops Cost Projection
      // a. OE Projection By Technical Type
      [EnumValueData(Name = "D", KeyValue = "8")]
      TechnicalVesselType,
      [EnumValueData(Name = "D", KeyValue = "9")]
      BudgetPeriod,
      [EnumValueData(Name = "D", KeyValue = "10")]
      BudgetMonths,
      [EnumValueData(Name = "D", KeyValue = "11")]
      VesselFlag,
      [EnumValueData(Name = "G", KeyValue = "8")]
      TechnicalSubType,
      [EnumValueData(Name = "G", KeyValue = "9")]
      Age,
      [EnumValueData(Name = "G", KeyValue = "10")]
      DeadWeight,
      [EnumValueData(Name = "G", KeyValue = "11")]
      TradingArea,
      /// <summary>
      /// The crew group runs D 15 to 19 and G 15 to 18, so AssumptionYear on 19 is the only D entry
      /// here with no G partner.
      /// </summary>
      [EnumValueData(Name = "D", KeyValue = "15")]
      CrewVesselType,
      [EnumValueData(Name = "D", KeyValue = "16")]
      WageScale,
      [EnumValueData(Name = "D", KeyValue = "17")]
      OverlapOfficers,
      [EnumValueData(Name = "D", KeyValue = "18")]
      OverlapRatings,
      [EnumValueData(Name = "D", KeyValue = "19")]
      AssumptionYear,
      [EnumValueData(Name = "G", KeyValue = "15")]
      CrewSubType,
      [EnumValueData(Name = "G", KeyValue = "16")]
      WageGroup,
      [EnumValueData(Name = "G", KeyValue = "17")]
      VictuallingRate,
      [EnumValueData(Name = "G", KeyValue = "18")]
      Cba,
      /// <summary>
      /// The CC members repeat the first group's D and G pairs on 8 to 11 and add D 12 for
      /// CCAssumptionYear, so CCCrewVesselType and TechnicalVesselType both hold D and 8.
      /// </summary>
      [EnumValueData(Name = "D", KeyValue = "8")]
      CCCrewVesselType,
      [EnumValueData(Name = "D", KeyValue = "9")]
      CCWageScale,
      [EnumValueData(Name = "D", KeyValue = "10")]
      CCOverlapOfficers,
      [EnumValueData(Name = "D", KeyValue = "11")]
      CCOverlapRatings,
      [EnumValueData(Name = "D", KeyValue = "12")]
      CCAssumptionYear,
      [EnumValueData(Name = "G", KeyValue = "8")]
      CCCrewSubType,
      [EnumValueData(Name = "G", KeyValue = "9")]
      CCWageGroup,
      [EnumValueData(Name = "G", KeyValue = "10")]
      CCVictuallingRate,
      [EnumValueData(Name = "G", KeyValue = "11")]
      CCCba,

      // b. Crew Complement
      [EnumValueData(Name = "C", KeyValue = "14")]
      CrewComplementHeader,
      /// <summary>
      /// The row entries take C to G on 15, one below the header's C 14; D 15 and G 15 are also
      /// held by CrewVesselType and CrewSubType.
      /// </summary>
      [EnumValueData(Name = "C", KeyValue = "15")]
      CrewComplementSrNo,
      [EnumValueData(Name = "D", KeyValue = "15")]
      CrewComplementRank,
      [EnumValueData(Name = "E", KeyValue = "15")]
      CrewComplementNationality,
      [EnumValueData(Name = "F", KeyValue = "15")]
      CrewComplementContractLength,
      [EnumValueData(Name = "G", KeyValue = "15")]
      CrewComplementSeniority,

      // c. Speculative Daily Opex
      [EnumValueData(Name = "D", KeyValue = "21")]
      SpeculativeDailyHeaderStart,
      /// <summary>
      /// The daily header spans D to G on 21, and the row below it takes C to G on 22.
      /// </summary>
      [EnumValueData(Name = "G", KeyValue = "21")]
      SpeculativeDailyHeaderEnd,
      [EnumValueData(Name = "C", KeyValue = "22")]
      SpeculativeDailySrNo,
      [EnumValueData(Name = "D", KeyValue = "22")]
      SpeculativeDailyBudgetType,
      [EnumValueData(Name = "E", KeyValue = "22")]
      SpeculativeDailyOpexAmount,
      [EnumValueData(Name = "F", KeyValue = "22")]
      SpeculativeDailyBCGAmount,
      [EnumValueData(Name = "G", KeyValue = "22")]
      SpeculativeDailyAldaVanAmount,
      /// <summary>
      /// The total section holds 6, the lowest number in this template.
      /// </summary>
      [EnumValueData(Name = "D", KeyValue = "6")]
      SpeculativeDailyTotalSection
   }
}
