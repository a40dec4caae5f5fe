/*
 * Enumerates option keys, each tied by EnumValueData to a display Name and a KeyValue string. No
 * member has an explicit number, so values run from PDFFolder (0) to Aux8ThirdPartyValue (37) in
 * declaration order, and inserting or moving a member renumbers everything after it. The members
 * fall into groups: folder options, Sales.InvoiceHeader and Recharge.InvoiceHeader fields,
 * Recharge and vessel defaults, IND_ settings, five Aux7 prefix pairs and four Aux8 values.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    public enum MtsInterfaceOptionsValueType
    {
        [EnumValueData(Name = "PDF Folder", KeyValue = "PDFFolder")]
        PDFFolder,
        [EnumValueData(Name = "Sup documents SUP Folder Suffix TIME", KeyValue = "SupdocumentsSUPFolderSuffixTIME")]
        SupdocumentsSUPFolderSuffixTIME,
        [EnumValueData(Name = "Sup documents SUPFolder Suffix SCM", KeyValue = "SupdocumentsSUPFolderSuffixSCM")]
        SupdocumentsSUPFolderSuffixSCM,
        [EnumValueData(Name = "Sup documents SUP Folder Suffix CBM", KeyValue = "SupdocumentsSUPFolderSuffixCBM")]
        SupdocumentsSUPFolderSuffixCBM,
        [EnumValueData(Name = "Sup documents SUP Folder Suffix CAT", KeyValue = "SupdocumentsSUPFolderSuffixCAT")]
        SupdocumentsSUPFolderSuffixCAT,
        /// <summary>
        /// From here on, many KeyValues are dotted paths that cannot be rebuilt from the member
        /// name. For example, SalesInvoiceHeaderPostingAccount maps to
        /// Sales.InvoiceHeader.PostingAccount, so the member's ToString text differs from its key.
        /// </summary>
        [EnumValueData(Name = "Sales Invoice Header Posting Account", KeyValue = "Sales.InvoiceHeader.PostingAccount")]
        SalesInvoiceHeaderPostingAccount,
        [EnumValueData(Name = "Sales Invoice Header Customer Account", KeyValue = "Sales.InvoiceHeader.CustomerAccount")]
        SalesInvoiceHeaderCustomerAccount,
        [EnumValueData(Name = "Sales Invoice Header INH_Status", KeyValue = "Sales.InvoiceHeader.INH_Status")]
        SalesInvoiceHeaderINH_Status,
        [EnumValueData(Name = "Sales Invoice Header INH_ORIGIN", KeyValue = "Sales.InvoiceHeader.INH_ORIGIN")]
        SalesInvoiceHeaderINH_ORIGIN,
        [EnumValueData(Name = "Sales Invoice Header Due Date", KeyValue = "Sales.InvoiceHeader.DueDate")]
        SalesInvoiceHeaderDueDate,
        [EnumValueData(Name = "Sales Invoice Header VAT_Nominal", KeyValue = "Sales.InvoiceHeader.VAT_Nominal")]
        SalesInvoiceHeaderVAT_Nominal,
        [EnumValueData(Name = "Sales InvoiceHeader VAT_USD", KeyValue = "Sales.InvoiceHeader.VAT_USD")]
        SalesInvoiceHeaderVAT_USD,
        [EnumValueData(Name = "Sales Invoice Header VAT_EUR", KeyValue = "Sales.InvoiceHeader.VAT_EUR")]
        SalesInvoiceHeaderVAT_EUR,
        [EnumValueData(Name = "Sales Invoice Header VAT_NOK", KeyValue = "Sales.InvoiceHeader.VAT_NOK")]
        SalesInvoiceHeaderVAT_NOK,
        /// <summary>
        /// The Recharge keys spell INH_STATUS in capitals, while the Sales key uses INH_Status. The
        /// key text is kept exactly as written, so a case-sensitive comparison treats these as
        /// different suffixes.
        /// </summary>
        [EnumValueData(Name = "Recharge Invoice Header INH_STATUS", KeyValue = "Recharge.InvoiceHeader.INH_STATUS")]
        RechargeInvoiceHeaderINH_STATUS,
        [EnumValueData(Name = "Recharge Invoice Header INH_ORIGIN", KeyValue = "Recharge.InvoiceHeader.INH_ORIGIN")]
        RechargeInvoiceHeaderINH_ORIGIN,
        [EnumValueData(Name = "Recharge Invoice Header INH_SOURCE", KeyValue = "Recharge.InvoiceHeader.INH_SOURCE")]
        RechargeInvoiceHeaderINH_SOURCE,
        [EnumValueData(Name = "Recharge Default Acc Id", KeyValue = "Recharge.DefaultACCID")]
        RechargeDefaultACCID,
        [EnumValueData(Name = "Default Vessel Aux", KeyValue = "DefaultVesselAux")]
        DefaultVesselAux,
        /// <summary>
        /// The member id has value 19, and its KeyValue is the same lowercase text id.
        /// </summary>
        [EnumValueData(Name = "Coy Id", KeyValue = "id")]
        id,
        [EnumValueData(Name = "IND_Aux Gen 1", KeyValue = "IND_AuxGen1")]
        IND_AuxGen1,
        [EnumValueData(Name = "IND_Aux Gen 2", KeyValue = "IND_AuxGen2")]
        IND_AuxGen2,
        [EnumValueData(Name = "IND_Aux Gen 3", KeyValue = "IND_AuxGen3")]
        IND_AuxGen3,
        [EnumValueData(Name = "IND_Seasonal", KeyValue = "IND_Seasonal")]
        IND_Seasonal,
        /// <summary>
        /// The Aux7 options come in numbered pairs, PrefixN followed by PrefixValueN, for N from 1
        /// to 5. Each prefix has an even value and its paired value the next odd one; for example,
        /// Aux7Prefix1 is 24 and Aux7PrefixValue1 is 25.
        /// </summary>
        [EnumValueData(Name = "Aux7 Prefix 1", KeyValue = "Aux7.Prefix1")]
        Aux7Prefix1,
        [EnumValueData(Name = "Aux7 Prefix Value 1", KeyValue = "Aux7.PrefixValue1")]
        Aux7PrefixValue1,
        [EnumValueData(Name = "Aux7 Prefix 2", KeyValue = "Aux7.Prefix2")]
        Aux7Prefix2,
        [EnumValueData(Name = "Aux7 Prefix Value 2", KeyValue = "Aux7.PrefixValue2")]
        Aux7PrefixValue2,
        [EnumValueData(Name = "Aux7 Prefix 3", KeyValue = "Aux7.Prefix3")]
        Aux7Prefix3,
        [EnumValueData(Name = "Aux7 Prefix Value 3", KeyValue = "Aux7.PrefixValue3")]
        Aux7PrefixValue3,
        [EnumValueData(Name = "Aux7 Prefix 4", KeyValue = "Aux7.Prefix4")]
        Aux7Prefix4,
        [EnumValueData(Name = "Aux7 Prefix Value 4", KeyValue = "Aux7.PrefixValue4")]
        Aux7PrefixValue4,
        [EnumValueData(Name = "Aux7 Prefix 5", KeyValue = "Aux7.Prefix5")]
        Aux7Prefix5,
        [EnumValueData(Name = "Aux7 Prefix Value 5", KeyValue = "Aux7.PrefixValue5")]
        Aux7PrefixValue5,

        /// <summary>
        /// The four Aux8 members take values 34 to 37, and each KeyValue begins with the Aux8.
        /// prefix.
        /// </summary>
        [EnumValueData(Name = "Aux8 Managed Vessel Value", KeyValue = "Aux8.ManagedVesselValue")]
        Aux8ManagedVesselValue,
        [EnumValueData(Name = "Aux8 Inter Company Group Value", KeyValue = "Aux8.InterCompanyGroupValue")]
        Aux8InterCompanyGroupValue,
        [EnumValueData(Name = "Aux8 Inter Company Has Group Service Value", KeyValue = "Aux8.InterCompanyHasGroupServiceValue")]
        Aux8InterCompanyHasGroupServiceValue,
        [EnumValueData(Name = "Aux8 Third Party Value", KeyValue = "Aux8.ThirdPartyValue")]
        Aux8ThirdPartyValue
    }
}
