using System;
using System.Collections;
using System.Windows.Forms;
using System.Threading;
using System.Collections.Generic;
using MileVia.Shared.GeneralInterfaces; //from trunk
using MileVia.Shared.DCCInterfaces;//from trunk
using MileVia.Shared.DCCAdapterInterfaces;//from trunk
using MileVia.Shared.GeneralUtilities;//from sharedclasses

namespace MileVia.iLinkPro.BaseDCC
 {
    /// <summary>
    /// Base device adapter: holds the state machine, the supported-instruction registry and the
    /// optional worker thread, and reports completion to the caller through ISciCallback.
    /// </summary>
    public class CBaseDeviceControl : IDvDeviceControl , IDCCAResource
    {
        #region constants

        /// <summary>
        /// These messages are used as prefixes; the state-related one gets the current state name
        /// appended.
        /// </summary>
        protected static string ERROR_UNKNOWNINSTRUCTIONTYPE = 
            "Request to execute unsupported Instruction type.";
        protected static string ERROR_NOTINPROPERSTATE =
            "Cannot execute current request in the state:";
        protected static string ERROR_EXECUTEINSTRUCTION =
            "Error while executing Instruction.";

        protected static int ADAPTER_SIMULATIONSLEEP = 2;
        protected static int MAESTRODCC_SIMULATIONSLEEP = 2000;

        /// <summary>
        /// Status values passed to ExecutionStatus; 0 also serves as the worker's "no error" code.
        /// </summary>
        protected static int PARENT_OK_STATUS = 0;
        protected static int PARENT_ERROR_STATUS = -1;

        #endregion

        #region data members

        protected string m_strDesignation;
        protected System.Collections.ArrayList m_ArrayInstructions;
        
        protected enumOperationalMode m_eOperationalMode;
        protected enumDccStates m_eDCCState;

        protected Dictionary<string, IDvInstruction> m_collSupportedInstr;
        protected CBaseSetupCalibration m_SetupCalibration;

        // resource (adapter) related items.
        protected bool m_bGUIVisible;

        // state stuff for StartOfRun/StartOfApp operation instructions.
        protected string m_sLastStartedRunId;

        // resource logging info.
        protected string m_sResultsFilePath;
        protected bool m_bResultsOutputEnabled;
        protected GUIWindowState m_eGUIWindowState;

        // general credentials needed to call back scilink when we're done doing our thing.
        protected ISciCallback m_objCallback;
        /// <summary>
        /// True when the current request came without a callback (manual operation), so completion
        /// is not reported anywhere.
        /// </summary>
        protected bool isParentNull = true;

        protected CBaseWorkerThread m_WorkerThread;
        protected bool m_bAbortClicked;

        #endregion

        #region constructors
        public CBaseDeviceControl(string strDesignation)
        {
            m_strDesignation = strDesignation;
            m_eOperationalMode = enumOperationalMode.DEVICE;
            m_collSupportedInstr = null;
            m_SetupCalibration = null;

            // resource (adapter) related items.
            m_bGUIVisible = true;

            // state stuff for StartOfRun/StartOfApp operation instructions.
            m_sLastStartedRunId = string.Empty;

            // resource logging info.
            m_sResultsFilePath = string.Empty;
            m_bResultsOutputEnabled = false;
            m_eGUIWindowState = GUIWindowState.VISIBLE;

            // reset the state machine.
            m_eDCCState = enumDccStates.CREATED;

            m_bAbortClicked = false;

            // general credentials needed to call back scilink when we're done doing our thing.
            m_objCallback = null;

            // create a repository for configuration instructions.
            m_ArrayInstructions = new ArrayList();
        }
        #endregion

        #region utility methods
        /// <summary>
        /// Only CALIBRATED accepts a new request, so a second request while EXECUTING throws. On
        /// success it stores the callback and moves to EXECUTING.
        /// </summary>
        protected void RaiseErrorIfIAmBusyAndSetState( ISciCallback objParent )
        {
            if (enumDccStates.CALIBRATED != m_eDCCState)
            {
                // Example message: "Cannot execute current request in the state:Executing".
                throw new Exception(ERROR_NOTINPROPERSTATE + DCCStateAsString());
            }
            // This must be set before any completion path runs, because both completion paths test
            // it.
            isParentNull = ( null == objParent ); //is null in case of manual operation
            m_objCallback = objParent;
            m_eDCCState = enumDccStates.EXECUTING;
        }

        /// <summary>
        /// Returns to CALIBRATED and notifies the parent only when executing with a parent. With no
        /// parent the state stays EXECUTING until Reset is called.
        /// </summary>
        protected void TellParentThatWeAreDone(int nStatus, int nErrorCode, string strErrorDescription)
        {
            if ((enumDccStates.EXECUTING == m_eDCCState) && !isParentNull)
            {
                // We are out of the executing state. Reset state back to CALIBRATED
                m_eDCCState = enumDccStates.CALIBRATED;

                m_objCallback.ExecutionStatus(nStatus, nErrorCode, strErrorDescription, Designation);
            }
        }

        /// <summary>
        /// CALIBRATED has no case of its own and therefore falls through to "Idle".
        /// </summary>
        protected string DCCStateAsString()
        {
            switch (m_eDCCState)
            {
                case enumDccStates.CREATED:
                    return "Created";
                case enumDccStates.STARTED_UP:
                    return "Started Up";
                case enumDccStates.INITIALIZED:
                    return "Initialized";
                case enumDccStates.EXECUTING:
                    return "Executing";
                case enumDccStates.ERROR:
                    return "Error";
                default:
                    return "Idle";
            }
        }

        /// <summary>
        /// Returns true only in SIMULATED mode, and then only after blocking the calling thread for
        /// nSleepTime milliseconds.
        /// </summary>
        public virtual bool IsAdapterInSimulationMode (int nSleepTime)
        {
            if (enumOperationalMode.SIMULATED == m_eOperationalMode)
            {
                System.Threading.Thread.Sleep(nSleepTime);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Used for resource calls that need no device work. It claims the busy state and reports
        /// success at once, and any failure is rethrown with the operation name added.
        /// </summary>
        protected void HandleNoOpAsyncRoutine ( ISciCallback objParent , string strOp )
        {
            try
            {
                RaiseErrorIfIAmBusyAndSetState(objParent);

                // indicate that we are done processing the "resource" task.
                TellParentThatWeAreDone(PARENT_OK_STATUS, PARENT_OK_STATUS, "");
            }
            catch (Exception e)
            {
                throw new Exception("Error executing routine: " + strOp + ". Details: " + e.Message, e);
            }
        }

        /// <summary>
        /// Polls every 25 ms and blocks the caller until the worker thread is no longer alive. It
        /// returns immediately if no worker was set.
        /// </summary>
        protected void WaitForWorkerThreadToFinish()
        {
            if ( null != m_WorkerThread )
            {
                while ( m_WorkerThread.Busy() )
                {
                    System.Threading.Thread.Sleep(25);
                }
            }
        }
        #endregion utility methods

        #region ideviceControl

        public virtual void Shutdown()
        {
            // Set the internal state of the object.
            m_eDCCState = enumDccStates.CREATED;

            // No shutdown code needed yet.
            // Reset the internal Supported Instructions collection
            m_collSupportedInstr = null;
        }

        /// <summary>
        /// This method adds the passed Instruction to the collection of Supported Instruction,
        /// otherwise it does nothing.
        /// </summary>
        /// <param name="objInstr">The Instruction to add to the Instruction collection</param>        
        protected void AddInstructionToCollection(Object objInstr)
        {
            // Cast the passed parameter to a Dv Instruction object
            IDvInstruction anInstr = (IDvInstruction)objInstr;

            // Check if the instruction is already been added to the collection
            if (!(m_collSupportedInstr.ContainsKey(anInstr.Designation)))
                // If not, then add it to the collection
                m_collSupportedInstr.Add(anInstr.Designation, anInstr);
        }

        /// <summary>
        /// By default the base completion handler is subscribed, so worker completion is reported
        /// to the parent.
        /// </summary>
        protected void SetWorkerThread(CBaseWorkerThread objWorkerThread)
        {
            SetWorkerThread(objWorkerThread, true);
        }

        /// <summary>
        /// Each call with the handler flag subscribes again, so reusing the same worker object
        /// fires the handler once per subscription.
        /// </summary>
        protected void SetWorkerThread(CBaseWorkerThread objWorkerThread, bool addTaskCompleteHandler)
        {
            m_WorkerThread = objWorkerThread;

            if (null != m_WorkerThread)
            {
                if (addTaskCompleteHandler)
                {                 
                    // The handler runs on the worker thread, not on the caller's thread.
                    m_WorkerThread.EventTaskCompleted += new TaskCompleted(m_WorkerThread_EventTaskCompleted);
                }
            }
        }

        /// <summary>
        /// This method determines if the device is capable of supporting the exact passed Instruction without
        /// Instruction customization.
        /// </summary>
        /// <param name="Instruction">IN : Reference to the Instruction to check on</param>
        /// <returns>"True" if the device supports the Instruction, "False" otherwise</returns>
        public bool IsDirectlySupportedInstruction(ref IDvInstruction Instruction)
        {
            // Loop through all the supported Instructions
            foreach (IDvInstruction anInstr in m_collSupportedInstr.Values)
            {
                // Check if the Instruction Types are equal, meaning
                // they are the same type of Instruction
                if (Instruction.GetType().Equals(anInstr.GetType()))
                    return (true);
            }
            // Matching is by exact runtime type, not by designation. An instance of a derived type
            // does not match its base.
            return (false);
        }

        /// <summary>
        /// Returns to CALIBRATED only from ERROR or EXECUTING. Any other state is left unchanged.
        /// </summary>
        public void Reset()
        {
            if ((enumDccStates.ERROR == this.m_eDCCState) || (enumDccStates.EXECUTING == this.m_eDCCState))
            {
                this.m_eDCCState = enumDccStates.CALIBRATED;
            }
        }

        /// <summary>
        /// This method executes the passed Instruction.
        /// </summary>
        /// <param name="Instruction">IN : Reference to the current Instruction Object</param>
        /// <param name="StepNumber">IN : Current step number</param>
        /// <param name="myParent">IN : Handle to parent/caller</param>
        /// <returns>Reference of Results of the execution</returns>
        public virtual IDvResultData ExecuteInstruction(ref IDvInstruction Instruction,
                                                        ref int StepNumber, ref object myParent)
        {
            // The support check comes before the state moves to EXECUTING, so an unsupported
            // instruction throws and leaves the state unchanged.
            if (!IsDirectlySupportedInstruction(ref Instruction))
                throw new Exception(ERROR_UNKNOWNINSTRUCTIONTYPE);

            RaiseErrorIfIAmBusyAndSetState((ISciCallback)myParent);

            return null;
        }

        public bool IsExtendedSupportedInstruction(ref IDvInstruction Instruction)
        {
            return IsDirectlySupportedInstruction(ref Instruction);
        }

        public virtual enumOperationalMode OperationalMode
        {
            get { return m_eOperationalMode; }
            set { m_eOperationalMode = value; }
        }

        public string Designation
        {
            get { return (m_strDesignation); }
            set { m_strDesignation = value; }
        }

        public void set_Designation(ref string strValue)
        {
            m_strDesignation = strValue;
        }
        public IDvDeviceControl LookupDeviceControlWithDesignation(ref string aDesignation)
        {
            if (aDesignation == this.Designation)
                return (this);
            return (null);
        }

        /// <summary>
        /// The flag stops the running task's completion from notifying the parent. It blocks the
        /// caller until the worker finishes and then clears the flag.
        /// </summary>
        public virtual Object Abort()
        {
            m_bAbortClicked = true;

            WaitForWorkerThreadToFinish();
            m_bAbortClicked = false;
            return null;
        }

        /// <summary>
        /// Only checks the state; valid from STARTED_UP or CALIBRATED.
        /// </summary>
        public virtual void Initialize()
        {
            if (enumDccStates.STARTED_UP != m_eDCCState && enumDccStates.CALIBRATED != m_eDCCState)
                throw new Exception(ERROR_NOTINPROPERSTATE + DCCStateAsString());

            // No need for setting status since it will be set when we're done and free.
        }

        void IDvDeviceControl.Shutdown()
        {
            Shutdown();
        }

        public virtual bool CanAbort()
        {
            return false;
        }

        /// <summary>
        /// Allowed only from CREATED or CALIBRATED. Shutdown sets the state back to CREATED and
        /// clears the registry, and a new empty registry is then created. The state is left at
        /// CALIBRATED, the idle state.
        /// </summary>
        public virtual void Startup(ref IDvSetupCalibration aSetupCalibration)
        {
            if ((this.m_eDCCState != enumDccStates.CREATED) && (enumDccStates.CALIBRATED != m_eDCCState))
                throw new Exception(ERROR_NOTINPROPERSTATE + DCCStateAsString());

            // Check pre-requisites
            this.m_SetupCalibration = (CBaseSetupCalibration)aSetupCalibration;
            // Make sure we dont startup till we're done with a shutdown.
            this.Shutdown();

            // Create the supported Instructions collections
            this.m_collSupportedInstr = new Dictionary<string, IDvInstruction>();
            this.m_eDCCState = enumDccStates.CALIBRATED;

            
        }

        /// <summary>
        /// Returns null when the registry does not exist yet or the designation is not registered.
        /// </summary>
        public IDvInstruction LookupDirectlySupportedInstruction(ref string aDesignation)
        {
            if (null != m_collSupportedInstr)
            {
                if (m_collSupportedInstr.ContainsKey(aDesignation))
                {
                    return m_collSupportedInstr[aDesignation];
                }
            }
            return null;
        }

        public Dictionary<string, IDvInstruction> ExtendedSupportedInstructions
        {
            get { return (null); }
        }

        public Dictionary<string, IDvInstruction> DirectlySupportedInstructions
        {
            get { return this.m_collSupportedInstr; }
        }

        public virtual List<IDvDeviceControl> SubDevicesControl
        {
            get { return (null); }
        }

        public IDvSetupCalibration SetupCalibration
        {
            get { return this.m_SetupCalibration; }
        }

        public virtual void AttachRecipe(ref IDvInstruction Instruction)
        {
            // ignored by default.
            return;
        }

        public virtual bool GUIMainWindowVisible
        {
            get { return m_bGUIVisible; }
            set { m_bGUIVisible = value; }
        }
        #endregion ideviceControl

        #region IDCCAResource

        /// <summary>
        /// Stores the run id before the busy check, so it is updated even when the call then
        /// throws.
        /// </summary>
        public virtual void StartOfRun(string sRunId, ref object myParent)
        {
            // called from scilink at every run that requires instrument access (not pure materials prep).
            m_sLastStartedRunId = sRunId;
            HandleNoOpAsyncRoutine((ISciCallback)myParent, "StartOfRun");

            return;
        }

        public virtual void EndOfApplication(string sApplicationName, ref object myParent)
        {
            // we just declare success for now.
            HandleNoOpAsyncRoutine((ISciCallback)myParent, "EndOfApplication");
        }

        public string ResultsFilePath
        {
            get { return m_sResultsFilePath; }
            set { m_sResultsFilePath = value; }
        }

        public string AboutInfo
        {
            get { return ReflectionUtilities.getAboutInfo(); }
        }

        public bool ResultsOutputEnabled
        {
            get { return m_bResultsOutputEnabled; }
            set { m_bResultsOutputEnabled = value; }
        }

        public virtual GUIWindowState GUIMainWindowState
        {
            get { return m_eGUIWindowState; }
            set { m_eGUIWindowState = value; }
        }

        public virtual void StartOfApplication(string sApplicationName, ref object myParent)
        {
            // we just declare success for now.
            HandleNoOpAsyncRoutine((ISciCallback)myParent, "StartOfApplication");
            return;
        }
        public virtual void EndOfRun(string sRunId, ref object myParent)
        {
            // called from scilink at the end of every run that has interacted with instrument.
            // we just declare success for now.
            HandleNoOpAsyncRoutine((ISciCallback)myParent, "EndOfRun");
            return;
        }
        #endregion

        #region worker thread callbacks
        /// <summary>
        /// Runs on the worker thread. It acts only while EXECUTING with a parent. If an abort was
        /// requested, it swallows this one notification and clears the flag.
        /// </summary>
        protected void m_WorkerThread_EventTaskCompleted(ref int ErrorCode, ref string ErrorDescription)
        {
            if ((enumDccStates.EXECUTING == m_eDCCState) && !isParentNull)
            {
                // We are out of the executing state. Reset state back to CALIBRATED
                m_eDCCState = enumDccStates.CALIBRATED;

                if (!m_bAbortClicked)
                {
                    // Any nonzero error code is reported as PARENT_ERROR_STATUS, and the original
                    // code is passed along.
                    if (ErrorCode != PARENT_OK_STATUS)
                    {
                        m_objCallback.ExecutionStatus(PARENT_ERROR_STATUS, ErrorCode, ErrorDescription, Designation);
                    }
                    else
                    {
                        m_objCallback.ExecutionStatus(PARENT_OK_STATUS, ErrorCode, ErrorDescription, Designation);
                    }
                }
                else
                {
                    m_bAbortClicked = false;
                }
            }
        }
        #endregion
    }
}
