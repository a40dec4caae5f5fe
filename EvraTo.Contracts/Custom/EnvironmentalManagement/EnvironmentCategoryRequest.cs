/*
 * Asks for environment categories of the listed EnvironmentCategoriesType values, narrowed by
 * Parameter1List strings and an optional DischargeMethod that stays null when unset.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class EnvironmentCategoryRequest
    {
        [DataMember]
        public List<EnvironmentCategoriesType> CategoriesTypeEnum { get; set; }
        [DataMember]
        public List<string> Parameter1List { get; set; }
        [DataMember]
        public DischargeMethod? DischargeMethod { get; set; }
    }
}
