namespace FG101B_CommandDataManager.Interface
{
    /// <summary>
    /// Parse timeout for received data, given in milliseconds.
    /// </summary>
    public interface ITimeoutSettings
    {
        /// <summary>
        /// 解析タイムアウト. ミリ秒
        /// </summary>
        int ParseTimeout { get; set; }
    }
}
