/*
 * Wraps an inspection chapter reference for display in lookups, exposing its fields as read-only
 * properties along with a combined display text. The constructor copies seven fields of the given
 * response into a new object held by the wrapper. Each property returns null, not an empty string,
 * when Entity is null. GetDisplayText rebuilds DisplayText from the reference number and the
 * description each time it is read.
 */
using NotifyPropertyChanged = GalaSoft.MvvmLight.ViewModelBase;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public class InspectionRefNoLookupWrapper : BaseWrapper<InspectionChapterReferenceResponse>
    {
        #region Properties
        public string IcrId
        {
            get
            {
                return this.Entity != null ? this.Entity.IcrId : null;
            }
        }

        public string InspectionReferenceNumber
        {
            get
            {
                return this.Entity != null ? this.Entity.InspectionReferenceNumber : null;
            }
        }
        
        public string Chapter
        {
            get
            {
                return this.Entity != null ? this.Entity.Chapter : null;
            }
        }

        public string QuestionNumber
        {
            get
            {
                return this.Entity != null ? this.Entity.QuestionNumber : null;
            }
        }

        public string Description
        {
            get
            {
                return this.Entity != null ? this.Entity.Description : null;
            }
        }

        public string NtyId
        {
            get
            {
                return this.Entity != null ? this.Entity.NtyId : null;
            }
        }

        public string RiskAssessmentArea
        {
            get
            {
                return this.Entity != null ? this.Entity.RiskAssessmentArea : null;
            }
        }

        public string DisplayText
        {
            get
            {
                return GetDisplayText();
            }
        }

        /// <summary>
        /// Reads each field of entity directly, so a null argument throws NullReferenceException.
        /// </summary>
        public InspectionRefNoLookupWrapper(InspectionChapterReferenceResponse entity, INavigationContext context)
            : base(context)
        {
            Entity = new InspectionChapterReferenceResponse() 
            { 
                Chapter = entity.Chapter,
                Description = entity.Description,
                IcrId = entity.IcrId,
                InspectionReferenceNumber = entity.InspectionReferenceNumber,
                NtyId = entity.NtyId,
                QuestionNumber = entity.QuestionNumber,
                RiskAssessmentArea = entity.RiskAssessmentArea
            };
        }

        /// <summary>
        /// Puts " - " between the two parts only when both are non-blank: "R-12" and "Hull check"
        /// give "R-12 - Hull check". Either part alone gives just that part, and both blank give an
        /// empty string.
        /// </summary>
        private string GetDisplayText()
        {
            if (this.Entity != null)
            {
                string documentByText = "";

                if (!string.IsNullOrWhiteSpace(this.Entity.InspectionReferenceNumber))
                {
                    documentByText = documentByText + this.Entity.InspectionReferenceNumber;
                    // The separator is added here, before the description is appended, and only
                    // when the description will be appended too.
                    if (!string.IsNullOrWhiteSpace(this.Entity.Description))
                    {
                        documentByText = documentByText + " - ";
                    }
                }
                if (!string.IsNullOrWhiteSpace(this.Entity.Description))
                {
                    documentByText = documentByText + this.Entity.Description;
                }

                return documentByText;
            }
            else
                return null;
        }
        #endregion
    }
}
