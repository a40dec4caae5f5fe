/*
 * Fills a collection view model with fixed sample entries, chosen once at construction: objective
 * entries when the flag passed in is true, training entries otherwise. Each helper builds its own
 * list and appends it to the base collection with AddRange, so the two data sets share no state
 * beyond that collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Data
{
    /// <summary>
    /// Represents the ViewModel for Adding Active Training/Objective from Crew Planner and Rank Crew Planner
    /// </summary>
    public class ActiveOBjectiveTrainingCollectionViewModel : BaseEntityCollection<DummyEntityAppraisalMaintainer>
    {
        /// <summary>
        /// Backing field for the objective flag
        /// </summary>
        private bool _isObjective;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="context"></param>
        /// <param name="IsObjective"></param>
        public ActiveOBjectiveTrainingCollectionViewModel(INavigationContext context, bool IsObjective)
            :base(context)
        {
            // The constructor argument, not the _isObjective field, decides which helper runs, so
            // construction fills the collection with one set only.
            if(IsObjective)
            {
                GetObjectiveDummyData();
            }
            else
            {
                GetTrainingDummyData();
            }
        }

        /// <summary>
        /// Gets Training list
        /// </summary>
        private void GetTrainingDummyData()
        {
            // Four training entries; the second and fourth set IsMandatory to true and the other
            // two leave it unset.
            List<DummyEntityAppraisalMaintainer> dummy = new List<DummyEntityAppraisalMaintainer>()
            {
                new DummyEntityAppraisalMaintainer()
                {
                    // Training entries fill only TrainingName, CertificateName and RaisedOn,
                    // leaving the objective fields such as ObjectiveName and Status unset.
                    TrainingName="ECIDS Navmaster Extended",
                    CertificateName="ECIDS-Navmaster",
                    RaisedOn=new DateTime(2019,1,1)
                },
                new DummyEntityAppraisalMaintainer()
                {
                    TrainingName="Shipsure Familiarisation",
                    CertificateName="Other",
                    RaisedOn=new DateTime(2018,12,23),
                    IsMandatory=true
                },

                new DummyEntityAppraisalMaintainer()
                {
                    TrainingName="VMS Ratings",
                    CertificateName="Evrato Safety Management",
                    RaisedOn=new DateTime(2018,12,30)
                },

                new DummyEntityAppraisalMaintainer()
                {
                    TrainingName="Shipsure VL1 - Ratings",
                    CertificateName="Shipsure VL1 - Ratings",
                    RaisedOn=new DateTime(2018,12,30),
                    IsMandatory=true
                },
            };

            // AddRange appends to the items already held rather than replacing them, and it runs
            // after base(context) has set up the collection.
            AddRange(dummy);
        }

        /// <summary>
        /// Gets Objective List
        /// </summary>
        private void GetObjectiveDummyData()
        {
            // Two objective entries, both agreed and Pending, which differ in ObjectiveName,
            // CreatedBy and ReviewDate but share the same Remark.
            List<DummyEntityAppraisalMaintainer> dummy = new List<DummyEntityAppraisalMaintainer>()
            {
                new DummyEntityAppraisalMaintainer()
                {
                    // Objective entries leave the training fields such as TrainingName and
                    // RaisedOn unset.
                    ObjectiveName="Complete STCW training",
                    IsAgreed=true,
                    Status="Pending",
                    CreatedBy="Master",
                    Remark="course completed properly",
                    ReviewDate=new DateTime(2018,12,2)
                },                
                new DummyEntityAppraisalMaintainer()
                {
                    ObjectiveName="Implementing and maintaining the ship",
                    IsAgreed=true,
                    Status="Pending",
                    CreatedBy="Superintendent",
                    Remark="course completed properly",
                    ReviewDate=new DateTime(2018,11,5)
                }
            };

            // Appends the two objectives in the same way the training helper appends its four
            // entries.
            AddRange(dummy);
        }
    }
}
