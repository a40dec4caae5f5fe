/*
 * Hosts the job safety analysis start screen as a navigation view model, with its content held in
 * Detail as a landing view model. In design mode the constructor fills Detail at once. At run time
 * Detail is built on each Refresh and handed this view's navigation context and the incoming
 * parameter. Cleanup tears Detail down before the base cleanup runs.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using Report = EvraTo.Contracts.DtoClasses.ReportGroupLightTypes.Report;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel
{
    public class JobSafetyAnalysisStartViewModel : BaseNavigationViewModel
    {
        private JobSafetyAnalysisLandingViewModel _detail;
        private RelayCommand _reportCommand;
        private RelayCommand _analysisCommand;

        public JobSafetyAnalysisLandingViewModel Detail
        {
            get { return _detail; }
            set { Set(() => Detail, ref _detail, value); }
        }

        public RelayCommand ReportCommand
        {
            // Created on first read and then reused, so every later read returns the same command
            // instance.
            get { return _reportCommand ?? (_reportCommand = new RelayCommand(Report)); }
        }

        public RelayCommand AnalysisCommand
        {
            get { return _analysisCommand ?? (_analysisCommand = new RelayCommand(AnalyseRiskAssessment)); }
        }

        public JobSafetyAnalysisStartViewModel()
            : base("Job Safety Analysis", "Job Safety Analysis", new ResourceIcon("JobSafetyAnalysisGeometry"))

        {
            // At run time Detail stays null until Refresh builds it.
            if (IsInDesignMode)
            {
                Detail = new JobSafetyAnalysisLandingViewModel();
            }
        }

        protected override void Refresh(object parameter)
        {

            // Each refresh replaces the detail with a fresh instance, shown in this view's context
            // and loaded with its parameter; the previous one is not cleaned up here.
            Detail = new JobSafetyAnalysisLandingViewModel();
            Detail.NavigateTo(new NavigationInfo(NavigationContext, false), parameter);
        }


        private void Report()
        {
            
        }

        private void AnalyseRiskAssessment()
        {
            
        }
        public override void Cleanup()
        {
            // Detail is cleaned up before it is cleared, and the null check lets Cleanup run on a
            // view that was never refreshed.
            if (Detail != null)
            {
                Detail.Cleanup();
                Detail = null;
            }
            if (_reportCommand != null)
            {
                _reportCommand = null;
            }

            base.Cleanup();
        }
    }
}
