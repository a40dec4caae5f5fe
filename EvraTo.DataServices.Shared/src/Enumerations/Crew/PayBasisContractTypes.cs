/*
 * Pay basis contract types numbered 1 to 4 with keys VSHP00000001 to VSHP00000004. The same
 * strings are keys of IncompatibilityType members, so a key identifies a member only within its
 * enum.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum PayBasisContractTypes : int
    {
        [DataAttributes.EnumValueData(Name = "Fee-Based", KeyValue = "VSHP00000001")]
        FeeBased = 1,

        [DataAttributes.EnumValueData(Name = "Salary Based", KeyValue = "VSHP00000002")]
        SalaryBased = 2,

        [DataAttributes.EnumValueData(Name = "Portage", KeyValue = "VSHP00000003")]
        Portage = 3,

        [DataAttributes.EnumValueData(Name = "Permanent", KeyValue = "VSHP00000004")]
        Permanent = 4,
    }
}
