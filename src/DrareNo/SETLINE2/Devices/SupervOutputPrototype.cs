namespace DrareNo.SETLINE2.Devices
{
    /// <summary>
    /// The chart of an analog output: the value it delivers, in its caliber's unit.
    /// </summary>
    public abstract class SupervOutputPrototype : SupervInputPrototype
    {
        public SupervOutputPrototype(ZENRETIX_AnalogOutput output)
            : base(output.OutputValueProperty)
        {
        }
    }
}
