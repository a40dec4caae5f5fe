/*
 * Shows the details of one inspection template section, along with a vessel header and the
 * section's hierarchy path. RefreshAsync reads the section, vessel and parent ids from an
 * InspectionNavigationParameter. GetDetails then runs three loads concurrently: the vessel header
 * refresh, the section detail and the hierarchy path, with the last two sharing one cancellation
 * token. Only after all three finish, and only for a sub-section or hierarchy sub-section, does it
 * fetch the sub-section attribute lookups. Those lookups are added to the section's
 * AdditionalAttributes, with check marks taken from the section's stored attributes. A busy count
 * brackets each stage.
 */
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
namespace EvraTo.Framework.Inspection.ViewModel.Start.InspectionComponent
{
    public class ViewSectionDetailsViewModel : BaseNavigationViewModel
    {

        #region Properties
        /// <summary>
        /// These ids stay null until a matching navigation parameter arrives; a null or whitespace
        /// _sectionId makes both section lookups skip the service call.
        /// </summary>
        private string _sectionId;
        private string _vesselId;
        private string _parentId;
        private InspectionTemplateSectionDetailViewModel _sectionDetails;
        public InspectionTemplateSectionDetailViewModel SectionDetails
        {
            get
            {
                return _sectionDetails;
            }
            set
            {
                Set(() => SectionDetails, ref _sectionDetails, value);
            }
        }

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            {
                return _vesselHeaderDetail;
            }
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        private List<SectionHierarchyResponseViewModel> _sectionHierarchy;
        public List<SectionHierarchyResponseViewModel> SectionHierarchy
        {
            get
            {
                return _sectionHierarchy;
            }
            set
            {
                Set(() => SectionHierarchy, ref _sectionHierarchy, value);
            }
        }
        #endregion
        #region Constructor
        public ViewSectionDetailsViewModel() : base("View Details", "View Details", null)
        {
            if (IsInDesignMode) { }
        }
        #endregion
        public override async Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);
            await GetDetails();
        }

        private void ExtractParameters(object parameter)
        {
            // Other parameter types leave the previous ids in place, so a refresh without a
            // parameter reloads the same section.
            if (parameter is InspectionNavigationParameter param)
            {
                _sectionId = param.SectionId;
                _vesselId = param.VesselId;
                _parentId = param.ParentId;
            }
        }

        private async Task GetDetails()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            try
            {
                // WhenAll waits for every task; if one faults, the exception is rethrown here and
                // the attribute step is skipped, while the finally block still removes the busy
                // count. The vessel header load is not given the cancellation token.
                await Task.WhenAll(GetVesselHeaderDetail(),
                                   GetSectionDetails(cancelToken),
                                   GetSectionHierarchyList(cancelToken));
                // Reached only after all three loads have completed, by which point
                // GetSectionDetails has assigned SectionDetails; the attribute lookup then runs
                // only for sections flagged IsSubSection or IsHierrachySubSection.
                if (SectionDetails != null && (SectionDetails.IsSubSection ||
                                               SectionDetails.IsHierrachySubSection))
                {
                    await GetSubSectionAttributes();
                }
            }
            finally
            {
                RemoveIsBusy();
            }

        }
        #region Api Calls
        private async Task GetSectionDetails(System.Threading.CancellationToken cancelToken)
        {
            InspectionTemplateSectionDetail detail = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_sectionId))
                {
                    detail = await VMService.DataService.MaintainerService.GetInspectionTemplateSectionDetail(_sectionId,
                                                                                                              cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            // A null detail, from a blank id or a cancelled call, still yields an empty view
            // model, so SectionDetails is non-null whenever this method returns normally.
            if (detail != null)
            {
                SectionDetails = new InspectionTemplateSectionDetailViewModel(detail, NavigationContext);
            }
            else
            {
                SectionDetails = new InspectionTemplateSectionDetailViewModel(NavigationContext);
            }
        }

        private async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
            {
                // Created once and reused on later refreshes; only VesselId is updated before each
                // RefreshDetail.
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;
            // Takes its own busy count, nested inside the one held by GetDetails.
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        private async Task GetSectionHierarchyList(System.Threading.CancellationToken cancelToken)
        {
            List<SectionHierarchyResponse> sectionHierarchy = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_sectionId))
                {
                    sectionHierarchy = await VMService.DataService.MaintainerService.GetSectionHierarchyPath(_sectionId,
                                                                                                             cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            if (sectionHierarchy != null && sectionHierarchy.Any())
            {
                SectionHierarchy = new List<SectionHierarchyResponseViewModel>();
                // Sorted by Index in descending order; for example, entries with Index 0, 1 and 2
                // appear as 2, 1, 0.
                SectionHierarchy.AddRange(sectionHierarchy.OrderByDescending(x => x.Index).Select(x => new SectionHierarchyResponseViewModel(x, NavigationContext)));
            }
            else
            {
                SectionHierarchy = new List<SectionHierarchyResponseViewModel>();
            }
        }

        private async Task GetSubSectionAttributes()
        {
            AddIsBusy();
            // Replaces the token that GetDetails created; the earlier loads have already finished
            // at this point because they were awaited.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            System.Collections.Generic.List<InspectionMaintainerAttributeDetail> inspectionAttributes = null;

            // Requests only the sub-section attribute lookup; the result is filtered again below
            // by the lookup code text that EnumsHelper.GetDescription returns for the same enum
            // value.
            var lookupCodes = new System.Collections.Generic.List<InspectionMaintainerAttribute>() { InspectionMaintainerAttribute.SubSectionAttribute};
            try
            {
                inspectionAttributes = await VMService.DataService.MaintainerService.GetInspectionMaintainerAttribute(
                    lookupCodes,
                    cancelToken);

            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // A null result, for example after cancellation, leaves AdditionalAttributes
            // untouched, while a non-null result with no matching rows replaces it with an empty
            // collection.
            if (inspectionAttributes != null)
            {
                var subSectionAttributes =
                    inspectionAttributes.Where(x => x.LookupCode == EnumsHelper
                                                   .GetDescription(InspectionMaintainerAttribute.SubSectionAttribute)).ToList();
                if (subSectionAttributes != null && subSectionAttributes.Any())
                {
                    if (SectionDetails.AdditionalAttributes == null)
                    {
                        SectionDetails.AdditionalAttributes = new SpecialisedObservableCollection<InspectionTemplateSectionAttributeViewModel>(NavigationContext);
                    }
                    // Lookup rows are added only when the collection is empty, so entries already
                    // present are kept and the lookup rows are never appended to them or
                    // duplicated.
                    if (!SectionDetails.AdditionalAttributes.Any())
                    {
                        subSectionAttributes.ForEach(attribute =>
                        {
                            // Each lookup row becomes an attribute whose IsChecked is true only if
                            // the entity's SubSectionAttributes holds a checked item with the same
                            // IalId. For example, a stored item {IalIdType 7, IsChecked false}
                            // leaves lookup row 7 unchecked.
                            SectionDetails.AdditionalAttributes.Add(new InspectionTemplateSectionAttributeViewModel
                                                                        (new InspectionTemplateSectionAttribute
                                                                        {
                                                                            SectionAttribute = attribute.AttributeName,
                                                                            IalIdType = attribute.IalId,
                                                                            IsChecked = SectionDetails.Entity.SubSectionAttributes != null &&
                                                                                        SectionDetails.Entity.SubSectionAttributes.Any(x =>
                                                                                                                        x.IalIdType ==
                                                                                                                        attribute
                                                                                                                       .IalId &&
                                                                                                                        x.IsChecked)
                                                                        }, NavigationContext, false));
                        });
                    }
                }
                else
                {
                    SectionDetails.AdditionalAttributes = new SpecialisedObservableCollection<InspectionTemplateSectionAttributeViewModel>(NavigationContext);
                }
            }

        }
        #endregion

        #region Cleanup
        public override void Cleanup()
        {

            // The section details and the vessel header each get Cleanup before their references
            // are cleared, and only then does the base class clean up.
            if (_sectionDetails != null)
            {
                _sectionDetails.Cleanup();
                _sectionDetails = null;
            }
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
