/*
 * Builds the software tab of a PC inventory record. Refresh picks the source. For a PC being
 * scanned it starts GetInstalledApps, which queries WMI for installed products and then for
 * antivirus products from Security Center. It tags matching entries as antivirus and falls back to
 * a supplied lookup of antivirus names. Otherwise it shows the saved software details sorted by
 * file name. List edits reach the ExternalChanges subscriber only for records that are not
 * scanned, and SoftwareDetailsListLoaded fires when each scan ends, whether or not its queries
 * succeeded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Threading.Tasks;
using CommonServiceLocator;
using EvraTo.Contracts.Custom.PcInventory;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.PCInventory.ViewModel.Data;

namespace EvraTo.Framework.PCInventory.ViewModel.AddPcInventory
{
    public class SoftwareDetailsTabViewModel : TabItemViewModel<PcInventoryDetailsViewModel>
    {
        /// <summary>
        /// Invoked through RaiseExternalChange, which forwards list changes only for inventories
        /// that are not scanned.
        /// </summary>
        public Action ExternalChanges;
        /// <summary>
        /// Invoked from the finally block of GetInstalledApps, so subscribers hear about every
        /// finished scan, including ones where the WMI queries failed.
        /// </summary>
        public Action SoftwareDetailsListLoaded;
        /// <summary>
        /// Set only by Refresh; while it is null, RaiseExternalChange forwards nothing.
        /// </summary>
        PcInventoryDetailsViewModel _inventory;
        /// <summary>
        /// Antivirus names given to the constructor; their Description values are the fallback
        /// match texts, used when no entry was tagged as antivirus from WMI.
        /// </summary>
        List<Lookup> _antivirusSoftwareDetail;
        private PcInventorySoftwareCollectionViewModel _softwareList;
        public PcInventorySoftwareCollectionViewModel SoftwareList
        {
            get { return _softwareList; }
            set { Set(() => SoftwareList, ref _softwareList, value); }
        }

        public SoftwareDetailsTabViewModel(INavigationContext context, PcInventoryDetailsViewModel InventoryDetail, List<Lookup> antivirusSoftwareDetail) : base(context, "SOFTWARE", true, false)
        {
            // The collection calls RaiseExternalChange on its changes, and that method filters
            // them by the current inventory's scan state.
            SoftwareList = new PcInventorySoftwareCollectionViewModel(NavigationContext, RaiseExternalChange);
            _antivirusSoftwareDetail = antivirusSoftwareDetail;
        }
        private void RaiseExternalChange()
        {
            // Forwards only when an inventory is set and it is not a scanned PC; for scanned PCs
            // the list is filled by GetInstalledApps and its changes are not passed on.
            if (ExternalChanges != null && _inventory!=null && !_inventory.IsPcScanned)
            {
                ExternalChanges();
            }
        }
        public override void Refresh(PcInventoryDetailsViewModel parameter)
        {
            // A null parameter leaves the tab as it was.
            if (parameter != null)
            {
                _inventory = parameter;
                if (_inventory != null && _inventory.IsPcScanned)
                {

                    // The task is discarded, so Refresh returns before the scan finishes;
                    // completion is signalled through SoftwareDetailsListLoaded instead.
                    _ = GetInstalledApps();
                }
                else
                {
                    // Existing items are cleaned up before removal, so the saved list replaces a
                    // previous one rather than being appended to it.
                    if (SoftwareList != null && SoftwareList.Any())
                    {
                        SoftwareList.CleanupItems();
                        SoftwareList.Clear();
                    }
                    if (_inventory.Entity != null && _inventory.Entity.SoftwareDetails != null && _inventory.Entity.SoftwareDetails.Any())
                    {
                        // Saved details are wrapped and shown in FileName order, while scanned
                        // results keep the order WMI returns them in.
                        SoftwareList.AddRange(_inventory.Entity.SoftwareDetails.Select(x => new PcInventorySoftwareDetailsViewModel(x, NavigationContext)).OrderBy(x => x.FileName));
                    }
                }
            }
        }
        public async Task GetInstalledApps()
        {
            // The busy state is paired with RemoveIsBusy in the finally block, so it is released
            // even if a step throws.
            AddIsBusy();
            try
            {
                // Both collections are assigned inside the Task.Run lambdas; a failed query leaves
                // one null, and the later blocks then skip their loops.
                ManagementObjectCollection mosoftwareList = null, antiVirusList = null;
                List<PcInventorySoftwareDetailsViewModel> antiVirusDetail = new List<PcInventorySoftwareDetailsViewModel>();
                if (SoftwareList != null && SoftwareList.Any())
                {
                    SoftwareList.CleanupItems();
                    SoftwareList.Clear();
                }
                // The WMI query is started off the calling thread; its results are read and added
                // to SoftwareList after the await.
                await Task.Run(() =>
                {
                    //Query class is part of System.Management, which contains additional classes used for WMI and ADSI querying. An instance of the ManagementObjectSearcher class is used to retrieve a collection of ManagementObjects based on a specified query.

                    ManagementObjectSearcher mosSoftware = new ManagementObjectSearcher("SELECT * FROM Win32_Product");
                    try
                    {
                        //all the details of installed software
                        mosoftwareList = mosSoftware.Get();
                    }
                    catch (Exception ex)
                    {
                        // A failed query is logged without alerting the user and leaves
                        // mosoftwareList null.
                        VMService.LoggerService.ErrorWithoutAlert(ex.Message, ex);
                    }
                });
                try
                {
                    if (mosoftwareList != null)
                    {
                        foreach (ManagementObject mo in mosoftwareList)
                        {
                            // Stays 0 when the property is missing or not numeric, and that
                            // excludes the product.
                            int installState = 0;
                            if (GetPropertyValue(mo, "InstallState") != null)
                            {
                                int.TryParse(GetPropertyValue(mo, "InstallState").ToString(), out installState);
                            }
                            // Keeps only named products whose InstallState is 5; for example, a
                            // product reporting 5 is listed, while one reporting -1 or nothing is
                            // skipped.
                            if (!string.IsNullOrWhiteSpace((string)GetPropertyValue(mo, "Name")) && installState == 5)
                            {
                                // InstallDate is parsed as an eight-digit year-month-day string in
                                // invariant culture, and a missing value gives DateTime's default.
                                // A value in another format throws, which ends this block but
                                // keeps the entries already added.
                                PcInventorySoftwareDetails software = new PcInventorySoftwareDetails
                                {
                                    FileName = (string)GetPropertyValue(mo, "Name"),
                                    Vendor = (string)GetPropertyValue(mo, "Vendor"),
                                    Version = (string)GetPropertyValue(mo, "Version"),
                                    Description = (string)GetPropertyValue(mo, "Description"),
                                    InstalledDate = GetPropertyValue(mo, "InstallDate") == null ? new DateTime() : DateTime.ParseExact(GetPropertyValue(mo, "InstallDate").ToString(), "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture)
                                };
                                SoftwareList.Add(new PcInventorySoftwareDetailsViewModel(software,NavigationContext, false));
                            }
                        }
                        // One fixed product name gets its version replaced by the running desktop
                        // module's version when both are present; only the first entry with
                        // exactly that name changes.
                        IModuleService moduleService = ServiceLocator.Current.GetInstance<IModuleService>();
                        string desktopVersion = moduleService.DesktopVersion;
                        if (!string.IsNullOrWhiteSpace(desktopVersion) && SoftwareList.Any(x => x.FileName== "ShipSure 2.0 - Desktop"))
                        {
                            SoftwareList.FirstOrDefault(x => x.FileName == "ShipSure 2.0 - Desktop").Version = desktopVersion;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure while reading products is logged, and the method still goes on to
                    // the antivirus query.
                    VMService.LoggerService.ErrorWithoutAlert(ex.Message, ex);
                }
                await Task.Run(() =>
                {
                    //Query class is part of System.Management, which contains additional classes used for WMI and ADSI querying. An instance of the ManagementObjectSearcher class is used to retrieve a collection of ManagementObjects based on a specified query.

                    ManagementObjectSearcher mosAntiVirus = new ManagementObjectSearcher(@"\\" + Environment.MachineName + @"\root\SecurityCenter2", "Select * from AntivirusProduct");
                    try
                    {
                        //all the details of antivirus installed in PC
                        antiVirusList = mosAntiVirus.Get();
                    }
                    catch (Exception ex)
                    {
                        VMService.LoggerService.ErrorWithoutAlert(ex.Message, ex);
                    }
                });
                try
                {
                    if (antiVirusList != null)
                    {
                        //get information of installed antivirus software.
                        foreach (ManagementObject searchResult in antiVirusList)
                        {
                            PcInventorySoftwareDetails antiVirus = new PcInventorySoftwareDetails
                            {
                                // display name of the inatalled antivirus software.
                                FileName = (string)GetPropertyValue(searchResult, "displayName"),
                                //registry timestamp of the antivirus that was last read into WMI - the timestamp includes the local timezone of the installed antivirus - no conversion required.
                                UpdatedDate = (string)GetPropertyValue(searchResult, "timestamp")
                            };
                            antiVirusDetail.Add(new PcInventorySoftwareDetailsViewModel(antiVirus,NavigationContext, false));
                        }
                    }
                    if (antiVirusDetail != null && antiVirusDetail.Any())
                    {
                        // Both passes run only when the product list already has entries; with an
                        // empty list, the antivirus results are not added at all.
                        if (SoftwareList != null && SoftwareList.Any())
                        {
                            foreach (PcInventorySoftwareDetailsViewModel item in antiVirusDetail)
                            {
                                // An entry matches when its installed name is contained in the
                                // antivirus display name; for example, antivirus "Alpha Guard
                                // Suite" matches installed "Alpha Guard". The first match gets the
                                // Antivirus type and the timestamp.
                                var searchSoftware = SoftwareList.FirstOrDefault(x => item.FileName.Contains(x.FileName));
                                if (searchSoftware != null)
                                {
                                    searchSoftware.Type = EnumsHelper.GetKeyValue(SoftwareType.Antivirus);
                                    searchSoftware.UpdatedDate = item.UpdatedDate;
                                }
                            }
                            // This second pass adds each antivirus product that no installed entry
                            // matched, using its display name as both name and description, under
                            // the same containment rule as the first pass.
                            foreach (PcInventorySoftwareDetailsViewModel item in antiVirusDetail)
                            {
                                var searchSoftware = SoftwareList.FirstOrDefault(x => item.FileName.Contains(x.FileName));
                                if (searchSoftware == null)
                                {
                                    SoftwareList.Add(new PcInventorySoftwareDetailsViewModel(new PcInventorySoftwareDetails
                                    {
                                        FileName = item.FileName,
                                        Description = item.FileName,
                                        UpdatedDate = item.UpdatedDate,
                                        Type = EnumsHelper.GetKeyValue(SoftwareType.Antivirus)
                                    },NavigationContext));
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    VMService.LoggerService.ErrorWithoutAlert(ex.Message, ex);
                }
                try
                {
                    // Fallback tagging from the supplied lookup runs only when no entry is already
                    // typed Antivirus.
                    if (_antivirusSoftwareDetail != null && _antivirusSoftwareDetail.Any())
                    {
                        if (SoftwareList != null && !SoftwareList.Any(x => x.Type == EnumsHelper.GetKeyValue(SoftwareType.Antivirus)))
                        {
                            foreach (Lookup antivirusDetail in _antivirusSoftwareDetail)
                            {
                                // Here the direction is reversed: an installed name that contains
                                // a lookup Description is tagged, so lookup "Alpha" tags both
                                // "Alpha Guard" and "Alpha Tools".
                                List<PcInventorySoftwareDetailsViewModel> softwareDetail = SoftwareList.Where(x => x.FileName.Contains(antivirusDetail.Description)).ToList();
                                if (softwareDetail != null && softwareDetail.Any())
                                {
                                    foreach (PcInventorySoftwareDetailsViewModel detail in softwareDetail)
                                    {
                                        detail.Type = EnumsHelper.GetKeyValue(SoftwareType.Antivirus);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    VMService.LoggerService.ErrorWithoutAlert(ex.Message, ex);
                }
            }
            finally
            {
                RemoveIsBusy();
                // Raised after the busy flag is cleared, whatever the outcome of the queries.
                if (SoftwareDetailsListLoaded != null)
                {
                    SoftwareDetailsListLoaded();
                }
            }
        }
        public void ClearTabDetails()
        {
            // Replaces the list with a new empty collection wired to the same change callback.
            SoftwareList = new PcInventorySoftwareCollectionViewModel(NavigationContext, RaiseExternalChange);
        }
        public object GetPropertyValue(ManagementObject wmiObj, string propertyName)
        {
            // Only ManagementException is caught; it is logged with the property name and returned
            // as null, which callers treat as an absent value, and other exceptions reach the
            // caller.
            try { return wmiObj.GetPropertyValue(propertyName); }
            catch (ManagementException ex)
            {
                VMService.LoggerService.ErrorWithoutAlert(ex.Message + "\nProperty Name : " + propertyName, ex);
                return null;
            }
        }
        public override void Cleanup()
        {
            if (_inventory != null)
            {
                // Cleans up the inventory last passed to Refresh as well as dropping the reference
                // to it.
                _inventory.Cleanup();
                _inventory = null;
            }
            if (SoftwareList != null)
            {
                SoftwareList.Cleanup();
                SoftwareList = null;
            }
            if (ExternalChanges != null)
            {
                // Once cleared, a GetInstalledApps still in progress finds the handler null and
                // does not notify.
                ExternalChanges = null;
            }
            if (SoftwareDetailsListLoaded != null)
            {
                SoftwareDetailsListLoaded = null;
            }
            if (_antivirusSoftwareDetail != null)
            {
                // Clearing in place also empties the list for anything else holding the same list
                // instance.
                _antivirusSoftwareDetail.Clear();
                _antivirusSoftwareDetail = null;
            }
            base.Cleanup();
        }
    }
}
