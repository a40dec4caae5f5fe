using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Framework.Insurance.ViewModel.Start.InsuranceMaintainer;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 050: renewing a vessel's insurance from its current details.
    /// </summary>
    public class InsuranceTests
    {
        [Fact]
        public async Task ARenewalStartsAsANewRecordKeepingOnlyTheChosenSection()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetInsuranceMaintainerDetails", "{\"PviId\":\"PV1\",\"VesId\":\"V9\","
                    + "\"PURCHInsuranceHullMachineries\":[{\"PviId\":\"PV1\",\"PhmId\":\"H1\"}],"
                    + "\"PURCHInsurancePiclubs\":[{\"PviId\":\"PV1\",\"PaiId\":\"P1\"}]}");
                var renew = new AddEditInsuranceDetailsViewModel();
                await renew.OnNavigatedTo(new Dictionary<string, object> { { "DetailsId", "PV1" }, { "IsCopy", true }, { "IsHMSelected", true }, { "IsPISelected", false } });

                Assert.Contains(host.Requests, r => r.PathAndQuery.EndsWith("GetInsuranceMaintainerDetails?pviId=PV1"));
                Assert.Equal("Renew", renew.Title);
                var details = renew.InsuranceDetails.Entity;
                Assert.True(details.IsCopy);
                Assert.Null(details.PviId);
                Assert.Equal("V9", details.CopiedFromVesselId);
                Assert.Null(details.PURCHInsuranceHullMachineries[0].PhmId);
                Assert.Null(details.PURCHInsuranceHullMachineries[0].PviId);
                Assert.Empty(details.PURCHInsurancePiclubs);
            }
        }
    }
}
