/*
 * Merges the job-details step's current inputs into SharedData and its Entity, then rebuilds the
 * filtered collections SharedData exposes. Components, safety precautions, the communication
 * protocol and office-approval permits are each checked against Entity's ComponentList or
 * AttributeList. Missing items are added, matching ones updated, and unselected ones flagged
 * IsDeleted instead of removed, except permits outside edit mode, which are removed. Attribute
 * kinds share one list and are told apart by AttributeType, the description of a
 * JsaAttributeLookupCode value, and by JslId and PermitNumber.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using Newtonsoft.Json;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using EvraTo.Framework.Common.Module.ViewModel.VesselEPermit;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.AddJob
{
    public partial class JobDetailsWizardStepViewModel : WizardStepViewModel<JSAJobDetailViewModel>
    {
        /// <summary>
        /// Set shared data
        /// </summary>
        private void SetSharedData()
        {
            // The step's dates are copied over unconditionally, so whatever the step holds,
            // including an unset value, replaces what SharedData held.
            SharedData.MeetingDate = CrewMeetingDate;
            SharedData.EndDateTime = EstimatedEndDate;
            SharedData.StartDateTime = ProposedStartDate;

            // Yes is checked first and wins if both flags are set; if neither is set,
            // IsWorkAuthorityResponsiblePerson keeps its previous value.
            if (SharedData.IsWorkAuthorityResponsiblePersonYes)
            {
                SharedData.IsWorkAuthorityResponsiblePerson = true;
            }
            else if (SharedData.IsWorkAuthorityResponsiblePersonNo)
            {
                SharedData.IsWorkAuthorityResponsiblePerson = false;
            }
            // Leading and trailing whitespace is removed from the job name in place; a null name
            // stays null.
            if (SharedData.Entity != null && SharedData.Entity.JobName != null)
            {
                SharedData.Entity.JobName = SharedData.Entity.JobName.Trim();
            }
            // A null ComponentList skips the whole component merge and leaves both component lists
            // as they were. An empty list instead flags every stored component deleted.
            if (ComponentList != null )
            {
                if (SharedData.Entity.ComponentList == null)
                {
                    SharedData.Entity.ComponentList = new List<JSAComponentDetail>();
                }
                    // Adds a detail for each listed component that has no live, not deleted, entry
                    // with the same PtrId. A flagged entry does not count, so re-selecting a
                    // component appends a fresh entry beside the old one. ComponentType is stored
                    // as Model and IsCriticalBoolValue as IsCritical.
                    foreach (SearchJobMapComponentResponseViewModel component in ComponentList)
                    {
                        if (!SharedData.Entity.ComponentList.Any(x => x.PtrId == component.ComponentId && !x.IsDeleted))
                        {
                            JSAComponentDetail componentDetail = new JSAComponentDetail();
                            componentDetail.PtrId = component.ComponentId;
                            componentDetail.ClassCode = component.ClassId;
                            componentDetail.ComponentName = component.ComponentName;
                            componentDetail.Maker = component.Maker;
                            componentDetail.Model = component.ComponentType;
                            componentDetail.Position = component.Position;
                            componentDetail.IsCritical = component.IsCriticalBoolValue;
                            SharedData.Entity.ComponentList.Add(componentDetail);
                        }
                    }
                    // This second pass flags stored entries whose PtrId no longer matches a live
                    // listed component. Example: stored A and B, listed B and C; the first pass
                    // adds C, this pass flags A, and the rebuilt list shows B and C. A listed
                    // component that is itself IsDeleted gets an entry from the first pass and is
                    // flagged here straight away.
                    foreach (JSAComponentDetail item in SharedData.Entity.ComponentList)
                    {
                        if(ComponentList.Any() && !ComponentList.Any(x=> x.ComponentId == item.PtrId && !x.IsDeleted))
                        {
                                item.IsDeleted = true;
                        }
                        else if (!ComponentList.Any())
                        {
                            item.IsDeleted = true;
                        }
                    }
                    // Only live entries are shown; flagged ones stay in Entity.ComponentList.
                    SharedData.ComponentList = new SpecialisedObservableCollection<JSAComponentDetail>(SharedData.Entity.ComponentList.Where(x => !x.IsDeleted));
            }
            // Makes sure AttributeList exists before the attribute merges below read it.
            if ((SharedData.Entity.AttributeList == null))
            {
                SharedData.Entity.AttributeList = new List<JSAAttributeDetail>();
            }

            // The free-text precaution is the live attribute with neither JslId nor PermitNumber.
            // The next three blocks run in order: add one when text exists and none does, flag it
            // deleted when the text is blank, else update it. A newly added entry therefore also
            // passes through the update block.
            if (!String.IsNullOrWhiteSpace(OtherSafetyPrecaution) && !SharedData.Entity.AttributeList.Where(x => x.JslId == null && !x.IsDeleted && x.PermitNumber == null).Any())
            {
                SharedData.Entity.AttributeList.Add(new JSAAttributeDetail
                {
                    AttributeName = "Other",
                    Other = OtherSafetyPrecaution,
                    JslId = null,
                    AttributeType = EnumsHelper.GetDescription(JsaAttributeLookupCode.SafetyPrecaution)
                });
            }
            // Each line looks the entry up again with the same query, so IsDeleted must be set
            // last. Once it is set, the query no longer matches the entry.
            if (String.IsNullOrWhiteSpace(OtherSafetyPrecaution) && SharedData.Entity.AttributeList.Where(x => x.JslId == null && !x.IsDeleted && x.PermitNumber == null).Any())
            {
                SharedData.Entity.AttributeList.Where(x => x.JslId == null && !x.IsDeleted && x.PermitNumber == null).FirstOrDefault().AttributeName = "Other";
                SharedData.Entity.AttributeList.Where(x => x.JslId == null && !x.IsDeleted && x.PermitNumber == null).FirstOrDefault().AttributeType = EnumsHelper.GetDescription(JsaAttributeLookupCode.SafetyPrecaution);
                SharedData.Entity.AttributeList.Where(x => x.JslId == null && !x.IsDeleted && x.PermitNumber == null).FirstOrDefault().IsDeleted = true;
            }
            // Copies the current text into the live free-text entry, whether it was just added or
            // already stored.
            if (!String.IsNullOrWhiteSpace(OtherSafetyPrecaution) && SharedData.Entity.AttributeList.Where(x => x.JslId == null && !x.IsDeleted && x.PermitNumber == null).Any())
            {
                SharedData.Entity.AttributeList.Where(x => x.JslId == null && !x.IsDeleted && x.PermitNumber == null).FirstOrDefault().Other = OtherSafetyPrecaution;
                SharedData.Entity.AttributeList.Where(x => x.JslId == null && !x.IsDeleted && x.PermitNumber == null).FirstOrDefault().AttributeName = "Other";
                SharedData.Entity.AttributeList.Where(x => x.JslId == null && !x.IsDeleted && x.PermitNumber == null).FirstOrDefault().AttributeType = EnumsHelper.GetDescription(JsaAttributeLookupCode.SafetyPrecaution);
            }
            // A null or empty PrecautionList leaves catalogue precautions untouched. A selected
            // one gets an entry unless a live attribute of any AttributeType already has its
            // JslId. For an unselected one, only the first live SafetyPrecaution entry with that
            // JslId is flagged deleted.
            if (PrecautionList != null && PrecautionList.Any())
            {
                foreach (LookupEntityWrapper precaution in PrecautionList)
                {
                    if (precaution.IsPrecautionSelected)
                    {
                        if (!SharedData.Entity.AttributeList.Where(x => x.JslId == precaution.Identifier && !x.IsDeleted).Any())
                            SharedData.Entity.AttributeList.Add(new JSAAttributeDetail
                            {
                                AttributeName = precaution.Description,
                                JslId = precaution.Identifier,
                                AttributeType = EnumsHelper.GetDescription(JsaAttributeLookupCode.SafetyPrecaution)
                            });
                    }
                    else if (!precaution.IsPrecautionSelected && SharedData.Entity.AttributeList.Where(x => x.JslId == precaution.Identifier && x.AttributeType == EnumsHelper.GetDescription(JsaAttributeLookupCode.SafetyPrecaution) && !x.IsDeleted).Any())
                    {
                        SharedData.Entity.AttributeList.Where(x => x.JslId == precaution.Identifier && x.AttributeType == EnumsHelper.GetDescription(JsaAttributeLookupCode.SafetyPrecaution) && !x.IsDeleted).FirstOrDefault().IsDeleted = true;
                    }
                }
            }

            // Requiring a JslId keeps the free-text entry out, so catalogue precautions and the
            // Other text are exposed separately.
            SharedData.SafetyPrecautionList = new SpecialisedObservableCollection<JSAAttributeDetail>(SharedData.Entity.AttributeList.Where(x => x.JslId != null && !x.IsDeleted && x.AttributeType == EnumsHelper.GetDescription(JsaAttributeLookupCode.SafetyPrecaution)));
            // Reset to an empty detail so that a previous free-text entry does not stay visible
            // once no live one exists.
            SharedData.OtherSafetyPrecaution = new JSAAttributeDetail();
            if (SharedData.Entity.AttributeList.Any(x => x.AttributeType == EnumsHelper.GetDescription(JsaAttributeLookupCode.SafetyPrecaution) && x.JslId == null && !x.IsDeleted))
            {
                SharedData.OtherSafetyPrecaution = SharedData.Entity.AttributeList.Where(x => x.AttributeType == EnumsHelper.GetDescription(JsaAttributeLookupCode.SafetyPrecaution) && x.JslId == null && !x.IsDeleted).FirstOrDefault();
                // OtherSafetyAvailable is only written in this branch; without a live free-text
                // entry it keeps its previous value.
                SharedData.OtherSafetyAvailable = !String.IsNullOrWhiteSpace(SharedData.OtherSafetyPrecaution.Other);
            }
            // A blank protocol id leaves any stored protocol entry alone. Otherwise the first
            // CommunicationProtocol entry gets the id and description, even if flagged deleted,
            // and its IsDeleted flag is not changed. A new entry is added only when none exists at
            // all.
            if (!String.IsNullOrWhiteSpace(SharedData.CommunicationProtocolId))
            {
                if (SharedData.Entity.AttributeList != null && SharedData.Entity.AttributeList.Any(x => x.AttributeType == EnumsHelper.GetDescription(JsaAttributeLookupCode.CommunicationProtocol)))
                {
                    var Result = SharedData.Entity.AttributeList.Where(x => x.AttributeType == EnumsHelper.GetDescription(JsaAttributeLookupCode.CommunicationProtocol)).FirstOrDefault();
                    if(Result != null)
                    {
                        Result.JslId = SharedData.CommunicationProtocolId;
                        Result.Other = SharedData.CommunicationProtocolDescription;
                    }
                }
                else
                {
                    SharedData.Entity.AttributeList.Add(new JSAAttributeDetail()
                    {
                        JslId = SharedData.CommunicationProtocolId,
                        Other = SharedData.CommunicationProtocolDescription,
                        AttributeType = EnumsHelper.GetDescription(JsaAttributeLookupCode.CommunicationProtocol)
                    });
                }
            }

            // A null OfficeApprovalCollection skips permits entirely. Permits match on the pair
            // JslId and PermitNumber, so one permit type can appear several times with different
            // numbers.
            if (OfficeApprovalCollection != null)
            {
                if (SharedData.Entity.AttributeList.Any(x => x.AttributeType == EnumsHelper.GetDescription(JsaAttributeLookupCode.PermitInfo) && !x.IsDeleted))
                {
                    // The loop runs over a ToList copy because entries may be removed from
                    // AttributeList inside it, which would break enumeration of the list itself.
                    var PermitRemoveList = SharedData.Entity.AttributeList.ToList();
                    foreach (var attribute in PermitRemoveList.Where(x => x.AttributeType == EnumsHelper.GetDescription(JsaAttributeLookupCode.PermitInfo) && !x.IsDeleted))
                    {
                        // A permit missing from a non-empty collection is flagged deleted, and
                        // outside edit mode it is also removed from the list. An empty collection
                        // flags every live permit but removes none.
                        if (OfficeApprovalCollection.Any() && !OfficeApprovalCollection.Any(x => x.JslId == attribute.JslId && x.PermitNumber == attribute.PermitNumber))
                        {
                            attribute.IsDeleted = true;
                            if (SharedData.IsInEditMode)
                            {
                                attribute.IsDeleted = true;
                            }
                            else
                            {
                                SharedData.Entity.AttributeList.Remove(attribute);
                            }
                        }
                        else if (!OfficeApprovalCollection.Any())
                        {
                            attribute.IsDeleted = true;
                        }
                    }
                }
                // Each approval either gets a new PermitInfo entry, when no live entry has its
                // JslId and PermitNumber, or overwrites that live entry's fields. A match that is
                // only flagged deleted sends control to the add branch, so the update branch runs
                // only for a live match. AttributeName comes from the PermitTypeList item whose
                // Identifier equals the approval's JslId.
                foreach (var officeApproval in OfficeApprovalCollection)
                {
                    if (!SharedData.Entity.AttributeList.Where(x => x.JslId == officeApproval.JslId && x.PermitNumber == officeApproval.PermitNumber && !x.IsDeleted && x.AttributeType == EnumsHelper.GetDescription(JsaAttributeLookupCode.PermitInfo)).Any())
                    {
                        JSAAttributeDetail attributeDetail = new JSAAttributeDetail();
                        var lookup = PermitTypeList.Where(x => x.Identifier == officeApproval.JslId).FirstOrDefault();
                        attributeDetail.AttributeName = lookup.Description;
                        attributeDetail.Other = officeApproval.Other;
                        attributeDetail.AttributeType = EnumsHelper.GetDescription(JsaAttributeLookupCode.PermitInfo);
                        attributeDetail.JslId = officeApproval.JslId;
                        attributeDetail.PermitNumber = officeApproval.PermitNumber;
                        attributeDetail.PermitRequestDateTime = officeApproval.PermitRequestDateTime;
                        attributeDetail.ValidityFromDateTime = officeApproval.ValidityFromDateTime;
                        attributeDetail.ValidityToDateTime = officeApproval.ValidityToDateTime;
                        SharedData.Entity.AttributeList.Add(attributeDetail);
                    }
                    else if (SharedData.Entity.AttributeList.Where(x => x.JslId == officeApproval.JslId && x.PermitNumber == officeApproval.PermitNumber && x.AttributeType == EnumsHelper.GetDescription(JsaAttributeLookupCode.PermitInfo)).Any())
                    {
                        JSAAttributeDetail attributeDetail = SharedData.Entity.AttributeList.Where(x => x.JslId == officeApproval.JslId && x.PermitNumber == officeApproval.PermitNumber && !x.IsDeleted && x.AttributeType == EnumsHelper.GetDescription(JsaAttributeLookupCode.PermitInfo)).FirstOrDefault();
                        var lookup = PermitTypeList.Where(x => x.Identifier == officeApproval.JslId).FirstOrDefault();
                        attributeDetail.AttributeName = lookup.Description;
                        attributeDetail.Other = officeApproval.Other;
                        attributeDetail.AttributeType = EnumsHelper.GetDescription(JsaAttributeLookupCode.PermitInfo);
                        attributeDetail.JslId = officeApproval.JslId;
                        attributeDetail.PermitNumber = officeApproval.PermitNumber;
                        attributeDetail.PermitRequestDateTime = officeApproval.PermitRequestDateTime;
                        attributeDetail.ValidityFromDateTime = officeApproval.ValidityFromDateTime;
                        attributeDetail.ValidityToDateTime = officeApproval.ValidityToDateTime;
                    }
                }
                // Rebuilt from live PermitInfo entries, so permits flagged or removed above drop
                // out of view.
                SharedData.OfficeApprovalCollection = new SpecialisedObservableCollection<JSAAttributeDetail>(SharedData.Entity.AttributeList.Where(x => x.AttributeType == EnumsHelper.GetDescription(JsaAttributeLookupCode.PermitInfo) && !x.IsDeleted));
            }
            // The ePermit lists and count are assigned as they are, with no merge against Entity.
            SharedData.OldEPermitList = OldEPermitList;
            SharedData.EPermitsList = EPermitsList;
            SharedData.PermitCount = PermitCount;

            // The job type name is looked up in SystemAreaList by Identifier. When the list is
            // null or empty, or no item matches, JobTypeName keeps its previous value.
            if (SharedData.JobTypeId != null && SystemAreaList != null && SystemAreaList.Any())
            {
                var JobType = SystemAreaList.Where(x => x.Identifier == SharedData.JobTypeId).FirstOrDefault();
                if (JobType != null)
                {
                    SharedData.JobTypeName = JobType.Description;
                }
            }
        }
    }
}
