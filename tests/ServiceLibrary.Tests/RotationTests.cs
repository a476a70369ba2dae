/*
 * Checks CRotationInterface against the static Adapter state by round-tripping values through its
 * setters and getters, or by putting a driver rotation record into Adapter and reading what the
 * interface reports. Every test starts from a reset Adapter, and all of them target the same DFP1
 * display.
 */
using Xunit;

// The stand-in adapter is one static state: the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ServiceLibrary.Tests
{
    public class RotationTests
    {
        /// <summary>
        /// xUnit builds a new class instance for every test, so this field and the constructor
        /// below run again before each one.
        /// </summary>
        private readonly CDevice display = new CDevice(Utils.CUIDEVICE_DFP1);

        public RotationTests()
        {
            // Clears whatever an earlier test put into Adapter; without it a record put by one
            // test would still be there in the next.
            Adapter.Reset();
        }

        [Fact]
        public void SetRotationAngleThenGetRotationAngleGivesTheAngleBack()
        {
            Assert.True(CRotationInterface.SetRotationAngle(display, 90));

            Assert.Equal(90u, CRotationInterface.GetRotationAngle(display));
        }

        [Fact]
        public void RotationIsSupportedWhereTheDriverReportsRotationCapabilities()
        {
            // After a reset no rotation record exists, so no support is reported. Once a record
            // with dwSupportedRotations 7 is put, support turns on and the capability comes back
            // as the same 7.
            Assert.False(CRotationInterface.IsSupported());

            Adapter.Put(Utils.Orientation, new Utils.CUIROTATION() { dwSupportedRotations = 7 });

            Assert.True(CRotationInterface.IsSupported());
            Assert.Equal(7u, CRotationInterface.GetRotationCapability(display));
        }

        [Fact]
        public void SetRotationEnableThenGetRotationEnableGivesTheStateBack()
        {
            Assert.True(CRotationInterface.SetRotationEnable(display, true));
            Assert.True(CRotationInterface.GetRotationEnable(display));

            Assert.True(CRotationInterface.SetRotationEnable(display, false));
            Assert.False(CRotationInterface.GetRotationEnable(display));
        }

        [Fact]
        public void DDCRotationSettingsGiveTheDriversSupportAndTheAnglesSet()
        {
            // The test expects dwIsDDCRotationSupported 1 to read back as bIsDDCRotationSupported
            // true, and dwPrimaryRotationCaps 5 to be copied into u32PrimaryRotationCaps.
            Adapter.Put(Utils.DDCIndependentRotation, new Utils.CUI_DDCROTATION_OPTIONS() { dwIsDDCRotationSupported = 1, dwPrimaryRotationCaps = 5 });
            CRotationInterface.CDDCRotationOptions options = new CRotationInterface.CDDCRotationOptions();

            Assert.True(CRotationInterface.GetDDCRotationSettings(ref options));
            Assert.True(options.bIsDDCRotationSupported);
            Assert.Equal(5u, options.u32PrimaryRotationCaps);

            options.Views.Devices[0].U32DeviceID = Utils.CUIDEVICE_LFP1;
            options.PrimaryRotationAngle = 180;
            options.SecondaryRotationAngle = 90;
            Assert.True(CRotationInterface.SetDDCRotationSettings(options));
            // The angles are read into a newly built object, so 180 and 90 can only come back
            // through what SetDDCRotationSettings stored.
            CRotationInterface.CDDCRotationOptions read = new CRotationInterface.CDDCRotationOptions();
            CRotationInterface.GetDDCRotationSettings(ref read);

            Assert.Equal(new uint[] { 180, 90 }, new[] { read.PrimaryRotationAngle, read.SecondaryRotationAngle });
        }
    }
}
