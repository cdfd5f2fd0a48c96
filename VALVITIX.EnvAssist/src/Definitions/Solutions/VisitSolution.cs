/*
 * Solution of the Visit kind, adding nothing beyond the Url inherited from AbstractSolution.
 */
using System;
using VALVITIX.EnvAssist.Definitions.Contracts;

namespace VALVITIX.EnvAssist.Definitions.Solutions
{
    public class VisitSolution : AbstractSolution
    {
        public override SolutionType Type
        {
            get { return SolutionType.Visit; }
        }
    }
}
