// Stand-in for the maker's WPFCommonFiles.Interfaces.ITransitionManager: the transitions the editor offers.
using System.Collections.Generic;
using WPFCommonFiles.Transitions.Data;

namespace WPFCommonFiles.Interfaces
{
    public interface ITransitionManager
    {
        IEnumerable<Transition> Transitions { get; }
    }
}
