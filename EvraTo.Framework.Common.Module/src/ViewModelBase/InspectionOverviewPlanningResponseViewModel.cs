/*
 * Wraps one inspection planning response entity as a bindable row model for an inspection
 * overview. Most public properties pass straight through to the wrapped entity. With no entity
 * they return null, false or zero; on set they write only a changed value, call
 * AddConditionalIsDirty and raise a change notice. Both constructors call OnInitialised, which
 * reads those pass-through values once and fills the display-only fields: location text, interval
 * labels, inspection type text, port activity name, selection flag, alert light with tooltip, and
 * inspector text. A lazily built command opens the port services dialog with ids taken from this
 * row.
 */
using System;
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Enumerations.Maintainer;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class InspectionOverviewPlanningResponseViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<Contracts.Custom.Inspections.InspectionOverviewPlanningResponse>
    {
        public Action OnIsSelectionChanged;
        /// <summary>
        /// Backing field for OpenFromPortServicesCommand; it stays null until the getter first runs
        /// and builds the command.
        /// </summary>
        private RelayCommand _openFromPortServicesCommand;
        /// <summary>
        /// This field and the ones after it back the display-only properties further down.
        /// OnInitialised fills them from the entity when the instance is built. None of the
        /// pass-through setters recompute them, so they reflect the entity as it was at
        /// construction.
        /// </summary>
        private string _location;
        private string _interval;
        private string _intervalDesc;
        private string _inspType;
        private string _portActivityFullName;
        /// <summary>
        /// Starts false and is set by OnInitialised to true only when PpaId is blank.
        /// </summary>
        private bool _isSelectionEnable;
        /// <summary>
        /// The only display field OnInitialised never writes; it starts false and changes only
        /// through IsInspSelected.
        /// </summary>
        private bool _isInspSelected;
        /// <summary>
        /// Keeps the default value of the KPI type when PriorityId is blank or matches none of the
        /// four alert priority keys, because SetAlertPriorityStatus then assigns nothing.
        /// </summary>
        private KPI _portAlertStatusKPI;
        private string _portAlertStatusTooltip;

        /// <summary>
        /// OnInitialised writes this field directly rather than through InspectorDetails, then
        /// raises the notice itself; it stays null when InspectorName is blank.
        /// </summary>
        private string _inspectorDetails;
        /// <summary>
        /// Bound command that opens the port services dialog for this row.
        /// </summary>
        public RelayCommand OpenFromPortServicesCommand
        {
            get
            {
                // The null-coalescing assignment builds the command on first access and returns
                // that same instance afterwards. No can-execute delegate is passed, so the command
                // always reports that it can run.
                return _openFromPortServicesCommand
                    ?? (_openFromPortServicesCommand = new RelayCommand(OpenFromPortServices));
            }
        }

        /// <summary>
        /// Builds a new parameter dictionary on each call, so changes made by the receiver do not
        /// carry over to the next open. ParentId comes from the base ID; PortId and VesselId come
        /// from the entity and are null when there is no entity. HasAlertTab is always true.
        /// </summary>
        private Dictionary<string, object> GetFromPortServicesDialog()
        {
            return new Dictionary<string, object>
            {
                {"ParentId", ID},
                {"PortId", PortId},
                {"VesselId", VesselId },
                {"HasAlertTab", true }
            };
        }

        private void OpenFromPortServices()
        {
            // Passes this row's NavigationContext and the freshly built parameters to the common
            // navigation service; what the dialog shows is decided there.
            VMService.ModuleNavigationService.Common.NavigateToPortServicesDialog(NavigationContext, GetFromPortServicesDialog());
        }

        /// <summary>
        /// Maps PriorityId to a traffic-light KPI and a tooltip by comparing it with the key value
        /// of each AlertPriority member in turn. For example, a PriorityId equal to the High key
        /// gives OrangeLight with the High description as the tooltip. Only OnInitialised calls it,
        /// so a later change to PriorityId does not move the light.
        /// </summary>
        private void SetAlertPriorityStatus()
        {
            // A null, empty or whitespace PriorityId skips every comparison, leaving the KPI at
            // its default and the tooltip null.
            if (!string.IsNullOrWhiteSpace(PriorityId))
            {
                // These are string == comparisons, so they are ordinal and case-sensitive:
                // PriorityId must match the key value exactly, with no trimming.
                if (PriorityId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(AlertPriority.High))
                {
                    // High and Medium both map to OrangeLight, so the tooltip is the only thing
                    // that tells them apart on screen.
                    PortAlertStatusKPI = KPI.OrangeLight;
                    PortAlertStatusTooltip =
                        EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription(AlertPriority.High);
                }
                else if (PriorityId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(AlertPriority.Medium))
                {
                    PortAlertStatusKPI = KPI.OrangeLight;
                    PortAlertStatusTooltip =
                        EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription(AlertPriority.Medium);
                }
                else if (PriorityId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(AlertPriority.Low))
                {
                    // Low and Note both map to GreenLight; again only the tooltip differs.
                    PortAlertStatusKPI = KPI.GreenLight;
                    PortAlertStatusTooltip =
                        EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription(AlertPriority.Low);
                }
                else if (PriorityId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(AlertPriority.Note))
                {
                    // A PriorityId that matches none of the four keys falls through every branch
                    // and leaves both the KPI and the tooltip unchanged.
                    PortAlertStatusKPI = KPI.GreenLight;
                    PortAlertStatusTooltip =
                        EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription(AlertPriority.Note);
                }
            }
        }


        /// <summary>
        /// Every entity-backed property from here on follows the same pattern. The getter uses the
        /// null-conditional operator, so it returns null when no entity is wrapped. The setter does
        /// nothing at all, not even raise a notice, when there is no entity. Otherwise it writes
        /// and marks dirty only when the value changed.
        /// </summary>
        public string VesselId
        {
            get
            {
                return Entity?.VesselId;
            }
            set
            {
                if(Entity != null)
                {
                    // Object.Equals treats two nulls as equal and compares strings and boxed
                    // values by content, so setting the same text again does not mark the row
                    // dirty.
                    if (!Object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        // Runs only for a real change, so rebinding an identical value does not
                        // record an edit.
                        this.AddConditionalIsDirty();
                    }

                    // Raised outside the equality check, so with an entity present every set
                    // notifies bindings even when the value did not change.
                    this.RaisePropertyChanged(() => VesselId);
                }
            }
        }
        public string InspectionId
        {
            get
            {
                return Entity?.InspectionId;
            }
            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(Entity.InspectionId, value))
                    {
                        Entity.InspectionId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => InspectionId);
                }
            }
        }
        public string InspectionTypeId
        {
            get
            {
                return Entity?.InspectionTypeId;
            }
            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(Entity.InspectionTypeId, value))
                    {
                        Entity.InspectionTypeId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => InspectionTypeId);
                }
            }
        }
        public string InspectionType
        {
            get
            {
                return Entity?.InspectionType;
            }
            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(Entity.InspectionType, value))
                    {
                        Entity.InspectionType = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => InspectionType);
                }
            }
        }
        /// <summary>
        /// Read once by OnInitialised; a null or non-positive value leaves both Interval and
        /// IntervalDesc null.
        /// </summary>
        public int? DefaultInterval
        {
            get
            {
                return Entity?.DefaultInterval;
            }
            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(Entity.DefaultInterval, value))
                    {
                        Entity.DefaultInterval = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => DefaultInterval);
                }
            }
        }
        /// <summary>
        /// Nullable on both sides, so null means no value on the entity as well as no entity
        /// wrapped.
        /// </summary>
        public DateTime? OccuredDate
        {
            get
            {
                return Entity?.OccuredDate;
            }
            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(Entity.OccuredDate, value))
                    {
                        Entity.OccuredDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => OccuredDate);
                }
            }
        }
        public DateTime? NextDueDate
        {
            get
            {
                return Entity?.NextDueDate;
            }
            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(Entity.NextDueDate, value))
                    {
                        Entity.NextDueDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => NextDueDate);
                }
            }
        }
        /// <summary>
        /// Combined with ToLocation into Location during OnInitialised only; setting either one
        /// later does not rebuild Location.
        /// </summary>
        public string FromLocation
        {
            get
            {
                return Entity?.FromLocation;
            }
            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(Entity.FromLocation, value))
                    {
                        Entity.FromLocation = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => FromLocation);
                }
            }
        }
        public string ToLocation
        {
            get
            {
                return Entity?.ToLocation;
            }
            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(Entity.ToLocation, value))
                    {
                        Entity.ToLocation = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => ToLocation);
                }
            }
        }
        public string CompanyName
        {
            get
            {
                return Entity?.CompanyName;
            }
            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(Entity.CompanyName, value))
                    {
                        Entity.CompanyName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => CompanyName);
                }
            }
        }
        /// <summary>
        /// Unlike the nullable properties, a missing entity reads as false here, which looks the
        /// same as an entity whose flag is false. OnInitialised reads IsAudit rather than this
        /// property.
        /// </summary>
        public bool IsAuditInspection
        {
            get
            {
                return Entity == null ? false : Entity.IsAuditInspection;
            }
            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(Entity.IsAuditInspection, value))
                    {
                        Entity.IsAuditInspection = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => IsAuditInspection);
                }
            }
        }
        public string VesselName
        {
            get
            {
                return Entity?.VesselName;
            }
            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => VesselName);
                }
            }
        }
        public string InspectionStatus
        {
            get
            {
                return Entity?.InspectionStatus;
            }
            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(Entity.InspectionStatus, value))
                    {
                        Entity.InspectionStatus = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => InspectionStatus);
                }
            }
        }
        public DateTime? ManagementStartDate
        {
            get
            {
                return Entity?.ManagementStartDate;
            }
            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(Entity.ManagementStartDate, value))
                    {
                        Entity.ManagementStartDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => ManagementStartDate);
                }
            }
        }
        public string PosId
        {
            get
            {
                return Entity?.PosId;
            }
            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(Entity.PosId, value))
                    {
                        Entity.PosId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => PosId);
                }
            }
        }
        public string ActivityPortName
        {
            get
            {
                return Entity?.ActivityPortName;
            }
            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(Entity.ActivityPortName, value))
                    {
                        Entity.ActivityPortName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => ActivityPortName);
                }
            }
        }
        public DateTime? ActivityFromDate
        {
            get
            {
                return Entity?.ActivityFromDate;
            }
            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(Entity.ActivityFromDate, value))
                    {
                        Entity.ActivityFromDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => ActivityFromDate);
                }
            }
        }
        /// <summary>
        /// A non-blank value here makes OnInitialised disable selection and build
        /// PortActivityFullName.
        /// </summary>
        public string PpaId
        {
            get
            {
                return Entity?.PpaId;
            }
            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(Entity.PpaId, value))
                    {
                        Entity.PpaId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => PpaId);
                }
            }
        }
        /// <summary>
        /// Used only as the first half of PortActivityFullName, and only when PpaId is set.
        /// </summary>
        public string PortCountryCode
        {
            get
            {
                return Entity?.PortCountryCode;
            }
            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(Entity.PortCountryCode, value))
                    {
                        Entity.PortCountryCode = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => PortCountryCode);
                }
            }
        }
        public string PortId
        {
            get
            {
                return Entity?.PortId;
            }
            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(Entity.PortId, value))
                    {
                        Entity.PortId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => PortId);
                }
            }
        }
        /// <summary>
        /// Read by OnInitialised to choose Internal or External in InspType; a missing entity reads
        /// as false and so shows External.
        /// </summary>
        public bool IsInternal
        {
            get
            {
                return Entity == null ? false : Entity.IsInternal;
            }
            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(Entity.IsInternal, value))
                    {
                        Entity.IsInternal = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => IsInternal);
                }
            }
        }
        /// <summary>
        /// Read by OnInitialised to choose Audit or Inspection in InspType.
        /// </summary>
        public bool IsAudit
        {
            get
            {
                return Entity == null ? false : Entity.IsAudit;
            }
            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(Entity.IsAudit, value))
                    {
                        Entity.IsAudit = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => IsAudit);
                }
            }
        }
        public DateTime? InspectionClosedDate
        {
            get
            {
                return Entity?.InspectionClosedDate;
            }
            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(Entity.InspectionClosedDate, value))
                    {
                        Entity.InspectionClosedDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => InspectionClosedDate);
                }
            }
        }
        public string StatusShortCode
        {
            get
            {
                return Entity?.StatusShortCode;
            }
            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(Entity.StatusShortCode, value))
                    {
                        Entity.StatusShortCode = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => StatusShortCode);
                }
            }
        }
        public string StatusDescription
        {
            get
            {
                return Entity?.StatusDescription;
            }
            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => StatusDescription);
                }
            }
        }        
        /// <summary>
        /// A missing entity reads as zero, so a zero count does not by itself show that an entity
        /// is present.
        /// </summary>
        public int TotalFindingCount
        {
            get
            {
                return Entity == null ? 0 : Entity.TotalFindingCount;
            }
            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(Entity.TotalFindingCount, value))
                    {
                        Entity.TotalFindingCount = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => TotalFindingCount);
                }
            }
        }
        public int OutStandingFindingCount
        {
            get
            {
                return Entity == null ? 0 : Entity.OutStandingFindingCount;
            }
            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(Entity.OutStandingFindingCount, value))
                    {
                        Entity.OutStandingFindingCount = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => OutStandingFindingCount);
                }
            }
        }
        public int OverdueFindingCount
        {
            get
            {
                return Entity == null ? 0 : Entity.OverdueFindingCount;
            }
            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(Entity.OverdueFindingCount, value))
                    {
                        Entity.OverdueFindingCount = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => OverdueFindingCount);
                }
            }
        }
        /// <summary>
        /// Only equality with the week key matters to OnInitialised: any other value, including
        /// null, produces month labels.
        /// </summary>
        public string IntervalTypeId
        {
            get
            {
                return Entity?.IntervalTypeId;
            }
            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(Entity.IntervalTypeId, value))
                    {
                        Entity.IntervalTypeId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => IntervalTypeId);
                }
            }
        }
        /// <summary>
        /// Changing this after construction updates the entity but not PortAlertStatusKPI or
        /// PortAlertStatusTooltip, since SetAlertPriorityStatus is not called from this setter.
        /// </summary>
        public string PriorityId
        {
            get
            {
                return Entity?.PriorityId;
            }
            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(Entity.PriorityId, value))
                    {
                        Entity.PriorityId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => PriorityId);
                }
            }
        }
        /// <summary>
        /// A blank name makes OnInitialised leave InspectorDetails null, whatever the inspected-by
        /// flags say.
        /// </summary>
        public string InspectorName
        {
            get
            {
                return Entity?.InspectorName;
            }
            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(Entity.InspectorName, value))
                    {
                        Entity.InspectorName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => InspectorName);
                }
            }
        }
        public string InspectorTitle
        {
            get
            {
                return Entity?.InspectorTitle;
            }
            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(Entity.InspectorTitle, value))
                    {
                        Entity.InspectorTitle = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => InspectorTitle);
                }
            }
        }
        public string InspectorDepartment
        {
            get
            {
                return Entity?.InspectorDepartment;
            }
            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(Entity.InspectorDepartment, value))
                    {
                        Entity.InspectorDepartment = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => InspectorDepartment);
                }
            }
        }
        /// <summary>
        /// Checked first by OnInitialised, so it wins over the office flag when both are true.
        /// </summary>
        public bool IsInspectedByShipStaff
        {
            get
            {
                return Entity == null ? false : Entity.IsInspectedByShipStaff;
            }
            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(Entity.IsInspectedByShipStaff, value))
                    {
                        Entity.IsInspectedByShipStaff = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => IsInspectedByShipStaff);
                }
            }
        }
        /// <summary>
        /// Takes effect in OnInitialised only when IsInspectedByShipStaff is false.
        /// </summary>
        public bool IsInspectedByOffice
        {
            get
            {
                return Entity == null ? false : Entity.IsInspectedByOffice;
            }
            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(Entity.IsInspectedByOffice, value))
                    {
                        Entity.IsInspectedByOffice = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => IsInspectedByOffice);
                }
            }
        }
        /// <summary>
        /// OnInitialised does not read this flag; the Third Party label there comes from the two
        /// other flags both being false.
        /// </summary>
        public bool IsInspectedByThirdParty
        {
            get
            {
                return Entity == null ? false : Entity.IsInspectedByThirdParty;
            }
            set
            {
                if(Entity != null)
                {
                    if (!Object.Equals(Entity.IsInspectedByThirdParty, value))
                    {
                        Entity.IsInspectedByThirdParty = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => IsInspectedByThirdParty);
                }
            }
        }

        /// <summary>
        /// Computes every display-only value from the pass-through properties. It relies on the
        /// base constructor having already stored the entity, which is why both constructors call
        /// it last. Each assignment goes through a raising setter except InspectorDetails.
        /// </summary>
        private void OnInitialised()
        {

            // Concatenating null adds nothing: FromLocation "Alpha" with ToLocation "Beta" gives
            // "Alpha to Beta", and a blank ToLocation gives just "Alpha". A null FromLocation with
            // ToLocation "Beta" gives " to Beta".
            Location = FromLocation + (!string.IsNullOrWhiteSpace(ToLocation) ? " to " + ToLocation : null);
            // The week key picks the week codes; every other IntervalTypeId, null included, falls
            // through to the month codes.
            var shortCode = IntervalTypeId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(InspIntervalUnit.Week) ? "W" : "M";
            var longCode = IntervalTypeId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(InspIntervalUnit.Week) ? "Weeks" : "Months";
            // DefaultInterval 6 with a non-week type gives "6 M" here and "6 Months" below; a null
            // interval is treated as 0, so it gives null for both.
            Interval = (DefaultInterval ?? 0) > 0 ? DefaultInterval.Value + " " + shortCode : null;
            IntervalDesc = (DefaultInterval ?? 0) > 0 ? DefaultInterval.Value + " " + longCode : null;
            // For example, IsInternal true and IsAudit false give "Internal - Inspection", and
            // both false give "External - Inspection".
            InspType = (IsInternal ? "Internal" : "External") + " - " + (IsAudit ? "Audit" : "Inspection");
            // Rows already linked to a PpaId cannot be selected; a null or whitespace PpaId allows
            // selection.
            IsSelectionEnable = string.IsNullOrWhiteSpace(PpaId);

            if (!IsSelectionEnable)
            {
                // With PortCountryCode "XX" and ActivityPortName "Port" this gives "XX - Port";
                // rows that can be selected keep PortActivityFullName null.
                PortActivityFullName = PortCountryCode + " - " + ActivityPortName;
            }

            // Runs after the selection setup and reads only PriorityId, so moving this call within
            // the method does not change the result.
            SetAlertPriorityStatus();

            // The initial empty value is always replaced by one of the three branches below.
            var c = string.Empty;

            // The checks run in order, so ship staff takes priority over office, and office over
            // the remaining case.
            if (IsInspectedByShipStaff)
            {
                c = "Ship Staff";
            }
            else if (IsInspectedByOffice)
            {
                c = "Office Staff";
            }
            else
            {
                // Reached whenever both earlier flags are false, including when
                // IsInspectedByThirdParty is also false.
                c = "Third Party";
            }

            // Without a name no inspector text is built at all, so the category label alone is
            // never shown.
            if (!string.IsNullOrWhiteSpace(InspectorName))
            {
                // Gives, for example, "Office Staff - " followed by the inspector name when only
                // the office flag is set.
                _inspectorDetails = c + " - " + InspectorName;
                // Needed because the backing field was written directly, which skips the notice
                // the InspectorDetails setter would raise.
                RaisePropertyChanged(() => InspectorDetails);
            }
        }

        /// <summary>
        /// Each display-only property below stores its value and raises a notice on every set, with
        /// no equality check, unlike the entity-backed ones. None of them marks the row dirty.
        /// </summary>
        public string Location
        {
            get { return _location; }
            set
            {
                _location = value;
                RaisePropertyChanged(() => Location);
            }
        }

        public string Interval
        {
            get { return _interval; }
            set
            {
                _interval = value;
                RaisePropertyChanged(() => Interval);
            }
        }

        public string IntervalDesc
        {
            get { return _intervalDesc; }
            set
            {
                _intervalDesc = value;
                RaisePropertyChanged(() => IntervalDesc);
            }
        }

        public string InspType
        {
            get { return _inspType; }
            set
            {
                _inspType = value;
                RaisePropertyChanged(() => InspType);
            }
        }

        public string PortActivityFullName
        {
            get { return _portActivityFullName; }
            set
            {
                _portActivityFullName = value;
                RaisePropertyChanged(() => PortActivityFullName);
            }
        }

        /// <summary>
        /// Set by OnInitialised to whether PpaId is blank; a caller can still override it
        /// afterwards through this setter.
        /// </summary>
        public bool IsSelectionEnable
        {
            get { return _isSelectionEnable; }
            set
            {
                _isSelectionEnable = value;
                RaisePropertyChanged(() => IsSelectionEnable);
            }
        }

        /// <summary>
        /// Holds the light picked by SetAlertPriorityStatus, or the KPI default when no priority
        /// matched.
        /// </summary>
        public KPI PortAlertStatusKPI
        {
            get { return _portAlertStatusKPI; }
            set
            {
                _portAlertStatusKPI = value;
                RaisePropertyChanged(() => PortAlertStatusKPI);
            }
        }

        public string PortAlertStatusTooltip
        {
            get { return _portAlertStatusTooltip; }
            set
            {
                _portAlertStatusTooltip = value;
                RaisePropertyChanged(() => PortAlertStatusTooltip);
            }
        }

        /// <summary>
        /// Holds the category-and-name text built by OnInitialised; null when there was no
        /// inspector name.
        /// </summary>
        public string InspectorDetails
        {
            get { return _inspectorDetails; }
            set
            {
                _inspectorDetails = value;
                RaisePropertyChanged(() => InspectorDetails);
            }
        }
        /// <summary>
        /// Pure view state for selecting this row; it is not stored on the entity and does not mark
        /// the row dirty.
        /// </summary>
        public bool IsInspSelected
        {
            get { return _isInspSelected; }
            set
            {
                _isInspSelected = value;
                RaisePropertyChanged(() => IsInspSelected);
            }
        }

        /// <summary>
        /// Wraps the entity through the two-argument base constructor, then fills the display
        /// fields.
        /// </summary>
        public InspectionOverviewPlanningResponseViewModel(Contracts.Custom.Inspections.InspectionOverviewPlanningResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            // Must run after the base constructor so that the pass-through getters see the wrapped
            // entity.
            OnInitialised();
        }
    
        /// <summary>
        /// Initializes a new instance of <see cref="InspectionOverviewPlanningResponseViewModel"/> over an existing entity.
        /// </summary>
        public InspectionOverviewPlanningResponseViewModel(Contracts.Custom.Inspections.InspectionOverviewPlanningResponse entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Fills the display fields the same way as the other constructor, so both ways of
            // building the row show the same values. The isStartMarkingDirty flag only reaches the
            // base constructor.
            OnInitialised();
        }
}
}
