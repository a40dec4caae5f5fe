/*
 * Wraps one lube oil grade supply line for editing and keeps a list of child attribute rows in
 * step with it. On construction, the child rows are built from the entity's supply data, and the
 * saved Rob value for this grade is remembered. Changing Supply writes the new quantity into the
 * matching Rob row, creating that row if needed, and then calls RaiseExternalChangesAction so an
 * owner can react. The remembered value and the order line count feed IsSupplySavedValidations.
 * Cleanup tears down the child rows, the callback and the command.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Marine.LubeOilConsumption;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Marine.LubeOilConsumption
{
    public class LubeOilGradeSupplyDetailViewModel : BaseEntityWrapper<LubeOilGradeSupplyDetail>
    {
        /// <summary>
        /// An owner sets this callback, and it is invoked after each real change of Supply, once
        /// the Rob row has been updated; Cleanup sets it to null.
        /// </summary>
        public Action RaiseExternalChangesAction;
        #region Fields

        public Action OnSupplyQtyChanged;
        /// <summary>
        /// Holds the Rob value for this grade as loaded at construction. It is assigned only in
        /// OnInitialised, so IsSupplySavedValidations judges the saved state rather than the
        /// current Supply.
        /// </summary>
        private decimal? _savedSupplyEntityValue;
        private RelayCommand _navigateToViewOrderLinesCommand;
        /// <summary>
        /// Holds the child attribute rows; the list is null until the entity brings supply data or
        /// Supply is first changed.
        /// </summary>
        private List<LubeOilGradeConsumptionRobDetailViewModel> _lubeOilGradeSupplyDetails;
        private string _vesselId;

        #endregion

        #region Properties

        public string GrdId
        {
            get { return Entity?.GrdId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GrdId, value))
                    {
                        Entity.GrdId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GrdId);
                }
            }
        }

        public string GradeName
        {
            get { return Entity?.GradeName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GradeName, value))
                    {
                        Entity.GradeName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GradeName);
                }
            }
        }

        public decimal? GradeTbnValue
        {
            get { return Entity?.GradeTbnValue; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GradeTbnValue, value))
                    {
                        Entity.GradeTbnValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GradeTbnValue);
                }
            }
        }

        public string VlkIdGradeCategory
        {
            get { return Entity?.VlkIdGradeCategory; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VlkIdGradeCategory, value))
                    {
                        Entity.VlkIdGradeCategory = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VlkIdGradeCategory);
                }
            }
        }

        public string GradeCategory
        {
            get { return Entity?.GradeCategory; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GradeCategory, value))
                    {
                        Entity.GradeCategory = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GradeCategory);
                }
            }
        }

        public string UnitId
        {
            get { return Entity?.UnitId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UnitId, value))
                    {
                        Entity.UnitId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UnitId);
                }
            }
        }

        public string UnitDescription
        {
            get { return Entity?.UnitDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UnitDescription, value))
                    {
                        Entity.UnitDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UnitDescription);
                }
            }
        }

        public decimal? Supply
        {
            get { return Entity?.Supply; }
            set
            {
                if (Entity != null)
                {
                    // Only a real change reaches OnSupplyChanged, so re-entering the same quantity
                    // neither touches the Rob row nor calls the external callback.
                    if (!object.Equals(Entity.Supply, value))
                    {
                        Entity.Supply = value;
                        AddConditionalIsDirty();

                        // This runs before the Supply notification below, so the child row and the
                        // external callback already see the new quantity before the view is told.
                        OnSupplyChanged();
                    }

                    RaisePropertyChanged(() => Supply);
                }
            }
        }

        public string LorId
        {
            get { return Entity?.LorId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LorId, value))
                    {
                        Entity.LorId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LorId);
                }
            }
        }

        public int? OrderLinesCount
        {
            get { return Entity?.OrderLinesCount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderLinesCount, value))
                    {
                        Entity.OrderLinesCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrderLinesCount);
                }
            }
        }

        public RelayCommand NavigateToViewOrderLinesCommand
        {
            get
            {
                // The command is created on first access and cached; Cleanup drops the cached
                // instance.
                return _navigateToViewOrderLinesCommand ?? (_navigateToViewOrderLinesCommand = new RelayCommand(NavigateToViewOrderLines));
            }
        }

        /// <summary>
        /// Gets or sets the lube oil grade supply details.
        /// </summary>
        /// <value>
        /// The lube oil grade supply details.
        /// </value>
        public List<LubeOilGradeConsumptionRobDetailViewModel> LubeOilGradeSupplyDetails
        {
            get { return _lubeOilGradeSupplyDetails; }
            set { Set(() => LubeOilGradeSupplyDetails, ref _lubeOilGradeSupplyDetails, value); }
        }

        /// <summary>
        /// Within this class it is read only when opening the order lines dialog, so it must be set
        /// before that command runs or null is sent as the vessel.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set { Set(() => VesselId, ref _vesselId, value); }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public LubeOilGradeSupplyDetailViewModel(LubeOilGradeSupplyDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public LubeOilGradeSupplyDetailViewModel(LubeOilGradeSupplyDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Creates a fresh empty entity; unlike the entity-taking constructor, it passes true as
        /// the base wrapper's third argument.
        /// </summary>
        public LubeOilGradeSupplyDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new LubeOilGradeSupplyDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        #endregion

        #region Methods

        private void OnInitialised()
        {
            // Child rows are built only when supply data exists; otherwise the list stays null and
            // the saved Rob value stays unset.
            if (Entity.GradeSupplyData != null && Entity.GradeSupplyData.Any())
            {
                LubeOilGradeSupplyDetails = Entity.GradeSupplyData.Select(x => new LubeOilGradeConsumptionRobDetailViewModel(x, NavigationContext)).ToList();

                // The Rob row is matched on both grade id and attribute key, and if several rows
                // match, the first one supplies the saved value. Because Any has already
                // succeeded, FirstOrDefault below cannot return null.
                if (LubeOilGradeSupplyDetails.Any(x => x.GrdId == this.GrdId && x.MlaIdAttribute == EnumsHelper.GetKeyValue(LubeOilConsumptionAttribute.Rob)))
                {
                    var entity = LubeOilGradeSupplyDetails.FirstOrDefault(x => x.GrdId == this.GrdId && x.MlaIdAttribute == EnumsHelper.GetKeyValue(LubeOilConsumptionAttribute.Rob)).Entity;
                    _savedSupplyEntityValue = entity.AttributeNumericValue;
                }
            }

            AddValidation();
        }



        /// <summary>
        /// Called when [supply changed].
        /// </summary>
        private void OnSupplyChanged()
        {
            // The list is created lazily so that a supply typed for a grade without loaded data
            // still gets a Rob row.
            if (LubeOilGradeSupplyDetails == null)
            {
                LubeOilGradeSupplyDetails = new List<LubeOilGradeConsumptionRobDetailViewModel>();
            }

            var entity = LubeOilGradeSupplyDetails.FirstOrDefault(x => x.GrdId == this.GrdId && x.MlaIdAttribute == EnumsHelper.GetKeyValue(LubeOilConsumptionAttribute.Rob));

            // An existing row receives only the new quantity and unit; its LorId and GrdId stay as
            // loaded. A new row copies LorId, GrdId and the unit from this line. For example,
            // Supply 200 with no existing row adds one Rob row holding 200.
            if (entity != null)
            {
                entity.AttributeNumericValue = this.Supply; 
                entity.UnitId = this.UnitId;
            }
            else
            {
                LubeOilGradeSupplyDetails.Add(new LubeOilGradeConsumptionRobDetailViewModel(NavigationContext)
                {
                    LorId = this.LorId,
                    GrdId = this.GrdId,
                    MlaIdAttribute = EnumsHelper.GetKeyValue(LubeOilConsumptionAttribute.Rob),
                    AttributeNumericValue = this.Supply,
                    UnitId = this.UnitId
                });
            }

            //If there is change in Supply Quantity this will raise the external changes.
            RaiseExternalChangesAction?.Invoke();
        }

        private void NavigateToViewOrderLines()
        {
            // Passes the line, grade and vessel ids to the order lines wizard dialog, with
            // ViewOrderLines set to true.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToLinkOrderLinesWizardDialogView(NavigationContext,
               new LubeOilNavigationParameter
               {
                   LorId = this.LorId,
                   GrdId = this.GrdId,
                   VesselId = this._vesselId,
                   ViewOrderLines = true
               });
        }

        void AddValidation()
        {
            AddPropertyValidation(() => Supply,
                () =>
                {
                    // A null Supply compares false under lifted comparison and so passes; only a
                    // negative value such as -1 fails.
                    if (this.Supply < 0)
                    {
                        return "Please enter grade supply quantity greater than or equal to 0.";
                    }
                    return string.Empty;
                }
               );
        }

        /// <summary>
        /// Returns true when the saved supply and the order line count agree on being empty, where
        /// empty means null or zero for each. Saved 10 with 0 lines gives false, and saved null
        /// with 3 lines gives false. Saved 10 with 2 lines gives true, and null with null gives
        /// true.
        /// </summary>
        public bool IsSupplySavedValidations()
        {
            bool IsSupplyValid = !_savedSupplyEntityValue.HasValue || (_savedSupplyEntityValue == 0.0M);

            bool IsOrderLinesValid = !OrderLinesCount.HasValue || (OrderLinesCount == 0);

            if (IsSupplyValid != IsOrderLinesValid)
                return false;
            else
                return true;
        }

        #endregion

        public override void Cleanup()
        {
            if (_lubeOilGradeSupplyDetails != null)
            {
                // Each child row gets its own Cleanup before the list is cleared and released.
                _lubeOilGradeSupplyDetails.ForEach(x => x.Cleanup());
                _lubeOilGradeSupplyDetails.Clear();
                _lubeOilGradeSupplyDetails = null;
            }

            // Detaching the callback stops a cleaned-up line from calling its former owner.
            if (RaiseExternalChangesAction != null)
                RaiseExternalChangesAction = null;

            if (_navigateToViewOrderLinesCommand != null)
            {
                _navigateToViewOrderLinesCommand = null;
            }

            // Base cleanup runs last, after this class has released its own references.
            base.Cleanup();
        }
    }
}
