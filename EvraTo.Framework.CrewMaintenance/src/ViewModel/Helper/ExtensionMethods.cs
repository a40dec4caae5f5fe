/*
 * Keeps a vessel's report-rule list in step with on/off toggles, and supplies the path helpers
 * used for file processing. The first UpdateVesselReportRuleDetails overload handles one master
 * rule: it flips an entry already in the list, revives an entry held in UnMappedVesselRules along
 * with its HobReportRuleId, or adds a new entry with no id. The second overload sets every rule at
 * once and then drops inactive entries that have no id. The path helpers wrap System.IO.Path and
 * File.Exists and convert implicitly between string, FilePath and FileExtension. They return empty
 * values instead of passing blank input to Path.
 */
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Module.Helper;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Module.Helper.Crew;
using EvraTo.Framework.Common.Module.Helper.Crew.EnumMetadataCache;
using EvraTo.DataServices.Shared;
using System.IO;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Helper
{ 
    public static class ExtensionMethods
    {
        #region ReportRules

        /// <summary>
        /// IsActive param has been sent extra just in case there is any flow later which doesnt
        /// directly have isActive property inside.
        /// </summary>
        public static void UpdateVesselReportRuleDetails(this CrewVesselDetailViewModel vesselDetails, HobReportMasterRuleDetailsViewModel masterRulesDetails, string hobGroupId, bool isActive, INavigationContext navigationContext)
        {
            // The collection is created lazily, so callers may pass a vessel whose rules were
            // never loaded.
            if (vesselDetails.VesselReportRules == null)
            {
                vesselDetails.VesselReportRules = new SpecialisedObservableCollection<HobGroupReportRuleDetailsViewModel>(navigationContext);
            }

            // A rule already in the list, mapped or not, is only toggled in place, so any
            // HobReportRuleId it carries is kept.
            if(vesselDetails.VesselReportRules.Any(x => x.ReportRuleMasterId == masterRulesDetails.HMRId))
            {
                // Any has just matched, so this is not null. If the same master id appears more
                // than once, only the first entry is toggled.
                var ruleDetails = vesselDetails.VesselReportRules.FirstOrDefault(x => x.ReportRuleMasterId == masterRulesDetails.HMRId);
                ruleDetails.IsActive = isActive;
            }
            else
            {
                //Check if its mapped before in backend and we are turning it on again
                if (isActive)
                {
                    // Reached only when switching a rule on. A rule that is absent and switched
                    // off needs no change. UnMappedVesselRules may be null, and that case is
                    // treated like no match.
                    if (vesselDetails.UnMappedVesselRules != null && vesselDetails.UnMappedVesselRules.Any(x => x.ReportRuleMasterId == masterRulesDetails.HMRId))
                    {
                        var matchedUnMappedRule = vesselDetails.UnMappedVesselRules.FirstOrDefault(x => x.ReportRuleMasterId == masterRulesDetails.HMRId);

                        if(matchedUnMappedRule != null)
                        {
                            // The rule is moved, not copied, so it never sits in both
                            // UnMappedVesselRules and VesselReportRules.
                            vesselDetails.UnMappedVesselRules.Remove(matchedUnMappedRule);

                            // The revived entry reuses the parked HobReportRuleId, so it refers to
                            // the same stored rule instead of starting a new one.
                            vesselDetails.VesselReportRules.Add(new HobGroupReportRuleDetailsViewModel(new HobGroupReportRuleDetails()
                            {
                                IsActive = isActive,
                                ReportRuleMasterId = masterRulesDetails.HMRId,
                                VesselId = vesselDetails.VesselId,
                                CrewPoolId = hobGroupId,
                                ReportMasterRuleName = masterRulesDetails.HMRName,
                                ReportMasterRuleDescription = masterRulesDetails.HMRDescriprion,
                                HobReportRuleId = matchedUnMappedRule.HobReportRuleId
                            }, navigationContext));
                        }                       
                    }
                    else
                    {
                        //it means its definitely a fresh add which hasnt been mapped to backend
                        vesselDetails.VesselReportRules.Add(new HobGroupReportRuleDetailsViewModel(new HobGroupReportRuleDetails()
                        {
                            IsActive = isActive,
                            ReportRuleMasterId = masterRulesDetails.HMRId,
                            VesselId = vesselDetails.VesselId,
                            CrewPoolId = hobGroupId,
                            ReportMasterRuleName = masterRulesDetails.HMRName,
                            ReportMasterRuleDescription = masterRulesDetails.HMRDescriprion                            
                        }, navigationContext));
                    }
                }
                          
            }
        }

        /// <summary>
        /// Applies one flag to every rule. With isActive false, rules without a HobReportRuleId are
        /// then removed and rules with an id stay in the list as inactive. With true, nothing is
        /// removed. A null or empty list is left unchanged.
        /// </summary>
        public static void UpdateVesselReportRuleDetails(this CrewVesselDetailViewModel vesselDetails, bool isActive)
        {
            if(vesselDetails.VesselReportRules != null && vesselDetails.VesselReportRules.Any())
            {
                //Set IsActive to given flag
                foreach(var rules in vesselDetails.VesselReportRules)
                {
                    rules.IsActive = isActive;
                }

                //This is specific to just saveall push to purge all the unmapped rules which never reached backend.
                //Since through viewmodel we cant directly delete anything from backend of it wasnt pre mapped
                //to something there.
                if (vesselDetails.VesselReportRules.Any(x => !x.IsActive && String.IsNullOrWhiteSpace(x.HobReportRuleId)))
                {
                    vesselDetails.VesselReportRules.RemoveRange(vesselDetails.VesselReportRules.Where(x => !x.IsActive && String.IsNullOrWhiteSpace(x.HobReportRuleId)));
                }
            }
        }

        #endregion

        #region FilePathGeneral

        /// <summary>
        /// A null string becomes FilePath.Empty, so the chained helpers never receive null.
        /// </summary>
        public static FilePath AsFilePath(this string filePathString)
        {
            return filePathString ?? FilePath.Empty;
        }

        public static string GetFileNameWithoutExtension(this FilePath filePath)
        {
            return string.IsNullOrWhiteSpace(filePath) ? string.Empty : Path.GetFileNameWithoutExtension(filePath);
        }

        /// <summary>
        /// An empty postfix makes the extension alone the point where the "(n)" counter is
        /// inserted.
        /// </summary>
        public static FilePath GetAvailableFilePath(this FilePath filePath)
        {
            return GetAvailableFilePath(filePath, string.Empty);
        }

        /// <summary>
        /// Finds a free file name by putting "(n)" in front of postFix plus the extension until no
        /// file exists. Example with postFix "": if "C:\d\a.pdf" exists, ".pdf" becomes "(1).pdf";
        /// if "a(1).pdf" also exists, "(1).pdf" becomes "(2).pdf". With postFix "_01", "doc_01.png"
        /// becomes "doc(1)_01.png". Blank input returns FilePath.Empty.
        /// </summary>
        public static FilePath GetAvailableFilePath(this FilePath filePath, string postFix)
        {
            if (!string.IsNullOrWhiteSpace(filePath))
            {
                string extension = postFix + filePath.GetFileExtension();
                string availableFilePath = filePath;
                int attemptCount = 0;
                string updatedNameWithoutExtensionlast = string.Empty;
                string updatedNameWithoutExtension = string.Empty;
                // Only files are checked. An unused name is returned unchanged.
                while (File.Exists(availableFilePath))
                {
                    updatedNameWithoutExtension = "(" + (++attemptCount).ToString() + ")" + extension;
                    if (attemptCount == 1)
                        availableFilePath = availableFilePath.Replace(extension, updatedNameWithoutExtension);
                    else
                        availableFilePath = availableFilePath.Replace(updatedNameWithoutExtensionlast, updatedNameWithoutExtension);
                    // The last inserted text is remembered so that the next pass replaces it
                    // instead of adding a second counter.
                    updatedNameWithoutExtensionlast = updatedNameWithoutExtension;
                }
                return availableFilePath;
            }
            return FilePath.Empty;
        }

        public static FileExtension GetFileExtension(this FilePath filePath)
        {
            // Path.GetExtension keeps the leading dot, for example ".pdf".
            return string.IsNullOrWhiteSpace(filePath) ? string.Empty : Path.GetExtension(filePath);
        }

        public static bool IsPdfFile(this FilePath filePath)
        {
            string extension = string.Empty;
            // The comparison ignores case, so ".PDF" and ".pdf" both match the key of
            // DocumentFileType.PDf.
            return !string.IsNullOrWhiteSpace(filePath) && !string.IsNullOrWhiteSpace(extension = filePath.GetFileExtension()) && object.Equals(extension.ToLower(), DocumentFileType.PDf.GetCachedKey().ToLower());
        }

        /// <summary>
        /// Maps an extension to a DocumentFileType by comparing it, ignoring case, with each type's
        /// cached key. Blank input or no match gives null, and the first matching type is returned.
        /// </summary>
        public static DocumentFileType? GetFileTypeEnum(this FileExtension extension)
        {
            if (string.IsNullOrWhiteSpace(extension))
            {
                return null;
            }

            //File type validation
            if (!string.IsNullOrWhiteSpace(extension) && !extension.ToString().StartsWith("."))
            {
                // A bare "pdf" becomes ".pdf", so the input matches the dotted form that
                // GetFileExtension produces.
                extension = extension.ToString().Insert(0, ".");
            }

            foreach (DocumentFileType type in EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetValues<DocumentFileType>())
            {
                if (object.Equals(type.GetCachedKey().ToLower(), extension.ToString().ToLower()))
                    return type;
            }
            return null;
        }

        public static bool IsPdf(this DocumentFileType fileType)
        {
            return fileType == DocumentFileType.PDf;
        }

        public static bool IsImage(this DocumentFileType fileType)
        {
            // Only BMP, Jpeg and PNG count as images. The conversion paths in FileProcessingHelper
            // depend on this set.
            return fileType == DocumentFileType.BMP || fileType == DocumentFileType.Jpeg || fileType == DocumentFileType.PNG;
        }


        public static string GetFileName(this FilePath filePath)
        {
            return string.IsNullOrWhiteSpace(filePath) ? string.Empty : Path.GetFileName(filePath);
        }

        public static string GetFolderPath(this FilePath filePath)
        {
            // Path.GetDirectoryName returns null for a root path, so the result can be null as
            // well as empty.
            return string.IsNullOrWhiteSpace(filePath) ? string.Empty : Path.GetDirectoryName(filePath);
        }

        #endregion
    }
}
