/*
 * Wraps a VesselInventoryLocation stock row: current quantity, a signed adjustment and the
 * resulting ROBAfter, plus a location lookup and a project lookup. ROBAfter is recomputed as
 * quantity plus adjustment whenever either one changes, with null counting as zero. Changing the
 * adjustment also triggers validation. Validation rules are built once in OnInitialised and cover
 * location, adjustment, quantity, adjustment reason and comments, and project. Whether the
 * quantity and comment rules bite depends on the _validateQuantity and _validateComments flags and
 * on whether PilId is set. A row with a PilId is made read-only and skips quantity validation.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using GalaSoft.MvvmLight.Ioc;
    using System;
    using System.Linq.Expressions;
    using System.Runtime.CompilerServices;
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
    using EvraTo.Framework.Common.Helpers;
    using EvraTo.Framework.Common.Module.ViewModel;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups;
    using EvraTo.Framework.Common.Module.ViewModel.Marine;
    using EvraTo.Framework.Common.Module.ViewModelBase.VesselPMS;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Resource;
    using EvraTo.Framework.Resource.Marine;
    using EvraTo.Framework.Resource.PlannedMaintenance;

    public partial class VesselInventoryLocationViewModel : BaseEntityWrapper<VesselInventoryLocation>
    {
        /// <summary>
        /// When true, a quantity must be present and positive and an adjustment of exactly zero is
        /// rejected; when false, a missing quantity is defaulted to 0 at construction.
        /// </summary>
        private bool _validateQuantity;
        private bool _validateComments;
        private bool _isReadOnly;
        private MaintenanceAttributeLookupViewModel _selectedCondition;
        private int? _robAfter;
        private LocationLookupControlViewModel _locationLookup;
        private ReasonCodeResponse _selectedCommentCategory;
        private bool _isProjectRequired;
        private MarineProjectLookupControlViewModel _projectLookup;
        private InventoryStockVerificationHistoryResponseViewModel _latestStocktakeHistory;


        /// <summary>
        /// A real change marks the row dirty and recomputes ROBAfter, but unlike AdjustROB it does
        /// not run validation.
        /// </summary>
        public int? Quantity
        {
            get => this.Entity?.Quantity;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Quantity, value))
                    {
                        this.Entity.Quantity = value;
                        this.AddConditionalIsDirty();
                        OnQuantityChanged();
                    }

                    RaisePropertyChanged(() => Quantity);
                }
            }
        }


        /// <summary>
        /// Signed delta applied to Quantity; a negative value reduces stock.
        /// </summary>
        public int? AdjustROB
        {
            get => this.Entity?.AdjustROB;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AdjustROB, value))
                    {
                        this.Entity.AdjustROB = value;
                        this.AddConditionalIsDirty();
                        OnAdjustROBChanged();
                    }

                    RaisePropertyChanged(() => AdjustROB);
                }
            }
        }


        public bool? Deleted
        {
            get => this.Entity?.Deleted;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Deleted, value))
                    {
                        this.Entity.Deleted = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Deleted);
                }
            }
        }

        /// <summary>
        /// Convert.ToInt32 on a boxed null int? returns 0, so missing values count as zero; for
        /// example, Quantity 5 and AdjustROB null give ROBAfter 5.
        /// </summary>
        private void OnInitialised()
        {
            this.ROBAfter = (Convert.ToInt32(this.Quantity)) + (Convert.ToInt32(this.AdjustROB));
            CreateValidations();
        }

        private void OnQuantityChanged()
        {
            this.ROBAfter = (Convert.ToInt32(this.Quantity)) + (Convert.ToInt32(this.AdjustROB));
        }

        /// <summary>
        /// Quantity 5 and AdjustROB -2 give ROBAfter 3; Validate runs right after so the
        /// negative-stock rule reacts at once.
        /// </summary>
        private void OnAdjustROBChanged()
        {
            this.ROBAfter = (Convert.ToInt32(this.Quantity)) + (Convert.ToInt32(this.AdjustROB));
            this.Validate();
        }

        public VesselInventoryLocationViewModel(VesselInventoryLocation entity, INavigationContext context, string vesselId, MaintenanceAttributeLookupViewModel selectedCondition, bool validateQuantity = false)
            : this(entity, context, false)
        {
            this.SelectedCondition = selectedCondition;
            this._validateQuantity = validateQuantity;

            // Writes straight to the entity rather than through the setter, so the default of 0
            // neither marks the row dirty nor raises a notification.
            if (!this._validateQuantity)
            {
                this.Entity.Quantity = this.Entity.Quantity ?? 0;
            }

            // A cleared or empty selection sets PltId, LocationName and LocationHierarchy to empty
            // strings, which makes the location rule report "cannot be blank".
            this.LocationLookup = new LocationLookupControlViewModel(this.NavigationContext, vesselId,
                                                                        selectedItem =>
                                                                        {
                                                                            this.PltId = selectedItem != null && selectedItem.Entity != null ? selectedItem.Entity.Identifier : string.Empty;
                                                                            this.LocationName = selectedItem != null && selectedItem.Entity != null ? selectedItem.Entity.Description : string.Empty;
                                                                            this.LocationHierarchy = selectedItem != null && selectedItem.Entity != null ? selectedItem.Entity.LongDescription : string.Empty;
                                                                        });

            // Only created when not already present, so an existing project lookup is kept.
            if (this._projectLookup == null)
            {
                this._projectLookup = new MarineProjectLookupControlViewModel(NavigationContext, new Action<ProjectLookupSearchResponseViewModel>(this.ProjectLookup_SelectedItemChanged), vesselId);
            }

            if (!string.IsNullOrWhiteSpace(this.PilId))
            {
                this.IsReadOnly = true;
            }

            // Called last, after the constructor's own changes to the entity, lookups and
            // read-only flag.
            SetStartMarkDirty();
        }

        private void ProjectLookup_SelectedItemChanged(ProjectLookupSearchResponseViewModel selectedItem)
        {
            this.PrjId = selectedItem?.ProjectId;
            this.PrjDescription = selectedItem?.Description;
        }

        private void CreateValidations()
        {
            // The LocationName rule is keyed by property name and added only if absent, so an
            // existing rule for that name is not duplicated; the other rules are added without
            // that check.
            string name = PropertyName<VesselInventoryLocationViewModel>(x => x.LocationName);
            if (!this.ValidationRules.ContainsKey(name))
            {
                AddPropertyValidation(() => LocationName,
                    () => string.IsNullOrWhiteSpace(LocationName) ? "Location cannot be blank." : string.Empty);
            }

            AddPropertyValidation(() => AdjustROB,
              () => ValidateAdjustStock());

            // A row with a PilId skips quantity validation, matching the read-only state set in
            // the constructor.
            AddPropertyValidation(() => Quantity,
               () => string.IsNullOrWhiteSpace(this.PilId) ? ValidateQuantity() : string.Empty);

            // The reason and comment are demanded only when comment validation is on and an
            // adjustment has been entered, even if that adjustment is 0.
            AddPropertyValidation(() => MlaIdComment,
              () => _validateComments && AdjustROB != null && string.IsNullOrWhiteSpace(MlaIdComment)
                    ? "Please select reason for adjustment." : string.Empty);

            AddPropertyValidation(() => AdjustComment,
              () => _validateComments && AdjustROB != null && string.IsNullOrWhiteSpace(AdjustComment)
                    ? "Please enter comments." : string.Empty);

            AddPropertyValidation(() => PrjId,
                () => _validateProjectRequired && IsProjectRequired && string.IsNullOrWhiteSpace(PrjId)
                ? "Please select project." : string.Empty);

        }

        /// <summary>
        /// Null is always rejected; zero or negative is rejected only when _validateQuantity is
        /// set, so with it off a quantity of 0 is valid.
        /// </summary>
        private string ValidateQuantity()
        {
            return Quantity == null
                ? "Current Stock cannot be blank."
                : _validateQuantity && Quantity != null && Quantity <= 0
                    ? "Current Stock should be greater than zero."
                    : string.Empty;
        }

        /// <summary>
        /// Value-type members are boxed to object, which wraps them in a Convert node; the unary
        /// branch unwraps that, so x =&gt; x.Quantity still yields "Quantity". Only member access,
        /// optionally wrapped in a conversion, is supported.
        /// </summary>
        public static string PropertyName<T>(Expression<Func<T, object>> expression)
        {
            var body = expression.Body as MemberExpression;

            if (body == null)
            {
                body = ((UnaryExpression)expression.Body).Operand as MemberExpression;
            }

            return body.Member.Name;
        }

        /// <summary>
        /// The zero check runs first, so with _validateQuantity set an adjustment of 0 reports that
        /// message even when the total is fine. Otherwise Quantity 3 with AdjustROB -5 sums to -2
        /// and is rejected as negative.
        /// </summary>
        private string ValidateAdjustStock()
        {
            if (_validateQuantity && AdjustROB != null && AdjustROB == 0)
            {
                return "Adjust stock should be greater than zero.";
            }
            else if (Convert.ToInt32(AdjustROB) + Convert.ToInt32(Quantity) < 0)
            {
                return "New Stock value cannot be negative.";
            }
            else
            {
                return string.Empty;
            }
        }

        public override void Cleanup()
        {
            // The project lookup is cleaned up and detached before the base cleanup.
            if (this.ProjectLookup != null)
            {
                this.ProjectLookup.Cleanup();
                this.ProjectLookup = null;
            }

            base.Cleanup();
        }
    }
}
