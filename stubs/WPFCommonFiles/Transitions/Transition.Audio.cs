// Stand-in for the maker's WPFCommonFiles.Transitions.Data: a transition's name, shown name and category.
namespace WPFCommonFiles.Transitions.Data
{
    public enum TransitionCategory
    {
        AllTransitions,
        ThreeD,
        Blurs,
        Divisions,
        Fades,
        Radial,
        Solids,
        Splits,
        Wipes
    }

    public partial class Transition
    {
        /// <summary>The editor's name of the transition.</summary>
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public TransitionCategory Category { get; set; }
    }
}
