// Stand-in for ComponentAce zlib's ZOutputStream: hands on to .NET's ZLibStream.
// Without a level it inflates what is written to the wrapped output (at finish);
// with a level it deflates what is written into the wrapped output.
using System;
using System.IO;
using System.IO.Compression;

namespace ComponentAce.Compression.Libs.zlib
{
    public class ZOutputStream : IDisposable
    {
        private Stream output;
        private MemoryStream inflateInput;   // 解压: 收下写入的压缩数据
        private ZLibStream deflater;         // 压缩: 直接写入输出
        private bool finished;

        public ZOutputStream(Stream output)
        {
            this.output = output;
            inflateInput = new MemoryStream();
        }

        public ZOutputStream(Stream output, int level)
        {
            this.output = output;
            deflater = new ZLibStream(output, ToCompressionLevel(level), true);
        }

        public void Write(byte[] buffer, int offset, int count)
        {
            if (deflater != null)
                deflater.Write(buffer, offset, count);
            else
                inflateInput.Write(buffer, offset, count);
        }

        // 写完: 压缩时结束数据流, 解压时把全部解压结果写入输出
        public void finish()
        {
            if (finished)
                return;
            finished = true;
            if (deflater != null)
            {
                deflater.Dispose();
            }
            else
            {
                inflateInput.Position = 0;
                using (ZLibStream inflater = new ZLibStream(inflateInput, CompressionMode.Decompress, true))
                {
                    inflater.CopyTo(output);
                }
            }
            output.Flush();
        }

        public void Close()
        {
            finish();
            output.Close();
        }

        public void Dispose()
        {
            Close();
        }

        private static CompressionLevel ToCompressionLevel(int level)
        {
            if (level == 0)
                return CompressionLevel.NoCompression;
            if (level >= 1 && level <= 5)
                return CompressionLevel.Fastest;
            if (level == 9)
                return CompressionLevel.SmallestSize;
            return CompressionLevel.Optimal;
        }
    }
}
