/*
 * Budget menu tree nodes, each keyed in KeyValue by an account-code prefix, with values running 0
 * to 49 in declaration order, so inserting a member shifts later numbers. The keys nest by digit
 * prefix, for example 5411 DECK STORES under 541 STORES under 54 TECHNICAL under 5 OPERATING
 * COSTS. Declaration order does not follow that nesting.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
	public enum BudgetMenuItemType
	{
		[EnumValueData(Name = "CREW", KeyValue = "50")]
		CREW,

		[EnumValueData(Name = "CREW WAGES", KeyValue = "501")]
		CREW_WAGES,

		[EnumValueData(Name = "CREW TRAVEL", KeyValue = "503")]
		CREW_TRAVEL,

		[EnumValueData(Name = "CREW TRAINING/MEDICAL", KeyValue = "505")]
		CREW_TRAININGorMEDICAL,

		[EnumValueData(Name = "OTHER CREW COSTS", KeyValue = "506")]
		OTHER_CREW_COSTS,

		[EnumValueData(Name = "MANNING COSTS", KeyValue = "507")]
		MANNING_COSTS,

		[EnumValueData(Name = "DIRECT EMPLOYMENT", KeyValue = "5071")]
		DirectEmployment,

		[EnumValueData(Name = "ESTABLISHMENT", KeyValue = "5073")]
		ESTABLISHMENT,

		[EnumValueData(Name = "MEDICAL", KeyValue = "508")]
		MEDICAL,

		[EnumValueData(Name = "VICTUALLING", KeyValue = "509")]
		VICTUALLING,

		/// <summary>
		/// FIXED INVOICE (512) is the prefix of 5121 to 5123 further down, and NF512 mirrors it for
		/// non-fixed invoices.
		/// </summary>
		[EnumValueData(Name = "FIXED INVOICE", KeyValue = "512")]
		FIXED_INVOICE,

		[EnumValueData(Name = "INSURANCE", KeyValue = "52")]
		INSURANCE,

		[EnumValueData(Name = "HULL & MACHINERY PREMIUMS", KeyValue = "521")]
		HULL_AND_MACHINERY_PREMIUMS,

		[EnumValueData(Name = "P&I PREMIUMS", KeyValue = "523")]
		P_AND_I_PREMIUMS,

		[EnumValueData(Name = "DEDUCTIBLES", KeyValue = "525")]
		DEDUCTIBLES,

		[EnumValueData(Name = "TECHNICAL", KeyValue = "54")]
		TECHNICAL,

		[EnumValueData(Name = "STORES", KeyValue = "541")]
		STORES,

		[EnumValueData(Name = "DECK STORES", KeyValue = "5411")]
		DECK_STORES,

		[EnumValueData(Name = "ENGINE STORES", KeyValue = "5412")]
		ENGINE_STORES,

		[EnumValueData(Name = "GENERAL STORES", KeyValue = "5413")]
		GENERAL_STORES,

		[EnumValueData(Name = "HOTEL DEPT", KeyValue = "542")]
		HOTEL_DEPT,

		[EnumValueData(Name = "SPARES", KeyValue = "543")]
		SPARES,

		[EnumValueData(Name = "LUBOILS", KeyValue = "544")]
		LUBOILS,

		[EnumValueData(Name = "SURVEYS & SERVICES", KeyValue = "547")]
		SURVEYS_AND_SERVICES,

		[EnumValueData(Name = "REPAIRS", KeyValue = "549")]
		REPAIRS,

		[EnumValueData(Name = "SAFETY & RISK", KeyValue = "56")]
		SAFETY_AND_RISK,

		[EnumValueData(Name = "S & Q AUDITS", KeyValue = "561")]
		S_AND_Q_AUDITS,

		[EnumValueData(Name = "S & Q OPS", KeyValue = "563")]
		S_AND_Q_OPS,

		[EnumValueData(Name = "S & Q ADMIN", KeyValue = "564")]
		S_AND_Q_ADMIN,

		[EnumValueData(Name = "ADMINISTRATION / OVERHEADS", KeyValue = "58")]
		ADMINISTRATION_OR_OVERHEADS,

		[EnumValueData(Name = "REGISTRATION EXPENSES", KeyValue = "581")]
		REGISTRATION_EXPENSES,

		[EnumValueData(Name = "MANAGEMENT FEES", KeyValue = "582")]
		MANAGEMENT_FEES,

		[EnumValueData(Name = "MANAGEMENT EXPENSES", KeyValue = "583")]
		MANAGEMENT_EXPENSES,

		[EnumValueData(Name = "OTHER COSTS", KeyValue = "585")]
		OTHER_COSTS,

		[EnumValueData(Name = "DRYDOCKING", KeyValue = "80")]
		DRYDOCKING,

		[EnumValueData(Name = "INSURANCE CLAIMS", KeyValue = "81")]
		INSURANCE_CLAIMS,

		[EnumValueData(Name = "FINANCE COSTS", KeyValue = "82")]
		FINANCE_COSTS,

		[EnumValueData(Name = "UNBUDGETED ITEMS", KeyValue = "84")]
		UNBUDGETED_ITEMS,

		[EnumValueData(Name = "UPGRADING ITEMS /NEW EQUIPMENT", KeyValue = "840")]
		UPGRADING_ITEMS_OR_NEW_EQUIPMENT,

		[EnumValueData(Name = "PRE-OPERATING  COSTS / GUARANT", KeyValue = "841")]
		PRE_OPERATING_COSTS_OR_GUARANT,

		/// <summary>
		/// These three keys extend 512. Their Names repeat in the NF variants below, so a Name
		/// alone does not identify a member.
		/// </summary>
		[EnumValueData(Name = "RECRUITMENT COST", KeyValue = "5121")]
		RECRUITMENTCOST,

		[EnumValueData(Name = "OPERATIONAL COST", KeyValue = "5122")]
		OPERATIONALCOST,

		[EnumValueData(Name = "SOCIAL & UNION COST", KeyValue = "5123")]
		SocialAndUnionCost,

		/// <summary>
		/// The NF keys prefix the fixed-invoice codes with NF, so NF5121 pairs with 5121 under the
		/// same display Name.
		/// </summary>
		[EnumValueData(Name = "NON FIXED INVOICES", KeyValue = "NF512")]
		NONFIXEDINVOICES,

		[EnumValueData(Name = "RECRUITMENT COST", KeyValue = "NF5121")]
		NONFIRECRUITMENTCOST,

		[EnumValueData(Name = "OPERATIONAL COST", KeyValue = "NF5122")]
		NONFIOPERATIONALCOST,

		[EnumValueData(Name = "SOCIAL & UNION COST", KeyValue = "NF5123")]
		NONFISOCIALANDUNIONCOST,

		/// <summary>
		/// OPERATING COSTS has key 5, the shortest prefix, yet sits near the end with value 47.
		/// </summary>
		[EnumValueData(Name = "OPERATING COSTS", KeyValue = "5")]
		OPERATINGCOSTS,

		/// <summary>
		/// GENERIC is the only key here that is neither numeric nor NF-prefixed.
		/// </summary>
		[EnumValueData(Name = "Generic Node", KeyValue = "GENERIC")]
		GENERICNODE,
		/// <summary>
		/// BudgetCopy (49) has no EnumValueData, so it has no Name or KeyValue.
		/// </summary>
		BudgetCopy = 49,

	}
}
