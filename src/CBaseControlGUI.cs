using MileVia.Shared.DCCInterfaces;
using MileVia.Shared.VariablesInterfaces;
using System.Collections.Generic;

using System.Windows.Forms;
using MileVia.iLinkPro.Variables;

namespace MileVia.iLinkPro.BaseDCC
{
    /// <summary>
    /// Summary description for CBaseControlGUI.
    /// </summary>
    public class CBaseControlGUI : System.Windows.Forms.UserControl, IDvDeviceControlGUI, IVVariablesPoolGUIClient
    {
        /// <summary>
        /// Stays null until AttachTo runs, so DeviceDescription must not be read before a device is
        /// attached.
        /// </summary>
        protected CBaseDeviceControl m_MyDeviceControl;

        // variables pool user interface
        protected IVVariablesPoolGUI m_VarPoolGUI;

        /// <summary>
        /// constructor
        /// </summary>
        public CBaseControlGUI()
        {
            // variables pool user interface
            m_VarPoolGUI = null;

            //default initializations
            m_MyDeviceControl = null;
        }

        #region IDvDeviceControlGUI Members
        // virtual property so it can be overridden in derived classes
        public virtual List<IDvDeviceControlGUI> SubDevicesControlGUI
        {
            // Null, not an empty list, means the device has no sub-devices; callers have to test
            // for null.
            get
            {
                // returns null if it has no SubDevices
                return null;
            }
        } // END IDvDeviceControlGUI

        /// <summary>
        /// Device name ( Designation in HMI database) property getter
        /// </summary>
        public string DeviceDescription
        {
            get
            {
                // Throws a NullReferenceException if no device has been attached yet.
                return m_MyDeviceControl.Designation;
            }
        }

        /// <summary>
        /// AttachTo method
        /// This method should be overridden in child classes, but still callable from base classes to
        /// make device specific initialization from objects that provide the base class references
        /// </summary>
        /// <param name="aDevice"></param>
        public virtual void AttachTo(ref IDvDeviceControl aDevice)
        {
            // The cast throws InvalidCastException unless the device derives from
            // CBaseDeviceControl, so only such devices can be attached here.
            m_MyDeviceControl = (CBaseDeviceControl) aDevice;
        }

        /// <summary>
        /// NewInstructionGUI method
        /// Base method
        /// </summary>
        /// <param name="anInstruction"></param>
        public virtual IDvInstructionGUI NewInstructionGUI(ref IDvInstruction anInstruction)
        {
            // The base panel supplies no instruction editor; null is returned unless a derived
            // class overrides this.
            return null;
        }

        /// <summary>
        /// VariablesPoolGUIToUse
        /// </summary>
        public IVVariablesPoolGUI VariablesPoolGUIToUse
        {
            set
            {
                System.Diagnostics.Debug.WriteLine("+++ entering CBaseControlGUI.VariablesPoolGUIToUse");
                // Write-only property: the panel keeps the pool GUI it is handed but never offers
                // it back.
                m_VarPoolGUI = value;
                System.Diagnostics.Debug.WriteLine("--- exiting CBaseControlGUI.VariablesPoolGUIToUse");
            }
        }

        #endregion
    }
}
