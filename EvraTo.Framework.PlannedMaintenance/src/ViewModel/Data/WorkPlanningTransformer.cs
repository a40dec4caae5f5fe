/*
 * Turns planned work items from the data service into task board cards and supplies a fixed set of
 * sample cards. TransformToKanbanItem copies fields from the WorkItem in a
 * WorkPlanningTransformerParameter onto a new card, builds its WorkPlanningItem from the
 * parameter's context and ids, and passes on the move callback. The card's tags come from GetTags
 * and its crew name from GetCrewName. Finally it runs the card's approval and message setup, which
 * needs the count fields to be set first.
 */
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Services;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public static class WorkPlanningTransformer
    {
        /// <summary>
        /// Method to transform a planned work item to a task board card.
        /// </summary>
        /// <param name="parameter">
        /// The planned work item and its context to transform.
        /// </param>
        /// <returns>
        /// A new task board card
        /// </returns>
        public static WorkPlanningTaskBoardCardModel TransformToKanbanItem(WorkPlanningTransformerParameter parameter)
        {
            // A null parameter gives a null card.
            if (parameter == null)
            {
                return null;
            }
            WorkPlanningTaskBoardCardModel cardItem = null;
            // A parameter without a WorkItem also gives null, so callers must handle a null result
            // in both cases.
            if(parameter.WorkItem != null)
            {
                // The object initializer runs after the constructor, so the card already has
                // TileHeight 176 and its menu. StatusId fills both StatusId and StateToVerify, and
                // SourceType fills both SourceType and SourceTypeId, while State takes
                // KanbanStatusId, which picks the column and is what drag handling compares.
                cardItem = new WorkPlanningTaskBoardCardModel()
                {
                    Title = parameter.WorkItem.TaskName,
                    State = parameter.WorkItem.KanbanStatusId,
                    StateToVerify = parameter.WorkItem.StatusId,
                    PlanDate = parameter.WorkItem.PlanDate,
                    ToDate = parameter.WorkItem.ToDate,
                    ResponsibleRank = parameter.WorkItem.ResponsibleRank,
                    ResponsibleCrewIdTp = parameter.WorkItem.ResponsibleCrewIdTp,
                    StatusId = parameter.WorkItem.StatusId,
                    IsHseMapped = parameter.WorkItem.IsHseMapped,
                    IsHseRequired = parameter.WorkItem.IsHseRequired,
                    IsJsaMapped = parameter.WorkItem.IsJsaMapped,
                    IsJsaRequired = parameter.WorkItem.IsJsaRequired,
                    IsMocMapped = parameter.WorkItem.IsMocMapped,
                    IsMocRequired = parameter.WorkItem.IsMocRequired,
                    IsPermitMapped = parameter.WorkItem.IsPermitMapped,
                    IsPermitRequired = parameter.WorkItem.IsPermitRequired,
                    PpwId = parameter.WorkItem.PpwId,
                    ResponsibleCrewId = parameter.WorkItem.ResponsibleCrewId,
                    ResponsibleCrewName = GetCrewName(parameter.WorkItem),
                    ResponsibleRankId = parameter.WorkItem.ResponsibleRankId,
                    DepartmentId = parameter.WorkItem.DepartmentId,
                    DepartmentName = parameter.WorkItem.DepartmentName,
                    VesselId = parameter.VesselId,
                    Status = parameter.WorkItem.StatusDescription,
                    SourceId = parameter.WorkItem.SourceId,
                    SourceType = parameter.WorkItem.SourceType,
                    SourceTypeId = parameter.WorkItem.SourceType,
                    EstimatedCompletionDate = parameter.WorkItem.EstimatedCompletionDate,
                    PlanningItem =
                        new WorkPlanningItem(parameter.NavigationContext, parameter.VesselId,
                            parameter.WorkItem.PpwId, parameter.ParentId, parameter.VesselName),
                    OnTileMovingCompleted = parameter.OnTileMoveCompleted,
                    NotSatisfiedWithPrecautionCount = parameter.WorkItem.NotSatisfiedWithPrecautionCount,
                    InstructionNotUnderstoodCount = parameter.WorkItem.InstructionNotUnderstoodCount,
                    MeetingNotAttendedCount = parameter.WorkItem.MeetingNotAttendedCount,
                    Tags = GetTags(parameter.WorkItem)
                };
                // Runs after the initializer because SetMessagesVisibilities reads the three
                // counts set above. It runs once here, since each call adds to TileHeight.
                cardItem.SetApprovalStatuses();
                cardItem.SetMessagesVisibilities();
            }
            return cardItem;
        }

        /// <summary>
        /// Builds four cards with fixed titles, states, ranks, departments and tags. Each card's
        /// PlanDate is the current time and its ToDate is 10, 4, 13 or 20 days later.
        /// </summary>
        public static List<WorkPlanningTaskBoardCardModel> GetDummyData(INavigationContext context, string vesselId)
        {
            List<WorkPlanningTaskBoardCardModel> items = new List<WorkPlanningTaskBoardCardModel>();
            // These cards share one PpwId with null parent id and vessel name, and get no
            // OnTileMovingCompleted, so moving them reports nothing. SetMessagesVisibilities is
            // never called, so TileHeight stays 176.
            items.Add(new WorkPlanningTaskBoardCardModel()
            {
                Title = "Washing of Deck",
                State = "SYST00000292",
                PlanDate = DateTime.Now,
                ToDate = DateTime.Now.AddDays(10),
                ResponsibleRank = "Chief Officer",
                DepartmentId = "DECK",
                DepartmentName = "Deck & Navigation",
                ResponsibleCrewId = "CREW1",
                ResponsibleRankId = "COFF",
                ResponsibleCrewName = "KELLAND, ANDREW",
                PlanningItem = new WorkPlanningItem(context,vesselId,"D90200000005",null,null),
                Tags = new List<WorkPlanningItemTag>() 
                {
                    new WorkPlanningItemTag("JSA",TagColorGenerator.GenerateColor(TagColors.Grey)),
                    new WorkPlanningItemTag("PERMITS",TagColorGenerator.GenerateColor(TagColors.Grey)),
                    new WorkPlanningItemTag("HSE",TagColorGenerator.GenerateColor(TagColors.Grey)),
                    new WorkPlanningItemTag("MOC",TagColorGenerator.GenerateColor(TagColors.Grey))
                }
            });
            items.Add(new WorkPlanningTaskBoardCardModel()
            {
                Title = "Changing of Bulbs in forward mast",
                State = "SYST00000293",
                PlanDate = DateTime.Now,
                ToDate = DateTime.Now.AddDays(4),
                ResponsibleRank = "Electrical Officer",
                DepartmentId = "DECK",
                DepartmentName = "Deck & Navigation",                
                ResponsibleCrewId = "CREW2",
                ResponsibleRankId = "EOFF",
                ResponsibleCrewName = "MARTEN, ANDREW",
                PlanningItem = new WorkPlanningItem(context, vesselId, "D90200000005", null, null),
                Tags = new List<WorkPlanningItemTag>()
                {
                    new WorkPlanningItemTag("JSA",TagColorGenerator.GenerateColor(TagColors.Orange)),
                    new WorkPlanningItemTag("PERMITS",TagColorGenerator.GenerateColor(TagColors.Green))                    
                }
            });
            items.Add(new WorkPlanningTaskBoardCardModel()
            {
                Title = "Painting the Engine Room Bilges",
                State = "SYST00000294",
                PlanDate = DateTime.Now,
                ToDate = DateTime.Now.AddDays(13),
                ResponsibleRank = "2nd Engineer",
                DepartmentId = "DECK",
                DepartmentName = "Deck & Navigation",
                ResponsibleCrewId = "CREW3",
                ResponsibleRankId = "2NDEN",
                ResponsibleCrewName = "KELLAND, TOMAS",
                PlanningItem = new WorkPlanningItem(context, vesselId, "D90200000005", null, null),
                Tags = new List<WorkPlanningItemTag>()
                {
                    new WorkPlanningItemTag("HSE",TagColorGenerator.GenerateColor(TagColors.Green)),
                }
            });
            items.Add(new WorkPlanningTaskBoardCardModel()
            {
                Title = "Arranging the Forecastle Store",
                State = "SYST00000295",
                PlanDate = DateTime.Now,
                ToDate = DateTime.Now.AddDays(20),
                ResponsibleRank = "Chief Officer",
                DepartmentId = "ENGG",
                DepartmentName = "Engineering",
                ResponsibleCrewId = "CREW4",
                ResponsibleRankId = "COFF",
                ResponsibleCrewName = "FERRIS, OLIVER",
                PlanningItem = new WorkPlanningItem(context, vesselId, "D90200000005", null, null),
                Tags = new List<WorkPlanningItemTag>()
                {
                    new WorkPlanningItemTag("JSA",TagColorGenerator.GenerateColor(TagColors.Green)),
                    new WorkPlanningItemTag("PERMITS",TagColorGenerator.GenerateColor(TagColors.Green)),
                    new WorkPlanningItemTag("HSE",TagColorGenerator.GenerateColor(TagColors.Green)),
                    new WorkPlanningItemTag("MOC",TagColorGenerator.GenerateColor(TagColors.Green))
                }
            });
            return items;
        }

        /// <summary>
        /// Adds tags in the order HSE, JSA, PERMITS, MOC, and only for items marked as required; a
        /// null item gives an empty list. HSE and PERMITS are green when mapped and grey otherwise.
        /// </summary>
        private static List<WorkPlanningItemTag> GetTags(WorkPlannedDetailResponse item)
        {
            List<WorkPlanningItemTag> tags = new List<WorkPlanningItemTag>();
            if(item != null)
            {
                if (item.IsHseRequired)
                {
                    tags.Add(new WorkPlanningItemTag("HSE", item.IsHseMapped ? TagColorGenerator.GenerateColor(TagColors.Green) : TagColorGenerator.GenerateColor(TagColors.Grey)));
                }
                if (item.IsJsaRequired)
                {
                    // JSA, and MOC below, have three shades: green when approved, whether mapped
                    // or not; yellow when mapped but not approved; grey when neither.
                    tags.Add(new WorkPlanningItemTag("JSA", item.IsJsaApproved ? TagColorGenerator.GenerateColor(TagColors.Green) : item.IsJsaMapped ? TagColorGenerator.GenerateColor(TagColors.Yellow) : TagColorGenerator.GenerateColor(TagColors.Grey)));
                }
                if (item.IsPermitRequired)
                {
                    tags.Add(new WorkPlanningItemTag("PERMITS", item.IsPermitMapped ? TagColorGenerator.GenerateColor(TagColors.Green) : TagColorGenerator.GenerateColor(TagColors.Grey)));
                }
                if (item.IsMocRequired)
                {
                    tags.Add(new WorkPlanningItemTag("MOC", item.IsMocApproved ? TagColorGenerator.GenerateColor(TagColors.Green) : item.IsMocMapped ? TagColorGenerator.GenerateColor(TagColors.Yellow) : TagColorGenerator.GenerateColor(TagColors.Grey)));
                }
            }
            return tags;
        }

        /// <summary>
        /// Builds "surname, forename middlename" and skips blank parts. Examples with parts "A",
        /// "B", "C": all three give "A, B C"; surname and middle only give "A, C"; forename only
        /// gives "B". A null item or all parts blank give an empty string.
        /// </summary>
        private static string GetCrewName(WorkPlannedDetailResponse item)
        {
            string name = string.Empty;
            if(item != null)
            {
                if (!string.IsNullOrWhiteSpace(item.ResponsibleCrewSurname))
                {
                    name += item.ResponsibleCrewSurname;
                }
                if (!string.IsNullOrWhiteSpace(item.ResponsibleCrewForename))
                {
                    if(!string.IsNullOrWhiteSpace(item.ResponsibleCrewSurname))
                    {
                        name += ",";
                    }
                    name += $" {item.ResponsibleCrewForename}";
                }
                if (!string.IsNullOrWhiteSpace(item.ResponsibleCrewMiddlename))
                {
                    // The comma goes here only when there is no forename, because a forename
                    // branch has already written it after the surname.
                    if (!string.IsNullOrWhiteSpace(item.ResponsibleCrewSurname) && string.IsNullOrWhiteSpace(item.ResponsibleCrewForename))
                    {
                        name += ",";
                    }
                    name += $" {item.ResponsibleCrewMiddlename}";
                }
            }
            // Trim removes the leading space that a forename or middle name adds when there is no
            // surname.
            return name.Trim();
        }
    }

    /// <summary>
    /// Inputs for TransformToKanbanItem. WorkItem must be set for a card to be made; the ids, name
    /// and context go into the card's WorkPlanningItem.
    /// </summary>
    public class WorkPlanningTransformerParameter
    {
        public WorkPlannedDetailResponse WorkItem { get; set; }
        public string VesselId { get; set; }
        public string VesselName { get; set; }
        public INavigationContext NavigationContext { get; set; }
        public string ParentId { get; set; }
        /// <summary>
        /// Copied to the card's OnTileMovingCompleted and called when the card is dropped in a
        /// different column.
        /// </summary>
        public Action<WorkPlanningItem, string> OnTileMoveCompleted { get; set; }
    }
}
