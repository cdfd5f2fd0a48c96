/*
 * Plain holder of a package with its installed and installing flags.
 */
using VALVITIX.EnvAssist.Definitions;

namespace VALVITIX.EnvAssist.Forms
{
    public class UpdateBtnData
    {
        public PackageInfo packageInfo;

        public bool isInstalled;

        public bool isInstalling;
    }
}
