namespace LuaFramework {
    /// <summary>
    /// The bytes of one socket message.
    /// </summary>
    public class ByteBuffer {
        private byte[] m_bytes;

        public ByteBuffer(byte[] data) {
            m_bytes = data;
        }

        public byte[] ToBytes() {
            return m_bytes;
        }
    }
}
