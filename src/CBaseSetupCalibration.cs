/*
 * Holds the setup figures a device control receives at Startup: a pod count, a plate count and a
 * rack count derived from the pods. Load, Save and NewInstance do nothing in the base type.
 */
using System;
using MileVia.Shared.DCCInterfaces;//from trunk project
using MileVia.Shared.GeneralInterfaces;//from general interfaces


namespace MileVia.iLinkPro.BaseDCC
{
    public class CBaseSetupCalibration : IDvSetupCalibration
    {
        #region data members
        /// <summary>
        /// Neither field is set in the constructor, so both start at zero until assigned.
        /// </summary>
        private int m_SetupNumberOfPods;
        private int m_SetupNumberOfPlates;
        #endregion

        #region constructors
        public CBaseSetupCalibration()
        {

        }
        #endregion

        #region ISetupCalibration Members

        public virtual IDvSetupCalibration NewInstance()
        {
            return null;
        }

        public virtual void Load(ref IGPersistObject aFirmwarePersistObject)
        {
            return;
        }

        public virtual void Save(ref IGPersistObject aFirmwarePersistObject)
        {
            return;
        }
        public int SetupNumberOfPods
        {
            get { return m_SetupNumberOfPods; }
            set { m_SetupNumberOfPods = value; }
        }

        /// <summary>
        /// The rack count is read-only and is three racks per pod, so 4 pods give 12 racks and 0
        /// pods give 0.
        /// </summary>
        public Int32 SetupNumberOfRacks
        {
            get { return (m_SetupNumberOfPods * 3); }
        }

        public int NumberOfPlates
        {
            get { return m_SetupNumberOfPlates; }
            set { m_SetupNumberOfPlates = value; }
        }
        #endregion
    }
}
