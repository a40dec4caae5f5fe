using System;

namespace EvraTo.DataServices.ShipSure.DAL.FactoryClasses
{
    public class EntityFieldFactory
    {
        public static void Create(object arg0)
        {
            throw new NotImplementedException();
        }
    }
}
