using System;
using System.Collections;

using MileVia.Shared.DCCInterfaces;
using MileVia.Shared.DCCMaterialSetupInterface;
using MileVia.Shared.VariablesInterfaces;
using MileVia.Shared.MaterialInterface;
using MileVia.iLinkPro.Variables;
using MileVia.Shared.GeneralInterfaces;
using MileVia.Shared.DeckBasicDefs;
using MileVia.Shared.Consumables;

namespace MileVia.iLinkPro.BaseDCC
{
    /// <summary>
    /// Base for drivers that show labware on a deck layout: it tracks the selected material and
    /// turns GUI actions into the setup events.
    /// </summary>
    public abstract class CBaseMaterialHandlingController : IDvMaterialSetup
    {
        /// <summary>
        /// Sentinel for an unknown drop position; MaterialDragDropComplete passes it through
        /// instead of offsetting it by Left or Top.
        /// </summary>
        protected const int UNKNOWN_X = -9999;
        protected const int UNKNOWN_Y = -9999;

        protected string m_Designator;
        protected string m_ProductName;
        protected string m_UniqueInstrumentID;
        protected string m_AssignedResourceName;
        protected IVVariablesPool m_VariablePool;
        protected bool m_Immutable;

        // clsMaterialSetupMode = m_LayoutSetupMode
        protected IDvMaterialSetup.MaterialSetupModes m_LayoutSetupMode;

        // List of Materials physically in layout, is reset with each database layout restoration
        protected ArrayList m_MaterialsPlacedInLayout;

        protected IDvMaterial m_MaterialSelected;

        protected CBaseMaterialHandlingController ()
        {
            // Created once here and never reassigned, so MaterialsPlacedInLayout never returns
            // null.
            m_MaterialsPlacedInLayout = new ArrayList ();
        }

        /// <summary>
        /// Signature: GUI (Rectang) Top
        /// Implementation with 0.0 if unmodified
        /// </summary>
        public abstract float Top { get; set; }

        /// <summary>
        /// Signature: GUI (Rectang) Left
        /// Implementation with 0.0 if unmodified
        /// </summary>
        public abstract float Left { get; set; }

        /// <summary>
        /// Signature: GUI (Rectang) Width
        /// Implementation with 0.0 if unmodified
        /// </summary>
        public abstract float Width { get; }
        
        /// <summary>
        /// signature GUI (Rectang) Height
        /// implementation with 0.0 if not modified
        /// </summary>
        public abstract float Height { get; }

        /// <summary>
        /// SetToInitialMaterialSetupMode
        /// Overridable method, may not make sense for all drivers
        /// </summary>
        public virtual void SetToInitialMaterialSetupMode()
        {
        }

        /// <summary>
        /// VariablePool
        /// Provides current material list to the driver controller
        /// </summary>
        public virtual IVVariablesPool VariablePool
        {
            get
            {
                return m_VariablePool;
            }
            set
            {
                // The pool is stored before UpdateAllPositions runs, so derived classes see the
                // new pool when they recompute positions.
                m_VariablePool = value;
                UpdateAllPositions ();
            }
        }

        /// <summary>
        /// SetToMoveCreationMode
        /// Overridable method, may not apply to all drivers
        /// </summary>
        public void SetToMoveCreationMode()
        {
        }

        /// <summary>
        /// MaterialMovedFromThisLayout
        /// With material selected from layout, but moved outside of eff
        /// </summary>
        /// <param name="material"></param>
        public virtual void MaterialMovedFromThisLayout (ref IDvMaterial material)
        {
            // Fails at once in debug builds, which marks this path as one that is not expected to
            // run; release builds still carry out the removal.
            System.Diagnostics.Debug.Assert (false);

            // The cast to VariablePool throws if the current pool is some other IVVariablesPool
            // implementation.
            RemoveMaterialFromVariablePool (m_VariablePool, material);
            UpdateAllPositions ();
        }

        /// <summary>
        /// RemoveMaterialFromVariablePool
        /// Support method, reserved
        /// </summary>
        /// <param name="DestinationVariablePool"></param>
        /// <param name="material"></param>
        protected virtual void RemoveMaterialFromVariablePool (object DestinationVariablePool, IDvMaterial material)
        {
            ((VariablePool) DestinationVariablePool).RemoveConsumableFromVariablePool (material.Name);
        }

