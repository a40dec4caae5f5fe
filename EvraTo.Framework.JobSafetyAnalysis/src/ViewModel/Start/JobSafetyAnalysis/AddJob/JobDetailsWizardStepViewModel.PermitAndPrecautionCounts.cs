/*
 * Keeps the step's permit and precaution counters current: the permit count is rebuilt from office
 * approvals or from e-permit lists, depending on the vessel e-permit flag, while the precaution
 * count moves up or down with each selection change.
 */
using System.Linq;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data;
using EvraTo.Framework.Common.Module.Patterns.Wizard;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.AddJob
{
    /// <summary>
    /// View model for job details
    /// </summary>
    public partial class JobDetailsWizardStepViewModel : WizardStepViewModel<JSAJobDetailViewModel>
    {
        #region Methods

        private void SetLinkedPermitsCount()
        {
            // Reset first so that repeated calls rebuild the total instead of adding to it.
            this.PermitCount = 0;
            if (!this._isVesselConfigEPermitChecked)
            {
                if (this.OfficeApprovalCollection != null)
                {
                    this.PermitCount += this.OfficeApprovalCollection.ItemsCount;
                }
            }
            else
            {
                // Only entries not marked deleted are counted; for example, 3 old permits with 1
                // deleted plus 2 new permits gives 4.
                this.PermitCount = this.OldEPermitList != null ? this.OldEPermitList.Count(x => !x.IsDeleted) + this.PermitCount : this.PermitCount;
                this.PermitCount = this.EPermitsList != null ? this.EPermitsList.Count(x => !x.IsDeleted) + this.PermitCount : this.PermitCount;
            }

            this.RaiseCommandChanges();
        }

        private void OnPrecautionSelectionChanged(LookupEntityWrapper selectedItem)
        {
            // Each toggle adds or removes exactly one.
            if (selectedItem.IsPrecautionSelected)
            {
                this.PrecautionCount++;
            }
            else
            {
                this.PrecautionCount--;
            }

            // The step is marked dirty and commands are refreshed only when the item is dirty.
            if (selectedItem.IsDirty)
            {
                this.AddIsDirty();
                this.RaiseCommandChanges();
            }
        }

        #endregion
    }
}
