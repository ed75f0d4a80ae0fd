// Packer: writes the binary forms of assets/ (WKDB .ndb tables, the data bundle, data.as, the version and depend bundles).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using SharpCompress.Compressors.LZMA;

/// <summary>
/// Bundles are zips of named assets. The data bundle holds each table of assets/data/Data/NAME.txt
/// as Data/NAME.ndb.bytes and every other file of assets/data/ as it is; data.as is that zip packed
/// as an LZMA file. The results go to StreamingAssets/assetbundles/, which FileList.txt has the
/// start copy to its cache.
/// </summary>
public static class AssetPacker
{
    /// <summary>
    /// Written as the first four bytes of every .ndb table, before any count, as a little-endian
    /// uint from BinaryWriter.
    /// </summary>
    const uint HeadMark = 1111771991;

    public static void Pack(string assetsRoot)
    {
        // Packs into StreamingAssets/assetbundles under the same root, the place the class summary
        // names.
        Pack(assetsRoot, Path.Combine(assetsRoot, "StreamingAssets", "assetbundles"));
    }

    public static void Pack(string assetsRoot, string outDir)
    {
        // Both dictionaries below use ordinal sorting, so zip entry order and the order of version
        // lines are the same on every run for the same input.
        Directory.CreateDirectory(outDir);

        var data = new SortedDictionary<string, byte[]>(StringComparer.Ordinal);
        string dataRoot = Path.Combine(assetsRoot, "data");
        foreach (string file in Directory.GetFiles(dataRoot, "*", SearchOption.AllDirectories))
        {
            // Turns backslashes into forward slashes so the "Data/" test and the zip entry names
            // are the same on Windows as elsewhere.
            string name = Path.GetRelativePath(dataRoot, file).Replace('\\', '/');
            if (name.StartsWith("Data/") && name.EndsWith(".txt"))
            {
                // For example, Data/Item.txt becomes Data/Item.ndb.bytes. Add throws
                // ArgumentException on a duplicate key, so a table and an existing
                // Data/Item.ndb.bytes file in the same tree stop the pack.
                data.Add(name.Substring(0, name.Length - 4) + ".ndb.bytes", BuildNdb(File.ReadAllText(file, Encoding.UTF8)));
            }
            else
            {
                data.Add(name, File.ReadAllBytes(file));
            }
        }

        var outputs = new SortedDictionary<string, byte[]>(StringComparer.Ordinal);
        // Only data.as gets the LZMA layer; bundleDepend.xml.as and version.txt.as are plain zips.
        outputs.Add("data.as", Lzma(Zip(data)));
        outputs.Add("bundleDepend.xml.as", Zip(new SortedDictionary<string, byte[]>
        {
            { "bundleDepend.xml", File.ReadAllBytes(Path.Combine(assetsRoot, "bundles", "bundleDepend.xml")) }
        }));

        var versionList = new StringBuilder();
        var cacheList = new StringBuilder();
        foreach (var pair in outputs)
        {
            // The hash is taken over the exact bytes written below, as lowercase hex. In ordinal
            // order bundleDepend.xml.as comes before data.as.
            string md5 = Convert.ToHexString(MD5.HashData(pair.Value)).ToLowerInvariant();
            // A line reads name$md5$byteLength; the cache list writes the literal 1 in place of
            // the length.
            versionList.Append(pair.Key + "$" + md5 + "$" + pair.Value.Length + "\n");
            cacheList.Append(pair.Key + "$" + md5 + "$1\n");
            File.WriteAllBytes(Path.Combine(outDir, pair.Key), pair.Value);
        }
        // version.txt.as and version.txt are written outside the loop, so neither one is listed in
        // the other.
        File.WriteAllBytes(Path.Combine(outDir, "version.txt.as"), Zip(new SortedDictionary<string, byte[]>
        {
            { "version.txt", Encoding.UTF8.GetBytes(versionList.ToString()) }
        }));
        File.WriteAllText(Path.Combine(outDir, "version.txt"), cacheList.ToString());
    }

