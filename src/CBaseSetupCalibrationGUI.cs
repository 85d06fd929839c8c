/*
 * Provides a user control base for editing a setup calibration. The typed AttachTo stores the
 * object after casting it to CBaseSetupCalibration, so any other implementation throws
 * InvalidCastException, while null is stored as given. The object overload of AttachTo and both
 * update methods do nothing.
 */
using System.Windows.Forms;
using MileVia.Shared.GeneralInterfaces;//from general interfaces
using MileVia.Shared.DCCInterfaces;//from trunk project

namespace MileVia.iLinkPro.BaseDCC
{
    public class CBaseSetupCalibrationGUI : UserControl, IDvSetupCalibrationGUI,
                                   IGActiveXCtrlTypeGUI
    {
        #region data members
        protected CBaseSetupCalibration m_SetupCalibration;
        #endregion

        #region constructors
        public CBaseSetupCalibrationGUI()
        {
            this.m_SetupCalibration = null;
        }
        #endregion

        #region IDvSetupCalibGUI members
       
        /// <summary>
        /// Always returns an empty string in the base control.
        /// </summary>
        public string SetupCalibrationDescription
        {
            get { return (string.Empty); }
        }

        public virtual void AttachTo(ref IDvSetupCalibration aSetupCalibration)
        {
            this.m_SetupCalibration = (CBaseSetupCalibration)aSetupCalibration;
        }

        #endregion

        #region IGActiveXCtrlTypeGUI Members

        /// <summary>
        /// The setter discards the language it receives.
        /// </summary>
        public string PresentationLanguage
        {
            set
            {
            }
        }
        
        #endregion

        #region IGGUIBaseTypeGUI Members

        public virtual void UpdateAttachedObjectFromUI()
        {
        }
        #endregion

        #region IUIBaseTypeGUI Members

        public virtual void AttachTo(ref object anObject)
        {

        }

        public virtual void UpdateUIFromAttachedObject()
        {

        }
        #endregion
    }
}
