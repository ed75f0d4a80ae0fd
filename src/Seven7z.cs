using System;
using System.IO;
using SharpCompress.Compressors.LZMA;

/// <summary>
/// An LZMA file is the 5 coder property bytes, the unpacked size as a little-endian long, then the
/// packed stream.
/// </summary>
public class Seven7z
{
    public static void DeCompressLzmaFile(string inFile, string outFile, bool bDeleteInFile)
    {
        using (FileStream input = new FileStream(inFile, FileMode.Open, FileAccess.Read))
        using (FileStream output = new FileStream(outFile, FileMode.Create, FileAccess.Write))
        {
            byte[] properties = new byte[5];
            input.ReadExactly(properties, 0, 5);
            byte[] sizeBytes = new byte[8];
            input.ReadExactly(sizeBytes, 0, 8);
            long outSize = BitConverter.ToInt64(sizeBytes, 0);

            Decoder decoder = new Decoder();
            decoder.SetDecoderProperties(properties);
            decoder.Code(input, output, input.Length - input.Position, outSize, null);
        }

        if (bDeleteInFile)
        {
            File.Delete(inFile);
        }
    }
}
