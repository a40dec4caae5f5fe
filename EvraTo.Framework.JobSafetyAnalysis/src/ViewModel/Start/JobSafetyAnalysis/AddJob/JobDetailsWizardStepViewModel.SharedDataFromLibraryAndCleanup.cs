/*
 * Fills the job-details wizard step from a JSA library entry, an ad hoc job, or both. It saves
 * e-permit links for a job and tears the step down. SetSharedDataFromLibrary copies library fields
 * into SharedData and matches the system area, precautions and communication protocol against
 * lists already loaded on the view model. It then starts loading the library's mapped e-permits
 * and, when an ad hoc job is also present, hands over to SetSharedDataFromAdhocJobAndLibrary so ad
 * hoc values are applied last. SetSharedDataFromAdhocJob fills the same fields from an ad hoc job
 * alone. Those lookup lists must be filled before these setters run, because each match is skipped
 * when its list is null.
 */
using Telerik.Windows.Controls;
using EvraTo.DataServices.Shared.Contracts;
using System.Collections.Generic;
using System;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using Telerik.Windows.Controls.Extensions;
using System.Linq;
using Telerik.Windows.Controls.GridView;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.ViewModel.JSA;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common;
using EvraTo.DataServices.Shared.Data;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Module.ViewModel.VesselEPermit;
using System.ComponentModel.DataAnnotations;
using EvraTo.Framework.Common.Attributes;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Model.Marine.JSA;
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Contracts.Custom.JSALibrary;
using EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data;
using VesselModuleAssociationTable = EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.AddJob
{
    public partial class JobDetailsWizardStepViewModel : WizardStepViewModel<EvraTo.Framework.Common.Module.ViewModelBase.JSAJobDetailViewModel>
    {
        /// <summary>
        /// Saves the linked permits in ves module association.
        /// </summary>
        /// <param name="jobId">The job identifier.</param>
        public async Task SaveLinkedPermitsInVesModuleAssociation(string jobId)
        {
            // The request starts empty and is sent only if at least one permit row below needs its
            // association changed.
            var linkRequest = new VesselModuleAssociationRequest { ModuleAssociations = new List<VesModuleAssociationDetail>() };
            //Include the epermits added in adhoc job if JSA library epermit doesn't exists
            if (_ePermitsList != null && _ePermitsList.Any())
            {
                // Only two kinds of row are sent: a permit with no VmaId that is not deleted,
                // which is a new link to insert, and a permit with a VmaId that is deleted, which
                // is an existing link to remove. For example, with A (no VmaId, live), B (VmaId
                // set, deleted) and C (VmaId set, live), A and B are sent and C is skipped as
                // already saved. A row with no VmaId that is also deleted was never stored and is
                // ignored.
                if (_ePermitsList.Any(x => (string.IsNullOrWhiteSpace(x.VmaId) && !x.IsDeleted) || (!string.IsNullOrWhiteSpace(x.VmaId) && x.IsDeleted)))
                {
                    var allEpermitList = _ePermitsList.Where(x => (string.IsNullOrWhiteSpace(x.VmaId) && !x.IsDeleted) || (!string.IsNullOrWhiteSpace(x.VmaId) && x.IsDeleted)).ToList();
                    if (allEpermitList != null)
                    {
                        foreach (var item in allEpermitList)
                        {
                            // Each association ties the permit (SourceId = EphId) to the job
                            // (RelatedId = jobId) on the current vessel. IsDeleted is passed
                            // through so the same request can both add and remove links.
                            linkRequest.ModuleAssociations.Add(new VesModuleAssociationDetail()
                            {
                                VesId = _vesselId,
                                VmaId = item.VmaId,
                                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.EPermit),
                                RelatedId = jobId,
                                SourceId = item.EphId,
                                SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.Epermit),
                                RelatedTo = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.HSQE_e_permit),
                                IsDeleted = item.IsDeleted
                            });
                        }
                    }
                }
            }
            if (linkRequest.ModuleAssociations != null && linkRequest.ModuleAssociations.Any())
            {
                // The response stays null when the call is cancelled, which suppresses the success
                // alert below.
                UpdateResponse<bool> response = null;
                // The busy indicator is paired with RemoveIsBusy in the finally block, so it is
                // cleared on success, cancellation or any other exception. Exceptions other than
                // cancellation still propagate to the caller.
                AddIsBusy();
                try
                {
                    response = await VMService.DataService.SSMarineAPI.SaveVesselModuleAssociationMapping(linkRequest, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                if (response != null)
                {
                    // The alert is shown whenever any response came back; the returned value
                    // itself is not inspected here.
                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Success, $"E_Permit linked successfully");
                }
            }
        }
        /// <summary>
        /// Sets the shared data from library.
        /// </summary>
        private void SetSharedDataFromLibrary()
        {
            // Name, reason and details are overwritten from the library entry without checking for
            // blank values.
            SharedData.JobName = SharedData.JsaLibraryJobDetails.JobName;
            SharedData.Reason = SharedData.JsaLibraryJobDetails.JobReason;
            SharedData.Details = SharedData.JsaLibraryJobDetails.JobDetail;
            // A library entry may carry a system area id, a passenger system area id, or both. The
            // first list item matching either id wins, in list order.
            if (SystemAreaList != null && (!string.IsNullOrWhiteSpace(SharedData.JsaLibraryJobDetails.SystemAreaId) || !string.IsNullOrWhiteSpace(SharedData.JsaLibraryJobDetails.PassengerSystemAreaId)))
            {
                var selectedSystemArea = SystemAreaList.Where(x => x.Identifier.Equals(SharedData.JsaLibraryJobDetails.SystemAreaId) || x.Identifier.Equals(SharedData.JsaLibraryJobDetails.PassengerSystemAreaId)).FirstOrDefault();
                // With no match, JobTypeId and JobTypeName keep whatever values they already had.
                if(selectedSystemArea!=null)
                {
                    SharedData.JobTypeId = selectedSystemArea.Identifier;
                    SharedData.JobTypeName = selectedSystemArea.Description;
                }
            }
            // Precaution selection here only ever sets flags to true and never clears them, so
            // precautions selected earlier stay selected.
            if (SharedData.JsaLibraryJobDetails.Entity.AttributeList != null && SharedData.JsaLibraryJobDetails.Entity.AttributeList.Any())
            {
                // Library attributes count as safety precautions when their type equals the
                // description of the SafetyPrecaution lookup code and they are not deleted.
                var attributeList = SharedData.JsaLibraryJobDetails.Entity.AttributeList.Where(x => x.AttributeType== EnumsHelper.GetDescription(JsaAttributeLookupCode.SafetyPrecaution) && x.IsDeleted == false).ToList();
                if (PrecautionList != null && PrecautionList.Any())
                {
                    foreach (var item in PrecautionList)
                    {
                        // Library precautions are matched to list items by JslId against
                        // Identifier. The ad hoc path below matches on Param1 instead.
                        if (attributeList.Any(x => x.JslId == item.Identifier))
                        {
                            item.IsPrecautionSelected = true;
                        }
                    }
                }
                // A live attribute with no JslId holds the free-text other precaution. The first
                // attribute without a JslId supplies the Other text.
                if (SharedData.JsaLibraryJobDetails.Entity.AttributeList.Any(x => x.JslId == null && x.IsDeleted == false))
                {
                    var otherSafetyPrecaution = SharedData.JsaLibraryJobDetails.Entity.AttributeList.Where(x => x.JslId == null).FirstOrDefault();
                    OtherSafetyPrecaution = otherSafetyPrecaution?.Other;
                }
            }
            if (!string.IsNullOrWhiteSpace(SharedData.JsaLibraryJobDetails.CommunicationProtocolId) && CommunicationProtocols != null && CommunicationProtocols.Any())
            {
                // The selection becomes null when no protocol has the library's id, but the
                // library's protocol description is still copied.
                SelectedCommunicationProtocol = CommunicationProtocols.Where(x => x.JslId == SharedData.JsaLibraryJobDetails.CommunicationProtocolId).FirstOrDefault();
                SharedData.CommunicationProtocolDescription = SharedData.JsaLibraryJobDetails.CommunicationProtocol;
            }
            // Mapped e-permits are loaded only when the vessel has e-permits enabled and the
            // permit list exists. The returned task is not awaited, so loading continues after
            // this method returns.
            if (_isVesselConfigEPermitChecked && EPermitsList != null)
            {
                var getEPermits = GetEpermitsListFromLibrary();
            }

            // The ad hoc overlay runs after every library value is set, so its non-blank values
            // take precedence.
            if (SharedData != null && SharedData.AdhocJobDetails != null)
            {
                SetSharedDataFromAdhocJobAndLibrary();
            }
        }
        /// <summary>
        /// Sets the shared data from adhoc job and library.
        /// </summary>
        private void SetSharedDataFromAdhocJobAndLibrary()
        {
            // The ad hoc task description replaces the library details only when it is not blank.
            // Both dates are always taken from the ad hoc job.
            SharedData.Details = !string.IsNullOrWhiteSpace(SharedData.AdhocJobDetails.TaskDescription) ? SharedData.AdhocJobDetails.TaskDescription : SharedData.Details;
            ProposedStartDate = SharedData.AdhocJobDetails.PlanDate;
            EstimatedEndDate = SharedData.AdhocJobDetails.EstimatedCompletionDate;

            //Updating Selected crew in lookup
            if ((!string.IsNullOrWhiteSpace(SharedData.AdhocJobDetails.PerformingAuthorityCrwId) || !string.IsNullOrWhiteSpace(SharedData.AdhocJobDetails.PerformingAuthorityCrwIdTp)) && CrewLookup != null)
            {
                // The crew lookup's selection is built directly from the ad hoc job's
                // performing-authority fields rather than looked up. Either a permanent or a
                // temporary crew id is enough to trigger it.
                CrewLookup.SelectedItem = new BaseScrollItem<OnboardCrewSearchResponseViewModel>(new OnboardCrewSearchResponseViewModel(new EvraTo.Contracts.Custom.Vessel.OnboardCrewSearchResponse { LastName = SharedData.AdhocJobDetails.PerformingAuthoritySurname, FirstName = SharedData.AdhocJobDetails.PerformingAuthorityForename, CrewId = SharedData.AdhocJobDetails.PerformingAuthorityCrwId, CrewTempId = SharedData.AdhocJobDetails.PerformingAuthorityCrwIdTp, RankId = SharedData.AdhocJobDetails.ResponsibleRankId }, NavigationContext, false));
            }
            if (SharedData.AdhocJobDetails.AttributeValues != null && SharedData.AdhocJobDetails.AttributeValues.Any())
            {
                //Updating Selected Precautions
                if (PrecautionList != null && PrecautionList.Any())
                {
                    foreach (var item in PrecautionList)
                    {
                        // Ad hoc attributes select a precaution when their MlaIdAttribute equals
                        // the item's Param1.
                        if (SharedData.AdhocJobDetails.AttributeValues.Any(x => x.MlaIdAttribute == item.Param1))
                        {
                            item.IsPrecautionSelected = true;
                        }
                    }
                }
                // An ad hoc attribute with no MlaIdAttribute but with comments is the other
                // precaution. The first such attribute's comments are used.
                if (SharedData.AdhocJobDetails.AttributeValues.Any(x => string.IsNullOrWhiteSpace(x.MlaIdAttribute) && !string.IsNullOrWhiteSpace(x.Comments)))
                {
                    var otherSafetyPrecaution = SharedData.AdhocJobDetails.AttributeValues.Where(x => string.IsNullOrWhiteSpace(x.MlaIdAttribute) && !string.IsNullOrWhiteSpace(x.Comments)).FirstOrDefault();
                    OtherSafetyPrecaution = otherSafetyPrecaution?.Comments;
                }             
            }
            if(SharedData.LinkedAdhocJobPermits!= null && SharedData.LinkedAdhocJobPermits.Any())
            {
                // The permit list is created on demand so ad hoc permits can be shown even when
                // none were loaded from the library. OnChanged keeps the linked-permit count in
                // step with the list.
                if (EPermitsList == null)
                {
                    EPermitsList = new LinkedEPermitsCollectionViewModel(NavigationContext, SharedData) { OnChanged = SetLinkedPermitsCount };
                }
                EPermitsList.SetAdhocJobLinkedPermits(SharedData.LinkedAdhocJobPermits);
            }
        }
        /// <summary>
        /// Gets the epermits list from library.
        /// </summary>
        private async Task GetEpermitsListFromLibrary()
        {
            // Requires EPermitsList and the library job details to be set. The only caller here
            // checks EPermitsList beforehand.
            await EPermitsList.GetJsaLibraryMappedPermitsList(SharedData.JsaLibraryJobDetails.JobId);
        }
        /// <summary>
        /// //Includes updating the shared data also
        /// </summary>
        private void SetSharedDataFromAdhocJob()
        {
            // Unlike the combined path, name and details are overwritten even when blank. System
            // area and communication protocol are not touched here.
            SharedData.JobName = SharedData.AdhocJobDetails.TaskName;
            SharedData.Details = SharedData.AdhocJobDetails.TaskDescription;
            ProposedStartDate = SharedData.AdhocJobDetails.PlanDate;
            EstimatedEndDate = SharedData.AdhocJobDetails.EstimatedCompletionDate;
            //Updating Selected crew in lookup
            if ((!string.IsNullOrWhiteSpace(SharedData.AdhocJobDetails.PerformingAuthorityCrwId) || !string.IsNullOrWhiteSpace(SharedData.AdhocJobDetails.PerformingAuthorityCrwIdTp)) && CrewLookup != null)
            {
                CrewLookup.SelectedItem = new BaseScrollItem<OnboardCrewSearchResponseViewModel>(new OnboardCrewSearchResponseViewModel(new EvraTo.Contracts.Custom.Vessel.OnboardCrewSearchResponse { LastName = SharedData.AdhocJobDetails.PerformingAuthoritySurname, FirstName = SharedData.AdhocJobDetails.PerformingAuthorityForename, CrewId = SharedData.AdhocJobDetails.PerformingAuthorityCrwId, CrewTempId = SharedData.AdhocJobDetails.PerformingAuthorityCrwIdTp, RankId = SharedData.AdhocJobDetails.ResponsibleRankId }, NavigationContext, false));
            }
            if (SharedData.AdhocJobDetails.AttributeValues != null && SharedData.AdhocJobDetails.AttributeValues.Any())
            {
                //Updating Selected Precautions
                if (PrecautionList != null && PrecautionList.Any())
                {
                    foreach (var item in PrecautionList)
                    {
                        if (SharedData.AdhocJobDetails.AttributeValues.Any(x => x.MlaIdAttribute == item.Param1))
                        {
                            item.IsPrecautionSelected = true;
                        }
                    }
                }
                if (SharedData.AdhocJobDetails.AttributeValues.Any(x => string.IsNullOrWhiteSpace(x.MlaIdAttribute) && !string.IsNullOrWhiteSpace(x.Comments)))
                {
                    var otherSafetyPrecaution = SharedData.AdhocJobDetails.AttributeValues.Where(x => string.IsNullOrWhiteSpace(x.MlaIdAttribute) && !string.IsNullOrWhiteSpace(x.Comments)).FirstOrDefault();
                    OtherSafetyPrecaution = otherSafetyPrecaution?.Comments;
                }
            }
            if (SharedData.LinkedAdhocJobPermits != null && SharedData.LinkedAdhocJobPermits.Any())
            {
                if (EPermitsList == null)
                {
                    EPermitsList = new LinkedEPermitsCollectionViewModel(NavigationContext, SharedData) { OnChanged = SetLinkedPermitsCount};
                }
                EPermitsList.SetAdhocJobLinkedPermits(SharedData.LinkedAdhocJobPermits);
            }
        }
        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {
            // The three messenger registrations are removed so that no further messages reach this
            // instance after cleanup.
            Messenger.Default.Unregister<ComponentDetailsScrollCollectionViewModel>(this, "ComponentMapped", ComponentAdded);
            Messenger.Default.Unregister<bool>(this, Constant.CloseSystemArea, UncheckMapSystemArea);
            Messenger.Default.Unregister<bool>(this, ID, Proceed);
            // Dropping the delegate releases whatever the wizard attached for moving to the next
            // step.
            GoNextStep = null;
            if (SharedData != null)
            {
                // The handler is detached before SharedData cleans itself up, so any change raised
                // during that cleanup does not reach this view model.
                SharedData.PropertyChanged -= SharedData_PropertyChanged;
                SharedData.Cleanup();
                SharedData = null;
            }

            if (SystemAreaList != null)
            {
                SystemAreaList.Cleanup();
                SystemAreaList = null;
            }

            if (MasterContextMenu != null)
            {
                MasterContextMenu.Clear();
                MasterContextMenu = null;
            }

            if (CrewLookup != null)
            {
                CrewLookup.Cleanup();
                CrewLookup = null;
            }

            if (ComponentCollectionList != null)
            {
                ComponentCollectionList.Cleanup();
                ComponentCollectionList = null;
            }
            
            if (ComponentList != null)
            {
                ComponentList.Cleanup();
                ComponentList = null;
            }
            
            if (PrecautionList != null)
            {
                PrecautionList.Cleanup();
                PrecautionList = null;
            }
           
            if (PermitTypeList != null)
            {
                // The permit type list is only released; no Cleanup is called on it.
                PermitTypeList = null;
            }

            if (OfficeApprovalCollection != null)
            {
                OfficeApprovalCollection.Cleanup();
                OfficeApprovalCollection = null;
            }

            if (SelectedComponent != null)
            {
                SelectedComponent.Cleanup();
                SelectedComponent = null;
            }

            if (HazardIdentificationList != null)
            {
                HazardIdentificationList.Clear();
                HazardIdentificationList = null;
            }

            // Simultaneous jobs, communication protocols and the selected protocol are cleared
            // through their backing fields, so their property setters do not run during teardown.
            if (_simultaneousJobs != null)
            {
                _simultaneousJobs.Clear();
                _simultaneousJobs = null;
            }

            if (WorkAuthorisedCrewLookup != null)
            {
                WorkAuthorisedCrewLookup.Cleanup();
                WorkAuthorisedCrewLookup = null;
            }

            if (_communicationProtocols != null)
            {
                _communicationProtocols.Clear();
                _communicationProtocols = null;
            }

            if (_selectedCommunicationProtocol != null)
            {
                _selectedCommunicationProtocol.Cleanup();
                _selectedCommunicationProtocol = null;
            }
            // The command fields are nulled so they stop holding references back to this view
            // model.
            _removeComponentCommand = null;
            _simultaneousJobsCommand = null;
            // Base cleanup runs last, after all of this step's own state has been released.
            base.Cleanup();
        }

    }
}
