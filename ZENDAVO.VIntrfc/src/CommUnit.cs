/*
 * Holds shared socket settings: a message terminator and its encoded bytes, the connection port,
 * the GB2312 text encoding and a per-connection receive state. GetHostIP looks up the local host's
 * addresses and returns one of the requested family.
 */
using System;
using System.Text;
using System.Net.Sockets;
using System.Net;

namespace ZENDAVO.VIntrfc
{
    public class CommUnit
    {
        #region 协议相关

        public static string EndStr = "YHEND";
        /// <summary>
        /// Encodes EndStr again on every read, so assigning a new EndStr also changes these bytes.
        /// </summary>
        public static byte[] EndBytes
        {
            get
            {
                return GetEncoding.GetBytes(EndStr);
            }
        }

        #endregion

        #region 套接字通讯相关
        public static int ConnPort = 6001;

        public static Encoding GetEncoding
        {
            get
            {
                return Encoding.GetEncoding("GB2312");
            }
        }

        // 获取本机的指定类型(ipv4或6)的最后一个IP地址
        static IPAddress GetHostIP(bool isIPV6)
        {
            // This address is returned unchanged when no address of the requested family exists,
            // or when the lookup throws and the catch logs the error.
            IPAddress hostip = IPAddress.Parse("192.168.1.101");
            try
            {
                string hostname = Dns.GetHostName();
                IPAddress[] ipa = Dns.GetHostAddresses(hostname);
                // Each match overwrites hostip, so the last address of that family wins; for
                // example, two IPv4 entries yield the second.
                foreach (IPAddress ipa0 in ipa)
                {
                    if (isIPV6)
                    {
                        if (ipa0.AddressFamily == AddressFamily.InterNetworkV6)
                        {
                            hostip = ipa0;
                        }
                    }
                    else
                    {
                        if (ipa0.AddressFamily == AddressFamily.InterNetwork)
                        {
                            hostip = ipa0;
                        }
                    }
                }
            }
            catch(Exception e)
            {
                DrameTia.Excp.WriterExcp(e);
            }
            return hostip;
        }

        // 用于服务端BeginReceive方法的虚参
        public struct ReceiveObject
        {
            const int BuffSize = 16;
            // 接收消息的BUFF的SIZE
            public Socket UserSocket;
            public byte[] Buff;
            // 接收消息的BUFF
            public byte[] DealBuff;
            // 处理消息的BUFF

            public ReceiveObject(Socket sckt)
            {
                UserSocket = sckt;
                // With 16 bytes, a single read into this buffer takes at most 16 bytes.
                Buff = new byte[BuffSize];
                DealBuff = new byte[0];
            }
        }
        #endregion
    }
}
