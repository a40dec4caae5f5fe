/*
 * Loads the hazard details for one risk assessment vessel id from the vessel core API and turns
 * them into a collection of HazardsDetailViewModel items ready for display. Refresh numbers the
 * active hazards, hides the inactive ones, fills each hazard's operational manual and safety card
 * bookmark lists, and decides whether an initial risk is shown. It then appends the items and
 * selects the first active hazard. Only the constructor that takes a non-blank id starts a load,
 * and the other leaves the id null. Selection changes are passed on through the
 * SelectedItemChanged delegate, which Cleanup clears.
 */
using System;
using System.Linq;
using System.Threading;
using System.Collections.Generic;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Contracts.Custom.Risk_Assessment;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data
{
    public class JobSafetyAnalysisHazardCollectionViewModel : BaseEntityCollection<HazardsDetailViewModel>
    {
        public Action SelectedItemChanged;

        public JobSafetyAnalysisHazardCollectionViewModel(INavigationContext context) : base(context)
        {

        }
        /// <summary>
        /// Stays null unless the second constructor receives a non-blank id, and Refresh sends it
        /// to the API unchanged.
        /// </summary>
        private string _riskAssessmentVesselId = null;
        
        public JobSafetyAnalysisHazardCollectionViewModel(INavigationContext context, string riskAssessmentVesselId) : base(context)
        {
            if (!string.IsNullOrWhiteSpace(riskAssessmentVesselId))
            {
                _riskAssessmentVesselId = riskAssessmentVesselId;
                Refresh();
            }
        }


        protected override async System.Threading.Tasks.Task Refresh(CancellationToken token)
        {
            // The busy marker is removed in the finally block, so it is cleared after success,
            // cancellation or any other exception.
            AddIsBusy();
            List<HazardsDetail> _hazards = null;

            try
            {
                _hazards = await VMService.DataService.VesselServiceCoreAPI.GetRiskAssessmentHazardDetail(_riskAssessmentVesselId, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            if (_hazards != null && _hazards.Any())
            {
                List<HazardsDetailViewModel> hazardDetails = _hazards.Select(x => new HazardsDetailViewModel(x, NavigationContext)).ToList();
                // Serial numbers count active hazards only, so for statuses active, inactive,
                // active the serials are 1, unset, 2.
                int _serialNumber = 1;
                foreach (HazardsDetailViewModel hazard in hazardDetails)
                {
                    if (hazard != null)
                    {
                        if (hazard.HazardActiveStatus)
                        {
                            hazard.SerialNumber = _serialNumber;
                            _serialNumber++;
                        }
                        // Inactive hazards stay in the collection but are hidden and get no serial
                        // number.
                        hazard.IsHazardVisible = hazard.HazardActiveStatus;
                        // Only bookmarks whose BklType equals the key value of
                        // BookmarkType.OperationalManual go into this list.
                        if (hazard.Entity != null && hazard.Entity.VesselHazardBookmarkDetails != null && hazard.Entity.VesselHazardBookmarkDetails.Any(x => x.BklType.Equals(EnumsHelper.GetKeyValue(BookmarkType.OperationalManual))))
                        {
                            if (hazard.OperationalManualsList == null)
                            {
                                // The list is created on first use and reused afterwards.
                                hazard.OperationalManualsList = new OperationalManualsCollectionViewModel(NavigationContext);
                            }
                            // The list is reset before AddRange, so its bookmarks are replaced
                            // rather than appended.
                            hazard.OperationalManualsList.Reset();
                            hazard.OperationalManualsList.AddRange(hazard.Entity.VesselHazardBookmarkDetails.Where(x => x.BklType.Equals(EnumsHelper.GetKeyValue(BookmarkType.OperationalManual))).ToList().Select(y => new BookmarkDetailViewModel(new BookmarkDetail
                            {
                                BklDocumentUrl = y.BklDocumentUrl,
                                BklId = y.BklId,
                                BklNumber = y.BklNumber,
                                BklTitle = y.BklTitle,
                                BklType=y.BklTitle
                            }, NavigationContext)).ToList());
                        }
                        // Same steps as the operational manual block, using the
                        // BookmarkType.SafetyCards key.
                        if (hazard.Entity != null && hazard.Entity.VesselHazardBookmarkDetails != null && hazard.Entity.VesselHazardBookmarkDetails.Any(x => x.BklType.Equals(EnumsHelper.GetKeyValue(BookmarkType.SafetyCards))))
                        {
                            if (hazard.SafetyCardsList == null)
                            {
                                hazard.SafetyCardsList = new SafetyCardsCollectionViewModel(NavigationContext);
                            }
                            hazard.SafetyCardsList.Reset();
                            hazard.SafetyCardsList.AddRange(hazard.Entity.VesselHazardBookmarkDetails.Where(x => x.BklType.Equals(EnumsHelper.GetKeyValue(BookmarkType.SafetyCards))).ToList().Select(y => new BookmarkDetailViewModel(new BookmarkDetail
                            {
                                BklDocumentUrl = y.BklDocumentUrl,
                                BklId = y.BklId,
                                BklNumber = y.BklNumber,
                                BklTitle = y.BklTitle,
                                BklType=y.BklTitle
                            }, NavigationContext)).ToList());
                        }
                    }
                    // The initial risk is shown only when it is non-zero and differs from the
                    // current risk: initial 12 and current 6 shows it, while initial 0, or 6 and
                    // 6, hides it.
                    if (hazard.InitialRiskCount != 0 && (hazard.InitialRiskCount != hazard.RiskCount))
                    {
                        hazard.IsInitialRiskVisible = true;
                    }
                    else
                    {
                        hazard.IsInitialRiskVisible = false;
                    }

                }
                // Appends to whatever the collection already holds, including the hidden inactive
                // hazards.
                AddRange(hazardDetails);

                if (Items != null)
                    SelectedItem = Items.ToList().Where(x => x.HazardActiveStatus).ToList().FirstOrDefault();
            }
        }

        protected override void OnSelectedItemChanged()
        {
            // The external callback runs before the base handling.
            if (SelectedItemChanged != null)
            {
                SelectedItemChanged();
            }
            base.OnSelectedItemChanged();
        }

        public override void Cleanup()
        {
            if (SelectedItemChanged != null)
            {
                // Dropping the delegate releases the subscriber, so selection changes after
                // cleanup call nothing.
                SelectedItemChanged = null;
            }
            base.Cleanup();
        }

    }
}
