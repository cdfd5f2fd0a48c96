/*
 * Groups the packages checked for one role, with flags and the thread for its current check or
 * install.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using VALVITIX.EnvAssist.Definitions.Roles;

namespace VALVITIX.EnvAssist.Definitions
{
    public class RoleInfo
    {
        public RoleType Type;

        public List<PackageInfo> Packages;

        public bool IsChecking = false;

        public bool IsInstalling = false;

        public Thread CheckingThreadObj = null;
    }
}
