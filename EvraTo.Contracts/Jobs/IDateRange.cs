using System;

namespace EvraTo.Contracts.Jobs
{
    public interface IDateRange
    {
        DateTime End { get; set; }
        DateTime Start { get; set; }
    }
}
