/*
 * Defines a fixed catalogue of string constants, each holding a Guid-formatted identifier under a
 * readable name, so other code can refer to an action by name instead of repeating the literal.
 * The class has no methods or state. Names are grouped by area, with a prefix such as
 * VesselCommitment_ or EntityInvoiceManagement_ before the action. Because every member is const,
 * the value is copied into each referencing assembly when that assembly is compiled, so editing a
 * value here reaches another assembly only after it is rebuilt.
 */
namespace EvraTo.Framework.Invoicing
{
    /// <summary>
    /// The class is not static, but an instance would carry nothing; C# allows a const to be read
    /// only through the type name, as in RoleRightsBasedAction.ProcessInvoice.
    /// </summary>
    public class RoleRightsBasedAction
    {
        /// <summary>
        /// These first entries have no area prefix. Each value shown uses the standard Guid string
        /// layout of eight, four, four, four and twelve hex digits joined by four hyphens, which is
        /// 36 characters. A new entry should keep that form if callers parse it or compare it as a
        /// Guid.
        /// </summary>
        public const string CreatePOInvoice="F65D35BA-571D-48FF-95DF-BC360E644CA0";
        public const string LinkSeafarerRecovery = "C3CDC2AD-D13E-417D-9691-B165E0D83374";
        public const string AuthoriseInvoice="8F86A535-2BCD-45B3-BEA3-EED5D17F2332";
        public const string ProcessInvoice="7C5A4ED7-910B-4961-8FAF-DB4F3334DBA6";
        public const string DisputeInvoice="B62FF15E-96A1-4382-AE55-A7DBED15E3A8";
        public const string ShowAuthorisationPendingInvoices = "8BAE1B1A-C5BA-4BBB-9E2F-77E865F9D3BC";
        public const string DeleteInvoiceFromComparator= "68309987-EDA0-49AF-BBA7-F7D6F8521D30";
        public const string MarkPartInvoice= "991C501F-3B75-401C-AF59-5A2DA3FB9025";
        public const string CreateInvoiceMemo= "47C85A6F-615D-4719-BD07-4B527865EDC4";

        /// <summary>
        /// Vessel and Entity variants of an action are separate constants with different values, so
        /// a check made with one name never matches the other. The suffixes do not always match
        /// word for word between the sets: DisputeInvoice and MatchTransactions here correspond to
        /// DisputeInvoices and MatchInvoice under Entity.
        /// </summary>
        public const string VesselInvoiceManagement_AllocateAccounts = "9BE8E556-744A-4A26-AE05-79C279A8008D";
        public const string VesselInvoiceManagement_CopyToCreditNote = "8E1FA21F-1982-4B5C-B42A-938D5F2853AD";
        public const string VesselInvoiceManagement_DisputeInvoice = "D2505CA6-E2FF-425D-9EFD-BEB35F8A1849";
        public const string VesselInvoiceManagement_ApproveInvoice = "438D2ED8-2244-4DF1-9D73-A74163DF7C4D";
        public const string VesselInvoiceManagement_ChangeDepartments = "16A9C329-9093-4F4C-A670-CC20E93A1191";
        public const string VesselInvoiceManagement_ResolveDisputes = "97DBB9FC-EC8A-4E17-AD2F-6839C61A6681";
        public const string VesselInvoiceManagement_MatchTransactions = "B308D0BA-6480-4495-8BFE-E0A1F32EB8A7";
        public const string VesselInvoiceManagement_DeleteInvoices = "7FD752A4-7956-4064-8559-057F4A43C9AD";

        /// <summary>
        /// The Entity set also has RechargeRecovery, which the Vessel set above lacks, and it lists
        /// its actions in a different order; the order of declarations has no effect on any const
        /// value.
        /// </summary>
        public const string EntityInvoiceManagement_RechargeRecovery = "E639A5C2-1C82-40C5-87ED-61C9B3FD95A0";
        public const string EntityInvoiceManagement_AllocateAccounts = "0899BEDA-D04E-474F-B894-27105427E445";
        public const string EntityInvoiceManagement_CopyToCreditNote = "64C4C571-E032-4F79-83DC-AB595FFAE840";
        public const string EntityInvoiceManagement_DisputeInvoices = "8AD878BD-FEAC-4ECC-B2F9-67C444AABE9E";
        public const string EntityInvoiceManagement_ApproveInvoices = "1B39775E-1959-4350-B6A3-03DA71F2B2C9";
        public const string EntityInvoiceManagement_ChangeDepartments = "A3ED5C2E-B8E3-4176-A9A6-D622F4F58A06";
        public const string EntityInvoiceManagement_MatchInvoice = "9E8CE38A-ED86-4076-B473-45E11626A213";
        public const string EntityInvoiceManagement_DeleteInvoices = "2710B78A-5CF6-40DC-97E1-33F2F8DB4587";
        public const string EntityInvoiceManagement_ResolveDisputes = "D41FCBA2-CEDE-478A-8500-28BED0116AF9";

