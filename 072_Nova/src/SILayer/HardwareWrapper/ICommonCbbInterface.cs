namespace Nova.SILayer.HardwareWrapper
{
    /// <summary>
    /// A driver chip that patches the CBB parameter block (04-BB800) of the receiving card and
    /// builds its bad-point register sets before they are sent.
    /// </summary>
    public interface ICommonCbbInterface
    {
        void IReplacecbbAddress(byte[] data, bool isSmartMode = false);

        void SetRegisterBadPoint(bool isSmartMode = false);
    }
}