    /// <summary>
    /// A table file is tab-separated: the field names, then their types (int, float, string,
    /// long), then one line a record. The first field is the id.
    /// </summary>
    public static byte[] BuildNdb(string tableText)
    {
        var lines = new List<string[]>();
        // Carriage returns are stripped and empty lines skipped, so CRLF files and a trailing
        // newline add no record. Fewer than two non-empty lines makes lines[0] or lines[1] throw.
        foreach (string raw in tableText.Replace("\r", string.Empty).Split('\n'))
        {
            if (raw.Length > 0)
            {
                lines.Add(raw.Split('\t'));
            }
        }
        string[] names = lines[0];
        string[] typeNames = lines[1];
        int fields = names.Length;

        var types = new int[fields];
        // Every field takes 4 bytes except long, which takes 8. For example, types int, string,
        // long give recordSize 16.
        int recordSize = 0;
        for (int f = 0; f < fields; f++)
        {
            switch (typeNames[f])
            {
                case "int": types[f] = 0; recordSize += 4; break;
                case "float": types[f] = 1; recordSize += 4; break;
                case "string": types[f] = 2; recordSize += 4; break;
                case "long": types[f] = 3; recordSize += 8; break;
                default: throw new InvalidDataException("unknown field type " + typeNames[f] + " of " + names[f]);
            }
        }

        // Field names are stored as UTF-8 strings, each followed by a zero byte, one after another
        // in field order.
        var nameBuf = new MemoryStream();
        foreach (string name in names)
        {
            byte[] b = Encoding.UTF8.GetBytes(name);
            nameBuf.Write(b, 0, b.Length);
            nameBuf.WriteByte(0);
        }

        var text = new MemoryStream();
        // Each distinct string is stored once in the text block, and a cell holds its byte offset
        // there. For example, cells "a", "bc", "a" give offsets 0, 2, 0.
        var textIds = new Dictionary<string, int>(StringComparer.Ordinal);
        var records = new MemoryStream();
        var w = new BinaryWriter(records);
        for (int r = 2; r < lines.Count; r++)
        {
            string[] cells = lines[r];
            if (cells.Length != fields)
            {
                // r + 1 counts only non-empty lines, so after blank lines the number can differ
                // from the line in the file.
                throw new InvalidDataException("line " + (r + 1) + " has " + cells.Length + " cells, not " + fields);
            }
            for (int f = 0; f < fields; f++)
            {
                string cell = cells[f];
                switch (types[f])
                {
                    // An empty numeric cell is written as zero. int and long parse with the
                    // current culture, float with the invariant culture, and bad text throws
                    // FormatException.
                    case 0: w.Write(cell.Length == 0 ? 0 : int.Parse(cell)); break;
                    case 1: w.Write(cell.Length == 0 ? 0f : float.Parse(cell, System.Globalization.CultureInfo.InvariantCulture)); break;
                    case 3: w.Write(cell.Length == 0 ? 0L : long.Parse(cell)); break;
                    default:
                        int id;
                        if (!textIds.TryGetValue(cell, out id))
                        {
                            id = (int)text.Length;
                            textIds.Add(cell, id);
                            byte[] b = Encoding.UTF8.GetBytes(cell);
                            text.Write(b, 0, b.Length);
                            text.WriteByte(0);
                        }
                        w.Write(id);
                        break;
                }
            }
        }
        // The records stream must be flushed before ToArray reads it.
        w.Flush();

        var ndb = new MemoryStream();
        var h = new BinaryWriter(ndb);
        h.Write(HeadMark);
        // The header holds the record count (all lines after the name and type lines), the field
        // count, the record size, the text block length, the constant 1 and the name block length.
        // A per-field type code follows, then the names, the records and the text.
        h.Write(lines.Count - 2);
        h.Write(fields);
        h.Write(recordSize);
        h.Write((int)text.Length);
        h.Write(1u);
        h.Write((int)nameBuf.Length);
        foreach (int t in types)
        {
            h.Write(t);
        }
        h.Write(nameBuf.ToArray());
        h.Write(records.ToArray());
        h.Write(text.ToArray());
        h.Flush();
        return ndb.ToArray();
    }

    public static byte[] Zip(IDictionary<string, byte[]> entries)
    {
        var ms = new MemoryStream();
        // leaveOpen is true so that disposing the archive writes the central directory into ms
        // without closing it, and ms is read only after that. Entries follow the dictionary's
        // enumeration order.
        using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
        {
            foreach (var pair in entries)
            {
                using (Stream s = zip.CreateEntry(pair.Key).Open())
                {
                    s.Write(pair.Value, 0, pair.Value.Length);
                }
            }
        }
        return ms.ToArray();
    }

    /// <summary>
    /// The LZMA file Seven7z.DeCompressLzmaFile reads: the 5 coder property bytes, the unpacked
    /// size as a little-endian long, then the packed stream.
    /// </summary>
    public static byte[] Lzma(byte[] plain)
    {
        var packed = new MemoryStream();
        byte[] properties;
        using (var lzma = new LzmaStream(LzmaEncoderProperties.Default, false, packed))
        {
            // Properties are read while the encoder is open. Disposing it ends the packed stream
            // before packed is copied out.
            properties = lzma.Properties;
            lzma.Write(plain, 0, plain.Length);
        }
        var result = new MemoryStream();
        result.Write(properties, 0, properties.Length);
        // For example, a 1000-byte input writes the property bytes, then 1000 as an 8-byte long,
        // then the packed body.
        result.Write(BitConverter.GetBytes((long)plain.Length), 0, 8);
        byte[] body = packed.ToArray();
        result.Write(body, 0, body.Length);
        return result.ToArray();
    }
}
