/*
 * States a package's fix step can take, from download and install through uninstall, completion or
 * error.
 */
namespace VALVITIX.EnvAssist.Controls
{
    public enum PackageFixState
    {
        Download,
        Downloading,
        WaittingForInstall,
        Visit,
        Completed,
        Error,
        Installing,
        Md5Checking,
        NoOperation,
        ReInstall,
        UnInstalling,
    }
}
