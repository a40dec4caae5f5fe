/*
 * Edits the stock-level settings of one vessel inventory item: general minimum stock and
 * recommended ROB, technical and operational minimums, a reorder level, and three criticality
 * flags. The values are copied from a VesselInventory in the constructor. Changing IsCritical
 * clears the pair of minimums that does not apply to the new state, so the order in which the
 * properties are assigned decides which values survive.
 */
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.View;
using EvraTo.Framework.Common.Module.ViewModelBase;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using SD.LLBLGen.Pro.ORMSupportClasses;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model.Purchasing;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class StockLevelViewModel : BaseViewModel
    {
		#region Fields

		/// <summary>
		/// All values are nullable, and null stands for no value; IsCritical's setter resets some
		/// of them to null.
		/// </summary>
		private int? _minimumStock;
		private int? _recommendedROB;
		private int? _technicalMinimumStock;
		private int? _operationMinimumStock;
		private int? _minimumReorderLevel;
		private bool? _isCritical;
		private bool? _isOperationalCritical;
		private bool? _isTechnicalCritical;

		#endregion Fields

        #region Properties

		public int? MinimumStock
        {
            get { return _minimumStock; }
            set { Set(() => MinimumStock, ref _minimumStock, value); }
        }

		public int? RecommendedROB
        {
            get { return _recommendedROB; }
            set { Set(() => RecommendedROB, ref _recommendedROB, value); }
        }

		public int? TechnicalMinimumStock
        {
            get { return _technicalMinimumStock; }
            set { Set(() => TechnicalMinimumStock, ref _technicalMinimumStock, value); }
        }

		public int? OperationalMinimumStock
        {
            get { return _operationMinimumStock; }
            set { Set(() => OperationalMinimumStock, ref _operationMinimumStock, value); }
        }

		public int? MinimumReorderLevel
        {
            get { return _minimumReorderLevel; }
            set { Set(() => MinimumReorderLevel, ref _minimumReorderLevel, value); }
        }

		public bool? IsCritical
        {
            get { return _isCritical; }
            set
            {
                // Set returns true only when the value actually changes. A change to true clears
                // MinimumStock and RecommendedROB. A change to false or to null clears
                // TechnicalMinimumStock and OperationalMinimumStock.
                if (Set(() => IsCritical, ref _isCritical, value))
                {
                    if (IsCritical.HasValue && IsCritical.Value)
                    {
                        MinimumStock = null;
                        RecommendedROB = null;
                    }
                    else
                    {
                        TechnicalMinimumStock = null;
                        OperationalMinimumStock = null;
                    }
                }

            }
        }

		public bool? IsOperationalCritical
        {
            get { return _isOperationalCritical; }
            set { Set(() => IsOperationalCritical, ref _isOperationalCritical, value); }
        }

		public bool? IsTechnicalCritical
        {
            get { return _isTechnicalCritical; }
            set { Set(() => IsTechnicalCritical, ref _isTechnicalCritical, value); }
        }
		#endregion Properties
		#region Constructors

        /// <summary>
        /// IsCritical is assigned after the four stock values. The field starts as null, so an
        /// input of true clears the MinimumStock and RecommendedROB just copied, an input of false
        /// clears the technical and operational minimums, and an input of null changes nothing and
        /// keeps all four. The input must not be null, since its members are read directly.
        /// </summary>
        public StockLevelViewModel(INavigationContext navigationContext, VesselInventory input)
            : base(navigationContext)
        {
            MinimumReorderLevel = input.MinimumReorderLevel;
            MinimumStock = input.MinimumStock;
            OperationalMinimumStock = input.OperationalMinimumStock;
            TechnicalMinimumStock = input.TechnicalMinimumStock;
            RecommendedROB = input.RecommendedROB;
            IsCritical = input.IsCritical;
            IsOperationalCritical = input.IsOperationalCritical;
            IsTechnicalCritical = input.IsTechnicalCritical;
            Validate();
        }

		/// <summary>
		/// Parameterless constructor for the designer. IsCritical is set to true before the
		/// technical and operational minimums are assigned, so those sample values are not cleared.
		/// </summary>
		public StockLevelViewModel()
			: base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
		{
			if (IsInDesignMode)
			{
                IsTechnicalCritical = true;
                IsCritical = true;
                TechnicalMinimumStock = 4;
                IsOperationalCritical = true;
                OperationalMinimumStock = 6;
                MinimumReorderLevel = 2;
            }
		}

        #endregion Constructors
        /// <summary>
        /// Adds no checks of its own and returns the base result.
        /// </summary>
        public override bool Validate()
        {
            return base.Validate();
        }
    }
}
