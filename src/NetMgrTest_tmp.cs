public class NetMgrTest { public static NetMgrTest Instance() { return null; } public void CreateTestServer() { } public void Colse() { } }
