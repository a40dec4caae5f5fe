/*
 * Two tests on the PC inventory module. The add dialog, opened for vessel V1, imports a
 * workstation XML file chosen through the open-file dialog into the new inventory, and alerts on a
 * file that is not one. A summary's due flags must mark an audit older than its month limit as
 * overdue.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PcInventory;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PCInventory;
using EvraTo.Framework.PCInventory.ViewModel.AddPcInventory;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 023: a PC's inventory imported from the audit tool's workstation file into the add dialog.
    /// </summary>
    public class PCInventoryTests
    {
        [Fact]
        public async Task AWorkstationFileFillsTheNewInventoryAndAnUnreadableOneIsRefused()
        {
            // The temp file is made first and deleted in finally, so it is removed even when an
            // assert fails.
            var file = Path.GetTempFileName();
            try
            {
                using (var host = new ModuleHost())
                {
                    var dialog = new AddPcInventoryDialogViewModel();
                    await dialog.OnNavigatedTo(new PCInventoryNavParameter { VesselId = "V1" });
                    // The test waits until the dialog's inventory detail exists before it checks
                    // the title or imports anything.
                    await ModuleHost.Until(() => dialog.InventoryDetail != null);
                    Assert.Equal("Add PC Inventory", dialog.Title);

                    // The XML's Name, first drive and first software file are expected in the
                    // inventory's Name, DriveDetails[0] and SoftwareDetails[0].
                    File.WriteAllText(file, "<Workstation><Name>BRIDGE-PC</Name><Cpu>i5</Cpu>"
                        + "<Drives><Drive><DriveLetter>C:</DriveLetter><Size>256</Size></Drive></Drives>"
                        + "<Software><File><ProductName>Chart viewer</ProductName></File></Software></Workstation>");
                    // The open-file dialog is answered with this path, so ImportCommand reads it
                    // with no user involved.
                    host.Dialogs.FileToOpen = file;
                    dialog.ImportCommand.Execute(null);

                    Assert.Equal("BRIDGE-PC", dialog.InventoryDetail.Name);
                    // VesId comes from the navigation parameter, not from the file.
                    Assert.Equal("V1", dialog.InventoryDetail.VesId);
                    Assert.Equal("C:", dialog.InventoryDetail.Entity.DriveDetails[0].DriveLetter);
                    Assert.Equal("Chart viewer", dialog.InventoryDetail.Entity.SoftwareDetails[0].ProductName);
                    // A successful import leaves the dialog dirty.
                    Assert.True(dialog.IsDirty);

                    // The same path is overwritten with text that is not XML, and the import must
                    // raise the invalid file alert.
                    File.WriteAllText(file, "not a workstation");
                    dialog.ImportCommand.Execute(null);
                    Assert.Contains("Invalid file.", host.Dialogs.Alerts);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void APcAuditedTwoYearsAgoIsOverdueAgainstATwelveMonthLimit()
        {
            using (new ModuleHost())
            {
                // An audit 24 months back, against a limit of 12 months: 24 is past 12, so the
                // overdue flag must be set.
                var pc = new PcInventorySummaryViewModel(new PcInventorySummary { PciAuditDate = DateTime.Today.AddMonths(-24) }, null, false) { MaxAuidtDateLimit = 12 };
                // SetDueFlags runs after the object initializer, so the 12-month limit is in place
                // when the flags are worked out.
                pc.SetDueFlags();

                Assert.True(pc.IsAuditDateOverdue);
            }
        }
    }
}
