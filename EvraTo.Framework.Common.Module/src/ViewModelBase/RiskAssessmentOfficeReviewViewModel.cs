/*
 * Wraps an office review of a risk assessment, exposing UpdatedDate as the sixth table column in
 * dd-MMM-yyyy form with write-through change tracking. Saving goes to AddEditRAOfficeReview with a
 * false flag, deleting goes by the entity's RaaId, and CreateValidation requires a non-blank
 * description.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Table;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class RiskAssessmentOfficeReviewViewModel : BaseEntityWrapper<RiskAssessmentOfficeReview>
    {
        #region Private Members      

        private int _serialNumber = 0;

        #endregion

        #region Public Properties

        [TableColumnDisplay(ColumnOrder = 6, IsDateTime = true, InitialWidth = 120, DisplayFormat = "dd-MMM-yyyy")]
        public DateTime UpdatedDate
        {
            // Falls back to DateTime.MinValue when no entity is wrapped.
            get { return this.Entity?.UpdatedDate ?? default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    if (!this.Entity.UpdatedDate.Equals(value))
                    {
                        this.Entity.UpdatedDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => UpdatedDate);
                }
            }
        }

        #endregion

        #region Protected Methods
        protected override async Task<UpdateResponse<RiskAssessmentOfficeReview>> ExecuteSave(RiskAssessmentOfficeReview entity, CancellationToken token)
        {
            return await VMService.DataService.VesselServiceCoreAPI.AddEditRAOfficeReview(entity, false, token);
        }

        protected override async Task<UpdateResponse<RiskAssessmentOfficeReview>> ExecuteDelete(RiskAssessmentOfficeReview entity, CancellationToken token)
        {
            // The delete call reports success through a Result flag, and only Result equal to true
            // counts; a null response, a false Result or a null Result all make this method return
            // null, while success yields a new, empty UpdateResponse.
            var deleteResult = await VMService.DataService.VesselServiceCoreAPI.DeleteRAOfficeReview(entity.RaaId, token);
            if (deleteResult != null && deleteResult.Result == true)
            {
                return new UpdateResponse<RiskAssessmentOfficeReview>();
            }
            else
            {
                return null;
            }
        }

        #endregion

        #region Private Methods
        private void CreateValidation()
        {
            // Whitespace-only descriptions fail the same as empty ones.
            AddPropertyValidation(() => Description, () => string.IsNullOrWhiteSpace(Description) ? "Description cannot be blank." : string.Empty);
        }
        #endregion
    }
}
