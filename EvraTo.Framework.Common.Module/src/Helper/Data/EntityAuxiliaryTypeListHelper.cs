/*
 * Returns a new list with a fixed "Vessel" lookup (Identifier "1") first, then the given items in
 * order. The input list is not modified, and a null input makes AddRange throw
 * ArgumentNullException.
 */
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.Module.Helper.Data
{
    public static class EntityAuxiliaryTypeListHelper
    {
        public static List<Lookup> GetEntityAuxiliaryVessel(List<Lookup> entityAuxiliaryTypeList)
        {
            var extendedLookup = new Lookup()
            {
                Identifier = "1",
                Description = "Vessel"
            };

            var newList = new List<Lookup>();
            newList.Add(extendedLookup);
            newList.AddRange(entityAuxiliaryTypeList);

            return newList;
        }
    }
}
