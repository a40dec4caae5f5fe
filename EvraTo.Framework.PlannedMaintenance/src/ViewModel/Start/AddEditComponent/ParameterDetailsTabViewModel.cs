/*
 * Backs the parameters tab of a component add/edit screen. It holds the parameter definitions,
 * dropdown values and a ParameterDetailsViewModel of per-parameter inputs. On save, SetSave copies
 * those inputs into SharedObject.Entity.ParticularSpecificValue, either rebuilding the list or
 * updating and extending it. InitialiseParameterDetails creates the input collection once and
 * starts a background load of lube oil grade rows and the system oil value into SharedObject. A
 * messenger registration made in the constructor can swap the category before initialisation, and
 * Cleanup undoes it.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.PMSComponent;
using EvraTo.Framework.Common.Model.Marine.PMSInventory;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.View;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.LubeOil;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using Constant = EvraTo.Framework.PlannedMaintenance.Constant;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent
{
    /// <summary>
    /// Tab view model whose data lives in the shared ComponentMainViewModel; other tabs reach its
    /// state through SharedObject and the ValuesChanged callback.
    /// </summary>
    public class ParameterDetailsTabViewModel : TabItemViewModel<ComponentMainViewModel>
    {
        #region CTOR
        /// <summary>
        /// Raised by RaiseValuesChanged after the tab is marked dirty, whenever the parameter
        /// inputs report a change.
        /// </summary>
        public Action ValuesChanged;

        private string _vesselId;
        private string _vesselParticularGroupId;
        private string _componentId;
        /// <summary>
        /// Set only by SetSelectedCategory; when true, InitialiseParameterDetails starts the inputs
        /// from an empty value list instead of the entity's stored values.
        /// </summary>
        private bool _isSystemAreaChanged;
        private bool _isControlEnabled;

        private List<ComponentParameter> _componentParamterList;
        private List<VesselAttributeDetail> _dropdownValues;

        private ParameterDetailsViewModel _parameterDetails;
        private ComponentMainViewModel _sharedObject;

        private bool _isInViewMode;

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, this is true for a component with a blank
        /// PtrId (not yet saved), or otherwise whenever the module security key grants permission;
        /// a null SharedObject falls through to the permission check.
        /// </summary>
        public bool HasTabRights
        {
            get
            {
                return SharedObject != null && string.IsNullOrWhiteSpace(SharedObject.PtrId)
                    || VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "E8AB3BA6-104D-4BAC-A183-6633BB046FD4").Permission;
            }
        }

        /// <summary>
        /// Not recalculated by itself; CheckIsControlEnabled sets it from HasTabRights and
        /// IsInViewMode.
        /// </summary>
        public bool IsControlEnabled
        {
            get
            {
                return _isControlEnabled;
            }
            set
            {
                Set<bool>(() => IsControlEnabled, ref _isControlEnabled, value);
            }
        }

        public List<ComponentParameter> ComponentParamterList
        {
            get
            {
                return _componentParamterList;
            }
            set
            {
                Set<List<ComponentParameter>>(() => ComponentParamterList, ref _componentParamterList, value);
            }
        }

        public List<VesselAttributeDetail> DropdownValues
        {
            get
            {
                return _dropdownValues;
            }
            set
            {
                Set<List<VesselAttributeDetail>>(() => DropdownValues, ref _dropdownValues, value);
            }
        }

        public ParameterDetailsViewModel ParameterDetails
        {
            get
            {
                return _parameterDetails;
            }
            set
            {
                Set<ParameterDetailsViewModel>(() => ParameterDetails, ref _parameterDetails, value);
            }
        }

        public ComponentMainViewModel SharedObject
        {
            get
            {
                return _sharedObject;
            }
            set
            {
                Set<ComponentMainViewModel>(() => SharedObject, ref _sharedObject, value);
            }
        }

        public bool IsInViewMode
        {
            get
            {
                return _isInViewMode;
            }

            set
            {
                Set<bool>(() => IsInViewMode, ref _isInViewMode, value);
            }
        }

        /// <summary>
        /// The messenger registration made here must be matched by the Unregister in Cleanup, or
        /// the messenger keeps delivering category changes to this instance.
        /// </summary>
        public ParameterDetailsTabViewModel(INavigationContext navigationContext, string vesselId, string vesselParticularGroupId, string componentId, ComponentMainViewModel sharedObject) : base(navigationContext, "PARAMETERS", true, false)
        {
            SharedObject = sharedObject;

            Messenger.Default.Register<string>(this, Constant.ComponentParameterRefreshToken, SetSelectedCategory);

            this._vesselId = vesselId;
            this._vesselParticularGroupId = vesselParticularGroupId;
            this._componentId = componentId;
        }

        /// <summary>
        /// Design-time constructor: only fills ParameterDetails with an empty collection when
        /// running in the designer; no vessel or component ids are set.
        /// </summary>
        public ParameterDetailsTabViewModel() : base(Common.Services.Default.NavigationContext.DesignContext(), "PARAMETERS", false)
        {
            if (IsInDesignMode)
            {
                ParameterDetails = new ParameterDetailsViewModel();
            }
        }
        #endregion

        #region Command

        private RelayCommand _mapGradesCommand;

        public RelayCommand MapGradesCommand
        {
            // Created lazily on first access; its CanExecute is CanNavigateToMapGradesWizardView,
            // so it stays disabled until the component has a PtrId.
            get { return _mapGradesCommand ?? (_mapGradesCommand = new RelayCommand(NavigateToMapGradesWizardView, CanNavigateToMapGradesWizardView)); }
        }
        #endregion

        /// <summary>
        /// Must be called again after IsInViewMode or the rights change, since IsControlEnabled is
        /// a stored value, not a computed one.
        /// </summary>
        public void CheckIsControlEnabled()
        {
            IsControlEnabled = HasTabRights && IsInViewMode == false;
        }

        /// <summary>
        /// Only affects the tab if it runs before InitialiseParameterDetails creates
        /// ParameterDetails, because that collection is built once and later calls keep the
        /// existing instance.
        /// </summary>
        void SetSelectedCategory(string categoryId)
        {
            _isSystemAreaChanged = true;
            _vesselParticularGroupId = categoryId;
        }


        /// <summary>
        /// Writes the tab's inputs into the entity's ParticularSpecificValue list. A component with
        /// a blank PtrId gets a rebuilt list. An existing component has its stored rows updated,
        /// and rows are added for values it lacks.
        /// </summary>
        public void SetSave()
        {
            if (SharedObject != null && string.IsNullOrWhiteSpace(SharedObject.PtrId))
            {
                // Replacing the list on each save of a new component means repeated saves do not
                // pile up duplicate rows.
                SharedObject.Entity.ParticularSpecificValue = new List<ParticularSpecificValue>();
                if (ParameterDetails != null && ParameterDetails.Any())
                {
                    // Walks the parameter definitions, not the inputs, so only defined parameters
                    // are written; rows here carry no PtrId because the component has none yet.
                    foreach (ComponentParameter item in ComponentParamterList)
                    {
                        if (item.ComponentParameterDatatype == ComponentParameterDataType.MultiSelectList)
                        {
                            ComponentParameterViewModel data = ParameterDetails.FirstOrDefault(x => x.ParameterId == item.ParameterId);
                            if (data != null && data.ParamIds != null && data.ParamIds.Any())
                            {
                                // A multi-select parameter becomes one row per selected id with
                                // the same PpsId; for example ParamIds ["a","b"] on parameter P
                                // gives rows (P,"a") and (P,"b").
                                data.ParamIds.ForEach(pvalue =>
                                {
                                    ParticularSpecificValue ppsValue = new ParticularSpecificValue()
                                    {
                                        ParameterValue = pvalue,
                                        PpsId = item.ParameterId
                                    };

                                    SharedObject.Entity.ParticularSpecificValue.Add(ppsValue);
                                });
                            }
                        }
                        else
                        {
                            // Every non-multi-select definition produces exactly one row, holding
                            // the culture-normalised value of its matching input.
                            ComponentParameterViewModel data = ParameterDetails.FirstOrDefault(x => x.ParameterId == item.ParameterId);
                            ParticularSpecificValue ppsValue = new ParticularSpecificValue()
                            {
                                ParameterValue = FetchParameterValueBasedOnCulture(data),
                                PpsId = item.ParameterId,
                            };
                            SharedObject.Entity.ParticularSpecificValue.Add(ppsValue);

                        }
                    }
                }

            }
            else
            {
                // Update pass: each stored row whose PpsId matches a non-multi-select input takes
                // that input's value. Multi-select rows are left alone. Blank inputs are skipped,
                // so the stored value survives.
                if (SharedObject.Entity != null && SharedObject.Entity.ParticularSpecificValue != null && SharedObject.Entity.ParticularSpecificValue.Any())
                {
                    #region Update and Delete
                    if (ParameterDetails != null && ParameterDetails.Any())
                    {
                        foreach (ParticularSpecificValue item in SharedObject.Entity.ParticularSpecificValue)
                        {

                            ComponentParameterViewModel data = ParameterDetails.FirstOrDefault(x => x.ComponentParameterDatatype != ComponentParameterDataType.MultiSelectList && x.ParameterId == item.PpsId);

                            if (data != null && !string.IsNullOrWhiteSpace(data.ParameterValue))
                            {
                                item.ParameterValue = FetchParameterValueBasedOnCulture(data);
                            }
                        }
                    }

                    #endregion
                }

                // Snapshot of the ids present before any additions; rows added below do not change
                // what Contains sees during the loop.
                List<string> PpsIdList = SharedObject.Entity.ParticularSpecificValue.Select(x => x.PpsId).ToList();

                if (PpsIdList != null && PpsIdList.Any())
                {
                    #region Add and Update
                    if (ParameterDetails != null && ParameterDetails.Any())
                    {

                        foreach (ComponentParameterViewModel parameter in ParameterDetails)
                        {
                            // A parameter with no stored row is added in full, stamped with the
                            // component's PtrId so it is tied to the existing component.
                            if (!PpsIdList.Contains(parameter.ParameterId))
                            {
                                if (parameter.ComponentParameterDatatype == ComponentParameterDataType.MultiSelectList)
                                {

                                    // Finds the first input with this ParameterId, which is
                                    // normally the current parameter itself.
                                    ComponentParameterViewModel data = ParameterDetails.FirstOrDefault(x => x.ParameterId == parameter.ParameterId);
                                    if (data != null && data.ParamIds != null && data.ParamIds.Any())
                                    {
                                        data.ParamIds.ForEach(pvalue =>
                                        {
                                            ParticularSpecificValue ppsValue = new ParticularSpecificValue()
                                            {
                                                ParameterValue = pvalue,
                                                PpsId = parameter.ParameterId,
                                                PtrId = SharedObject.PtrId
                                            };

                                            SharedObject.Entity.ParticularSpecificValue.Add(ppsValue);
                                        });
                                    }
                                }
                                else
                                {
                                    ParticularSpecificValue ppsValue = new ParticularSpecificValue()
                                    {
                                        ParameterValue = FetchParameterValueBasedOnCulture(parameter),
                                        PpsId = parameter.ParameterId,
                                        PtrId = SharedObject.PtrId
                                    };

                                    SharedObject.Entity.ParticularSpecificValue.Add(ppsValue);
                                }
                            }
                            else
                            {
                                // For a parameter already stored, only multi-select values are
                                // touched here: newly selected ids are appended, and stored rows
                                // whose id is no longer selected are not removed by this method.
                                if (parameter.ComponentParameterDatatype == ComponentParameterDataType.MultiSelectList)
                                {
                                    if (parameter.ParamIds != null && parameter.ParamIds.Any())
                                    {
                                        parameter.ParamIds.ForEach(pvalue =>
                                        {
                                            // Skips ids already stored for this parameter, so
                                            // saving the same selection twice adds no duplicate
                                            // rows.
                                            if (!SharedObject.Entity.ParticularSpecificValue.Any(z => z.PpsId == parameter.ParameterId && z.ParameterValue == pvalue))
                                            {
                                                ParticularSpecificValue ppsValue = new ParticularSpecificValue()
                                                {
                                                    ParameterValue = pvalue,
                                                    PpsId = parameter.ParameterId,
                                                    PtrId = SharedObject.PtrId
                                                };

                                                SharedObject.Entity.ParticularSpecificValue.Add(ppsValue);
                                            }
                                        });
                                    }
                                }
                            }
                        }
                    }
                    #endregion
                }
                else
                {
                    #region Add
                    // No rows were stored, so every input is written as new rows linked to the
                    // component's PtrId.
                    if (ParameterDetails != null && ParameterDetails.Any())
                    {
                        foreach (ComponentParameterViewModel parameter in ParameterDetails)
                        {
                            if (parameter.ComponentParameterDatatype == ComponentParameterDataType.MultiSelectList)
                            {
                                if (parameter.ParamIds != null && parameter.ParamIds.Any())
                                {
                                    parameter.ParamIds.ForEach(pvalue =>
                                    {
                                        // The list starts empty in this branch, so this check only
                                        // stops a repeated id within the same ParamIds from
                                        // producing two identical rows; for example ["x","x"]
                                        // yields one row.
                                        if (!SharedObject.Entity.ParticularSpecificValue.Any(z => z.PpsId == parameter.ParameterId
                                        && z.ParameterValue == pvalue))
                                        {
                                            ParticularSpecificValue ppsValue = new ParticularSpecificValue()
                                            {
                                                ParameterValue = pvalue,
                                                PpsId = parameter.ParameterId,
                                                PtrId = SharedObject.PtrId
                                            };

                                            SharedObject.Entity.ParticularSpecificValue.Add(ppsValue);
                                        }
                                    });
                                }
                            }
                            else
                            {
                                ParticularSpecificValue ppsValue = new ParticularSpecificValue()
                                {
                                    ParameterValue = FetchParameterValueBasedOnCulture(parameter),
                                    PpsId = parameter.ParameterId,
                                    PtrId = SharedObject.PtrId
                                };
                                SharedObject.Entity.ParticularSpecificValue.Add(ppsValue);
                            }
                        }
                    }
                    #endregion
                }
            }
        }

        /// <summary>
        /// Numeric values are always formatted with en-US, so the stored text uses "." as decimal
        /// separator whatever the user's culture; 12.5 becomes "12.5", and a null number becomes
        /// "0". Other data types return ParameterValue unchanged.
        /// </summary>
        private string FetchParameterValueBasedOnCulture(ComponentParameterViewModel parameter)
        {
            System.Globalization.CultureInfo SettingCulture = new System.Globalization.CultureInfo("en-US");
            return parameter.ComponentParameterDatatype == ComponentParameterDataType.Numeric
                ? parameter.ParameterNumericValue.GetValueOrDefault().ToString(SettingCulture)
                : parameter.ParameterValue;
        }

        /// <summary>
        /// Builds the input collection only on the first call and hooks its changes to
        /// RaiseValuesChanged; every call, first or not, restarts the lube oil and system oil load.
        /// </summary>
        public void InitialiseParameterDetails()
        {
            if (ParameterDetails == null)
            {
                // The stored values seed the inputs unless the category changed through the
                // messenger, in which case they start empty.
                ParameterDetails = new ParameterDetailsViewModel(NavigationContext, _vesselId, _vesselParticularGroupId, _componentId, ComponentParamterList, _isSystemAreaChanged ? new List<ParticularSpecificValue>() : SharedObject.Entity.ParticularSpecificValue, DropdownValues, IsInViewMode)
                {
                    ValuesChanged = RaiseValuesChanged
                };
            }
            RefreshLubeOilComponentGradeDetails();
        }

        private void RefreshLubeOilComponentGradeDetails()
        {
            // Fire-and-forget: the caller returns at once, and the busy indicator added inside
            // GetLubeOilDetails covers the wait.
            Task T = GetLubeOilDetails();
        }

        /// <summary>
        /// Releases the current cancellation token and takes a new one, then runs both loads
        /// concurrently. AddIsBusy and RemoveIsBusy stay paired through finally even when a load is
        /// cancelled.
        /// </summary>
        private async Task GetLubeOilDetails()
        {
            if (SharedObject != null)
            {
                AddIsBusy();
                try
                {
                    ReleaseCurrentCancelationToken();
                    CancellationToken token = GetCurrentCancellationToken();
                    await Task.WhenAll(GetLubeOilDetailsAsync(token), GetComponentParameterDetailsAsync(token));
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// An unsaved component (blank PtrId) or a cancelled call leaves response null, which still
        /// resets the list to empty rather than keeping stale rows.
        /// </summary>
        private async Task GetLubeOilDetailsAsync(CancellationToken token)
        {
            List<LubeOilComponentGradeDetail> response = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(SharedObject.PtrId))
                {
                    response = await VMService.DataService.VesselPMSService.GetLubeOilComponentGradeDetails(SharedObject.PtrId, _vesselId, token);
                }
            }
            catch (OperationCanceledException) { }
            #region response 
            if (response != null)
            {
                // Wraps each returned grade detail in its own view model sharing this tab's
                // navigation context.
                SharedObject.LubeOilComponentGradeDetailList = new List<LubeOilComponentGradeDetailViewModel>(response.Select(x => new LubeOilComponentGradeDetailViewModel(x, NavigationContext)));
            }
            else
            {
                SharedObject.LubeOilComponentGradeDetailList = new List<LubeOilComponentGradeDetailViewModel>();
            }
            #endregion
        }

        /// <summary>
        /// Reads only the system oil attribute for this component. MainEngineSystemOil is changed
        /// only when that attribute comes back; otherwise the previous value stays.
        /// </summary>
        private async Task GetComponentParameterDetailsAsync(CancellationToken token)
        {
            ComponentParameterDetailRequest request = GetComponentParamRequest();

            List<ComponentParameterDetailResponse> response = null;

            try
            {
                if (!string.IsNullOrWhiteSpace(SharedObject.PtrId))
                {
                    response = await VMService.DataService.VesselPMSService.GetComponentParameterDetails(request, token);
                }
            }
            catch (OperationCanceledException) { }

            if (response != null && response.Any())
            {

                // Matches the response row whose MlaIdSource equals the key of the SystemOil
                // attribute, the same key sent in the request.
                ComponentParameterDetailResponse SystemOilParameter = response.FirstOrDefault(x => x.MlaIdSource == EnumsHelper.GetKeyValue(EquipmentOilAttributes.SystemOil));

                if (SystemOilParameter != null && SharedObject != null)
                {
                    SharedObject.MainEngineSystemOil = Convert.ToDouble(SystemOilParameter.PpvValue);
                }
            }
        }

        /// <summary>
        /// Request scoped to exactly one component and one attribute, so the response is expected
        /// to hold at most the system oil rows for this PtrId.
        /// </summary>
        private ComponentParameterDetailRequest GetComponentParamRequest()
        {
            return new ComponentParameterDetailRequest()
            {
                PtrIds = new List<string>() { SharedObject.PtrId },
                MlaIds = new List<string>() { EnumsHelper.GetKeyValue(EquipmentOilAttributes.SystemOil) }
            };
        }

        /// <summary>
        /// Enabled only for a saved component (non-blank PtrId) whose user holds the module
        /// security key checked here.
        /// </summary>
        private bool CanNavigateToMapGradesWizardView()
        {
            return SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.PtrId) && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "652253D6-660D-4A09-A316-20F44ACC07D2").Permission;
        }

        private void NavigateToMapGradesWizardView()
        {
            // SaveAction points back to RefreshLubeOilComponentGradeDetails, so grade rows and
            // system oil reload after the wizard saves.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToLubeOilMapGradesWizardViewDialog(NavigationContext, new PMSNavigationParameter() { VesselId = _vesselId, PtrId = SharedObject.PtrId, SaveAction = RefreshLubeOilComponentGradeDetails });
        }

        public override void Refresh(ComponentMainViewModel parameter)
        {
        }
        bool _isRefreshRequired = true;
        /// <summary>
        /// Clears the refresh flag before the base selection handling runs.
        /// </summary>
        protected override void OnSelected()
        {
            _isRefreshRequired = false;
            base.OnSelected();
        }

        /// <summary>
        /// Marks the tab dirty first, so subscribers to ValuesChanged already see the dirty state.
        /// </summary>
        void RaiseValuesChanged()
        {
            AddIsDirty();

            if (ValuesChanged != null)
            {
                ValuesChanged();
            }
        }

        /// <summary>
        /// Fails when any input has a blank ParameterValue and a RecordCount of zero; for example a
        /// parameter with value "" and RecordCount 0 fails, and the same blank value with
        /// RecordCount 2 passes. With no inputs, IsTabValid is left unchanged and only the base
        /// result counts.
        /// </summary>
        public override bool Validate()
        {
            bool Valid = true;

            if (ParameterDetails != null && ParameterDetails.Any())
            {
                IsTabValid = Valid = !ParameterDetails.Any(x => string.IsNullOrWhiteSpace(x.ParameterValue) && x.RecordCount == 0);

                if (!Valid)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Enter values for all parameters in Parameters tab.");
                }
            }

            // base.Validate runs on every call, even after this tab has already failed and shown
            // its alert.
            return base.Validate() && Valid;
        }

        /// <summary>
        /// Tears down in order: messenger registration, the input collection and its items, then
        /// the shared object. After this, SharedObject is null, so save, load and navigation
        /// members cannot be used on this instance again.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<string>(this, Constant.ComponentParameterRefreshToken, SetSelectedCategory);

            if (ParameterDetails != null)
            {
                ParameterDetails.CleanupItems();
                ParameterDetails.Clear();
                ParameterDetails.Cleanup();
                ParameterDetails = null;
            }

            if (SharedObject != null)
            {
                SharedObject.Cleanup();
                SharedObject = null;
            }

            // Dropping the cached command means a later MapGradesCommand access would build a new
            // one.
            _mapGradesCommand = null;

            base.Cleanup();
        }
    }
}
