/*
 * Defines option sets for the lookup screens as enums nested in one static class. Each member
 * carries an EnumValueData attribute that pairs a readable name with a key value, so a screen can
 * show the name and work with the key.
 */
using EvraTo.DataServices.Shared.DataAttributes;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{

    public static class Enumerations
    {
        /// <summary>
        /// Each KeyValue here is the same text as its member name, so the member name and the key
        /// read alike.
        /// </summary>
        public enum ComponentFilter
        {
            [EnumValueData(Name = "Component Name", KeyValue = "ComponentName")]
             ComponentName = 0,
            [EnumValueData(Name = "Part Name", KeyValue = "PartName")]
              PartName = 1,
            [EnumValueData(Name = "Part Maker Reference", KeyValue = "PartMakerReference")]
            PartMakerReference = 2
        }

        /// <summary>
        /// Each KeyValue here also matches its member name, and the integer values run from 0 to 5
        /// in declaration order.
        /// </summary>
        public enum BankAllotmentPreferredCurrencyList
        {
            [EnumValueData(Name = "Euro", KeyValue = "EUR")]
              EUR = 0,
            [EnumValueData(Name = "Great Britain Pound Sterling", KeyValue = "GBP")]
              GBP = 1,
            [EnumValueData(Name = "Indian Rupee", KeyValue = "INR")]
              INR = 2,
            [EnumValueData(Name = "Philippine Peso", KeyValue = "PHP")]
              PHP = 3,
            [EnumValueData(Name = "Russian Ruble", KeyValue = "RUR")]
              RUR = 4,
            [EnumValueData(Name = "US Dollar", KeyValue = "USD")]
            USD = 5
        }
    
      
        /// <summary>
        /// Keys are one above the values, so ActiveRA 0 has key "1" and the integer cannot stand in
        /// for the key.
        /// </summary>
        public enum StatusFilter
        {
            [EnumValueData(Name = "Active RAs", KeyValue = "1")]
            ActiveRA = 0,
            [EnumValueData(Name = "De-Active RAs", KeyValue = "2")]
            DeActiveRA = 1
        }

    }
}
