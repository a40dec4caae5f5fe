/*
 * Wraps a VesselAssessment for binding and saving, with properties that write through to the
 * entity and raise notifications. Setting Interval first runs OnIntervalChanging, which recomputes
 * LastAssessment and NextAssessment from today's date through their own setters. ExecuteSave hands
 * the entity to the vessel service, CreateValidations attaches the required-field rules, and
 * Cleanup releases the selected work activity before the base cleanup runs.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselAssessmentViewModel : BaseEntityWrapper<VesselAssessment>
    {

        Lookup _selectedSystemArea;
        WorkActivityDetailViewModel _selectedWorkActivity;
        #region Public Properties
        public int? RefNo
        {
            get { return Entity == null ? new int?() : Entity.RefNo; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RefNo, value))
                    {
                        Entity.RefNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RefNo);
                }
            }
        }
        public int? Interval
        {
            get { return Entity == null ? new int?() : Entity.Interval; }
            set
            {
                if (Entity != null)
                {
                    // Runs before the equality check, so assigning the same interval still resets
                    // both assessment dates to today; value is passed by ref but left unchanged.
                    OnIntervalChanging(ref value);
                    if (!Equals(Entity.Interval, value))
                    {
                        Entity.Interval = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Interval);
                }
            }
        }
        public DateTime LastAssessment
        {
            get { return Entity == null ? new DateTime() : Entity.LastAssessment; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastAssessment, value))
                    {
                        Entity.LastAssessment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastAssessment);
                }
            }
        }
        public DateTime NextAssessment
        {
            get { return Entity == null ? new DateTime() : Entity.NextAssessment; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NextAssessment, value))
                    {
                        Entity.NextAssessment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NextAssessment);
                }
            }
        }
        #endregion

        #region Protected Method
        /// <summary>
        /// Sets LastAssessment to today at local midnight and NextAssessment that many months
        /// later, or one month later when the interval is null. For example, an interval of 6 on 31
        /// March gives 31 March and 30 September, because AddMonths clamps to the last valid day.
        /// Both assignments go through the property setters, so each one calls
        /// AddConditionalIsDirty on change.
        /// </summary>
        private void OnIntervalChanging(ref int? value)
        {

            if (value != null)
            {
                var today = DateTime.Now;
                LastAssessment = new DateTime(today.Year, today.Month, today.Day, 0, 0, 0);
                // A negative interval places NextAssessment before LastAssessment.
                NextAssessment = LastAssessment.AddMonths(value ?? 0);
            }
            else
            {
                var today = DateTime.Now;
                LastAssessment = new DateTime(today.Year, today.Month, today.Day, 0, 0, 0);
                NextAssessment = LastAssessment.AddMonths(1);
            }
        }

        /// <summary>
        /// Executes the save.
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="token"></param>
        /// <returns>UpdateResponse</returns>
        protected override async Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<VesselAssessment>> ExecuteSave(VesselAssessment entity, CancellationToken token)
        {
            // The caller's token is passed on, and the service response is returned as it is.
            return await VMService.DataService.VesselServiceCoreAPI.SaveVesselAssessment(entity, true, token);
        }
        #endregion
        #region Private Method
        /// <summary>
        /// Each rule returns an empty string when satisfied and a message otherwise; the
        /// work-activity rule checks for a selection rather than for text.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => ActivityDescription, () => string.IsNullOrWhiteSpace(ActivityDescription) ? "Work/Activity title cannot be blank." : string.Empty);
            AddPropertyValidation(() => SelectedWorkActivity, () => SelectedWorkActivity == null ? "Work/Activity cannot be blank." : string.Empty);
            AddPropertyValidation(() => SystemAreaId, () => string.IsNullOrWhiteSpace(SystemAreaId) ? "System/Area cannot be blank." : string.Empty);
        }
        #endregion
        #region Cleaner Method
        public override void Cleanup()
        {
            // The child view model is cleaned up before its reference is dropped, and base.Cleanup
            // runs last, after both selections are cleared.
            if (SelectedWorkActivity != null)
            {
                SelectedWorkActivity.Cleanup();
                SelectedWorkActivity = null;
            }
            if (SelectedSystemArea != null)
            {
                SelectedSystemArea = null;
            }

            base.Cleanup();
        }
        #endregion


    }
}
