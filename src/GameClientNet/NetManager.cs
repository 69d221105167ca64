// The game's TCP connection to the logic server: sends and receives whole framed messages.
// Frame (big-endian): uint16 size = 2 + body length, uint16 message id, body bytes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading.Tasks;
using Util;

namespace GameClientNet
{
    /// <summary>
    /// Single shared connection. Connect starts an asynchronous TCP connect, Send writes one frame
    /// at once, and Receive, which the caller polls, drains available bytes and cuts whole frames
    /// from them.
    /// </summary>
    public class NetManager
    {
        /// <summary>Bytes before the body: the size field and the message id.</summary>
        public const int HeadLength = 4;
        /// <summary>
        /// The size field counts the id too, so a body can be at most 65533 bytes.
        /// </summary>
        public const int MaxFrame = 65535;

        private static NetManager instance;
        private TcpClient client;
        private NetworkStream stream;
        private Task connectTask;
        /// <summary>
        /// Holds bytes received so far, including any trailing partial frame, between Receive
        /// calls.
        /// </summary>
        private readonly MemoryStream recv = new MemoryStream();
        private readonly byte[] readBuf = new byte[8192];

        public static NetManager GetInstance()
        {
            if (instance == null) instance = new NetManager();
            return instance;
        }

        /// <summary>True once the connection is made and until it is closed or lost.</summary>
        public bool Connected
        {
            // This only turns true after the asynchronous connect has finished without fault; a
            // lost connection is noticed in Receive or Send, which then call CloseNet.
            get { return client != null && connectTask != null && connectTask.IsCompleted && !connectTask.IsFaulted && client.Connected; }
        }

        /// <summary>True while a Connect is still under way.</summary>
        public bool Connecting
        {
            get { return connectTask != null && !connectTask.IsCompleted; }
        }

        /// <summary>Starts connecting to host:port; Connected turns true when it is done.</summary>
        public void Connect(string host, int port)
        {
            // Any earlier connection and its buffered bytes are dropped first.
            CloseNet();
            client = new TcpClient();
            client.NoDelay = true;
            connectTask = client.ConnectAsync(host, port);
        }

        public void CloseNet()
        {
            if (client != null)
            {
                try { client.Close(); } catch (Exception) { }
            }
            client = null;
            stream = null;
            connectTask = null;
            recv.SetLength(0);
        }

        private NetworkStream Stream()
        {
            // The stream is taken lazily once connected; until then Send returns false and Receive
            // returns an empty list.
            if (stream == null && Connected) stream = client.GetStream();
            return stream;
        }

        /// <summary>The frame bytes of one message.</summary>
        public static byte[] Pack(ushort msgId, ByteBuffer body)
        {
            int n = body == null ? 0 : body.Length;
            // A body of 65533 bytes gives size 65535 and fits; 65534 throws.
            if (n + 2 > MaxFrame) throw new ArgumentException("message too long: " + msgId);
            byte[] frame = new byte[HeadLength + n];
            // A 10-byte body with id 0x0102 gives the head 00 0C 01 02, followed by the body.
            frame[0] = (byte)((n + 2) >> 8); frame[1] = (byte)(n + 2);
            frame[2] = (byte)(msgId >> 8); frame[3] = (byte)msgId;
            if (n > 0) Buffer.BlockCopy(body.GetData(), 0, frame, HeadLength, n);
            return frame;
        }

        /// <summary>Writes one message to a stream (used by both ends).</summary>
        public static void WriteFrame(Stream s, ushort msgId, ByteBuffer body)
        {
            byte[] f = Pack(msgId, body);
            s.Write(f, 0, f.Length);
            s.Flush();
        }

        /// <summary>Reads one whole message from a stream, blocking; false at the end of the stream.</summary>
        public static bool ReadFrame(Stream s, out ushort msgId, out ByteBuffer body)
        {
            msgId = 0; body = null;
            byte[] head = new byte[HeadLength];
            if (!ReadFully(s, head, HeadLength)) return false;
            // The body length is size minus 2; a size below 2 gives an empty body.
            int size = (head[0] << 8) | head[1];
            msgId = (ushort)((head[2] << 8) | head[3]);
            byte[] b = new byte[Math.Max(size - 2, 0)];
            // Returns false if the stream ends partway through the body; msgId is already set by
            // then.
            if (!ReadFully(s, b, b.Length)) return false;
            body = new ByteBuffer(b, 0, b.Length);
            return true;
        }

        private static bool ReadFully(Stream s, byte[] b, int n)
        {
            int got = 0;
            while (got < n)
            {
                int r = s.Read(b, got, n - got);
                // A read of 0 means the stream has ended, so an incomplete buffer returns false.
                if (r <= 0) return false;
                got += r;
            }
            return true;
        }

        public bool Send(ushort msgId, ByteBuffer body)
        {
            NetworkStream s = Stream();
            if (s == null) return false;
            try
            {
                WriteFrame(s, msgId, body);
                return true;
            }
            catch (Exception e)
            {
                UnityEngine.Debug.Log("NetManager send " + msgId + ": " + e.Message);
                // Any write error drops the connection, so Connect has to be called again.
                CloseNet();
                return false;
            }
        }

        /// <summary>Takes the whole messages that have arrived, without blocking.</summary>
        public List<KeyValuePair<ushort, ByteBuffer>> Receive()
        {
            List<KeyValuePair<ushort, ByteBuffer>> list = new List<KeyValuePair<ushort, ByteBuffer>>();
            NetworkStream s = Stream();
            if (s == null) return list;
            bool lost = false;
            try
            {
                // Only bytes already available are read, so this loop does not block.
                while (client.Available > 0)
                {
                    int r = s.Read(readBuf, 0, Math.Min(readBuf.Length, client.Available));
                    if (r <= 0) break;
                    recv.Write(readBuf, 0, r);
                }
                // A socket that polls readable with nothing available has been closed by the peer;
                // frames already buffered are still parsed and returned before closing.
                lost = client.Client.Poll(0, SelectMode.SelectRead) && client.Available == 0;   // closed by the server
            }
            catch (Exception e)
            {
                UnityEngine.Debug.Log("NetManager receive: " + e.Message);
                lost = true;
            }
            // GetBuffer returns the internal array, which can be longer than Length, so parsing is
            // bounded by len.
            byte[] all = recv.GetBuffer();
            int len = (int)recv.Length, pos = 0;
            while (len - pos >= HeadLength)
            {
                int size = (all[pos] << 8) | all[pos + 1];
                // Buffered bytes 00 06 00 07 AA BB CC declare 2 + 6 = 8 bytes but only 7 exist, so
                // parsing stops and waits for more.
                if (len - pos < 2 + size) break;
                ushort id = (ushort)((all[pos + 2] << 8) | all[pos + 3]);
                list.Add(new KeyValuePair<ushort, ByteBuffer>(id, new ByteBuffer(all, pos + HeadLength, size - 2)));
                pos += 2 + size;
            }
            if (pos > 0)
            {
                // The leftover partial frame is moved to the start of recv so that the next bytes
                // read are appended after it.
                byte[] rest = new byte[len - pos];
                Buffer.BlockCopy(all, pos, rest, 0, rest.Length);
                recv.SetLength(0);
                recv.Write(rest, 0, rest.Length);
            }
            // CloseNet clears recv, so a partial frame still buffered at this point is discarded.
            if (lost) CloseNet();
            return list;
        }
    }
}
