/*
 * Unit test that fetches the controller list from the shared UServerAPI instance and checks only
 * that the returned list is not null.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using SI.ControllerMode.XxController.UServer;
using System.Collections.Generic;

namespace SI.ControllerNetworkLayer.UServer
{
    [TestClass]
    public class UServerTest
    {
        [TestMethod]
        public void GetControllerListTest()
        {
            List<ControllerUServer> list = Singleton.NormalSingleton<UServerAPI>.Instance.GetControllerList();
            Assert.IsNotNull(list);
        }
    }
}
