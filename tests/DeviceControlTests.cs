/*
 * Tests the device's request cycle against a recording scheduler. Each test gets a fresh device,
 * because xUnit builds a new instance per test; the constructor starts it up and initializes it,
 * with the callback as parent. Every request made with that parent is reported as
 * status/errorCode/description/designation. Instruction results come back through the worker, so
 * ExecuteAndWait blocks on the callback's event. Busy or unregistered requests throw, and Reset
 * makes the device accept requests again.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using MileVia.iLinkPro.BaseDCC;
using MileVia.Shared.DCCAdapterInterfaces;
using MileVia.Shared.DCCInterfaces;
using Xunit;

namespace MileVia.iLinkPro.BaseDCC.Tests
{
    /// <summary>
    /// A driver as one is built on the library: it registers its instruction and its worker in
    /// Startup and starts the worker after the base checks in ExecuteInstruction.
    /// </summary>
    public class CTestDevice : CBaseDeviceControl
    {
        /// <summary>
        /// Public so a test can set the error the worker reports before the next execution.
        /// </summary>
        public CBaseWorkerThread Worker = new CBaseWorkerThread();

        public CTestDevice() : base("Shaker")
        {
        }

        public override void Startup(ref IDvSetupCalibration aSetupCalibration)
        {
            base.Startup(ref aSetupCalibration);
            AddInstructionToCollection(new CBaseInstruction("Mix", "mix.ico", Designation));
            SetWorkerThread(Worker);
        }

        public override IDvResultData ExecuteInstruction(ref IDvInstruction Instruction, ref int StepNumber, ref object myParent)
        {
            IDvResultData results = base.ExecuteInstruction(ref Instruction, ref StepNumber, ref myParent);
            m_WorkerThread.StartExecution();
            return results;
        }
    }

    /// <summary>
    /// The scheduler: records each report as "status/errorCode/description/designation".
    /// </summary>
    public class CRecordingCallback : ISciCallback
    {
        public List<string> Reports = new List<string>();
        public AutoResetEvent Reported = new AutoResetEvent(false);

        public void ExecutionStatus(int status, int errorCode, string errorDescription, string designation)
        {
            // Locked because a report can arrive on the worker's thread.
            lock (Reports)
            {
                Reports.Add(status + "/" + errorCode + "/" + errorDescription + "/" + designation);
            }
            // Signals after the add, so a waiter that wakes finds the new report in the list.
            Reported.Set();
        }
    }

    public class DeviceControlTests
    {
        private CTestDevice m_Device = new CTestDevice();
        private CRecordingCallback m_Callback = new CRecordingCallback();
        private object m_Parent;
        private IDvInstruction m_Mix = new CBaseInstruction("Mix", "mix.ico", "Shaker");
        private int m_Step = 1;

        public DeviceControlTests()
        {
            m_Parent = m_Callback;
            IDvSetupCalibration setup = new CBaseSetupCalibration();
            ((IDvDeviceControl)m_Device).Startup(ref setup);
            ((IDvDeviceControl)m_Device).Initialize();
        }

        private string ExecuteAndWait()
        {
            ((IDvDeviceControl)m_Device).ExecuteInstruction(ref m_Mix, ref m_Step, ref m_Parent);
            // Fails after five seconds instead of hanging when no report comes, then takes the
            // newest report.
            Assert.True(m_Callback.Reported.WaitOne(5000));
            return m_Callback.Reports[m_Callback.Reports.Count - 1];
        }

        [Fact]
        public void RunReportsEachRequestToTheScheduler()
        {
            IDCCAResource resource = m_Device;
            resource.StartOfRun("Run1", ref m_Parent);
            Assert.Equal(new[] { "0/0//Shaker" }, m_Callback.Reports);
            // StartOfRun reported at once and set the event; clearing it makes the next wait take
            // the instruction's own report.
            m_Callback.Reported.Reset();

            // An abort with no task running leaves the next completion to be reported.
            m_Device.Abort();
            Assert.Equal("0/0//Shaker", ExecuteAndWait());
            // A nonzero error number is expected to turn the status into -1 and to carry both the
            // number and the text.
            m_Device.Worker.ErrorNumber = 5;
            m_Device.Worker.ErrorDescription = "Plate jammed";
            Assert.Equal("-1/5/Plate jammed/Shaker", ExecuteAndWait());

            resource.EndOfRun("Run1", ref m_Parent);
            // Index 3 follows StartOfRun and the two instructions; it is read without waiting
            // because EndOfRun reports before returning.
            Assert.Equal("0/0//Shaker", m_Callback.Reports[3]);
        }

        [Fact]
        public void BusyOrUnsupportedRequestIsRefusedUntilReset()
        {
            IDCCAResource resource = m_Device;
            object noParent = null;
            // With no parent nothing is reported and the device stays busy, so the next request is
            // refused.
            resource.StartOfRun("Run1", ref noParent);
            Exception busy = Assert.Throws<Exception>(() => resource.EndOfRun("Run1", ref m_Parent));
            Assert.Contains("Cannot execute current request in the state:Executing", busy.Message);

            m_Device.Reset();
            // Same designation as the registered Mix but another type, so matching is not by
            // designation alone.
            IDvInstruction unregistered = new CBaseInstructionWithVariables("Mix", "mix.ico", "Shaker");
            Exception unsupported = Assert.Throws<Exception>(
                () => ((IDvDeviceControl)m_Device).ExecuteInstruction(ref unregistered, ref m_Step, ref m_Parent));
            Assert.Equal("Request to execute unsupported Instruction type.", unsupported.Message);

            m_Device.Reset();
            resource.EndOfRun("Run1", ref m_Parent);
            // The only report is EndOfRun's: the parentless StartOfRun and the refused requests
            // produced none.
            Assert.Equal(new[] { "0/0//Shaker" }, m_Callback.Reports);
        }

        [Fact]
        public void LookupFindsRegisteredInstructionByDesignation()
        {
            string mix = "Mix";
            string unknown = "Stir";
            Assert.Equal("mix.ico", m_Device.LookupDirectlySupportedInstruction(ref mix).GraphicsName);
            Assert.Null(m_Device.LookupDirectlySupportedInstruction(ref unknown));
        }
    }
}
