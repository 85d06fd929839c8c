/*
 * Runs a device task on a background thread and reports completion through EventTaskCompleted. The
 * owner fills DCCTask and the parameter properties, calls StartExecution, and polls Busy to learn
 * when the thread has ended. The base WorkerTask does no work and only raises the event with the
 * stored error code and description. The handler therefore runs on the worker thread, and the
 * properties are plain fields with no locking between the two threads.
 */
using System.Threading;
using MileVia.Shared.DCCInterfaces;

namespace MileVia.iLinkPro.BaseDCC
{
    /// <summary>
    /// The parameters are passed by ref, so WorkerTask hands over the error fields themselves and a
    /// handler that assigns to them changes m_nError and m_szError.
    /// </summary>
    public delegate void TaskCompleted(ref int ErrorCode, ref string ErrorDescription);

    public class CBaseWorkerThread
    {
        #region data members
        // This is a thread instance that allows all communication to run asynchronously.
        protected Thread m_objThread;

        // task that we are currently processing.
        public enum eDCCTasks
        {
            /// <summary>
            /// Values count up from 0, so eExecuteInstruction is 11; the base WorkerTask never
            /// reads the task it is given.
            /// </summary>
            eIAHandOffPrePlace = 0,        // response values for parent DCC.
            eIAHandOffPlace,
            eIAHandOffPostPlace,
            eIAHandOffPrePick,
            eIAHandOffPick,
            eIAHandOffPostPick,
            eIAEndOfMove,
            eIAResourceStartOfRun,
            eIAResourceEndOfRun,
            eIAResourceStartOfApplication,
            eIAResourceEndOfApplication,
            eExecuteInstruction
        }

        protected eDCCTasks m_eDCCTask;

        /// <summary>
        /// An untouched error code stays at 0 and the description stays empty rather than null, so
        /// a task that never sets them reports the OK status to CBaseDeviceControl's handler.
        /// </summary>
        protected int m_nError;
        protected string m_szError = "";
        protected int m_lStepNumber;
        protected string m_sRunId;
        protected string m_sMaterialName;
        protected string m_sMaterialType;
        protected string m_sPickFromResource;
        protected string m_sTransportResource;
        protected string m_sPlaceToResource;
        protected string m_sPhysicalPositionDescription;	    // identifies location of storage/fixturing for handoffs.
        protected string m_sAdditionalLocationAccessInfo;	    // driver-specific string for parking manipulators and trans, etc.
        protected string m_sApplicationName;	                // for IAResourceAppStart/End

        protected enumOperationalMode m_eOperationalMode;

        public event TaskCompleted EventTaskCompleted;
        #endregion

        public CBaseWorkerThread()
        {
        }

        #region properties
        public eDCCTasks DCCTask
        {
            get { return m_eDCCTask; }
            set { m_eDCCTask = value; }
        }
        public int ErrorNumber
        {
            get { return m_nError; }
            set { m_nError = value; }
        }
        public string ErrorDescription
        {
            get { return m_szError; }
            set { m_szError = value; }
        }
        public int StepNumber
        {
            get { return m_lStepNumber; }
            set { m_lStepNumber = value; }
        }
        public string RunId
        {
            get { return m_sRunId; }
            set { m_sRunId = value; }
        }
        public string MaterialName
        {
            get { return m_sMaterialName; }
            set { m_sMaterialName = value; }
        }
        public string MaterialType
        {
            get { return m_sMaterialType; }
            set { m_sMaterialType = value; }
        }
        public string PickFromResource
        {
            get { return m_sPickFromResource; }
            set { m_sPickFromResource = value; }
        }
        public string TransportResource
        {
            get { return m_sTransportResource; }
            set { m_sTransportResource = value; }
        }
        public string PlaceToResource
        {
            get { return m_sPlaceToResource; }
            set { m_sPlaceToResource = value; }
        }
        public string PhysicalPositionDescription
        {
            get { return m_sPhysicalPositionDescription; }
            set { m_sPhysicalPositionDescription = value; }
        }
        public string AdditionalLocationAccessInfo
        {
            get { return m_sAdditionalLocationAccessInfo; }
            set { m_sAdditionalLocationAccessInfo = value; }
        }
        public string ApplicationName
        {
            get { return m_sApplicationName; }
            set { m_sApplicationName = value; }
        }

        public virtual enumOperationalMode OperationalMode
        {
            get { return m_eOperationalMode; }
            set { m_eOperationalMode = value; }
        }
        #endregion

        /// <summary>
        /// Each call creates and starts a new thread and replaces the stored reference without
        /// waiting for the previous one, so Busy afterwards reflects only the newest thread; as a
        /// background thread it does not keep the process alive.
        /// </summary>
        public void StartExecution()
        {
            m_objThread = null;
            m_objThread = new Thread(new ThreadStart(this.WorkerTask));
            m_objThread.IsBackground = true;
            m_objThread.Name = "Base DCC Worker Task Thread";
            m_objThread.Start();
        }

        /// <summary>
        /// Returns false before the first StartExecution and once the thread has ended;
        /// CBaseDeviceControl.WaitForWorkerThreadToFinish polls this every 25 ms.
        /// </summary>
        public bool Busy()
        {
            return ((null != m_objThread) && m_objThread.IsAlive);
        }

        /// <summary>
        /// The handler is copied to a local first so that an unsubscribe between the null check and
        /// the call cannot turn it into a null call; an override that never raises the event leaves
        /// the owning device control in EXECUTING.
        /// </summary>
        public virtual void WorkerTask()
        {
            TaskCompleted handler = EventTaskCompleted;
            if (null != handler)
            {
                handler(ref m_nError, ref m_szError);
            }
        }
    }
}
