/*
 * Defines user security roles as an integer enum where most members carry an EnumValueData
 * attribute holding a display Name and a string KeyValue. Each attributed member takes its integer
 * from its place in the list, starting at 0, so FleetManager is 0 and ChiefExecutiveOfficerCEO is
 * 28. The four trailing members have fixed numbers and no attribute.
 */
#pragma warning disable S1192 // String literals should not be duplicated

using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Common
{
    public enum UserSecurityRole
    {
        /// <summary>
        /// The KeyValue strings are not in numeric order: TechnicalDirector holds GLAS00000038 and
        /// the next member holds GLAS00000018. The integer and the KeyValue therefore cannot be
        /// worked out from each other.
        /// </summary>
        [EnumValueData(Name = "Fleet Manager", KeyValue = "GLAS00000002")] FleetManager,
        [EnumValueData(Name = "Purchasing Manager", KeyValue = "GLAS00000003")] PurchasingManager,
        [EnumValueData(Name = "Buyer", KeyValue = "GLAS00000005")] Buyer,
        [EnumValueData(Name = "Superintendent", KeyValue = "GLAS00000007")] Superintendent,
        [EnumValueData(Name = "Technical Director", KeyValue = "GLAS00000038")] TechnicalDirector,
        [EnumValueData(Name = "Tech Controller", KeyValue = "GLAS00000018")] TechController,
        [EnumValueData(Name = "InformationSystemsDepartment", KeyValue = "GLAS00000012")] InformationSystemsDepartment,
        [EnumValueData(Name = "Chief Engineer", KeyValue = "GLAS00000036")] ChiefEngineer,
        [EnumValueData(Name = "Master", KeyValue = "GLAS00000089")] Master,
        [EnumValueData(Name = "Chief Officer", KeyValue = "GLAS00000090")] ChiefOfficer,
        [EnumValueData(Name = "Category Manager", KeyValue = "VGRP00000011")] CategoryManager,
        [EnumValueData(Name = "Category Buyer", KeyValue = "VGRP00000012")] CategoryBuyer,
        [EnumValueData(Name = "Data controllers", KeyValue = "VGRP00000023")] Datacontrollers,
        [EnumValueData(Name = "Technical Superintendent", KeyValue = "GLAS00000094")] TechnicalSuperintendent,
        [EnumValueData(Name = "HSEQ Superintendent", KeyValue = "GLAS00000082")] HSEQSuperintendent,
        [EnumValueData(Name = "HSEQ Manager", KeyValue = "GLAS00000095")] HSEQManager,
        [EnumValueData(Name = "Fleet Director", KeyValue = "GLAS00000048")] FleetDirector,
        [EnumValueData(Name = "Vessel Admin", KeyValue = "GLAS00000096")] VesselAdmin,
        [EnumValueData(Name = "Storekeeper", KeyValue = "GLAS00000146")] Storekeeper,
        [EnumValueData(Name = "PPM Administrator", KeyValue = "GLAS00000093")] PPMAdministrator,
        [EnumValueData(Name = "Client", KeyValue = "GLAS00000024")] Client,
        [EnumValueData(Name = "PO Level 1", KeyValue = "PURA00000001")] POLevel1,
        [EnumValueData(Name = "PO Level 2", KeyValue = "PURA00000002")] POLevel2,
        [EnumValueData(Name = "PO Level 3", KeyValue = "PURA00000003")] POLevel3,
        [EnumValueData(Name = "PO Level 4", KeyValue = "PURA00000004")] POLevel4,
        [EnumValueData(Name = "PO Level 5", KeyValue = "PURA00000005")] POLevel5,
        [EnumValueData(Name = "Variance Approver", KeyValue = "FNRA00000044")] VarianceApprover,
        [EnumValueData(Name = "Managing Director", KeyValue = "GLAS00000040")] ManagingDirector,
        [EnumValueData(Name = "Chief Executive Officer (CEO)", KeyValue = "MRRA00000063")] ChiefExecutiveOfficerCEO,
        /// <summary>
        /// CreatorOffice is fixed at 29, one past ChiefExecutiveOfficerCEO. A member inserted
        /// anywhere above shifts every later positional integer, so ChiefExecutiveOfficerCEO would
        /// become 29 and share its value with CreatorOffice. New members therefore belong after
        /// this block or need explicit numbers.
        /// </summary>
        CreatorOffice = 29,
        ExalisSuperUser = 30,
        InformationSystems = 31,
        _10_Manager_OfficeManager = 32,
    }
}
