/*
 * Wraps a GenericSpareDetails entity for data binding. Each entity field is exposed as a property
 * whose setter writes through to the entity, marks it dirty on a real change and raises a change
 * notification. Some setters also call partial hooks, and turning OnRented off clears the rented
 * company fields before the OnIsRentedChanged callback runs. OnInitialised captures the
 * certificate, dangerous goods and critical flags, derives the service unit flag from the
 * measurement unit and then registers the property validations, and one of those rules reads the
 * service unit flag. Validate sets the error triangle flag before the base validation runs, and
 * ExecuteSave sends the entity to the library service with IsDeleted forced to false.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using EvraTo.Contracts.Custom.SpareMaintainer;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase;

public partial class GenericSpareDetailsViewModel : BaseEntityWrapper<GenericSpareDetails>
{
    private bool _isRequisition;

    /// <summary>
    /// Public callback held by an owner of this view model and invoked through RaiseValueChanged.
    /// Cleanup sets it back to null.
    /// </summary>
    public Action? OnValueChanged;

    /// <summary>
    /// Public callback invoked after every change of OnRented. When rental is turned off, it runs
    /// only after the rented company id and name have been cleared.
    /// </summary>
    public Action? OnIsRentedChanged;

    private int _associatedBarcodesCount;

    /// <summary>
    /// Backing value for VesselStock. It lives only on the view model, so changing it never touches
    /// the entity or its dirty state.
    /// </summary>
    private int _vesselStock;

    private bool _isValidateVesselStock;

    private string _componentImageFileName;

    private bool _isUploaded;

    private string _spareType;

    private Lookup? _selectedMeasurementUnit;

    private bool _isCertificateSelected;

    private bool _isDangerousGoodsSelected;

    /// <summary>
    /// The critical flag as it was at load time. OnInitialised uses it to derive
    /// _isCriticalMandatory.
    /// </summary>
    private bool _isCriticalSelected;

    private bool _isCopied;

    private int? _quantityRequired;

    private bool _isEstimatedCostAvailable;

    /// <summary>
    /// Set once in OnInitialised to true only when the part is outside the vessel view and was
    /// loaded as critical.
    /// </summary>
    private bool _isCriticalMandatory;

    /// <summary>
    /// The maker reference rule and Validate read this field directly rather than MeasurementUnit,
    /// so whatever was last assigned through IsServiceUnitSelected decides whether a blank maker
    /// reference is allowed.
    /// </summary>
    private bool _isServiceUnitSelected;

    /// <summary>
    /// Recomputed on each call to Validate, so between calls it can lag behind edits to the maker
    /// reference.
    /// </summary>
    private bool _isErrorTraingleVisible;

    public string? VivId
    {
        // The string and number getters return null while no entity is loaded, so a binding shows
        // an empty value instead of failing.
        get => Entity?.VivId;

        set
        {
            if (Entity is not null)
            {
                // Each setter below follows the same pattern. It writes to the entity and marks it
                // dirty only when the value actually differs, but it raises PropertyChanged even
                // for an unchanged value. While Entity is null, assignments are dropped silently
                // and no notification is raised.
                if (!Equals(Entity.VivId, value))
                {
                    Entity.VivId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => VivId);
            }
        }
    }

    /// <summary>
    /// A required field: blank or whitespace-only names fail validation. OnPropertiesUpdated also
    /// re-raises this notification.
    /// </summary>
    public string? VesselInventoryName
    {
        get => Entity?.VesselInventoryName;

        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.VesselInventoryName, value))
                {
                    Entity.VesselInventoryName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => VesselInventoryName);
            }
        }
    }

    /// <summary>
    /// Blank or whitespace-only values fail validation unless the service unit flag is set. The
    /// same condition drives the error triangle in Validate.
    /// </summary>
    public string? MakerReferenceNumber
    {
        get => Entity?.MakerReferenceNumber;

        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.MakerReferenceNumber, value))
                {
                    Entity.MakerReferenceNumber = value;
                    AddConditionalIsDirty();
                    // The change hook runs only after the entity holds the new value and the dirty
                    // state has been updated.
                    OnMakerReferenceNumberChanged();
                }

                RaisePropertyChanged(() => MakerReferenceNumber);
            }
        }
    }

    public string? DrawingPosition
    {
        get => Entity?.DrawingPosition;

        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.DrawingPosition, value))
                {
                    Entity.DrawingPosition = value;
                    AddConditionalIsDirty();
                    OnDrawingPositionChanged();
                }

                RaisePropertyChanged(() => DrawingPosition);
            }
        }
    }

    public string? PlateSheetNumber
    {
        get => Entity?.PlateSheetNumber;

        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.PlateSheetNumber, value))
                {
                    Entity.PlateSheetNumber = value;
                    AddConditionalIsDirty();
                    OnPlateSheetNumberChanged();
                }

                RaisePropertyChanged(() => PlateSheetNumber);
            }
        }
    }

    public bool IsCertificateRequired
    {
        // The bool getters return false while no entity is loaded, so bindings never see a null.
        get => Entity is not null && Entity.IsCertificateRequired;

        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.IsCertificateRequired, value))
                {
                    Entity.IsCertificateRequired = value;
                    AddConditionalIsDirty();
                    OnIsCertificateRequiredChanged();
                }

                RaisePropertyChanged(() => IsCertificateRequired);
            }
        }
    }

    public string? CertificateName
    {
        get => Entity?.CertificateName;

        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.CertificateName, value))
                {
                    Entity.CertificateName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CertificateName);
            }
        }
    }

    /// <summary>
    /// While this is true, the DglId rule requires a value. When it is false, DglId is not checked
    /// at all.
    /// </summary>
    public bool IsDangerousGoods
    {
        get => Entity is not null && Entity.IsDangerousGoods;

        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.IsDangerousGoods, value))
                {
                    Entity.IsDangerousGoods = value;
                    AddConditionalIsDirty();
                    OnIsDangerousGoodsChanged();
                }

                RaisePropertyChanged(() => IsDangerousGoods);
            }
        }
    }

    public string? DangerousGoods
    {
        get => Entity?.DangerousGoods;

        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.DangerousGoods, value))
                {
                    Entity.DangerousGoods = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => DangerousGoods);
            }
        }
    }

    public string? DglId
    {
        get => Entity?.DglId;

        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.DglId, value))
                {
                    Entity.DglId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => DglId);
            }
        }
    }

    public string? Comments
    {
        get => Entity?.Comments;

        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.Comments, value))
                {
                    Entity.Comments = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => Comments);
            }
        }
    }

    /// <summary>
    /// Blank values fail validation. The setter itself leaves IsServiceUnitSelected alone, so the
    /// maker reference rule keeps following the last value assigned to that flag.
    /// </summary>
    public string? MeasurementUnit
    {
        get => Entity?.MeasurementUnit;

        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.MeasurementUnit, value))
                {
                    Entity.MeasurementUnit = value;
                    AddConditionalIsDirty();
                    OnMeasurementUnitChanged();
                }

                RaisePropertyChanged(() => MeasurementUnit);
            }
        }
    }

    /// <summary>
    /// The technical minimum rule reads this live value. _isCriticalMandatory was captured at load
    /// time and does not follow later changes.
    /// </summary>
    public bool IsCritical
    {
        get => Entity is not null && Entity.IsCritical;

        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.IsCritical, value))
                {
                    Entity.IsCritical = value;
                    AddConditionalIsDirty();
                    OnIsCriticalChanged();
                }

                RaisePropertyChanged(() => IsCritical);
            }
        }
    }

    public int? RecommendedROB
    {
        get => Entity?.RecommendedROB;

        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.RecommendedROB, value))
                {
                    Entity.RecommendedROB = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => RecommendedROB);
            }
        }
    }

    public bool IsTechnicalCritical
    {
        get => Entity is not null && Entity.IsTechnicalCritical;

        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.IsTechnicalCritical, value))
                {
                    Entity.IsTechnicalCritical = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => IsTechnicalCritical);
            }
        }
    }

    /// <summary>
    /// Two rules read this value: its own rule, which applies only while IsCritical is true, and
    /// the operational minimum rule, which compares against it.
    /// </summary>
    public int? TechnicalMinimumStock
    {
        get => Entity?.TechnicalMinimumStock;

        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.TechnicalMinimumStock, value))
                {
                    Entity.TechnicalMinimumStock = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => TechnicalMinimumStock);
            }
        }
    }

    public bool IsOperationalCritical
    {
        get => Entity is not null && Entity.IsOperationalCritical;

        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.IsOperationalCritical, value))
                {
                    Entity.IsOperationalCritical = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => IsOperationalCritical);
            }
        }
    }

    /// <summary>
    /// Checked against TechnicalMinimumStock by ValidateOperationalMinimumStock, but the rule is
    /// attached to this property only.
    /// </summary>
    public int? OperationalMinimumStock
    {
        get => Entity?.OperationalMinimumStock;

        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.OperationalMinimumStock, value))
                {
                    Entity.OperationalMinimumStock = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => OperationalMinimumStock);
            }
        }
    }

    public int? MinimumReorderLevel
    {
        get => Entity?.MinimumReorderLevel;

        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.MinimumReorderLevel, value))
                {
                    Entity.MinimumReorderLevel = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => MinimumReorderLevel);
            }
        }
    }

    public int? MaximumReorderLevel
    {
        get => Entity?.MaximumReorderLevel;

        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.MaximumReorderLevel, value))
                {
                    Entity.MaximumReorderLevel = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => MaximumReorderLevel);
            }
        }
    }

    /// <summary>
    /// Whatever value is set here, ExecuteSave writes false to the entity before saving.
    /// </summary>
    public bool IsDeleted
    {
        get => Entity is not null && Entity.IsDeleted;

        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.IsDeleted, value))
                {
                    Entity.IsDeleted = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => IsDeleted);
            }
        }
    }

    public string? HarmonizedNumber
    {
        get => Entity?.HarmonizedNumber;

        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.HarmonizedNumber, value))
                {
                    Entity.HarmonizedNumber = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => HarmonizedNumber);
            }
        }
    }

    public decimal? HarmonizedWeight
    {
        get => Entity?.HarmonizedWeight;

        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.HarmonizedWeight, value))
                {
                    Entity.HarmonizedWeight = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => HarmonizedWeight);
            }
        }
    }

    public decimal? Weight
    {
        get => Entity?.Weight;

        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.Weight, value))
                {
                    Entity.Weight = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => Weight);
            }
        }
    }

    public string? WeightMeasurementUnitId
    {
        get => Entity?.WeightMeasurementUnitId;

        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.WeightMeasurementUnitId, value))
                {
                    Entity.WeightMeasurementUnitId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => WeightMeasurementUnitId);
            }
        }
    }

    public decimal? Volume
    {
        get => Entity?.Volume;

        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.Volume, value))
                {
                    Entity.Volume = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => Volume);
            }
        }
    }

    public string? VolumeMeasuementUnitId
    {
        get => Entity?.VolumeMeasuementUnitId;

        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.VolumeMeasuementUnitId, value))
                {
                    Entity.VolumeMeasuementUnitId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => VolumeMeasuementUnitId);
            }
        }
    }

    public int? ShelfLifeDuration
    {
        get => Entity?.ShelfLifeDuration;

        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.ShelfLifeDuration, value))
                {
                    Entity.ShelfLifeDuration = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ShelfLifeDuration);
            }
        }
    }

    public string? MlaIdShelfLifeDuration
    {
        get => Entity?.MlaIdShelfLifeDuration;

        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.MlaIdShelfLifeDuration, value))
                {
                    Entity.MlaIdShelfLifeDuration = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => MlaIdShelfLifeDuration);
            }
        }
    }

    public string? ShelfLifeDurationUnit
    {
        get => Entity?.ShelfLifeDurationUnit;

        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.ShelfLifeDurationUnit, value))
                {
                    Entity.ShelfLifeDurationUnit = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ShelfLifeDurationUnit);
            }
        }
    }

    public string? ParId
    {
        get => Entity?.ParId;

        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.ParId, value))
                {
                    Entity.ParId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ParId);
            }
        }
    }

    public bool TrackSerialNumber
    {
        get => Entity is not null && Entity.TrackSerialNumber;

        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.TrackSerialNumber, value))
                {
                    Entity.TrackSerialNumber = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => TrackSerialNumber);
            }
        }
    }

    public bool OnRented
    {
        get => Entity is not null && Entity.OnRented;

        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.OnRented, value))
                {
                    // For example, switching from true to false on a rented part raises
                    // RentedCompanyId and RentedCompanyName, then the OnIsRentedChanged callback,
                    // and only then the PropertyChanged event for OnRented. So the callback runs
                    // before bindings see the new OnRented value.
                    Entity.OnRented = value;
                    AddConditionalIsDirty();
                    OnOnRentedChanged();
                }

                RaisePropertyChanged(() => OnRented);
            }
        }
    }

    /// <summary>
    /// Set to null through its setter whenever OnRented becomes false. That marks the part dirty
    /// again if a company id was set.
    /// </summary>
    public string? RentedCompanyId
    {
        get => Entity?.RentedCompanyId;

        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.RentedCompanyId, value))
                {
                    Entity.RentedCompanyId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => RentedCompanyId);
            }
        }
    }

    public string? RentedCompanyName
    {
        get => Entity?.RentedCompanyName;

        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.RentedCompanyName, value))
                {
                    Entity.RentedCompanyName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => RentedCompanyName);
            }
        }
    }

    /// <summary>
    /// A required field: blank or whitespace-only values fail validation.
    /// </summary>
    public string? PartTypeId
    {
        get => Entity?.PartTypeId;

        set
        {
            if (Entity is not null)
            {
                if (!Equals(Entity.PartTypeId, value))
                {
                    Entity.PartTypeId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => PartTypeId);
            }
        }
    }

    private void OnInitialised()
    {
        // These fields keep the flag values as they were at load time. They are not updated by the
        // property setters.
        _isCertificateSelected = IsCertificateRequired;
        _isDangerousGoodsSelected = IsDangerousGoods;
        _isCriticalSelected = IsCritical;
        // The critical flag is mandatory only outside the vessel view and only when the part was
        // loaded as critical. The value is captured once here, so later changes to IsCritical do
        // not update it.
        _isCriticalMandatory = !IsVesselView && _isCriticalSelected;
        // Only the exact lowercase code "serv" counts as a service unit. Other spellings or cases
        // leave IsServiceUnitSelected false, so the maker reference is then required.
        IsServiceUnitSelected = MeasurementUnit == "serv";
        // The notification is raised without changing the value, so that bindings read the current
        // IsEstimatedCostAvailable once the entity has been set up.
        RaisePropertyChanged(() => IsEstimatedCostAvailable);
        // The validations are registered only after the snapshot fields above are set, because
        // some rules read those fields.
        CreateValidations();
    }

    private void OnOnRentedChanged()
    {
        // Turning rental off clears the company id and name through their setters. Each cleared
        // value marks the part dirty and raises its own change notification before listeners are
        // told that the rental state changed.
        if (!OnRented)
        {
            RentedCompanyId = null;
            RentedCompanyName = null;
        }

        // Listeners are notified on every change of OnRented, both on and off, and only after the
        // company fields have been cleared.
        RaiseOnIsRentedChanged();
    }

    /// <summary>
    /// The entity passed in is changed in place before the call. The cancellation token is passed
    /// to the service, and the service's response is returned to the base save logic.
    /// </summary>
    protected override async Task<UpdateResponse<GenericSpareDetails>> ExecuteSave(GenericSpareDetails entity, CancellationToken token)
    {
        // Every save writes the part as not deleted, whatever IsDeleted holds in the view model.
        entity.IsDeleted = false;
        return await VMService.DataService.PMSLibraryService.SaveGenericSpareDetail(entity, true, token);
    }

    /// <summary>
    /// For example, a maker reference of "   " with a non-service unit sets the triangle to true,
    /// and base.Validate then reports the matching property error.
    /// </summary>
    public override bool Validate()
    {
        // This must run before base.Validate so the triangle shows the same maker reference rule
        // that the property validation reports. Keep this condition in step with the
        // MakerReferenceNumber rule in CreateValidations.
        IsErrorTraingleVisible = !_isServiceUnitSelected && string.IsNullOrWhiteSpace(MakerReferenceNumber);

        return base.Validate();
    }

    /// <summary>
    /// Each rule returns an empty string when the value is valid and a message otherwise. The rules
    /// read current property values whenever they are evaluated, not when they are registered.
    /// </summary>
    private void CreateValidations()
    {
        // The technical minimum is only checked while IsCritical is true, and then both blank and
        // zero or negative values are errors. A part that is not critical may keep any value,
        // including a negative one, without an error.
        AddPropertyValidation(() => TechnicalMinimumStock, () => IsCritical ? TechnicalMinimumStock == null ? "Technical minimum cannot be blank." : TechnicalMinimumStock <= 0 ? "Technical minimum should be greater than zero." : string.Empty : string.Empty);
        // String.IsNullOrWhiteSpace treats null, empty and whitespace-only names the same, so "  "
        // fails like null does.
        AddPropertyValidation(() => VesselInventoryName, () => string.IsNullOrWhiteSpace(VesselInventoryName) ? "Part name cannot be blank." : string.Empty);
        // The maker reference may be blank only when the service unit is selected. This uses the
        // _isServiceUnitSelected field rather than MeasurementUnit, so it follows the value set in
        // OnInitialised and wherever IsServiceUnitSelected is set later.
        AddPropertyValidation(() => MakerReferenceNumber, () => _isServiceUnitSelected || !string.IsNullOrWhiteSpace(MakerReferenceNumber) ? string.Empty : "Maker reference number cannot be blank.");
        AddPropertyValidation(() => MeasurementUnit, () => string.IsNullOrWhiteSpace(MeasurementUnit) ? "Measurement unit cannot be blank." : string.Empty);
        // The dangerous goods id is required only while IsDangerousGoods is true. Clearing the
        // flag does not clear DglId.
        AddPropertyValidation(() => DglId, () => IsDangerousGoods && string.IsNullOrWhiteSpace(DglId) ? "Dangerous goods cannot be blank." : string.Empty);
        // The rule delegates to the public method, so callers can run the same check directly and
        // get the same message.
        AddPropertyValidation(() => OperationalMinimumStock, () => ValidateOperationalMinimumStock());
        // The vessel stock limit applies only while _isValidateVesselStock is set. Otherwise any
        // value passes.
        AddPropertyValidation(() => VesselStock, () => _isValidateVesselStock && VesselStock > 999999 ? "Vessel stock cannot be greater than 999,999." : string.Empty);
        // Whitespace-only part type ids are treated the same as blank ones.
        AddPropertyValidation(() => PartTypeId, () =>
        {
            if (string.IsNullOrWhiteSpace(PartTypeId))
            {
                return "Part type cannot be blank.";
            }

            return string.Empty;
        });
    }

    /// <summary>
    /// Returns an empty string when valid, in the same form as the inline rules, because it is
    /// registered as the OperationalMinimumStock rule.
    /// </summary>
    public string ValidateOperationalMinimumStock()
    {
        // A blank or zero operational minimum always passes, and so does a blank technical
        // minimum. Only a positive operational minimum below the technical minimum is an error.
        // For example, technical 5 with operational 3 fails, while operational 0, 5 or 8 passes.
        if (OperationalMinimumStock != null && OperationalMinimumStock > 0 && TechnicalMinimumStock != null && TechnicalMinimumStock > OperationalMinimumStock)
        {
            return "Operational minimum should be zero or greater than or equal to technical minimum.";
        }

        return string.Empty;
    }

    /// <summary>
    /// This re-raises notifications for fields that may have been changed on the entity directly
    /// without going through the setters.
    /// </summary>
    public void OnPropertiesUpdated()
    {
        // Only these four fields are refreshed. The notifications do not mark the entity dirty or
        // write any value.
        RaisePropertyChanged(() => VesselInventoryName);
        RaisePropertyChanged(() => PlateSheetNumber);
        RaisePropertyChanged(() => DrawingPosition);
        RaisePropertyChanged(() => MakerReferenceNumber);
    }

    private void RaiseValueChanged()
    {
        // The null check keeps the call harmless when no owner has set the callback or after
        // Cleanup has cleared it.
        if (OnValueChanged is not null)
        {
            OnValueChanged();
        }
    }

    private void RaiseOnIsRentedChanged()
    {
        // The null check keeps the call harmless when no owner has set the callback or after
        // Cleanup has cleared it.
        if (OnIsRentedChanged is not null)
        {
            OnIsRentedChanged();
        }
    }

    public override void Cleanup()
    {
        // The callbacks are cleared so that owners holding this view model no longer receive
        // notifications after cleanup.
        if (OnValueChanged != null)
        {
            OnValueChanged = null;
        }

        // Releases the selected lookup so that it is no longer referenced after cleanup.
        if (_selectedMeasurementUnit != null)
        {
            _selectedMeasurementUnit = null;
        }

        if (OnIsRentedChanged != null)
        {
            OnIsRentedChanged = null;
        }

        // The base cleanup runs last, after this class has released its own references.
        base.Cleanup();
    }
    /// <summary>
    /// Each hook is called by its setter only after a real change and only after the entity and
    /// dirty state are updated. A partial void method with no implementing declaration does nothing
    /// when called.
    /// </summary>
    partial void OnMakerReferenceNumberChanged();
    partial void OnDrawingPositionChanged();
    partial void OnPlateSheetNumberChanged();
    partial void OnIsCertificateRequiredChanged();
    partial void OnIsDangerousGoodsChanged();
    partial void OnMeasurementUnitChanged();
    partial void OnIsCriticalChanged();

        /// <summary>
        /// The setter raises a notification on every assignment, including an unchanged value, and
        /// never marks the entity dirty. Its only range rule is the conditional 999,999 limit.
        /// </summary>
        public int VesselStock
        {
            get { return _vesselStock; }
            set
            {
                _vesselStock = value;
                RaisePropertyChanged(() => VesselStock);
            }
        }

        /// <summary>
        /// Stored only on the view model. OnInitialised raises its notification once so that
        /// bindings pick up the current value.
        /// </summary>
        public bool IsEstimatedCostAvailable
        {
            get { return _isEstimatedCostAvailable; }
            set
            {
                _isEstimatedCostAvailable = value;
                RaisePropertyChanged(() => IsEstimatedCostAvailable);
            }
        }

        /// <summary>
        /// Unlike the entity-backed setters, this one raises on every assignment and does not mark
        /// the entity dirty. Its backing field decides whether a blank maker reference is allowed.
        /// </summary>
        public bool IsServiceUnitSelected
        {
            get { return _isServiceUnitSelected; }
            set
            {
                _isServiceUnitSelected = value;
                RaisePropertyChanged(() => IsServiceUnitSelected);
            }
        }

        /// <summary>
        /// Set by Validate from the maker reference and service unit state. Assigning it directly
        /// only changes what is shown until the next Validate call.
        /// </summary>
        public bool IsErrorTraingleVisible
        {
            get { return _isErrorTraingleVisible; }
            set
            {
                _isErrorTraingleVisible = value;
                RaisePropertyChanged(() => IsErrorTraingleVisible);
            }
        }
}
