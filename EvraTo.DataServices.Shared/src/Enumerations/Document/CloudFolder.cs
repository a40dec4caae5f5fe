/*
 * Names storage folders, each tagged with a Name and two keys, KeyValue and LiveKeyValue, and
 * declared in the Storage namespace. From Crew to supplierdocs the two keys differ only in letter
 * case, so a case-insensitive match cannot tell them apart. For the last three members the key
 * text itself differs.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Storage
{
    public enum CloudFolder
    {
        [EnumValueData(Name = "Crew", KeyValue = "Crew", LiveKeyValue = "crew")]
        Crew,
        [EnumValueData(Name = "ENTITY", KeyValue = "ENTITY", LiveKeyValue = "entity")]
        Entity,
        [EnumValueData(Name = "ventity", KeyValue = "ventity", LiveKeyValue = "Ventity")]
        VEntity,
        [EnumValueData(Name = "FinanceInvoice", KeyValue = "FinanceInvoice", LiveKeyValue = "financeinvoice")]
        FinanceInvoice,
        /// <summary>
        /// The member name is lowercase, unlike the others, so it is written
        /// CloudFolder.supplierdocs.
        /// </summary>
        [EnumValueData(Name = "supplierdocs", KeyValue = "supplierdocs", LiveKeyValue = "SupplierDocs")]
        supplierdocs,
        [EnumValueData(Name = "CrewFinance", KeyValue = "crewfinancedocstest", LiveKeyValue = "crewfinancedocs")]
        CrewFinanceDocuments,
        [EnumValueData(Name = "CrewOptimiser", KeyValue = "crewoptimiseruat", LiveKeyValue = "crewoptimiserlive")]
        CrewOptimiser,
        [EnumValueData(Name = "crewpayroll", KeyValue = "crewpayroll", LiveKeyValue = "crewpayroll-live")]
        CrewPayroll
    }
}
