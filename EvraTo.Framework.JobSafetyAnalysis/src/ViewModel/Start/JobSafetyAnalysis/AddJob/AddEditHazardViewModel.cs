/*
 * Builds a hazard for adding or editing, with fixed risk selections, a likelihood-by-severity risk
 * matrix and two lists of bookmark entries, then copies the user's bookmark choices onto the
 * hazard's entity. The constructor fills SharedObject, which holds all of the state. SetSaveData
 * reads the checked flags of the operational manual and safety card lists and writes them into
 * Entity.VesselHazardBookmarkDetails. When that list is null, it builds the list from the checked
 * items only. When the list already exists, it reconciles against it by BklId and flips the
 * RvbDeleted flags. It then drops entries that are flagged deleted but have no RvbId, and stamps
 * the hazard's vessel and hazard ids on what remains; Cleanup releases SharedObject before the
 * base cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Properties;


namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.AddJob
{
    /// <summary>
    /// The base constructor receives "Add Hazard" for both of its arguments. SetSaveData and
    /// Cleanup act only through SharedObject, so any state this screen needs must live on that
    /// object.
    /// </summary>
    public class AddEditHazardViewModel : BaseNavigationViewModel
    {
        #region Binding Properties

        /// <summary>
        /// This field holds the hazard object while adding or editing a hazard
        /// </summary>
        private HazardsDetailViewModel _sharedObject;
        /// <summary>
        /// This property is used to carry the hazard object while adding or editing a hazard
        /// </summary>
        public HazardsDetailViewModel SharedObject
        {
            get { return _sharedObject; }
            // Assignment goes through the base class's Set helper rather than the field. After
            // Cleanup this property is null, and SetSaveData then returns without making any
            // change.
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }

        #endregion Binding Properties

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public AddEditHazardViewModel() : base("Add Hazard", "Add Hazard")
        {
            // The hazard wraps a new HazardsDetail entity with fixed description, consequences and
            // controls text, plus the context returned by NavigationContext.DesignContext().
            // SetSaveData later writes the bookmark details into this same Entity.
            SharedObject = new HazardsDetailViewModel(new HazardsDetail()
            {
                HazardDescription = "Test description.",
                HazardConsequences = "Test consequences.",
                HazardControls = "Test controls."
            }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
            // Likelihood, severity and risk factor each get a new RiskTypeViewModel with only its
            // description text set. These descriptions match the selected matrix cell, which is
            // the Very Unlikely row and the Severe column.
            SharedObject.SelectedLikelihood = new RiskTypeViewModel();
            SharedObject.SelectedLikelihood.LikelihoodDescription = "1. Very Unlikely";

            SharedObject.SelectedSeverity = new RiskTypeViewModel();
            SharedObject.SelectedSeverity.SeverityDescription = "3. Severe";

            // The colour is assigned directly as KPI.Warning; nothing in this class computes it
            // from the selected likelihood and severity.
            SharedObject.RiskFactorColor = KPI.Warning;
            SharedObject.SelectedRiskFactor = new RiskTypeViewModel();
            SharedObject.SelectedRiskFactor.RiskFactorDescription = "1. Very low";

            // RiskMatrix gets six rows in rising likelihood order, from Very Unlikely to Highly
            // Likely, and each row has six severity cells, Minor through Disaster, that carry only
            // a short code. Reading one column down the rows, Severe gives L, M, M, S, S, S. The
            // Severe cell in this first row is the only cell marked IsSelected.
            SharedObject.RiskMatrix = new SpecialisedObservableCollection<RiskTypeDetailMatrixViewModel>();
            // Add Hazard Data
            SharedObject.RiskMatrix.Add(new RiskTypeDetailMatrixViewModel()
            {
                LikelihoodDescription = "Very Unlikely",
                Minor = new RiskTypeViewModel
                {
                    ShortCode = "V.L"
                },
                Moderate = new RiskTypeViewModel
                {
                    ShortCode = "V.L"
                },
                Severe = new RiskTypeViewModel
                {
                    ShortCode = "L",
                    IsSelected = true
                },
                Major = new RiskTypeViewModel
                {
                    ShortCode = "L"
                },
                Critical = new RiskTypeViewModel
                {
                    ShortCode = "L"
                },
                Disaster = new RiskTypeViewModel
                {
                    ShortCode = "M"
                }
            });
            // The row index in RiskMatrix follows the order in which rows are added here, so
            // inserting or reordering rows shifts every later likelihood.
            SharedObject.RiskMatrix.Add(new RiskTypeDetailMatrixViewModel()
            {
                LikelihoodDescription = "Unlikely",
                Minor = new RiskTypeViewModel
                {
                    ShortCode = "V.L"
                },
                Moderate = new RiskTypeViewModel
                {
                    ShortCode = "L"
                },
                Severe = new RiskTypeViewModel
                {
                    ShortCode = "M"
                },
                Major = new RiskTypeViewModel
                {
                    ShortCode = "M"
                },
                Critical = new RiskTypeViewModel
                {
                    ShortCode = "M"
                },
                Disaster = new RiskTypeViewModel
                {
                    ShortCode = "M"
                }
            });
            SharedObject.RiskMatrix.Add(new RiskTypeDetailMatrixViewModel()
            {
                LikelihoodDescription = "Remote",
                Minor = new RiskTypeViewModel
                {
                    ShortCode = "L"
                },
                Moderate = new RiskTypeViewModel
                {
                    ShortCode = "M"
                },
                Severe = new RiskTypeViewModel
                {
                    ShortCode = "M"
                },
                Major = new RiskTypeViewModel
                {
                    ShortCode = "S"
                },
                Critical = new RiskTypeViewModel
                {
                    ShortCode = "S"
                },
                Disaster = new RiskTypeViewModel
                {
                    ShortCode = "S"
                }
            });
            SharedObject.RiskMatrix.Add(new RiskTypeDetailMatrixViewModel()
            {
                LikelihoodDescription = "Occasional",
                Minor = new RiskTypeViewModel
                {
                    ShortCode = "L"
                },
                Moderate = new RiskTypeViewModel
                {
                    ShortCode = "M"
                },
                Severe = new RiskTypeViewModel
                {
                    ShortCode = "S"
                },
                Major = new RiskTypeViewModel
                {
                    ShortCode = "S"
                },
                Critical = new RiskTypeViewModel
                {
                    ShortCode = "H"
                },
                Disaster = new RiskTypeViewModel
                {
                    ShortCode = "H"
                }
            });
            // Likely is the first row to reach V.H, and only in its Disaster cell; Highly Likely
            // reaches V.H in both Critical and Disaster.
            SharedObject.RiskMatrix.Add(new RiskTypeDetailMatrixViewModel()
            {
                LikelihoodDescription = "Likely",
                Minor = new RiskTypeViewModel
                {
                    ShortCode = "L"
                },
                Moderate = new RiskTypeViewModel
                {
                    ShortCode = "M"
                },
                Severe = new RiskTypeViewModel
                {
                    ShortCode = "S"
                },
                Major = new RiskTypeViewModel
                {
                    ShortCode = "H"
                },
                Critical = new RiskTypeViewModel
                {
                    ShortCode = "H"
                },
                Disaster = new RiskTypeViewModel
                {
                    ShortCode = "V.H"
                }
            });
            SharedObject.RiskMatrix.Add(new RiskTypeDetailMatrixViewModel()
            {
                LikelihoodDescription = "Highly Likely",
                Minor = new RiskTypeViewModel
                {
                    ShortCode = "M"
                },
                Moderate = new RiskTypeViewModel
                {
                    ShortCode = "M"
                },
                Severe = new RiskTypeViewModel
                {
                    ShortCode = "S"
                },
                Major = new RiskTypeViewModel
                {
                    ShortCode = "H"
                },
                Critical = new RiskTypeViewModel
                {
                    ShortCode = "V.H"
                },
                Disaster = new RiskTypeViewModel
                {
                    ShortCode = "V.H"
                }
            });

            // Nine safety card entries, SC-101 to SC-109, are created with only BklNumber and
            // BklTitle set. BklId, BklType, BklDocumentUrl and the checked flag are not set here,
            // so SetSaveData copies whatever those properties hold. The entries use this view
            // model's own NavigationContext, not the context passed to the hazard.
            SharedObject.SafetyCardsList = new SafetyCardsCollectionViewModel(NavigationContext)
            {
                new BookmarkDetailViewModel(NavigationContext){BklNumber="SC-101",BklTitle = @"1914 translation by H. Rackham" },
                new BookmarkDetailViewModel(NavigationContext){BklNumber="SC-102",BklTitle = @"Section 1.10.33 of de Finibus Bonorum et Malorum, written by Cicero in 45 BC" },
                new BookmarkDetailViewModel(NavigationContext){BklNumber="SC-103",BklTitle = @"The standard Lorem Ipsum passage, used since the 1500s"},
                new BookmarkDetailViewModel(NavigationContext){BklNumber="SC-104",BklTitle = @"voluptatem accusantium doloremque laudantium, totam rem aperiam"},
                new BookmarkDetailViewModel(NavigationContext){BklNumber="SC-105",BklTitle = @"Ut enim ad minima veniam, quis nostrum exercitationem ullam"},   
                new BookmarkDetailViewModel(NavigationContext){BklNumber="SC-106",BklTitle = @"how all this mistaken idea of denouncing pleasure and praising pain was born"},
                new BookmarkDetailViewModel(NavigationContext){BklNumber="SC-107",BklTitle = @"but because those who do not know how to pursue"},
                new BookmarkDetailViewModel(NavigationContext){BklNumber="SC-108",BklTitle = @"If you are going to use a passage of Lorem Ipsum" },
                new BookmarkDetailViewModel(NavigationContext){BklNumber="SC-109",BklTitle = @"It is a long established fact that a reader will be distracted" }
            };

            // The operational manual entries mirror the safety cards, with OP- numbers and the
            // same titles. SetSaveData treats both lists the same way, except that it reads
            // IsOperationalManualChecked here and IsSafetyCardsChecked there.
            SharedObject.OperationalManualsList = new OperationalManualsCollectionViewModel(NavigationContext)
            {
                new BookmarkDetailViewModel(NavigationContext){BklNumber="OP-101",BklTitle = @"1914 translation by H. Rackham" },
                new BookmarkDetailViewModel(NavigationContext){BklNumber="OP-102",BklTitle = @"Section 1.10.33 of de Finibus Bonorum et Malorum, written by Cicero in 45 BC" },
                new BookmarkDetailViewModel(NavigationContext){BklNumber="OP-103",BklTitle = @"The standard Lorem Ipsum passage, used since the 1500s"},
                new BookmarkDetailViewModel(NavigationContext){BklNumber="OP-104",BklTitle = @"voluptatem accusantium doloremque laudantium, totam rem aperiam"},
                new BookmarkDetailViewModel(NavigationContext){BklNumber="OP-105",BklTitle = @"Ut enim ad minima veniam, quis nostrum exercitationem ullam"},   
                new BookmarkDetailViewModel(NavigationContext){BklNumber="OP-106",BklTitle = @"how all this mistaken idea of denouncing pleasure and praising pain was born"},
                new BookmarkDetailViewModel(NavigationContext){BklNumber="OP-107",BklTitle = @"but because those who do not know how to pursue"},
                new BookmarkDetailViewModel(NavigationContext){BklNumber="OP-108",BklTitle = @"If you are going to use a passage of Lorem Ipsum" },
                new BookmarkDetailViewModel(NavigationContext){BklNumber="OP-109",BklTitle = @"It is a long established fact that a reader will be distracted" }
            };
        }
        #endregion Constructor
        #region Commands Functionality

        /// <summary>
        /// Method to set the hazard bookmark data to
        /// model from view
        /// </summary>
        public void SetSaveData()
        {
            // With no hazard or no entity there is nowhere to write, so nothing changes.
            if (SharedObject != null && SharedObject.Entity != null)
            {
                // A null list takes the build path, which copies only the checked items. An
                // existing list takes the reconcile path, where an unchecked item that is already
                // present is flagged deleted rather than removed.
                if(SharedObject.Entity.VesselHazardBookmarkDetails == null)
                {
                    // From here on the list is never null, which the id-stamping steps at the end
                    // rely on.
                    SharedObject.Entity.VesselHazardBookmarkDetails = new List<VesselBookmarkDetail>();
                    // Only new hazards would add manuals and safety cards.
                    // Add Opertaional manuals if any
                    if (SharedObject.OperationalManualsList != null && SharedObject.OperationalManualsList.Any())
                    {
                        // Each checked manual becomes a new VesselBookmarkDetail with its five Bkl
                        // fields copied, and unchecked manuals are skipped. If nothing is checked,
                        // the list stays empty; RvbId and RvbDeleted are not set on these entries.
                        SharedObject.Entity.VesselHazardBookmarkDetails.AddRange(SharedObject.OperationalManualsList.Where(x => x.IsOperationalManualChecked).ToList().Select(y => new VesselBookmarkDetail
                        {
                            BklDocumentUrl = y.BklDocumentUrl,
                            BklId = y.BklId,
                            BklNumber = y.BklNumber,
                            BklTitle = y.BklTitle,
                            BklType = y.BklType
                        }).ToList());
                    }
                    // Add Safety cards if any
                    if (SharedObject.SafetyCardsList != null && SharedObject.SafetyCardsList.Any())
                    {
                        // Cards are appended after the manuals, so in a freshly built list the
                        // manual entries come first. This path does not match on BklId, so a card
                        // and a manual with the same BklId would both be added.
                        SharedObject.Entity.VesselHazardBookmarkDetails.AddRange(SharedObject.SafetyCardsList.Where(x => x.IsSafetyCardsChecked).ToList().Select(y => new VesselBookmarkDetail
                        {
                            BklDocumentUrl = y.BklDocumentUrl,
                            BklId = y.BklId,
                            BklNumber = y.BklNumber,
                            BklTitle = y.BklTitle,
                            BklType = y.BklType
                        }).ToList());
                    }
                }
                else
                {
                    // Add Opertaional manuals if any
                    if (SharedObject.OperationalManualsList != null && SharedObject.OperationalManualsList.Any())
                    {
                        // Every manual is visited, checked or not, because an unchecked one may
                        // need to flag an entry that already exists.
                        foreach (var selectedOperationalManual in SharedObject.OperationalManualsList)
                        {
                            // Entries are matched by BklId alone, so a manual and a safety card
                            // that share an id both act on the same entry.
                            if(SharedObject.Entity.VesselHazardBookmarkDetails.Any(x => x.BklId.Equals(selectedOperationalManual.BklId)))
                            {
                                // The Any check above guarantees that FirstOrDefault finds an
                                // entry here, and only the first entry with that BklId is updated.
                                // RvbDeleted is the inverse of the checkbox: unchecking sets the
                                // flag, and checking again clears it.
                                SharedObject.Entity.VesselHazardBookmarkDetails.Where(x => x.BklId.Equals(selectedOperationalManual.BklId)).FirstOrDefault().RvbDeleted = !selectedOperationalManual.IsOperationalManualChecked;
                            }
                            else
                            {
                                // An unchecked manual with no matching entry needs nothing. A
                                // checked one is appended without an RvbId, just as on the build
                                // path.
                                if (selectedOperationalManual.IsOperationalManualChecked)
                                {
                                    SharedObject.Entity.VesselHazardBookmarkDetails.Add(new VesselBookmarkDetail()
                                    {
                                        BklDocumentUrl= selectedOperationalManual.BklDocumentUrl, 
                                        BklId = selectedOperationalManual.BklId,
                                        BklNumber = selectedOperationalManual.BklNumber, 
                                        BklTitle = selectedOperationalManual.BklTitle,
                                        BklType = selectedOperationalManual.BklType
                                    });                                    
                                }
                            }
                        }
                    }
                    // Add Safety cards if any
                    if (SharedObject.SafetyCardsList != null && SharedObject.SafetyCardsList.Any())
                    {
                        // This loop runs after the manual loop. If a card shares a BklId with a
                        // manual, the card's checkbox decides that entry's final RvbDeleted value.
                        foreach (var selectedSafetyCard in SharedObject.SafetyCardsList)
                        {
                            if (SharedObject.Entity.VesselHazardBookmarkDetails.Any(x => x.BklId.Equals(selectedSafetyCard.BklId)))
                            {
                                SharedObject.Entity.VesselHazardBookmarkDetails.Where(x => x.BklId.Equals(selectedSafetyCard.BklId)).FirstOrDefault().RvbDeleted = !selectedSafetyCard.IsSafetyCardsChecked;
                            }
                            else
                            {
                                if (selectedSafetyCard.IsSafetyCardsChecked)
                                {
                                    SharedObject.Entity.VesselHazardBookmarkDetails.Add(new VesselBookmarkDetail()
                                    {
                                        BklDocumentUrl = selectedSafetyCard.BklDocumentUrl,
                                        BklId = selectedSafetyCard.BklId,
                                        BklNumber = selectedSafetyCard.BklNumber,
                                        BklTitle = selectedSafetyCard.BklTitle,
                                        BklType = selectedSafetyCard.BklType
                                    });
                                }
                            }
                        }
                    }
                }
                //Remove Deleted safety & OM if they are not present on DB
                if (SharedObject != null && SharedObject.Entity != null && SharedObject.Entity.VesselHazardBookmarkDetails != null && SharedObject.Entity.VesselHazardBookmarkDetails.Any())
                {
                    // An entry flagged deleted with a blank RvbId is dropped from the list, while
                    // a flagged entry that has an RvbId stays in it with the flag set. For
                    // example, if SetSaveData runs once with a manual checked, adding it without
                    // an RvbId, and again after it is unchecked, the second call flags it and this
                    // step then removes it.
                    if (SharedObject.Entity.VesselHazardBookmarkDetails.Any(x => x.RvbDeleted && string.IsNullOrWhiteSpace(x.RvbId)))
                    {
                        // This list collects the BklIds of the entries to drop, and RemoveAll uses
                        // it below.
                        List<string> RemovedHazardIds = new List<string>();
                        //Back will Delete the Non-Existing Safety Control And operational Manual To Avoid that
                        List<VesselBookmarkDetail> hazardsToBeRemoveFromCarry = SharedObject.Entity.VesselHazardBookmarkDetails.Where(x => x.RvbDeleted && string.IsNullOrWhiteSpace(x.RvbId)).ToList();
                        if (hazardsToBeRemoveFromCarry != null && hazardsToBeRemoveFromCarry.Any())
                        {
                            foreach (var hazard in hazardsToBeRemoveFromCarry)
                            {
                                // The lookup finds the first entry whose BklId equals
                                // hazard.BklId, so the value added is that same BklId.
                                RemovedHazardIds.Add(SharedObject.Entity.VesselHazardBookmarkDetails.Where(x => x.BklId.Equals(hazard.BklId)).FirstOrDefault().BklId);
                            }
                        }
                        if (RemovedHazardIds != null && RemovedHazardIds.Any())
                        {
                            // RemoveAll drops every entry whose BklId is in the collected set.
                            // That includes any entry sharing such a BklId that is not flagged or
                            // that has an RvbId.
                            SharedObject.Entity.VesselHazardBookmarkDetails.RemoveAll(x => RemovedHazardIds.Any(y => y.Equals(x.BklId)));
                        }
                    }
                }
                //Assign Reference
                if (!string.IsNullOrWhiteSpace(SharedObject.RiskAssessmentVesselId))
                {
                    // Every remaining entry, whether old or new, gets the hazard's
                    // RiskAssessmentVesselId. When that id is blank, the existing RavId values are
                    // left as they were.
                    SharedObject.Entity.VesselHazardBookmarkDetails.ToList().ForEach(x => x.RavId = SharedObject.RiskAssessmentVesselId);
                }
                if (!string.IsNullOrWhiteSpace(SharedObject.RiskAssessmentHazardId))
                {
                    // RahId is stamped in the same way from RiskAssessmentHazardId, and a blank id
                    // again leaves the existing values unchanged.
                    SharedObject.Entity.VesselHazardBookmarkDetails.ToList().ForEach(x => x.RahId = SharedObject.RiskAssessmentHazardId);
                }
            }
        }
        #endregion Commands Functionality
        #region Cleanup Control

        /// <summary>
        /// SharedObject is cleaned up and then set to null before the base cleanup. After this,
        /// SetSaveData finds no object and does nothing, and a second Cleanup skips straight to the
        /// base call.
        /// </summary>
        public override void Cleanup()
        {
            if(SharedObject != null)
            {
                SharedObject.Cleanup();
                SharedObject = null;
            }
            base.Cleanup();
        }
        #endregion Cleanup Control


    }
}
