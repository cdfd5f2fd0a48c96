/*
 * Stages of a package check; the protocol command's state handler acts only on Complete.
 */
namespace VALVITIX.EnvAssist.Definitions
{
    public enum PackageCheckState
    {
        Checking,
        Complete,
        Error,
    }
}
