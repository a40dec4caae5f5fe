// Stand-in for LLBLGen Pro's SortOperator: the direction of one sort clause.
namespace SD.LLBLGen.Pro.ORMSupportClasses
{
    public enum SortOperator
    {
        Ascending,
        Descending
    }
}
