using System;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Documentation Service viewmodel for Incident Recommendation
    /// Provides ability to hold Incident Recommendations.
    /// </summary>
    public class IncidentRecommendationViewModel : BaseEntityWrapper<IncidentRecommendation>
    {
        #region binding properties


        /// <summary>
        /// Gets the field to store the AssignedTo of IncidentRecommendation
        /// </summary>
        public string AssignedTo
        {
            // As in the other wrappers, each property reads as its type's default while no entity
            // is attached, and its setter then neither changes nor notifies anything.
            get { return Entity != null ? Entity.AssignedTo : null; }
            set
            {
                if (Entity != null)
                {
                    // Only a real change marks the wrapper dirty; setting an equal value still
                    // raises PropertyChanged.
                    if (!(Equals(Entity.AssignedTo, value)))
                    {
                        Entity.AssignedTo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AssignedTo);
                }
            }
        }


        /// <summary>
        /// Gets the field to store the Closure of IncidentRecommendation
        /// </summary>
        public bool? Closure
        {
            // Closure has three states; null means the recommendation has no closure answer yet,
            // and it is also what is shown when no entity is attached.
            get { return Entity != null ? Entity.Closure : null; }
            set
            {
                if (Entity != null)
                {
                    // Equals compares the boxed nullable bools by value, so going from null to
                    // false counts as a change and marks the wrapper dirty.
                    if (!(Equals(Entity.Closure, value)))
                    {
                        Entity.Closure = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Closure);
                }
            }
        }


        /// <summary>
        /// Gets the field to store the ClosureDate of IncidentRecommendation
        /// </summary>
        public DateTime? ClosureDate
        {
            get { return Entity != null ? Entity.ClosureDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!(Equals(Entity.ClosureDate, value)))
                    {
                        Entity.ClosureDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClosureDate);
                }
            }
        }


        /// <summary>
        /// Gets the field to store the CreatedDate of IncidentRecommendation
        /// </summary>
        public DateTime CreatedDate
        {
            // CreatedDate is not nullable, so with no entity it reads as DateTime.MinValue rather
            // than null.
            get { return Entity != null ? Entity.CreatedDate : new DateTime(); }
            set
            {
                if (Entity != null)
                {
                    if (!(Equals(Entity.CreatedDate, value)))
                    {
                        Entity.CreatedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedDate);
                }
            }
        }


        /// <summary>
        /// Gets the field to store the Deadline of IncidentRecommendation
        /// </summary>
        public DateTime? Deadline
        {
            get { return Entity != null ? Entity.Deadline : null; }
            set
            {
                if (Entity != null)
                {
                    if (!(Equals(Entity.Deadline, value)))
                    {
                        Entity.Deadline = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Deadline);
                }
            }
        }


        /// <summary>
        /// Gets the field to store the Description of IncidentRecommendation
        /// </summary>
        public string Description
        {
            get { return Entity != null ? Entity.Description : null; }
            set
            {
                if (Entity != null)
                {
                    if (!(Equals(Entity.Description, value)))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }


        /// <summary>
        /// Gets the field to store the IadId of IncidentRecommendation
        /// </summary>
        public string IadId
        {
            get { return Entity != null ? Entity.IadId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!(Equals(Entity.IadId, value)))
                    {
                        Entity.IadId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IadId);
                }
            }
        }


        /// <summary>
        /// Gets the field to store the IaeId of IncidentRecommendation
        /// </summary>
        public string IaeId
        {
            get { return Entity != null ? Entity.IaeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!(Equals(Entity.IaeId, value)))
                    {
                        Entity.IaeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IaeId);
                }
            }
        }


        /// <summary>
        /// Gets the field to store the ImrId of IncidentRecommendation
        /// </summary>
        public string ImrId
        {
            get { return Entity != null ? Entity.ImrId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!(Equals(Entity.ImrId, value)))
                    {
                        Entity.ImrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ImrId);
                }
            }
        }


        /// <summary>
        /// Gets the field to store the Number of IncidentRecommendation
        /// </summary>
        public string Number
        {
            get { return Entity != null ? Entity.Number : null; }
            set
            {
                if (Entity != null)
                {
                    if (!(Equals(Entity.Number, value)))
                    {
                        Entity.Number = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Number);
                }
            }
        }


        /// <summary>
        /// Gets the field to store the Status of IncidentRecommendation
        /// </summary>
        public string Status
        {
            // This is the raw status text; unlike the preview wrapper, nothing here derives an
            // abbreviation, KPI or display text from it.
            get { return Entity != null ? Entity.Status : null; }
            set
            {
                if (Entity != null)
                {
                    if (!(Equals(Entity.Status, value)))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Status);
                }
            }
        }


        /// <summary>
        /// Gets the field to store the UpdatedBy of IncidentRecommendation
        /// </summary>
        public string UpdatedBy
        {
            get { return Entity != null ? Entity.UpdatedBy : null; }
            set
            {
                if (Entity != null)
                {
                    if (!(Equals(Entity.UpdatedBy, value)))
                    {
                        Entity.UpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedBy);
                }
            }
        }


        /// <summary>
        /// Gets the field to store the UpdatedOn of IncidentRecommendation
        /// </summary>
        public DateTime? UpdatedOn
        {
            get { return Entity != null ? Entity.UpdatedOn : null; }
            set
            {
                if (Entity != null)
                {
                    if (!(Equals(Entity.UpdatedOn, value)))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedOn);
                }
            }
        }


        #endregion

    }
}
