/*
 * Presents one generator's cylinder details and derives their title from the generator speed type.
 * The constructor builds a CylinderDetailViewModel from the given component lists before it
 * applies the speed type. That order is needed because the speed type setter writes
 * CylinderDetail.Title, and reversing it would dereference a null CylinderDetail. Cleanup releases
 * the cylinder detail before the base cleanup runs.
 */
using System.Linq.Expressions;
using System.Collections.Generic;

using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Models;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.Services;
using static EvraTo.Framework.Vessel.ViewModels.Start.Data.Enumerations;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Vessel.ViewModels.Start.Data;

namespace EvraTo.Framework.Vessel.ViewModels.Start.SetupEngineLogBook
{
    /// <summary>
    /// GeneratorDataViewModel
    /// </summary>  
    public class GeneratorDataViewModel : BaseViewModel
    {
        #region Fields
        private int _cylUnitCount;
        private SpeedType _selectedGeneratorSpeedType;
        private CylinderDetailViewModel _cylinderDetail;
        #endregion Fields

        #region Properties
        public SpeedType SelectedGeneratorSpeedType
        {
            get => _selectedGeneratorSpeedType;
            set
            {
                Set(() => SelectedGeneratorSpeedType, ref _selectedGeneratorSpeedType, value);
                // HighSpeed gives a title such as "High speed Generator - 3" when LabelCount is 3;
                // every other speed type gives "Medium speed Generator 3". CylinderDetail must
                // already be set.
                if (_selectedGeneratorSpeedType == SpeedType.HighSpeed)
                {
                    CylinderDetail.Title = "High speed Generator - " + CylinderDetail.LabelCount.ToString();
                }
                else
                {
                    CylinderDetail.Title = "Medium speed Generator " + CylinderDetail.LabelCount.ToString();
                }
            }
        }

        public CylinderDetailViewModel CylinderDetail
        {
            get => _cylinderDetail;
            set => Set(() => CylinderDetail, ref _cylinderDetail, value);
        }
        #endregion Properties

        #region Constructors
       
        public GeneratorDataViewModel(INavigationContext context, SpeedType selectedGeneratorSpeedType, int cylUnitLabelCount, SearchComponentsResponse componentId, List<ComponentDetailViewModel> cylinders, List<ComponentDetailViewModel> airCoolers, List<ComponentDetailViewModel> turboChargers) : base(context)
        {
            _cylUnitCount = cylUnitLabelCount;
            CylinderDetail = new CylinderDetailViewModel(context, false, cylUnitLabelCount, componentId, cylinders, airCoolers, turboChargers);
            SelectedGeneratorSpeedType = selectedGeneratorSpeedType;
        }

        public GeneratorDataViewModel() : base(NavigationContext.DesignContext())
        {
            // The design-time instance also creates a default cylinder detail first, for the same
            // reason, and then titles it as high speed.
            CylinderDetail = new CylinderDetailViewModel();
            SelectedGeneratorSpeedType = SpeedType.HighSpeed;
        }
        #endregion Constructors

        #region Public Methods
        public override void Cleanup()
        {
            // Clears the field directly, so Set is not called for this reset.
            if (_cylinderDetail != null)
            {
                _cylinderDetail.Cleanup();
                _cylinderDetail = null;
            }

            base.Cleanup();
        }
        #endregion Public Methods
    }
}
