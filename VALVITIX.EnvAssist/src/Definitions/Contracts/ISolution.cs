/*
 * Contract for a solution, exposing its type and a settable URL.
 */
using System;
using VALVITIX.EnvAssist.Definitions.Solutions;

namespace VALVITIX.EnvAssist.Definitions.Contracts
{
    public interface ISolution
    {
        SolutionType Type { get; }
        string Url { get; set; }
    }
}