        /// <summary>
        /// The Menu_ prefix keeps these names apart from the action names, but they are plain
        /// strings like the rest.
        /// </summary>
        public const string Menu_PurchasingInvoiceComparisonReport = "082C93E5-C9E7-4342-9DEF-1407F168CB58";
        public const string Menu_PurchasingDisputedInvoicesReport = "B7A4A9C6-88B1-4229-8335-105BD284D61A";

        /// <summary>
        /// The cost-approval entries come in Vessel/Entity pairs, each with its own value, so an
        /// action added for one area does not cover the other.
        /// </summary>
        public const string VesselCostApproval_EditInvoice = "94BC7B5B-5548-4F60-AAC8-266A9DD09960";
        public const string EntityCostApproval_EditInvoice = "6AA60C53-FE07-4504-84BF-4FB66F11F93D";

        public const string VesselCostApproval_CreateMemo = "AFD7150E-B8EB-4AF9-BB2A-43AF5F03D3EA";
        public const string EntityCostApproval_CreateMemo = "8A079A3C-BF31-441F-8E9E-9CDB32AC4078";

        public const string VesselCostApproval_ApproveAllDepartments = "CA4EC6B2-C5C8-4FDB-B700-BE26A1021A4B";
        public const string EntityCostApproval_ApproveAllDepartments = "3429D697-0208-46CC-9C30-E3C255BA8654";

        public const string EditComparatorInvoice = "DF0DC1BE-83C7-43DE-8A97-7502CD272264";
        /// <summary>
        /// Unlike its neighbours, this value is in lowercase hex. An ordinal string comparison
        /// against an uppercase form would fail, while Guid.Parse or Guid equality ignores case, so
        /// it is the callers' comparison method that decides whether case matters.
        /// </summary>
        public const string EditEntityComparatorInvoice = "6274b854-53ae-4216-b360-6d52e957fc57";
        public const string EditDeleteComparatorExceptionInvoice = "399F3B79-5A5D-4941-8E0F-477D65D56A85";

        public const string AuthoriseEntityComparatorInvoice = "88217044-83B2-4587-958D-25159829CB75";
        public const string DisputeEntityComparatorInvoice = "17756373-5729-4BD9-90C2-D458B654C286";
        public const string ProcessEntityComparatorInvoice = "B47BBAB3-A890-490C-BF9B-B079134D937F";

        public const string CreateEntityComparatorInvoiceMemo = "EA651887-875A-4469-AFBF-A7760B8FDAB2";
        public const string DeleteEntityComparatorInvoice = "C176A890-70FA-4868-8ED1-4D28ED5C6B94";
        public const string MarkPartEntityComparatorInvoice = "77171E3E-736B-4D51-AA01-5EE25CC1C97D";
        public const string EntityInvoiceMatchAllItems = "E041CD23-87F4-4C41-926A-3C6A90CE0F3D";
        public const string DeleteEgroupPoInvoice= "85341A3D-F8B6-42C9-853D-E189D5A94123"  ;

        /// <summary>
        /// The Vessel and Entity commitment sets carry the same twelve action suffixes, listed in a
        /// different order in each, and every name has its own value.
        /// </summary>
        public const string VesselCommitment_CreateAndSaveAsDraft = "91492219-39F2-4828-B833-F26DDB108EF6";
        public const string VesselCommitment_Edit = "670E511F-997F-4784-B5F2-A67E5018F59B";
        public const string VesselCommitment_SubmitForApproval = "708A61A1-CBC8-45C2-B9A3-5DE43FB9BF7B";
        public const string VesselCommitment_ReadOnly = "A2E7EC8C-5CE2-4ADF-B635-3267885D457B";
        public const string VesselCommitment_AllocateAccounts = "7646231F-4F2C-47D0-BD63-4D8F7826AB6A";
        public const string VesselCommitment_Approve = "7C735CDC-6F86-4660-B7BC-F9BAEA4A1CB4";
        public const string VesselCommitment_ApproveAllDepartment = "DAF4A3EC-E951-469D-81ED-C296F3E84AF9";
        public const string VesselCommitment_CreateMemos = "A4319248-A869-4839-960B-A657257F79A5";
        public const string VesselCommitment_DisputeCommitment = "C69695AB-8932-43CD-9FCC-E58981DCC48E";
        public const string VesselCommitment_ChangeDepartments = "007010B1-576C-438D-B073-8D31F6990CC0";
        public const string VesselCommitment_ResolveDisputes = "AE6952C0-794F-4EC7-BE9E-80DA44782663";
        public const string VesselCommitment_DeleteCommitment = "4EC03981-D7A4-4DEE-9071-DEC37046A5D6";

