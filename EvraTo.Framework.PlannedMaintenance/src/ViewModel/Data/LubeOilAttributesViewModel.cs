/*
 * Backs an editor for a component's lube-oil attributes. It holds three yes/no answers as paired
 * boolean flags, and three numeric parameters (maximum sump oil quantity, and the minimum and
 * maximum cylinder oil feed rate) as child parameter view models. SetComponentExtraInfoDetails
 * must run first to load the answers and the PtrId, so that SetComponentParameterDetails can stamp
 * that PtrId on any blank parameter rows it creates while picking rows and wiring their validation
 * and change callbacks back here. User edits mark the view model dirty and notify the owner
 * through a callback. Saving is split in two: GetComponentParameterDetailsForSave returns only the
 * changed parameters, and SaveVesParticularExtraInfoDetails sends the answers to the vessel PMS
 * data service when one differs from the loaded component.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Marine.PMSComponent;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class LubeOilAttributesViewModel : BaseViewModel
    {
        /// <summary>
        /// Owner-supplied callback, invoked after each user change here or in a child parameter; it
        /// may be null, and Cleanup clears it.
        /// </summary>
        private Action RaiseExteralCommandChangesAction;
        /// <summary>
        /// Kept only so Cleanup can drop the reference; the lookups use the list passed to
        /// SetComponentParameterDetails.
        /// </summary>
        private List<ComponentParameterDetailResponseViewModel> _componentParameterDetailCollection;
        /// <summary>
        /// Copied from the component in SetComponentExtraInfoDetails and stamped on new blank
        /// parameters, save rows and the save request; it stays null until then.
        /// </summary>
        private string _ptrId;
        /// <summary>
        /// Each Yes/No pair stands for one tri-state answer: neither flag set means unanswered,
        /// which GetRequest sends as null.
        /// </summary>
        private bool _equipmentUsesSystemOilYes;
        private bool _equipmentUsesSystemOilNo;
        private bool _isCLOFeedRateApplicableYes;
        private bool _isCLOFeedRateApplicableNo;
        private ComponentParameterDetailResponseViewModel _maxSumpOilQuantity;
        private ComponentParameterDetailResponseViewModel _minRangeCLOFeedRate;
        private ComponentParameterDetailResponseViewModel _maxRangeCLOFeedRate;
        /// <summary>
        /// Set from outside this class; these two flags only gate the mandatory checks and carry no
        /// dirty or command logic.
        /// </summary>
        private bool _isCrankCaseCategoryGradeMapped;
        private bool _isCLOCategoryGradeMapped;
        private bool _isAvgBHPApplicableYes;
        private bool _isAvgBHPApplicableNo;

        public bool EquipmentUsesSystemOilYes
        {
            get { return _equipmentUsesSystemOilYes; }
            set
            {
                // Set returns true only when the value actually changed, so assigning the same
                // value neither marks the view model dirty nor triggers the owner's refresh.
                if (Set(() => EquipmentUsesSystemOilYes, ref _equipmentUsesSystemOilYes, value))
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        public bool EquipmentUsesSystemOilNo
        {
            get { return _equipmentUsesSystemOilNo; }
            set
            {
                if (Set(() => EquipmentUsesSystemOilNo, ref _equipmentUsesSystemOilNo, value))
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        public bool IsCLOFeedRateApplicableYes
        {
            get { return _isCLOFeedRateApplicableYes; }
            set
            {
                if (Set(() => IsCLOFeedRateApplicableYes, ref _isCLOFeedRateApplicableYes, value))
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }
        public bool IsCLOFeedRateApplicableNo
        {
            get { return _isCLOFeedRateApplicableNo; }
            set
            {
                if (Set(() => IsCLOFeedRateApplicableNo, ref _isCLOFeedRateApplicableNo, value))
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Replaced wholesale by SetComponentParameterDetails; edits inside the child reach the
        /// owner through the child's own callback, not this setter.
        /// </summary>
        public ComponentParameterDetailResponseViewModel MaxSumpOilQuantity
        {
            get { return _maxSumpOilQuantity; }
            set { Set(() => MaxSumpOilQuantity, ref _maxSumpOilQuantity, value); }
        }

        public ComponentParameterDetailResponseViewModel MinRangeCLOFeedRate
        {
            get { return _minRangeCLOFeedRate; }
            set { Set(() => MinRangeCLOFeedRate, ref _minRangeCLOFeedRate, value); }
        }

        public ComponentParameterDetailResponseViewModel MaxRangeCLOFeedRate
        {
            get { return _maxRangeCLOFeedRate; }
            set { Set(() => MaxRangeCLOFeedRate, ref _maxRangeCLOFeedRate, value); }
        }

        public bool IsCrankCaseCategoryGradeMapped
        {
            get { return _isCrankCaseCategoryGradeMapped; }
            set { Set(() => IsCrankCaseCategoryGradeMapped, ref _isCrankCaseCategoryGradeMapped, value); }
        }

        public bool IsCLOCategoryGradeMapped
        {
            get { return _isCLOCategoryGradeMapped; }
            set { Set(() => IsCLOCategoryGradeMapped, ref _isCLOCategoryGradeMapped, value); }
        }

        /// <summary>
        /// Unlike the other two answers, this pair has no mandatory rule in CreateValidation and no
        /// numeric parameter tied to it.
        /// </summary>
        public bool IsAvgBHPApplicableYes
        {
            get { return _isAvgBHPApplicableYes; }
            set
            {
                if (Set(() => IsAvgBHPApplicableYes, ref _isAvgBHPApplicableYes, value))
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        public bool IsAvgBHPApplicableNo
        {
            get { return _isAvgBHPApplicableNo; }
            set
            {
                if (Set(() => IsAvgBHPApplicableNo, ref _isAvgBHPApplicableNo, value))
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }
        /// <summary>
        /// The callback may be null; validation rules are registered at once so they apply from the
        /// first binding.
        /// </summary>
        public LubeOilAttributesViewModel(INavigationContext navigationContext, Action raiseExteralCommandChanges) : base(navigationContext)
        {
            RaiseExteralCommandChangesAction = raiseExteralCommandChanges;
            this.CreateValidation();
        }

        /// <summary>
        /// Each child Validate is called before isValid in the &amp;&amp; so every child runs and
        /// shows its own errors. isValid starts false and only the sump quantity seeds it, so a
        /// null MaxSumpOilQuantity makes the result false, while a null feed-rate child is simply
        /// skipped.
        /// </summary>
        public override bool Validate()
        {
            bool isValid = false;
            if (MaxSumpOilQuantity != null)
            {
                isValid = MaxSumpOilQuantity.Validate();
            }
            if (MinRangeCLOFeedRate != null)
            {
                isValid = MinRangeCLOFeedRate.Validate() && isValid;
            }
            if (MaxRangeCLOFeedRate != null)
            {
                isValid = MaxRangeCLOFeedRate.Validate() && isValid;
            }

            return base.Validate() && isValid;
        }

        private void CreateValidation()
        {
            // Both rules are attached to the Yes property and fire when the category grade is
            // mapped but neither Yes nor No is chosen; null means no error here, whereas the child
            // checks below signal success with an empty string.
            base.AddPropertyValidation(() => EquipmentUsesSystemOilYes, () => IsCrankCaseCategoryGradeMapped && !EquipmentUsesSystemOilYes && !EquipmentUsesSystemOilNo ? "Equipment uses system oil is mandatory" : null);
            base.AddPropertyValidation(() => IsCLOFeedRateApplicableYes, () => IsCLOCategoryGradeMapped && !IsCLOFeedRateApplicableYes && !IsCLOFeedRateApplicableNo ? "Cylinder oil feed rate applicable is mandatory" : null);

        }
        /// <summary>
        /// Also handed to each child parameter, so a child edit reaches the owner the same way as
        /// an answer change here.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (RaiseExteralCommandChangesAction != null)
            {
                this.RaiseExteralCommandChangesAction();
            }
        }

        public void SetComponentParameterDetails(List<ComponentParameterDetailResponseViewModel> componentParameterDetailCollection)
        {
            _componentParameterDetailCollection = componentParameterDetailCollection;
            // Sump quantity is matched by MlaIdSource alone; the two feed-rate rows share one
            // MlaIdSource and are told apart by PpsId. A missing entry or a null list yields a new
            // blank row with a null PpvValue, so all three properties are non-null after this
            // method.
            if (componentParameterDetailCollection != null && componentParameterDetailCollection.Any(x => x.MlaIdSource == EquipmentOilAttributes.SystemOilMaxCapacity.GetKeyValue()))
            {
                MaxSumpOilQuantity = componentParameterDetailCollection.FirstOrDefault(x => x.MlaIdSource == EquipmentOilAttributes.SystemOilMaxCapacity.GetKeyValue());
            }
            else
            {
                MaxSumpOilQuantity = new ComponentParameterDetailResponseViewModel(
                    new ComponentParameterDetailResponse()
                    {
                        PtrId = _ptrId,
                        PpsId = string.Empty,
                        PpvValue = null,
                        MlaIdSource = EquipmentOilAttributes.SystemOilMaxCapacity.GetKeyValue()
                    }, base.NavigationContext);

            }
            // Each child gets this class's refresh callback and a check that reads this class's
            // flags, then builds its own validation.
            this.MaxSumpOilQuantity.RaiseExteralCommandChangesAction = RaiseCommandChanges;
            this.MaxSumpOilQuantity.ValidationAction = MaxSumpOilQtyValidation;
            this.MaxSumpOilQuantity.CreateValidation();
            if (componentParameterDetailCollection != null && componentParameterDetailCollection.Any(x => x.MlaIdSource == EquipmentOilAttributes.CylinderOilFeedRate.GetKeyValue() && x.PpsId == CylinderOilFeedRateAttribute.MinCylinderOilFeedRate.GetKeyValue()))
            {
                MinRangeCLOFeedRate = componentParameterDetailCollection.FirstOrDefault(x => x.MlaIdSource == EquipmentOilAttributes.CylinderOilFeedRate.GetKeyValue() && x.PpsId == CylinderOilFeedRateAttribute.MinCylinderOilFeedRate.GetKeyValue());
            }
            else
            {
                MinRangeCLOFeedRate = new ComponentParameterDetailResponseViewModel(
                    new ComponentParameterDetailResponse()
                    {
                        PtrId = _ptrId,
                        PpsId = CylinderOilFeedRateAttribute.MinCylinderOilFeedRate.GetKeyValue(),
                        PpvValue = null,
                        MlaIdSource = EquipmentOilAttributes.CylinderOilFeedRate.GetKeyValue()
                    }, base.NavigationContext);
            }

            this.MinRangeCLOFeedRate.RaiseExteralCommandChangesAction = RaiseCommandChanges;
            this.MinRangeCLOFeedRate.ValidationAction = MinRangeCLOFeedRateValidation;
            this.MinRangeCLOFeedRate.CreateValidation();

            // Rows found in the list are used as the same objects, so edits through these
            // properties also change the list's items.
            if (componentParameterDetailCollection != null && componentParameterDetailCollection.Any(x => x.MlaIdSource == EquipmentOilAttributes.CylinderOilFeedRate.GetKeyValue() && x.PpsId == CylinderOilFeedRateAttribute.MaxCylinderOilFeedRate.GetKeyValue()))
            {
                MaxRangeCLOFeedRate = componentParameterDetailCollection.FirstOrDefault(x => x.MlaIdSource == EquipmentOilAttributes.CylinderOilFeedRate.GetKeyValue() && x.PpsId == CylinderOilFeedRateAttribute.MaxCylinderOilFeedRate.GetKeyValue());
            }
            else
            {
                MaxRangeCLOFeedRate = new ComponentParameterDetailResponseViewModel(
                    new ComponentParameterDetailResponse()
                    {
                        PtrId = _ptrId,
                        PpsId = CylinderOilFeedRateAttribute.MaxCylinderOilFeedRate.GetKeyValue(),
                        PpvValue = null,
                        MlaIdSource = EquipmentOilAttributes.CylinderOilFeedRate.GetKeyValue()
                    }, base.NavigationContext);
            }

            this.MaxRangeCLOFeedRate.RaiseExteralCommandChangesAction = RaiseCommandChanges;
            this.MaxRangeCLOFeedRate.ValidationAction = MaxRangeCLOFeedRateValidation;
            this.MaxRangeCLOFeedRate.CreateValidation();
        }

        /// <summary>
        /// Mandatory only when the crank-case grade is mapped and the answer is Yes; answering No
        /// or leaving it open accepts an empty quantity.
        /// </summary>
        private string MaxSumpOilQtyValidation(double? maxSumpQty)
        {
            if (IsCrankCaseCategoryGradeMapped && EquipmentUsesSystemOilYes && !maxSumpQty.HasValue)
            {
                return "Maximum Sump Oil Quantity is mandatory";
            }
            return string.Empty;
        }
        private string MinRangeCLOFeedRateValidation(double? minRange)
        {
            if (IsCLOCategoryGradeMapped && IsCLOFeedRateApplicableYes && !minRange.HasValue)
            {
                return "Minimum Range is mandatory";
            }
            return string.Empty;
        }
        /// <summary>
        /// Example: minimum 5 and maximum 3 gives the ordering error, while maximum 5 passes
        /// because equal values are allowed. If the minimum is empty, only presence of the maximum
        /// is checked.
        /// </summary>
        private string MaxRangeCLOFeedRateValidation(double? maxRange)
        {
            if (IsCLOCategoryGradeMapped && IsCLOFeedRateApplicableYes)
            {
                if (!maxRange.HasValue)
                {
                    return "Maximum Range is mandatory";
                }
                else if (MinRangeCLOFeedRate != null && MinRangeCLOFeedRate.Value != null && maxRange < MinRangeCLOFeedRate.Value)
                {
                    return "Maximum Range should be greater than or equal to Minimum Range";
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Writes the backing fields directly, bypassing the setters, so loading neither marks the
        /// view model dirty nor calls the owner; change notifications are raised by hand instead.
        /// Only the flag matching the stored value is set to true and the other is left as is,
        /// while a null stored value leaves both untouched. A null componentDetails changes
        /// nothing, including _ptrId.
        /// </summary>
        public void SetComponentExtraInfoDetails(ComponentMainViewModel componentDetails)
        {
            if (componentDetails != null)
            {
                if (componentDetails.EquipmentUsesSystemOil.HasValue)
                {
                    if (componentDetails.EquipmentUsesSystemOil.Value)
                    {
                        _equipmentUsesSystemOilYes = true;
                    }
                    else
                    {
                        _equipmentUsesSystemOilNo = true;
                    }
                    RaisePropertyChanged(() => EquipmentUsesSystemOilYes);
                    RaisePropertyChanged(() => EquipmentUsesSystemOilNo);
                }

                if (componentDetails.IsCLOFeedRateApplicable.HasValue)
                {
                    if (componentDetails.IsCLOFeedRateApplicable.Value)
                    {
                        _isCLOFeedRateApplicableYes = true;
                    }
                    else
                    {
                        _isCLOFeedRateApplicableNo = true;
                    }
                    RaisePropertyChanged(() => IsCLOFeedRateApplicableYes);
                    RaisePropertyChanged(() => IsCLOFeedRateApplicableNo);
                }
                if (componentDetails.IsAvgBHPApplicable.HasValue)
                {
                    if (componentDetails.IsAvgBHPApplicable.Value)
                    {
                        _isAvgBHPApplicableYes = true;
                    }
                    else
                    {
                        _isAvgBHPApplicableNo = true;
                    }
                    RaisePropertyChanged(() => IsAvgBHPApplicableYes);
                    RaisePropertyChanged(() => IsAvgBHPApplicableNo);
                }

                _ptrId = componentDetails.PtrId;
            }

        }

        /// <summary>
        /// Expects SetComponentParameterDetails to have run, since the three properties are used
        /// without null checks. A row is included only when the value's text differs from the
        /// stored PpvValue and at least one of them is present. Example: stored "12.5" and value
        /// 12.5 match and are skipped; stored "3" and no value compare "" with "3", so a row with
        /// an empty PpvValue is sent; no stored text and no value are skipped.
        /// </summary>
        public List<ComponentParameterDetailResponse> GetComponentParameterDetailsForSave()
        {
            List<ComponentParameterDetailResponse> componentParameterDetailResponseCollection = new List<ComponentParameterDetailResponse>();
            if (!MaxSumpOilQuantity.Value.ToString().Equals(MaxSumpOilQuantity.PpvValue) && (MaxSumpOilQuantity.PpvValue != null || MaxSumpOilQuantity.Value.HasValue))
            {
                componentParameterDetailResponseCollection.Add(new ComponentParameterDetailResponse
                {
                    PpvId = MaxSumpOilQuantity.PpvId,
                    PtrId = _ptrId,
                    PpsId = string.Empty,
                    PpvValue = MaxSumpOilQuantity.Value.ToString(),
                    MlaIdSource = EquipmentOilAttributes.SystemOilMaxCapacity.GetKeyValue()
                });
            }
            if (!MinRangeCLOFeedRate.Value.ToString().Equals(MinRangeCLOFeedRate.PpvValue) && (MinRangeCLOFeedRate.PpvValue != null || MinRangeCLOFeedRate.Value.HasValue))
            {
                componentParameterDetailResponseCollection.Add(new ComponentParameterDetailResponse
                {
                    PpvId = MinRangeCLOFeedRate.PpvId,
                    PtrId = _ptrId,
                    PpsId = CylinderOilFeedRateAttribute.MinCylinderOilFeedRate.GetKeyValue(),
                    PpvValue = MinRangeCLOFeedRate.Value.ToString(),
                    MlaIdSource = EquipmentOilAttributes.CylinderOilFeedRate.GetKeyValue()
                });
            }
            if (!MaxRangeCLOFeedRate.Value.ToString().Equals(MaxRangeCLOFeedRate.PpvValue) && (MaxRangeCLOFeedRate.PpvValue != null || MaxRangeCLOFeedRate.Value.HasValue))
            {
                componentParameterDetailResponseCollection.Add(new ComponentParameterDetailResponse
                {
                    PpvId = MaxRangeCLOFeedRate.PpvId,
                    PtrId = _ptrId,
                    PpsId = CylinderOilFeedRateAttribute.MaxCylinderOilFeedRate.GetKeyValue(),
                    PpvValue = MaxRangeCLOFeedRate.Value.ToString(),
                    MlaIdSource = EquipmentOilAttributes.CylinderOilFeedRate.GetKeyValue()
                });
            }
            return componentParameterDetailResponseCollection;
        }

        /// <summary>
        /// The bool? stored value is compared with the Yes flag, and &amp;&amp; binds tighter than
        /// ||, so each clause means that pair is answered and differs from the loaded value.
        /// Example: loaded EquipmentUsesSystemOil null with No chosen gives null != false with an
        /// answer, so a save is sent; loaded true with neither flag set is not a change.
        /// componentDetails itself is not updated here.
        /// </summary>
        public async Task SaveVesParticularExtraInfoDetails(ComponentMainViewModel componentDetails)
        {
            if (componentDetails != null && ((componentDetails.EquipmentUsesSystemOil != EquipmentUsesSystemOilYes
                && (EquipmentUsesSystemOilYes || EquipmentUsesSystemOilNo))
                || componentDetails.IsCLOFeedRateApplicable != IsCLOFeedRateApplicableYes
                && (IsCLOFeedRateApplicableYes || IsCLOFeedRateApplicableNo)
                || componentDetails.IsAvgBHPApplicable != IsAvgBHPApplicableYes
                && (IsAvgBHPApplicableYes || IsAvgBHPApplicableNo)))
            {
                this.AddIsBusy();
                UpdateResponse<bool> response = null;
                var request = GetRequest();
                CancellationToken token = this.GetCurrentCancellationToken();
                // Cancellation is swallowed; other exceptions propagate, and in both cases the
                // finally block clears the busy state.
                try
                {
                    if (request != null && request.Any())
                        response = await base.VMService.DataService.VesselPMSService.SaveVesParticularExtraInfoDetails(request, token);
                }
                catch (OperationCanceledException)
                {
                    //Do Nothing.
                }
                finally
                {
                    this.RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Builds a one-element list; the caller only checks that it is non-empty before sending
        /// it.
        /// </summary>
        private List<SaveVesParticularExtraInfoRequest> GetRequest()
        {
            var response = new List<SaveVesParticularExtraInfoRequest>();
            // Each answer maps to null when neither flag is set and otherwise to the Yes flag, so
            // an answer of No is sent as false.
            response.Add(new SaveVesParticularExtraInfoRequest() { PtrId = _ptrId, EquipmentUsesSystemOil = (EquipmentUsesSystemOilYes || EquipmentUsesSystemOilNo ? EquipmentUsesSystemOilYes : null), IsCLOFeedRateApplicable = (IsCLOFeedRateApplicableYes || IsCLOFeedRateApplicableNo ? IsCLOFeedRateApplicableYes : null), IsAvgBHPApplicable = (IsAvgBHPApplicableYes || IsAvgBHPApplicableNo ? IsAvgBHPApplicableYes : null) });
            return response;
        }

        /// <summary>
        /// Child parameter view models are cleaned up before their references are dropped, and
        /// base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            RaiseExteralCommandChangesAction = null;
            if (_componentParameterDetailCollection != null)
            {
                _componentParameterDetailCollection = null;
            }
            if (_maxSumpOilQuantity != null)
            {
                _maxSumpOilQuantity.Cleanup();
                _maxSumpOilQuantity = null;
            }
            if (_minRangeCLOFeedRate != null)
            {
                _minRangeCLOFeedRate.Cleanup();
                _minRangeCLOFeedRate = null;
            }
            if (_maxRangeCLOFeedRate != null)
            {
                _maxRangeCLOFeedRate.Cleanup();
                _maxRangeCLOFeedRate = null;
            }
            base.Cleanup();
        }
    }
}
