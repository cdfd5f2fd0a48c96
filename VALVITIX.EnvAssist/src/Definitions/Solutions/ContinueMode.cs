/*
 * Three shared ContinueMode instances, each with a single id; the private constructor keeps other
 * instances from being created outside the class.
 */
using System;
using VALVITIX.EnvAssist.Definitions.Contracts;

namespace VALVITIX.EnvAssist.Definitions.Solutions
{
    public class ContinueMode : AbstractEnumType
    {
        private ContinueMode(String id)
            : base(id)
        { }

        public static readonly ContinueMode Auto = new ContinueMode("Auto");
        public static readonly ContinueMode ContinueDownload = new ContinueMode("ContinueDownload");
        public static readonly ContinueMode ReDownload = new ContinueMode("ReDownload");
    }
}
