// Stand-in for the maker's shared assembly MileVia.Shared.DCCInterfaces: only the members that the
// library, its example and its tests call.
namespace MileVia.Shared.DCCInterfaces
{
    public enum enumOperationalMode
    {
        DEVICE,
        SIMULATED
    }

    public enum enumDccStates
    {
        CREATED,
        STARTED_UP,
        INITIALIZED,
        CALIBRATED,
        EXECUTING,
        ERROR
    }

    /// <summary>
    /// The scheduler's side: a device reports the end of each request here.
    /// </summary>
    public interface ISciCallback
    {
        void ExecutionStatus(int status, int errorCode, string errorDescription, string designation);
    }

    public interface IDvResultData
    {
    }

    public interface IDvInstruction
    {
        string Designation { get; }
        string GraphicsName { get; }
    }

    public interface IDvInstructionGUI
    {
    }

    public interface IDvSetupCalibration
    {
    }

    public interface IDvSetupCalibrationGUI
    {
    }

    /// <summary>
    /// The calls a scheduler makes on a device.
    /// </summary>
    public interface IDvDeviceControl
    {
        void Startup(ref IDvSetupCalibration aSetupCalibration);
        void Initialize();
        IDvResultData ExecuteInstruction(ref IDvInstruction Instruction, ref int StepNumber, ref object myParent);
        void Shutdown();
    }

    public interface IDvDeviceControlGUI
    {
    }
}
