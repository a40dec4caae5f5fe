/*
 * Crew active statuses for gross payroll; OnBoard is the only member.
 */
namespace EvraTo.DataServices.Shared.Enumerations.GrossPayroll
{
    public enum CrewActiveStatus
    {
        OnBoard,
    }
}
