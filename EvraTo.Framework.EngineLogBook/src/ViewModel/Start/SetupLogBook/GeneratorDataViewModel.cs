/*
 * Holds a generator's setup state: its speed type and a CylinderDetailViewModel whose title
 * follows the chosen speed. Setting either property runs the change callback passed in by the
 * caller. The constructor builds the cylinder detail before setting the speed type, because the
 * speed setter reads the detail's label count. Cleanup drops the callback and cleans up and
 * releases the detail.
 */
using System;
using System.Collections.Generic;

using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.EngineLogBook.ViewModel.Data.Enumerations;
using EvraTo.Framework.EngineLogBook.ViewModel.Data;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.SetupLogBook
{
    public class GeneratorDataViewModel : BaseViewModel
    {
        #region Variable Declaration
        /// <summary>
        /// Change callback; it is null when the parameterless constructor is used, hence the null
        /// checks before each call.
        /// </summary>
        Action _isChagesRaised;
        int _cylUnitCount;
        private SpeedType _selectedGeneratorSpeedType;
        private CylinderDetailViewModel _cylinderDetail;

        #endregion

        #region [ -------------------------- Properties -----------------------------------]

        public SpeedType SelectedGeneratorSpeedType
        {
            get { return _selectedGeneratorSpeedType; }
            set
            {
                Set(() => SelectedGeneratorSpeedType, ref _selectedGeneratorSpeedType, value);

                // Any value other than HighSpeed takes the medium branch. With LabelCount 6,
                // HighSpeed gives "High speed Generator - 6", otherwise "Medium speed Generator
                // 6".
                if (_selectedGeneratorSpeedType == SpeedType.HighSpeed)
                {
                    CylinderDetail.Title = "High speed Generator" + " - " + CylinderDetail.LabelCount.ToString(); ;
                }
                else
                {
                    CylinderDetail.Title = "Medium speed Generator" + " " + CylinderDetail.LabelCount.ToString();
                }

                if (_isChagesRaised != null)
                    _isChagesRaised();
            }
        }

        public CylinderDetailViewModel CylinderDetail
        {
            get { return _cylinderDetail; }
            set
            {
                Set(() => CylinderDetail, ref _cylinderDetail, value);
                if (_isChagesRaised != null)
                    _isChagesRaised();
            }
        }
        #endregion

        #region Constructor

        public GeneratorDataViewModel(INavigationContext context, SpeedType selectedGeneratorSpeedType, int cylUnitLabelCount, SearchComponentsResponseViewModel componentId, List<ComponentDetailViewModel> cylinders, List<ComponentDetailViewModel> airCoolers, List<ComponentDetailViewModel> turboChargers, Action raiseInternalComponentDetailsChanges)
            : base(context)
        {
            // Stored first, so the two property assignments below already invoke the callback
            // during construction.
            _isChagesRaised = raiseInternalComponentDetailsChanges;
            _cylUnitCount = cylUnitLabelCount;
            CylinderDetail = new CylinderDetailViewModel(context, false, cylUnitLabelCount, componentId, cylinders, airCoolers, turboChargers, raiseInternalComponentDetailsChanges);
            // Must follow CylinderDetail creation, since this setter reads
            // CylinderDetail.LabelCount and Title.
            SelectedGeneratorSpeedType = selectedGeneratorSpeedType;
        }

        /// <summary>
        /// Parameterless constructor uses the design context and passes no callback.
        /// </summary>
        public GeneratorDataViewModel()
            : base(NavigationContext.DesignContext())
        {
            CylinderDetail = new CylinderDetailViewModel();
            SelectedGeneratorSpeedType = SpeedType.HighSpeed;
        }

        public override void Cleanup()
        {
            _isChagesRaised = null;
            if (_cylinderDetail != null)
            {
                _cylinderDetail.Cleanup();
                // The field is cleared directly, bypassing the setter, so no property change or
                // callback fires here.
                _cylinderDetail = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
