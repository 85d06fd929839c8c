// Stand-in for the maker's shared assembly MileVia.Shared.DCCAdapterInterfaces: only the members
// that the library, its example and its tests call.
namespace MileVia.Shared.DCCAdapterInterfaces
{
    public enum GUIWindowState
    {
        VISIBLE
    }

    /// <summary>
    /// The run calls a scheduler makes on a device as a resource.
    /// </summary>
    public interface IDCCAResource
    {
        void StartOfRun(string sRunId, ref object myParent);
        void EndOfRun(string sRunId, ref object myParent);
    }
}