        //SetMaterialSelected
        protected virtual void AddOrMoveMaterialInLayout (IVVariablesPool layoutVariablePool, string layoutName, float materialLogicalPosition, IDvMaterial material)
        {
            // Only records the selection and pool; the material is placed by
            // MaterialDragDropComplete when the drop finishes.
            m_MaterialSelected = material;
            m_VariablePool = layoutVariablePool;
            System.Diagnostics.Debug.WriteLine ("+++ entering CBaseMaterialHandlingController.AddOrMoveMaterialInLayout");
            System.Diagnostics.Debug.WriteLine ("material.Name=" + material.Name);
            System.Diagnostics.Debug.WriteLine ("layoutName=" + layoutName);
            System.Diagnostics.Debug.WriteLine ("materialLogicalPosition=" + materialLogicalPosition.ToString ());
            System.Diagnostics.Debug.WriteLine ("--- exiting CBaseMaterialHandlingController.AddOrMoveMaterialInLayout");
        }

        public abstract void DragDropMaterial (ref float XDeck, ref float YDeck, ref IDvMaterial material);

        /// <summary>
        /// MaterialDragDropComplete
        /// Converts the layout relative drop position to deck coordinates and throws the drop event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="relX"></param>
        /// <param name="relY"></param>
        protected virtual void MaterialDragDropComplete (object sender, float relX, float relY)
        {
            if (m_MaterialSelected != null)
            {
                // Relative positions are offset by the layout origin, e.g. Left 100 and relX 25
                // give deck X 125; UNKNOWN_X is kept as it is.
                float deckX = relX == UNKNOWN_X ? relX : Left + relX;
                float deckY = relY == UNKNOWN_Y ? relY : Top + relY;

                // The event is raised before the selection is cleared, so a drop is reported only
                // once, and a second drop with nothing selected is ignored.
                ThrowEventMaterialDropped (sender, deckX, deckY, m_MaterialSelected);
                m_MaterialSelected = null;
            }
        }

        /// <summary>
        /// HitLocation
        /// Does the (deck) coordinates hit this XAreaDriver?
        /// </summary>
        /// <param name="X"> Absolute deck X Position</param>
        /// <param name="Y"> Absolute deck Y Position</param>
        /// <returns></returns>
        public abstract bool HitLocation (ref float X, ref float Y);

        /// <summary>
        /// ThrowEventMaterialSelectedToDrag
        /// Support method, reserved
        /// </summary>
        /// <param name="sourceLayoutName"></param>
        /// <param name="sourceLayoutPosition"></param>
        /// <param name="material"></param>
        protected void ThrowEventMaterialSelectedToDrag (string sourceLayoutName, float sourceLayoutPosition, IDvMaterial material)
        {
            // Like the other ThrowEvent helpers, this throws NullReferenceException when no
            // handler is subscribed, because the event is invoked without a null check.
            MaterialSelectedToDrag (ref sourceLayoutName, ref sourceLayoutPosition, ref material);
        }

        /// <summary>
        /// ThrowEventMaterialAdded
        /// Support method, reserved
        /// </summary>
        /// <param name="sourceLayoutName"></param>
        /// <param name="sourceLayoutPosition"></param>
        /// <param name="material"></param>
        /// <param name="hasConflict"></param>
        /// <param name="conflictDescription"></param>
        protected void ThrowEventMaterialAdded (string sourceLayoutName, float sourceLayoutPosition, IDvMaterial material, bool hasConflict, string conflictDescription)
        {
            MaterialAddedToDestination (ref sourceLayoutName, ref sourceLayoutPosition, ref material, ref hasConflict, ref conflictDescription);
        }

        /// <summary>
        /// ThrowEventMaterialDropped
        /// Support method, reserved
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="absX"></param>
        /// <param name="absY"></param>
        /// <param name="material"></param>
        protected void ThrowEventMaterialDropped (object sender, float absX, float absY, IDvMaterial material)
        {
            // Goes to the console, not the debug output, so it also appears in release builds.
            System.Console.WriteLine ("MaterialHandling : ThrowEventMaterialDropped X=" + absX.ToString () + ", Y=" + absY.ToString ());
            MaterialDroppedFromSource (ref sender, ref absX, ref absY, ref material);
        }

        public abstract object MaterialLayoutUC { get; }

