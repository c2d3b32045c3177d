/*
 * Runs a TCP server that accepts clients on CommUnit.ConnPort, cuts each client's incoming byte
 * stream into messages at CommUnit.EndStr, and broadcasts outgoing frames to every connected
 * client. A dedicated thread blocks in AcceptSocket, adds each socket to FClientList, raises
 * OnClientConn and starts an asynchronous receive chain whose callback re-arms itself after each
 * read. Frames built by the Send_ methods or passed to Enqueue go into a synchronized queue, and a
 * 10 ms timer takes one frame per tick and sends it to all clients. FClientList is reached from
 * the accept thread, socket callbacks and timer callbacks, so adding, removing in CloseClient and
 * the broadcast walk all lock it. Dispose stops the timer, the listener and the accept thread,
 * then closes every client.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Net.Sockets;
using System.Threading;
using System.Net;
using ZENDAVO.VIntrfc;
using ZENDAVO.DrameTia;
using System.Timers;

namespace ZENDAVO.VServer
{
    /// <summary>
    /// Work runs on the accept thread, on socket completion callbacks and on timer callbacks, and
    /// all of them reach FClientList.
    /// </summary>
    public class Server : IDisposable
    {
        // Socket侦听对象  
        private TcpListener FTcpListen = null;
        // 侦听线程
        private Thread FListenThrd = null;
        // 侦听一直开启
        private bool FListened = true;

        #region 定义服务器接收的客户端的结构体
        /// <summary>
        /// 定义用户的连接数据对象,socket对象  
        /// </summary>
        public struct ClientObject
        {
            /// <summary>
            /// 用于与客户端通讯的 Socket
            /// </summary>
            public Socket UserSocket;

            /// <summary>
            /// 构造函数
            /// </summary>
            /// <param name="sckt"></param>
            public ClientObject(Socket sckt)
            {
                // Wraps only the accepted socket, so two instances holding the same Socket are
                // interchangeable.
                UserSocket = sckt;
            }

            /// <summary>
            /// Two entries match only when they reference the same Socket instance, so a match is
            /// by identity and not by remote address.
            /// </summary>
            public bool Equals(ClientObject info)
            {
                if (info.UserSocket != UserSocket)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// 定义连接客户的集合，用于管理客户端  
        /// </summary>
        private List<ClientObject> FClientList = new List<ClientObject>();
        #endregion

        // 声明 定义服务器向客户端发送的数据
        private struct SendObject
        {
            /// <summary>
            /// Holds Enqueue's private copy of one complete frame, from function code through end
            /// marker.
            /// </summary>
            public byte[] BuffBytes;
        }
        // 创建发送队列（调用方线程入队，发送定时器线程出队）
        private Queue FSendQueue = Queue.Synchronized(new Queue(20, 2));
        // 创建 每隔10毫秒发送队列 的 定时器
        System.Timers.Timer tmrSend = new System.Timers.Timer(10);        
       
        /// <summary>
        /// 构造函数
        /// </summary>
        public Server(bool isIPV6)
        {
            // Exceptions are logged rather than rethrown, so a caller gets an instance even when
            // the port cannot be bound.
            try
            {
                //开启发送定时器  
                StartSendQueue();

                // The flag only chooses which wildcard address the listener binds; the port comes
                // from CommUnit in both cases.
                if (isIPV6)
                {
                    FTcpListen = new TcpListener(IPAddress.IPv6Any, CommUnit.ConnPort);
                }
                else
                {
                    FTcpListen = new TcpListener(IPAddress.Any, CommUnit.ConnPort);
                }
                // Allows up to 20 pending connections to wait in the backlog until the accept
                // thread picks them up.
                FTcpListen.Start(20);
                // AcceptSocket blocks, so accepting runs on its own thread and the constructor
                // returns without waiting for clients.
                FListenThrd = new Thread(new ThreadStart(this.AcceptCallBack));
                FListenThrd.Start();//启动线程 
            }
            catch (Exception Excp)
            {
                DrameTia.Excp.WriterExcp(Excp);
            }
        }

        /// <summary>
        /// 接收客户端连接 
        /// </summary>
        private void AcceptCallBack()
        {
            // Any exception, including the one AcceptSocket throws once Dispose stops the
            // listener, ends the loop and the thread; no further clients are accepted after that.
            try
            {
                // Only Dispose clears FListened, and the flag is re-checked only after each
                // accepted connection because AcceptSocket blocks in between.
                while (FListened)
                {
                    // 接收客户端连接
                    Socket sckt = FTcpListen.AcceptSocket();
                    // 定义用户连接
                    ClientObject objInfo = new ClientObject(sckt);
                    // 判断是否已存在
                    if (FClientList.Contains(objInfo) && SocketConned(sckt) == false)
                    {
                        // Closes the socket only when the same instance is already listed and the
                        // probe reports it unusable.
                        CloseClient(sckt);
                    }
                    // 将该用户加入用户连接列表（接收回调与发送定时器在其他线程读写该列表）
                    lock (FClientList) FClientList.Add(objInfo);
                    // The handler sees the client after it is listed, so a frame queued from the
                    // handler will reach it; receiving starts only after the handler returns.
                    SetOnClientConn(sckt);
                    // 开始接收数据
                    ReRecvData(sckt);
                }
            }
            catch (Exception ee)
            {
                // The message is read into a local and nothing is logged; the thread simply exits.
                string strMsg = ee.Message.ToString();
            }
        }

        #region 检测连接是否正常
        /// <summary>
        /// 检测连接是否正常
        /// </summary>
        /// <param name="UserSckt"></param>
        /// <returns></returns>
        private bool SocketConned(Socket UserSckt)
        {
            // Starts false so that an exception from Poll, for example on a closed socket, also
            // reports not connected.
            bool ss = false;
            // The result is true only when both the write poll and the read poll return true, each
            // waiting up to 10 microseconds.
            try
            {
                // 若该用户可发送数据
                if (UserSckt.Poll(10, SelectMode.SelectWrite) == false)
                {
                    ss = false;
                }
                else if (UserSckt.Poll(10, SelectMode.SelectRead) == false)
                {
                    ss = false;
                }
                else
                {
                    ss = true;
                }
            }
            catch (Exception ee)
            {
                DrameTia.Excp.WriterExcp(ee);
            }

            return ss;
        }
        #endregion

        #region 接收数据
        /// <summary>
        /// 接收数据回拨函数
        /// </summary>
        /// <param name="ar"></param>
        private void RecvCallback(IAsyncResult ar)
        {
            // The outer try logs anything that escapes the per-read handling below.
            try
            {
                // 1. 还原接收状态的参数, 同时获得发数据的客户端Socket对象
                CommUnit.ReceiveObject recvObj = (CommUnit.ReceiveObject)ar.AsyncState;
                // AsyncState is the ReceiveObject handed to BeginReceive, so the same buffers and
                // the leftover DealBuff travel from one read to the next.
                Socket UserSocket = recvObj.UserSocket;

                // 2. 客户端非正常退出判断，开始
                int nRead = 0;
                // A zero byte count from EndReceive marks an orderly close by the peer and is
                // checked after the inner try.
                bool flg = false;
                // Each read appends the new bytes to DealBuff, then the whole buffer is decoded
                // and cut at the first CommUnit.EndStr again and again; each cut raises
                // OnRecevieData with the text before the marker, and whatever follows is
                // re-encoded into DealBuff. For example, a decoded buffer of "AB" + EndStr + "C"
                // yields one event with "AB" and leaves the bytes of "C" for the next read, which
                // is how a message split across reads is joined. The next receive is armed only
                // after all complete messages are handled.
                try
                {
                    // 2.1 非正常退出,在这里会捕捉到Exception,并进行处理
                    nRead = UserSocket.EndReceive(ar);

                    // 2.2 如果读取到数据  
                    if (nRead > 0)
                    {
                        // 2.2.1 读入未处理（剩余的）缓存区 + 接收到的缓存区的大小 
                        byte[] tmpBuff = new byte[recvObj.DealBuff.Length + nRead];
                        // 2.2.2 将剩余未处理拷贝到新的缓存区的前面  
                        recvObj.DealBuff.CopyTo(tmpBuff, 0);
                        // 2.2.3 将这次从客户端接受到的数据拷贝到新的缓存区后面  
                        Buffer.BlockCopy(recvObj.Buff, 0, tmpBuff, recvObj.DealBuff.Length, nRead);
                        // 2.2.4 将完整的缓存区赋值给老的引用  
                        recvObj.DealBuff = tmpBuff;

                        // 2.2.5 开始处理接收到的未处理的（剩余的）+ 从客户端读取的一波数据   
                        // 取出通信结束符  
                        while (CommUnit.GetEncoding.GetString(recvObj.DealBuff).Contains(CommUnit.EndStr))
                        {
                            // 查找通信结束符  
                            string xx = CommUnit.GetEncoding.GetString(recvObj.DealBuff);
                            // 2.2.6 查找定义的指令结束符   
                            int nIndexEnd = xx.IndexOf(CommUnit.EndStr);
                            // 2.2.7 成功读到一次通信数据  
                            string BuffStr = xx.Substring(0, nIndexEnd + CommUnit.EndStr.Length);
                            // 已读取掉通信数据  
                            if (xx.Length == nIndexEnd + CommUnit.EndStr.Length)
                            {
                                // 2.2.8 如果从客户端读到的缓存区中的所有数据都已读完， 清空未处理的（剩余的）数据缓存区  
                                recvObj.DealBuff = new byte[0];
                            }
                            else
                            {
                                // 2.2.9 如果从客户端读到的缓存区中的还有其他数据，将读取出来的数据放入未处理的（剩余的）数据缓存区   
                                recvObj.DealBuff = CommUnit.GetEncoding.GetBytes(xx.Substring(nIndexEnd + CommUnit.EndStr.Length));
                            }
                            // 2.2.10 处理从客户端读到的字符串   
                            SetRecevieDataEventHandler(recvObj.UserSocket, BuffStr.Substring(0, nIndexEnd));
                        }

                        // 2.2.11 处理完成后，继续接收下一波数据
                        ContiueRecvData(recvObj);
                    }
                }
                catch (Exception ee)
                {
                    // An exception here, such as EndReceive failing after the peer drops, closes
                    // the client and returns without arming another receive, which ends this
                    // client's chain.
                    string strErr = ee.Message.ToString();
                    // 如果这里出现异常了，肯定客户端退出了, 关闭客户端  
                    CloseClient(UserSocket);
                    flg = true;
                    return;
                }
                // 客户端正常关闭, 该客户端遵从规则退出，关闭客户端  
                if (nRead == 0 && flg == false)
                {
                    // *** 客户端已经关闭 ***  
                    CloseClient(UserSocket);
                }
                // 客户端非正常退出判断，结束 
            }
            catch (Exception ee)
            {
                DrameTia.Excp.WriterExcp(ee);
            }
        }

        /// <summary>
        /// 开始从客户端接收数据
        /// </summary>
        /// <param name="UserSocket"></param>
        private void ReRecvData(Socket UserSocket)
        {
            // Creates fresh receive state for each new client, so its DealBuff starts empty; later
            // reads reuse this object through ContiueRecvData.
            try
            {
                //创建并初始化一个新对象，包装一个对方Socket对象  
                CommUnit.ReceiveObject recvObj = new CommUnit.ReceiveObject(UserSocket);
                // 应用程序开始从远程主机接收数据  
                recvObj.UserSocket.BeginReceive(recvObj.Buff, 0, recvObj.Buff.Length, SocketFlags.None, new AsyncCallback(this.RecvCallback), recvObj);
            }
            catch (Exception ee)
            {
                DrameTia.Excp.WriterExcp(ee);
                // If the first receive cannot be armed, the client is removed at once, since
                // nothing else would ever read from it.
                CloseClient(UserSocket);
            }
        }

        /// <summary>
        /// 继续从客户端接收数据。（当该次执行读缓存后，继续读数据的时候。）
        /// </summary>
        /// <param name="UserInfo"></param>
        private void ContiueRecvData(CommUnit.ReceiveObject UserInfo)
        {
            // Reuses the same ReceiveObject so leftover partial-message bytes in DealBuff carry
            // over to the next read.
            try
            {
                // 应用程序开始从远程主机接收数据  
                UserInfo.UserSocket.BeginReceive(UserInfo.Buff, 0, UserInfo.Buff.Length, SocketFlags.None, new AsyncCallback(this.RecvCallback), UserInfo);
            }
            catch (Exception ee)
            {
                DrameTia.Excp.WriterExcp(ee);
                // A receive that cannot be re-armed drops the client, just as a failed first
                // receive does.
                CloseClient(UserInfo.UserSocket);
            }
        }

        #endregion

        /// <summary>
        /// 关闭连接对象
        /// </summary>
        /// <param name="Client"></param>
        private void CloseClient(Socket Client)
        {
            // Calling this for a socket that is no longer listed does nothing, so several failure
            // paths can reach the same client without closing it twice.
            try
            {
                // The lock is reentrant for the same thread, which matters because Send calls this
                // while it already holds the lock.
                lock (FClientList)
                {
                    int nCount = FClientList.Count;
                    // Walks backward so that removing index i does not shift the entries still to
                    // be visited.
                    for (int i = nCount - 1; i >= 0; i--)
                    {
                        ClientObject info = FClientList[i];
                        // Matches by Socket instance; the socket is closed first and its entry
                        // removed right after, both under the lock.
                        if (info.UserSocket.Equals(Client))
                        {
                            // 关闭连接
                            Client.Close();
                            // 列表中除去该用户对象
                            FClientList.Remove(info);
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                DrameTia.Excp.WriterExcp(ee);
            }
        }

        #region 释放资源内存空间

        /// <summary>
        /// 防止自动调用GC. Dispose 释放资源的方法  
        /// </summary>
        ~Server()
        {
            // The finalizer passes false, which skips all cleanup and only marks the object
            // disposed.
            Dispose(false);
        }

        /// <summary> 
        /// 释放资源 
        /// </summary> 
        public void Dispose()
        {
            try
            {
                Dispose(true);
                // After a full Dispose the finalizer is suppressed, so it will not run later.
                GC.SuppressFinalize(this);
            }
            catch (Exception ee)
            {
                DrameTia.Excp.WriterExcp(ee);
            }
        }

        // 是否已经被释放 
        private bool disposed = false;

        /// <summary> 
        /// 释放时执行的方法 
        /// </summary> 
        /// <param name="disposing"></param> 
        private void Dispose(bool disposing)
        {
            try
            {
                // Calls after the first one do nothing.
                if (!this.disposed)
                {
                    if (disposing)
                    {
                        // 在这释放托管和非托管资源
                        // 清空发送队列
                        FSendQueue.Clear();
                        //  关闭定时器
                        CloseTimer(this);

                        // 结束Listen侦听线程   
                        FListened = false;
                        // Gives the accept loop a moment after FListened is cleared; because
                        // AcceptSocket blocks, it is the listener Stop below that actually wakes
                        // it.
                        Thread.Sleep(100);

                        // 关闭侦听对象 
                        FTcpListen.Stop();
                        FListenThrd.Abort();
                        // 关闭所有已连接的用户
                        foreach (ClientObject info in FClientList)
                        {
                            // Closing each socket also ends its pending receive chain, because
                            // that callback's EndReceive then fails.
                            info.UserSocket.Close();
                        }
                        // 清空列表
                        FClientList.Clear();
                    }
                }
                // 调用了Dispose以后，系统可以按照托管代码的方式回收内存，非托管代码依然需要我们自己释放  
                // 表示已经释放  
                this.disposed = true;
            }
            catch (Exception ee)
            {
                DrameTia.Excp.WriterExcp(ee);
            }
        }
        #endregion


        #region 接收数据 
        /// <summary>
        /// 接收数据委托，从客户端发送到服务器端
        /// 用户的Socket，和从客户端获取的数据  
        /// </summary>
        public delegate void RecevieDataEventHandler(Socket UserSocket, byte[] buff);

        /// <summary>
        /// 接收数据事件,从客户端发送到服务器端
        /// </summary>
        public event RecevieDataEventHandler OnRecevieData;

        /// <summary>
        /// 触发接收数据事件
        /// </summary>
        /// <param name="UserSocket"></param>
        /// <param name="BuffStr"></param>
        private void SetRecevieDataEventHandler(Socket UserSocket, string BuffStr)
        {
            // Handler exceptions are logged here and not passed back, so a failing subscriber does
            // not stop the callback from handling the next message.
            try
            {
                if (OnRecevieData != null)
                {
                    // Re-encodes the message text with the same CommUnit encoding used to decode
                    // it, so subscribers get bytes without the end marker.
                    byte[] buff = CommUnit.GetEncoding.GetBytes(BuffStr);
                    OnRecevieData(UserSocket, buff);
                }
            }
            catch (Exception ee)
            {
                DrameTia.Excp.WriterExcp(ee);
            }
        }
        #endregion


        #region 给客户端发送数据的一些方法
        /// <summary>
        /// 关闭定时器
        /// </summary>
        /// <param name="obj"></param>
        private void CloseTimer(object obj)
        {
            try
            {
                // Finds timers by reflection over the non-public instance fields of the given
                // object, which includes tmrSend when called with this.
                System.Type type = obj.GetType();
                System.Reflection.FieldInfo[] fieldinfo = type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                foreach (System.Reflection.FieldInfo info in fieldinfo)
                {
                    if (info.FieldType == typeof(System.Timers.Timer))
                    {
                        System.Timers.Timer timer = info.GetValue(obj) as System.Timers.Timer;
                        // Only running timers are stopped and disposed; a timer that is already
                        // stopped is left untouched.
                        if (timer != null && timer.Enabled)
                        {
                            timer.Stop();
                            timer.Dispose();
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                DrameTia.Excp.WriterExcp(ee);
            }
        }

        /// <summary>
        /// Raised on the accept thread for each accepted socket, before that socket's first receive
        /// is armed.
        /// </summary>
        public delegate void ClientConnEventHandler(Socket UserSocket);
        public event ClientConnEventHandler OnClientConn;
        private void SetOnClientConn(Socket UserSocket)
        {
            try
            {
                if (OnClientConn != null)
                {
                    // A handler exception is caught below, so it cannot end the accept loop.
                    OnClientConn(UserSocket);
                }
            }
            catch (Exception ee)
            {
                DrameTia.Excp.WriterExcp(ee);
            }
        }

        /// <summary>
        /// 发送数据给所有客户端
        /// </summary>
        private void Send(byte[] buff)
        {
            // Broadcasts one frame to every listed client while holding the list lock, so no
            // client is added or removed during the walk.
            try
            {
                // 接收回调会在其他线程移除客户端，遍历期间锁住列表
                lock (FClientList)
                {
                    int nCount = FClientList.Count;
                    if (nCount > 0)
                    {
                        // The backward walk stays valid when CloseClient removes the current entry
                        // from inside the same lock.
                        for (int i = nCount - 1; i >= 0; i--)
                        {
                            // A client that is not writable within 10 microseconds is dropped
                            // rather than waited on, so one stalled client does not hold up the
                            // broadcast.
                            ClientObject info = FClientList[i];
                            // 若该用户可发送数据
                            if (info.UserSocket.Poll(10, SelectMode.SelectWrite))
                            {
                                // BeginSend returns immediately; completion and any send error are
                                // handled in SendCallBack.
                                TrySend(info, buff);
                            }
                            else
                            {
                                CloseClient(info.UserSocket);
                            }
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                DrameTia.Excp.WriterExcp(ee);
            }
        }

        /// <summary>
        /// 向某个客户端发送数据
        /// </summary>
        /// <param name="User"></param>
        private void TrySend(ClientObject User, byte[] buff)
        {
            try
            {
                // Passes the ClientObject as state so the callback knows which socket to finish or
                // close.
                User.UserSocket.BeginSend(buff, 0, buff.Length, SocketFlags.None, new AsyncCallback(this.SendCallBack), User);
            }
            catch (Exception ee)
            {
                DrameTia.Excp.WriterExcp(ee);
                CloseClient(User.UserSocket);
            }
        }

        /// <summary>
        /// 发送数据回调函数
        /// </summary>
        /// <param name="ar"></param>
        private void SendCallBack(IAsyncResult ar)
        {
            try
            {
                // Unpacks the client that TrySend gave to BeginSend.
                ClientObject informaiton = ((ClientObject)ar.AsyncState);
                try
                {
                    // 完成发送
                    informaiton.UserSocket.EndSend(ar);
                }
                catch (Exception ee)
                {
                    DrameTia.Excp.WriterExcp(ee);
                    // A failed send drops the client, the same way a failed receive does.
                    CloseClient(informaiton.UserSocket);
                }
            }
            catch (Exception ee)
            {
                DrameTia.Excp.WriterExcp(ee);
            }
        }
        #endregion


        #region 给客户端发送数据， 服务器的外部调用接口

        // 合并数组
        public byte[] MergeBuff(byte[] sourBuff, byte[] newBuff)
        {
            // When sourBuff is null the result is newBuff itself, not a copy.
            if (sourBuff == null)
            {
                return newBuff;
            }
            // Example: merging {1,2} with {3} gives the 3-byte array {1,2,3}.
            byte[] tmpBuff = new byte[sourBuff.Length + newBuff.Length];
            Buffer.BlockCopy(sourBuff, 0, tmpBuff, 0, sourBuff.Length);
            Buffer.BlockCopy(newBuff, 0, tmpBuff, sourBuff.Length, newBuff.Length);
            return tmpBuff;
        }
        public byte[] MergeBuff(byte[] First_Buff, byte Second_Byte)
        {
            // Wraps the single byte so the array overload does the copying; a null first array
            // yields just that one byte.
            byte[] Second_Buff = new byte[1] { Second_Byte };
            if (First_Buff == null)
            {
                return Second_Buff;
            }
            return MergeBuff(First_Buff, Second_Buff);
        }
        public byte[] MergeBuff(byte First_Byte, byte[] Second_Buff)
        {
            // Mirrors the previous overload with the single byte placed first; a null second array
            // yields just that byte.
            byte[] First_Buff = new byte[1] { First_Byte };
            if (Second_Buff == null)
            {
                return First_Buff;
            }
            return MergeBuff(First_Buff, Second_Buff);
        }
        public byte[] MergeBuff(byte First_Byte, byte Second_Byte)
        {
            // Two single bytes need no copying, so the array is built directly.
            byte[] Mer_Buff = new byte[2] { First_Byte, Second_Byte };
            return Mer_Buff;
        }

        /// <summary>
        /// 给护士站发送呼叫床位信息
        /// </summary>
        /// <param name="BedNo"></param>
        public void Send_BedCall(string BedNo)
        {
            // Frame layout is function code 0x00, then BedNo encoded with CommUnit.GetEncoding,
            // then CommUnit.EndBytes; a name of 2 encoded bytes and an end marker of n bytes give
            // 3 + n bytes. The frame is only queued and goes out on a later timer tick.
            try
            {
                // 1、发送功能代码
                byte[] Buff = MergeBuff(0x00, CommUnit.GetEncoding.GetBytes(BedNo));
                // 2、发送结束符
                Buff = MergeBuff(Buff, CommUnit.EndBytes);
                // 3、Enqueue
                Enqueue(Buff);
            }
            catch (Exception ee)
            {
                DrameTia.Excp.WriterExcp(ee);
            }
        }

        /// <summary>
        /// 给护士站发送清除呼叫床位信息
        /// </summary>
        /// <param name="BedNo"></param>
        public void Send_BedClear(string BedNo)
        {
            // Same layout as Send_BedCall, with function code 0x01.
            try
            {
                // 1、发送功能代码
                byte[] Buff = MergeBuff(0x01, CommUnit.GetEncoding.GetBytes(BedNo));
                // 2、发送结束符
                Buff = MergeBuff(Buff, CommUnit.EndBytes);
                // 3、Enqueue
                Enqueue(Buff);
            }
            catch (Exception ee)
            {
                DrameTia.Excp.WriterExcp(ee);
            }
        }

        /// <summary>
        /// 给护士站发送卫生间呼叫信息
        /// </summary>
        /// <param name="RoomName"></param>
        public void Send_ToiletCall(string RoomName)
        {
            // Same layout as Send_BedCall, with function code 0x02 and the room name as payload.
            try
            {
                // 1、发送功能代码
                byte[] Buff = MergeBuff(0x02, CommUnit.GetEncoding.GetBytes(RoomName));
                // 2、发送结束符
                Buff = MergeBuff(Buff, CommUnit.EndBytes);
                // 3、Enqueue
                Enqueue(Buff);
            }
            catch (Exception ee)
            {
                DrameTia.Excp.WriterExcp(ee);
            }
        }

        /// <summary>
        /// 给护士站发送清除卫生间呼叫信息
        /// </summary>
        /// <param name="RoomName"></param>
        public void Send_ToiletClear(string RoomName)
        {
            // Same layout as Send_ToiletCall, with function code 0x03.
            try
            {
                // 1、发送功能代码
                byte[] Buff = MergeBuff(0x03, CommUnit.GetEncoding.GetBytes(RoomName));
                // 2、发送结束符
                Buff = MergeBuff(Buff, CommUnit.EndBytes);
                // 3、Enqueue
                Enqueue(Buff);
            }
            catch (Exception ee)
            {
                DrameTia.Excp.WriterExcp(ee);
            }
        }

        /// <summary>
        /// 清除所有呼叫
        /// </summary>
        public void Send_AllClear()
        {
            // Function code 0x06 is followed directly by the end marker; this frame carries no
            // name payload.
            try
            {
                // 1、发送功能代码
                byte[] Buff = MergeBuff(0x06, CommUnit.EndBytes);
                // 3、Enqueue
                Enqueue(Buff);
            }
            catch (Exception ee)
            {
                DrameTia.Excp.WriterExcp(ee);
            }
        }
        #endregion


        #region 发送队列管理
        /// <summary>
        /// 发送队列
        /// </summary>
        /// <param name="BuffBytes"></param>
        public void Enqueue(byte[] BuffBytes)
        {
            try
            {
                SendObject sendObj;
                // Clones the array so later changes by the caller do not alter the queued frame.
                sendObj.BuffBytes = (byte[])BuffBytes.Clone();
                // The queue is a synchronized wrapper, so callers on any thread can enqueue while
                // the timer dequeues.
                FSendQueue.Enqueue(sendObj);
            }
            catch (Exception ee)
            {
                DrameTia.Excp.WriterExcp(ee);
            }
        }

        /// <summary>
        /// Called from the constructor before the listener starts, so the timer is already ticking
        /// when the first client arrives.
        /// </summary>
        private void StartSendQueue()
        {
            try
            {
                tmrSend.Elapsed += new System.Timers.ElapsedEventHandler(tmrSend_Elapsed);
                tmrSend.Start();
            }
            catch (Exception ee)
            {
                DrameTia.Excp.WriterExcp(ee);
            }
        }

        /// <summary>
        /// Stops the timer while it works and restarts it afterwards, so later ticks do not pile up
        /// behind a slow broadcast and frames leave in queue order.
        /// </summary>
        private void tmrSend_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                try
                {
                    (sender as System.Timers.Timer).Stop();
                    // 发送队列  
                    if (FSendQueue.Count > 0)
                    {
                        // Only one frame is taken per tick, so N queued frames need at least N
                        // ticks, about N × 10 ms, to drain; when no client is listed, the frame is
                        // dequeued and dropped.
                        SendObject sendObj = (SendObject)FSendQueue.Dequeue();
                        Send(sendObj.BuffBytes);
                    }
                }
                catch (Exception ee)
                {
                    // An error in one broadcast is logged and the timer is still restarted below,
                    // so later frames keep flowing.
                    DrameTia.Excp.WriterExcp(ee);
                }
                (sender as System.Timers.Timer).Start();
            }
            catch (Exception ee)
            {
                DrameTia.Excp.WriterExcp(ee);
            }
        }

        #endregion
    }
}
