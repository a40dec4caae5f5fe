// Stand-in for LLBLGen Pro's ISortClause: one sort instruction of a paged request, as this tree uses it.
namespace SD.LLBLGen.Pro.ORMSupportClasses
{
    public interface ISortClause
    {
        IEntityField2 FieldToSortCore { get; }

        SortOperator SortOperatorToUse { get; set; }
    }
}
