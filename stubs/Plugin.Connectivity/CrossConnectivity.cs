// Plain stand-in for Plugin.Connectivity: the phone's network state, connected unless switched off.
namespace Plugin.Connectivity
{
    public class CrossConnectivity
    {
        public static CrossConnectivity Current { get; } = new CrossConnectivity();
        /// <summary>
        /// Settable here; in Plugin.Connectivity it is read-only and reports the device's network.
        /// </summary>
        public bool IsConnected { get; set; } = true;
    }
}
