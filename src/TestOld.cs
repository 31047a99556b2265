/*
 * Holds a single static method whose empty body does nothing.
 */
namespace DllExport
{
    public static class TestOld
    {
        public static void TestMethod()
        {

        }

    }
}