        public const string EntityCommitment_ApproveAllDepartment = "86EDF4C1-5E1F-44F3-A96F-CD879AF965B9";
        public const string EntityCommitment_DeleteCommitment = "878FD532-E708-4B3B-86F3-79CDB3EAA9BE";
        public const string EntityCommitment_ResolveDisputes = "A7DAED48-CC09-48C4-B5AA-46CD2BF983E0";
        public const string EntityCommitment_ChangeDepartments = "5C7EB53A-EADF-46BC-9794-59B449D73AD0";
        public const string EntityCommitment_DisputeCommitment = "271FAC4A-7897-475C-B7F9-ECE863573F7B";
        public const string EntityCommitment_CreateMemos = "EFDFE5A7-506F-472F-86DA-915B9B26B007";
        public const string EntityCommitment_Approve = "0FA78793-D35E-4CAA-96F1-A8F5B69B3B65";
        public const string EntityCommitment_AllocateAccounts = "DEB17838-CD14-4834-81CB-ED56906E6AD6";
        public const string EntityCommitment_ReadOnly = "9D9B857B-75AF-4D2E-9A7D-68A0B2066444";
        public const string EntityCommitment_SubmitForApproval = "1A9BB992-670B-4093-9A03-C24385215B67";
        public const string EntityCommitment_Edit = "ED3D2953-381E-4E3B-A8C7-9DB033291D9B";
        public const string EntityCommitment_CreateAndSaveAsDraft = "037A7F97-E7DA-400E-A748-CCF3EAFE5292";


        /// <summary>
        /// Advance and invoice actions share the single VesselAgents_ prefix, and this class has no
        /// Entity counterpart for them.
        /// </summary>
        public const string VesselAgents_CreateAdvance = "FA9467BD-3152-4530-97AB-161102AF4167";
        public const string VesselAgents_CreateInvoice = "7747B2F5-2157-4153-8336-E21C118B4D67";
        public const string VesselAgents_EditAdvance = "1AF00BA2-8BD1-4273-A8B5-560E3FEA791B";
        public const string VesselAgents_EditInvoice = "2CA86560-7E2F-439B-8E38-42ED7B052269";
        public const string VesselAgents_SubmitForApproval = "B003C9A2-A897-44D8-AB9A-6B68151ADADF";
        public const string VesselAgents_AllocateAccounts = "81A18230-1AF4-42AF-AD1F-E361987F2512";
        public const string VesselAgents_Approve = "8AAB2B70-458F-44A7-9847-DBB7D1EC3A28";
        public const string VesselAgents_ApproveAllDept = "14E27551-8282-491D-BCA9-18DB9D6D7E22";
        public const string VesselAgents_CreateMemos = "A28D2982-9644-42C4-983B-0D71C5EC8ADB";
        public const string VesselAgents_DisputeAgents = "A5D06C83-3A60-421B-8BD9-E0E615D8DC4F";
        public const string VesselAgents_ChangeDepartments = "4728F472-12E0-4BD7-989E-8A7B1755177F";
        public const string VesselAgents_ResolveDisputes = "4771EB46-5642-474F-8A88-00F354AF4E71";
        public const string VesselAgents_DeleteAgent = "85F07221-BBC0-4DA4-B92A-C248C1F207EA";

        /// <summary>
        /// This entry shares the VesselInvoiceManagement_ prefix but stands apart from that group
        /// at the top, so a search by prefix must not stop at the first block.
        /// </summary>
        public const string VesselInvoiceManagement_CreateMultiInvoiceNonPo= "75B43C7D-4BDA-4BAF-94B2-4FCB90F69979";

