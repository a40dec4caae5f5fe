namespace EvraTo.DataServices.Shared
{
    public interface IEntityField2
    {
    }
}
