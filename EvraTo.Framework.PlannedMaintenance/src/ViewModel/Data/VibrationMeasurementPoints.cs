using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using VibrationAnalysisParameters = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VibrationAnalysisParameters;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    /// <summary>
    /// The three per-axis velocity cache fields start null and are written only when a velocity is
    /// derived from displacement or acceleration. They keep their values between calls and are read
    /// through Convert.ToDecimal, which turns null into 0. ParamterValuesChanged and
    /// ParamterCheckedValuesChanged are public Action fields rather than events, so each assignment
    /// replaces the previous listener.
    /// </summary>
    public class VibrationMeasurementPoints : BaseViewModel
    {
        /// <summary>
        /// Raise parameter values changed event
        /// </summary>
        public Action ParamterValuesChanged;

        /// <summary>
        /// Raise is checked value changed event
        /// </summary>
        public Action ParamterCheckedValuesChanged;

        /// <summary>
        /// Is Initial Load
        /// </summary>
        private bool _isInitialLoad;

        /// <summary>
        /// Axial Velocity Value
        /// </summary>
        private decimal? _axialVelocityValue;

        /// <summary>
        /// Horizontal Velocity Value
        /// </summary>
        private decimal? _horizontalVelocityValue;

        /// <summary>
        /// Vertical Velocity Value
        /// </summary>
        private decimal? _verticalVelocityValue;

        /// <summary>
        /// Is Report Work Done
        /// </summary>
        private bool _isReportWorkDone;

        /// <summary>
        /// Frequency
        /// </summary>
        private decimal? _frequency;

        /// <summary>
        /// _standardValues
        /// </summary>
        private List<CBMTaskCondition> _standardValues;

        /// <summary>
        /// Has Primary Key Id
        /// </summary>
        private bool _hasPrimaryKeyId;

        /// <summary>
        /// Has Primary Key Id
        /// </summary>
        public bool HasPrimaryKeyId
        {
            get { return _hasPrimaryKeyId; }
            // Filled by InitialiseParameter from whether the first loaded record carries a
            // non-blank CtvId.
            set { Set(() => HasPrimaryKeyId, ref _hasPrimaryKeyId, value); }
        }

        /// <summary>
        /// IsDeleted
        /// </summary>
        private bool _isDeleted;

        /// <summary>
        /// Is Deleted
        /// </summary>
        public bool IsDeleted
        {
            get { return _isDeleted; }
            set
            {
                // Set returns true only when the value actually changed, so assigning the same
                // value again skips the cascade below.
                if (Set(() => IsDeleted, ref _isDeleted, value))
                {
                    // Only the change to true cascades; setting it back to false leaves every
                    // child unchecked and still marked deleted. The children must be non-null
                    // here, which does not hold for the design-time constructor or after Cleanup.
                    if(value == true)
                    {
                        // Each of the ten children is first unchecked and then marked deleted,
                        // axis by axis.
                        AxialDisp.IsParamterChecked = false;
                        AxialDisp.IsDeleted = true;
                        AxialAcce.IsParamterChecked = false;
                        AxialAcce.IsDeleted = true;
                        AxialVelocity.IsParamterChecked = false;
                        AxialVelocity.IsDeleted = true;

                        HorizontalDisp.IsParamterChecked = false;
                        HorizontalDisp.IsDeleted = true;
                        HorizontalAcce.IsParamterChecked = false;
                        HorizontalAcce.IsDeleted = true;
                        HorizontalVelocity.IsParamterChecked = false;
                        HorizontalVelocity.IsDeleted = true;

                        VerticalDisp.IsParamterChecked = false;
                        VerticalDisp.IsDeleted = true;
                        VerticalAcce.IsParamterChecked = false;
                        VerticalAcce.IsDeleted = true;
                        VerticalVelocity.IsParamterChecked = false;
                        VerticalVelocity.IsDeleted = true;

                        // The RMS child is handled like the measured readings, so a deleted point
                        // keeps no checked reading at all.
                        RmsVelocity.IsParamterChecked = false;
                        RmsVelocity.IsDeleted = true;
                    }
                }
            }
        }

        /// <summary>
        /// Paramter Name
        /// </summary>
        private string _paramterName;

        /// <summary>
        /// Paramter Name
        /// </summary>
        public string ParamterName
        {
            get { return _paramterName; }
            // Plain notifying property; unlike SectionNo and SectionName, a change here does not
            // reach the parent callbacks.
            set { Set(() => ParamterName, ref _paramterName, value); }
        }

        /// <summary>
        /// Section No
        /// </summary>
        private string _sectionNo;

        /// <summary>
        /// Section No
        /// </summary>
        public string SectionNo
        {
            get { return _sectionNo; }
            set 
            { 
                // A real change to the section number is reported through the checked-values
                // callback, so a listener tracking checked readings also hears about section
                // edits. InitialiseParameter writes the backing field directly, so loading does
                // not fire this.
                if(Set(() => SectionNo, ref _sectionNo, value))
                {
                    RaiseParamterCheckedValuesChanged();
                }
            }
        }

        /// <summary>
        /// Section Name
        /// </summary>
        private string _sectionName;

        /// <summary>
        /// Section Name
        /// </summary>
        public string SectionName
        {
            get { return _sectionName; }
            set
            {
                // As with SectionNo, only a changed value reaches the callback, and the load path
                // bypasses this setter.
                if (Set(() => SectionName, ref _sectionName, value))
                {
                    RaiseParamterCheckedValuesChanged();
                }
            }
        }

        /// <summary>
        /// Axial Disp
        /// </summary>
        private CBMTaskParameterValueViewModel _axialDisp;

        /// <summary>
        /// Axial Disp
        /// </summary>
        public CBMTaskParameterValueViewModel AxialDisp
        {
            get { return _axialDisp; }
            // Assigning a child here does not wire its callbacks. InitialiseParameter sets
            // ParameterType and both relays in the initialiser of every child it creates, and a
            // child assigned from outside needs the same wiring to take part in the RMS
            // calculation.
            set { Set(() => AxialDisp, ref _axialDisp, value); }
        }

        /// <summary>
        /// Axial Acce
        /// </summary>
        private CBMTaskParameterValueViewModel _axialAcce;

        /// <summary>
        /// Axial Acce
        /// </summary>
        public CBMTaskParameterValueViewModel AxialAcce
        {
            get { return _axialAcce; }
            set { Set(() => AxialAcce, ref _axialAcce, value); }
        }

        /// <summary>
        /// Axial Velocity
        /// </summary>
        private CBMTaskParameterValueViewModel _axialVelocity;

        /// <summary>
        /// Axial Velocity
        /// </summary>
        public CBMTaskParameterValueViewModel AxialVelocity
        {
            get { return _axialVelocity; }
            set { Set(() => AxialVelocity, ref _axialVelocity, value); }
        }

        /// <summary>
        /// Horizontal Disp
        /// </summary>
        private CBMTaskParameterValueViewModel _horizontalDisp;

        /// <summary>
        /// Horizontal Disp
        /// </summary>
        public CBMTaskParameterValueViewModel HorizontalDisp
        {
            get { return _horizontalDisp; }
            set { Set(() => HorizontalDisp, ref _horizontalDisp, value); }
        }

        /// <summary>
        /// Horizontal Acce
        /// </summary>
        private CBMTaskParameterValueViewModel _horizontalAcce;

        /// <summary>
        /// Horizontal Acce
        /// </summary>
        public CBMTaskParameterValueViewModel HorizontalAcce
        {
            get { return _horizontalAcce; }
            set { Set(() => HorizontalAcce, ref _horizontalAcce, value); }
        }

        /// <summary>
        /// Horizontal Velocity
        /// </summary>
        private CBMTaskParameterValueViewModel _horizontalVelocity;

        /// <summary>
        /// Horizontal Velocity
        /// </summary>
        public CBMTaskParameterValueViewModel HorizontalVelocity
        {
            get { return _horizontalVelocity; }
            set { Set(() => HorizontalVelocity, ref _horizontalVelocity, value); }
        }

        /// <summary>
        /// Vertical Disp
        /// </summary>
        private CBMTaskParameterValueViewModel _verticalDisp;

        /// <summary>
        /// Vertical Disp
        /// </summary>
        public CBMTaskParameterValueViewModel VerticalDisp
        {
            get { return _verticalDisp; }
            set { Set(() => VerticalDisp, ref _verticalDisp, value); }
        }

        /// <summary>
        /// Vertical Acce
        /// </summary>
        private CBMTaskParameterValueViewModel _verticalAcce;

        /// <summary>
        /// Vertical Acce
        /// </summary>
        public CBMTaskParameterValueViewModel VerticalAcce
        {
            get { return _verticalAcce; }
            set { Set(() => VerticalAcce, ref _verticalAcce, value); }
        }

        /// <summary>
        /// Vertical Velocity
        /// </summary>
        private CBMTaskParameterValueViewModel _verticalVelocity;

        /// <summary>
        /// Vertical Velocity
        /// </summary>
        public CBMTaskParameterValueViewModel VerticalVelocity
        {
            get { return _verticalVelocity; }
            set { Set(() => VerticalVelocity, ref _verticalVelocity, value); }
        }

        /// <summary>
        /// Rms Velocity
        /// </summary>
        private CBMTaskParameterValueViewModel _rmsVeloctiy;

        /// <summary>
        /// Rms Velocity
        /// </summary>
        public CBMTaskParameterValueViewModel RmsVelocity
        {
            get { return _rmsVeloctiy; }
            // Target of every RMS calculation. While its IsParamterChecked is false this class
            // writes its ParameterValue; while it is true the value is left as entered.
            set { Set(() => RmsVelocity, ref _rmsVeloctiy, value); }
        }

        /// <summary>
        /// Divide By Count
        /// </summary>
        private int _divideBy;

        /// <summary>
        /// Divide By Count
        /// </summary>
        public int DivideBy
        {
            get { return _divideBy; }
            // Holds the number of axes that have at least one checked reading. It is counted once
            // in InitialiseParameter and passed unchanged as the last argument of every
            // StaticMethods.CalculateRMSVelocity call; nothing here updates it when checks change
            // later.
            set { Set(() => DivideBy, ref _divideBy, value); }
        }

        /// <summary>
        /// Has Value
        /// </summary>
        private bool _hasValue;

        /// <summary>
        /// Has Value
        /// </summary>
        public bool HasValue
        {
            get { return _hasValue; }
            // Gates CalculateVelocity: while false, that method recomputes neither the RMS value
            // nor the colour. Nothing in this class sets it, so the owner decides when a point has
            // values.
            set { Set(() => HasValue, ref _hasValue, value); }
        }

        /// <summary>
        /// Vibration measurement points
        /// </summary>
        public VibrationMeasurementPoints(INavigationContext context, bool isInitialLoad = false)
            : base(context)
        {
            // Only this constructor sets _isInitialLoad. The data constructor leaves it false, so
            // children it creates for missing records receive false.
            _isInitialLoad = isInitialLoad;
            // Passing null takes the branch that builds ten blank children; no validations are
            // added on this path.
            InitialiseParameter(null);
        }

        /// <summary>
        /// Vibration measurement points
        /// </summary>
        public VibrationMeasurementPoints(INavigationContext context, List<CBMTaskParameterValue> paramters, bool isReportWorkDone, List<CBMTaskCondition> standardValues = null, decimal? frequency = null)
            : base(context)
        {
            // Stored before InitialiseParameter because every child receives the flag in its
            // constructor. It also later decides whether value changes recompute the RMS velocity.
            _isReportWorkDone = isReportWorkDone;
            // Sorting by SortOrder fixes the band order that SetThresholdColor relies on, since it
            // tests indexes 0 to 3 in turn. A null list stays null, and then colouring leaves the
            // colour unchanged.
            _standardValues = standardValues?.OrderBy(x => x.SortOrder).ToList();
            // May be null; the displacement and acceleration conversions then do nothing until
            // SetFrequencyAndCalculateVelocity supplies a value.
            _frequency = frequency;
            InitialiseParameter(paramters);
            // Only this constructor adds validations; the other two leave the section fields
            // unvalidated.
            CreateValidations();
        }

        /// <summary>
        /// Vibration measurement points
        /// </summary>
        public VibrationMeasurementPoints()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            //Set these properties if needed to build in blend
            if (IsInDesignMode)
            {

            }
        }

        /// <summary>
        /// Raise Parameter value changed
        /// </summary>
        private void RaiseParamterCheckedValuesChanged()
        {
            //Check if the action is registered
            if (ParamterCheckedValuesChanged != null)
            {
                // Relays a child's checked-state change or a section edit without recalculating
                // anything, so checking a reading does not by itself update the RMS value or
                // DivideBy.
                ParamterCheckedValuesChanged();
            }
        }

        /// <summary>
        /// Raise Parameter value changed
        /// </summary>
        /// <param name="cjpId"></param>
        private void RaiseParameterValuesChanged(string cjpId)
        {
            // Recomputes only in report-work-done mode, for a non-blank id that is not the RMS
            // parameter's own key, and while the RMS child exists and is not checked. Excluding
            // the RMS key means that writing RmsVelocity.ParameterValue never starts another
            // calculation through this relay.
            if(_isReportWorkDone && !string.IsNullOrWhiteSpace(cjpId) && cjpId != EnumsHelper.GetKeyValue(VibrationAnalysisParameters.RMSVelocity) && RmsVelocity != null && RmsVelocity.IsParamterChecked == false)
            {
                CalculateRMSVelocity(cjpId);
            }
            //Check if the action is registered
            if (ParamterValuesChanged != null)
            {
                // The outer callback fires after any recalculation, so a listener sees the updated
                // RMS value; it also fires when nothing was recalculated.
                ParamterValuesChanged();
            }
        }

        /// <summary>
        /// Calculate RMS Velocity
        /// </summary>
        /// <param name="cjpId"></param>
        private void CalculateRMSVelocity(string cjpId)
        {
            // Dispatches on the changed parameter's key. Displacement and acceleration branches
            // need a frequency; without one, no later key test matches either, and nothing
            // changes.
            if (cjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.AxialDisplacement) && _frequency.HasValue)
            {
                // A derived velocity is computed only while this axis's own velocity reading is
                // not checked.
                if (AxialVelocity != null && AxialVelocity.IsParamterChecked == false)
                {
                    // Convert.ToDecimal turns a null displacement into 0, so clearing the
                    // displacement caches a velocity derived from 0 rather than clearing the
                    // cache.
                    _axialVelocityValue = StaticMethods.CalculateVelocityFromDisplacement(Convert.ToDecimal(AxialDisp.ParameterValue), Convert.ToDecimal(_frequency));
                    // All three axes come from the cached fields here, each 0 when not yet
                    // derived; entered velocities are not read in this branch. Example: axial
                    // derived 2, horizontal cache null and vertical cache 4 give inputs 2, 0 and
                    // 4, with DivideBy last.
                    RmsVelocity.ParameterValue = StaticMethods.CalculateRMSVelocity(Convert.ToDecimal(_axialVelocityValue), Convert.ToDecimal(_horizontalVelocityValue), Convert.ToDecimal(_verticalVelocityValue), _divideBy);
                }
            }
            else if (cjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.AxialAcceleration) && _frequency.HasValue)
            {
                if (AxialVelocity != null && AxialVelocity.IsParamterChecked == false)
                {
                    // Works like the displacement branch but converts from acceleration; whichever
                    // of the two changed last sets _axialVelocityValue.
                    _axialVelocityValue = StaticMethods.CalculateVelocityFromAcceleration(Convert.ToDecimal(AxialAcce.ParameterValue), Convert.ToDecimal(_frequency));
                    RmsVelocity.ParameterValue = StaticMethods.CalculateRMSVelocity(Convert.ToDecimal(_axialVelocityValue), Convert.ToDecimal(_horizontalVelocityValue), Convert.ToDecimal(_verticalVelocityValue), _divideBy);
                }
            }
            else if (cjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.AxialVelocity))
            {
                // A change to an entered velocity needs no frequency. Each axis uses its entered
                // velocity when present and otherwise its cached value, which counts as 0 when
                // null. Example: axial entered 3, horizontal entered null with cache 1.5, and
                // vertical both null give inputs 3, 1.5 and 0.
                RmsVelocity.ParameterValue = StaticMethods.CalculateRMSVelocity(AxialVelocity.ParameterValue ?? Convert.ToDecimal(_axialVelocityValue), HorizontalVelocity.ParameterValue ?? Convert.ToDecimal(_horizontalVelocityValue), VerticalVelocity.ParameterValue ?? Convert.ToDecimal(_verticalVelocityValue), _divideBy);
            }
            else if (cjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.HorizontalDisplacement) && _frequency.HasValue)
            {
                if (HorizontalVelocity != null && HorizontalVelocity.IsParamterChecked == false)
                {
                    // Horizontal counterpart of the axial displacement branch, writing
                    // _horizontalVelocityValue.
                    _horizontalVelocityValue = StaticMethods.CalculateVelocityFromDisplacement(Convert.ToDecimal(HorizontalDisp.ParameterValue), Convert.ToDecimal(_frequency));
                    RmsVelocity.ParameterValue = StaticMethods.CalculateRMSVelocity(Convert.ToDecimal(_axialVelocityValue), Convert.ToDecimal(_horizontalVelocityValue), Convert.ToDecimal(_verticalVelocityValue), _divideBy);
                }
            }
            else if (cjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.HorizontalAcceleration) && _frequency.HasValue)
            {
                if (HorizontalVelocity != null && HorizontalVelocity.IsParamterChecked == false)
                {
                    // Horizontal acceleration conversion; it overwrites any velocity previously
                    // derived from horizontal displacement.
                    _horizontalVelocityValue = StaticMethods.CalculateVelocityFromAcceleration(Convert.ToDecimal(HorizontalAcce.ParameterValue), Convert.ToDecimal(_frequency));
                    RmsVelocity.ParameterValue = StaticMethods.CalculateRMSVelocity(Convert.ToDecimal(_axialVelocityValue), Convert.ToDecimal(_horizontalVelocityValue), Convert.ToDecimal(_verticalVelocityValue), _divideBy);
                }
            }
            else if (cjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.HorizontalVelocity))
            {
                // Same as the axial velocity branch: any change to an entered velocity rebuilds
                // the RMS from all three axes.
                RmsVelocity.ParameterValue = StaticMethods.CalculateRMSVelocity(AxialVelocity.ParameterValue ?? Convert.ToDecimal(_axialVelocityValue), HorizontalVelocity.ParameterValue ?? Convert.ToDecimal(_horizontalVelocityValue), VerticalVelocity.ParameterValue ?? Convert.ToDecimal(_verticalVelocityValue), _divideBy);
            }
            else if (cjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.VerticalDisplacement) && _frequency.HasValue)
            {
                if (VerticalVelocity != null && VerticalVelocity.IsParamterChecked == false)
                {
                    // Vertical displacement conversion into _verticalVelocityValue.
                    _verticalVelocityValue = StaticMethods.CalculateVelocityFromDisplacement(Convert.ToDecimal(VerticalDisp.ParameterValue), Convert.ToDecimal(_frequency));
                    RmsVelocity.ParameterValue = StaticMethods.CalculateRMSVelocity(Convert.ToDecimal(_axialVelocityValue), Convert.ToDecimal(_horizontalVelocityValue), Convert.ToDecimal(_verticalVelocityValue), _divideBy);
                }
            }
            else if (cjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.VerticalAcceleration) && _frequency.HasValue)
            {
                if (VerticalVelocity != null && VerticalVelocity.IsParamterChecked == false)
                {
                    // Vertical acceleration conversion, with the same overwrite rule as the other
                    // axes.
                    _verticalVelocityValue = StaticMethods.CalculateVelocityFromAcceleration(Convert.ToDecimal(VerticalAcce.ParameterValue), Convert.ToDecimal(_frequency));
                    RmsVelocity.ParameterValue = StaticMethods.CalculateRMSVelocity(Convert.ToDecimal(_axialVelocityValue), Convert.ToDecimal(_horizontalVelocityValue), Convert.ToDecimal(_verticalVelocityValue), _divideBy);
                }
            }
            else if (cjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.VerticalVelocity))
            {
                // Last branch; a key that matches none of the nine leaves the RMS value as it was.
                RmsVelocity.ParameterValue = StaticMethods.CalculateRMSVelocity(AxialVelocity.ParameterValue ?? Convert.ToDecimal(_axialVelocityValue), HorizontalVelocity.ParameterValue ?? Convert.ToDecimal(_horizontalVelocityValue), VerticalVelocity.ParameterValue ?? Convert.ToDecimal(_verticalVelocityValue), _divideBy);
            }
        }

        /// <summary>
        /// Set Frequency And Calculate Velocity
        /// </summary>
        /// <param name="frequency"></param>
        public void SetFrequencyAndCalculateVelocity(decimal? frequency)
        {
            // Stores the new frequency, including null, before recalculating, so a null frequency
            // clears a derived RMS value in CalculateVelocity.
            _frequency = frequency;
            // Recalculation still depends on HasValue; while it is false the frequency is stored
            // but nothing is recomputed.
            CalculateVelocity();
        }

        /// <summary>
        /// Calculate Velocity
        /// </summary>
        public void CalculateVelocity()
        {
            // Recalculates over all axes, unlike the per-key update in CalculateRMSVelocity, and
            // runs whether or not report-work-done mode is on.
            if(HasValue == true)
            {
                if (_frequency == null)
                {
                    // Without a frequency, an unchecked RMS value is cleared only if some derived
                    // velocity was cached earlier, so an RMS built only from entered velocities
                    // stays. The cached fields keep their values.
                    if(RmsVelocity.IsParamterChecked == false && (_axialVelocityValue != null || _horizontalVelocityValue != null || _verticalVelocityValue != null))
                    {
                        RmsVelocity.ParameterValue = null;
                    }
                }
                else if (RmsVelocity.IsParamterChecked == false)
                {
                    // For each axis, an unchecked velocity is derived from the checked
                    // displacement or acceleration; otherwise the RMS is rebuilt from
                    // entered-or-cached velocities. Every axis may write
                    // RmsVelocity.ParameterValue, so the value left is the one from the last axis
                    // that wrote.
                    if (AxialVelocity != null && AxialVelocity.IsParamterChecked == false)
                    {
                        // Displacement is used only when it is checked and non-null. An axis with
                        // neither source checked keeps its earlier cached velocity.
                        if (AxialDisp != null && AxialDisp.IsParamterChecked && AxialDisp.ParameterValue != null)
                        {
                            _axialVelocityValue = StaticMethods.CalculateVelocityFromDisplacement(Convert.ToDecimal(AxialDisp.ParameterValue), Convert.ToDecimal(_frequency));
                            RmsVelocity.ParameterValue = StaticMethods.CalculateRMSVelocity(Convert.ToDecimal(_axialVelocityValue), Convert.ToDecimal(_horizontalVelocityValue), Convert.ToDecimal(_verticalVelocityValue), _divideBy);
                        }
                        // Runs after the displacement step, so when both are checked and filled
                        // the acceleration result replaces the displacement one. Example:
                        // displacement yields 2 and acceleration yields 2.5, so the cache ends at
                        // 2.5.
                        if (AxialAcce != null && AxialAcce.IsParamterChecked && AxialAcce.ParameterValue != null)
                        {
                            _axialVelocityValue = StaticMethods.CalculateVelocityFromAcceleration(Convert.ToDecimal(AxialAcce.ParameterValue), Convert.ToDecimal(_frequency));
                            RmsVelocity.ParameterValue = StaticMethods.CalculateRMSVelocity(Convert.ToDecimal(_axialVelocityValue), Convert.ToDecimal(_horizontalVelocityValue), Convert.ToDecimal(_verticalVelocityValue), _divideBy);
                        }
                    }
                    else
                    {
                        // With the axial velocity checked, its entered value takes precedence over
                        // the cache for this axis.
                        RmsVelocity.ParameterValue = StaticMethods.CalculateRMSVelocity(AxialVelocity.ParameterValue ?? Convert.ToDecimal(_axialVelocityValue), HorizontalVelocity.ParameterValue ?? Convert.ToDecimal(_horizontalVelocityValue), VerticalVelocity.ParameterValue ?? Convert.ToDecimal(_verticalVelocityValue), _divideBy);
                    }
                    // The horizontal axis repeats the same steps and already reads the axial cache
                    // updated above.
                    if (HorizontalVelocity != null && HorizontalVelocity.IsParamterChecked == false)
                    {
                        if (HorizontalDisp != null && HorizontalDisp.IsParamterChecked && HorizontalDisp.ParameterValue != null)
                        {
                            _horizontalVelocityValue = StaticMethods.CalculateVelocityFromDisplacement(Convert.ToDecimal(HorizontalDisp.ParameterValue), Convert.ToDecimal(_frequency));
                            RmsVelocity.ParameterValue = StaticMethods.CalculateRMSVelocity(Convert.ToDecimal(_axialVelocityValue), Convert.ToDecimal(_horizontalVelocityValue), Convert.ToDecimal(_verticalVelocityValue), _divideBy);
                        }
                        // Acceleration again takes precedence over displacement for the horizontal
                        // cache.
                        if (HorizontalAcce != null && HorizontalAcce.IsParamterChecked && HorizontalAcce.ParameterValue != null)
                        {
                            _horizontalVelocityValue = StaticMethods.CalculateVelocityFromAcceleration(Convert.ToDecimal(HorizontalAcce.ParameterValue), Convert.ToDecimal(_frequency));
                            RmsVelocity.ParameterValue = StaticMethods.CalculateRMSVelocity(Convert.ToDecimal(_axialVelocityValue), Convert.ToDecimal(_horizontalVelocityValue), Convert.ToDecimal(_verticalVelocityValue), _divideBy);
                        }
                    }
                    else
                    {
                        // With the horizontal velocity checked, entered values are used where
                        // present and cached values elsewhere.
                        RmsVelocity.ParameterValue = StaticMethods.CalculateRMSVelocity(AxialVelocity.ParameterValue ?? Convert.ToDecimal(_axialVelocityValue), HorizontalVelocity.ParameterValue ?? Convert.ToDecimal(_horizontalVelocityValue), VerticalVelocity.ParameterValue ?? Convert.ToDecimal(_verticalVelocityValue), _divideBy);
                    }
                    // The vertical axis runs last, so whenever it writes, its RMS includes the
                    // caches updated for the other two axes.
                    if (VerticalVelocity != null && VerticalVelocity.IsParamterChecked == false)
                    {
                        if (VerticalDisp != null && VerticalDisp.IsParamterChecked && VerticalDisp.ParameterValue != null)
                        {
                            _verticalVelocityValue = StaticMethods.CalculateVelocityFromDisplacement(Convert.ToDecimal(VerticalDisp.ParameterValue), Convert.ToDecimal(_frequency));
                            RmsVelocity.ParameterValue = StaticMethods.CalculateRMSVelocity(Convert.ToDecimal(_axialVelocityValue), Convert.ToDecimal(_horizontalVelocityValue), Convert.ToDecimal(_verticalVelocityValue), _divideBy);
                        }
                        // Acceleration takes precedence for the vertical cache as well.
                        if (VerticalAcce != null && VerticalAcce.IsParamterChecked && VerticalAcce.ParameterValue != null)
                        {
                            _verticalVelocityValue = StaticMethods.CalculateVelocityFromAcceleration(Convert.ToDecimal(VerticalAcce.ParameterValue), Convert.ToDecimal(_frequency));
                            RmsVelocity.ParameterValue = StaticMethods.CalculateRMSVelocity(Convert.ToDecimal(_axialVelocityValue), Convert.ToDecimal(_horizontalVelocityValue), Convert.ToDecimal(_verticalVelocityValue), _divideBy);
                        }
                    }
                    else
                    {
                        // With the vertical velocity checked, entered values again override the
                        // caches.
                        RmsVelocity.ParameterValue = StaticMethods.CalculateRMSVelocity(AxialVelocity.ParameterValue ?? Convert.ToDecimal(_axialVelocityValue), HorizontalVelocity.ParameterValue ?? Convert.ToDecimal(_horizontalVelocityValue), VerticalVelocity.ParameterValue ?? Convert.ToDecimal(_verticalVelocityValue), _divideBy);
                    }
                }
                // The colour is refreshed whenever HasValue is true, even when the RMS was checked
                // and therefore not recomputed.
                SetThresholdColor();
            }
        }

        /// <summary>
        /// Set Threshold Color
        /// </summary>
        public void SetThresholdColor()
        {
            // With no RMS value the colour is cleared; with a value it is matched against the
            // condition bands.
            if (RmsVelocity != null && RmsVelocity.ParameterValue != null)
            {
                // A null or empty band list leaves the current colour untouched. Otherwise indexes
                // 0 to 3 are read in turn, so values falling past the first bands need at least
                // four conditions in the list.
                if (_standardValues != null && _standardValues.Any())
                {
                    // Bands are tested in SortOrder order with both limits inclusive. A value
                    // equal to one band's ToValue and the next band's FromValue therefore takes
                    // the earlier band.
                    if (RmsVelocity.ParameterValue.Value >= _standardValues[0].FromValue && RmsVelocity.ParameterValue.Value <= _standardValues[0].ToValue)
                    {
                        RmsVelocity.VelocityVibrationColour = _standardValues[0].ConditionColor;
                    }
                    else if (RmsVelocity.ParameterValue.Value >= _standardValues[1].FromValue && RmsVelocity.ParameterValue.Value <= _standardValues[1].ToValue)
                    {
                        RmsVelocity.VelocityVibrationColour = _standardValues[1].ConditionColor;
                    }
                    else if (RmsVelocity.ParameterValue.Value >= _standardValues[2].FromValue && RmsVelocity.ParameterValue.Value <= _standardValues[2].ToValue)
                    {
                        RmsVelocity.VelocityVibrationColour = _standardValues[2].ConditionColor;
                    }
                    else if (RmsVelocity.ParameterValue.Value >= _standardValues[3].FromValue && RmsVelocity.ParameterValue.Value <= _standardValues[3].ToValue)
                    {
                        // The fourth band matches its own range and also catches everything
                        // outside all four bands. Example: with bands 0–1, 1–3, 3–6 and 6–10, a
                        // value of 12 or a negative value gets the fourth band's colour.
                        RmsVelocity.VelocityVibrationColour = _standardValues[3].ConditionColor;
                    }
                    else
                    {
                        RmsVelocity.VelocityVibrationColour = _standardValues[3].ConditionColor;
                    }
                }
            }
            else
            {
                // Clearing the colour keeps an earlier band colour from showing once the RMS value
                // is gone.
                RmsVelocity.VelocityVibrationColour = null;
            }
        }

        /// <summary>
        /// Initialise Parameter
        /// </summary>
        /// <param name="parameters"></param>
        private void InitialiseParameter(List<CBMTaskParameterValue> parameters)
        {
            // A null or empty list builds blank children for all ten parameters, as on the
            // parameterless path.
            if (parameters != null && parameters.Any())
            {
                // Section number, section name and the primary-key flag all come from the first
                // record; the section fields of other records are not read.
                _sectionNo = parameters.FirstOrDefault().SectionNumber;
                _sectionName = parameters.FirstOrDefault().Section;
                HasPrimaryKeyId = !string.IsNullOrWhiteSpace(parameters.FirstOrDefault().CtvId);
                // The backing fields were written directly so the section setters do not fire
                // their callback during loading; these two calls notify bindings instead.
                RaisePropertyChanged(() => SectionNo);
                RaisePropertyChanged(() => SectionName);

                // Reset before counting, with at most one increment per axis below.
                DivideBy = 0;
                // Each parameter is found by comparing CjpId with the enum's key value. With
                // duplicate ids the first record wins, and a missing parameter gets a blank child
                // built with _isInitialLoad.
                if (parameters.FirstOrDefault(x => x.CjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.AxialDisplacement)) != null)
                {
                    // Every child receives its ParameterType and both relays in the initialiser,
                    // which is how its value and checked changes reach this class.
                    AxialDisp = new CBMTaskParameterValueViewModel(NavigationContext, parameters.FirstOrDefault(x => x.CjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.AxialDisplacement)), _isReportWorkDone) { ParameterType = VibrationAnalysisParameters.AxialDisplacement, ParamterCheckedValuesChanged = RaiseParamterCheckedValuesChanged, ParamterValuesChanged = RaiseParameterValuesChanged };
                }
                else
                {
                    AxialDisp = new CBMTaskParameterValueViewModel(NavigationContext, _isInitialLoad, _isReportWorkDone) { ParameterType = VibrationAnalysisParameters.AxialDisplacement, ParamterCheckedValuesChanged = RaiseParamterCheckedValuesChanged, ParamterValuesChanged = RaiseParameterValuesChanged };
                }
                if (parameters.FirstOrDefault(x => x.CjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.AxialAcceleration)) != null)
                {
                    AxialAcce = new CBMTaskParameterValueViewModel(NavigationContext, parameters.FirstOrDefault(x => x.CjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.AxialAcceleration)), _isReportWorkDone) { ParameterType = VibrationAnalysisParameters.AxialAcceleration, ParamterCheckedValuesChanged = RaiseParamterCheckedValuesChanged, ParamterValuesChanged = RaiseParameterValuesChanged };
                }
                else
                {
                    AxialAcce = new CBMTaskParameterValueViewModel(NavigationContext, _isInitialLoad, _isReportWorkDone) { ParameterType = VibrationAnalysisParameters.AxialAcceleration, ParamterCheckedValuesChanged = RaiseParamterCheckedValuesChanged, ParamterValuesChanged = RaiseParameterValuesChanged };
                }
                if (parameters.FirstOrDefault(x => x.CjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.AxialVelocity)) != null)
                {
                    AxialVelocity = new CBMTaskParameterValueViewModel(NavigationContext, parameters.FirstOrDefault(x => x.CjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.AxialVelocity)), _isReportWorkDone) { ParameterType = VibrationAnalysisParameters.AxialVelocity, ParamterCheckedValuesChanged = RaiseParamterCheckedValuesChanged, ParamterValuesChanged = RaiseParameterValuesChanged };
                }
                else
                {
                    AxialVelocity = new CBMTaskParameterValueViewModel(NavigationContext, _isInitialLoad, _isReportWorkDone) { ParameterType = VibrationAnalysisParameters.AxialVelocity, ParamterCheckedValuesChanged = RaiseParamterCheckedValuesChanged, ParamterValuesChanged = RaiseParameterValuesChanged };
                }
                // The axis counts once if any of its three readings is checked, whatever their
                // values. Example: axial displacement and acceleration checked, nothing horizontal
                // and vertical velocity checked leave DivideBy at 2.
                if ((AxialDisp != null && AxialDisp.IsParamterChecked) || (AxialAcce != null && AxialAcce.IsParamterChecked) || (AxialVelocity != null && AxialVelocity.IsParamterChecked))
                {
                    DivideBy++;
                }
                if (parameters.FirstOrDefault(x => x.CjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.HorizontalDisplacement)) != null)
                {
                    HorizontalDisp = new CBMTaskParameterValueViewModel(NavigationContext, parameters.FirstOrDefault(x => x.CjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.HorizontalDisplacement)), _isReportWorkDone) { ParameterType = VibrationAnalysisParameters.HorizontalDisplacement, ParamterCheckedValuesChanged = RaiseParamterCheckedValuesChanged, ParamterValuesChanged = RaiseParameterValuesChanged };
                }
                else
                {
                    HorizontalDisp = new CBMTaskParameterValueViewModel(NavigationContext, _isInitialLoad, _isReportWorkDone) { ParameterType = VibrationAnalysisParameters.HorizontalDisplacement, ParamterCheckedValuesChanged = RaiseParamterCheckedValuesChanged, ParamterValuesChanged = RaiseParameterValuesChanged };
                }
                if (parameters.FirstOrDefault(x => x.CjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.HorizontalAcceleration)) != null)
                {
                    HorizontalAcce = new CBMTaskParameterValueViewModel(NavigationContext, parameters.FirstOrDefault(x => x.CjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.HorizontalAcceleration)), _isReportWorkDone) { ParameterType = VibrationAnalysisParameters.HorizontalAcceleration, ParamterCheckedValuesChanged = RaiseParamterCheckedValuesChanged, ParamterValuesChanged = RaiseParameterValuesChanged };
                }
                else
                {
                    HorizontalAcce = new CBMTaskParameterValueViewModel(NavigationContext, _isInitialLoad, _isReportWorkDone) { ParameterType = VibrationAnalysisParameters.HorizontalAcceleration, ParamterCheckedValuesChanged = RaiseParamterCheckedValuesChanged, ParamterValuesChanged = RaiseParameterValuesChanged };
                }
                if (parameters.FirstOrDefault(x => x.CjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.HorizontalVelocity)) != null)
                {
                    HorizontalVelocity = new CBMTaskParameterValueViewModel(NavigationContext, parameters.FirstOrDefault(x => x.CjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.HorizontalVelocity)), _isReportWorkDone) { ParameterType = VibrationAnalysisParameters.HorizontalVelocity, ParamterCheckedValuesChanged = RaiseParamterCheckedValuesChanged, ParamterValuesChanged = RaiseParameterValuesChanged };
                }
                else
                {
                    HorizontalVelocity = new CBMTaskParameterValueViewModel(NavigationContext, _isInitialLoad, _isReportWorkDone) { ParameterType = VibrationAnalysisParameters.HorizontalVelocity, ParamterCheckedValuesChanged = RaiseParamterCheckedValuesChanged, ParamterValuesChanged = RaiseParameterValuesChanged };
                }
                // The horizontal axis adds at most one more to DivideBy.
                if ((HorizontalDisp != null && HorizontalDisp.IsParamterChecked) || (HorizontalAcce != null && HorizontalAcce.IsParamterChecked) || (AxialVelocity != null && HorizontalVelocity.IsParamterChecked))
                {
                    DivideBy++;
                }
                if (parameters.FirstOrDefault(x => x.CjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.VerticalDisplacement)) != null)
                {
                    VerticalDisp = new CBMTaskParameterValueViewModel(NavigationContext, parameters.FirstOrDefault(x => x.CjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.VerticalDisplacement)), _isReportWorkDone) { ParameterType = VibrationAnalysisParameters.VerticalDisplacement, ParamterCheckedValuesChanged = RaiseParamterCheckedValuesChanged, ParamterValuesChanged = RaiseParameterValuesChanged };
                }
                else
                {
                    VerticalDisp = new CBMTaskParameterValueViewModel(NavigationContext, _isInitialLoad, _isReportWorkDone) { ParameterType = VibrationAnalysisParameters.VerticalDisplacement, ParamterCheckedValuesChanged = RaiseParamterCheckedValuesChanged, ParamterValuesChanged = RaiseParameterValuesChanged };
                }
                if (parameters.FirstOrDefault(x => x.CjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.VerticalAcceleration)) != null)
                {
                    VerticalAcce = new CBMTaskParameterValueViewModel(NavigationContext, parameters.FirstOrDefault(x => x.CjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.VerticalAcceleration)), _isReportWorkDone) { ParameterType = VibrationAnalysisParameters.VerticalAcceleration, ParamterCheckedValuesChanged = RaiseParamterCheckedValuesChanged, ParamterValuesChanged = RaiseParameterValuesChanged };
                }
                else
                {
                    VerticalAcce = new CBMTaskParameterValueViewModel(NavigationContext, _isInitialLoad, _isReportWorkDone) { ParameterType = VibrationAnalysisParameters.VerticalAcceleration, ParamterCheckedValuesChanged = RaiseParamterCheckedValuesChanged, ParamterValuesChanged = RaiseParameterValuesChanged };
                }
                if (parameters.FirstOrDefault(x => x.CjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.VerticalVelocity)) != null)
                {
                    VerticalVelocity = new CBMTaskParameterValueViewModel(NavigationContext, parameters.FirstOrDefault(x => x.CjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.VerticalVelocity)), _isReportWorkDone) { ParameterType = VibrationAnalysisParameters.VerticalVelocity, ParamterCheckedValuesChanged = RaiseParamterCheckedValuesChanged, ParamterValuesChanged = RaiseParameterValuesChanged };
                }
                else
                {
                    VerticalVelocity = new CBMTaskParameterValueViewModel(NavigationContext, _isInitialLoad, _isReportWorkDone) { ParameterType = VibrationAnalysisParameters.VerticalVelocity, ParamterCheckedValuesChanged = RaiseParamterCheckedValuesChanged, ParamterValuesChanged = RaiseParameterValuesChanged };
                }
                // The vertical axis gives the third and last possible increment, so DivideBy
                // ranges from 0 to 3.
                if ((VerticalDisp != null && VerticalDisp.IsParamterChecked) || (VerticalAcce != null && VerticalAcce.IsParamterChecked) || (VerticalVelocity != null && VerticalVelocity.IsParamterChecked))
                {
                    DivideBy++;
                }
                // The RMS child is created last and never counts toward DivideBy.
                if (parameters.FirstOrDefault(x => x.CjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.RMSVelocity)) != null)
                {
                    RmsVelocity = new CBMTaskParameterValueViewModel(NavigationContext, parameters.FirstOrDefault(x => x.CjpId == EnumsHelper.GetKeyValue(VibrationAnalysisParameters.RMSVelocity)), _isReportWorkDone) { ParameterType = VibrationAnalysisParameters.RMSVelocity, ParamterCheckedValuesChanged = RaiseParamterCheckedValuesChanged, ParamterValuesChanged = RaiseParameterValuesChanged };
                }
                else
                {
                    RmsVelocity = new CBMTaskParameterValueViewModel(NavigationContext, _isInitialLoad, _isReportWorkDone) { ParameterType = VibrationAnalysisParameters.RMSVelocity, ParamterCheckedValuesChanged = RaiseParamterCheckedValuesChanged, ParamterValuesChanged = RaiseParameterValuesChanged };
                }   
            }
            else
            {
                // Builds blank children for every parameter. DivideBy stays at its default of 0,
                // and the section fields and HasPrimaryKeyId stay unset.
                AxialDisp = new CBMTaskParameterValueViewModel(NavigationContext, _isInitialLoad, _isReportWorkDone) { ParameterType = VibrationAnalysisParameters.AxialDisplacement, ParamterCheckedValuesChanged = RaiseParamterCheckedValuesChanged, ParamterValuesChanged = RaiseParameterValuesChanged };
                AxialAcce = new CBMTaskParameterValueViewModel(NavigationContext, _isInitialLoad, _isReportWorkDone) { ParameterType = VibrationAnalysisParameters.AxialAcceleration, ParamterCheckedValuesChanged = RaiseParamterCheckedValuesChanged, ParamterValuesChanged = RaiseParameterValuesChanged };
                AxialVelocity = new CBMTaskParameterValueViewModel(NavigationContext, _isInitialLoad, _isReportWorkDone) { ParameterType = VibrationAnalysisParameters.AxialVelocity, ParamterCheckedValuesChanged = RaiseParamterCheckedValuesChanged, ParamterValuesChanged = RaiseParameterValuesChanged };
                HorizontalDisp = new CBMTaskParameterValueViewModel(NavigationContext, _isInitialLoad, _isReportWorkDone) { ParameterType = VibrationAnalysisParameters.HorizontalDisplacement, ParamterCheckedValuesChanged = RaiseParamterCheckedValuesChanged, ParamterValuesChanged = RaiseParameterValuesChanged };
                HorizontalAcce = new CBMTaskParameterValueViewModel(NavigationContext, _isInitialLoad, _isReportWorkDone) { ParameterType = VibrationAnalysisParameters.HorizontalAcceleration, ParamterCheckedValuesChanged = RaiseParamterCheckedValuesChanged, ParamterValuesChanged = RaiseParameterValuesChanged };
                HorizontalVelocity = new CBMTaskParameterValueViewModel(NavigationContext, _isInitialLoad, _isReportWorkDone) { ParameterType = VibrationAnalysisParameters.HorizontalVelocity, ParamterCheckedValuesChanged = RaiseParamterCheckedValuesChanged, ParamterValuesChanged = RaiseParameterValuesChanged };
                VerticalDisp = new CBMTaskParameterValueViewModel(NavigationContext, _isInitialLoad, _isReportWorkDone) { ParameterType = VibrationAnalysisParameters.VerticalDisplacement, ParamterCheckedValuesChanged = RaiseParamterCheckedValuesChanged, ParamterValuesChanged = RaiseParameterValuesChanged };
                VerticalAcce = new CBMTaskParameterValueViewModel(NavigationContext, _isInitialLoad, _isReportWorkDone) { ParameterType = VibrationAnalysisParameters.VerticalAcceleration, ParamterCheckedValuesChanged = RaiseParamterCheckedValuesChanged, ParamterValuesChanged = RaiseParameterValuesChanged };
                VerticalVelocity = new CBMTaskParameterValueViewModel(NavigationContext, _isInitialLoad, _isReportWorkDone) { ParameterType = VibrationAnalysisParameters.VerticalVelocity, ParamterCheckedValuesChanged = RaiseParamterCheckedValuesChanged, ParamterValuesChanged = RaiseParameterValuesChanged };
                RmsVelocity = new CBMTaskParameterValueViewModel(NavigationContext, _isInitialLoad, _isReportWorkDone) { ParameterType = VibrationAnalysisParameters.RMSVelocity, ParamterCheckedValuesChanged = RaiseParamterCheckedValuesChanged, ParamterValuesChanged = RaiseParameterValuesChanged };
            }
        }

        /// <summary>
        /// Creates the Validations for the Document
        /// </summary>
        public void CreateValidations()
        {
            // Each validator returns an empty string when the field is filled. SectionName is
            // reported as the description and SectionNo as the location.
            AddPropertyValidation(() => SectionName, () => string.IsNullOrWhiteSpace(SectionName) ? "Description cannot be blank." : string.Empty);
            AddPropertyValidation(() => SectionNo, () => string.IsNullOrWhiteSpace(SectionNo) ? "Location cannot be blank." : string.Empty);
        }

        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {
            // Each child is cleaned up before its reference is dropped, and setting the property
            // through Set also notifies bindings of the null.
            if (AxialDisp != null)
            {
                AxialDisp.Cleanup();
                AxialDisp = null;
            }
            if (AxialAcce != null)
            {
                AxialAcce.Cleanup();
                AxialAcce = null;
            }
            if (AxialVelocity != null)
            {
                AxialVelocity.Cleanup();
                AxialVelocity = null;
            }
            if (HorizontalDisp != null)
            {
                HorizontalDisp.Cleanup();
                HorizontalDisp = null;
            }
            if (HorizontalAcce != null)
            {
                HorizontalAcce.Cleanup();
                HorizontalAcce = null;
            }
            if (HorizontalVelocity != null)
            {
                HorizontalVelocity.Cleanup();
                HorizontalVelocity = null;
            }
            if (VerticalDisp != null)
            {
                VerticalDisp.Cleanup();
                VerticalDisp = null;
            }
            if (VerticalAcce != null)
            {
                VerticalAcce.Cleanup();
                VerticalAcce = null;
            }
            if (VerticalVelocity != null)
            {
                VerticalVelocity.Cleanup();
                VerticalVelocity = null;
            }
            if (RmsVelocity != null)
            {
                RmsVelocity.Cleanup();
                RmsVelocity = null;
            }
            // Detaches whatever listener the owner assigned to the outer callbacks.
            if (ParamterCheckedValuesChanged != null)
            {
                ParamterCheckedValuesChanged = null;
            }
            if (ParamterValuesChanged != null)
            {
                ParamterValuesChanged = null;
            }
            // The band list is the sorted copy made by ToList in the constructor, so clearing it
            // leaves the caller's list intact.
            if(_standardValues != null)
            {
                _standardValues.Clear();
                _standardValues = null;
            }
            // Base cleanup runs last, after all state owned here has been released.
            base.Cleanup();
        }
    }
}
