namespace DrareNo.SETLINE2.Devices
{
    /// <summary>
    /// The settings panel of a TELIS display.
    /// </summary>
    public class TelisHmiPanel : ConfigurationPanel
    {
        public TelisHmiPanel(ZENRETIX_TELIS_Hmi hmi)
        {
        }
    }
}
