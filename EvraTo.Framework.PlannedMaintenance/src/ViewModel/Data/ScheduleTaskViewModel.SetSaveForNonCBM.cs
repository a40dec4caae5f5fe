/*
 * Copies the view model's edited collections back onto the wrapped ScheduleTask entity so it can
 * be saved: mapped ranks, spare parts, round job parameters and certificate mappings. Rows that
 * carry an id and are no longer in the view lists are flagged IsDeleted rather than removed. Rows
 * without an id are dropped and re-added from the view lists, so calling the method again does not
 * duplicate them. The method changes Entity in place and reads StaffList, ThirdPartyList,
 * SparesList, Columns and MappedCertificatesList, so these must be filled before it runs. An empty
 * spares list, or certification not being required, flags every existing child row of that kind
 * deleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Documents;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.CommonMapCertificateDocument;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public partial class ScheduleTaskViewModel : BaseEntityWrapper<ScheduleTask>
    {
        private void SetSaveForNonCBM()
        {
            // LastCompleteDate is only overwritten when a completed date exists; a null
            // LastCompletedDate leaves the previous value as it is.
            if (LastCompletedDate.HasValue)
            {
                LastCompleteDate = LastCompletedDate.Value;
            }
            if (Entity != null && Entity.TaskMappedRanks != null && Entity.TaskMappedRanks.Any())
            {
                // Ranks that have a TmrId are split by whether RnkId is filled: those with a rank
                // are matched against StaffList, those without one against ThirdPartyList.
                List<String> ids = Entity.TaskMappedRanks.Where(x => x.TmrId != null && !string.IsNullOrWhiteSpace(x.RnkId)).Select(y => y.TmrId).ToList();
                List<String> ids3 = Entity.TaskMappedRanks.Where(x => x.TmrId != null && string.IsNullOrWhiteSpace(x.RnkId)).Select(y => y.TmrId).ToList();
                foreach (String id in ids)
                {
                    // A rank with an id that no longer appears in StaffList is flagged IsDeleted
                    // instead of being removed from the collection.
                    if (!StaffList.Any(x => x.Entity.TmrId == id))
                    {
                        var idr = Entity.TaskMappedRanks.Where(x => x.TmrId == id).FirstOrDefault();
                        idr.IsDeleted = true;
                    }
                }
                foreach (String id in ids3)
                {
                    // The same rule applies to third-party ranks, matched by TmrId against
                    // ThirdPartyList.
                    if (!ThirdPartyList.Any(x => x.Entity.TmrId == id))
                    {
                        var idr = Entity.TaskMappedRanks.Where(x => x.TmrId == id).FirstOrDefault();
                        idr.IsDeleted = true;
                    }
                }
            }

            // This is set to the ship staff key every time, whatever staff type was held before.
            StaffTypeId = EnumsHelper.GetKeyValue(Enumerations.StaffType.ShipStaff);
            if (Entity != null && Entity.TaskMappedRanks == null)
            {
                Entity.TaskMappedRanks = new List<TaskMappedRanks>();
            }
            // Ranks without a TmrId are dropped here and rebuilt from the view lists below;
            // without this step, saving twice would append the same new ranks twice. ToList takes
            // a copy first, because removing items while enumerating the live collection would
            // throw.
            List<TaskMappedRanks> taskMappedRanksList = Entity.TaskMappedRanks.Where(x => x.TmrId == null).ToList();
            foreach (TaskMappedRanks taskMappedRanks in taskMappedRanksList)
            {
                Entity.TaskMappedRanks.Remove(taskMappedRanks);
            }
            Entity.TaskMappedRanks.AddRange(StaffList.Where(y => y.Entity.TmrId == null).Select(x => x.Entity).ToList());
            if (ThirdPartyList != null && ThirdPartyList.Any())
            {
                Entity.TaskMappedRanks.AddRange(ThirdPartyList.Where(y => y.Entity.TmrId == null).Select(x => x.Entity).ToList());
            }
            foreach (TaskMappedRanksViewModel item in StaffList.Where(x => !string.IsNullOrWhiteSpace(x.Entity.TmrId)).ToList())
            {
                TaskMappedRanks existingTaskMappedRanks = Entity.TaskMappedRanks.Where(x => x.TmrId == item.Entity.TmrId).FirstOrDefault();
                if (existingTaskMappedRanks != null)
                {
                    existingTaskMappedRanks = item.Entity;
                }
            }
            foreach (TaskMappedRanksViewModel item in ThirdPartyList.Where(x => !string.IsNullOrWhiteSpace(x.Entity.TmrId)).ToList())
            {
                TaskMappedRanks existingTaskMappedRanks = Entity.TaskMappedRanks.Where(x => x.TmrId == item.Entity.TmrId).FirstOrDefault();
                if (existingTaskMappedRanks != null)
                {
                    existingTaskMappedRanks = item.Entity;
                }
            }
            if (SparesList != null && SparesList.Any())
            {
                foreach (SearchPartResponseViewModel spare in SparesList)
                {
                    // Spares are matched to existing task spare parts by PartId, and only the
                    // first match is used. For example, a spare with PartId P1 and an existing row
                    // P1 updates that row, while a spare P2 with no match creates a new row.
                    TaskSparePart existingTaskSparePart = Entity.TaskSparePart != null && Entity.TaskSparePart.Any() ? Entity.TaskSparePart.FirstOrDefault(x => x.PartId == spare.PartId) : null;
                    // A spare removed in the view only affects a row that already exists; a
                    // deleted spare that never had a row is skipped.
                    if (spare.IsDeleted)
                    {
                        if (existingTaskSparePart != null)
                            existingTaskSparePart.IsDeleted = true;
                    }
                    else
                    {
                        if (existingTaskSparePart != null)
                        {
                            existingTaskSparePart.QuantityNeeded = Convert.ToInt32(spare.QuantityRequired);
                            existingTaskSparePart.IsRenewSpares = spare.IsRenewSpares;
                        }
                        else
                        {
                            // New rows start with IsStore and IsDeleted false; the drawing
                            // position is stored in PartNo and the vessel inventory id in VivId.
                            TaskSparePart taskSpare = new TaskSparePart()
                            {
                                IsStore = false,
                                MakerReferenceNo = spare.MakerReferenceNumber,
                                PartName = spare.PartName,
                                PartId = spare.PartId,
                                PartNo = spare.DrawingPosition,
                                VivId = spare.VesselInventoryId,
                                QuantityNeeded = Convert.ToInt32(spare.QuantityRequired),
                                MeasurUnit = spare.MeasurUnit,
                                NumberFitted = spare.NumberFitted,
                                IsDeleted = false,
                                IsRenewSpares = spare.IsRenewSpares,
                                MlaIdPartType = spare.MlaIdPartType,
                                PartType = spare.PartType
                            };
                            // The list is created only when a spare is actually added, so an
                            // entity without spares is left without a list.
                            if (Entity != null && Entity.TaskSparePart == null)
                            {
                                Entity.TaskSparePart = new List<TaskSparePart>();
                            }
                            Entity.TaskSparePart.Add(taskSpare);
                        }
                    }
                }
            }
            else
            {
                // An empty or missing SparesList is taken to mean every spare was removed, so all
                // existing spare rows are flagged deleted.
                if (Entity.TaskSparePart != null && Entity.TaskSparePart.Any())
                {
                    foreach (var sparePart in Entity.TaskSparePart)
                    {
                        sparePart.IsDeleted = true;
                    }
                }
            }

			#region --Save Columns--
			if (Columns != null && Columns.Any())
            {
                if (Entity.RoundJobParameters == null)
                    Entity.RoundJobParameters = new List<RoundsJobParameter>();

                Columns.ToList().ForEach(parameter =>
                {
                    // An existing parameter is reused only when both its RjpId and this task's
                    // PstId match; a column without an RjpId always produces a new parameter.
                    var RoundsJobParameter = !string.IsNullOrWhiteSpace(parameter.RjpId) ? Entity.RoundJobParameters.FirstOrDefault(x => x.RjpId == parameter.RjpId && x.PstId == PstId) : null;
                    if (RoundsJobParameter != null)
                    {
                        // Values are stored as strings, and a null value stays null. Visibility is
                        // inverted into IsDeleted, so a hidden column keeps its row but is flagged
                        // deleted.
                        RoundsJobParameter.ParameterValue = parameter.ParameterValue!=null ? parameter.ParameterValue.ToString() : null;
                        RoundsJobParameter.SequenceNumber = parameter.SequenceNumber;
                        RoundsJobParameter.IsDeleted = !Convert.ToBoolean(parameter.IsColumnVisible);
                    }
                    else
                    {
                        // New parameters receive only the value and the sequence number; column
                        // visibility is not applied to them.
                        Entity.RoundJobParameters.Add(new RoundsJobParameter
                        {
                            ParameterValue = parameter.ParameterValue != null ? parameter.ParameterValue.ToString() : null,
                            SequenceNumber = parameter.SequenceNumber
                        });
                    }
                });
            }
            #endregion



			if (Entity.CertificationAndTrainingRequired)
            {
                if (MappedCertificatesList != null && MappedCertificatesList.Any())
                {
                    if (Entity.CertificateMappingDetail == null)
                    {
                        Entity.CertificateMappingDetail = new List<CertificateMappingDetail>();
                    }
                    foreach (CertificateDocumentForMappingResponseViewModel cert in MappedCertificatesList)
                    {
                        // For newly added cert(for library not saved)
                        if (cert != null && String.IsNullOrWhiteSpace(cert.PstId) && cert.CertificateMappingDetail != null && cert.CertificateMappingDetail.Any())
                        {
                            // For a certificate without a PstId, details are copied only when at
                            // least one is new (no CmdId). The copy then takes both the new rows
                            // and any rows with an id that are flagged deleted, so deletions are
                            // carried along with the additions.
                            if (cert.CertificateMappingDetail.Any(x => string.IsNullOrWhiteSpace(x.CmdId)))
                            {
                                Entity.CertificateMappingDetail.AddRange(cert.CertificateMappingDetail.Where(x => (String.IsNullOrWhiteSpace(x.CmdId) || !String.IsNullOrWhiteSpace(x.CmdId) && x.IsDeleted)).Select(x => x).ToList());
                            }
                        }
                        // For newly added cert(for library already saved)
                        else if (cert != null && !String.IsNullOrWhiteSpace(cert.PstId) && cert.IsDeleted == false && cert.CertificateMappingDetail != null && cert.CertificateMappingDetail.Any())
                        {
                            if (cert.CertificateMappingDetail.Any(x => string.IsNullOrWhiteSpace(x.CmdId) && !x.IsDeleted))
                            {
                                // New, non-deleted details are added unless the entity already
                                // holds one with the same MlaIdAttribute and DocId pair, which
                                // keeps repeated saves from adding them twice.
                                List<CertificateMappingDetail> insertedMapping = cert.CertificateMappingDetail.Where(x => (String.IsNullOrWhiteSpace(x.CmdId) && !x.IsDeleted)).Select(x => x).ToList();
                                foreach (CertificateMappingDetail ids in insertedMapping)
                                {
                                    if (!Entity.CertificateMappingDetail.Any(x => x.MlaIdAttribute == ids.MlaIdAttribute && x.DocId == ids.DocId))
                                    {
                                        Entity.CertificateMappingDetail.Add(ids);
                                    }
                                }
                            }
                            // Rows with an id that belong to this certificate (SourceId equal to
                            // cert.PstId) are reconciled. A row whose MlaIdAttribute still appears
                            // in the certificate's details is removed from the list; any other row
                            // is flagged deleted. The rows added just above have no CmdId, so this
                            // loop never touches them. The list is copied first because rows are
                            // removed while it is being walked.
                            if (Entity.CertificateMappingDetail.Any(x => x.SourceId == cert.PstId))
                            {
                                List<CertificateMappingDetail> log = Entity.CertificateMappingDetail.Where(x => x.SourceId == cert.PstId && !string.IsNullOrWhiteSpace(x.CmdId)).Select(x => x).ToList();
                                foreach (CertificateMappingDetail ids in log)
                                {
                                    if (cert.CertificateMappingDetail.Any(x => x.MlaIdAttribute == ids.MlaIdAttribute))
                                    {
                                        Entity.CertificateMappingDetail.Remove(ids);
                                    }
                                    else
                                    {
                                        ids.IsDeleted = true;
                                    }
                                }
                            }
                        }
                        else if (cert != null && !String.IsNullOrWhiteSpace(cert.PstId) && cert.IsDeleted == true && cert.CertificateMappingDetail != null && cert.CertificateMappingDetail.Any())
                        {
                            // A certificate deleted in the view flags all of its mapping rows that
                            // have an id as deleted; rows without an id are left as they are.
                            if (Entity.CertificateMappingDetail.Any(x => x.SourceId == cert.PstId))
                            {
                                List<CertificateMappingDetail> msg = Entity.CertificateMappingDetail.Where(x => x.SourceId == cert.PstId && !string.IsNullOrWhiteSpace(x.CmdId)).Select(x => x).ToList();
                                foreach (CertificateMappingDetail req in msg)
                                {
                                    req.IsDeleted = true;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // When certification is not required, every existing mapping, with or without an
                // id, is flagged deleted.
                if (Entity.CertificateMappingDetail != null && Entity.CertificateMappingDetail.Any())
                {
                    Entity.CertificateMappingDetail.ToList().ForEach(x => x.IsDeleted = true);
                }
            }
        }
    }
}
