/*
 * Checks the type converters that map stored keys to enum members: a two-letter purchase-order key
 * in both directions, company-type letters that fall back to one member, and number-coded statuses
 * read from an int or a long.
 */
using System;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.DataServices.Shared.TypeConverters;
using Xunit;

namespace EvraTo.DataServices.Shared.Tests
{
    public class TypeConverterTests
    {
        [Fact]
        public void StoredKeysConvertToMembersAndBack()
        {
            var converter = new PurchaseOrderStatusTypeConverter();

            Assert.Equal(PurchaseOrderStatus.DeliveryToAgent, converter.ConvertFrom("DA"));
            Assert.Equal("DA", converter.ConvertTo(PurchaseOrderStatus.DeliveryToAgent, typeof(string)));
            // Only a string source is accepted, and converting a member to any target other than
            // string throws instead of returning a value.
            Assert.True(converter.CanConvertFrom(typeof(string)));
            Assert.False(converter.CanConvertFrom(typeof(int)));
            Assert.Throws<NotSupportedException>(() => converter.ConvertTo(PurchaseOrderStatus.DeliveryToAgent, typeof(int)));
        }

        [Fact]
        public void CompanyTypeFallsBackToVessel()
        {
            var converter = new CoyTypeTypeConverter();

            Assert.Equal(AccountingCompanyType.Entity, converter.ConvertFrom("A"));
            // Reading "L" or a database null gives Vessel, but writing Leisure still gives "L", so
            // Leisure does not survive a round trip through this converter.
            Assert.Equal(AccountingCompanyType.Vessel, converter.ConvertFrom("L"));
            Assert.Equal(AccountingCompanyType.Vessel, converter.ConvertFrom(DBNull.Value));
            Assert.Equal("L", converter.ConvertTo(AccountingCompanyType.Leisure, typeof(string)));
        }

        [Fact]
        public void NumberCodedStatusesAreReadByTheirKey()
        {
            var converter = new InvoiceComparatorStatusTypeConverter();

            // The key 3 gives the same member whether it arrives boxed as a long or as an int, and
            // an empty string gives the enum's default member.
            Assert.Equal(InvoiceComparatorStatus.BeingComparated, converter.ConvertFrom(3L));
            Assert.Equal(InvoiceComparatorStatus.BeingComparated, converter.ConvertFrom(3));
            Assert.Equal(default(InvoiceComparatorStatus), converter.ConvertFrom(string.Empty));
        }
    }
}
