/*
 * Declares update states and release channels; UpdateFactory falls back from Alpha to Beta to
 * Release.
 */
namespace QuadeNor.Model
{
    public enum UpdateStatus
    {
        Ready,
        InProgress,
        Failure,
        Success,
    }

    public enum VersionPriority
    {
        Release,
        Beta,
        Alpha,
    }
}
