/*
 * Wraps one defect's details in a "DETAILS" tab. The runtime constructor wraps the defect in a
 * DefectDetailViewModel and turns its specification entries into view models numbered from 1 in
 * source order. The parameterless constructor fills both with sample data, but only in design
 * mode. Selecting the tab calls the owner's Selected callback with true before the base selection
 * logic runs. Cleanup drops the callback and the child objects so the tab can be discarded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;
using EvraTo.Contracts.Common;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.RescheduleWorkOrder
{
    public class DefectDetailTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// Set by the owning view model. It is invoked with true on selection, while the reschedule
        /// request tab passes false through its own callback of the same name.
        /// </summary>
        public Action<bool> Selected;

        private DefectDetailViewModel _defectDetail;
        /// <summary>
        /// Gets or sets dependancies of Defect
        /// </summary>
        public DefectDetailViewModel DefectDetail
        {
            get { return _defectDetail; }
            set { Set(() => DefectDetail, ref _defectDetail, value); }
        }

        private SpecialisedObservableCollection<DefectSpecificationViewModel> _specification;
        /// <summary>
        /// Gets or sets specification of Defect
        /// </summary>
        public SpecialisedObservableCollection<DefectSpecificationViewModel> Specification
        {
            get { return _specification; }
            set { Set(() => Specification, ref _specification, value); }
        }

        /// <summary>
        /// Initializes a new instance of DefectDetailTabViewModel
        /// </summary>
        /// <param name="context"></param>
        /// <param name="defectDetail"></param>
        public DefectDetailTabViewModel(INavigationContext context, DefectDetail defectDetail)
            : base(context, "DETAILS", true)
        {
            DefectDetail = new DefectDetailViewModel(defectDetail, NavigationContext);

            // The empty-collection fallback in the else branch means Specification is never null
            // after construction, until Cleanup runs.
            if (defectDetail != null && defectDetail.Specification != null && defectDetail.Specification.Any())
            {
                // The lambda captures and increments seqNumber, so each specification gets its
                // position as the collection enumerates the projection. For example, three entries
                // become 1, 2 and 3 in the order they appear in defectDetail.Specification.
                int seqNumber = 1;
                Specification = new SpecialisedObservableCollection<DefectSpecificationViewModel>(
                                defectDetail.Specification.Select(x =>
                                        new DefectSpecificationViewModel(x, NavigationContext)
                                        {
                                            SequenceNumber = seqNumber++
                                        }));
            }
            else
                Specification = new SpecialisedObservableCollection<DefectSpecificationViewModel>(NavigationContext);
        }

        /// <summary>
        /// Initializes a new instance of DefectDetailTabViewModel
        /// It is required for blend support
        /// </summary>
        public DefectDetailTabViewModel() : base(NavigationContext.DesignContext(), "DETAILS")
        {
            // In design mode the tab gets sample text and one sample specification. Outside design
            // mode this constructor leaves DefectDetail and Specification null.
            if (IsInDesignMode)
            {
                IsSelected = false;
                DefectDetail =
                    new DefectDetailViewModel(new DefectDetail()
                    {
                        DefectDescription = "Test defect description",
                        RepairSpecification = "Test repair specification"
                    }, NavigationContext.DesignContext());

                // The sample specification list is attached to the wrapped entity first, so the
                // projection below reads from it. Design-time rows get no SequenceNumber.
                DefectDetail.Entity.Specification = new List<DefectSpecification>();
                DefectDetail.Entity.Specification.Add(new DefectSpecification()
                {
                    Description = "Test specification 1."
                });

                Specification = new SpecialisedObservableCollection<DefectSpecificationViewModel>(
                                                    DefectDetail.Entity.Specification.Select(x =>
                                                        new DefectSpecificationViewModel(x, NavigationContext)));
            }
        }

        #region Specifics

        /// <summary>
        /// Actions to perform when the tab is selected
        /// </summary>
        protected override void OnSelected()
        {
            // The callback fires before base.OnSelected, so the owner reacts to the switch first.
            if (Selected != null)
                Selected(true);

            base.OnSelected();
        }

        /// <summary>
        /// Cleans the resources
        /// </summary>
        public override void Cleanup()
        {
            // The callback is cleared first, so a selection during teardown cannot reach an owner
            // that is also being cleaned up.
            if (Selected != null)
                Selected = null;

            if (DefectDetail != null)
                DefectDetail = null;

            if (Specification != null)
            {
                // The collection is cleaned up before its reference is dropped; base.Cleanup runs
                // last, after all of this class's members are released.
                Specification.Cleanup();
                Specification = null;
            }

            base.Cleanup();
        }

        #endregion Specifics
    }
}