        // setup calibration - I'm not sure what value this has, since this information is present,
        // as far as I can tell, through the variable pool.
        public abstract void Setup (ref IDvSetupCalibration setupCalibration);

        /// <summary>
        /// UpdateAllPositions
        /// </summary>
        public abstract void UpdateAllPositions ();

        public virtual string AssignedResourceName
        {
            get
            {
                return m_AssignedResourceName;
            }
            set
            {
                m_AssignedResourceName = value;
            }
        }

        public virtual string Designator
        {
            get
            {
                return m_Designator;
            }
            set
            {
                m_Designator = value;
            }
        }

        public virtual string ProductName
        {
            get
            {
                return m_ProductName;
            }
        }

        public virtual string UniqueInstrumentID
        {
            get
            {
                return m_UniqueInstrumentID;
            }
        }

        public virtual bool Immutable
        {
            get
            {
                return m_Immutable;
            }
            set
            {
                m_Immutable = value;
            }
        }

        /// <summary>
        /// clsMaterialSetupMode
        /// </summary>
        public virtual IDvMaterialSetup.MaterialSetupModes MaterialSetupMode
        {
            get
            {
                return m_LayoutSetupMode;
            }
            set
            {
                m_LayoutSetupMode = value;
            }
        }

        /// <summary>
        /// MaterialsPlacedInLayout
        /// List of material on the XArea layout
        /// </summary>
        public virtual object MaterialsPlacedInLayout
        {
            get
            {
                // Returned as the list itself, not a copy; callers that change it change this
                // controller's state.
                return (m_MaterialsPlacedInLayout);
            }
        }

        public abstract short getLogicalPositionForMaterialInPool (ref IVVariablesPool iMaterialLayout, ref string name);
        public abstract void LoadLayout (ref IVVariablesPool layoutVariablePool, ref IGPersistObject persist, ref Int16 variableCount);
        public abstract void SaveLayout (ref IVVariablesPool layoutVariablePool, ref IGPersistObject persist);

        public virtual void AddOrMoveMaterialInLayout (ref IVVariablesPool layoutVariablePool,
                                ref string layoutName,
                                ref float materialLogicalPosition,
                                ref IDvMaterial material)
        {
            // Same effect as the protected overload above, with the two fields set in the opposite
            // order.
            m_VariablePool = layoutVariablePool;
            m_MaterialSelected = material;
            System.Diagnostics.Debug.WriteLine ("+++ entering CBaseMaterialHandlingController.AddOrMoveMaterialInLayout");
            System.Diagnostics.Debug.WriteLine ("material.Name=" + material.Name);
            System.Diagnostics.Debug.WriteLine ("layoutName=" + layoutName);
            System.Diagnostics.Debug.WriteLine ("materialLogicalPosition=" + materialLogicalPosition.ToString ());
            System.Diagnostics.Debug.WriteLine ("--- exiting CBaseMaterialHandlingController.AddOrMoveMaterialInLayout");
        }

        protected virtual void RemoveMaterialFromPlateLocator (string instrumentName, float location, IDvMaterial material)
        {
            // Raises RemoveMaterialFromLayout and fails like the other helpers if nothing is
            // subscribed.
            RemoveMaterialFromLayout (ref instrumentName, ref location, ref material);
        }

        protected virtual void EditMaterialFromPlateLocator (string instrumentName, float location, IDvMaterial material)
        {
            // The log text names IControllerFactory although this method belongs to the controller
            // class.
            System.Diagnostics.Debug.WriteLine ("*** in IControllerFactory.EditMaterialFromPlateLocator ***");
            EditMaterialFromLayout (ref instrumentName, ref location, ref material);
        }

        public virtual void AddConsumable (ref clsConsumable newConsumable)
        {
        }

        #region IDvMaterialSetup Members
        public event IDvMaterialSetup.MaterialAddedToDestinationEventHandler MaterialAddedToDestination;

        public event IDvMaterialSetup.MaterialDroppedFromSourceEventHandler MaterialDroppedFromSource;

        public event IDvMaterialSetup.MaterialSelectedToDragEventHandler MaterialSelectedToDrag;

        public event IDvMaterialSetup.RemoveMaterialFromLayoutEventHandler RemoveMaterialFromLayout;

        public event IDvMaterialSetup.EditMaterialFromLayoutEventHandler EditMaterialFromLayout;

        #endregion

    }
}
