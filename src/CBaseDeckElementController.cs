/*
 * Deck element controller that keeps no geometry of its own: position and size read as zero, hit
 * tests always fail, and setup and saving do nothing. Its real work is reading deck element
 * variables from persisted XML into a variable pool under indexed tags, and looking up a
 * material's row on the deck by its designation in such a pool. A drag-drop only records the
 * material as selected, for the base class's completion step to raise as a drop event.
 */
using System;
using MileVia.Shared.GeneralInterfaces;

using MileVia.Shared.DCCInterfaces;
using MileVia.Shared.DCCMaterialSetupInterface;
using MileVia.Shared.VariablesInterfaces;
using MileVia.Shared.MaterialInterface;


using MileVia.Shared.DeckBasicDefs;

using MileVia.iLinkPro.Variables;

namespace MileVia.iLinkPro.BaseDCC
{
    /// <summary>
    /// CBaseDeckElementController
    /// </summary>
    public class CBaseDeckElementController : CBaseMaterialHandlingController
    {
        /// <summary>
        /// CBaseDeckElementController constructor
        /// </summary>
        /// <param name="uniqueId"> Unique ID of the instrument.
        /// Needed in order to identify the instrument in communication
        /// with the log file editor, if necessary
        /// </param>
        /// <returns></returns>
        public CBaseDeckElementController (string uniqueId)
        {
            // The ID is read back through UniqueInstrumentID; ProductName and Designator stay null
            // unless set elsewhere.
            m_UniqueInstrumentID = uniqueId;
        }

        /// <summary>
        /// DragDropMaterial
        /// </summary>
        /// <param name="XDeck"></param>
        /// <param name="YDeck"></param>
        /// <param name="material"></param>
        public override void DragDropMaterial (ref float XDeck, ref float YDeck, ref IDvMaterial material)
        {
            // Drop coordinates are ignored. MaterialDragDropComplete later raises the drop event
            // for this material and clears it; because Left and Top are zero here, a relative drop
            // at (12, 30) is reported as deck position (12, 30).
            m_MaterialSelected = material;
        }

        public override void UpdateAllPositions ()
        {
        }

        /// <summary>
        /// Implementation with 0.0 if unmodified
        /// </summary>
        public override float Left
        {
            get
            {
                return 0.0f;
            }
            // The value is discarded, so Left always reads 0 and deck coordinates equal layout
            // coordinates.
            set
            {
            }
        }

        /// <summary>
        /// Implementation with 0.0 if unmodified
        /// </summary>
        public override float Top
        {
            get
            {
                return 0.0f;
            }
            set
            {
            }
        }

        public override float Width
        {
            get
            {
                return 0.0f;
            }
        }

        public override float Height
        {
            get
            {
                return 0.0f;
            }
        }

        public override object MaterialLayoutUC
        {
            get
            {
                return null;
            }
        }

        public override void Setup (ref IDvSetupCalibration setupCalibration)
        {
        }

        /// <summary>
        /// HitLocation
        /// </summary>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <returns></returns>
        public override bool HitLocation (ref float X, ref float Y)
        {
            // Coordinates never land on this element, whatever they are.
            return false;
        }

        /// <summary>
        /// getLogicalPositionForMaterialInPool
        /// </summary>
        /// <param name="iMaterialLayout"></param>
        /// <param name="materialName"></param>
        /// <returns></returns>
        public override short getLogicalPositionForMaterialInPool (ref IVVariablesPool iMaterialLayout, ref string materialName)
        {
            // Stays -1 when the pool has no deck element variable with this name.
            short logicalPosition = -1;
            // Throws InvalidCastException if the pool is not a VariablePool.
            VariablePool materialLayout = (VariablePool) iMaterialLayout;

            CDeckElementInfo deckElementInfo = GetDeckElementInfoFromCollection (materialLayout, materialName);
            if (deckElementInfo != null)
                logicalPosition = deckElementInfo.RowOnDeck;
            return (logicalPosition);
        }

        public CDeckElementInfo GetDeckElementInfoFromCollection (VariablePool materialLayout, string name)
        {
            IVVariable iVar = materialLayout.LookupVariableWithDesignation (name);
            // A variable with this designation but of another type gives null, the same as a
            // missing name.
            if (iVar != null && iVar is IVDeckElementVariable)
            {
                return ((IVDeckElementVariable) iVar).Value;
            }
            return null;
        }

        /// <summary>
        /// LoadLayout
        /// </summary>
        /// <param name="layoutVariablePool"></param>
        /// <param name="variablesXML"></param>
        /// <param name="variableCount"></param>
        public override void LoadLayout (ref IVVariablesPool layoutVariablePool, ref IGPersistObject variablesXML, ref Int16 variableCount)
        {
            VariablePool materialLayout = (VariablePool) layoutVariablePool;
            string tag = null;
            bool nodeExists = true;
            for (int i = 0; i < variableCount; i++)
            {
                // Each variable sits in its own child object, e.g. index 2 is read from
                // VARIABLE_TAG followed by "2"; a count of zero or less loads nothing.
                tag = MileVia.iLinkPro.Variables.VariablePool.VARIABLE_TAG + i.ToString ();
                variablesXML.BeginObjectLoad (tag, ref nodeExists);
                CDeckElementVariable DEVar = new CDeckElementVariable (variablesXML);
                if (DEVar != null)
                {
                    try
                    {
                        materialLayout.Variables.Add (DEVar.Designation, DEVar);
                    }
                    catch (Exception ex)
                    {
                        // The exception is written to the console and the loop goes on, so that
                        // variable is left out of the pool.
                        System.Console.WriteLine ("EXCEPTION : " + ex.Message);
                    }
                }
                // Runs after every BeginObjectLoad, even when Add failed, so each child object is
                // closed before the next is opened.
                variablesXML.EndObjectLoad (tag);
            }
        }

        /// <summary>
        /// Writes nothing to the persist object.
        /// </summary>
        public override void SaveLayout (ref IVVariablesPool layoutVariablePool, ref IGPersistObject persist)
        {
        }


    }
}
