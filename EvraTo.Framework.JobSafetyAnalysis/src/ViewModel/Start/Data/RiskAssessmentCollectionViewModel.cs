/*
 * Fills a risk assessment collection with six fixed records whenever it is refreshed, and the
 * constructor triggers that refresh straight away. Each record's risk colour comes from its
 * RiskCount through GetRiskColor. The records at even positions also get five hazards, each
 * coloured by risk count, likelihood and severity. The first record is then selected. Selection
 * changes are reported through the SelectedItemChanged callback before the base handling runs.
 */
using System;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data
{
    public class RiskAssessmentCollectionViewModel : BaseEntityCollection<DummyEntityForPrototype>
    {
        /// <summary>
        /// Optional callback run on every selection change, before the base class handles it;
        /// Cleanup sets it to null.
        /// </summary>
        public Action SelectedItemChanged;

        public RiskAssessmentCollectionViewModel(INavigationContext context) : base(context)
        {
            // The items are loaded during construction, so the collection is populated as soon as
            // it exists.
            this.Refresh();
        }

        protected override Task Refresh(CancellationToken token)
        {
            // The records are added to Items first, then the base refresh runs.
            GetDummyData();
            return base.Refresh(token);
        }

        protected override void OnSelectedItemChanged()
        {
            SelectedItemChanged?.Invoke();
            base.OnSelectedItemChanged();
        }

        /// <summary>
        /// Adds six records to Items without clearing what is already there, then derives their
        /// colours and hazard lists.
        /// </summary>
        private void GetDummyData()
        {
            Items.Add(new DummyEntityForPrototype()
            {
                WorkActivity = "V \\ 11 work at Height",
                SystemArea = "5. Safety Management",
                MaxRisk = "3.00    Medium Risk",
                DueDate = new DateTime(2016, 10, 5),
                RiskCount = 3,
                RiskAssessmentNumber = "O\\1"

            });

            Items.Add(new DummyEntityForPrototype()
            {
                WorkActivity = "V \\ 64 E/R hot works",
                SystemArea = "5. Safety Management",
                MaxRisk = "3.00    Medium Risk",
                DueDate = new DateTime(2016, 10, 5),
                RiskCount = 3,
                RiskAssessmentNumber = "V\\2"

            });

            Items.Add(new DummyEntityForPrototype()
            {
                WorkActivity = "Transiting in Piracy Area",
                SystemArea = "Navigation",
                MaxRisk = "6.00    Significant Risk",
                DueDate = new DateTime(2017, 1, 4),
                RiskCount = 6,
                RiskAssessmentNumber = "V\\3"

            });

            Items.Add(new DummyEntityForPrototype()
            {
                WorkActivity = "Enclosed Space Entry",
                SystemArea = "5. Safety Management",
                MaxRisk = "4.00    Major Risk",
                DueDate = new DateTime(2016, 12, 1),
                RiskCount = 4,
                RiskAssessmentNumber = "V\\4"

            });

            Items.Add(new DummyEntityForPrototype()
            {
                WorkActivity = "Bunkering",
                SystemArea = "Pollution Prevention",
                MaxRisk = "2.00    Low Risk",
                DueDate = new DateTime(2016, 1, 25),
                RiskCount = 2,
                RiskAssessmentNumber = "V\\5"

            });

            Items.Add(new DummyEntityForPrototype()
            {
                WorkActivity = "Anchoring",
                SystemArea = "5. Safety Management",
                MaxRisk = "3.00    Medium Risk",
                DueDate = new DateTime(2016, 1, 1),
                RiskCount = 3,
                RiskAssessmentNumber = "O\\6"
            });

            // The counter starts at 0, so the first, third and fifth records get a hazard list and
            // the second, fourth and sixth do not.
            int count = 0;
            foreach (DummyEntityForPrototype item in Items)
            {
                // For example, a RiskCount of 6 gives KPI.MonitoringRed and a RiskCount of 2 gives
                // KPI.MonitoringGreen.
                item.RiskColor = GetRiskColor(item.RiskCount);
                if (count % 2 == 0)
                {
                    item.HazardList = new SpecialisedObservableCollection<HazardsDetailViewModel>();
                    item.HazardList.Add(
                        new HazardsDetailViewModel(new HazardsDetail()
                        {
                            HazardNo = 1,
                            HazardDescription = "Crew unfamiliar with com...",
                            HazardLikelihoodDescription = "3. Remote",
                            HazardseverityDescription = "3. Severe",
                            HazardRiskFactor = "3. Medium Risk",
                            RiskCount = 3

                        }, NavigationContext));
                    item.HazardList.Add(
                        new HazardsDetailViewModel(new HazardsDetail()
                        {
                            HazardNo = 2,
                            HazardDescription = "Equipment and crew  reso...",
                            HazardLikelihoodDescription = "2. Unlikely",
                            HazardseverityDescription = "3. Severe",
                            HazardRiskFactor = "3. Medium Risk",
                            RiskCount = 3

                        }, NavigationContext));
                    item.HazardList.Add(
                        new HazardsDetailViewModel(new HazardsDetail()
                        {
                            HazardNo = 3,
                            HazardDescription = "Vessel unprepared for pos...",
                            HazardLikelihoodDescription = "2. Unlikely",
                            HazardseverityDescription = "3. Severe",
                            HazardRiskFactor = "3. Medium Risk",
                            RiskCount = 3

                        }, NavigationContext));
                    item.HazardList.Add(
                        new HazardsDetailViewModel(new HazardsDetail()
                        {
                            HazardNo = 4,
                            HazardDescription = "Inappropriate safety equ...",
                            HazardLikelihoodDescription = "1. Very Unlikely",
                            HazardseverityDescription = "3. Severe",
                            HazardRiskFactor = "3. Medium Risk",
                            RiskCount = 3

                        }, NavigationContext));
                    item.HazardList.Add(
                        new HazardsDetailViewModel(new HazardsDetail()
                        {
                            HazardNo = 5,
                            HazardDescription = "Fall from height",
                            HazardLikelihoodDescription = "2. Unlikely",
                            HazardseverityDescription = "4. Major",
                            HazardRiskFactor = "2. Low Risk",
                            RiskCount = 2

                        }, NavigationContext));

                    // The likelihood and severity colours come from the first character of each
                    // description, which must be a digit for Convert.ToInt16 to succeed. For
                    // example, "3. Remote" gives 3, which maps to amber, and "1. Very Unlikely"
                    // gives 1, which maps to green.
                    foreach (HazardsDetailViewModel hazardsDetailViewModel in item.HazardList)
                    {
                        hazardsDetailViewModel.RiskColor = GetRiskColor(hazardsDetailViewModel.RiskCount);
                        hazardsDetailViewModel.LikelihoodColor =
                            GetRiskColor(Convert.ToInt16(hazardsDetailViewModel.HazardLikelihoodDescription.Substring(0, 1)));
                        hazardsDetailViewModel.SeverityColor =
                            GetRiskColor(Convert.ToInt16(hazardsDetailViewModel.HazardseverityDescription.Substring(0, 1)));
                    }
                }

                count++;
            }

            // Selects the first record, or null when Items is empty.
            SelectedItem = Items.FirstOrDefault();
        }


        /// <summary>
        /// Maps 1–2 to green, 3–4 to amber and 5–6 to red. Any other value, such as 0, a negative
        /// number or anything above 6, falls back to green.
        /// </summary>
        private KPI GetRiskColor(int riskCount)
        {
            switch (riskCount)
            {
                case 1:
                case 2:
                    return KPI.MonitoringGreen;
                case 3:
                case 4:
                    return KPI.MonitoringAmber;
                case 5:
                case 6:
                    return KPI.MonitoringRed;
                default:
                    return KPI.MonitoringGreen;
            }
        }

        public override void Cleanup()
        {
            // Drops the owner's callback before the base cleanup, so no selection notifications
            // reach it afterwards.
            if (SelectedItemChanged != null)
            {
                SelectedItemChanged = null;
            }

            base.Cleanup();
        }
    }
}
