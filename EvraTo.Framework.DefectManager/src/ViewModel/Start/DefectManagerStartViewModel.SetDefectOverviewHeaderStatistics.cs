/*
 * Turns a dashboard header response into groups of display tiles for the defect overview. Each
 * tile pairs a statistic's key, its description and a count. The method first calls the clear
 * step, rebuilds four main groups only when a response is present, and always rebuilds the
 * daughter craft group, whose counts fall back to zero. Every rebuilt tile starts with neutral
 * colors. Afterwards, the main tile whose key equals _typeId is highlighted, and daughter craft
 * tiles get fixed text colors by severity. The coloring must run after the collections are
 * assigned, because building a collection sets the tiles' starting colors.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.DefectManager;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.DefectManager.ViewModel.Data;
using EvraTo.Framework.Resource;
using System.Runtime.CompilerServices;
using EnumsHelper = EvraTo.DataServices.Shared.Enumerations.EnumsHelper;
using static EvraTo.Framework.DefectManager.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Model.Marine.DefectManager;

namespace EvraTo.Framework.DefectManager.ViewModel.Start
{
    public partial class DefectManagerStartViewModel : BaseNavigationViewModel
    {
        #region Statistics
        /// <summary>
        /// Rebuilds the header tiles from headerDetail. A null response still produces daughter
        /// craft tiles with zero counts, while the four main groups are not reassigned in that
        /// call.
        /// </summary>
        private void SetDefectOverviewHeaderStatistics(DefectDashboardHeaderDetailResponse headerDetail)
        {
            // Runs before the null check, so it takes effect whether or not a response arrived.
            ClearDefectStatisticsList();
            if (headerDetail != null)
            {
                // Each tile takes its Id from the enum member's key and its label from that
                // member's description, so these keys are what _typeId is compared against later.
                // Nullable counts become 0 through GetValueOrDefault: a null OpenCriticalCount
                // shows 0, while a value of 7 shows 7.
                List<DefectOverviewHeaderStatistic> openDefectList = new List<DefectOverviewHeaderStatistic>()
                {
                    new DefectOverviewHeaderStatistic()
                    {
                        // The collection keeps the order of these entries. The last tile in this
                        // group pairs the Action key with the response's OpenActionCount.
                        Id = EnumsHelper.GetKeyValue(DefectOverviewHeaderStatistics.OpenDefectsTotalCount),
                        Statistic = EnumsHelper.GetDescription(DefectOverviewHeaderStatistics.OpenDefectsTotalCount),
                        Count = headerDetail.OpenDefectsTotalCount.GetValueOrDefault()
                    },
                    new DefectOverviewHeaderStatistic()
                    {
                        Id = EnumsHelper.GetKeyValue(DefectOverviewHeaderStatistics.OpenCriticalCount),
                        Statistic = EnumsHelper.GetDescription(DefectOverviewHeaderStatistics.OpenCriticalCount),
                        Count = headerDetail.OpenCriticalCount.GetValueOrDefault()
                    },
                    new DefectOverviewHeaderStatistic()
                    {
                        Id = EnumsHelper.GetKeyValue(DefectOverviewHeaderStatistics.OpenTechnicalDefectsCount),
                        Statistic = EnumsHelper.GetDescription(DefectOverviewHeaderStatistics.OpenTechnicalDefectsCount),
                        Count = headerDetail.OpenTechnicalDefectsCount.GetValueOrDefault()
                    },
                    new DefectOverviewHeaderStatistic()
                    {
                        Id = EnumsHelper.GetKeyValue(DefectOverviewHeaderStatistics.OpenVOIRatingCount),
                        Statistic = EnumsHelper.GetDescription(DefectOverviewHeaderStatistics.OpenVOIRatingCount),
                        Count = headerDetail.OpenVOIRatingCount.GetValueOrDefault()
                    },
                    new DefectOverviewHeaderStatistic()
                    {
                        Id = EnumsHelper.GetKeyValue(DefectOverviewHeaderStatistics.Action),
                        Statistic = EnumsHelper.GetDescription(DefectOverviewHeaderStatistics.Action),
                        Count = headerDetail.OpenActionCount.GetValueOrDefault()
                    }
                };

                // Wraps each model in a view model that shares NavigationContext. Every tile
                // starts with black text on hover grey, the unselected look that the _typeId step
                // below may override. Assigning a new collection replaces the previous one, so a
                // highlight from an earlier call does not carry over.
                OpenDefectStatisticsList = new SpecialisedObservableCollection<DefectOverviewHeaderStatisticViewModel>
                    (NavigationContext, openDefectList.Select(x => new DefectOverviewHeaderStatisticViewModel(x, NavigationContext)
                    {
                        TextColor = Common.Model.KPI.Black,
                        BackgroundColor = Common.Model.KPI.HoverGrey
                    }));

                // Three tiles for closure, reopened and reschedule counts, each defaulting to 0
                // when the response value is null.
                List<DefectOverviewHeaderStatistic> approvalPendingList = new List<DefectOverviewHeaderStatistic>
                {
                    new DefectOverviewHeaderStatistic
                    {
                        // Key and description come from the same enum member, so each tile's label
                        // and Id stay paired.
                        Id = EnumsHelper.GetKeyValue(DefectOverviewHeaderStatistics.AwaitingClosureCount),
                        Statistic = EnumsHelper.GetDescription(DefectOverviewHeaderStatistics.AwaitingClosureCount),
                        Count = headerDetail.AwaitingClosureCount.GetValueOrDefault()
                    },
                    new DefectOverviewHeaderStatistic
                    {
                        Id = EnumsHelper.GetKeyValue(DefectOverviewHeaderStatistics.ReopenedDefectsCount),
                        Statistic = EnumsHelper.GetDescription(DefectOverviewHeaderStatistics.ReopenedDefectsCount),
                        Count = headerDetail.ReopenedDefectsCount.GetValueOrDefault()
                    },
                    new DefectOverviewHeaderStatistic
                    {
                        Id = EnumsHelper.GetKeyValue(DefectOverviewHeaderStatistics.PendingRescheduleCount),
                        Statistic = EnumsHelper.GetDescription(DefectOverviewHeaderStatistics.PendingRescheduleCount),
                        Count = headerDetail.PendingRescheduleCount.GetValueOrDefault()
                    },
                };

                // Uses the same black on hover grey starting colors as the open defect tiles, so
                // only a _typeId match below stands out.
                ApprovalPendingStatisticsList = new SpecialisedObservableCollection<DefectOverviewHeaderStatisticViewModel>
                    (NavigationContext, approvalPendingList.Select(x => new DefectOverviewHeaderStatisticViewModel(x, NavigationContext)
                    {
                        TextColor = Common.Model.KPI.Black,
                        BackgroundColor = Common.Model.KPI.HoverGrey
                    }));

                // Four tiles for the drydock, layover, port and sea planned counts.
                List<DefectOverviewHeaderStatistic> plannedForList = new List<DefectOverviewHeaderStatistic>()
                {
                    new DefectOverviewHeaderStatistic
                    {
                        Id = EnumsHelper.GetKeyValue(DefectOverviewHeaderStatistics.PlannedForDrydockCount),
                        Statistic = EnumsHelper.GetDescription(DefectOverviewHeaderStatistics.PlannedForDrydockCount),
                        Count = headerDetail.PlannedForDrydockCount.GetValueOrDefault()
                    },
                    new DefectOverviewHeaderStatistic
                    {
                        Id = EnumsHelper.GetKeyValue(DefectOverviewHeaderStatistics.PlannedForLayoverCount),
                        Statistic = EnumsHelper.GetDescription(DefectOverviewHeaderStatistics.PlannedForLayoverCount),
                        Count = headerDetail.PlannedForLayoverCount.GetValueOrDefault()
                    },
                    new DefectOverviewHeaderStatistic
                    {
                        Id = EnumsHelper.GetKeyValue(DefectOverviewHeaderStatistics.PlannedAtPortCount),
                        Statistic = EnumsHelper.GetDescription(DefectOverviewHeaderStatistics.PlannedAtPortCount),
                        Count = headerDetail.PlannedAtPortCount.GetValueOrDefault()
                    },
                    new DefectOverviewHeaderStatistic
                    {
                        Id = EnumsHelper.GetKeyValue(DefectOverviewHeaderStatistics.PlannedAtSeaCount),
                        Statistic = EnumsHelper.GetDescription(DefectOverviewHeaderStatistics.PlannedAtSeaCount),
                        Count = headerDetail.PlannedAtSeaCount.GetValueOrDefault()
                    },
                };
                // Must be assigned before the highlight step reads PlannedForStatisticsList, which
                // depends on this order of steps.
                PlannedForStatisticsList = new SpecialisedObservableCollection<DefectOverviewHeaderStatisticViewModel>
                    (NavigationContext, plannedForList.Select(x => new DefectOverviewHeaderStatisticViewModel(x, NavigationContext)
                    {
                        TextColor = Common.Model.KPI.Black,
                        BackgroundColor = Common.Model.KPI.HoverGrey
                    }));

                // Four tiles pairing COC and flag counts, awaiting versus approved for each.
                List<DefectOverviewHeaderStatistic> openFlagCocList = new List<DefectOverviewHeaderStatistic>()
                {
                    new DefectOverviewHeaderStatistic
                    {
                        Id = EnumsHelper.GetKeyValue(DefectOverviewHeaderStatistics.OpenAwaitingCocCount),
                        Statistic = EnumsHelper.GetDescription(DefectOverviewHeaderStatistics.OpenAwaitingCocCount),
                        Count = headerDetail.OpenAwaitingCocCount.GetValueOrDefault()
                    },
                    new DefectOverviewHeaderStatistic
                    {
                        Id = EnumsHelper.GetKeyValue(DefectOverviewHeaderStatistics.OpenAwaitingFlagCount),
                        Statistic = EnumsHelper.GetDescription(DefectOverviewHeaderStatistics.OpenAwaitingFlagCount),
                        Count = headerDetail.OpenAwaitingFlagCount.GetValueOrDefault()
                    },
                    new DefectOverviewHeaderStatistic
                    {
                        Id = EnumsHelper.GetKeyValue(DefectOverviewHeaderStatistics.OpenApprovedCocCount),
                        Statistic = EnumsHelper.GetDescription(DefectOverviewHeaderStatistics.OpenApprovedCocCount),
                        Count = headerDetail.OpenApprovedCocCount.GetValueOrDefault()
                    },
                    new DefectOverviewHeaderStatistic
                    {
                        Id = EnumsHelper.GetKeyValue(DefectOverviewHeaderStatistics.OpenApprovedFlagCount),
                        Statistic = EnumsHelper.GetDescription(DefectOverviewHeaderStatistics.OpenApprovedFlagCount),
                        Count = headerDetail.OpenApprovedFlagCount.GetValueOrDefault()
                    }
                };
                // This is the last assignment inside the null check. When headerDetail is null,
                // none of the four main-group assignments run.
                OpenCocFlagStatisticsList = new SpecialisedObservableCollection<DefectOverviewHeaderStatisticViewModel>
                    (NavigationContext, openFlagCocList.Select(x => new DefectOverviewHeaderStatisticViewModel(x, NavigationContext)
                    {
                        TextColor = Common.Model.KPI.Black,
                        BackgroundColor = Common.Model.KPI.HoverGrey
                    }));
            }

            // Built outside the null check, so daughter craft tiles are created on every call.
            // With a null headerDetail, the ?. operator yields a null int?, and GetValueOrDefault
            // turns each count into 0.
            List<DefectOverviewHeaderStatistic> doughterList = new List<DefectOverviewHeaderStatistic>()
            {
                new DefectOverviewHeaderStatistic
                {
                    // The overdue tile below reads the response property
                    // TotalDaughterOverdureCount under the TotalDaughterOverdueCount key.
                    Id = EnumsHelper.GetKeyValue(DefectOverviewHeaderStatistics.TotalDaughterOpenCount),
                    Statistic = EnumsHelper.GetDescription(DefectOverviewHeaderStatistics.TotalDaughterOpenCount),
                    Count = (headerDetail?.TotalDaughterOpenCount).GetValueOrDefault()
                },
                new DefectOverviewHeaderStatistic
                {
                    Id = EnumsHelper.GetKeyValue(DefectOverviewHeaderStatistics.TotalDaughterOverdueCount),
                    Statistic = EnumsHelper.GetDescription(DefectOverviewHeaderStatistics.TotalDaughterOverdueCount),
                    Count = (headerDetail?.TotalDaughterOverdureCount).GetValueOrDefault()
                },
                new DefectOverviewHeaderStatistic
                {
                    Id = EnumsHelper.GetKeyValue(DefectOverviewHeaderStatistics.TotalDaughterDueIn30DaysCount),
                    Statistic = EnumsHelper.GetDescription(DefectOverviewHeaderStatistics.TotalDaughterDueIn30DaysCount),
                    Count = (headerDetail?.TotalDaughterDueIn30DaysCount).GetValueOrDefault()
                },
                new DefectOverviewHeaderStatistic
                {
                    Id = EnumsHelper.GetKeyValue(DefectOverviewHeaderStatistics.TotalDaughterCriticalCount),
                    Statistic = EnumsHelper.GetDescription(DefectOverviewHeaderStatistics.TotalDaughterCriticalCount),
                    Count = (headerDetail?.TotalDaughterCriticalCount).GetValueOrDefault()
                }
            };
            // Only BackgroundColor is set here. Text colors are assigned per tile by severity at
            // the end of the method.
            DaughterCraftDefectStatisticsList = new SpecialisedObservableCollection<DefectOverviewHeaderStatisticViewModel>
                (NavigationContext, doughterList.Select(x => new DefectOverviewHeaderStatisticViewModel(x, NavigationContext)
                {
                    BackgroundColor = Common.Model.KPI.HoverGrey
                }));

            // An empty or whitespace _typeId skips highlighting, leaving every main tile in its
            // neutral colors.
            if (!string.IsNullOrWhiteSpace(_typeId))
            {
                // Any guards the lookup, and FirstOrDefault takes the first match, so if two tiles
                // in a group shared a key, only the first would be highlighted. Example: a _typeId
                // equal to the OpenCriticalCount key turns that tile white on dark red, while the
                // other four open defect tiles stay black on grey.
                if (OpenDefectStatisticsList != null && OpenDefectStatisticsList.Any(x => x.Id == _typeId))
                {
                    var stat = OpenDefectStatisticsList.FirstOrDefault(x => x.Id == _typeId);
                    if (stat != null)
                    {
                        stat.TextColor = Common.Model.KPI.White;
                        stat.BackgroundColor = Common.Model.KPI.DarkRed;
                    }
                }

                // Each group is checked independently, so a key found in more than one group would
                // highlight one tile in each of them.
                if (ApprovalPendingStatisticsList != null && ApprovalPendingStatisticsList.Any(x => x.Id == _typeId))
                {
                    var stat = ApprovalPendingStatisticsList.FirstOrDefault(x => x.Id == _typeId);
                    if (stat != null)
                    {
                        stat.TextColor = Common.Model.KPI.White;
                        stat.BackgroundColor = Common.Model.KPI.DarkRed;
                    }
                }

                // The null checks matter when headerDetail was null, because these lists were not
                // reassigned in this call.
                if (PlannedForStatisticsList != null && PlannedForStatisticsList.Any(x => x.Id == _typeId))
                {
                    var stat = PlannedForStatisticsList.FirstOrDefault(x => x.Id == _typeId);
                    if (stat != null)
                    {
                        stat.TextColor = Common.Model.KPI.White;
                        stat.BackgroundColor = Common.Model.KPI.DarkRed;
                    }
                }

                // The daughter craft group is not checked here, so _typeId never highlights a
                // daughter tile.
                if (OpenCocFlagStatisticsList != null && OpenCocFlagStatisticsList.Any(x => x.Id == _typeId))
                {
                    var stat = OpenCocFlagStatisticsList.FirstOrDefault(x => x.Id == _typeId);
                    if (stat != null)
                    {
                        stat.TextColor = Common.Model.KPI.White;
                        stat.BackgroundColor = Common.Model.KPI.DarkRed;
                    }
                }
            }

            // Daughter tiles are colored by statistic rather than by selection: overdue and
            // critical in red, open in orange, due within 30 days in black.
            if (DaughterCraftDefectStatisticsList != null && DaughterCraftDefectStatisticsList.Any())
            {
                // The block runs if either key is present and then sets both tiles' text color. It
                // relies on the list built above containing both entries.
                if(DaughterCraftDefectStatisticsList.Any(x=>x.Id == EnumsHelper.GetKeyValue(DefectOverviewHeaderStatistics.TotalDaughterOverdueCount)) ||
                     DaughterCraftDefectStatisticsList.Any(x => x.Id == EnumsHelper.GetKeyValue(DefectOverviewHeaderStatistics.TotalDaughterCriticalCount)))
                {
                    DaughterCraftDefectStatisticsList.FirstOrDefault(x => x.Id == EnumsHelper.GetKeyValue(DefectOverviewHeaderStatistics.TotalDaughterOverdueCount)).TextColor = Common.Model.KPI.Red;
                    DaughterCraftDefectStatisticsList.FirstOrDefault(x => x.Id == EnumsHelper.GetKeyValue(DefectOverviewHeaderStatistics.TotalDaughterCriticalCount)).TextColor = Common.Model.KPI.Red;
                }

                // Each remaining tile is looked up by key again, and GetKeyValue is evaluated anew
                // for every comparison.
                if(DaughterCraftDefectStatisticsList.Any(x=>x.Id ==EnumsHelper.GetKeyValue(DefectOverviewHeaderStatistics.TotalDaughterOpenCount)))
                {
                    DaughterCraftDefectStatisticsList.FirstOrDefault(x => x.Id == EnumsHelper.GetKeyValue(DefectOverviewHeaderStatistics.TotalDaughterOpenCount)).TextColor = Common.Model.KPI.Orange;
                }
                // Set explicitly to black because daughter tiles were created without a TextColor,
                // unlike the tiles in the main groups.
                if (DaughterCraftDefectStatisticsList.Any(x => x.Id == EnumsHelper.GetKeyValue(DefectOverviewHeaderStatistics.TotalDaughterDueIn30DaysCount)))
                {
                    DaughterCraftDefectStatisticsList.FirstOrDefault(x => x.Id == EnumsHelper.GetKeyValue(DefectOverviewHeaderStatistics.TotalDaughterDueIn30DaysCount)).TextColor = Common.Model.KPI.Black;
                }
            }
        }

        #endregion
    }
}
