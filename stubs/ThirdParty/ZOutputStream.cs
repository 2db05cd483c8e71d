// Stand-in for zlib.NET's zlib.ZOutputStream in inflate mode: zlib-compressed bytes written into it come out decompressed in the inner stream, through System.IO.Compression.ZLibStream.
using System;
using System.IO;
using System.IO.Compression;

namespace zlib
{
    public class ZOutputStream : Stream
    {
        readonly Stream output;
        readonly Feed feed = new Feed();
        readonly ZLibStream inflater;
        readonly byte[] buffer = new byte[8192];
        bool closed;

        public ZOutputStream(Stream output)
        {
            this.output = output;
            inflater = new ZLibStream(feed, CompressionMode.Decompress, true);
        }

        /// <summary>Inflates the bytes at once, so the inner stream holds all the output as soon as the last compressed byte is written.</summary>
        public override void Write(byte[] data, int offset, int count)
        {
            if (closed) throw new ObjectDisposedException(nameof(ZOutputStream));
            feed.Set(data, offset, count);
            int n;
            while ((n = inflater.Read(buffer, 0, buffer.Length)) > 0) output.Write(buffer, 0, n);
        }

        public override void Flush() => output.Flush();

        /// <summary>Closes the inflater and the inner stream (which may already be closed).</summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && !closed)
            {
                closed = true;
                inflater.Dispose();
                output.Dispose();
            }
            base.Dispose(disposing);
        }

        public override bool CanRead => false;
        public override bool CanSeek => false;
        public override bool CanWrite => !closed;
        public override long Length => throw new NotSupportedException();
        public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public override int Read(byte[] b, int o, int c) => throw new NotSupportedException();
        public override long Seek(long o, SeekOrigin s) => throw new NotSupportedException();
        public override void SetLength(long v) => throw new NotSupportedException();

        /// <summary>The compressed bytes of the current Write, read by the inflater; empty means "no more for now".</summary>
        sealed class Feed : Stream
        {
            byte[] data;
            int pos, end;

            public void Set(byte[] d, int offset, int count) { data = d; pos = offset; end = offset + count; }

            public override int Read(byte[] b, int o, int c)
            {
                int n = Math.Min(c, end - pos);
                if (n <= 0) return 0;
                Buffer.BlockCopy(data, pos, b, o, n);
                pos += n;
                return n;
            }

            public override bool CanRead => true;
            public override bool CanSeek => false;
            public override bool CanWrite => false;
            public override long Length => throw new NotSupportedException();
            public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public override void Flush() { }
            public override long Seek(long o, SeekOrigin s) => throw new NotSupportedException();
            public override void SetLength(long v) => throw new NotSupportedException();
            public override void Write(byte[] b, int o, int c) => throw new NotSupportedException();
        }
    }
}
