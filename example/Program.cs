/*
 * Runs one shaker device through a scheduler's run, then reads a deck layout. Main starts up and
 * initializes the device. It then makes three requests in order (StartOfRun, the Mix instruction
 * and EndOfRun), each with the printing callback as parent, and blocks on the callback's event
 * until that request is reported. Finally it loads the layout from the XML file named by the first
 * argument and prints the deck row of each material named by the remaining arguments.
 */
using System;
using System.Threading;
using MileVia.iLinkPro.BaseDCC;
using MileVia.iLinkPro.Variables;
using MileVia.Shared.DCCAdapterInterfaces;
using MileVia.Shared.DCCInterfaces;
using MileVia.Shared.GeneralInterfaces;
using MileVia.Shared.VariablesInterfaces;

namespace MileVia.iLinkPro.BaseDCC.Example
{
    /// <summary>
    /// A driver built on the library: one instruction, run on the base worker thread.
    /// </summary>
    public class CShakerDevice : CBaseDeviceControl
    {
        public CShakerDevice() : base("Shaker")
        {
        }

        public override void Startup(ref IDvSetupCalibration aSetupCalibration)
        {
            base.Startup(ref aSetupCalibration);
            AddInstructionToCollection(new CBaseInstruction("Mix", "mix.ico", Designation));
            SetWorkerThread(new CBaseWorkerThread());
        }

        public override IDvResultData ExecuteInstruction(ref IDvInstruction Instruction, ref int StepNumber, ref object myParent)
        {
            IDvResultData results = base.ExecuteInstruction(ref Instruction, ref StepNumber, ref myParent);
            // Runs only once the base call returns, so a request the base refuses by throwing
            // never starts the worker.
            m_WorkerThread.StartExecution();
            return results;
        }
    }

    /// <summary>
    /// The scheduler's side: prints each report it gets.
    /// </summary>
    public class CPrintingCallback : ISciCallback
    {
        /// <summary>
        /// Starts unsignaled and resets itself as each wait returns, so each WaitOne in Main
        /// consumes exactly one report.
        /// </summary>
        public AutoResetEvent Reported = new AutoResetEvent(false);

        public void ExecutionStatus(int status, int errorCode, string errorDescription, string designation)
        {
            Console.WriteLine("ExecutionStatus({0}, {1}, \"{2}\", {3})", status, errorCode, errorDescription, designation);
            Reported.Set();
        }
    }

    /// <summary>
    /// Usage: Example.exe layout.xml materialName...
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            CShakerDevice shaker = new CShakerDevice();
            IDvDeviceControl device = shaker;
            IDCCAResource resource = shaker;
            CPrintingCallback callback = new CPrintingCallback();
            // Held as an object so it can be passed by ref; the device reports each request made
            // with it to this callback.
            object parent = callback;
            IDvSetupCalibration setup = new CBaseSetupCalibration();
            IDvInstruction mix = new CBaseInstruction("Mix", "mix.ico", shaker.Designation);
            int step = 1;

            device.Startup(ref setup);
            device.Initialize();
            resource.StartOfRun("Run1", ref parent);
            // Consumes the StartOfRun report, which the tests show arrives before StartOfRun
            // returns; without this wait the event would stay set and the next wait would return
            // before the Mix result.
            callback.Reported.WaitOne();
            device.ExecuteInstruction(ref mix, ref step, ref parent);
            callback.Reported.WaitOne();
            resource.EndOfRun("Run1", ref parent);
            callback.Reported.WaitOne();

            IVVariablesPool layout = new VariablePool();
            IGPersistObject persist = new CXmlPersistObject(args[0]);
            // ReadValue returns null when the root has no VariableCount element, and short.Parse
            // then throws.
            short count = short.Parse(persist.ReadValue("VariableCount"));
            CBaseDeckElementController deck = new CBaseDeckElementController("Deck1");
            deck.LoadLayout(ref layout, ref persist, ref count);
            // Starts at 1 because the first argument is the layout file.
            for (int i = 1; i < args.Length; i++)
            {
                string name = args[i];
                // The tests expect -1 for a name the pool does not hold.
                Console.WriteLine("{0}: row {1}", name, deck.getLogicalPositionForMaterialInPool(ref layout, ref name));
            }
        }
    }
}
