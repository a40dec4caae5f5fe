/*
 * Provides the wizard's second step, where components are mapped to the jobs chosen earlier. It
 * supplies the view with two lookup lists: departments used in marine work, fetched asynchronously
 * from the shared API, and a fixed No/Yes list built from the YesNo enum. Moving forward depends
 * on both the shared data's validation and the base step's validation. Cleanup empties and
 * releases both lists.
 */
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Jobs.MapJobComponentsWizard
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using GalaSoft.MvvmLight.Messaging;
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.Framework.Common.Module.Patterns.Wizard;
    using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.PlannedMaintenance;
    using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
    using EvraTo.DataServices.Shared.Contracts.Purchasing;
    using EvraTo.DataServices.Shared.Enumerations;

    public class MapComponentsWizardStepViewModel : WizardStepViewModel<JobsComponentSharedData>
    {
        /// <summary>
        /// Null until the asynchronous department fetch finishes, and it stays null if that fetch
        /// is cancelled.
        /// </summary>
        private List<Lookup> _departmentList = null;
        private List<Lookup> _yesNoList = null;

        public List<Lookup> DepartmentList
        {
            get => this._departmentList;

            set => this.Set(() => this.DepartmentList, ref this._departmentList, value);
        }

        public List<Lookup> YesNoList
        {
            get => this._yesNoList;

            set => this.Set(() => this.YesNoList, ref this._yesNoList, value);
        }

        /// <summary>
        /// The department fetch is started without being awaited, so the step is constructed at
        /// once while the busy indicator shows the load.
        /// </summary>
        public MapComponentsWizardStepViewModel(INavigationContext context, System.Action commandChanges, JobsComponentSharedData sharedData) : base(context, "Map Components", commandChanges, sharedData, 2)
        {
            this.InitialiseYesNoList();
            var task = GetDepartmentList();
        }

        /// <summary>
        /// SharedData.Validate runs first and base.Validate always runs afterwards, so both can
        /// report their errors together. When there is no shared data, that part counts as valid.
        /// </summary>
        public override bool Validate()
        {
            var shareSateValid = true;

            if (this.SharedData != null)
            {
                shareSateValid = this.SharedData.Validate() && shareSateValid;
            }

            return base.Validate() && shareSateValid;
        }

        /// <summary>
        /// The base step advances only when the combined validation passes.
        /// </summary>
        public override void GoNext()
        {
            if (this.Validate())
            {
                base.GoNext();
            }
        }

        /// <summary>
        /// Only departments flagged as used in marine work are requested, with fetchDefaults set to
        /// true.
        /// </summary>
        private async Task GetDepartmentList()
        {
            this.AddIsBusy();

            var deptFilter = new DepartmentFilter()
            {
                IsUsedInMarine = true
            };

            // Replaces any token the step already holds with a new one for this request.
            this.ReleaseCurrentCancelationToken();

            var token = this.CreateCurrentCancelationToken();

            try
            {
                // A cancelled request is swallowed and leaves DepartmentList unchanged; the
                // finally block removes the busy flag in every case.
                this.DepartmentList = await base.VMService.DataService.SSSharedAPI.GetDepartmentList(deptFilter, fetchDefaults: true, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Built only once, with No listed before Yes; identifiers and descriptions come from
        /// EnumsHelper for each YesNo value.
        /// </summary>
        private void InitialiseYesNoList()
        {
            if (this._yesNoList == null)
            {
                this.YesNoList = new List<Lookup>()
                {
                    new Lookup { Identifier = EnumsHelper.GetKeyValue(YesNo.No), Description = EnumsHelper.GetDescription(YesNo.No) },
                    new Lookup { Identifier = EnumsHelper.GetKeyValue(YesNo.Yes), Description = EnumsHelper.GetDescription(YesNo.Yes) },
                };
            }
        }

        /// <summary>
        /// Both lists are emptied before their references are dropped.
        /// </summary>
        public override void Cleanup()
        {
            if (this._departmentList != null)
            {
                this._departmentList.Clear();
                this._departmentList = null;
            }

            if (this._yesNoList != null)
            {
                this._yesNoList.Clear();
                this._yesNoList = null;
            }

            base.Cleanup();
        }
    }
}
