using IGFXDEVLib;
using Xunit;

// The stand-in adapter is one static state: the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ServiceLibrary.Tests
{
    public class RotationTests
    {
        public RotationTests()
        {
            CUIDriverClass.DeviceData.Clear();
        }

        [Fact]
        public void SetRotationAngleThenGetRotationAngleGivesTheAngleBack()
        {
            CDevice display = new CDevice(Utils.CUIDEVICE_DFP1);

            Assert.True(CRotationInterface.SetRotationAngle(display, 90));

            Assert.Equal(90u, CRotationInterface.GetRotationAngle(display));
        }
    }
}
