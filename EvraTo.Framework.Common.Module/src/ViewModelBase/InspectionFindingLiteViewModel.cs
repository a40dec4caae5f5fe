/*
 * Wraps an InspectionFindingLite entity for display and editing: entity-backed properties write
 * through to Entity, display values such as ShortDescription and Order are derived from entity
 * fields, and lazily created commands open defect and requisition views. OnInitialised builds the
 * risk description, link flags and a sort order, then starts three lookups that fill ISMCode,
 * SelectedCategory and SelectedSubCategory, and finally works out the cleared status and the
 * action color. The lookups share one cancellation token, and each pairs AddIsBusy with
 * RemoveIsBusy in a finally block. The sub-category lookup depends on IalIdCategory being set,
 * because without it no request is built.
 */
#region Namespaces
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Contracts.Custom.Inspections;

using EvraTo.Framework.Common.DataServiceContracts.Custom.Inspections;
using VesselModuleAssociationTable = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VesselModuleAssociationTable;
#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class InspectionFindingLiteViewModel : BaseEntityWrapper<InspectionFindingLite>
    {
        #region Variables
        private bool _isSelected;
        private bool _isVCalloutOpen;
        private string _shortDescription;
        /// <summary>
        /// Backing field for Order, written directly by OnInitialised, including through the out
        /// argument of Int32.TryParse.
        /// </summary>
        private int _order;        
        private string _inspectionRefNo;
        private string _actualRiskFullDescription;
        private bool _isDefectLinked;
        private SpecialisedObservableCollection<InspectionFindingsDefectDetail> _defectList;
        /// <summary>
        /// Set only by the three-argument constructor, and only when the root and direct clause
        /// rule is mandatory.
        /// </summary>
        private bool _isRootAndDirectClauseExists;
        private bool _isAllCleared;
        /// <summary>
        /// Written by SetManageActionColor from IsAllCleared and ManageActionCount.
        /// </summary>
        private KPI _manageActionColor;
        private bool _isRequisitionLinked;
        private string _iSMCode;
        private InspectionMaintainerAttributeDetail _selectedCategory;
        private InspectionMaintainerAttributeDetail _selectedSubCategory;
        #endregion

        #region Properties

        /// <summary>
        /// TrimmedDescription;
        /// </summary>
        public string ShortDescription
        {
            // Length is tested on the raw text, before newlines are replaced. For example, a
            // 40-character description becomes its first 26 characters plus "...", giving 29
            // characters, while a description of exactly 26 characters is returned as it is,
            // newlines included.
            get
            {
                // Descriptions longer than 26 characters have their newlines flattened to spaces,
                // are cut to at most 26 characters and get "..." appended. Shorter ones are returned
                // unchanged, and null becomes "".
                return !string.IsNullOrEmpty(Entity.Description) && Entity.Description.Length > 26
                    ? $"{Entity.Description.Replace(Environment.NewLine, " ").Substring(0, Math.Min(26, Entity.Description.Replace(Environment.NewLine, " ").Length))}..."
                    : !string.IsNullOrEmpty(Entity.Description) ? Entity.Description : "";
            }
        }

        private RelayCommand _defectInformationCommand;

        /// <summary>
        /// Gets the DefectInformationCommand used to show the Defect Information.
        /// </summary>
        public RelayCommand DefectInformationCommand
        {
            get
            {
                // The command is created on the first get and cached, so later gets return the
                // same instance and bindings keep one object.
                return _defectInformationCommand
                    ?? (_defectInformationCommand = new RelayCommand(GetDefectList));
            }
        }

        private RelayCommand _viewLinkedDefectsCommand;
        /// <summary>
        /// Gets the ViewLinkedDefectsCommand.
        /// </summary>
        public RelayCommand ViewLinkedDefectsCommand
        {
            get
            {
                // CanViewLinkedDefects decides whether the command is enabled. It is created once
                // and cached, like the other commands.
                return _viewLinkedDefectsCommand
                    ?? (_viewLinkedDefectsCommand = new RelayCommand(ViewLinkedDefects, CanViewLinkedDefects));
            }
        }

        private RelayCommand _viewLinkedRequisitionCommand;
        /// <summary>
        /// Gets the ViewLinkedRequisitionCommand.
        /// </summary>
        public RelayCommand ViewLinkedRequisitionCommand
        {
            get
            {
                // Enablement comes from CanViewLinkedRequisition.
                return _viewLinkedRequisitionCommand
                    ?? (_viewLinkedRequisitionCommand = new RelayCommand(ViewLinkedRequisition, CanViewLinkedRequisition));
            }
        }

        #endregion

        #region Default constructor
        /// <summary>
        /// Default constructor
        /// </summary>
        public InspectionFindingLiteViewModel(INavigationContext navigationContext, InspectionFindingLite entity, bool isRootAndDirectClauseMandatory)
            : this(entity, navigationContext)
        {
            // When the rule is not mandatory, or there is no entity, this constructor leaves
            // IsRootAndDirectClauseExists untouched.
            if (isRootAndDirectClauseMandatory && Entity != null)
            {
                // True when there is at least one substandard act or condition, and also either a
                // human or job factor or a control management failure. For example, acts "A" with
                // only ControlManagementFailure "C" gives true, while acts "A" with no factors and
                // no failure gives false.
                IsRootAndDirectClauseExists = (!string.IsNullOrEmpty(Entity.SubstandardActs) || !string.IsNullOrEmpty(Entity.SubstandardConditions))
                    && (!(string.IsNullOrEmpty(Entity.HumanFactors) && string.IsNullOrEmpty(Entity.Jobfactors)) || !string.IsNullOrEmpty(Entity.ControlManagementFailure));
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Set the manage action cleared status.
        /// </summary>
        private void SetIsAllCleared()
        {
            // A null cleared count gives false. Zero actions also gives false, so 0 of 0 does not
            // count as all cleared, while 3 of 3 does.
            IsAllCleared = ClearedActionCount != null && ManageActionCount > 0 && ManageActionCount == ClearedActionCount;
        }

        /// <summary>
        ///Set Corrective Action Status
        ///1. Default Color is Gray.
        ///1.1/If all corrective action is closed colour should be Green.
        ///2. Set Colour to Gray (No_Items) if there is no Corrective action added
        ///3. If any action is not Closed then Colour set to Broken_Green
        /// </summary>
        private void SetManageActionColor()
        {
            // IsAllCleared is checked first, so SetIsAllCleared must run before this method or the
            // color reflects a stale flag.
            if (IsAllCleared)
            {
                ManageActionColor = KPI.Best_KPI;
            }
            else if (ManageActionCount ==0)
            {
                ManageActionColor = KPI.No_Items;
            }
            else
            {
                // At least one action exists and not all are cleared, for example 2 of 3.
                ManageActionColor = KPI.Broken_Green;
            }
        }

        /// <summary>
        /// To get list of Defect information from Findings Defect Detail .
        /// </summary>
        private async Task GetDefectListAsync()
        {
            // Existing items are cleaned up before the list is emptied, so each old item releases
            // its resources before it leaves the collection.
            if (DefectList != null && DefectList.Any())
            {
                DefectList.Cleanup();
                DefectList.Clear();
            }

            List<InspectionFindingsDefectDetail> defectList = null;

            // RemoveIsBusy runs in finally, so the busy count goes back down even when the call is
            // cancelled or throws.
            AddIsBusy();
            try
            {
                // The finding is looked up by its DefId together with the vessel and inspection
                // ids, using the view model's current cancellation token.
                defectList = await VMService.DataService.VesselServiceCoreAPI.GetInspectionFindingsAndDefectDetails(new InspectionDefectRequest()
                {
                    FindingId = Entity.DefId,
                    VesselId = Entity.VesselId,
                    InspectionId = Entity.InspectionId
                }, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
                // Ignore; operation intentionally cancelled
            }
            finally
            {
                RemoveIsBusy();
            }

            // On cancellation or an empty result, the old list stays cleared and no new collection
            // is created.
            if (defectList != null && defectList.Any())
            {
                DefectList = new SpecialisedObservableCollection<InspectionFindingsDefectDetail>(NavigationContext, defectList);
            }
        }

        /// <summary>
        /// Creates parameters for navigating to the Linked Defects form.
        /// </summary>
        private Dictionary<string, object> GetDefectParameters()
        {
            // The finding is the source, with DefId as its id, and defects are the related table.
            // IsSource is set to true here but not in the requisition request.
            var linkedModuleDetailRequest = new LinkedModuleDetailRequest()
            {
                SourceId = Entity.DefId,
                SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.Findings),
                RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.Defects),
                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.Safety_FindingDefect),
                VesselId = Entity.VesselId,
                IsSource = true
            };
            // The navigation target reads these keys, so renaming one breaks the lookup on that
            // side. TemplateViewModel is a new view model over the same Entity instance.
            return new Dictionary<string, object> { { "ParentId", ID }, { "VesselId", Entity.VesselId }, { "LinkedModuleDetailRequest", linkedModuleDetailRequest }, { "TemplateViewModel", new InspectionFindingLiteViewModel(Entity, NavigationContext) } };
        }

        /// <summary>
        /// Creates parameters for navigating to the Linked Purchase requisition form.
        /// </summary>
        private Dictionary<string, object> GetRequisitionParameters()
        {
            // Differs from the defect request only in the related table and association type, and
            // in leaving IsSource at its default.
            var linkedModuleDetailRequest = new LinkedModuleDetailRequest()
            {
                SourceId = Entity.DefId,
                SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.Findings),
                RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.Requisition),
                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.RequisitionToFinding),
                VesselId = Entity.VesselId
            };
            return new Dictionary<string, object> { { "ParentId", ID }, { "VesselId", Entity.VesselId }, { "LinkedModuleDetailRequest", linkedModuleDetailRequest }, { "TemplateViewModel", new InspectionFindingLiteViewModel(Entity, NavigationContext) } };
        }

        /// <summary>
        /// To get inspection ism code by Viq id
        /// </summary>
        /// <returns></returns>
        private async Task GetInspectionIsmCodeByViqId(CancellationToken token)
        {            
            // The busy count is raised even when ViqId is blank and no service call is made.
            AddIsBusy();
            var viqId = Entity.ViqId;
            List<InspectionIsmCodeResponse> response = null;
            try
            {
                // A blank ViqId skips the call, so response stays null and ISMCode keeps its
                // previous value.
                if (!string.IsNullOrWhiteSpace(viqId))
                    response = await VMService.DataService.VesselServiceCoreAPI.GetInspectionIsmCodeByViqId(viqId, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // ISMCode is set only when a returned item's IsmId equals the entity's DefIsmcode. The
            // first match wins.
            if (Entity != null && !string.IsNullOrWhiteSpace(Entity.DefIsmcode) && response != null && response.Any(x => x.IsmId.Equals(Entity.DefIsmcode)))
                ISMCode = response.FirstOrDefault(x => x.IsmId.Equals(Entity.DefIsmcode)).IsmCode;
        }

        /// <summary>
        /// To get Inspection Maintainer Attribute by Lookup Code
        /// </summary>
        /// <returns></returns>
        private async Task GetInspectionMaintainerAttribute(CancellationToken token)
        {
            AddIsBusy();

            List<InspectionMaintainerAttributeDetail> response = null;

            // Only the distinct category attribute is requested. The response is filtered below by
            // lookup code and by id.
            List<InspectionMaintainerAttribute> request = new List<InspectionMaintainerAttribute> { InspectionMaintainerAttribute.DISTINCT_CATEGORY_ATTRIBUTE };
            try
            {
                response = await VMService.DataService.MaintainerService.GetInspectionMaintainerAttribute(request, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // The two Any checks are independent, so the item with the category lookup code and
            // the item with the matching IalId may differ. SelectedCategory is set only when both
            // checks pass.
            if (Entity != null && !string.IsNullOrWhiteSpace(Entity.IalIdCategory) && response != null
                    && response.Any(x => x.LookupCode == EnumsHelper.GetKeyValue(InspectionMaintainerAttribute.DISTINCT_CATEGORY_ATTRIBUTE)) && response.Any(x => x.IalId.Equals(Entity.IalIdCategory)))
            {
                SelectedCategory = response.FirstOrDefault(x => x.IalId.Equals(Entity.IalIdCategory));
            }
        }

        /// <summary>
        /// To get Inspection Maintainer Attribute by search param
        /// </summary>
        /// <returns></returns>
        private async Task GetInspectionMaintainerAttributeBySearchParam(CancellationToken token)
        {
            AddIsBusy();

            List<InspectionMaintainerAttributeDetail> response = null;
            // A null request means no category is set. The service is then not called, and
            // SelectedSubCategory keeps its value.
            InspectionMaintainerAttributeRequest request = GetInspectionMaintainerAttributeRequest();
            try
            {
                if (request != null)
                    response = await VMService.DataService.MaintainerService.GetInspectionMaintainerAttributeBySearchParam(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Matches the entity's DefPif against the returned IalId values, which requires at
            // least one item to carry the sub-category lookup code.
            if (Entity != null && !string.IsNullOrWhiteSpace(Entity.DefPif) && response != null
                    && response.Any(x => x.LookupCode == EnumsHelper.GetKeyValue(InspectionMaintainerAttribute.DISTINCT_SUB_CATEGORY_ATTRIBUTE)) && response.Any(x => x.IalId.Equals(Entity.DefPif)))
            {
                SelectedSubCategory = response.FirstOrDefault(x => x.IalId.Equals(Entity.DefPif));
            }
        }
        /// <summary>
        /// To get Inspection Maintainer Attribute
        /// </summary>      
        private InspectionMaintainerAttributeRequest GetInspectionMaintainerAttributeRequest()
        {
            // Sub-categories are searched with the current category id as the search tag.
            if (!string.IsNullOrWhiteSpace(IalIdCategory))
            {
                return new InspectionMaintainerAttributeRequest
                {
                    LookupCode = InspectionMaintainerAttribute.DISTINCT_SUB_CATEGORY_ATTRIBUTE,
                    SearchTag = IalIdCategory
                };
            }
            return null;
        }
        #endregion

        #region Public Methods

        public override void Cleanup()
        {
            // The fields are cleared directly, without raising property change notifications,
            // before the base class cleans up.
            if (_selectedCategory != null)
            {
                _selectedCategory = null;
            }
            if (_selectedSubCategory != null)
            {
                _selectedSubCategory = null;
            }

            base.Cleanup();
        }
        #endregion

        #region Entity Properties

        public int? ClearedActionCount
        {
            get
            {
                // A null Entity reads as null, and the setter ignores writes in that case.
                return Entity == null ? default(int?) : Entity.ClearedActionCount;
            }
            set
            {
                if (Entity != null)
                {
                    // Equals compares boxed nullables by value, so the entity is marked dirty only
                    // on a real change.
                    if (!Equals(Entity.ClearedActionCount, value))
                    {
                        Entity.ClearedActionCount = value;
                        AddConditionalIsDirty();
                    }

                    // Raised after every set on an existing entity, even when the value did not
                    // change.
                    RaisePropertyChanged(() => ClearedActionCount);
                }
            }
        }

        public DateTime? DateCleared
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.DateCleared;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DateCleared, value))
                    {
                        Entity.DateCleared = value;
                        // Same pattern as ClearedActionCount: dirty only on change, and
                        // notification on every set.
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DateCleared);
                }
            }
        }

        public DateTime? DateDue
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.DateDue;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DateDue, value))
                    {
                        Entity.DateDue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DateDue);
                }
            }
        }

        public DateTime? DateIssued
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.DateIssued;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DateIssued, value))
                    {
                        Entity.DateIssued = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DateIssued);
                }
            }
        }

        public bool? DefRaiseTechnicalDefect
        {
            get
            {
                return Entity == null ? default(bool?) : Entity.DefRaiseTechnicalDefect;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DefRaiseTechnicalDefect, value))
                    {
                        Entity.DefRaiseTechnicalDefect = value;
                        // Same write-through pattern as the other entity properties.
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DefRaiseTechnicalDefect);
                }
            }
        }
        public bool? IsDeleted
        {
            get
            {
                return Entity == null ? default(bool?) : Entity.IsDeleted;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        // Setting the same value again raises a notification but does not mark the
                        // view model dirty.
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        private void OnInitialised()
        {
            // The risk description is built only for findings with a ViqId.
            if (!String.IsNullOrWhiteSpace(ViqId))
            {
                ActualRiskFullDescription = !string.IsNullOrWhiteSpace(ActualRisk.ToString()) ? ActualRisk.ToString() : "";
                // Risk text "3" and description "High" give "3 - High". A blank risk text with
                // description "High" gives "High", and a blank description gives "".
                ActualRiskFullDescription = !string.IsNullOrWhiteSpace(ActualRiskFullDescription) && !string.IsNullOrWhiteSpace(ActualRiskDescription) ? ActualRiskFullDescription + " - " + ActualRiskDescription
                    : !string.IsNullOrWhiteSpace(ActualRiskDescription) ? ActualRiskDescription : "";
            }

            // Any positive count marks a link. Zero, or a negative count, leaves the flag false.
            IsDefectLinked = LinkedDefectCount > 0;
            IsRequisitionLinked = LinkedRequisitionCount > 0;

            if (Entity != null)
            {
                // Findings with a ViqId use QuestionIdentity as the reference, and others use
                // InspectionReferenceNo.
                InspectionRefNo = !String.IsNullOrWhiteSpace(ViqId) ? QuestionIdentity : InspectionReferenceNo;
                if (!String.IsNullOrEmpty(InspectionRefNo))
                {
                    // A numeric reference becomes the order directly through the out argument,
                    // without raising a property change for Order.
                    if (!Int32.TryParse(InspectionRefNo, out _order))
                    {
                        int value;
                        value = Convert.ToChar(InspectionRefNo.Substring(0, 1));
                        // For a non-numeric reference, the first character's code modulo 32 is
                        // used. For example, 'A' (65) and 'a' (97) both give 1, and 'C' gives 3,
                        // so a letter maps to its alphabet position whatever its case.
                        _order = value % 32;
                        RaisePropertyChanged(() => Order);
                    }                    
                }
            }

            var token = GetCurrentCancellationToken();
            // The three lookups start together and are not awaited. The steps below run without
            // waiting for them, and the results arrive later through the property setters.
            Task.WhenAll(GetInspectionIsmCodeByViqId(token), GetInspectionMaintainerAttribute(token), GetInspectionMaintainerAttributeBySearchParam(token));

            // Must come before SetManageActionColor, which reads IsAllCleared.
            SetIsAllCleared();
            SetManageActionColor();
        }
        #endregion
    }
}
