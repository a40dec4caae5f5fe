/*
 * Presents one vessel's environmental and discharge record as a bindable view model. Most
 * properties read and write straight through to the wrapped Entity. The rest hold view-only state
 * or summary tiles derived from the entity. Both constructors call OnInitialised, which does four
 * things: it totals outstanding attachments, builds the SEEMP entries, and turns the entity's
 * logbook list, counts and emissions into EnvironmentLandingPageDetails tiles. All tiles share one
 * Paramters dictionary and route clicks through ActionMethod to whatever ActionCommandMethod the
 * owner has set. After construction the owner can colour the logbook tiles with
 * SetLogbookStatusColor, move the selection arrow with the two arrow-flag methods, and run the
 * commands that look up officers or navigate by VesselId. Cleanup releases the tiles, the shared
 * dictionary and the handler before the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.EnvironmentManagement;
using EvraTo.Framework.Common.Module.ViewModel.SentinelDashboard;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.EnvironmentalManagement;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;

namespace EvraTo.Framework.Common.Module.ViewModel.EnvironmentManagement
{
    public partial class VesselDischargeResponseViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.EnvironmentManager.VesselDischargeResponse>
    {
        /// <summary>
        /// Handler the owner assigns to receive tile clicks. Tiles store the ActionMethod delegate
        /// rather than this field, so assigning or replacing the handler after construction still
        /// reaches every existing tile. It is a plain public field, so assigning it raises no
        /// change notification.
        /// </summary>
        public System.Action<EnvironmentLandingPageDetails> ActionCommandMethod;
        /// <summary>
        /// Reads and writes go straight to Entity.VesselId. The value is copied into Paramters once
        /// at construction. The officer lookup and both navigation methods read it live, so a later
        /// change reaches those methods but not the dictionary entry.
        /// </summary>
        public string VesselId
        {
            get
            {
                // With no Entity the getter yields null and the setter below drops the write
                // without raising any notification, so a binding keeps showing null.
                if (Entity != null)
                {
                    return Entity.VesselId;
                }

                return default(string);
            }

            set
            {
                if (Entity != null)
                {
                    // The Changing hook receives the value by ref, so an implementation can
                    // rewrite it. The rewritten value is the one that is compared and stored.
                    OnVesselIdChanging(ref value);
                    // object.Equals on strings is ordinal and case-sensitive. Changing "abc" to
                    // "ABC" counts as a change, and null and an empty string are treated as
                    // different values.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        // The entity is marked dirty only when the stored value actually differs,
                        // so writing back the same text leaves the record clean.
                        AddConditionalIsDirty();
                        // The Changed hook runs after the new value is stored, so it sees the
                        // updated Entity.
                        OnVesselIdChanged();
                    }

                    // The notification is raised even when nothing changed, so a binding re-reads
                    // the value. This covers the case where the Changing hook rewrote the input.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        /// <summary>
        /// Same pass-through sequence as VesselId. The value is copied into Paramters at
        /// construction and into the voyage-report VesselPreview when that navigation runs. Only
        /// the latter sees later edits.
        /// </summary>
        public string VesselName
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.VesselName;
                }

                return default(string);
            }

            set
            {
                if (Entity != null)
                {
                    OnVesselNameChanging(ref value);
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                        OnVesselNameChanged();
                    }

                    RaisePropertyChanged(() => VesselName);
                }
            }
        }
        /// <summary>
        /// Pass-through to Entity.VesselDescription. It follows the same steps as VesselId:
        /// Changing hook, compare, store, mark dirty, Changed hook, then notify.
        /// </summary>
        public string VesselDescription
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.VesselDescription;
                }

                return default(string);
            }

            set
            {
                if (Entity != null)
                {
                    OnVesselDescriptionChanging(ref value);
                    if (!object.Equals(Entity.VesselDescription, value))
                    {
                        Entity.VesselDescription = value;
                        AddConditionalIsDirty();
                        OnVesselDescriptionChanged();
                    }

                    RaisePropertyChanged(() => VesselDescription);
                }
            }
        }
        /// <summary>
        /// Pass-through to Entity.VesselBuiltDate. VesselAge is computed from it during
        /// OnInitialised. Boxed DateTime equality compares ticks and ignores Kind, so a Local and a
        /// Utc value with identical ticks are treated as unchanged and nothing is written.
        /// </summary>
        public DateTime? VesselBuiltDate
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.VesselBuiltDate;
                }

                return default(DateTime?);
            }

            set
            {
                if (Entity != null)
                {
                    OnVesselBuiltDateChanging(ref value);
                    if (!object.Equals(Entity.VesselBuiltDate, value))
                    {
                        Entity.VesselBuiltDate = value;
                        AddConditionalIsDirty();
                        OnVesselBuiltDateChanged();
                    }

                    RaisePropertyChanged(() => VesselBuiltDate);
                }
            }
        }
        /// <summary>
        /// Pass-through for a nullable flag, which VesselPosition reads on every access.
        /// object.Equals treats null and false as different, so clearing a stored false to null
        /// marks the entity dirty.
        /// </summary>
        public bool? IsNextPositionAvailable
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.IsNextPositionAvailable;
                }

                return default(bool?);
            }

            set
            {
                if (Entity != null)
                {
                    OnIsNextPositionAvailableChanging(ref value);
                    if (!object.Equals(Entity.IsNextPositionAvailable, value))
                    {
                        Entity.IsNextPositionAvailable = value;
                        AddConditionalIsDirty();
                        OnIsNextPositionAvailableChanged();
                    }

                    RaisePropertyChanged(() => IsNextPositionAvailable);
                }
            }
        }
        /// <summary>
        /// Nullable integer pass-through. Two nulls compare equal, so writing null over null
        /// neither stores nor marks dirty, though the notification is still raised.
        /// </summary>
        public int? VoiRatingValue
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.VoiRatingValue;
                }

                return default(int?);
            }

            set
            {
                if (Entity != null)
                {
                    OnVoiRatingValueChanging(ref value);
                    if (!object.Equals(Entity.VoiRatingValue, value))
                    {
                        Entity.VoiRatingValue = value;
                        AddConditionalIsDirty();
                        OnVoiRatingValueChanged();
                    }

                    RaisePropertyChanged(() => VoiRatingValue);
                }
            }
        }
        /// <summary>
        /// String pass-through to Entity.VoiRatingColor. The value is stored as given, and
        /// comparison is ordinal like every string property here.
        /// </summary>
        public string VoiRatingColor
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.VoiRatingColor;
                }

                return default(string);
            }

            set
            {
                if (Entity != null)
                {
                    OnVoiRatingColorChanging(ref value);
                    if (!object.Equals(Entity.VoiRatingColor, value))
                    {
                        Entity.VoiRatingColor = value;
                        AddConditionalIsDirty();
                        OnVoiRatingColorChanged();
                    }

                    RaisePropertyChanged(() => VoiRatingColor);
                }
            }
        }
        /// <summary>
        /// Pass-through to Entity.VoiRatingId. It always notifies and marks the entity dirty only
        /// when the value changes.
        /// </summary>
        public string VoiRatingId
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.VoiRatingId;
                }

                return default(string);
            }

            set
            {
                if (Entity != null)
                {
                    OnVoiRatingIdChanging(ref value);
                    if (!object.Equals(Entity.VoiRatingId, value))
                    {
                        Entity.VoiRatingId = value;
                        AddConditionalIsDirty();
                        OnVoiRatingIdChanged();
                    }

                    RaisePropertyChanged(() => VoiRatingId);
                }
            }
        }
        /// <summary>
        /// Pass-through to Entity.VoiRatingImpact. With no Entity it reads as null and ignores
        /// writes.
        /// </summary>
        public string VoiRatingImpact
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.VoiRatingImpact;
                }

                return default(string);
            }

            set
            {
                if (Entity != null)
                {
                    OnVoiRatingImpactChanging(ref value);
                    if (!object.Equals(Entity.VoiRatingImpact, value))
                    {
                        Entity.VoiRatingImpact = value;
                        AddConditionalIsDirty();
                        OnVoiRatingImpactChanged();
                    }

                    RaisePropertyChanged(() => VoiRatingImpact);
                }
            }
        }
        /// <summary>
        /// Nullable decimal pass-through. Decimal equality ignores scale, so setting 1.00 when the
        /// entity holds 1.0 is treated as unchanged, and the stored scale stays at one decimal
        /// place.
        /// </summary>
        public decimal? RightShipValue
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.RightShipValue;
                }

                return default(decimal?);
            }

            set
            {
                if (Entity != null)
                {
                    OnRightShipValueChanging(ref value);
                    if (!object.Equals(Entity.RightShipValue, value))
                    {
                        Entity.RightShipValue = value;
                        AddConditionalIsDirty();
                        OnRightShipValueChanged();
                    }

                    RaisePropertyChanged(() => RightShipValue);
                }
            }
        }
        /// <summary>
        /// String pass-through to Entity.GHGRating.
        /// </summary>
        public string GHGRating
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.GHGRating;
                }

                return default(string);
            }

            set
            {
                if (Entity != null)
                {
                    OnGHGRatingChanging(ref value);
                    if (!object.Equals(Entity.GHGRating, value))
                    {
                        Entity.GHGRating = value;
                        AddConditionalIsDirty();
                        OnGHGRatingChanged();
                    }

                    RaisePropertyChanged(() => GHGRating);
                }
            }
        }
        /// <summary>
        /// Colour text passed through to the entity as given. No format check is made here.
        /// </summary>
        public string GHGRatingBackgroundColor
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.GHGRatingBackgroundColor;
                }

                return default(string);
            }

            set
            {
                if (Entity != null)
                {
                    OnGHGRatingBackgroundColorChanging(ref value);
                    if (!object.Equals(Entity.GHGRatingBackgroundColor, value))
                    {
                        Entity.GHGRatingBackgroundColor = value;
                        AddConditionalIsDirty();
                        OnGHGRatingBackgroundColorChanged();
                    }

                    RaisePropertyChanged(() => GHGRatingBackgroundColor);
                }
            }
        }
        /// <summary>
        /// Colour text passed through to the entity. It is compared ordinally before it is stored.
        /// </summary>
        public string GHGRatingFontColor
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.GHGRatingFontColor;
                }

                return default(string);
            }

            set
            {
                if (Entity != null)
                {
                    OnGHGRatingFontColorChanging(ref value);
                    if (!object.Equals(Entity.GHGRatingFontColor, value))
                    {
                        Entity.GHGRatingFontColor = value;
                        AddConditionalIsDirty();
                        OnGHGRatingFontColorChanged();
                    }

                    RaisePropertyChanged(() => GHGRatingFontColor);
                }
            }
        }
        /// <summary>
        /// Nullable decimal pass-through. As with RightShipValue, a value that differs only in
        /// trailing zeros is not written.
        /// </summary>
        public decimal? CIIRatingValue
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.CIIRatingValue;
                }

                return default(decimal?);
            }

            set
            {
                if (Entity != null)
                {
                    OnCIIRatingValueChanging(ref value);
                    if (!object.Equals(Entity.CIIRatingValue, value))
                    {
                        Entity.CIIRatingValue = value;
                        AddConditionalIsDirty();
                        OnCIIRatingValueChanged();
                    }

                    RaisePropertyChanged(() => CIIRatingValue);
                }
            }
        }
        /// <summary>
        /// String pass-through to Entity.CIIRatingGrade.
        /// </summary>
        public string CIIRatingGrade
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.CIIRatingGrade;
                }

                return default(string);
            }

            set
            {
                if (Entity != null)
                {
                    OnCIIRatingGradeChanging(ref value);
                    if (!object.Equals(Entity.CIIRatingGrade, value))
                    {
                        Entity.CIIRatingGrade = value;
                        AddConditionalIsDirty();
                        OnCIIRatingGradeChanged();
                    }

                    RaisePropertyChanged(() => CIIRatingGrade);
                }
            }
        }
        /// <summary>
        /// String pass-through to Entity.CIIRatingColor.
        /// </summary>
        public string CIIRatingColor
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.CIIRatingColor;
                }

                return default(string);
            }

            set
            {
                if (Entity != null)
                {
                    OnCIIRatingColorChanging(ref value);
                    if (!object.Equals(Entity.CIIRatingColor, value))
                    {
                        Entity.CIIRatingColor = value;
                        AddConditionalIsDirty();
                        OnCIIRatingColorChanged();
                    }

                    RaisePropertyChanged(() => CIIRatingColor);
                }
            }
        }
        /// <summary>
        /// Nullable decimal pass-through to Entity.CIIAttainedValue.
        /// </summary>
        public decimal? CIIAttainedValue
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.CIIAttainedValue;
                }

                return default(decimal?);
            }

            set
            {
                if (Entity != null)
                {
                    OnCIIAttainedValueChanging(ref value);
                    if (!object.Equals(Entity.CIIAttainedValue, value))
                    {
                        Entity.CIIAttainedValue = value;
                        AddConditionalIsDirty();
                        OnCIIAttainedValueChanged();
                    }

                    RaisePropertyChanged(() => CIIAttainedValue);
                }
            }
        }
        /// <summary>
        /// String pass-through to Entity.PLKIDRecordType.
        /// </summary>
        public string PLKIDRecordType
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.PLKIDRecordType;
                }

                return default(string);
            }

            set
            {
                if (Entity != null)
                {
                    OnPLKIDRecordTypeChanging(ref value);
                    if (!object.Equals(Entity.PLKIDRecordType, value))
                    {
                        Entity.PLKIDRecordType = value;
                        AddConditionalIsDirty();
                        OnPLKIDRecordTypeChanged();
                    }

                    RaisePropertyChanged(() => PLKIDRecordType);
                }
            }
        }
        /// <summary>
        /// Nullable count pass-through. OnInitialised builds no tile from the discharge counts. Its
        /// count tiles use only AdvancedNotificationCount, InadequaciesCount and the attachment
        /// total.
        /// </summary>
        public int? GarbageDischargeCount
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.GarbageDischargeCount;
                }

                return default(int?);
            }

            set
            {
                if (Entity != null)
                {
                    OnGarbageDischargeCountChanging(ref value);
                    if (!object.Equals(Entity.GarbageDischargeCount, value))
                    {
                        Entity.GarbageDischargeCount = value;
                        AddConditionalIsDirty();
                        OnGarbageDischargeCountChanged();
                    }

                    RaisePropertyChanged(() => GarbageDischargeCount);
                }
            }
        }
        /// <summary>
        /// Nullable count pass-through to Entity.SewageDischargeCount.
        /// </summary>
        public int? SewageDischargeCount
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.SewageDischargeCount;
                }

                return default(int?);
            }

            set
            {
                if (Entity != null)
                {
                    OnSewageDischargeCountChanging(ref value);
                    if (!object.Equals(Entity.SewageDischargeCount, value))
                    {
                        Entity.SewageDischargeCount = value;
                        AddConditionalIsDirty();
                        OnSewageDischargeCountChanged();
                    }

                    RaisePropertyChanged(() => SewageDischargeCount);
                }
            }
        }
        /// <summary>
        /// Nullable count pass-through to Entity.CargoDischargeCount.
        /// </summary>
        public int? CargoDischargeCount
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.CargoDischargeCount;
                }

                return default(int?);
            }

            set
            {
                if (Entity != null)
                {
                    OnCargoDischargeCountChanging(ref value);
                    if (!object.Equals(Entity.CargoDischargeCount, value))
                    {
                        Entity.CargoDischargeCount = value;
                        AddConditionalIsDirty();
                        OnCargoDischargeCountChanged();
                    }

                    RaisePropertyChanged(() => CargoDischargeCount);
                }
            }
        }
        /// <summary>
        /// Nullable count pass-through to Entity.SludgeDischargeCount.
        /// </summary>
        public int? SludgeDischargeCount
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.SludgeDischargeCount;
                }

                return default(int?);
            }

            set
            {
                if (Entity != null)
                {
                    OnSludgeDischargeCountChanging(ref value);
                    if (!object.Equals(Entity.SludgeDischargeCount, value))
                    {
                        Entity.SludgeDischargeCount = value;
                        AddConditionalIsDirty();
                        OnSludgeDischargeCountChanged();
                    }

                    RaisePropertyChanged(() => SludgeDischargeCount);
                }
            }
        }
        /// <summary>
        /// Nullable count pass-through to Entity.OilyDischargeCount.
        /// </summary>
        public int? OilyDischargeCount
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.OilyDischargeCount;
                }

                return default(int?);
            }

            set
            {
                if (Entity != null)
                {
                    OnOilyDischargeCountChanging(ref value);
                    if (!object.Equals(Entity.OilyDischargeCount, value))
                    {
                        Entity.OilyDischargeCount = value;
                        AddConditionalIsDirty();
                        OnOilyDischargeCountChanged();
                    }

                    RaisePropertyChanged(() => OilyDischargeCount);
                }
            }
        }
        /// <summary>
        /// Nullable count pass-through to Entity.OzoneWasteDischargeCount.
        /// </summary>
        public int? OzoneWasteDischargeCount
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.OzoneWasteDischargeCount;
                }

                return default(int?);
            }

            set
            {
                if (Entity != null)
                {
                    OnOzoneWasteDischargeCountChanging(ref value);
                    if (!object.Equals(Entity.OzoneWasteDischargeCount, value))
                    {
                        Entity.OzoneWasteDischargeCount = value;
                        AddConditionalIsDirty();
                        OnOzoneWasteDischargeCountChanged();
                    }

                    RaisePropertyChanged(() => OzoneWasteDischargeCount);
                }
            }
        }
        /// <summary>
        /// Non-nullable decimal, so with no Entity it reads as 0, which cannot be told apart from a
        /// real zero. OnInitialised copies it once into the EEOICons tile as a double rounded to
        /// four places.
        /// </summary>
        public decimal EEOI
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.EEOI;
                }

                return default(decimal);
            }

            set
            {
                if (Entity != null)
                {
                    OnEEOIChanging(ref value);
                    if (!object.Equals(Entity.EEOI, value))
                    {
                        Entity.EEOI = value;
                        AddConditionalIsDirty();
                        OnEEOIChanged();
                    }

                    RaisePropertyChanged(() => EEOI);
                }
            }
        }
        /// <summary>
        /// Float pass-through. OnInitialised widens it to double for the CO2 tile. Widening exposes
        /// float error: 0.1f becomes 0.100000001490116, which the four-place rounding brings back
        /// to 0.1.
        /// </summary>
        public float CoEmission
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.CoEmission;
                }

                return default(float);
            }

            set
            {
                if (Entity != null)
                {
                    OnCoEmissionChanging(ref value);
                    if (!object.Equals(Entity.CoEmission, value))
                    {
                        Entity.CoEmission = value;
                        AddConditionalIsDirty();
                        OnCoEmissionChanged();
                    }

                    RaisePropertyChanged(() => CoEmission);
                }
            }
        }
        /// <summary>
        /// Float pass-through that feeds the NOx tile once at construction. With no Entity it reads
        /// as 0.
        /// </summary>
        public float NoEmission
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.NoEmission;
                }

                return default(float);
            }

            set
            {
                if (Entity != null)
                {
                    OnNoEmissionChanging(ref value);
                    if (!object.Equals(Entity.NoEmission, value))
                    {
                        Entity.NoEmission = value;
                        AddConditionalIsDirty();
                        OnNoEmissionChanged();
                    }

                    RaisePropertyChanged(() => NoEmission);
                }
            }
        }
        /// <summary>
        /// Float pass-through that feeds the SOx tile once at construction.
        /// </summary>
        public float SoEmission
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.SoEmission;
                }

                return default(float);
            }

            set
            {
                if (Entity != null)
                {
                    OnSoEmissionChanging(ref value);
                    if (!object.Equals(Entity.SoEmission, value))
                    {
                        Entity.SoEmission = value;
                        AddConditionalIsDirty();
                        OnSoEmissionChanged();
                    }

                    RaisePropertyChanged(() => SoEmission);
                }
            }
        }
        /// <summary>
        /// Float pass-through that feeds the PM tile once at construction.
        /// </summary>
        public float PMEmission
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.PMEmission;
                }

                return default(float);
            }

            set
            {
                if (Entity != null)
                {
                    OnPMEmissionChanging(ref value);
                    if (!object.Equals(Entity.PMEmission, value))
                    {
                        Entity.PMEmission = value;
                        AddConditionalIsDirty();
                        OnPMEmissionChanged();
                    }

                    RaisePropertyChanged(() => PMEmission);
                }
            }
        }
        /// <summary>
        /// Integer pass-through. OnInitialised copies it into the AdvancesNotification tile, where
        /// it reads 0 when there is no Entity.
        /// </summary>
        public int AdvancedNotificationCount
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.AdvancedNotificationCount;
                }

                return default(int);
            }

            set
            {
                if (Entity != null)
                {
                    OnAdvancedNotificationCountChanging(ref value);
                    if (!object.Equals(Entity.AdvancedNotificationCount, value))
                    {
                        Entity.AdvancedNotificationCount = value;
                        AddConditionalIsDirty();
                        OnAdvancedNotificationCountChanged();
                    }

                    RaisePropertyChanged(() => AdvancedNotificationCount);
                }
            }
        }
        /// <summary>
        /// Integer pass-through copied into the Inadequacies tile at construction.
        /// </summary>
        public int InadequaciesCount
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.InadequaciesCount;
                }

                return default(int);
            }

            set
            {
                if (Entity != null)
                {
                    OnInadequaciesCountChanging(ref value);
                    if (!object.Equals(Entity.InadequaciesCount, value))
                    {
                        Entity.InadequaciesCount = value;
                        AddConditionalIsDirty();
                        OnInadequaciesCountChanged();
                    }

                    RaisePropertyChanged(() => InadequaciesCount);
                }
            }
        }
        /// <summary>
        /// Nullable float pass-through. Its Changed hook is the private method further down, which
        /// notifies BilgeWaterPercentage and runs only when the stored value actually changed.
        /// </summary>
        public float? BilgePercent
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.BilgePercent;
                }

                return default(float?);
            }

            set
            {
                if (Entity != null)
                {
                    OnBilgePercentChanging(ref value);
                    if (!object.Equals(Entity.BilgePercent, value))
                    {
                        Entity.BilgePercent = value;
                        AddConditionalIsDirty();
                        OnBilgePercentChanged();
                    }

                    RaisePropertyChanged(() => BilgePercent);
                }
            }
        }
        /// <summary>
        /// Nullable float pass-through. Its Changed hook notifies SludgePercentage.
        /// </summary>
        public float? SludgePercent
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.SludgePercent;
                }

                return default(float?);
            }

            set
            {
                if (Entity != null)
                {
                    OnSludgePercentChanging(ref value);
                    if (!object.Equals(Entity.SludgePercent, value))
                    {
                        Entity.SludgePercent = value;
                        AddConditionalIsDirty();
                        OnSludgePercentChanged();
                    }

                    RaisePropertyChanged(() => SludgePercent);
                }
            }
        }
        /// <summary>
        /// Nullable float pass-through. Its Changed hook notifies SlopsPercentage.
        /// </summary>
        public float? SlopPercent
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.SlopPercent;
                }

                return default(float?);
            }

            set
            {
                if (Entity != null)
                {
                    OnSlopPercentChanging(ref value);
                    if (!object.Equals(Entity.SlopPercent, value))
                    {
                        Entity.SlopPercent = value;
                        AddConditionalIsDirty();
                        OnSlopPercentChanged();
                    }

                    RaisePropertyChanged(() => SlopPercent);
                }
            }
        }
        /// <summary>
        /// Nullable float pass-through. Unlike the other three percentages it has no double
        /// counterpart here.
        /// </summary>
        public float? SewagePercent
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.SewagePercent;
                }

                return default(float?);
            }

            set
            {
                if (Entity != null)
                {
                    OnSewagePercentChanging(ref value);
                    if (!object.Equals(Entity.SewagePercent, value))
                    {
                        Entity.SewagePercent = value;
                        AddConditionalIsDirty();
                        OnSewagePercentChanged();
                    }

                    RaisePropertyChanged(() => SewagePercent);
                }
            }
        }
        /// <summary>
        /// View-only flag held in a field rather than on Entity, so setting it never marks the
        /// entity dirty.
        /// </summary>
        private bool _isAttachmentOutstanding;
        public bool IsAttachmentOutstanding
        {
            get
            {
                return _isAttachmentOutstanding;
            }
            set
            {
                Set(() => this.IsAttachmentOutstanding, ref _isAttachmentOutstanding, value);
            }
        }
        /// <summary>
        /// Held in a field rather than on Entity. OnInitialised fills it with the summed logbook
        /// totals, and the AttachmentOutstanding tile copies that number at the same time.
        /// </summary>
        private int _attachmentOutstandingCount;
        public int AttachmentOutstandingCount
        {
            get
            {
                return _attachmentOutstandingCount;
            }
            set
            {
                Set(() => this.AttachmentOutstandingCount, ref _attachmentOutstandingCount, value);
            }
        }

        /// <summary>
        /// Field-backed UI state. Setting it goes through Set and never touches Entity.
        /// </summary>
        private bool _isActionsOpen;
        public bool IsActionsOpen
        {
            get
            {
                return _isActionsOpen;
            }
            set
            {
                Set(() => this.IsActionsOpen, ref _isActionsOpen, value);
            }
        }


        /// <summary>
        /// Read-only and recomputed on every access, with no backing field and no notification of
        /// its own.
        /// </summary>
        public EvraTo.Framework.Common.Model.KPI VesselPosition
        {
            get
            {
                // IsNextPositionAvailable is nullable. A null value, including the case where
                // Entity is null, is treated as false.
                return (IsNextPositionAvailable == true) ? EvraTo.Framework.Common.Model.KPI.Good : EvraTo.Framework.Common.Model.KPI.Low;
            }
        }

        /// <summary>
        /// Built in OnInitialised as a list of zero or one entries. The single entry receives the
        /// shared Paramters dictionary.
        /// </summary>
        private List<SEEMPDetailResponseViewModel> _latestseempDetails;
        public List<SEEMPDetailResponseViewModel> LatestSeempDetails
        {
            get
            {
                return _latestseempDetails;
            }
            set
            {
                Set(() => this.LatestSeempDetails, ref _latestseempDetails, value);
            }
        }
        /// <summary>
        /// Either null or a list holding one view model built from the last SEEMP header.
        /// </summary>
        private List<SEEMPDetailResponseViewModel> _previousSeempDetails;
        public List<SEEMPDetailResponseViewModel> PreviousSeempDetails
        {
            get
            {
                return _previousSeempDetails;
            }
            set
            {
                Set(() => this.PreviousSeempDetails, ref _previousSeempDetails, value);
            }
        }

        /// <summary>
        /// Lookup collection exposed for binding. Replacing the whole collection notifies through
        /// Set.
        /// </summary>
        private SpecialisedObservableCollection<EnvironmentalManagerAttributeLookupViewModel> _logbookTypeList;
        public SpecialisedObservableCollection<EnvironmentalManagerAttributeLookupViewModel> LogbookTypeList
        {
            get
            {
                return _logbookTypeList;
            }
            set
            {
                Set(() => this.LogbookTypeList, ref _logbookTypeList, value);
            }
        }


        /// <summary>
        /// Selection flag kept only in the view model.
        /// </summary>
        private bool _isEmissionSelected;
        public bool IsEmissionSelected
        {
            get
            {
                return _isEmissionSelected;
            }
            set
            {
                Set(() => this.IsEmissionSelected, ref _isEmissionSelected, value);
            }
        }

        /// <summary>
        /// Selection flag kept only in the view model, separate from IsEmissionSelected.
        /// </summary>
        private bool _isPortRestrictionSelected;
        public bool IsPortRestrictionSelected
        {
            get
            {
                return _isPortRestrictionSelected;
            }
            set
            {
                Set(() => this.IsPortRestrictionSelected, ref _isPortRestrictionSelected, value);
            }
        }

        /// <summary>
        /// Until assigned this holds DateTime.MinValue. For that value IsDueDateCrossed is false,
        /// because three months after MinValue is long past.
        /// </summary>
        private DateTime _dueDate;
        public DateTime DueDate
        {
            get
            {
                return _dueDate;
            }
            set
            {
                Set(() => this.DueDate, ref _dueDate, value);
                // IsDueDateCrossed has no backing field, so bindings are told to re-read it
                // whenever DueDate changes.
                RaisePropertyChanged(() => this.IsDueDateCrossed);
            }
        }

        public bool IsDueDateCrossed
        {
            get
            {
                // This is true while the current time is still before DueDate plus three months.
                // For example, a DueDate of 1 Jan gives true until 1 Apr. The property reads as
                // "not yet crossed" despite its name. It is recomputed on each read, so a UI only
                // sees it change when DueDate is set.
                return (DateTime.Now - DueDate.AddMonths(3)).TotalDays < 0;
            }
        }
        /// <summary>
        /// Selection state kept only in the view model.
        /// </summary>
        private bool _isSelected;
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                Set(() => this.IsSelected, ref _isSelected, value);
            }
        }


        /// <summary>
        /// Shared parameter dictionary. OnInitialised creates it if it is still null, adds three
        /// keys and hands this same instance to every tile and to the latest SEEMP entry.
        /// </summary>
        private Dictionary<string, object> _paramters;
        public Dictionary<string, object> Paramters
        {
            get
            {
                return _paramters;
            }
            set
            {
                Set(() => this.Paramters, ref _paramters, value);
            }
        }

        /// <summary>
        /// Logbook tile for ORB Part A. OnInitialised always assigns at least a placeholder, so it
        /// is non-null from construction until Cleanup sets it back to null.
        /// </summary>
        private EnvironmentLandingPageDetails _orbPartA;
        public EnvironmentLandingPageDetails ORBPartA
        {
            get
            {
                return _orbPartA;
            }
            set
            {
                Set(() => this.ORBPartA, ref _orbPartA, value);
            }
        }

        /// <summary>
        /// Logbook tile for ORB Part B, built the same way as ORBPartA.
        /// </summary>
        private EnvironmentLandingPageDetails _orbPartB;
        public EnvironmentLandingPageDetails ORBPartB
        {
            get
            {
                return _orbPartB;
            }
            set
            {
                Set(() => this.ORBPartB, ref _orbPartB, value);
            }
        }

        /// <summary>
        /// Logbook tile for the garbage record book.
        /// </summary>
        private EnvironmentLandingPageDetails _garbage;
        public EnvironmentLandingPageDetails Garbage
        {
            get
            {
                return _garbage;
            }
            set
            {
                Set(() => this.Garbage, ref _garbage, value);
            }
        }


        /// <summary>
        /// Logbook tile for the sewage record book.
        /// </summary>
        private EnvironmentLandingPageDetails _sewage;
        public EnvironmentLandingPageDetails Sewage
        {
            get
            {
                return _sewage;
            }
            set
            {
                Set(() => this.Sewage, ref _sewage, value);
            }
        }

        /// <summary>
        /// Tile for the ODS record book whose annexure id matches AnnexureII.
        /// </summary>
        private EnvironmentLandingPageDetails _odsAnnexII;
        public EnvironmentLandingPageDetails ODSAnnexII
        {
            get
            {
                return _odsAnnexII;
            }
            set
            {
                Set(() => this.ODSAnnexII, ref _odsAnnexII, value);
            }
        }

        /// <summary>
        /// Tile for the ODS record book whose annexure id matches AnnexureIII.
        /// </summary>
        private EnvironmentLandingPageDetails _odsAnnexIII;
        public EnvironmentLandingPageDetails ODSAnnexIII
        {
            get
            {
                return _odsAnnexIII;
            }
            set
            {
                Set(() => this.ODSAnnexIII, ref _odsAnnexIII, value);
            }
        }

        /// <summary>
        /// Backing field for WaterBallast. Cleanup works on this field directly instead of going
        /// through the property.
        /// </summary>
        private EnvironmentLandingPageDetails _waterBallst;
        public EnvironmentLandingPageDetails WaterBallast
        {
            get
            {
                return _waterBallst;
            }
            set
            {
                Set(() => this.WaterBallast, ref _waterBallst, value);
            }
        }

        /// <summary>
        /// Set to true by SetDischargeArrowFlagTrue and to false by SetDischargeArrowFlagsFalse.
        /// </summary>
        private bool _isHeaderSelected;
        public bool IsHeaderSelected
        {
            get
            {
                return _isHeaderSelected;
            }
            set
            {
                Set(() => this.IsHeaderSelected, ref _isHeaderSelected, value);
            }
        }

        /// <summary>
        /// Backing field for the AdvancesNotification tile. The property name differs from the
        /// field name.
        /// </summary>
        private EnvironmentLandingPageDetails _advancedNotification;
        public EnvironmentLandingPageDetails AdvancesNotification
        {
            get
            {
                return _advancedNotification;
            }
            set
            {
                Set(() => this.AdvancesNotification, ref _advancedNotification, value);
            }
        }

        /// <summary>
        /// Count tile for InadequaciesCount, built once in OnInitialised.
        /// </summary>
        private EnvironmentLandingPageDetails _inadequacies;
        public EnvironmentLandingPageDetails Inadequacies
        {
            get
            {
                return _inadequacies;
            }
            set
            {
                Set(() => this.Inadequacies, ref _inadequacies, value);
            }
        }
        /// <summary>
        /// Emission tile built from CoEmission.
        /// </summary>
        private EnvironmentLandingPageDetails _co2;
        public EnvironmentLandingPageDetails CO2
        {
            get
            {
                return _co2;
            }
            set
            {
                Set(() => this.CO2, ref _co2, value);
            }
        }
        /// <summary>
        /// Emission tile built from EEOI with the description "EEOI".
        /// </summary>
        private EnvironmentLandingPageDetails _eeoiCons;
        public EnvironmentLandingPageDetails EEOICons
        {
            get
            {
                return _eeoiCons;
            }
            set
            {
                Set(() => this.EEOICons, ref _eeoiCons, value);
            }
        }

        /// <summary>
        /// Count tile for the summed outstanding attachments. SetDischargeArrowFlagsFalse clears
        /// its arrow flag, and SetDischargeArrowFlagTrue never sets it.
        /// </summary>
        private EnvironmentLandingPageDetails _attachmentOutstanding;
        public EnvironmentLandingPageDetails AttachmentOutstanding
        {
            get
            {
                return _attachmentOutstanding;
            }
            set
            {
                Set(() => this.AttachmentOutstanding, ref _attachmentOutstanding, value);
            }
        }

        /// <summary>
        /// Emission tile built from NoEmission.
        /// </summary>
        private EnvironmentLandingPageDetails _nox;
        public EnvironmentLandingPageDetails NOx
        {
            get
            {
                return _nox;
            }
            set
            {
                Set(() => this.NOx, ref _nox, value);
            }
        }

        /// <summary>
        /// Emission tile built from SoEmission.
        /// </summary>
        private EnvironmentLandingPageDetails _sox;
        public EnvironmentLandingPageDetails SOx
        {
            get
            {
                return _sox;
            }
            set
            {
                Set(() => this.SOx, ref _sox, value);
            }
        }

        /// <summary>
        /// Emission tile built from PMEmission.
        /// </summary>
        private EnvironmentLandingPageDetails _pm;
        public EnvironmentLandingPageDetails PM
        {
            get
            {
                return _pm;
            }
            set
            {
                Set(() => this.PM, ref _pm, value);
            }
        }

        /// <summary>
        /// Age from SharedFunctions.CalculateVesselAge, assigned once in OnInitialised from
        /// VesselBuiltDate.
        /// </summary>
        private double _vesselAge;
        public double VesselAge
        {
            get
            {
                return _vesselAge;
            }
            set
            {
                Set(() => this.VesselAge, ref _vesselAge, value);
            }
        }


        /// <summary>
        /// Double view of SludgePercent with no backing field. OnSludgePercentChanged raises its
        /// notification.
        /// </summary>
        public double? SludgePercentage
        {
            get
            {
                return (double)SludgePercent;
            }
        }

        /// <summary>
        /// Double view of BilgePercent, notified by OnBilgePercentChanged.
        /// </summary>
        public double? BilgeWaterPercentage
        {
            get
            {
                return (double)BilgePercent;
            }
        }

        /// <summary>
        /// Double view of SlopPercent, notified by OnSlopPercentChanged.
        /// </summary>
        public double? SlopsPercentage
        {
            get
            {
                return (double)SlopPercent;
            }
        }

        /// <summary>
        /// Filled by GetVesselMaster from the first officer whose rank matches Captain. It is null
        /// until that lookup runs, and null again when no such officer is returned.
        /// </summary>
        private string _vesselMasterName;
        public string VesselMasterName
        {
            get
            {
                return _vesselMasterName;
            }
            set
            {
                Set(() => this.VesselMasterName, ref _vesselMasterName, value);
            }
        }

        /// <summary>
        /// Filled by GetVesselMaster from the first officer whose rank matches ChiefEngineer, and
        /// null otherwise.
        /// </summary>
        private string _chiefEnggName;
        public string ChiefEnggName
        {
            get
            {
                return _chiefEnggName;
            }
            set
            {
                Set(() => this.ChiefEnggName, ref _chiefEnggName, value);
            }
        }

        /// <summary>
        /// Taken from the first logbook during OnInitialised, and false when there are no logbooks.
        /// SetLogbookStatsEntity builds electronic tiles only for an explicit true and treats null
        /// and false alike.
        /// </summary>
        private bool? _isElectronicLogbookActivated;
        public bool? IsElectronicLogbookActivated
        {
            get
            {
                return _isElectronicLogbookActivated;
            }
            set
            {
                Set(() => this.IsElectronicLogbookActivated, ref _isElectronicLogbookActivated, value);
            }
        }

        /// <summary>
        /// Message from the first logbook, or null when there is none.
        /// </summary>
        private string _activationMessage;
        public string ActivationMessage
        {
            get
            {
                return _activationMessage;
            }
            set
            {
                Set(() => this.ActivationMessage, ref _activationMessage, value);
            }
        }

        /// <summary>
        /// Description from the first logbook, or null when there is none.
        /// </summary>
        private string _activationDescription;
        public string ActivationDescription
        {
            get
            {
                return _activationDescription;
            }
            set
            {
                Set(() => this.ActivationDescription, ref _activationDescription, value);
            }
        }

        /// <summary>
        /// Sentinel score view model assigned from outside. Cleanup cleans it up and drops the
        /// reference.
        /// </summary>
        private VesselSentinelScoreResponseViewModel _vesselSentinelValue;
        public VesselSentinelScoreResponseViewModel VesselSentinelValue
        {
            get
            {
                return _vesselSentinelValue;
            }
            set
            {
                Set(() => this.VesselSentinelValue, ref _vesselSentinelValue, value);
            }
        }

        /// <summary>
        /// Wraps an existing entity. OnInitialised runs here, so every tile reflects the entity as
        /// it is at this moment.
        /// </summary>
        public VesselDischargeResponseViewModel(EvraTo.Framework.Common.Model.Marine.EnvironmentManager.VesselDischargeResponse entity, INavigationContext context)
            : base(entity, context)
        {
            // OnCreated runs before OnInitialised in both constructors, so anything it sets up is
            // already in place when the tiles are built.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Wraps a newly created entity, so Entity is non-null and OnInitialised builds its tiles
        /// from whatever that new entity contains.
        /// </summary>
        public VesselDischargeResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new EvraTo.Framework.Common.Model.Marine.EnvironmentManager.VesselDischargeResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }
        /// <summary>
        /// Every value here is derived once from Entity at construction. Later property changes do
        /// not rebuild the logbook, count or emission tiles.
        /// </summary>
        private void OnInitialised()
        {
            // This is the sum over all logbooks of their outstanding attachments. It is 0 when
            // there is no entity or no logbook list.
            AttachmentOutstandingCount = Entity != null && Entity.LogbookDetail != null ? Entity.LogbookDetail.Sum(l => l.AttachmentOutstandingCount) : 0;
            // VesselBuiltDate is null when Entity is null. The age calculation is left entirely to
            // the shared helper.
            VesselAge = EvraTo.Framework.Common.Module.Model.SharedFunctions.CalculateVesselAge(VesselBuiltDate);
            // The dictionary is shared by reference with every tile and with the latest SEEMP
            // detail below. Cleanup clears it, which empties it for all of them.
            if (Paramters == null)
            {
                // Created only when no dictionary exists yet. An existing one is reused and the
                // keys are added to it.
                Paramters = new Dictionary<string, object>();
            }
            // Add throws on a duplicate key, so this method must run only once per instance.
            Paramters.Add("VesselId", VesselId);
            // The name is copied now. A later change to VesselName does not update this entry.
            Paramters.Add("VesselName", VesselName);
            // This entry is added with true for every instance, whatever the entity holds.
            Paramters.Add("IsVesselClickedKey", true);
            // Only the first SEEMP header becomes the "latest" entry. An empty or missing list
            // yields an empty list rather than null.
            LatestSeempDetails = Entity == null || Entity.SeempHeaderDetail == null || !Entity.SeempHeaderDetail.Any() ? new List<SEEMPDetailResponseViewModel>() : new List<SEEMPDetailResponseViewModel>() { new SEEMPDetailResponseViewModel(Entity.SeempHeaderDetail.FirstOrDefault(), NavigationContext, false) { Paramters = Paramters } };
            // A previous entry exists only when there are at least two headers, and it is the last
            // one. With zero or one header this is null, not an empty list, unlike
            // LatestSeempDetails. This entry does not receive Paramters.
            PreviousSeempDetails = Entity == null || Entity.SeempHeaderDetail == null || Entity.SeempHeaderDetail.Count() <= 1 ? default(List<SEEMPDetailResponseViewModel>) : new List<SEEMPDetailResponseViewModel>() { new SEEMPDetailResponseViewModel(Entity.SeempHeaderDetail.LastOrDefault(), NavigationContext, false) };
            // The activation flag, message and description come from the first logbook only.
            // SetLogbookStatsEntity reads this flag, so it must be set before the tiles are built.
            IsElectronicLogbookActivated = Entity != null && Entity.LogbookDetail != null && Entity.LogbookDetail.Any() ? Entity.LogbookDetail.FirstOrDefault().IsElectronicLogbookActivated : false;
            // The message and description repeat the same null and Any checks as the flag, so all
            // three come from the same first logbook.
            ActivationMessage = Entity != null && Entity.LogbookDetail != null && Entity.LogbookDetail.Any() ? Entity.LogbookDetail.FirstOrDefault().ActivationMessage : null;
            ActivationDescription = Entity != null && Entity.LogbookDetail != null && Entity.LogbookDetail.Any() ? Entity.LogbookDetail.FirstOrDefault().ActivationDescription : null;
            // Every tile first gets a zero-count placeholder, so each one is non-null even when
            // its logbook is absent from the data.
            ORBPartA = SetLogbookStatsEntity(null, EnvironmentalManagerLogbookType.ORBPartA);
            ORBPartB = SetLogbookStatsEntity(null, EnvironmentalManagerLogbookType.ORBPartB);
            Garbage = SetLogbookStatsEntity(null, EnvironmentalManagerLogbookType.GarbageRecordBook);
            Sewage = SetLogbookStatsEntity(null, EnvironmentalManagerLogbookType.SewageRecordBook);
            // The ODS placeholders pass annexure values as the type. The null-entity branch of
            // SetLogbookStatsEntity ignores that argument and uses Closed instead.
            ODSAnnexII = SetLogbookStatsEntity(null, ODSAnnexure.AnnexureII);
            ODSAnnexIII = SetLogbookStatsEntity(null, ODSAnnexure.AnnexureIII);
            WaterBallast = SetLogbookStatsEntity(null, EnvironmentalManagerLogbookType.WastewaterBallastingPlan);

            // Real tiles replace the placeholders only when the entity has at least one logbook.
            // Otherwise every logbook tile stays a zero-count Closed placeholder.
            if (Entity != null && Entity.LogbookDetail != null && Entity.LogbookDetail.Any())
            {
                // When a type appears more than once, only the first matching logbook is used.
                if (Entity.LogbookDetail.Any(x => x.LogbookTypeId == EnvironmentalManagerLogbookType.ORBPartA.GetKeyValue()))
                {
                    // The tile's Type is the logbook-type enum value passed here, while its
                    // SourceId comes from the logbook record itself.
                    ORBPartA = SetLogbookStatsEntity(Entity.LogbookDetail.FirstOrDefault(x => x.LogbookTypeId == EnvironmentalManagerLogbookType.ORBPartA.GetKeyValue()), EnvironmentalManagerLogbookType.ORBPartA);

                }
                // ORB Part B is matched on logbook type alone, like Part A.
                if (Entity.LogbookDetail.Any(x => x.LogbookTypeId == EnvironmentalManagerLogbookType.ORBPartB.GetKeyValue()))
                {
                    ORBPartB = SetLogbookStatsEntity(Entity.LogbookDetail.FirstOrDefault(x => x.LogbookTypeId == EnvironmentalManagerLogbookType.ORBPartB.GetKeyValue()), EnvironmentalManagerLogbookType.ORBPartB);

                }
                // The garbage tile is matched on logbook type alone.
                if (Entity.LogbookDetail.Any(x => x.LogbookTypeId == EnvironmentalManagerLogbookType.GarbageRecordBook.GetKeyValue()))
                {
                    Garbage = SetLogbookStatsEntity(Entity.LogbookDetail.FirstOrDefault(x => x.LogbookTypeId == EnvironmentalManagerLogbookType.GarbageRecordBook.GetKeyValue()), EnvironmentalManagerLogbookType.GarbageRecordBook);

                }
                // The sewage tile is matched on logbook type alone.
                if (Entity.LogbookDetail.Any(x => x.LogbookTypeId == EnvironmentalManagerLogbookType.SewageRecordBook.GetKeyValue()))
                {
                    Sewage = SetLogbookStatsEntity(Entity.LogbookDetail.FirstOrDefault(x => x.LogbookTypeId == EnvironmentalManagerLogbookType.SewageRecordBook.GetKeyValue()), EnvironmentalManagerLogbookType.SewageRecordBook);

                }
                // ODS logbooks are told apart by annexure, so both the type and the annexure id
                // must match.
                if (Entity.LogbookDetail.Any(x => x.LogbookTypeId == EnvironmentalManagerLogbookType.ODSRecordBook.GetKeyValue() && x.AnnexureId == ODSAnnexure.AnnexureII.GetKeyValue()))
                {
                    // Passing the annexure enum as the type keeps the two ODS tiles distinct, even
                    // though both come from the same logbook type.
                    ODSAnnexII = SetLogbookStatsEntity(Entity.LogbookDetail.FirstOrDefault(x => x.LogbookTypeId == EnvironmentalManagerLogbookType.ODSRecordBook.GetKeyValue() && x.AnnexureId == ODSAnnexure.AnnexureII.GetKeyValue()), ODSAnnexure.AnnexureII);

                }
                if (Entity.LogbookDetail.Any(x => x.LogbookTypeId == EnvironmentalManagerLogbookType.ODSRecordBook.GetKeyValue() && x.AnnexureId == ODSAnnexure.AnnexureIII.GetKeyValue()))
                {
                    ODSAnnexIII = SetLogbookStatsEntity(Entity.LogbookDetail.FirstOrDefault(x => x.LogbookTypeId == EnvironmentalManagerLogbookType.ODSRecordBook.GetKeyValue() && x.AnnexureId == ODSAnnexure.AnnexureIII.GetKeyValue()), ODSAnnexure.AnnexureIII);

                }
                // The ballast tile is matched on logbook type alone, with no annexure check.
                if (Entity.LogbookDetail.Any(x => x.LogbookTypeId == EnvironmentalManagerLogbookType.WastewaterBallastingPlan.GetKeyValue()))
                {
                    WaterBallast = SetLogbookStatsEntity(Entity.LogbookDetail.FirstOrDefault(x => x.LogbookTypeId == EnvironmentalManagerLogbookType.WastewaterBallastingPlan.GetKeyValue()), EnvironmentalManagerLogbookType.WastewaterBallastingPlan);

                }
            }

            // The count tiles capture their values now. A later change to
            // AdvancedNotificationCount, InadequaciesCount or AttachmentOutstandingCount does not
            // update these tiles.
            AdvancesNotification = new EnvironmentLandingPageDetails()
            {
                ValueData = AdvancedNotificationCount,
                EnvCommandData = ActionMethod,
                Type = EvraTo.Framework.Common.Module.ViewModelBase.EnvironmentalManagement.Enumerations.PortRestrictionsType.AdvancedNotifications,
                ParametersData = Paramters
            };
            // AttachmentOutstandingCount was computed at the top of this method, so this tile
            // shows the summed total across all logbooks.
            AttachmentOutstanding = new EnvironmentLandingPageDetails()
            {
                ValueData = AttachmentOutstandingCount,
                EnvCommandData = ActionMethod,
                Type = EvraTo.Framework.Common.Module.ViewModelBase.EnvironmentalManagement.Enumerations.EnvLAndingCountType.AttachmentOutstanding,
                ParametersData = Paramters
            };
            // Its Type comes from PortRestrictionsType, the same enum as AdvancesNotification.
            Inadequacies = new EnvironmentLandingPageDetails()
            {
                ValueData = InadequaciesCount,
                EnvCommandData = ActionMethod,
                Type = EvraTo.Framework.Common.Module.ViewModelBase.EnvironmentalManagement.Enumerations.PortRestrictionsType.Inadequacies,
                ParametersData = Paramters
            };
            // Decimal emissions are converted to double and rounded to four places for display.
            // For example, 12.345678 becomes 12.3457, using Math.Round's default banker's rounding
            // at the midpoint.
            EEOICons = new EnvironmentLandingPageDetails()
            {
                DecimalValue = Math.Round(Convert.ToDouble(EEOI), 4),
                EnvCommandData = ActionMethod,
                Description = "EEOI",
                Type = EmissionType.EEOI,
                ParametersData = Paramters
            };
            // Same conversion as EEOI but from a float. Widening can add digits beyond the float's
            // precision, and rounding to four places trims them.
            CO2 = new EnvironmentLandingPageDetails()
            {
                DecimalValue = Math.Round(Convert.ToDouble(CoEmission), 4),
                EnvCommandData = ActionMethod,
                Description = "CO2",
                Type = EmissionType.CO2,
                ParametersData = Paramters
            };
            // Same float-to-double conversion and rounding as CO2.
            NOx = new EnvironmentLandingPageDetails()
            {
                DecimalValue = Math.Round(Convert.ToDouble(NoEmission), 4),
                EnvCommandData = ActionMethod,
                Description = "NOx",
                Type = EmissionType.NOx,
                ParametersData = Paramters
            };
            // Same float-to-double conversion and rounding as CO2.
            SOx = new EnvironmentLandingPageDetails()
            {
                DecimalValue = Math.Round(Convert.ToDouble(SoEmission), 4),
                EnvCommandData = ActionMethod,
                Description = "SOx",
                Type = EmissionType.SOx,
                ParametersData = Paramters
            };
            // Same float-to-double conversion and rounding as CO2.
            PM = new EnvironmentLandingPageDetails()
            {
                DecimalValue = Math.Round(Convert.ToDouble(PMEmission), 4),
                EnvCommandData = ActionMethod,
                Description = "PM",
                Type = EmissionType.PM,
                ParametersData = Paramters
            };
        }

        /// <summary>
        /// Implements the BilgePercent Changed hook, which runs only after a real change, and tells
        /// bindings to re-read BilgeWaterPercentage.
        /// </summary>
        private void OnBilgePercentChanged()
        {
            RaisePropertyChanged(() => BilgeWaterPercentage);
        }
        /// <summary>
        /// Implements the SludgePercent Changed hook and tells bindings to re-read
        /// SludgePercentage.
        /// </summary>
        private void OnSludgePercentChanged()
        {
            RaisePropertyChanged(() => SludgePercentage);
        }
        /// <summary>
        /// Implements the SlopPercent Changed hook and tells bindings to re-read SlopsPercentage.
        /// </summary>
        private void OnSlopPercentChanged()
        {
            RaisePropertyChanged(() => SlopsPercentage);
        }
        /// <summary>
        /// Each command is created on first access and cached. Cleanup nulls the fields, so a read
        /// after cleanup builds a fresh command.
        /// </summary>
        private RelayCommand _vesselMasterCommand;
        public RelayCommand VesselMasterCommand
        {
            get
            {
                return _vesselMasterCommand ?? (_vesselMasterCommand = new RelayCommand(GetVesselMaster));
            }
        }
        /// <summary>
        /// Cached command that opens the operational index dialog for VesselId.
        /// </summary>
        private RelayCommand _viewVOIDetailsCommand;
        public RelayCommand ViewVOIDetailsCommand
        {
            get
            {
                return _viewVOIDetailsCommand ?? (_viewVOIDetailsCommand = new RelayCommand(ViewVOIDetails));
            }
        }
        /// <summary>
        /// Cached command that opens the voyage report list for this vessel.
        /// </summary>
        private RelayCommand _navigateVoyageReportingCommand;
        public RelayCommand NavigateVoyageReportingCommand
        {
            get
            {
                return _navigateVoyageReportingCommand ?? (_navigateVoyageReportingCommand = new RelayCommand(NavigateVoyageReport));
            }
        }

        /// <summary>
        /// Exactly one logbook tile is marked, the one whose SourceId matches. All flags are
        /// cleared first so that a previous selection does not persist. The attachment tile is left
        /// untouched here.
        /// </summary>
        public void SetDischargeArrowFlagTrue(LandingPageDetails type)
        {
            // Header selection is set before any tile is checked, so it becomes true even when no
            // tile matches.
            IsHeaderSelected = true;
            if (ORBPartA != null)
            {
                ORBPartA.ArrowFlag = false;
            }
            if (ORBPartB != null)
            {
                ORBPartB.ArrowFlag = false;
            }
            if (WaterBallast != null)
            {
                WaterBallast.ArrowFlag = false;
            }
            if (Garbage != null)
            {
                Garbage.ArrowFlag = false;
            }
            if (Sewage != null)
            {
                Sewage.ArrowFlag = false;
            }
            if (ODSAnnexII != null)
            {
                ODSAnnexII.ArrowFlag = false;
            }
            if (ODSAnnexIII != null)
            {
                ODSAnnexIII.ArrowFlag = false;
            }
            // Each check reads type.SourceId, so type must be non-null. Each also requires the
            // tile to exist. Placeholder tiles have no SourceId, so they never match.
            if (type.SourceId == EnvironmentalManagerLogbookType.ORBPartA.GetKeyValue() && ORBPartA != null)
            {
                ORBPartA.ArrowFlag = true;
            }
            if (type.SourceId == EnvironmentalManagerLogbookType.ORBPartB.GetKeyValue() && ORBPartB != null)
            {
                ORBPartB.ArrowFlag = true;
            }
            if (type.SourceId == EnvironmentalManagerLogbookType.GarbageRecordBook.GetKeyValue() && Garbage != null)
            {
                Garbage.ArrowFlag = true;
            }
            if (type.SourceId == EnvironmentalManagerLogbookType.SewageRecordBook.GetKeyValue() && Sewage != null)
            {
                Sewage.ArrowFlag = true;
            }
            // ODS tiles carry the annexure id as SourceId, so they are matched against annexure
            // keys rather than the logbook type.
            if (type.SourceId == ODSAnnexure.AnnexureII.GetKeyValue() && ODSAnnexII != null)
            {
                ODSAnnexII.ArrowFlag = true;
            }
            if (type.SourceId == ODSAnnexure.AnnexureIII.GetKeyValue() && ODSAnnexIII != null)
            {
                ODSAnnexIII.ArrowFlag = true;
            }
            // The ballast tile is matched on logbook type, like the non-ODS tiles.
            if (type.SourceId == EnvironmentalManagerLogbookType.WastewaterBallastingPlan.GetKeyValue() && WaterBallast != null)
            {
                WaterBallast.ArrowFlag = true;
            }
        }
        /// <summary>
        /// Unlike the setter above, this also clears the attachment-outstanding tile.
        /// </summary>
        public void SetDischargeArrowFlagsFalse()
        {
            // Clears header selection as well as every tile's arrow.
            IsHeaderSelected = false;
            if (ORBPartA != null)
            {
                ORBPartA.ArrowFlag = false;
            }
            if (ORBPartB != null)
            {
                ORBPartB.ArrowFlag = false;
            }
            if (WaterBallast != null)
            {
                WaterBallast.ArrowFlag = false;
            }
            if (Garbage != null)
            {
                Garbage.ArrowFlag = false;
            }
            if (Sewage != null)
            {
                Sewage.ArrowFlag = false;
            }
            if (ODSAnnexII != null)
            {
                ODSAnnexII.ArrowFlag = false;
            }
            if (ODSAnnexIII != null)
            {
                ODSAnnexIII.ArrowFlag = false;
            }
            // The attachment tile is cleared only here.
            if (AttachmentOutstanding != null)
            {
                AttachmentOutstanding.ArrowFlag = false;
            }
        }

        /// <summary>
        /// async void is used because RelayCommand invokes it directly. Exceptions other than
        /// cancellation propagate to the dispatcher.
        /// </summary>
        private async void GetVesselMaster()
        {
            // Marks the view model busy before any request is made.
            AddIsBusy();
            // Cancelling any earlier request means that a quick repeat click cannot let a stale
            // response overwrite the names.
            ReleaseCurrentCancelationToken();
            // A fresh token for this request only, used by the service call below.
            var cancelToken = CreateCurrentCancelationToken();
            List<OnboardSeniorOfficer> seniorOfficer = null;
            try
            {
                // A blank or whitespace VesselId skips the call and leaves seniorOfficer null, so
                // both names are cleared below.
                if (!string.IsNullOrWhiteSpace(VesselId))
                {
                    // The method resumes after this await. The names are assigned only after
                    // finally has released the busy counter.
                    seniorOfficer = await VMService.DataService.VesselServiceCoreAPI.GetVesselSeniorOfficer(VesselId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // The busy counter is decremented even on cancellation or failure, so it stays
                // balanced with AddIsBusy.
                RemoveIsBusy();
            }
            // When there is no vessel id, the call was cancelled or it returned nothing, both
            // names are cleared rather than left from a previous lookup.
            if (seniorOfficer != null && seniorOfficer.Any())
            {
                // The first officer of each rank is used. A missing rank yields null for that name
                // only.
                var master = seniorOfficer.FirstOrDefault(x => x.Rank == OnBoardCrewRank.Captain.GetKeyValue());
                // FullName of the first Captain is used, and null when none is returned.
                VesselMasterName = master != null ? master.FullName : null;

                var chiefEngg = seniorOfficer.FirstOrDefault(x => x.Rank == OnBoardCrewRank.ChiefEngineer.GetKeyValue());
                ChiefEnggName = chiefEngg != null ? chiefEngg.FullName : null;
            }
            else
            {
                // Both names are cleared together so that a failed lookup never shows a mix of old
                // and new values.
                VesselMasterName = null;
                ChiefEnggName = null;
            }
        }

        /// <summary>
        /// This forwards tile clicks to whatever handler the owner has assigned. It does nothing
        /// once Cleanup has cleared the handler.
        /// </summary>
        public void ActionMethod(EnvironmentLandingPageDetails details)
        {
            // The null check covers calls made before the owner assigns a handler and after
            // Cleanup clears it.
            if (ActionCommandMethod != null)
            {
                ActionCommandMethod(details);
            }
        }

        /// <summary>
        /// Electronic logbooks show the verification date and use it for age colouring. Paper
        /// logbooks expose ApprovalPendingDate as MinDate instead and leave ValueDate unset. A null
        /// entity gives a zero-count tile of type Closed, with no SourceId, so it never receives
        /// the arrow flag.
        /// </summary>
        private EnvironmentLandingPageDetails SetLogbookStatsEntity(EvraTo.Framework.Common.Model.Marine.VesselDashboard.EnvironmentLogbookStatisticResponse entity, Enum type)
        {
            // A non-null logbook gives a populated tile. Both branches show TotalEventCount and
            // attach a details view model.
            if (entity != null)
            {
                // This depends on IsElectronicLogbookActivated being assigned before the tiles are
                // built in OnInitialised.
                if (IsElectronicLogbookActivated.HasValue && IsElectronicLogbookActivated.Value)
                {
                    // The date text uses the current culture's month abbreviation, with a
                    // two-digit day, short month and four-digit year separated by spaces. SourceId
                    // prefers a non-blank AnnexureId, so ODS logbooks are identified by annexure
                    // and all others by logbook type.
                    return new EnvironmentLandingPageDetails()
                    {
                        ValueDate = entity.VerificationDate,
                        ValueDateFormated = entity.VerificationDate.HasValue ? entity.VerificationDate.Value.ToString("dd MMM yyyy") : null,
                        ValueData = setInactiveLogbookCount(entity),
                        EnvCommandData = ActionMethod,
                        Description = entity.LogbookTypeHeader,
                        Type = type,
                        ParametersData = Paramters,
                        DetailsObject = new EnvironmentLogbookStatisticResponseViewModel(entity, NavigationContext, false),
                        SourceId = !string.IsNullOrWhiteSpace(entity.AnnexureId) ? entity.AnnexureId : entity.LogbookTypeId
                    };
                }
                else
                {
                    // Non-electronic branch. With no ValueDate, SetForeGroundColor always returns
                    // its default colour for this tile.
                    return new EnvironmentLandingPageDetails()
                    {
                        ValueData = setInactiveLogbookCount(entity),
                        Description = entity.LogbookTypeHeader,
                        EnvCommandData = ActionMethod,
                        Type = type,
                        ParametersData = Paramters,
                        MinDate = entity.ApprovalPendingDate,
                        DetailsObject = new EnvironmentLogbookStatisticResponseViewModel(entity, NavigationContext, false),
                        SourceId = !string.IsNullOrWhiteSpace(entity.AnnexureId) ? entity.AnnexureId : entity.LogbookTypeId
                    };
                }
            }
            else
            {
                // The placeholder has no Description, DetailsObject or SourceId.
                return new EnvironmentLandingPageDetails()
                {
                    ValueData = 0,
                    EnvCommandData = ActionMethod,
                    Type = EnvironmentalStatus.Closed,
                    ParametersData = Paramters
                };
            }

        }
        /// <summary>
        /// The ballast tile is coloured like the others. Emission and count tiles are not coloured.
        /// </summary>
        public void SetLogbookStatusColor(List<EnvironmentalManagerAttributeLookup> _logbookStatusColorList)
        {
            // Each tile is recoloured independently from the same list, and a null tile is
            // skipped. Calling this again recomputes the colours against the current time.
            if (ORBPartA != null)
            {
                ORBPartA.ForeGroundColor = SetForeGroundColor(_logbookStatusColorList, ORBPartA);
            }
            if (ORBPartB != null)
            {
                ORBPartB.ForeGroundColor = SetForeGroundColor(_logbookStatusColorList, ORBPartB);
            }
            if (WaterBallast != null)
            {
                WaterBallast.ForeGroundColor = SetForeGroundColor(_logbookStatusColorList, WaterBallast);
            }
            if (Garbage != null)
            {
                Garbage.ForeGroundColor = SetForeGroundColor(_logbookStatusColorList, Garbage);
            }
            if (Sewage != null)
            {
                Sewage.ForeGroundColor = SetForeGroundColor(_logbookStatusColorList, Sewage);
            }
            if (ODSAnnexII != null)
            {
                ODSAnnexII.ForeGroundColor = SetForeGroundColor(_logbookStatusColorList, ODSAnnexII);
            }
            if (ODSAnnexIII != null)
            {
                ODSAnnexIII.ForeGroundColor = SetForeGroundColor(_logbookStatusColorList, ODSAnnexIII);
            }
        }
        /// <summary>
        /// Returns a colour for one tile from how many whole days have passed since its ValueDate,
        /// using the first entry in the list whose threshold is reached.
        /// </summary>
        private string SetForeGroundColor(List<EnvironmentalManagerAttributeLookup> logbookStatusColorList, EnvironmentLandingPageDetails details)
        {
            // This is the colour used when the list is null or empty, when details is null, or
            // when no threshold matches. A missing ValueDate also falls here, which is always the
            // case for non-electronic logbooks and for empty placeholders.
            string foreColor = "#FF2499CE";
            if (logbookStatusColorList != null && logbookStatusColorList.Any() && details != null)
            {
                // Seconds and smaller units are dropped so that the comparison below works on
                // whole minutes. A verification date stamped later in the current minute still
                // counts as not in the future.
                DateTime currentDateTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, 0);
                // Tracks whether an earlier entry already matched.
                bool colorset = false;
                // ForEach cannot break, so colorset stops later entries from overriding the first
                // match.
                logbookStatusColorList.ForEach(x =>
                {
                    // Days truncates toward zero, so a verification 44 days and 23 hours old
                    // counts as 44 days and does not yet reach a threshold of 45. A null
                    // Description converts to 0 and matches any date that is not in the future.
                    if (!colorset)
                    {
                        // Each entry's Description is parsed as a day threshold, and the first
                        // entry whose threshold the verification age reaches wins. The list order
                        // therefore decides the colour, so entries must come largest threshold
                        // first. For example, with thresholds 90 then 30, an age of 45 days
                        // matches 30, but 120 days matches 90. A Description that is not numeric
                        // makes Convert.ToInt32 throw.
                        if (details.ValueDate.HasValue && details.ValueDate.Value <= currentDateTime && ((currentDateTime - details.ValueDate.Value).Days >= Convert.ToInt32(x.Description)))
                        {
                            // The matching entry's Param1 is returned as the colour text.
                            foreColor = x.Param1;
                            colorset = true;
                        }
                    }
                });

            }
            // Returns the default colour unless an entry matched.
            return foreColor;
        }
        /// <summary>
        /// Returns the logbook's TotalEventCount, or 0 for a null logbook.
        /// </summary>
        private int setInactiveLogbookCount(EvraTo.Framework.Common.Model.Marine.VesselDashboard.EnvironmentLogbookStatisticResponse entity)
        {
            int count = 0;
            if (entity != null)
            {
                count = entity.TotalEventCount;
            }
            return count;
        }
        /// <summary>
        /// Opens the operational index dialog for the current VesselId in this view model's
        /// navigation context.
        /// </summary>
        private void ViewVOIDetails()//Link for accessing operations index
        {
            // Only VesselId is filled on the parameter.
            EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter param = new EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter();
            param.VesselId = VesselId;
            VMService.ModuleNavigationService.Common.NavigateVesselOperationalIndexDetailsDialogView(NavigationContext, param);
        }
        /// <summary>
        /// VesselPreview is built from the current property values, not from the copies held in
        /// Paramters.
        /// </summary>
        private void NavigateVoyageReport()//Link for accessing voyage report
        {
            // The voyage list opens filtered to one month either side of now.
            VMService.ModuleNavigationService.VoyageReporting.NavigateStart(new VoyageListParameter
            {
                VesselId = VesselId,
                FilterStartDate = DateTime.Now.AddMonths(-1),
                FilterEndDate = DateTime.Now.AddMonths(1),
                VesselDetail = new VesselPreview { Id = VesselId, Name = VesselName, VesselBuiltDate = VesselBuiltDate }
            });
        }

        /// <summary>
        /// Each tile is cleaned up before its reference is dropped, which releases the ActionMethod
        /// delegates that point back to this instance.
        /// </summary>
        public override void Cleanup()
        {
            // Clearing the handler first means ActionMethod stops forwarding before the tiles are
            // torn down.
            if (ActionCommandMethod != null)
            {
                ActionCommandMethod = null;
            }
            if (Paramters != null)
            {
                // Clearing affects every holder of this dictionary, including the tiles and SEEMP
                // details that received the same reference.
                Paramters.Clear();
                // Setting the property to null goes through Set, so bindings see the dictionary
                // disappear.
                Paramters = null;
            }
            // Each tile is cleaned before its property is nulled, and assigning through the
            // property raises a notification for each one.
            if (Garbage != null)
            {
                Garbage.Cleanup();
                Garbage = null;
            }
            if (Sewage != null)
            {
                Sewage.Cleanup();
                Sewage = null;
            }
            if (ORBPartA != null)
            {
                ORBPartA.Cleanup();
                ORBPartA = null;
            }
            if (ORBPartB != null)
            {
                ORBPartB.Cleanup();
                ORBPartB = null;
            }
            if (ODSAnnexII != null)
            {
                ODSAnnexII.Cleanup();
                ODSAnnexII = null;
            }
            if (ODSAnnexIII != null)
            {
                ODSAnnexIII.Cleanup();
                ODSAnnexIII = null;
            }
            // The emission tiles are released in the same way as the logbook tiles.
            if (CO2 != null)
            {
                CO2.Cleanup();
                CO2 = null;
            }
            if (EEOICons != null)
            {
                EEOICons.Cleanup();
                EEOICons = null;
            }
            if (SOx != null)
            {
                SOx.Cleanup();
                SOx = null;
            }
            if (NOx != null)
            {
                NOx.Cleanup();
                NOx = null;
            }
            if (PM != null)
            {
                PM.Cleanup();
                PM = null;
            }
            // The count tiles for advanced notifications and inadequacies are released here.
            if (AdvancesNotification != null)
            {
                AdvancesNotification.Cleanup();
                AdvancesNotification = null;
            }
            if (Inadequacies != null)
            {
                Inadequacies.Cleanup();
                Inadequacies = null;
            }

            // The sentinel view model is cleaned and dropped like the tiles.
            if (VesselSentinelValue != null)
            {
                VesselSentinelValue.Cleanup();
                VesselSentinelValue = null;
            }
            if (ActionCommandMethod != null)
            {
                ActionCommandMethod = null;
            }
            // Dropping the cached commands lets the next property read create new ones.
            _viewVOIDetailsCommand = null;
            _navigateVoyageReportingCommand = null;
            _vesselMasterCommand = null;
            // The backing field is used here, so no property-change notification is raised for
            // WaterBallast.
            if (_waterBallst != null)
            {
                _waterBallst.Cleanup();
                _waterBallst = null;
            }
            // The base class is cleaned up last, after this class's own references have been
            // released.
            base.Cleanup();
        }
        /// <summary>
        /// Partial hooks called by the setters above. A partial method without an implementation
        /// has no effect, and its call is skipped along with its arguments.
        /// </summary>
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnVesselNameChanging(ref string value);
        partial void OnVesselNameChanged();
        partial void OnVesselDescriptionChanging(ref string value);
        partial void OnVesselDescriptionChanged();
        partial void OnVesselBuiltDateChanging(ref DateTime? value);
        partial void OnVesselBuiltDateChanged();
        partial void OnIsNextPositionAvailableChanging(ref bool? value);
        partial void OnIsNextPositionAvailableChanged();
        partial void OnVoiRatingValueChanging(ref int? value);
        partial void OnVoiRatingValueChanged();
        partial void OnVoiRatingColorChanging(ref string value);
        partial void OnVoiRatingColorChanged();
        partial void OnVoiRatingIdChanging(ref string value);
        partial void OnVoiRatingIdChanged();
        partial void OnVoiRatingImpactChanging(ref string value);
        partial void OnVoiRatingImpactChanged();
        partial void OnRightShipValueChanging(ref decimal? value);
        partial void OnRightShipValueChanged();
        partial void OnGHGRatingChanging(ref string value);
        partial void OnGHGRatingChanged();
        partial void OnGHGRatingBackgroundColorChanging(ref string value);
        partial void OnGHGRatingBackgroundColorChanged();
        partial void OnGHGRatingFontColorChanging(ref string value);
        partial void OnGHGRatingFontColorChanged();
        partial void OnCIIRatingValueChanging(ref decimal? value);
        partial void OnCIIRatingValueChanged();
        partial void OnCIIRatingGradeChanging(ref string value);
        partial void OnCIIRatingGradeChanged();
        partial void OnCIIRatingColorChanging(ref string value);
        partial void OnCIIRatingColorChanged();
        partial void OnCIIAttainedValueChanging(ref decimal? value);
        partial void OnCIIAttainedValueChanged();
        partial void OnPLKIDRecordTypeChanging(ref string value);
        partial void OnPLKIDRecordTypeChanged();
        partial void OnGarbageDischargeCountChanging(ref int? value);
        partial void OnGarbageDischargeCountChanged();
        partial void OnSewageDischargeCountChanging(ref int? value);
        partial void OnSewageDischargeCountChanged();
        partial void OnCargoDischargeCountChanging(ref int? value);
        partial void OnCargoDischargeCountChanged();
        partial void OnSludgeDischargeCountChanging(ref int? value);
        partial void OnSludgeDischargeCountChanged();
        partial void OnOilyDischargeCountChanging(ref int? value);
        partial void OnOilyDischargeCountChanged();
        partial void OnOzoneWasteDischargeCountChanging(ref int? value);
        partial void OnOzoneWasteDischargeCountChanged();
        partial void OnEEOIChanging(ref decimal value);
        partial void OnEEOIChanged();
        partial void OnCoEmissionChanging(ref float value);
        partial void OnCoEmissionChanged();
        partial void OnNoEmissionChanging(ref float value);
        partial void OnNoEmissionChanged();
        partial void OnSoEmissionChanging(ref float value);
        partial void OnSoEmissionChanged();
        partial void OnPMEmissionChanging(ref float value);
        partial void OnPMEmissionChanged();
        partial void OnAdvancedNotificationCountChanging(ref int value);
        partial void OnAdvancedNotificationCountChanged();
        partial void OnInadequaciesCountChanging(ref int value);
        partial void OnInadequaciesCountChanged();
        /// <summary>
        /// The Bilge, Sludge and Slop Changed hooks are implemented as ordinary private methods
        /// above, so only their Changing hooks are declared here.
        /// </summary>
        partial void OnBilgePercentChanging(ref float? value);
        partial void OnSludgePercentChanging(ref float? value);
        partial void OnSlopPercentChanging(ref float? value);
        partial void OnSewagePercentChanging(ref float? value);
        /// <summary>
        /// OnSewagePercentChanged stays a partial hook, so the SewagePercent setter notifies no
        /// derived property.
        /// </summary>
        partial void OnSewagePercentChanged();
    }
}
