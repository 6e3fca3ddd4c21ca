namespace ZalnoRo
{
    /// <summary>
    /// 本地 WebSocket 服务配置
    /// </summary>
    public static class CallApiConfig
    {
        /// <summary>
        /// wss://127.0.0.1:8866/Echo
        /// </summary>
        public const int WebsocketPort = 8866;
    }
}
