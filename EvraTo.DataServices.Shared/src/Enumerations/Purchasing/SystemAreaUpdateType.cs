/*
 * Update kinds held as plain values 0 to 7, with no attribute data.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Purchasing
{
    public enum SystemAreaUpdateType
    {
        UpdateType = 0,
        UpdateCategory = 1,
        UpdateTypeAndCategory = 2,
        Category = 3,
        CategoryUpdation = 4,
        Default = 5,
        SystemArea = 6,
        Unmaptype = 7,
    }
}
