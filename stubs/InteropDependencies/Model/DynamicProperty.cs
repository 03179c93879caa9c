// Stand-in for the host's description of one effect property and of an effect's easing.
using InteropDependencies.Effects;

namespace InteropDependencies.Model
{
    public class DynamicProperty
    {
        public string Name { get; set; }
        public ParameterUserInterfaceType UserInterfaceType { get; set; }
        public object DefaultValue { get; set; }
        public object MinValue { get; set; }
        public object MaxValue { get; set; }
        public object Value { get; set; }
        public bool IsIndeterminate { get; set; }
        public bool IsRevertible { get; set; }
    }

    public class EffectEasingData
    {
        public bool IsEasingSupported { get; set; }
        public double EaseInSeconds { get; set; }
        public double EaseOutSeconds { get; set; }
        public bool IsEaseInRevertible { get; set; }
        public bool IsEaseOutRevertible { get; set; }
    }
}
