/*
 * Analytics enums for event recording outcomes, log verbosity from None to All, and user gender,
 * where None is the default zero.
 */
namespace Analytics
{
    public enum EventRecordStatus
    {
        Failed = 0,
        Recorded = 1,
        UniqueCountExceeded = 2,
        ParamsCountExceeded = 3,
        LogCountExceeded = 4,
        LoggingDelayed = 5,
    }

    public enum LogLevel
    {
        None = 0,
        CriticalOnly = 1,
        Debug = 2,
        All = 3,
    }

    public enum UserGender
    {
        None = 0,
        Male = 1,
        Female = 2,
    }
}
