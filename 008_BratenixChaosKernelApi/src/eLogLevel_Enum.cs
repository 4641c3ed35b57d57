/*
 * Two plain enums for log levels and log entry types, without COM attributes.
 */
namespace Bratenix.ChaosKernel.Api
{
    public enum eLogLevel
    {
        NotSet = -1,
        None = 0,
        Error = 1,
        All = 2,
    }

    public enum eLogType
    {
        Exception = 0,
        Error = 1,
        Info = 2,
    }
}
