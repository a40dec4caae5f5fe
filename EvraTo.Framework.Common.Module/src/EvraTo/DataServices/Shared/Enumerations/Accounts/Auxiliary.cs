/*
 * Defines eighteen auxiliary account categories, numbered contiguously from 0 to 17.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    /// <summary>
    /// Values are assigned explicitly, so reordering or inserting members does not renumber
    /// existing ones.
    /// </summary>
    public enum Auxiliary
    {
        INS = 0,
        Seasonal = 1,
        Nationality = 2,
        Rank = 3,
        Vessel = 4,
        General1 = 5,
        General3 = 6,
        Entity = 7,
        Department = 8,
        Employee = 9,
        Project = 10,
        Group = 11,
        Expense = 12,
        Aux7 = 13,
        Aux8 = 14,
        Aux9 = 15,
        Hfmc1 = 16,
        Hfmc3 = 17,            
    }
}
