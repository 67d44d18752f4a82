/*
 * Declares exit strategies and exit codes; without explicit values, CheckFailed is 0, NoUpdates 1
 * and UpdatesExist 2.
 */
namespace QuadeNor
{
    public enum ExitStrategy
    {
        Standard,
        StartPrintHub,
        Restart,
        SelfUpdated,
        Quick,
    }

    public enum ExitCodes
    {
        CheckFailed,
        NoUpdates,
        UpdatesExist,
    }
}
