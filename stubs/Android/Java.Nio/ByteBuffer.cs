// Stand-in for Java.Nio.ByteBuffer: bytes in a buffer (phone stand-in).
namespace Java.Nio
{
    public class ByteBuffer : Java.Lang.Object
    {
        readonly byte[] bytes;

        ByteBuffer(byte[] bytes)
        {
            this.bytes = bytes;
        }

        public static ByteBuffer Wrap(byte[] array) => new ByteBuffer(array);

        public byte[] Array() => bytes;
    }
}
