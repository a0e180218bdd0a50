/*
 * Channel numbers by byte value; TipEarthResistanceResult uses All, which is zero, when the
 * channel text is not recognised.
 */
namespace FX973_DeviceCommunication.CodeDefinitions
{
    /// <summary>
    /// チャンネル番号
    /// </summary>
    public enum ChannelStatus
    {
        All =   0x00,
        CH1 =   0x01,
        CH2 =   0x02,
        CH3 =   0x03
    }
}
