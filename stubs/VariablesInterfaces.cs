// Stand-in for the maker's shared assembly MileVia.Shared.VariablesInterfaces: only the members
// that the library, its example and its tests call.
using MileVia.Shared.DeckBasicDefs;

namespace MileVia.Shared.VariablesInterfaces
{
    public interface IVVariable
    {
    }

    public interface IVDeckElementVariable : IVVariable
    {
        CDeckElementInfo Value { get; }
    }

    public interface IVVariablesPool
    {
    }

    public interface IVVariablesPoolGUI
    {
    }

    public interface IVVariablesPoolClient
    {
    }

    public interface IVVariablesPoolGUIClient
    {
    }
}
