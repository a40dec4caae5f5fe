/*
 * Wraps an InspectionTemplateResponse so views can bind to its fields and open the template's
 * vessel mapping screen. Each entity-backed property reads through to Entity. When no entity is
 * wrapped, the getters return null, false or 0. Each setter writes to Entity only when the value
 * differs, then marks the wrapper dirty through AddConditionalIsDirty and raises a change
 * notification. VesselMappingEnabled is the one property held on the wrapper rather than the
 * entity. NavigateVessel copies it into the navigation parameter when the command runs, so it must
 * be set beforehand to reach the opened view.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// All entity-backed setters share one pattern. With no entity they do nothing and raise no
    /// notification. With an entity they raise PropertyChanged on every assignment, even an
    /// unchanged one, but call AddConditionalIsDirty only when the stored value actually changes.
    /// </summary>
    public class InspectionTemplateResponseViewModel : BaseEntityWrapper<InspectionTemplateResponse>
    {
        /// <summary>
        /// Wraps the given entity in the given context.
        /// </summary>
        public InspectionTemplateResponseViewModel(InspectionTemplateResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context, false, true, true)
        {
        }

        #region [.Voy Navigation Command.]

        /// <summary>
        /// Created on the first read of NavigateVesselCommand and reused afterwards, so every
        /// binding that reads the property gets the same command instance.
        /// </summary>
        private RelayCommand _navigateVesselCommand;

        public RelayCommand NavigateVesselCommand
        {
            get { return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel)); }
        }
        private int _templateNumber;
        /// <summary>
        /// Held only on this wrapper, never on the entity, so changing it does not mark the wrapper
        /// dirty; NavigateVessel reads it at the moment the command executes.
        /// </summary>
        private bool _vesselMappingEnabled;

        /// <summary>
        /// Opens the add/edit inspection template view for this template in view mode, with the
        /// vessel mapping tab selected. TplId goes through the null-safe getter, so with no entity
        /// the parameter carries a null template id rather than throwing.
        /// </summary>
        private void NavigateVessel()
        {
            var param = new MarineMaintenanceParameter()
            {
                InspectionTemplateId = this.TplId,
                IsInViewMode = true,
                VesselMappingEnabled = _vesselMappingEnabled,
                ShowVesselMappingTabSelected = true
            };
            // The navigation service receives this wrapper's NavigationContext together with the
            // parameter built above; nothing on this wrapper is changed by the call.
            VMService.ModuleNavigationService.MarineMaintenance.NavigateToAddEditInspectionTemplateView(NavigationContext, param);
        }
        #endregion [.Voy Navigation Command]
        /// <summary>
        /// Gets or sets the template identifier.
        /// </summary>
        /// <value>The template identifier.</value>
        public string TplId
        {
            // Returns null instead of throwing when no entity is wrapped, so bindings on an empty
            // wrapper show a blank value rather than failing.
            get { return this.Entity != null ? this.Entity.TplId : null; }
            set
            {
                if (this.Entity != null)
                {
                    // Static object.Equals compares null-safely, so null to null counts as
                    // unchanged and null to any string counts as a change. String equality here is
                    // ordinal and case-sensitive, so changing "a" to "A" writes the value and
                    // marks the wrapper dirty.
                    if (!Equals(this.Entity.TplId, value))
                    {
                        this.Entity.TplId = value;
                        this.AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so listeners hear about every
                    // assignment; the lambda supplies the property name and keeps it in step with
                    // renames.
                    RaisePropertyChanged(() => TplId);
                }
            }
        }
        /// <summary>
        /// Gets or sets the name of the template.
        /// </summary>
        /// <value>The name of the template.</value>
        public string TemplateName
        {
            get { return this.Entity != null ? this.Entity.TemplateName : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.TemplateName, value))
                    {
                        this.Entity.TemplateName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TemplateName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the vrp identifier.
        /// </summary>
        /// <value>The vrp identifier.</value>
        public string VrpId
        {
            get { return this.Entity != null ? this.Entity.VrpId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.VrpId, value))
                    {
                        this.Entity.VrpId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VrpId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the type of the inspection.
        /// </summary>
        /// <value>The type of the inspection.</value>
        public string InspectionType
        {
            get { return this.Entity != null ? this.Entity.InspectionType : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.InspectionType, value))
                    {
                        this.Entity.InspectionType = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InspectionType);
                }
            }
        }

        /// <summary>
        /// Gets or sets the version number.
        /// </summary>
        /// <value>The version number.</value>
        public decimal? VersionNumber
        {
            get { return this.Entity != null ? this.Entity.VersionNumber : null; }
            set
            {
                if (this.Entity != null)
                {
                    // Decimal equality is numeric, so replacing 2.0 with 2.00 counts as unchanged:
                    // the entity keeps 2.0 and no dirty mark is added, although the notification
                    // below still fires. Going from null to 0 does count as a change.
                    if (!Equals(this.Entity.VersionNumber, value))
                    {
                        this.Entity.VersionNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VersionNumber);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is active.
        /// </summary>
        /// <value><c>true</c> if this instance is active; otherwise, <c>false</c>.</value>
        public bool IsActive
        {
            // With no entity this reports false, the same as an inactive template, so a binding
            // cannot tell the two cases apart.
            get { return this.Entity != null && this.Entity.IsActive; }
            set
            {
                if (this.Entity != null)
                {
                    // The bool is boxed for object.Equals; assigning true over true is equal, so
                    // re-checking an already checked box leaves the dirty state alone.
                    if (!Equals(this.Entity.IsActive, value))
                    {
                        this.Entity.IsActive = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is default.
        /// </summary>
        /// <value><c>true</c> if this instance is default; otherwise, <c>false</c>.</value>
        public bool IsDefault
        {
            get { return this.Entity != null && this.Entity.IsDefault; }
            set
            {
                if (this.Entity != null)
                {
                    // Only this entity's flag is written; no other template wrapper has its
                    // IsDefault cleared here.
                    if (!Equals(this.Entity.IsDefault, value))
                    {
                        this.Entity.IsDefault = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDefault);
                }
            }
        }

        /// <summary>
        /// Gets or sets the status identifier.
        /// </summary>
        /// <value>The status identifier.</value>
        public string StatusId
        {
            get { return this.Entity != null ? this.Entity.StatusId : null; }
            set
            {
                if (this.Entity != null)
                {
                    // StatusId and StatusDescription are set independently; changing one does not
                    // update the other.
                    if (!Equals(this.Entity.StatusId, value))
                    {
                        this.Entity.StatusId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the status description.
        /// </summary>
        /// <value>The status description.</value>
        public string StatusDescription
        {
            get { return this.Entity != null ? this.Entity.StatusDescription : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.StatusDescription, value))
                    {
                        this.Entity.StatusDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusDescription);
                }
            }
        }

        public System.DateTime? SubmittedOn
        {
            get { return this.Entity != null ? this.Entity.SubmittedOn : null; }
            set
            {
                if (this.Entity != null)
                {
                    // DateTime equality compares ticks only, so a value with the same ticks but a
                    // different DateTimeKind counts as unchanged and is not written to the entity.
                    if (!Equals(this.Entity.SubmittedOn, value))
                    {
                        this.Entity.SubmittedOn = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SubmittedOn);
                }
            }
        }

        public string SubmittedBy
        {
            get { return this.Entity != null ? this.Entity.SubmittedBy : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.SubmittedBy, value))
                    {
                        this.Entity.SubmittedBy = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SubmittedBy);
                }
            }
        }

        public System.DateTime? CreatedOn
        {
            get { return this.Entity != null ? this.Entity.CreatedOn : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CreatedOn, value))
                    {
                        this.Entity.CreatedOn = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedOn);
                }
            }
        }

        public string CreatedBy
        {
            get { return this.Entity != null ? this.Entity.CreatedBy : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CreatedBy, value))
                    {
                        this.Entity.CreatedBy = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedBy);
                }
            }
        }

        /// <summary>
        /// Gets or sets the mapped vessel count.
        /// </summary>
        /// <value>The mapped vessel count.</value>
        public int MappedVesselCount
        {
            // Falls back to 0 with no entity, whereas InspectionReportedCount is nullable and
            // falls back to null.
            get { return this.Entity != null ? this.Entity.MappedVesselCount : 0; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.MappedVesselCount, value))
                    {
                        this.Entity.MappedVesselCount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MappedVesselCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the inspection reported count.
        /// </summary>
        /// <value>The inspection reported count.</value>
        public int? InspectionReportedCount
        {
            get { return this.Entity != null ? this.Entity.InspectionReportedCount : null; }
            set
            {
                if (this.Entity != null)
                {
                    // If the entity already holds null, assigning null again is equal and skips
                    // the dirty mark, while assigning 0 is a change and is written.
                    if (!Equals(this.Entity.InspectionReportedCount, value))
                    {
                        this.Entity.InspectionReportedCount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InspectionReportedCount);
                }
            }
        }
        /// <summary>
        /// Gets or sets the Range Minimum Value
        /// </summary>
        /// <value>The minimum scale value.</value>
        public int? MinimumScaleValue
        {
            get { return this.Entity != null ? this.Entity.MinimumScaleValue : null; }
            set
            {
                if (this.Entity != null)
                {
                    // Stored exactly as given; this setter does not compare the value with
                    // MaximumScaleValue, so each bound is set independently.
                    if (!Equals(this.Entity.MinimumScaleValue, value))
                    {
                        this.Entity.MinimumScaleValue = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MinimumScaleValue);
                }
            }
        }
        /// <summary>
        /// Gets or sets the Range Maximum Value
        /// </summary>
        /// <value>The Maximum Scale Value.</value>
        public int? MaximumScaleValue
        {
            get { return this.Entity != null ? this.Entity.MaximumScaleValue : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.MaximumScaleValue, value))
                    {
                        this.Entity.MaximumScaleValue = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MaximumScaleValue);
                }
            }
        }
        /// <summary>
        /// Gets or sets IsOfficeApprovalRequired
        /// </summary>
        /// <value><c>true</c> if office approval is required; otherwise, <c>false</c>.</value>
        public bool IsOfficeApprovalRequired
        {
            get { return this.Entity != null && this.Entity.IsOfficeApprovalRequired; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.IsOfficeApprovalRequired, value))
                    {
                        this.Entity.IsOfficeApprovalRequired = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsOfficeApprovalRequired);
                }
            }
        }
        /// <summary>
        /// Gets or sets IsTemplateRiskRatingApplicable
        /// </summary>
        /// <value><c>true</c> if the template risk rating is applicable; otherwise, <c>false</c>.</value>
        public bool IsTemplateRiskRatingApplicable
        {
            get { return this.Entity != null && this.Entity.IsTemplateRiskRatingApplicable; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.IsTemplateRiskRatingApplicable, value))
                    {
                        this.Entity.IsTemplateRiskRatingApplicable = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsTemplateRiskRatingApplicable);
                }
            }
        }

        /// <summary>
        /// Unlike the entity-backed properties, this setter stores the value even when no entity is
        /// wrapped. It raises the notification on every assignment and never calls
        /// AddConditionalIsDirty.
        /// </summary>
        public bool VesselMappingEnabled
        {
            get { return _vesselMappingEnabled; }
            set
            {
                _vesselMappingEnabled = value;
                RaisePropertyChanged(() => VesselMappingEnabled);
            }
        }
    }
}
