using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using DevExpress.Mvvm;
using EvraTo.Framework.Common.Module.Model;

namespace EvraTo.Framework.Inspection.ViewModel.Start.AddInspections
{
    public class AddInspectionSummaryTabViewModel : TabItemViewModel
    {
        #region delegates

        /// <summary>
        /// Callback to the owner, raised when the summary text changes. It is released in Cleanup.
        /// </summary>
        private Action ExternalChanges;

        #endregion

        #region private

        /// <summary>
        /// The full and complete Inspection that was being passed into the tabs.
        /// </summary>
        private Contracts.DtoClasses.Inspection _entity;
        
        /// <summary>
        /// Old Summary
        /// </summary>
        private string _oldExecutiveSummary;

        #endregion

        #region ViewModel public


        /// <summary>
        /// Backing field for the ExecutiveSummary property.
        /// </summary>
        private string _executiveSummary;
        /// <summary>
        /// Gets or sets the ExecutiveSummary property.
        /// </summary>
        public string ExecutiveSummary
        {
            get
            {
                return _executiveSummary;
            }
            set
            {
                // Set returns true only when the value actually changed, so the owner is not
                // notified on an identical assignment.
                if (Set(() => ExecutiveSummary, ref _executiveSummary, value))
                {
                    ExternalChanges?.Invoke();
                }
            }
        }

        /// <summary>
        /// Backing field for the IsNewInspection property.
        /// </summary>
        private bool _isNewInspection = true;
        /// <summary>
        /// Gets or sets the IsNewInspection property.
        /// </summary>
        public bool IsNewInspection
        {
            get
            {
                return _isNewInspection;
            }
            set
            {
                Set(() => IsNewInspection, ref _isNewInspection, value);
            }
        }
        #endregion
        #region ViewModel construction

        /// <summary>
        /// Keeps a reference to the shared inspection, not a copy. SetSummarySave writes back into
        /// the same object the other tabs fill.
        /// </summary>
        public AddInspectionSummaryTabViewModel(INavigationContext context, Contracts.DtoClasses.Inspection inspection, Action externalChanges) : base(context, "OVERALL SUMMARY", false)
        {
            _entity = inspection;
            ExternalChanges = externalChanges;

            Initialise();
        }

        /// <summary>
        /// The summary is optional, so it never blocks saving.
        /// </summary>
        public bool CanSaveSummary()
        {
            return true;
        }

        #endregion

        #region Inherited

        public override void Initialise()
        {
            //If the Inspection we are passing in is not null and has an ID.
            if (_entity is not null)
            {
                // Only existing inspections load a summary. New ones start empty with
                // IsNewInspection left true.
                if (!string.IsNullOrWhiteSpace(_entity.InspectionId))
                {
                    IsNewInspection = false;

                    //Set the report in case we want to restore!
                    _oldExecutiveSummary = _entity.ExecutiveSummary;

                    // Stored text that is not already an HTML document is converted to HTML for
                    // the editor. Text starting with "<!DOCTYPE html" is used as is.
                    if (!string.IsNullOrWhiteSpace(_oldExecutiveSummary) && !_oldExecutiveSummary.StartsWith("<!DOCTYPE html"))
                    {
                        _oldExecutiveSummary = SharedFunctions.GetJobDescriptionInHtmlFormat(_oldExecutiveSummary);
                    }

                    // The backing field is set directly so that loading does not raise
                    // ExternalChanges. The explicit notification then refreshes the view.
                    _executiveSummary = _oldExecutiveSummary;

                    RaisePropertyChanged(() => ExecutiveSummary);
                    
                }
            }
        }

        /// <summary>
        /// Throws if the inspection passed in was null.
        /// </summary>
        public void SetSummarySave()
        {
            //Set the Entity Executive Summary Property.
            _entity.ExecutiveSummary = ExecutiveSummary;
        }
        #endregion

        #region cleanup

        public override void Cleanup()
        {
            ExternalChanges = null;

            base.Cleanup();
        }

        #endregion
    }
}
