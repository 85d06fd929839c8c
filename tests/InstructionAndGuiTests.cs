/*
 * Tests small behaviors of instructions, setup data and the two GUI classes. It checks what an
 * instruction names, builds and compares, how racks follow from pods, and what the device panel
 * and instruction dialog describe once attached.
 */
using System.Windows.Forms;
using MileVia.iLinkPro.BaseDCC;
using MileVia.Shared.DCCInterfaces;
using MileVia.Shared.GeneralInterfaces;
using Xunit;

namespace MileVia.iLinkPro.BaseDCC.Tests
{
    public class InstructionAndGuiTests
    {
        [Fact]
        public void InstructionNamesItsDeviceStepsAndEquals()
        {
            CBaseInstruction mix = new CBaseInstruction("Mix", "mix.ico", "Shaker");
            Assert.Equal(new[] { "Shaker" }, mix.GetUsedDevices());
            int step = 3;
            // Designation plus step number: Mix and 3 give Mix3.
            Assert.Equal("Mix3", mix.GetStepDesignation(ref step));

            IDvInstruction sameOnOtherDevice = new CBaseInstruction("Mix", "mix.ico", "Stirrer");
            IDvInstruction otherIcon = new CBaseInstruction("Mix", "stir.ico", "Shaker");
            // Equality ignores the device but not the graphics name.
            Assert.True(mix.CompareTo(ref sameOnOtherDevice));
            Assert.False(mix.CompareTo(ref otherIcon));

            string renamed = "Stir";
            // The setter takes a ref, so the new name is held in a variable.
            mix.set_Designation(ref renamed);
            Assert.Equal("Stir", mix.Designation);
        }

        [Fact]
        public void SetupDataHasThreeRacksPerPod()
        {
            CBaseSetupCalibration setup = new CBaseSetupCalibration();
            setup.SetupNumberOfPods = 4;
            // Three racks per pod: 4 pods give 12.
            Assert.Equal(12, setup.SetupNumberOfRacks);
        }

        [Fact]
        public void DevicePanelDescribesItsAttachedDevice()
        {
            IDvDeviceControl device = new CBaseDeviceControl("Shaker");
            using (CBaseControlGUI panel = new CBaseControlGUI())
            {
                panel.AttachTo(ref device);
                Assert.Equal("Shaker", panel.DeviceDescription);
            }
        }

        [Fact]
        public void InstructionDialogDescribesItsInstructionAndShowsModeless()
        {
            IDvInstruction mix = new CBaseInstruction("Mix", "mix.ico", "Shaker");
            using (FBaseInstructionGUI dialog = new FBaseInstructionGUI())
            {
                dialog.AttachTo(ref mix);
                Assert.Equal("Mix", dialog.InstructionDescription);

                IWin32Window parent = null;
                // One past the modal style selects modeless display.
                short modeless = (short)(enumDialogTypeGUIStyles.EGNW_MODAL + 1);
                dialog.Show(ref parent, ref modeless);
                // Reaching this check with the dialog visible shows that Show returned without
                // waiting for the dialog to close.
                Assert.True(dialog.Visible);
                dialog.Hide();
                Assert.False(dialog.Visible);
            }
        }
    }
}
