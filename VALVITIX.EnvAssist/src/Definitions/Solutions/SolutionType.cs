/*
 * Two shared SolutionType instances, Download and Visit; the private constructor allows no others
 * outside the class.
 */
using System;
using VALVITIX.EnvAssist.Definitions.Contracts;

namespace VALVITIX.EnvAssist.Definitions.Solutions
{
    public class SolutionType : AbstractEnumType
    {
        private SolutionType(String id)
            : base(id)
        { }

        public static readonly SolutionType Download = new SolutionType("Download");
        public static readonly SolutionType Visit = new SolutionType("Visit");
    }
}
