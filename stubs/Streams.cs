// Stand-in for the Windows Bluetooth LE API and the sensors, used where Windows is not.
namespace Windows.Storage.Streams
{
    public interface IBuffer
    {
    }

    internal class Buffer : IBuffer
    {
        internal readonly byte[] Bytes;

        internal Buffer(byte[] bytes)
        {
            Bytes = bytes;
        }
    }

    public class DataReader
    {
        private readonly byte[] bytes;
        private int position;

        private DataReader(byte[] bytes)
        {
            this.bytes = bytes;
        }

        public static DataReader FromBuffer(IBuffer buffer)
        {
            // Accepts only this stub's Buffer, unlike Windows.
            return new DataReader(((Buffer)buffer).Bytes);
        }

        public byte ReadByte()
        {
            return bytes[position++];
        }
    }
}
