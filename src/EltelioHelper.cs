using System.Linq;
using System.Net.NetworkInformation;

namespace ZalnoRo
{
    public static class EltelioHelper
    {
        /// <summary>
        /// 端口是否已被某个 TCP 监听占用
        /// </summary>
        public static bool IsPortOccupedFun(int port)
        {
            var listeners = IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners();
            return listeners.Any(p => p.Port == port);
        }
    }
}
