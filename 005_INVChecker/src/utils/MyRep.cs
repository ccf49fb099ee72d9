/*
 * Shape of the service's JSON reply; only success and msg get printed.
 */
namespace INVChecker.utils
{
    public class MyRep
    {
        public bool success { get; set; }
        public string msg { get; set; }
        public string code { get; set; }
    }
}
