/*
 * Presents one risk assessment and a numbered list of its hazards in a details pane. Refresh takes
 * the assessment handed in, or keeps the current one when none is given, and rebuilds HazardList
 * from that assessment's entity hazard records, wrapping each in a hazard view model. Reset only
 * cleans up the held assessment. Cleanup also releases the hazard list, clears both references and
 * then runs the base cleanup.
 */
#region DLL Import Directives

using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using Telerik.Windows.Controls.GridView;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis;
using EvraTo.Framework.Common.Messaging;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using System.Windows;
using System.Collections.Generic;
using Telerik.Windows.Controls;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using System.Net.Http;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using System.Diagnostics.Contracts;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;

#endregion

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.JobSafetyAnalysisDetails
{
    /// <summary>
    /// The type argument is the assessment view model that the base class passes to Refresh.
    /// </summary>
    public class MapRiskAssessmentDetailsViewModel : BaseDetailsViewModel<JSARiskAssessmentDetailViewModel>
    {
      
        #region variables
        private JSARiskAssessmentDetailViewModel _selectedRiskAssessment;
        #endregion
        #region Properties

        public JSARiskAssessmentDetailViewModel SelectedRiskAssessment
        {
            get { return _selectedRiskAssessment; }
            set { Set(() => SelectedRiskAssessment, ref _selectedRiskAssessment, value); }
        }

        private SpecialisedObservableCollection<JSAHazardDetailViewModel> _hazardList;
        /// <summary>
        /// Refresh builds a new collection each time instead of updating it in place, so bindings
        /// get a property change on every refresh.
        /// </summary>
        public SpecialisedObservableCollection<JSAHazardDetailViewModel> HazardList
        {
            get { return _hazardList; }
            set { Set(() => HazardList, ref _hazardList, value); }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// isVisible sets the base IsVisible flag before any refresh; the dialog creates its
        /// instances visible.
        /// </summary>
        public MapRiskAssessmentDetailsViewModel(INavigationContext context, bool isVisible) : base(context)
        {
            IsVisible = isVisible;
        }

        /// <summary>
        /// Uses a design context; at design time it supplies an assessment whose entity has an
        /// empty hazard list, so there is something to enumerate.
        /// </summary>
        public MapRiskAssessmentDetailsViewModel() : base(NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                SelectedRiskAssessment = new JSARiskAssessmentDetailViewModel();
                SelectedRiskAssessment.Entity.HazardList = new List<JSAHazardDetail>();
            }
        }
        #endregion

        #region Region - Overriden Functions

        /// <summary>
        /// Unlike Cleanup, this keeps the assessment reference and leaves HazardList untouched.
        /// </summary>
        protected override void Reset()
        {
            if (SelectedRiskAssessment != null)
            {
                SelectedRiskAssessment.Cleanup();
            }
        }

        /// <summary>
        /// Refresh the set of information in the view
        /// </summary>
        /// <param name="entity">Risk assessment information in the view</param>
        /// <param name="token">To check whether there has been a call to cancel this task</param>
        /// <returns>The task to supress warnings in the calling function</returns>
        protected override Task Refresh(JSARiskAssessmentDetailViewModel entity, CancellationToken token)
        {
            // A null entity leaves the previously selected assessment in place, and the hazard
            // list below is rebuilt from it. Either way the selected assessment's entity must
            // carry a HazardList to enumerate.
            if (entity != null)
            {
                SelectedRiskAssessment = entity;
            }
            HazardList = new SpecialisedObservableCollection<JSAHazardDetailViewModel>();
            // Numbers follow the order of the entity's hazard list and start at 1, so three
            // hazards become 1, 2 and 3.
            int counter = 0;
            foreach (var item in SelectedRiskAssessment.Entity.HazardList)
            {
                counter++;
                HazardList.Add(new JSAHazardDetailViewModel(item, NavigationContext, false) { HazardNumber = counter});
            }
            
            // A task that has already completed with the specified entity is returned
            return Task.FromResult<JSARiskAssessmentDetailViewModel>(entity);
        }

        /// <summary>
        /// Cleans up each object before its property is set to null, which raises change
        /// notifications through Set, and only then runs the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (SelectedRiskAssessment != null)
            {
                SelectedRiskAssessment.Cleanup();
                SelectedRiskAssessment = null;
            }

            if (HazardList != null)
            {
                HazardList.Cleanup();
                HazardList = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
