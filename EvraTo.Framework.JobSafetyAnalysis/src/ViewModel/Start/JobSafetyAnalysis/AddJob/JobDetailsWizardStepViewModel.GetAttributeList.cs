/*
 * Loads the safety precaution, communication protocol and office approval lookups from the marine
 * data service and turns them into the picker lists this wizard step shows. When the shared data
 * carries a job id and the job has attributes, it then rebuilds the step from them: approval rows,
 * a separate snapshot of existing permits, ticked precautions, the free-text other precaution and
 * the chosen protocol. OnPermitDeleted keeps that snapshot and the live approval collection in
 * step when a permit is removed, and marks the step dirty. Both paths end by calling
 * SetLinkedPermitsCount after the permit lists change.
 */
using EvraTo.Framework.Common.Module.ViewModel.Data;
namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.AddJob
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.Framework.Common.Module;
    using EvraTo.Framework.Common.Module.Patterns.Wizard;
    using EvraTo.Framework.Common.Module.ViewModel;
    using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
    using EvraTo.Framework.Common.Module.ViewModel.JSA;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data;
    #endregion



    public partial class JobDetailsWizardStepViewModel : WizardStepViewModel<JSAJobDetailViewModel>
    {
        /// <summary>
        /// All three lookup types are fetched in one call and the response is split by lookup code.
        /// A cancelled call is swallowed and leaves result empty, so nothing below runs. Any other
        /// exception propagates after the busy flag is cleared.
        /// </summary>
        private async Task GetAttributeList(System.Threading.CancellationToken cancelToken)
        {
            // Paired with RemoveIsBusy in the finally block, so the busy indicator is cleared even
            // when the call throws.
            this.AddIsBusy();
            List<string> lookupcodes = new List<string>()
            {
                EnumsHelper.GetKeyValue(JsaAttributeLookupCode.SafetyPrecautions),
                EnumsHelper.GetKeyValue(JsaAttributeLookupCode.CommunicationProtocols),
                EnumsHelper.GetKeyValue(JsaAttributeLookupCode.OfficeApproval)
            };

            // Starts as an empty list so that after a cancellation the result check below skips
            // the whole block.
            List<EvraTo.Framework.Common.Model.Marine.JSA.JsaAttributeLookupDetailResponse> result = new List<EvraTo.Framework.Common.Model.Marine.JSA.JsaAttributeLookupDetailResponse>();

            try
            {
                result = await VMService.DataService.SSMarineAPI.GetJsaAttributeDetail(lookupcodes, cancelToken);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                this.RemoveIsBusy();
            }


            // A null or empty response leaves every existing list and selection untouched.
            if (result != null && result.Any())
            {

                // A view model is built for every row before filtering. Rows are matched on the
                // description form of the code here, while protocols further down are matched on
                // the key value form.
                SpecialisedObservableCollection<JsaAttributeLookupDetailResponseViewModel> SafetyPrecautions = new SpecialisedObservableCollection<JsaAttributeLookupDetailResponseViewModel>(result.Select(x => new JsaAttributeLookupDetailResponseViewModel(x, NavigationContext)).Where(x => x.LookupCode == EnumsHelper.GetDescription<JsaAttributeLookupCode>(JsaAttributeLookupCode.SafetyPrecautions)));
                SpecialisedObservableCollection<JsaAttributeLookupDetailResponseViewModel> OfficeApprovals = new SpecialisedObservableCollection<JsaAttributeLookupDetailResponseViewModel>(result.Select(x => new JsaAttributeLookupDetailResponseViewModel(x, NavigationContext)).Where(x => x.LookupCode == EnumsHelper.GetDescription<JsaAttributeLookupCode>(JsaAttributeLookupCode.OfficeApproval)));

                // PermitTypeList is rebuilt on each load, and this same instance is handed to the
                // approval collection and to every approval row.
                PermitTypeList = new List<LookupViewModel>();
                if (OfficeApprovals != null && OfficeApprovals.Any())
                {
                    // Sorting reads SortOrder.Value, so every approval row must carry a sort order
                    // or the nullable access throws.
                    foreach (JsaAttributeLookupDetailResponseViewModel approval in OfficeApprovals.OrderBy(x => x.SortOrder.Value))
                    {
                        // Each approval becomes a Lookup whose Identifier is the JslId and whose
                        // Description is the name.
                        EvraTo.DataServices.Shared.Contracts.Common.Lookup approvalData = new EvraTo.DataServices.Shared.Contracts.Common.Lookup();
                        approvalData.Identifier = approval.JslId;
                        approvalData.Description = approval.Name;
                        PermitTypeList.Add(new LookupViewModel(approvalData, NavigationContext));
                    }
                }



                // The collection is created only on the first load. Later loads keep the rows it
                // already holds and only swap in the new permit list and command callback.
                if (OfficeApprovalCollection == null)
                {
                    OfficeApprovalCollection = new OfficeApprovalCollectionViewModel(NavigationContext, null, PermitTypeList, false, RaiseCommandChanges);
                }
                else
                {
                    OfficeApprovalCollection.PermitList = PermitTypeList;
                    OfficeApprovalCollection.RaiseExternalCommandChanges = RaiseCommandChanges;

                }
                // Replaced on each load, so earlier ticks are lost until they are restored below
                // from the shared data.
                this.PrecautionList = new SpecialisedObservableCollection<LookupEntityWrapper>();
                if (SafetyPrecautions != null && SafetyPrecautions.Any())
                {

                    foreach (JsaAttributeLookupDetailResponseViewModel precaution in SafetyPrecautions.OrderBy(x => x.SortOrder.Value))
                    {
                        EvraTo.DataServices.Shared.Contracts.Common.Lookup precautionData = new EvraTo.DataServices.Shared.Contracts.Common.Lookup();
                        precautionData.Identifier = precaution.JslId;
                        precautionData.Description = precaution.Name;
                        // Param1 from the lookup row travels with each wrapper, and
                        // OnPrecautionSelectionChanged is passed in as its selection callback.
                        PrecautionList.Add(new LookupEntityWrapper(precautionData, NavigationContext, OnPrecautionSelectionChanged) { Param1 = precaution.Param1 });
                    }
                }



                // The protocol list is replaced only when the response contains protocols.
                // Otherwise the previous list stays. Protocols are kept in response order, not
                // sorted.
                if (result.Any(x => x.LookupCode == EnumsHelper.GetKeyValue(JsaAttributeLookupCode.CommunicationProtocols)))
                {

                    CommunicationProtocols = new List<JsaAttributeLookupDetailResponseViewModel>();
                    CommunicationProtocols.AddRange(result.Where(x => x.LookupCode == EnumsHelper.GetKeyValue(JsaAttributeLookupCode.CommunicationProtocols))
                    .Select(x => new JsaAttributeLookupDetailResponseViewModel(x, NavigationContext)));


                }

                //Populating attributes if they exist
                if (this.SharedData != null && !string.IsNullOrWhiteSpace(this.SharedData.JobId))
                {
                    // Restoration runs only for an existing job whose attribute list is non-empty.
                    if (this.SharedData.Entity.AttributeList != null && this.SharedData.Entity.AttributeList.Any())
                    {
                        if (OfficeApprovalCollection == null)
                        {
                            OfficeApprovalCollection = new OfficeApprovalCollectionViewModel(NavigationContext);
                        }

                        // Only office approval attributes not flagged IsDeleted are copied into
                        // the shared data.
                        this.SharedData.OfficeApprovalCollection = new SpecialisedObservableCollection<EvraTo.Contracts.Custom.JobSafetyAnalysis.JSAAttributeDetail>(this.SharedData.Entity.AttributeList.Where(x => x.AttributeType == EnumsHelper.GetDescription(JsaAttributeLookupCode.OfficeApproval) && !x.IsDeleted));
                        foreach (EvraTo.Contracts.Custom.JobSafetyAnalysis.JSAAttributeDetail approval in this.SharedData.OfficeApprovalCollection)
                        {

                            // Outside edit mode, each approval's request and validity dates are
                            // cleared and their validations removed before the row is wrapped.
                            if (!this.SharedData.IsInEditMode)
                            {
                                approval.PermitRequestDateTime = null;
                                approval.ValidityFromDateTime = null;
                                approval.ValidityToDateTime = null;
                                this.RemovePropertyValidation(() => approval.PermitNumber);
                                this.RemovePropertyValidation(() => approval.PermitRequestDateTime);
                                this.RemovePropertyValidation(() => approval.ValidityToDateTime);
                                this.RemovePropertyValidation(() => approval.ValidityFromDateTime);
                            }

                            OfficeApprovalCollection.Add(new JSAAttributeDetailViewModel(approval, NavigationContext,false) { PermitTypeList = PermitTypeList });


                        }
                        // Called once, after all rows have been added.
                        OfficeApprovalCollection.SubscribeIsDuplicateAction();
                        if (OfficeApprovalCollection != null && OfficeApprovalCollection.Any())
                        {
                            foreach (JSAAttributeDetailViewModel approval in OfficeApprovalCollection)
                            {
                                // In this second pass, rows outside edit mode drop the JslId
                                // validation and rebuild theirs through CreateValidations. Every
                                // row then gets SetStartMarkDirty.
                                approval.EditMode = this.SharedData.IsInEditMode;
                                if (!this.SharedData.IsInEditMode)
                                {
                                    this.RemovePropertyValidation(() => approval.JslId);
                                    approval.CreateValidations();
                                }
                                approval.SetStartMarkDirty();
                            }
                        }
                        // The snapshot uses the same filter but builds separate view model
                        // instances, each wired to OnPermitDeleted. It therefore shares no objects
                        // with OfficeApprovalCollection, and the two are reconciled by JslId.
                        OldEPermitList = new SpecialisedObservableCollection<JSAAttributeDetailViewModel>(((this.SharedData.Entity.AttributeList.Where(x => x.AttributeType == EnumsHelper.GetDescription(JsaAttributeLookupCode.OfficeApproval) && !x.IsDeleted))).Select(x => new JSAAttributeDetailViewModel(x, NavigationContext,false)
                        {
                            OnPermitDeleted = OnPermitDeleted
                        }));
                        SetLinkedPermitsCount();
                        // Precautions are restored by ticking each wrapper whose Identifier equals
                        // the JslId of a non-deleted precaution attribute.
                        this.SharedData.SafetyPrecautionList = new SpecialisedObservableCollection<EvraTo.Contracts.Custom.JobSafetyAnalysis.JSAAttributeDetail>(this.SharedData.Entity.AttributeList.Where(x => x.AttributeType == EnumsHelper.GetDescription(JsaAttributeLookupCode.SafetyPrecautions) && !x.IsDeleted));

                        foreach (LookupEntityWrapper item in this.PrecautionList)
                        {
                            if (this.SharedData.SafetyPrecautionList.Any(x => x.JslId == item.Identifier))
                            {
                                item.IsPrecautionSelected = true;
                            }
                        }

                        // The other precaution is the first non-deleted attribute with neither
                        // PermitNumber nor JslId. If there is none, this empty detail remains and
                        // the step's text is left as it was.
                        this.SharedData.OtherSafetyPrecaution = new EvraTo.Contracts.Custom.JobSafetyAnalysis.JSAAttributeDetail();
                        if (this.SharedData.Entity.AttributeList.Where(x =>  x.PermitNumber == null && x.JslId == null && !x.IsDeleted).Any())
                        {
                            this.SharedData.OtherSafetyPrecaution = this.SharedData.Entity.AttributeList.Where(x => x.PermitNumber == null && x.JslId == null && !x.IsDeleted).FirstOrDefault();
                            this.OtherSafetyPrecaution = this.SharedData.OtherSafetyPrecaution.Other;
                        }


                        // The protocol is chosen by JslId. It becomes null when there is no stored
                        // id, no protocol list, or no match.
                        if (!string.IsNullOrWhiteSpace(this.SharedData.CommunicationProtocolId) && this.CommunicationProtocols != null && this.CommunicationProtocols.Any())
                        {
                            this.SelectedCommunicationProtocol = this.CommunicationProtocols.FirstOrDefault(x => x.JslId == this.SharedData.CommunicationProtocolId);
                        }
                        else
                        {
                            this.SelectedCommunicationProtocol = null;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// In edit mode, a permit with a JslId that is present in the snapshot is only flagged
        /// IsDeleted on every snapshot entry sharing that id, so it stays in the list. In every
        /// other case the object itself is removed from the snapshot.
        /// </summary>
        private void OnPermitDeleted(JSAAttributeDetailViewModel obj)
        {
            if (OldEPermitList != null && obj != null)
            {
                if (this.SharedData.IsInEditMode && !string.IsNullOrWhiteSpace(obj.JslId) && OldEPermitList.Any(x => x.JslId == obj.JslId))
                    OldEPermitList.Where(x => x.JslId == obj.JslId).Select(x =>
                    {
                        x.IsDeleted = true;
                        return x;
                    }).ToList();
                else OldEPermitList.Remove(obj);
                // The dirty flag is added once and not stacked on repeated deletions.
                if (!IsDirty)
                {
                    AddIsDirty();
                }

                if (OfficeApprovalCollection != null && OfficeApprovalCollection.Any())
                {

                    // Only the first live row with the same JslId is removed. A permit without a
                    // JslId leaves the live collection unchanged.
                    if (!string.IsNullOrWhiteSpace(obj.JslId) && OfficeApprovalCollection.Any(x => x.JslId == obj.JslId))
                    {
                        JSAAttributeDetailViewModel itemToRemove = OfficeApprovalCollection.FirstOrDefault(x => x.JslId == obj.JslId);
                        if (itemToRemove != null)
                        {
                            OfficeApprovalCollection.Remove(itemToRemove);
                        }
                    }

                }
                SetLinkedPermitsCount();
            }
        }
    }
}
