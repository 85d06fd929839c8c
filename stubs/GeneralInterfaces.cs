// Stand-in for the maker's shared assembly MileVia.Shared.GeneralInterfaces: only the members that
// the library, its example and its tests call.
namespace MileVia.Shared.GeneralInterfaces
{
    /// <summary>
    /// The host's persistence: a tree of named objects holding named values.
    /// </summary>
    public interface IGPersistObject
    {
        void BeginObjectLoad(string tag, ref bool nodeExists);
        void EndObjectLoad(string tag);
        string ReadValue(string name);
    }

    public interface IGActiveXCtrlTypeGUI
    {
    }

    public interface IGDialogTypeGUI
    {
        void AttachTo(ref object anObject);
    }

    public enum enumDialogTypeGUIStyles
    {
        EGNW_MODAL
    }
}
