// Stand-in for LLBLGen Pro's IEntity2: the entity interface of the adapter-based runtime, as this tree uses it.
namespace SD.LLBLGen.Pro.ORMSupportClasses
{
    public interface IEntity2
    {
        bool IsNew { get; set; }

        bool IsDirty { get; set; }
    }
}
