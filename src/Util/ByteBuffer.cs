// The game's message body buffer: big-endian numbers, strings as an int16 byte length + UTF-8 bytes.
using System;
using System.Text;

namespace Util
{
    /// <summary>
    /// One buffer serves both writing and reading, and they share a single position, current, so
    /// call Reset after writing and before reading. length marks the end of valid data.
    /// </summary>
    public class ByteBuffer
    {
        private byte[] data;
        private int length;   // bytes written
        private int current;  // read/write position

        public ByteBuffer() : this(64) { }

        public ByteBuffer(int capacity)
        {
            // Capacity is at least 16 bytes and grows on demand in Ensure.
            data = new byte[Math.Max(capacity, 16)];
        }

        /// <summary>A buffer to read the given bytes from.</summary>
        public ByteBuffer(byte[] bytes, int offset, int count)
        {
            // The source bytes are copied into a new array, and reading starts at position 0.
            data = new byte[Math.Max(count, 16)];
            Buffer.BlockCopy(bytes, offset, data, 0, count);
            length = count;
        }

        public byte[] GetData() { return data; }
        public int Length { get { return length; } }
        public ushort GetCurrent() { return (ushort)current; }
        /// <summary>
        /// Moving the position backwards also cuts length down to it, so later reads stop there.
        /// Moving it forwards leaves length unchanged.
        /// </summary>
        public void SetCurrent(ushort pos) { current = pos; if (length > current) length = current; }
        /// <summary>Back to the start, to read what was written.</summary>
        public void Reset() { current = 0; }
        public int Remaining { get { return length - current; } }

        /// <summary>The written bytes.</summary>
        public byte[] ToArray()
        {
            byte[] r = new byte[length];
            Buffer.BlockCopy(data, 0, r, 0, length);
            return r;
        }

        private void Ensure(int n)
        {
            if (current + n > data.Length)
            {
                // Grows to double the size, or to exactly what is needed if that is larger. Only
                // the first length bytes are carried over.
                byte[] d = new byte[Math.Max(data.Length * 2, current + n)];
                Buffer.BlockCopy(data, 0, d, 0, length);
                data = d;
            }
        }

        private void Put(ulong v, int n)
        {
            Ensure(n);
            // Stores the low n bytes most significant first, so 0x01020304 with n = 4 is stored as
            // 01 02 03 04.
            for (int i = n - 1; i >= 0; i--) { data[current + i] = (byte)v; v >>= 8; }
            current += n;
            if (current > length) length = current;
        }

        private bool Get(int n, out ulong v)
        {
            v = 0;
            // A short read moves the position to the end, so every later read also fails instead
            // of reading misaligned data.
            if (current + n > length) { current = length; return false; }
            for (int i = 0; i < n; i++) v = (v << 8) | data[current + i];
            current += n;
            return true;
        }

        public void WriteByte(byte v) { Put(v, 1); }
        /// <summary>
        /// Signed values are written as their two's-complement bits, so Int16 -1 becomes FF FF.
        /// </summary>
        public void WriteInt16(short v) { Put((ushort)v, 2); }
        public void WriteUInt16(ushort v) { Put(v, 2); }
        public void WriteInt32(int v) { Put((uint)v, 4); }
        public void WriteUInt32(uint v) { Put(v, 4); }
        public void WriteInt64(long v) { Put((ulong)v, 8); }
        /// <summary>
        /// Floats are stored as their IEEE 754 bits, big-endian like the integers.
        /// </summary>
        public void WriteFloat(float v) { Put((uint)BitConverter.SingleToInt32Bits(v), 4); }

        public void WriteByteArray(byte[] bytes)
        {
            // A null array writes nothing.
            if (bytes == null) return;
            Ensure(bytes.Length);
            Buffer.BlockCopy(bytes, 0, data, current, bytes.Length);
            current += bytes.Length;
            if (current > length) length = current;
        }

        public void WriteStringByInt16(string s)
        {
            byte[] b = Encoding.UTF8.GetBytes(s ?? string.Empty);
            // Null is written as an empty string: a zero length and no bytes. The length counts
            // UTF-8 bytes, not characters, so "é" is written as 00 02 C3 A9.
            WriteInt16((short)b.Length);
            WriteByteArray(b);
        }

        /// <summary>
        /// Each reader outputs 0 and returns false when fewer bytes remain than it needs.
        /// </summary>
        public bool ReadByte(out byte v) { ulong u; bool ok = Get(1, out u); v = (byte)u; return ok; }
        public bool ReadInt16(out short v) { ulong u; bool ok = Get(2, out u); v = (short)u; return ok; }
        public bool ReadUInt16(out ushort v) { ulong u; bool ok = Get(2, out u); v = (ushort)u; return ok; }
        public bool ReadInt32(out int v) { ulong u; bool ok = Get(4, out u); v = (int)u; return ok; }
        public bool ReadUInt32(out uint v) { ulong u; bool ok = Get(4, out u); v = (uint)u; return ok; }
        public bool ReadInt64(out long v) { ulong u; bool ok = Get(8, out u); v = (long)u; return ok; }
        public bool ReadFloat(out float v) { ulong u; bool ok = Get(4, out u); v = BitConverter.Int32BitsToSingle((int)u); return ok; }

        public bool ReadByteArray(int count, out byte[] bytes)
        {
            bytes = new byte[0];
            // A negative count fails here just like an overrun. Both move the position to the end
            // and return an empty array.
            if (count < 0 || current + count > length) { current = length; return false; }
            bytes = new byte[count];
            Buffer.BlockCopy(data, current, bytes, 0, count);
            current += count;
            return true;
        }

        public bool ReadStringByInt16(out string s)
        {
            s = string.Empty;
            short n;
            byte[] b;
            // If the length reads but the body is short, the position is left at the end and s
            // stays empty.
            if (!ReadInt16(out n) || !ReadByteArray(n, out b)) return false;
            s = Encoding.UTF8.GetString(b);
            return true;
        }
    }
}
