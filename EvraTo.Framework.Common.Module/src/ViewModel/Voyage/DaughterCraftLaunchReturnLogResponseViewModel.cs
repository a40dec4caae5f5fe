/*
 * Wraps a DaughterCraftLaunchReturnLogResponse entity so a view can bind to it, and opens the
 * launch or return detail view for that entry. Most properties read through to the wrapped Entity.
 * Their setters run a Changing hook that may replace the value, store it only if it differs, mark
 * the wrapper dirty, then run a Changed hook. PersonInCharge and MotherVesId live on the wrapper
 * itself, not on the entity. The constructor builds a fresh entity, calls OnCreated, then
 * OnInitialised, which derives PersonInCharge from the crew name parts. ViewLaunchDetailCommand
 * sends the entry's ids to the navigation service and is gated by a security permission.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Reflection;
using EvraTo.Framework.Common.Model.Marine.Enumerations;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common;

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage
{
    public partial class DaughterCraftLaunchReturnLogResponseViewModel : BaseEntityWrapper<DaughterCraftLaunchReturnLogResponse>
    {
        /// <summary>
        /// Filled once by OnInitialised from the crew name parts; the CrewForeName, CrewMiddleName
        /// and CrewSurname setter bodies do not recompute it.
        /// </summary>
        private string _personInCharge;
        /// <summary>
        /// Kept on the wrapper rather than the entity, so changing it does not mark the wrapper
        /// dirty; ViewLaunchDetail reads this field directly as the mother vessel id.
        /// </summary>
        private string _motherVesId;
        /// <summary>
        /// Cache for the lazily built command, so bindings always get the same instance.
        /// </summary>
        private RelayCommand _viewLaunchDetailCommand;
        #region Properties

        /// <summary>
        /// Every entity-backed property below follows this pattern. With no Entity, the getter
        /// yields the type default and the setter ignores the write entirely, raising no
        /// notification.
        /// </summary>
        public string PdlId
        {
            get
            {
                return Entity == null ? default(global::System.String) : Entity.PdlId;
            }

            set
            {
                if (Entity != null)
                {
                    // Runs before the equality test, so a hook that rewrites the value through ref
                    // decides what counts as a change. If it rewrites the value to the stored one,
                    // nothing is stored and nothing is marked dirty.
                    OnPdlIdChanging(ref value);

                    // Object.Equals treats two nulls as equal, so assigning null over null is not
                    // a change and leaves the dirty state alone.
                    if ((Object.Equals(Entity.PdlId, value) == false))
                    {
                        Entity.PdlId = value;
                        // Reached only on a real change; assigning the same value again never
                        // marks the wrapper dirty.
                        AddConditionalIsDirty();
                        OnPdlIdChanged();
                    }

                    // Raised whenever an Entity exists, even when the value was equal and nothing
                    // was stored, so bound views refresh on every assignment.
                    RaisePropertyChanged(() => PdlId);
                }
            }
        }

        /// <summary>
        /// Passed to the detail view by ViewLaunchDetail, which turns a blank or whitespace value
        /// into null.
        /// </summary>
        public string PosId
        {
            get
            {
                return Entity == null ? default(global::System.String) : Entity.PosId;
            }

            set
            {
                if (Entity != null)
                {
                    OnPosIdChanging(ref value);

                    if ((Object.Equals(Entity.PosId, value) == false))
                    {
                        Entity.PosId = value;
                        AddConditionalIsDirty();
                        OnPosIdChanged();
                    }

                    RaisePropertyChanged(() => PosId);
                }
            }
        }

        /// <summary>
        /// Decides which detail view ViewLaunchDetail opens. It must equal the key of
        /// DaughterLaunchReturnType.Launch or Return; any other value, including blank, makes the
        /// command do nothing.
        /// </summary>
        public string TypeId
        {
            get
            {
                return Entity == null ? default(global::System.String) : Entity.TypeId;
            }

            set
            {
                if (Entity != null)
                {
                    OnTypeIdChanging(ref value);

                    if ((Object.Equals(Entity.TypeId, value) == false))
                    {
                        Entity.TypeId = value;
                        AddConditionalIsDirty();
                        OnTypeIdChanged();
                    }

                    RaisePropertyChanged(() => TypeId);
                }
            }
        }

        /// <summary>
        /// Not consulted when choosing a detail view; only TypeId is compared.
        /// </summary>
        public string TypeName
        {
            get
            {
                return Entity == null ? default(global::System.String) : Entity.TypeName;
            }

            set
            {
                if (Entity != null)
                {
                    OnTypeNameChanging(ref value);

                    if ((Object.Equals(Entity.TypeName, value) == false))
                    {
                        Entity.TypeName = value;
                        AddConditionalIsDirty();
                        OnTypeNameChanged();
                    }

                    RaisePropertyChanged(() => TypeName);
                }
            }
        }

        /// <summary>
        /// Sent to the detail view as DaughterVesselId, with blank values turned into null.
        /// </summary>
        public string DaughterVesId
        {
            get
            {
                return Entity == null ? default(global::System.String) : Entity.DaughterVesId;
            }

            set
            {
                if (Entity != null)
                {
                    OnDaughterVesIdChanging(ref value);

                    if ((Object.Equals(Entity.DaughterVesId, value) == false))
                    {
                        Entity.DaughterVesId = value;
                        AddConditionalIsDirty();
                        OnDaughterVesIdChanged();
                    }

                    RaisePropertyChanged(() => DaughterVesId);
                }
            }
        }

        /// <summary>
        /// Sent to the detail view unchanged. Unlike the ids, a blank name is not turned into null.
        /// </summary>
        public string DaughterName
        {
            get
            {
                return Entity == null ? default(global::System.String) : Entity.DaughterName;
            }

            set
            {
                if (Entity != null)
                {
                    OnDaughterNameChanging(ref value);

                    if ((Object.Equals(Entity.DaughterName, value) == false))
                    {
                        Entity.DaughterName = value;
                        AddConditionalIsDirty();
                        OnDaughterNameChanged();
                    }

                    RaisePropertyChanged(() => DaughterName);
                }
            }
        }

        /// <summary>
        /// Nullable, so with no Entity the getter returns null rather than a date. The boxed values
        /// are compared by value, so assigning an equal date is not a change.
        /// </summary>
        public global::System.Nullable<global::System.DateTime> Date
        {
            get
            {
                return Entity == null ? default(global::System.Nullable<global::System.DateTime>) : Entity.Date;
            }

            set
            {
                if (Entity != null)
                {
                    OnDateChanging(ref value);

                    if ((Object.Equals(Entity.Date, value) == false))
                    {
                        Entity.Date = value;
                        AddConditionalIsDirty();
                        OnDateChanged();
                    }

                    RaisePropertyChanged(() => Date);
                }
            }
        }
        
        public string CrewId
        {
            get
            {
                return Entity == null ? default(global::System.String) : Entity.CrewId;
            }

            set
            {
                if (Entity != null)
                {
                    OnCrewIdChanging(ref value);

                    if ((Object.Equals(Entity.CrewId, value) == false))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                        OnCrewIdChanged();
                    }

                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        /// <summary>
        /// One of the parts GetFullName joins into PersonInCharge; a whitespace-only value counts
        /// as missing there.
        /// </summary>
        public string CrewForeName
        {
            get
            {
                return Entity == null ? default(global::System.String) : Entity.CrewForeName;
            }

            set
            {
                if (Entity != null)
                {
                    OnCrewForeNameChanging(ref value);

                    if ((Object.Equals(Entity.CrewForeName, value) == false))
                    {
                        Entity.CrewForeName = value;
                        AddConditionalIsDirty();
                        OnCrewForeNameChanged();
                    }

                    RaisePropertyChanged(() => CrewForeName);
                }
            }
        }

        /// <summary>
        /// Optional in GetFullName: when blank, the full name is just surname and forename.
        /// </summary>
        public string CrewMiddleName
        {
            get
            {
                return Entity == null ? default(global::System.String) : Entity.CrewMiddleName;
            }

            set
            {
                if (Entity != null)
                {
                    OnCrewMiddleNameChanging(ref value);

                    if ((Object.Equals(Entity.CrewMiddleName, value) == false))
                    {
                        Entity.CrewMiddleName = value;
                        AddConditionalIsDirty();
                        OnCrewMiddleNameChanged();
                    }

                    RaisePropertyChanged(() => CrewMiddleName);
                }
            }
        }

        /// <summary>
        /// Required by GetFullName; without it PersonInCharge becomes an empty string.
        /// </summary>
        public string CrewSurname
        {
            get
            {
                return Entity == null ? default(global::System.String) : Entity.CrewSurname;
            }

            set
            {
                if (Entity != null)
                {
                    OnCrewSurnameChanging(ref value);

                    if ((Object.Equals(Entity.CrewSurname, value) == false))
                    {
                        Entity.CrewSurname = value;
                        AddConditionalIsDirty();
                        OnCrewSurnameChanged();
                    }

                    RaisePropertyChanged(() => CrewSurname);
                }
            }
        }

        public string CrewIdTp
        {
            get
            {
                return Entity == null ? default(global::System.String) : Entity.CrewIdTp;
            }

            set
            {
                if (Entity != null)
                {
                    OnCrewIdTpChanging(ref value);

                    if ((Object.Equals(Entity.CrewIdTp, value) == false))
                    {
                        Entity.CrewIdTp = value;
                        AddConditionalIsDirty();
                        OnCrewIdTpChanged();
                    }

                    RaisePropertyChanged(() => CrewIdTp);
                }
            }
        }
        
        /// <summary>
        /// Returns 0 when there is no Entity, which a caller cannot tell apart from a real count of
        /// zero.
        /// </summary>
        public int OnBoardCrewCount
        {
            get
            {
                return Entity == null ? default(global::System.Int32) : Entity.OnBoardCrewCount;
            }

            set
            {
                if (Entity != null)
                {
                    OnOnBoardCrewCountChanging(ref value);

                    if ((Object.Equals(Entity.OnBoardCrewCount, value) == false))
                    {
                        Entity.OnBoardCrewCount = value;
                        AddConditionalIsDirty();
                        OnOnBoardCrewCountChanged();
                    }

                    RaisePropertyChanged(() => OnBoardCrewCount);
                }
            }
        }

        public int ThirdPartyCrewCount
        {
            get
            {
                return Entity == null ? default(global::System.Int32) : Entity.ThirdPartyCrewCount;
            }

            set
            {
                if (Entity != null)
                {
                    OnThirdPartyCrewCountChanging(ref value);

                    if ((Object.Equals(Entity.ThirdPartyCrewCount, value) == false))
                    {
                        Entity.ThirdPartyCrewCount = value;
                        AddConditionalIsDirty();
                        OnThirdPartyCrewCountChanged();
                    }

                    RaisePropertyChanged(() => ThirdPartyCrewCount);
                }
            }
        }

        public int PaxCount
        {
            get
            {
                return Entity == null ? default(global::System.Int32) : Entity.PaxCount;
            }

            set
            {
                if (Entity != null)
                {
                    OnPaxCountChanging(ref value);

                    if ((Object.Equals(Entity.PaxCount, value) == false))
                    {
                        Entity.PaxCount = value;
                        AddConditionalIsDirty();
                        OnPaxCountChanged();
                    }

                    RaisePropertyChanged(() => PaxCount);
                }
            }
        }

        /// <summary>
        /// Boxed decimals compare by numeric value, not scale. If the entity holds 1.0 and 1.00 is
        /// assigned, Equals is true, so the entity keeps 1.0 and nothing is marked dirty.
        /// </summary>
        public global::System.Nullable<decimal> TotalRob
        {
            get
            {
                return Entity == null ? default(global::System.Nullable<decimal>) : Entity.TotalRob;
            }

            set
            {
                if (Entity != null)
                {
                    OnTotalRobChanging(ref value);

                    if ((Object.Equals(Entity.TotalRob, value) == false))
                    {
                        Entity.TotalRob = value;
                        AddConditionalIsDirty();
                        OnTotalRobChanged();
                    }

                    RaisePropertyChanged(() => TotalRob);
                }
            }
        }
        
        public string Remarks
        {
            get
            {
                return Entity == null ? default(global::System.String) : Entity.Remarks;
            }

            set
            {
                if (Entity != null)
                {
                    OnRemarksChanging(ref value);

                    if ((Object.Equals(Entity.Remarks, value) == false))
                    {
                        Entity.Remarks = value;
                        AddConditionalIsDirty();
                        OnRemarksChanged();
                    }

                    RaisePropertyChanged(() => Remarks);
                }
            }
        }

        public string DamageDescription
        {
            get
            {
                return Entity == null ? default(global::System.String) : Entity.DamageDescription;
            }

            set
            {
                if (Entity != null)
                {
                    OnDamageDescriptionChanging(ref value);

                    if ((Object.Equals(Entity.DamageDescription, value) == false))
                    {
                        Entity.DamageDescription = value;
                        AddConditionalIsDirty();
                        OnDamageDescriptionChanged();
                    }

                    RaisePropertyChanged(() => DamageDescription);
                }
            }
        }

        /// <summary>
        /// Reads false with no Entity, the same as an entry marked undamaged.
        /// </summary>
        public bool IsDamaged
        {
            get
            {
                return Entity == null ? default(global::System.Boolean) : Entity.IsDamaged;
            }

            set
            {
                if (Entity != null)
                {
                    OnIsDamagedChanging(ref value);

                    if ((Object.Equals(Entity.IsDamaged, value) == false))
                    {
                        Entity.IsDamaged = value;
                        AddConditionalIsDirty();
                        OnIsDamagedChanged();
                    }

                    RaisePropertyChanged(() => IsDamaged);
                }
            }
        }

        public string UpdatedBy
        {
            get
            {
                return Entity == null ? default(global::System.String) : Entity.UpdatedBy;
            }

            set
            {
                if (Entity != null)
                {
                    OnUpdatedByChanging(ref value);

                    if ((Object.Equals(Entity.UpdatedBy, value) == false))
                    {
                        Entity.UpdatedBy = value;
                        AddConditionalIsDirty();
                        OnUpdatedByChanged();
                    }

                    RaisePropertyChanged(() => UpdatedBy);
                }
            }
        }

        /// <summary>
        /// Not nullable, so with no Entity the getter returns DateTime.MinValue instead of null.
        /// </summary>
        public global::System.DateTime UpdatedOn
        {
            get
            {
                return Entity == null ? default(global::System.DateTime) : Entity.UpdatedOn;
            }

            set
            {
                if (Entity != null)
                {
                    OnUpdatedOnChanging(ref value);

                    if ((Object.Equals(Entity.UpdatedOn, value) == false))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                        OnUpdatedOnChanged();
                    }

                    RaisePropertyChanged(() => UpdatedOn);
                }
            }
        }

        public string Responsibility
        {
            get
            {
                return Entity == null ? default(global::System.String) : Entity.Responsibility;
            }

            set
            {
                if (Entity != null)
                {
                    OnResponsibilityChanging(ref value);

                    if ((Object.Equals(Entity.Responsibility, value) == false))
                    {
                        Entity.Responsibility = value;
                        AddConditionalIsDirty();
                        OnResponsibilityChanged();
                    }

                    RaisePropertyChanged(() => Responsibility);
                }
            }
        }

        /// <summary>
        /// MvvmLight Set stores the value and raises PropertyChanged only when it differs. Because
        /// it bypasses the entity, changes here do not mark the wrapper dirty.
        /// </summary>
        public string PersonInCharge
        {
            get
            {
                return _personInCharge;
            }

            set
            {
                Set(() => PersonInCharge, ref _personInCharge, value);
            }
        }

        /// <summary>
        /// Same wrapper-only storage as PersonInCharge; callers must set it before the command
        /// runs, or the detail view gets a null VesselId.
        /// </summary>
        public string MotherVesId
        {
            get
            {
                return _motherVesId;
            }

            set
            {
                Set(() => MotherVesId, ref _motherVesId, value);
            }
        }

        /// <summary>
        /// Built on first read with CanViewLaunchDetails as its can-execute test, so the permission
        /// lookup runs each time the command is asked whether it can execute.
        /// </summary>
        public RelayCommand ViewLaunchDetailCommand
        {
            get
            {
                if (_viewLaunchDetailCommand == null)
                {
                    _viewLaunchDetailCommand = new RelayCommand(ViewLaunchDetail, CanViewLaunchDetails);
                }
                return _viewLaunchDetailCommand;
            }
        }
        #endregion

        /// <summary>
        /// Always starts from a new, empty entity. OnCreated runs before OnInitialised, so anything
        /// it puts on the entity is already visible when PersonInCharge is derived.
        /// </summary>
        public DaughterCraftLaunchReturnLogResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
               : base(new DaughterCraftLaunchReturnLogResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            this.OnInitialised();
        }

        private void OnInitialised()
        {
            // Guards against a null Entity; when it is null, PersonInCharge keeps its default of
            // null.
            if (this.Entity != null)
            {
                PersonInCharge = GetFullName();
            }
        }

        /// <summary>
        /// Uses "Surname, Forename Middle" when all three parts are present and "Surname, Forename"
        /// when the middle name is blank. For example, X, Y, Z give "Z, X Y", and X, blank, Z give
        /// "Z, X". Any other mix, such as a missing forename, gives an empty string, even if a
        /// middle name is present. The parts are joined untrimmed.
        /// </summary>
        private string GetFullName()
        {
            if (!string.IsNullOrWhiteSpace(CrewForeName) && !string.IsNullOrWhiteSpace(CrewSurname) && !string.IsNullOrWhiteSpace(CrewMiddleName))
            {
                return CrewSurname + ", " + CrewForeName + " " + CrewMiddleName;
            }
            else if (!string.IsNullOrWhiteSpace(CrewForeName) && !string.IsNullOrWhiteSpace(CrewSurname) && string.IsNullOrWhiteSpace(CrewMiddleName))
            {
                return CrewSurname + ", " + CrewForeName;
            }
            else
            {
                return string.Empty;
            }
        }

        private bool CanViewLaunchDetails()
        {
            // Asks the module service for the named VoyageReporting security key and returns its
            // Permission flag. The command is enabled only when that flag is true.
            return VMService.ModuleService.GetSecurityKey("VoyageReporting", "D46E1427-4944-4E2F-948E-F8BC70F5851B").Permission;
        }

        private void ViewLaunchDetail()
        {
            // Blank or whitespace ids are turned into null so the target view receives them as
            // absent rather than empty. IsViewMode is always set to true here.
            VoyageListParameter form = new VoyageListParameter()
            {
                DaughterVesselId = !string.IsNullOrWhiteSpace(this.DaughterVesId) ? this.DaughterVesId : null,
                VesselId = !string.IsNullOrWhiteSpace(this._motherVesId) ? this._motherVesId : null,
                PosId = !string.IsNullOrWhiteSpace(this.PosId) ? this.PosId : null,
                PdlId = !string.IsNullOrWhiteSpace(this.PdlId) ? this.PdlId : null,
                IsViewMode = true,
                DaughterVesselName = this.DaughterName
            };

            // The IsNullOrWhiteSpace check comes first, so a blank TypeId skips both key
            // comparisons. When TypeId matches neither key, no navigation happens and the form is
            // discarded.
            if (!string.IsNullOrWhiteSpace(TypeId) && TypeId == EnumsHelper.GetKeyValue(DaughterLaunchReturnType.Launch))
            {
                // Opens the launch detail view in this wrapper's NavigationContext, with the ids
                // built above.
                VMService.ModuleNavigationService.VoyageReporting.NavigateToAddEditLaunchDetailView(NavigationContext, form);
            }
            else if (!string.IsNullOrWhiteSpace(TypeId) && TypeId == EnumsHelper.GetKeyValue(DaughterLaunchReturnType.Return))
            {
                // Opens the return detail view with the same form and context as the launch
                // branch.
                VMService.ModuleNavigationService.VoyageReporting.NavigateToAddEditReturnDetailView(NavigationContext, form);
            }
        }
        /// <summary>
        /// Partial hooks called by the setters above. Under C# partial method rules, a call to one
        /// with no implementing body has no effect, so the setter then just compares, stores, marks
        /// dirty and notifies.
        /// </summary>
        partial void OnPdlIdChanging(ref string value);
        partial void OnPdlIdChanged();
        /// <summary>
        /// The Changing hooks take the incoming value by ref and can replace it before the equality
        /// test.
        /// </summary>
        partial void OnPosIdChanging(ref string value);
        partial void OnPosIdChanged();
        /// <summary>
        /// The Changed hooks run only after a real change has been stored and marked dirty, never
        /// for an equal assignment.
        /// </summary>
        partial void OnTypeIdChanging(ref string value);
        partial void OnTypeIdChanged();
        partial void OnTypeNameChanging(ref string value);
        partial void OnTypeNameChanged();
        partial void OnDaughterVesIdChanging(ref string value);
        partial void OnDaughterVesIdChanged();
        partial void OnDaughterNameChanging(ref string value);
        partial void OnDaughterNameChanged();
        /// <summary>
        /// Takes a nullable date by ref, so the hook can also replace an incoming value with null,
        /// or null with a date.
        /// </summary>
        partial void OnDateChanging(ref global::System.Nullable<global::System.DateTime> value);
        partial void OnDateChanged();
        partial void OnCrewIdChanging(ref string value);
        partial void OnCrewIdChanged();
        partial void OnCrewForeNameChanging(ref string value);
        partial void OnCrewForeNameChanged();
        partial void OnCrewMiddleNameChanging(ref string value);
        partial void OnCrewMiddleNameChanged();
        partial void OnCrewSurnameChanging(ref string value);
        partial void OnCrewSurnameChanged();
        partial void OnCrewIdTpChanging(ref string value);
        partial void OnCrewIdTpChanged();
        /// <summary>
        /// The count hooks see the raw int before it is compared; the setter itself applies no
        /// range check.
        /// </summary>
        partial void OnOnBoardCrewCountChanging(ref int value);
        partial void OnOnBoardCrewCountChanged();
        partial void OnThirdPartyCrewCountChanging(ref int value);
        partial void OnThirdPartyCrewCountChanged();
        partial void OnPaxCountChanging(ref int value);
        partial void OnPaxCountChanged();
        /// <summary>
        /// Gets the nullable decimal before the value comparison, so a replaced value is what gets
        /// compared with the stored one.
        /// </summary>
        partial void OnTotalRobChanging(ref global::System.Nullable<decimal> value);
        partial void OnTotalRobChanged();
        partial void OnRemarksChanging(ref string value);
        partial void OnRemarksChanged();
        partial void OnDamageDescriptionChanging(ref string value);
        partial void OnDamageDescriptionChanged();
        partial void OnIsDamagedChanging(ref bool value);
        partial void OnIsDamagedChanged();
        partial void OnUpdatedByChanging(ref string value);
        partial void OnUpdatedByChanged();
        /// <summary>
        /// UpdatedOn is not nullable, so this hook always receives a concrete DateTime.
        /// </summary>
        partial void OnUpdatedOnChanging(ref global::System.DateTime value);
        partial void OnUpdatedOnChanged();
        /// <summary>
        /// Responsibility has the same hook pair as the other entity-backed properties; no extra
        /// handling is tied to it in this class.
        /// </summary>
        partial void OnResponsibilityChanging(ref string value);
        partial void OnResponsibilityChanged();
    }
}