        /// <summary>
        /// Sales cost approval has its own create, edit and delete values, distinct from the
        /// VesselCostApproval_EditInvoice entry above.
        /// </summary>
        public const string VesselSalesCostApproval_CreateInvoice = "8F8B857E-EC26-4EF2-84E0-FE188CBA0247";
        public const string VesselSalesCostApproval_EditInvoice = "54B8F08E-04DD-4EFD-8EDC-6E1C7EB9357B";
        public const string VesselSalesCostApproval_SubmitForApproval = "7623540F-5853-46F3-A9F3-C556BDE41DDF";
        public const string VesselSalesCostApproval_AllocateAccounts = "EB547446-51B9-4AFC-A76A-3701ED035660";
        public const string VesselSalesCostApproval_Approve = "4FC2068F-2E14-475B-8F1B-7724E3EBF4F5";
        public const string VesselSalesCostApproval_ApproveAllDept = "22A7C857-9BEA-4BEA-B7A0-98AD0E773769";
        public const string VesselSalesCostApproval_CreateMemos = "F13FCE31-60B8-46EF-9B0F-1CAAD1DAD32E";
        public const string VesselSalesCostApproval_DisputeInvoices = "79C8197A-3EAB-44B4-8EBA-F550DA297520";
        public const string VesselSalesCostApproval_ChangeDepartments = "98D96AD1-EB1B-4CAC-AA56-27595391AFBD";
        public const string VesselSalesCostApproval_ResolveDisputes = "3042A17B-7D9E-47D1-850E-9046FB4C094E";
        public const string VesselSalesCostApproval_DeleteInvoice = "E8585D87-4108-49AB-BAAD-6568F6B465B6";

        /// <summary>
        /// The crew cost, payroll, allotment, fund request and navigation entries in this block are
        /// named without an underscore, unlike the prefixed groups.
        /// </summary>
        public const string CrewCostApprovalCreateMemo = "37B829FB-3525-4B4D-893E-94E53ED82BF1";
        public const string PayrollMonthEndApprove = "7724595E-4797-44B6-8ABF-27A68D4C7C80";
        public const string AllotmentApprove = "E05F0644-2BD9-42B9-B05F-230F6FE8D6FE";
        public const string FundRequestApprove = "D6B5BF25-E312-436B-BCD2-3F71481C0AAA";
        public const string PayrollMonthEndAllocateAccounts = "A9B12470-E78A-4358-939C-2AEB283F677E";
        public const string AllotmentAllocateAccounts = "6A214DA9-5068-4416-8651-30C114AE9E3C";
        public const string FundRequestAllocateAccounts = "49E1C37B-C80E-4E56-8137-581F6B108734";
        public const string NavigateToPayroll = "5FBE75D2-3286-47BD-99C9-77567E7D20D4";

        /// <summary>
        /// The CrewTab names repeat the three approve actions from the block above but with
        /// separate values, so each is matched on its own and not through its untabbed twin.
        /// </summary>
        public const string CrewTabPayrollMonthEndApprove = "CAA89799-6F68-4C8E-BEE4-FC3896C6DD5D";
        public const string CrewTabAllotmentApprove = "7A470099-A0ED-45B9-9DE1-97CF3E71D423";
        public const string CrewTabFundRequestApprove = "42D351A2-0968-4CCA-9C1B-102B4289BC77";
        public const string ShowOcrValidationDetails = "B2F2C69E-3777-43D6-9908-C8B1FFB8BF97";

        public const string ViewVCA= "B142A715-B575-40C0-8EC4-E7B253AC9C2E";
        public const string ReviewSubmittedVCA = "F760F93F-6756-44D3-831F-27DC3989C398";
        public const string GenerateCashInvoice = "50E0E0AF-8F58-4374-B62E-A5DD3BF92099";
        public const string ChangeSeafarerRecoveryCompany = "52A67C58-DB46-4DE7-863F-E7A85F112DF9";
        public const string ViewLogsVCA= "3257FF3E-1C21-4D45-B9CD-EEBC8A16DC4B";
        /// <summary>
        /// Deletegroupinvoice, DeleteEgroupPoInvoice and DeleteInvoiceFromComparator look alike but
        /// each holds a different value.
        /// </summary>
        public const string Deletegroupinvoice = "8BA0E7E1-AF51-4E78-999A-69779A5AB494";

        public const string SeafarerRecoveryEditPcn = "68B86099-7298-46DF-ABF9-F299CDB36CF9";
        public const string VesselCostApproval_NormalToMultiInvTypeChange= "4E1B00BC-59CA-413F-99C5-8979BF199AE0";
        public const string VesselCostApproval_MultiAllocateAccount = "8E705165-4168-4E52-984F-B2321795D91E";
        public const string VesCostApprovalPayrollDeleteInvoices = "5F16082F-D195-4DE6-A1C7-15C6C3710C72";

        /// <summary>
        /// New constants can go anywhere in the class, since placement changes no value. Two
        /// members with the same name will not compile, but two with the same value compile
        /// silently and cannot be told apart by value, so each new value must be distinct.
        /// </summary>
        public const string BotTemplateUploadForNonPo= "04F4F9FE-1241-4FEB-A655-319B1768389F";
    }
}
