namespace EvraTo.DataServices.ShipSure.DAL.FactoryClasses
{
    public class EntityFieldFactory
    {
    }
}
