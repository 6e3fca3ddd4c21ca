/*
 * Tests whether a TCP port is free by trying to bind a listener to it on all interfaces.
 */
using System.Net;
using System.Net.Sockets;

namespace ZalnoRo
{
    public static class EltelioHelper
    {
        /// <summary>
        /// 端口是否已被某个 TCP 监听占用（尝试监听该端口，失败即为占用）
        /// </summary>
        public static bool IsPortOccupedFun(int port)
        {
            var listener = new TcpListener(IPAddress.Any, port);
            try
            {
                listener.Start();
                return false;
            }
            catch (SocketException)
            {
                return true;
            }
            finally
            {
                // Stop runs on both paths, so a free port is released again before the result is
                // returned.
                listener.Stop();
            }
        }
    }
}
