/*
 * Wraps a fluid analysis record for editing in the view: the first group of properties reads and
 * writes the wrapped record directly, while the four id and template-name properties keep their
 * values in private fields of the view model and are not part of the record itself. Every setter
 * marks the wrapper dirty through AddConditionalIsDirty only when the new value differs by
 * object.Equals, then raises a change notification; Parameters is read-only and hands out the
 * record's own list.
 */
using System.Collections.Generic;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// The fluid (fuel or lube oil) analysis of a condition-based job: who analysed it, the oil's
    /// grade and source, and the readings. The company, grade and template ids are chosen in the view
    /// and copied to the work order when it is saved.
    /// </summary>
    public class FluidAnalysisDetailsViewModel : BaseEntityWrapper<FluidAnalysisDetails>
    {
        /// <summary>
        /// Backing fields for CmpId, GrdId, TemplateName and TtcId; they start null and the
        /// constructor does not fill them from the entity.
        /// </summary>
        private string _cmpId;
        private string _grdId;
        private string _templateName;
        private string _ttcId;

        /// <summary>
        /// Passes both arguments to the base wrapper unchanged and registers no validation rules.
        /// </summary>
        public FluidAnalysisDetailsViewModel(FluidAnalysisDetails entity, INavigationContext navigationContext)
            : base(entity, navigationContext)
        {
        }

        public string AnalysedByCompany
        {
            // With no wrapped entity the getter returns null and the setter drops the value
            // without raising a notification; the same holds for the other record-backed
            // properties below.
            get { return Entity != null ? Entity.AnalysedByCompany : null; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares strings by value, so assigning the same text again,
                    // or null over null, leaves the dirty state untouched while the notification
                    // below still fires.
                    if (!object.Equals(Entity.AnalysedByCompany, value))
                    {
                        Entity.AnalysedByCompany = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AnalysedByCompany);
                }
            }
        }

        public string FuelOilGrade
        {
            get { return Entity != null ? Entity.FuelOilGrade : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FuelOilGrade, value))
                    {
                        Entity.FuelOilGrade = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FuelOilGrade);
                }
            }
        }

        public string FuelOilSource
        {
            get { return Entity != null ? Entity.FuelOilSource : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FuelOilSource, value))
                    {
                        Entity.FuelOilSource = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FuelOilSource);
                }
            }
        }

        public string FuelOilSourceId
        {
            get { return Entity != null ? Entity.FuelOilSourceId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FuelOilSourceId, value))
                    {
                        Entity.FuelOilSourceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FuelOilSourceId);
                }
            }
        }

        public List<CBMTaskParameterValue> Parameters
        {
            // Returns the record's own list rather than a copy, so adding, removing or changing
            // readings through it never calls AddConditionalIsDirty; with no setter, the list
            // itself cannot be replaced through this wrapper.
            get { return Entity != null ? Entity.Parameters : null; }
        }

        /// <summary>
        /// The id of the company that analysed the sample.
        /// </summary>
        public string CmpId
        {
            get { return _cmpId; }
            set
            {
                // Unlike the record-backed properties, these setters have no Entity check, so they
                // store the value, mark dirty and notify even when no entity is wrapped.
                if (!object.Equals(_cmpId, value))
                {
                    _cmpId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.CmpId);
            }
        }

        /// <summary>
        /// The id of the oil grade.
        /// </summary>
        public string GrdId
        {
            get { return _grdId; }
            set
            {
                if (!object.Equals(_grdId, value))
                {
                    _grdId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.GrdId);
            }
        }

        /// <summary>
        /// The name of the analysis template the readings follow.
        /// </summary>
        public string TemplateName
        {
            get { return _templateName; }
            set
            {
                if (!object.Equals(_templateName, value))
                {
                    _templateName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.TemplateName);
            }
        }

        /// <summary>
        /// The id of the analysis template.
        /// </summary>
        public string TtcId
        {
            get { return _ttcId; }
            set
            {
                if (!object.Equals(_ttcId, value))
                {
                    _ttcId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.TtcId);
            }
        }
    }
}
