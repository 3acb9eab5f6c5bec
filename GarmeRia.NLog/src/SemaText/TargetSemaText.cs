/*
 * Declares an NLog network target, named TargetSemaText for configuration, that inherits
 * NetworkTarget unchanged.
 */
using global::NLog;
using global::NLog.Targets;

namespace GarmeRia.NLog.SemaText
{
    [Target("TargetSemaText")]
    public sealed class TargetSemaText : NetworkTarget
    {
        public TargetSemaText()
        {
            
        }
    }
}
