// Stand-in for the maker's shared assemblies MileVia.Shared.MaterialInterface and
// MileVia.Shared.DCCMaterialSetupInterface: only the members that the library, its example and its
// tests call.
using MileVia.Shared.MaterialInterface;

namespace MileVia.Shared.MaterialInterface
{
    public interface IDvMaterial
    {
        string Name { get; }
    }
}

namespace MileVia.Shared.DCCMaterialSetupInterface
{
    /// <summary>
    /// A material layout: it tells the host what the user drags, drops, removes and edits.
    /// </summary>
    public interface IDvMaterialSetup
    {
        enum MaterialSetupModes
        {
        }

        delegate void MaterialAddedToDestinationEventHandler(ref string sourceLayoutName, ref float sourceLayoutPosition,
            ref IDvMaterial material, ref bool hasConflict, ref string conflictDescription);
        delegate void MaterialDroppedFromSourceEventHandler(ref object sender, ref float absX, ref float absY, ref IDvMaterial material);
        delegate void MaterialSelectedToDragEventHandler(ref string sourceLayoutName, ref float sourceLayoutPosition, ref IDvMaterial material);
        delegate void RemoveMaterialFromLayoutEventHandler(ref string instrumentName, ref float location, ref IDvMaterial material);
        delegate void EditMaterialFromLayoutEventHandler(ref string instrumentName, ref float location, ref IDvMaterial material);

        event MaterialAddedToDestinationEventHandler MaterialAddedToDestination;
        event MaterialDroppedFromSourceEventHandler MaterialDroppedFromSource;
        event MaterialSelectedToDragEventHandler MaterialSelectedToDrag;
        event RemoveMaterialFromLayoutEventHandler RemoveMaterialFromLayout;
        event EditMaterialFromLayoutEventHandler EditMaterialFromLayout;
    }
}
