/*
 * Base for solutions: each subclass reports its SolutionType, and every solution carries a Url.
 */
using System;
using VALVITIX.EnvAssist.Definitions.Solutions;

namespace VALVITIX.EnvAssist.Definitions.Contracts
{
    public abstract class AbstractSolution : ISolution
    {
        public abstract SolutionType Type { get; }

        public string Url { set; get; }
    }
}
