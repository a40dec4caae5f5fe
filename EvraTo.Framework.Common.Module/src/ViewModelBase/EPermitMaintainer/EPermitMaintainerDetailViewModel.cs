/*
 * Wraps an e-permit maintainer entity for editing. Its simple properties write straight to the
 * entity, mark it dirty only on a real change, and raise property-changed whenever an entity is
 * present. InitialiseAndRefreshSectionList fetches the section lookup. It then splits the entity's
 * saved sections into a main list (no SsmId) and, when the COW flag is set, a COW list (with an
 * SsmId). Validate checks both lists and that every applicable COW section has an applicable main
 * counterpart. SetSave rebuilds the entity's section list from the two collections, and
 * SetOtherPermitsForSave turns the chosen other permits into a change set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.EPermitMaintainer;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel;
using MaintenanceAttributeLookupCode = EvraTo.DataServices.Shared.Enumerations.Vessel.MaintenanceAttributeLookupCode;
using MaintenanceAttributeLookup = EvraTo.Contracts.Custom.PlannedMaintenance.MaintenanceAttributeLookup;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EPermitMaintainer
{
    public partial class EPermitMaintainerDetailViewModel : BaseEntityWrapper<EPermitMaintainerDetail>
    {
        /// <summary>
        /// Invoked through RaiseExternalChanges whenever either section collection reports an
        /// external change; Cleanup clears it.
        /// </summary>
        public Action ExternalChanges;
        /// <summary>
        /// Lookup rows for the e-permit section attribute, filled by GetSectionsList; left as it
        /// was if the fetch is cancelled.
        /// </summary>
        private List<MaintenanceAttributeLookup> _sections;
        private CommonEPermitSectionCollection _sectionList;
        private CommonEPermitSectionCollection _cowSectionList;
        private SpecialisedObservableCollection<EPermitOtherPermitsResponseViewModel> _otherPermits;
        private bool _isInViewMode;
        private bool _isVersionMode;
        private bool _isEnablePermitWithCOWSections;
        /// <summary>
        /// Unlike the other entity properties, the setter first passes the value to the partial
        /// OnMappedVesselTypeCountChanging hook, which may replace it by ref.
        /// OnMappedVesselTypeCountChanged runs only when the stored value really changes. With no
        /// entity the assignment is ignored and nothing is raised.
        /// </summary>
        public int? MappedVesselTypeCount
        {
            get
            {
                return Entity?.MappedVesselTypeCount;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                OnMappedVesselTypeCountChanging(ref value);

                // object.Equals copes with null on either side, so assigning null over null
                // neither marks the entity dirty nor fires the changed hook.
                if (!Equals(Entity.MappedVesselTypeCount, value))
                {
                    Entity.MappedVesselTypeCount = value;
                    AddConditionalIsDirty();

                    OnMappedVesselTypeCountChanged();
                }

                // Raised even when the value was unchanged, so bindings refresh on every
                // assignment.
                RaisePropertyChanged(() => MappedVesselTypeCount);
            }
        }

        public string EpmId
        {
            get
            {
                return Entity?.EpmId;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!Equals(Entity.EpmId, value))
                {
                    Entity.EpmId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => EpmId);
            }
        }

        public string EpmName
        {
            get
            {
                return Entity?.EpmName;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!Equals(Entity.EpmName, value))
                {
                    Entity.EpmName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => EpmName);
            }
        }

        public string MlaIdAuthorityApproval
        {
            get
            {
                return Entity?.MlaIdAuthorityApproval;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!Equals(Entity.MlaIdAuthorityApproval, value))
                {
                    Entity.MlaIdAuthorityApproval = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => MlaIdAuthorityApproval);
            }
        }

        public string Version
        {
            get
            {
                return Entity?.Version;
            }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!Equals(Entity.Version, value))
                {
                    Entity.Version = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => Version);
            }
        }

        /// <summary>
        /// Sends the entity as it stands; the sections saved are whatever Entity.MappedSectionList
        /// holds, which SetSave rebuilds from the collections.
        /// </summary>
        protected override Task<UpdateResponse<EPermitMaintainerDetail>> ExecuteSave(EPermitMaintainerDetail entity, CancellationToken token)
        {
            return VMService.DataService.MaintainerService.SaveEPermitMaintainerDetail(entity, token);
        }

        /// <summary>
        /// Both section lists are checked first, each able to show its own alert. The subset check
        /// runs only if those passed and both lists exist. base.Validate is evaluated first in the
        /// final expression, so property validations run even when the section checks failed.
        /// </summary>
        public override bool Validate()
        {
            bool isValid = true;

            //Validation for Sections
            isValid &= ValidateSections(SectionList);
            isValid &= ValidateSections(CowSectionList);

            if (isValid && SectionList != null && CowSectionList != null)
            {
                // Example: an applicable COW section with MlaIdSection "A" needs an applicable
                // main section with "A"; with no applicable COW sections the result stays true.
                foreach (var cow in CowSectionList.Where(cow => cow.IsApplicableYes))
                {
                    // Reassigned for each COW section, so the break is what keeps the first
                    // mismatch as the result.
                    isValid = SectionList.Any(sec => sec.MlaIdSection == cow.MlaIdSection && sec.IsApplicableYes);
                    if (!isValid)
                    {
                        break;
                    }
                }

                if (!isValid)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Cow Sections must be a subset of Section.");
                }
            }

            bool isValidBase = base.Validate() && isValid;

            return isValidBase;
        }

        private void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        /// <summary>
        /// Returns the mapped sections whose SsmId equals ssmId, where the default null selects
        /// sections without a COW. Returns null rather than an empty list when nothing matches or
        /// the entity or list is missing.
        /// </summary>
        private List<EPermitSectionDetail> FetchMappedSectionList(string ssmId = null)
        {
            if (Entity?.MappedSectionList != null && Entity.MappedSectionList.Any(x => x.SsmId == ssmId))
            {
                return Entity.MappedSectionList.Where(x => x.SsmId == ssmId).ToList();
            }

            return null;
        }

        /// <summary>
        /// Each rule returns a message when broken and null when valid; Version is only required in
        /// version mode.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => EpmName, () =>
            {
                if (string.IsNullOrWhiteSpace(EpmName))
                {
                    return "E-Permit Name cannot be blank";
                }

                return null;
            });

            AddPropertyValidation(() => MlaIdAuthorityApproval, () =>
            {
                if (string.IsNullOrWhiteSpace(MlaIdAuthorityApproval))
                {
                    return String.Format("{0} cannot be blank.", "Authority Approval");
                }
                return null;
            });

            AddPropertyValidation(() => Version, () =>
            {
                if (IsVersionMode && string.IsNullOrWhiteSpace(Version))
                {
                    return String.Format("{0} cannot be blank.", "Version");
                }

                return null;
            });
        }

        /// <summary>
        /// The request asks for the single EPermitSection lookup code. The busy counter is raised
        /// before the call and lowered in finally, so it balances on success, cancellation or
        /// failure. Only cancellation is swallowed; other exceptions reach the caller.
        /// </summary>
        private async Task GetSectionsList(CancellationToken token)
        {
            AddIsBusy();
            MaintenanceAttributeDetailRequest request = new MaintenanceAttributeDetailRequest() { LookupCodes = new List<string> { EnumsHelper.GetKeyValue<MaintenanceAttributeLookupCode>(MaintenanceAttributeLookupCode.EPermitSection) } };
            try
            {
                _sections = await VMService.DataService.SSMarineAPI.GetMaintenanceAttributeDetail(request, token);
            }
            catch (OperationCanceledException)
            {
                //Do nothing
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// The parameter shadows the field of the same name; the collection passed in is what gets
        /// checked, and null passes. Both checks run, so both alerts can appear. An applicable
        /// section whose roles are all IsDeleted counts as having no role.
        /// </summary>
        private bool ValidateSections(CommonEPermitSectionCollection _sectionList)
        {
            bool isValid = true;

            if (_sectionList != null)
            {
                if (_sectionList.Any(x => x.IsApplicableYes && (x.RoleList == null || !x.RoleList.Any(y => !y.IsDeleted))))
                {
                    isValid = false;
                    VMService.DialogService.AlertOnUI(MessageType.Information, "At least one role for an applicable section is mandatory.");
                }

                // Only in version mode, and only sections that already have an EspId need HTML.
                if (IsVersionMode && _sectionList.Where(x => !string.IsNullOrWhiteSpace(x.EspId)).Any(x => string.IsNullOrWhiteSpace(x.EspHtml)))
                {
                    isValid = false;
                    VMService.DialogService.AlertOnUI(MessageType.Information, "All sections must have Html mapped.");
                }
            }

            return isValid;
        }

        /// <summary>
        /// Runs for the main list and then the COW list. Applicable sections are saved and
        /// renumbered from 1 in their existing EspSequenceNo order, so 3, 7, 10 become 1, 2, 3. The
        /// entity list then receives the applicable sections plus deleted ones that were saved
        /// before (EspId set), so deletions reach the service. Unsaved deleted or non-applicable
        /// sections are dropped. This appends to Entity.MappedSectionList, which SetSave recreates
        /// first.
        /// </summary>
        private void SetMappedSectionList()
        {
            if (SectionList != null && SectionList.Any())
            {
                SectionList.Where(s => s.IsApplicableYes).ForEach(s => s.SetSave());
                int sequence = 1;

                // OrderBy sorts its whole input before yielding, so reassigning EspSequenceNo
                // during the loop does not disturb the order.
                SectionList.OrderBy(s => s.EspSequenceNo).Where(s => s.IsApplicableYes).ForEach(s => s.EspSequenceNo = sequence++);
                Entity.MappedSectionList.AddRange(SectionList.Where(s => s.IsApplicableYes || (s.IsDeleted && !string.IsNullOrWhiteSpace(s.EspId))).Select(s => s.Entity));
            }

            // Runs before the COW list is processed, so copied HTML is already on the COW sections
            // when they are added.
            SetMappedHtml();

            if (CowSectionList != null && CowSectionList.Any())
            {
                CowSectionList.Where(s => s.IsApplicableYes).ForEach(s => s.SetSave());
                int sequence = 1;

                CowSectionList.OrderBy(s => s.EspSequenceNo).Where(s => s.IsApplicableYes).ForEach(s => s.EspSequenceNo = sequence++);
                Entity.MappedSectionList.AddRange(CowSectionList.Where(s => s.IsApplicableYes || (s.IsDeleted && !string.IsNullOrWhiteSpace(s.EspId))).Select(s => s.Entity));
            }
        }

        /// <summary>
        /// Runs only in version mode, when at least one main section has HTML and a COW list
        /// exists. Each applicable COW section takes the HTML of the first applicable main section
        /// with the same MlaIdSection; unmatched ones keep their own.
        /// </summary>
        private void SetMappedHtml()
        {
            if (IsVersionMode && SectionList != null && SectionList.Any(x => !string.IsNullOrWhiteSpace(x.EspHtml)) && CowSectionList != null)
            {
                CowSectionList.Where(x => x.IsApplicableYes).ForEach(x =>
                {
                    var section = SectionList.FirstOrDefault(y => y.IsApplicableYes && y.MlaIdSection == x.MlaIdSection);
                    if (section != null)
                        x.EspHtml = section.EspHtml;
                });
            }
        }

        /// <summary>
        /// The lookup is fetched before the collections are rebuilt from the entity and
        /// initialised.
        /// </summary>
        public async Task InitialiseAndRefreshSectionList(CancellationToken token)
        {
            await GetSectionsList(token);

            InitialiseSectionList();
            if (SectionList != null)
                SectionList.Initialise();

            if (CowSectionList != null)
                CowSectionList.Initialise();
        }

        /// <summary>
        /// Builds the section list from the saved sections that belong to no COW (SsmId null) and,
        /// where permits with COW sections are enabled, the COW section list from those that do.
        /// </summary>
        private void InitialiseSectionList()
        {
            SectionList = new CommonEPermitSectionCollection(NavigationContext, FetchMappedSectionList());
            SectionList.ExternalChanges = RaiseExternalChanges;

            if (_isEnablePermitWithCOWSections)
            {
                // When MappedSectionList is null the whole chain yields null. Without the flag,
                // CowSectionList is not reassigned here.
                CowSectionList = new CommonEPermitSectionCollection(NavigationContext, Entity?.MappedSectionList?.Where(x => !string.IsNullOrWhiteSpace(x.SsmId)).ToList());
                CowSectionList.ExternalChanges = RaiseExternalChanges;
            }
        }

        /// <summary>
        /// Besides the entity's own flag, this checks each list's flag and every item in both
        /// lists.
        /// </summary>
        public bool CheckIsDirty()
        {
            // Besides the entity's own flag, this looks at the main and COW section lists and
            // their items.
            return IsDirty || (_sectionList != null && (_sectionList.IsDirty || _sectionList.Any(s => s.IsDirty)))
                || (_cowSectionList != null && (_cowSectionList.IsDirty || _cowSectionList.Any(s => s.IsDirty)));
        }

        /// <summary>
        /// Replacing the list rather than appending keeps repeated calls from duplicating sections.
        /// </summary>
        public void SetSave()
        {
            if (Entity != null)
            {
                Entity.MappedSectionList = new List<EPermitSectionDetail>();
            }

            SetMappedSectionList();
        }

        /// <summary>
        /// False when there is no entity or no other-permit list; matches on MmaRelatedId even for
        /// entries marked deleted.
        /// </summary>
        public bool HasOtherPermit(string identifier)
        {
            return Entity != null && Entity.OtherPermits != null ? Entity.OtherPermits.Any(p => p.MmaRelatedId == identifier) : false;
        }

        /// <summary>
        /// Every existing link is marked deleted, links still selected are restored, and new
        /// identifiers are added with MmaSourceId set to EpmId. Only changed entries are kept.
        /// Example: with saved X and Y and selection Y, Z, the result is X (deleted) and Z (new); Y
        /// is unchanged and omitted.
        /// </summary>
        public void SetOtherPermitsForSave(List<Lookup> otherPermits)
        {
            List<EPermitOtherPermitsResponse> initialOtherPermits = null;

            if (Entity != null && Entity.OtherPermits != null)
            {
                // A copy is needed because Clear below empties this same list; the copy holds the
                // same element objects, so the flags set later apply to them.
                initialOtherPermits = Entity.OtherPermits.ToList();
            }

            if (Entity != null && Entity.OtherPermits == null)
            {
                Entity.OtherPermits = new List<EPermitOtherPermitsResponse>();
            }

            if (initialOtherPermits == null)
            {
                initialOtherPermits = new List<EPermitOtherPermitsResponse>();
            }

            Entity.OtherPermits.Clear();

            //Mark all the existing as deleted.
            if (initialOtherPermits != null && initialOtherPermits.Any())
            {
                initialOtherPermits.ForEach(p => p.MmaDeleted = true);
            }

            if (otherPermits != null && otherPermits.Any())
            {
                foreach (var permit in otherPermits)
                {
                    EPermitOtherPermitsResponse initialPermit = initialOtherPermits.FirstOrDefault(p => p.MmaRelatedId == permit.Identifier);
                    if (initialPermit != null)
                    {
                        initialPermit.MmaDeleted = false;
                    }
                    else
                    {
                        initialOtherPermits.Add(new EPermitOtherPermitsResponse
                        {
                            MmaRelatedId = permit.Identifier,
                            MmaSourceId = EpmId
                        });
                    }
                }
            }

            // Saved links that are neither deleted nor new (they have an MmaId) are left out, so
            // only changes are sent.
            foreach (var addnl in initialOtherPermits.Where(x => x.MmaDeleted || string.IsNullOrWhiteSpace(x.MmaId)))
            {
                Entity.OtherPermits.Add(addnl);
            }
        }

        /// <summary>
        /// The callback is cleared first, then each collection is cleaned up and released before
        /// the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            ExternalChanges = null;

            if (_sectionList != null)
            {
                _sectionList.Cleanup();
                _sectionList = null;
            }

            if (_cowSectionList != null)
            {
                _cowSectionList.Cleanup();
                _cowSectionList = null;
            }

            if (_sections != null)
            {
                _sections = null;
            }

            if (_otherPermits != null)
            {
                _otherPermits.Cleanup();
                _otherPermits = null;
            }

            base.Cleanup();
        }
        partial void OnMappedVesselTypeCountChanging(ref int? value);
        partial void OnMappedVesselTypeCountChanged();

        public CommonEPermitSectionCollection SectionList
        {
            get { return _sectionList; }
            set
            {
                _sectionList = value;
                RaisePropertyChanged(() => SectionList);
            }
        }

        public CommonEPermitSectionCollection CowSectionList
        {
            get { return _cowSectionList; }
            set
            {
                _cowSectionList = value;
                RaisePropertyChanged(() => CowSectionList);
            }
        }

        public bool IsVersionMode
        {
            get { return _isVersionMode; }
            set
            {
                _isVersionMode = value;
                RaisePropertyChanged(() => IsVersionMode);
            }
        }
    }
}
