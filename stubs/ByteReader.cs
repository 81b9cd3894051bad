// Small working replacement for the UI library's ByteReader: reads a text asset line by line.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ByteReader
{
    private readonly string text;

    public ByteReader(TextAsset asset)
    {
        text = asset.text;
    }

    public List<string> ReadList()
    {
        return text.Split('\n').Select(line => line.TrimEnd('\r')).ToList();
    }
}
