/*
 * Shows one defect's description, repair specification and numbered specification lines as a tab
 * bound to the defect report work order. The DefectDetail given to the constructor is the only
 * data source; Refresh ignores its parameter and copies text fields from that detail each time,
 * building the specification list only once. Cleanup releases the detail and the list, after which
 * Refresh has nothing to copy.
 */
using System.Linq;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.ReportWorkDone
{
    public class DefectJobDescriptionDetailViewModel : TabItemViewModel<DefectReportWorkOrderViewModel>
    {
        #region Variables

        private DefectDetail _defectDetail;
        private string _defectDescription;
        private string _repairSpecification;
        private SpecialisedObservableCollection<DefectSpecificationViewModel> _specification;
        #endregion Variables

        #region Properties
        public string DefectDescription
        {
            get => _defectDescription;
            set => Set(() => DefectDescription, ref _defectDescription, value);
        }

        public string RepairSpecification
        {
            get => _repairSpecification;
            set => Set(() => RepairSpecification, ref _repairSpecification, value);
        }
        public SpecialisedObservableCollection<DefectSpecificationViewModel> Specification
        {
            get => _specification;
            set => Set(() => Specification, ref _specification, value);
        }
        #endregion Properties

        #region Constructors

        /// <summary>
        /// The defect detail is only stored here; nothing is shown until Refresh is called.
        /// </summary>
        public DefectJobDescriptionDetailViewModel(INavigationContext context, DefectDetail defectDetail) : base(context, "Defect Details", false, true)
        {
            _defectDetail = defectDetail;
        }

        public DefectJobDescriptionDetailViewModel() : base(NavigationContext.DesignContext(), "Defect Details", true, false)
        {
            if (IsInDesignMode)
            {
                DefectDescription = "Pump Casing - Hole in the lower Part of the Split Type Casing Observed Other Pitting Corrosion Damages on the both Cover(Upper Part) and (Lower Part) Casing Material - Cast Iron. Suspect Bad Casing Composition.";
                RepairSpecification = "Temporary repair carried out on the pump casing as follows Dismantled and hot work (Welding) carried out for holed damage at engine room workshop.(due procedure for cast iron welding taken to avoid cracking of casing during and after weld) Temporary repairs done with putty at other areas. Attached photo before and after repairs.";
                Specification = new SpecialisedObservableCollection<DefectSpecificationViewModel>()
                {
                    new DefectSpecificationViewModel(new DefectSpecification(),NavigationContext.DesignContext())
                    {
                        Description = "Go up scaffolding secure lifeboat with safety pendants",                        
                    }
                };
            }
        }
        #endregion Constructors

        #region Overridden Methods

        public override void Refresh(DefectReportWorkOrderViewModel parameter)
        {
            // With no detail, as in the designer or after Cleanup, Refresh leaves every property
            // unchanged.
            if (_defectDetail != null)
            {
                DefectDescription = _defectDetail.DefectDescription;
                RepairSpecification = _defectDetail.RepairSpecification;
                // The list is built only on the first refresh, so later refreshes update the two
                // text fields but keep the existing specification items and numbering.
                if (Specification == null)
                {
                    // The lambda captures count and ToList runs it immediately, so items are
                    // numbered in source order, e.g. three specifications get 1, 2 and 3.
                    int count = 1;
                    Specification = new SpecialisedObservableCollection<DefectSpecificationViewModel>(
                        _defectDetail.Specification.Select(x =>
                        {
                            return new DefectSpecificationViewModel(x, NavigationContext) { SequenceNumber = count++ };
                        }).ToList());
                }
            }
        }
        #endregion Overridden Methods

        #region Methods
        #endregion Methods

        #region Cleanup

        public override void Cleanup()
        {
            // Dropping the detail makes any later Refresh a no-op.
            if (_defectDetail != null)
            {
                _defectDetail = null;
            }

            if (_specification != null)
            {
                // The collection is cleaned before being cleared, and the field is set directly so
                // bound views get no change notification.
                _specification.Cleanup();
                _specification = null;
            }

            base.Cleanup();
        }

        #endregion Cleanup
    }
}
